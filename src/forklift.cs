/*
 * Starts the forklift once with a key. A 1.5-unit centre-screen ray on a collider whose name
 * contains fortlift, while the hand holds an item whose name contains Steel_Key, shows the key
 * prompt. Pressing E then consumes the key, plays this object's animation and sound, and freezes
 * player input and movement. animationstate steps from 1 to 2 when the animation stops, and from 2
 * to 3 once control is restored and the player is moved to a fixed position. 3 is final, so
 * nothing runs after that.
 */
using UnityEngine;
public class forklift : MonoBehaviour
{
    public GameObject lightpuzzle;
    RaycastHit hit;
    GameObject ExamineObjectInfoGUI,Exam,hand;
    bool started;
    /// <summary>
    /// 0 is waiting for the key, 1 is the animation playing, 2 is the restore pending, 3 is
    /// finished.
    /// </summary>
    int animationstate;

    // Start is called before the first frame update
    void Start()
    {
        ExamineObjectInfoGUI =GameObject.Find("keyControls");
        Exam = GameObject.Find("examineControls");
        hand = GameObject.FindGameObjectWithTag("Hand");

    }

    // Update is called once per frame
    void Update()
    {
        if (!started && animationstate == 0)
        {

            if (Camera.main != null)
            {
            Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.0f));
            if (Physics.Raycast(ray, out hit, 1.5f))
            {
                    // While the examine overlay shows, the key prompt is deactivated, and it is
                    // reactivated when the overlay hides; this only happens on frames where the
                    // ray hits something.
                    if (Exam.GetComponent<CanvasGroup>().alpha != 0)
                    {
                        ExamineObjectInfoGUI.SetActive(false);
                    }
                    else if (!ExamineObjectInfoGUI.activeSelf)
                    {
                        ExamineObjectInfoGUI.SetActive(true);
                    }
                    if (hit.collider.name.Contains("fortlift") && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("Steel_Key"))
                {
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();

                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                        ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha = 0;
                        // The prompt is faded, zeroed and deactivated at once so it does not
                        // linger as the animation starts.
                        ExamineObjectInfoGUI.SetActive(false);

                        gameObject.GetComponent<Animation>().Play();
                        Destroy(hand.transform.GetChild(0).gameObject);

                        // The player is found by tag at each use. Setting updateType to OFF stops
                        // SmartInputManager's updates without disabling the component.
                        GameObject.FindGameObjectWithTag("Player").GetComponent<SmartFPController.SmartInputManager>().updateType = SmartFPController.EUpdateType.OFF;
                        GameObject.FindGameObjectWithTag("Player").GetComponent<SmartFPController.FirstPersonController>().enabled = false;
                        animationstate = 1;


                        gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                        gameObject.GetComponent<AudioSource>().Play();
                        started = true;
                    }
                }
                else
                    {
                        // The prompt fades out when the ray hits anything that doesn't match the
                        // check above; with no hit it keeps its state.
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                    }
                }

            }
            }
        else if (animationstate != 0)
        {
            if (animationstate == 1)
            {
                // Control only returns once the animation has finished playing.
                if (!gameObject.GetComponent<Animation>().isPlaying)
                {
                    animationstate = 2;
                }
            }
            else if (animationstate == 2)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<SmartFPController.SmartInputManager>().updateType = SmartFPController.EUpdateType.Update;
                GameObject.FindGameObjectWithTag("Player").GetComponent<SmartFPController.FirstPersonController>().enabled = true;
                // After the animation, the player is placed at world position (3.7, 0.08, 6.2).
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(3.7f, .08f, 6.2f);
                    animationstate = 3;
            }



        }

    }
}
