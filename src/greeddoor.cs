/*
 * Opens a door with a held key. Until the door opens, each frame hides the key prompt while the
 * examine prompt is showing. The key prompt fades in only when the hand's first child is named Key
 * and a ray from the screen centre hits Doors1 within 1.5 units. Pressing E then plays the door
 * animation and sound, destroys the key, hides the prompt and sets opened, after which Update does
 * nothing.
 */
using UnityEngine;

public class greeddoor : MonoBehaviour
{
    public GameObject hand;

    /// <summary>
    /// Never reset once set, so the door opens only once and all prompt handling stops.
    /// </summary>
    bool opened;

    GameObject ExamineObjectInfoGUI;
    GameObject exam;

    void Start()
    {
        hand = GameObject.FindGameObjectWithTag("Hand");
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("keyControls");
    }

    void Update()
    {
        if (opened == false)
        {
            // The examine prompt takes precedence: the key prompt is deactivated and set to alpha
            // 0, and it is reactivated on a later frame once the examine prompt's alpha is back to
            // 0.
            if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
            {
                exam.SetActive(false);
                exam.GetComponent<ES_UIFade>().FadeOut();
                exam.GetComponent<CanvasGroup>().alpha = 0;
            }
            else
            {
                if (exam.activeSelf == false)
                {
                    exam.SetActive(true);
                }
            }

            if (hand.transform.childCount > 0)
            {
                // Only child 0 is checked, so the key counts only while it is the first object
                // under the hand.
                if (hand.transform.GetChild(0).name == "Key")
                {

                    RaycastHit hit;
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {
                        if (hit.transform.name == "Doors1")
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();

                            if (Input.GetKeyDown(KeyCode.E))
                            {
                                opened = true;
                                this.gameObject.GetComponent<Animation>().Play();
                                Destroy(hand.transform.GetChild(0).gameObject);
                                exam.GetComponent<ES_UIFade>().FadeOut();
                                exam.GetComponent<CanvasGroup>().alpha = 0;
                                this.gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                                this.gameObject.GetComponent<AudioSource>().Play();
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
}
