/*
 * While canLight is set and the candle has not yet been lit, this checks each frame whether the
 * screen-centre ray hits an object named "Candle" within 2 units while the Hand's first child is
 * "Lighter". If so, it fades in the candle prompt. Pressing E then starts the Light coroutine
 * exactly once. The coroutine plays the animation, waits 7 seconds, turns the light object on and
 * deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CandelLight : MonoBehaviour
{

    public bool canLight;
    /// <summary>
    /// Set as soon as E is pressed, so the prompt stops and lighting cannot start again during the
    /// 7-second wait.
    /// </summary>
    bool animationPlayed;

    public GameObject light;

    GameObject exam, ExamineObjectInfoGUI;

    // Start is called before the first frame update
    void Start()
    {
        exam = GameObject.Find("candelControls");
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
    }

    // Update is called once per frame
    void Update()
    {
        if (canLight&&!animationPlayed)
        {
            // Keeps the candle prompt inactive while the examine prompt is visible, so the two
            // never overlap. It reactivates the prompt once the examine alpha is back to 0.
            if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
            {
                exam.SetActive(false);
            }
            else { if (!exam.activeSelf) { exam.SetActive(true); } }


            if (Camera.main != null)
            {

                RaycastHit hit;
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));

                if (Physics.Raycast(ray, out hit, 2))
                {
                    if (hit.transform.name == "Candle")
                    {
                        if (GameObject.FindGameObjectWithTag("Hand").transform.childCount > 0 && GameObject.FindGameObjectWithTag("Hand").transform.GetChild(0).name == "Lighter")
                        {

                            exam.GetComponent<ES_UIFade>().FadeIn();
                            if (Input.GetKeyDown(KeyCode.E) && !gameObject.GetComponent<Animation>().isPlaying)
                            {
                                animationPlayed = true;
                                StartCoroutine(Light());
                                exam.GetComponent<ES_UIFade>().FadeOut();
                                exam.GetComponent<CanvasGroup>().alpha = 0;
                            }
                        }
                        else { exam.GetComponent<ES_UIFade>().FadeOut(); }
                    }
                    else
                    {
                        exam.GetComponent<ES_UIFade>().FadeOut();
                    }

                }
            }
        }
    }

    IEnumerator Light()
    {
        gameObject.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(7);
        light.SetActive(true);

        gameObject.SetActive(false);
    }

}
