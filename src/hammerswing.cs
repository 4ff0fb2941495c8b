/*
 * Shows the hammer prompt while the mouse ray hits LockedGate within 1.5 units and the hand's
 * first child is named Hammer, and fades it out in every other case. swingHammer plays the
 * attached Animation only when it is not already playing. A right click during the swing stops it
 * and snaps the hammer back to the hand's position.
 */
using UnityEngine;

public class hammerswing : MonoBehaviour
{
    GameObject hand;
    GameObject raycast;
    GameObject ExamineObjectInfoGUI;

    void Start()
    {
        hand = GameObject.FindGameObjectWithTag("Hand");
        raycast = GameObject.FindGameObjectWithTag("Raycast");
        ExamineObjectInfoGUI = GameObject.Find("hammerControls");
    }

    void Update()
    {
        if (Camera.main != null)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 1.5f))
            {
                if (hit.transform.name == "LockedGate" && hand.transform.childCount > 0)
                {
                    if(hand.transform.GetChild(0).name == "Hammer")
                    {
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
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
            else
            {
                ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
            }
            // Stop leaves the object wherever the animation last placed it, so the position is
            // reset to the hand explicitly.
            if (Input.GetKeyDown(KeyCode.Mouse1) && this.GetComponent<Animation>().isPlaying)
            {
                this.GetComponent<Animation>().Stop();
                this.gameObject.transform.position = hand.transform.position;
            }
        }
    }

    public void swingHammer()
    {
        if (!(this.GetComponent<Animation>().isPlaying))
        {
            this.GetComponent<Animation>().Play();
        }
    }
}
