/*
 * Spins this object about its local forward axis at 15 degrees per second once turnOn has lit the
 * light and set turnon. While it is on and no pause screen is active, a left click whose mouse ray
 * hits Microwave within 2 units switches to microcam, hiding the player and the crosshair's second
 * child. The next left click switches back.
 */
using UnityEngine;

public class turnaround : MonoBehaviour
{
    bool turnon;
    public GameObject microlight;
    public Camera microcam;
    GameObject player;
    GameObject pausemanager;
    GameObject crosshair;

    void Start()
    {

        // microcam starts inactive so the player's camera keeps rendering until the microwave is
        // clicked.
        microcam.gameObject.SetActive(false);

        player = GameObject.FindGameObjectWithTag("Player");
        // The pause screen is taken to be the first child of the HUD-tagged object, and its active
        // state gates both clicks.
        pausemanager = GameObject.FindGameObjectWithTag("HUD").transform.GetChild(0).gameObject;
        crosshair = GameObject.FindGameObjectWithTag("Crosshair");
    }

    void Update()
    {
        if (turnon == true)
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * 15);
            if (microcam.gameObject.activeSelf == false && pausemanager.activeSelf == false)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit, 2f))
                    {
                        if(hit.transform.name == "Microwave")
                        {
                            microcam.gameObject.SetActive(true);
                            crosshair.transform.GetChild(1).gameObject.SetActive(false);
                            player.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0) && pausemanager.activeSelf == false)
                {
                    microcam.gameObject.SetActive(false);
                    crosshair.transform.GetChild(1).gameObject.SetActive(true);
                    player.SetActive(true);
                }
            }
        }
    }

    public void turnOn()
    {
        microlight.GetComponent<Light>().enabled = true;
        turnon = true;
    }
}
