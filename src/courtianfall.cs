/*
 * Plays this object's animation when E is pressed while the screen-centre ray hits a collider
 * whose name contains "courtian" within 1.5 units. While looking at such a collider, the use
 * prompt fades in if the examine prompt is hidden and the animation is idle. Otherwise the prompt
 * fades out.
 */
using UnityEngine;

public class courtianfall : MonoBehaviour
{
    GameObject ExamineObjectInfoGUI;
    GameObject Examine;
    RaycastHit hit;

    // Start is called before the first frame update
    void Start()
    {
        ExamineObjectInfoGUI = GameObject.Find("useControls");
        Examine = GameObject.Find("examineControls");
    }

    // Update is called once per frame
    void Update()
    {

        if (Camera.main != null)
        {
            
            Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));

            if (Physics.Raycast(ray, out hit, 1.5F))
            {
                if (hit.collider.name.Contains("courtian") )
                {
                    if (Input.GetKeyDown(KeyCode.E) && !gameObject.GetComponent<Animation>().isPlaying)
                    {
                        gameObject.GetComponent<Animation>().Play();
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                    }

                    // Checked after the E press, so in the frame the animation starts, the use
                    // prompt is not faded back in.
                    if (Examine.GetComponent<CanvasGroup>().alpha == 0 && !gameObject.GetComponent<Animation>().isPlaying)
                    {
                            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();                    
                    }


                }
                else if (Examine.GetComponent<CanvasGroup>().alpha > 0)
                {
                    // When looking elsewhere while the examine prompt is visible, the use prompt
                    // is cut to alpha 0 at once instead of fading.
                    ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha = 0;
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

}
