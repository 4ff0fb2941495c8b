/*
 * Runs a safe combination puzzle in three phases driven by goback and anim. While idle, a centre
 * ray that hits Safe within 1.5 units shows a prompt, and a left click saves the camera pose,
 * hides the hand and sets anim. While anim is set, the camera eases toward suitcasecam, player
 * movement and input are turned off with the cursor freed, and clicks on SpinnerCode objects step
 * their digits. A right click or a correct code sets goback, and the next Update starts gobackem,
 * which restores the camera and controls, plays the safe animation if solved, and resets the hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartFPController;

public class greedsafe : MonoBehaviour
{
    /// <summary>
    /// Replaced in Start by the object tagged Raycast; its ES_RaycastManager must hold no raycasted
    /// object before the safe prompt is considered.
    /// </summary>
    public GameObject raycast;
    GameObject player;
    GameObject hand;
    public GameObject safebox;
    public GameObject suitcasecam;
    bool goback;
    bool puzzlesolved;
    /// <summary>
    /// Set only by checkNumber. Once true, the centre ray no longer opens the safe view, and
    /// gobackem plays the opening animation.
    /// </summary>
    public bool solved;
    bool anim;
    GameObject ExamineObjectInfoGUI;
    GameObject exam;
    public GameObject gobackcontrols;
    GameObject crosshair;

    /// <summary>
    /// The start pose, used by gobackem to return the camera.
    /// </summary>
    Vector3 camoldpos;
    Quaternion camoldrot;

    /// <summary>
    /// The current digit of each spinner, kept in the range 0 to 9 by the click handler;
    /// checkNumber compares all four.
    /// </summary>
    public int SpinnerCode1;
    public int SpinnerCode2;
    public int SpinnerCode3;
    public int SpinnerCode4;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        raycast = GameObject.FindGameObjectWithTag("Raycast");
        hand = GameObject.FindGameObjectWithTag("Hand");
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("laptopControls");
        crosshair = GameObject.Find("Crosshair");
    }

    void Update()
    {
        if (goback == false)
        {
            if (anim == false)
            {
                // The examine prompt wins: while it is visible, this prompt is deactivated and
                // held at alpha 0.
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

                // The safe prompt is handled only while the shared raycast manager holds nothing,
                // so examinable items take priority.
                if (raycast.GetComponent<ES_RaycastManager>().raycasted_obj == null)
                {
                    if (Camera.main != null)
                    {
                        RaycastHit hit;
                        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                        if (Physics.Raycast(ray, out hit, 1.5f) && solved == false)
                        {
                            if (hit.transform.name == "Safe")
                            {
                                exam.GetComponent<ES_UIFade>().FadeIn();

                                if (Input.GetKeyDown(KeyCode.Mouse0))
                                {
                                    // Saved before anim is set so that gobackem can snap the
                                    // camera back to where the player stood.
                                    camoldpos = Camera.main.transform.position;
                                    camoldrot = Camera.main.transform.rotation;
                                    hand.SetActive(false);
                                    anim = true;
                                    exam.GetComponent<ES_UIFade>().FadeOut();
                                    exam.GetComponent<CanvasGroup>().alpha = 0;
                                    gobackcontrols.SetActive(true);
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
            else
            {
                if (Camera.main != null)
                {
                    // With factor deltaTime*5 at 60 fps (about 0.083), each frame closes roughly 8
                    // percent of the remaining gap, so the camera approaches suitcasecam without
                    // ever exactly reaching it.
                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, suitcasecam.transform.position, Time.deltaTime * 5);
                    Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, suitcasecam.transform.rotation, Time.deltaTime * 5);
                    // These are reapplied every frame while anim holds; gobackem undoes them only
                    // if SmartInputManager is still disabled.
                    player.GetComponent<FirstPersonController>().enabled = false;
                    player.GetComponent<SmartInputManager>().UnblockCursor();
                    player.GetComponent<SmartInputManager>().enabled = false;
                    crosshair.SetActive(false);

                    if (Input.GetKeyDown(KeyCode.Mouse1))
                    {
                        // A manual exit turns safebox's collider back on, while checkNumber turns
                        // it off on success.
                        safebox.GetComponent<BoxCollider>().enabled = true;
                        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Camera.main.transform.position, Time.deltaTime * 5);
                        Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, Camera.main.transform.rotation, Time.deltaTime * 5);
                        crosshair.SetActive(true);
                        goback = true;
                        gobackcontrols.SetActive(false);
                    }
                    else if (Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        // As on the suitcase, the freed cursor clicks a spinner: its digit steps
                        // on, 9 back to 0, it turns a tenth of a turn, and the code is checked.
                        RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        if (Physics.Raycast(ray, out hit, 1.5f) && hit.transform.name.StartsWith("SpinnerCode"))
                        {
                            if (hit.transform.name == "SpinnerCode1") SpinnerCode1 = (SpinnerCode1 + 1) % 10;
                            if (hit.transform.name == "SpinnerCode2") SpinnerCode2 = (SpinnerCode2 + 1) % 10;
                            if (hit.transform.name == "SpinnerCode3") SpinnerCode3 = (SpinnerCode3 + 1) % 10;
                            if (hit.transform.name == "SpinnerCode4") SpinnerCode4 = (SpinnerCode4 + 1) % 10;
                            // Transform.Rotate works in local space by default, so each spinner
                            // turns about its own Y axis.
                            hit.transform.Rotate(new Vector3(0f, 36f, 0f));
                            // The code is checked after every click, so the safe solves as soon as
                            // the last digit lands, with no confirm step.
                            checkNumber();
                        }
                    }
                }
            }
        }
        else
        {
            // gobackem clears goback as it starts, so one return trip runs.
            StartCoroutine(gobackem());
        }
    }

    IEnumerator gobackem()
    {
        if (Camera.main != null)
        {
            
            Camera.main.transform.position = camoldpos;
            Camera.main.transform.rotation = camoldrot;
            anim = false;
            goback = false;
            
            // The camera is back on its old pose before this wait; control returns afterwards.
            yield return new WaitForSeconds(.4f);

            // This guard keeps the controller and cursor from being re-enabled twice if input has
            // already been restored.
            if (player.GetComponent<SmartInputManager>().enabled == false)
            {
                player.GetComponent<FirstPersonController>().enabled = true;
                player.GetComponent<SmartInputManager>().enabled = true;
                player.GetComponent<SmartInputManager>().BlockCursor();
            }

            if (solved == true)
            {
                // Plays the Animation component on the safe object itself, and only after a
                // correct code.
                this.gameObject.GetComponent<Animation>().Play();
            }

            hand.SetActive(true);
            

            // touched is cleared before and after a 0.3 s wait, then the hand is switched off and
            // on again so that its disable and enable callbacks run and it starts fresh.
            hand.GetComponent<itemColide>().touched = false;
            yield return new WaitForSeconds(.3f);
            hand.GetComponent<itemColide>().touched = false;
            hand.SetActive(false);
            hand.SetActive(true);
        }
    }

    public void checkNumber()
    {
        // All four digits must equal 4, 5, 0 and 4 at the same time; any other combination leaves
        // the puzzle open.
        if (SpinnerCode1 == 4 && SpinnerCode2 == 5 && SpinnerCode3 == 0 && SpinnerCode4 == 4)
        {
            if (Camera.main != null)
            {
                Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Camera.main.transform.position, Time.deltaTime * 5f);
                Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, Camera.main.transform.rotation, Time.deltaTime * 5f);
                crosshair.SetActive(true);
                // Setting goback hands the return trip to gobackem on the next Update, the same
                // way a right click does.
                goback = true;
                solved = true;
                gobackcontrols.SetActive(false);
                // Turning off this object's collider and safebox's collider stops later rays from
                // hitting them.
                GetComponent<BoxCollider>().enabled = false;
                safebox.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
