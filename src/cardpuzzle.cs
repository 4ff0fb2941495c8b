/*
 * Drives a three-card slot puzzle. While it is unsolved, it fades the card prompt in when the Hand
 * holds an object with "Card" in its name and the screen-centre ray hits "CardSpot" within 1.5
 * units. Otherwise it fades the prompt out. putcard opens the door once vhs is active and slots s,
 * o and n hold CardS, CardO and CardN as the first child of their first child.
 */
using UnityEngine;

public class cardpuzzle : MonoBehaviour
{
    public GameObject s, o, n, vhs, door;
    GameObject ExamineObjectInfoGUI, hand, exam;
    bool solved;
    // Start is called before the first frame update
    void Start()
    {
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("CardControls");
        hand = GameObject.FindGameObjectWithTag("Hand");

    }

    // Update is called once per frame
    void Update()
    {
        if (!solved)
        {
            if (hand.transform.childCount > 0)
            {
                if (hand.transform.GetChild(0).name.Contains("Card"))
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));

                    // If the ray hits nothing, the prompt keeps its current fade state.
                    if (Physics.Raycast(ray, out hit, 1.5F))
                    {
                        if (hit.transform.name == "CardSpot")
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();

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
                }
            }
            else exam.GetComponent<ES_UIFade>().FadeOut();

            // While the examine prompt is visible, the card prompt is made inactive and fully
            // transparent so only one prompt shows.
            if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
            {
                exam.SetActive(false);
                exam.GetComponent<ES_UIFade>().FadeOut();
                exam.GetComponent<CanvasGroup>().alpha = 0;
            }
            else { if (!exam.activeSelf) { exam.SetActive(true); } }
        }
    }

    public void putcard()
    {
        // Each slot's childCount is tested before its GetChild(0).GetChild(0), so an empty slot
        // fails the condition instead of throwing.
        if (!solved && vhs.activeSelf && s.transform.GetChild(0).childCount > 0 && o.transform.GetChild(0).childCount > 0 && n.transform.GetChild(0).childCount > 0 && s.transform.GetChild(0).GetChild(0).name == "CardS" && o.transform.GetChild(0).GetChild(0).name == "CardO" && n.transform.GetChild(0).GetChild(0).name == "CardN")
        {
            // Once set, Update skips all prompt handling and later putcard calls do nothing.
            solved = true;
            door.gameObject.GetComponent<Animation>().Play();
            door.gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            door.gameObject.GetComponent<AudioSource>().Play();
            exam.SetActive(false);
        }
    }
}
