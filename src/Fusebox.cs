/*
 * Lets the player fill empty fuse slots with a held fuse and restores power once every slot in
 * fuses is visible. Each frame a 1.5-unit centre-screen raycast shows the fuse prompt when it hits
 * the box or a slot while the hand holds an item named CFuse. Pressing E on a slot whose renderer
 * is hidden makes that slot visible and destroys the held fuse. PutFuse then checks all slots;
 * when they are full it sets Boxfixed, which stops Update, and switches on the TV, lights and
 * sounds.
 */
using UnityEngine;

public class Fusebox : MonoBehaviour
{
    GameObject hand;
    public GameObject[] fuses;
    public GameObject tv, lightsOn, lightsOff;
    public AudioSource fixedBox;
    GameObject ExamineObjectInfoGUI;
    bool Boxfixed;
    // Start is called before the first frame update
    void Start()
    {
        hand = GameObject.FindGameObjectWithTag("Hand");
        ExamineObjectInfoGUI = GameObject.Find("fuseControls");
    }

    // Update is called once per frame
    void Update()
    {
        // Once the box is fixed, nothing in Update runs again.
        if (!Boxfixed)
        {
            if (Camera.main != null)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.0f));
                // The else below pairs with the name check, so the prompt fades out only when the
                // ray hits a different object.
                if (Physics.Raycast(ray, out hit, 1.5f))
                    if ((hit.transform.name == "FuseBox_Main" && hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "CFuse") || (hit.transform.name == "Fuse" && hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "CFuse"))
                    {
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
                    }
                    else
                    {
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                    }
                if (Input.GetKeyDown(KeyCode.E))
                {
                    if ((hand.transform.childCount != 0) && (hand.transform.GetChild(0).name == "CFuse"))
                    {
                        // An empty slot is a Fuse object with its renderer disabled. A visible
                        // slot is already filled, so pressing E on it does nothing.
                        if (Physics.Raycast(ray, out hit, 1.5f) && (hit.transform.name == "Fuse") && !hit.transform.GetComponent<MeshRenderer>().enabled)
                        {
                            hit.transform.GetComponent<MeshRenderer>().enabled = true;
                            Destroy(hand.transform.GetChild(0).gameObject);
                            PutFuse();

                        }

                    }
                }
            }
        }
    }
    /// <summary>
    /// Plays the placing sound, then scans fuses for any slot still hidden. With three slots and
    /// two visible, the scan stops at the hidden one and nothing else happens. An empty fuses array
    /// counts as full.
    /// </summary>
    void PutFuse()
    {
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        GetComponent<AudioSource>().Play();
        bool full = true;
        foreach (GameObject item in fuses)
        {
            if (!item.GetComponent<MeshRenderer>().enabled)
            {
                full = false;
                break;
            }

        }
        if (full)
        {
            Boxfixed = true;
            ExamineObjectInfoGUI.SetActive(false);
            tv.GetComponent<changeTV>().turnedOn();
            lightsOff.gameObject.SetActive(false);
            lightsOn.gameObject.SetActive(true);
            fixedBox.volume = PlayerPrefs.GetFloat("SFXVolume");
            fixedBox.Play();
            // Plays the AudioSource on the TV's third child.
            tv.transform.GetChild(2).GetComponent<AudioSource>().Play();
        }
    }
}
