/*
 * Guides and checks a darts puzzle. Each frame the dartsControls hint fades in only while an
 * object whose name contains arrow is held and the screen-centre ray hits ARROWPLACE or the
 * Dartboard within 1.5 units, and it stays hidden while the examine panel is visible. placedArrow
 * checks the three places for the right arrows and, if the TV is powered, solves the TV puzzle and
 * lets the candle be lit.
 */
using UnityEngine;

public class darts : MonoBehaviour
{

    public GameObject place1;
    public GameObject place2;
    public GameObject place3;
    public GameObject tv;
    private GameObject hand;
    public GameObject candel;
    private GameObject ExamineObjectInfoGUI;
    private GameObject examineControls;
    string s = "arrowBlack";

    // Use this for initialization
    void Start()
    {
        ExamineObjectInfoGUI = GameObject.Find("dartsControls");
        examineControls = GameObject.Find("examineControls");
        hand = GameObject.FindGameObjectWithTag("Hand");

    }

    // Update is called once per frame
    void Update()
    {
        // The hint object is deactivated outright while the examine panel shows, and reactivated
        // once that panel's alpha is back to 0.
        if (examineControls.GetComponent<CanvasGroup>().alpha != 0)
        {
            ExamineObjectInfoGUI.SetActive(false);
        }
        else if (ExamineObjectInfoGUI.activeSelf != true)
        {
            ExamineObjectInfoGUI.SetActive(true);
        }

        if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("arrow"))
        {
            if (Camera.main != null)
            {
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1.5f))
                {
                    if (hit.transform.name == "ARROWPLACE" || hit.transform.name == "Dartboard")
                    {
                        // Fades in only when the examine panel is hidden, so the darts hint
                        // doesn't appear over it.
                        if (examineControls.GetComponent<CanvasGroup>().alpha == 0)
                        {
                            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
                        }
                    }
                    else
                    {
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                    }
                }
                else
                {
                    ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                }
            }
        }
        else
        {
            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();

            // Besides the fade, the hint's alpha is zeroed at once while the examine panel is up.
            if (examineControls.GetComponent<CanvasGroup>().alpha != 0)
            {
                ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha = 0;
            }

        }

    }
    public void placedArrow()
    {
        //we need to check if each of the darts has a arrow as a child, theyd also need to be in the right place. 
        if (place1.transform.childCount > 1 && place2.transform.childCount > 1 && place3.transform.childCount > 1)
        {
            // Child 0 of each place is skipped; the arrow must be child 1, in the order black,
            // red, yellow for places 1 to 3.
            if (place1.transform.GetChild(1) != null && place1.transform.GetChild(1).name == "arrowBlack"
            && place2.transform.GetChild(1) != null && place2.transform.GetChild(1).name == "arrowRed" && place3.transform.GetChild(1) != null && place3.transform.GetChild(1).name == "arrowYellow")
            {
                // With the TV off nothing happens, and a later call checks again.
                if (tv.GetComponent<changeTV>().powerIsOn)
                {
                    tv.GetComponent<changeTV>().solved();
                    candel.GetComponent<CandelLight>().canLight = true;
                }
            }
        }
    }
}
