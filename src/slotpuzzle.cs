/*
 * Handles the player's use of a group of slot machines and their lever. While unsolved, each frame
 * it casts a ray from the screen centre up to 1.5 units: a machine button shows the greedControls
 * hint and, on E, advances that machine's reel and plays the button's sound; the lever shows the
 * handleControls hint and, on E, runs checkcode. checkcode plays the lever sound and either the
 * slotopen animation, marking the puzzle solved, or slotnotwork. After solving, the lever hint is
 * kept hidden.
 */
using UnityEngine;

public class slotpuzzle : MonoBehaviour

{

    private GameObject hand;
    private GameObject player;
    public GameObject raycast;
    private bool solved;
    public GameObject[] slots;
    private GameObject exam;
    private GameObject ExamineObjectInfoGUI;
    private GameObject buttonsUI;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        hand = GameObject.FindGameObjectWithTag("Hand");
        raycast = GameObject.FindGameObjectWithTag("Raycast");
        buttonsUI = GameObject.Find("greedControls");
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("handleControls");

    }

    // Update is called once per frame
    void Update()
    {
        if (!solved)
        {
            // While the examine panel is visible, the lever hint is deactivated and its alpha
            // zeroed at once; it is reactivated when that panel hides.
            if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
            {
                exam.SetActive(false);
                exam.GetComponent<ES_UIFade>().FadeOut();
                exam.GetComponent<CanvasGroup>().alpha = 0;
            }
            else if (exam.activeSelf != true)
            {
                exam.SetActive(true);
            }

            if (Camera.main != null)
            {
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1.5f))
                {
                    if (hit.transform.name == "Slot_Machine_Button_01")
                    {
                        buttonsUI.GetComponent<ES_UIFade>().FadeIn();
                        if (Input.GetKeyDown(KeyCode.E))
                        {
                            // The button's parent must carry slotmachine. The sound plays on every
                            // E, while the reel only moves if that button isn't still mid-press.
                            hit.transform.parent.GetComponent<slotmachine>().pressButton1();
                            hit.transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                            hit.transform.GetComponent<AudioSource>().Play();
                        }
                    }

                    else if (hit.transform.name == "Slot_Machine_Button_02")
                    {
                        buttonsUI.GetComponent<ES_UIFade>().FadeIn();
                        if (Input.GetKeyDown(KeyCode.E))
                        {
                            hit.transform.parent.GetComponent<slotmachine>().pressButton2();
                            hit.transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                            hit.transform.GetComponent<AudioSource>().Play();
                        }
                    }
                    else if (hit.transform.name == "Slot_Machine_Button_03")
                    {
                        buttonsUI.GetComponent<ES_UIFade>().FadeIn();
                        if (Input.GetKeyDown(KeyCode.E))
                        {
                            hit.transform.parent.GetComponent<slotmachine>().pressButton3();
                            hit.transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                            hit.transform.GetComponent<AudioSource>().Play();
                        }
                    }
                    else
                    {
                        // Any hit that isn't one of the three buttons fades the button hint out.
                        buttonsUI.GetComponent<ES_UIFade>().FadeOut();
                    }

                    // Kept apart from the button chain above, so the lever hint fades out whenever
                    // the hit isn't the lever.
                    if (hit.transform.name == "Slot_Machine_UseLever")
                    {
                        exam.GetComponent<ES_UIFade>().FadeIn();
                        if (Input.GetKeyDown(KeyCode.E))
                        {
                            checkcode();
                        }
                    }
                    else
                    {
                        exam.GetComponent<ES_UIFade>().FadeOut();
                    }
                }
                else
                {
                    exam.GetComponent<ES_UIFade>().FadeOut();
                }
            }

        }
        else
        {
            exam.GetComponent<ES_UIFade>().FadeOut();
            exam.GetComponent<CanvasGroup>().alpha = 0;
        }


    }

    /// <summary>
    /// Checks every machine in slots; with an empty array done stays true and the puzzle counts as
    /// solved.
    /// </summary>
    public void checkcode()
    {
        bool done = true;
        // The lever is found by name across the scene and must carry an AudioSource.
        GameObject slotLever = GameObject.Find("Slot_Machine_UseLever");
        foreach (GameObject slot in slots)
        {
            if (!slot.gameObject.GetComponent<slotmachine>().isworking())
            {
                done = false;
            }
        }
        // The lever sound starts only when this object's Animation isn't playing, so E during an
        // animation plays no sound.
        if (!gameObject.GetComponent<Animation>().isPlaying)
        {
            slotLever.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            slotLever.GetComponent<AudioSource>().Play();
        }

        if (done)
        {
            // Setting solved stops Update's raycasting, and the button hint object is deactivated.
            solved = true;
            buttonsUI.SetActive(false);
            gameObject.GetComponent<Animation>().clip = gameObject.GetComponent<Animation>().GetClip("slotopen");
            gameObject.GetComponent<Animation>().Play();
        }
        else
        {
            // A wrong combination plays slotnotwork and leaves the puzzle open for another try.
            gameObject.GetComponent<Animation>().clip = gameObject.GetComponent<Animation>().GetClip("slotnotwork");
            gameObject.GetComponent<Animation>().Play();
        }
    }

}
