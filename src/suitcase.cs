/*
 * Runs a close-up combination lock on a suitcase. Looking at the trigger cube within 1.5 units and
 * left-clicking saves the camera pose, hides the cube and the hand, and sets anim. While anim is
 * set, Update eases the camera toward the suitcasecam pose, disables player movement and input,
 * and lets left clicks under the mouse step four spinners through 0 to 9. Right-click, or a
 * matching combination found by checkNumber, sets goback, and the next Update starts gobackem.
 * Once the lock is solved, the return trip plays this object's Animation instead of restoring the
 * trigger.
 */
using SmartFPController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class suitcase : MonoBehaviour
{
    /// <summary>
    /// Public, but Start overwrites it with the object tagged Raycast. Its ES_RaycastManager tells
    /// Update whether another object is already targeted.
    /// </summary>
    public GameObject raycast;
    private GameObject player;
    private GameObject hand;

    public GameObject suitcasecube;
    public GameObject suitcasecam;

    private bool goback;
    private bool puzzlesolved;

    /// <summary>
    /// Set only by checkNumber once the four digits match. It stops further spinner clicks and
    /// sends the return trip into the animation branch.
    /// </summary>
    private bool solved;

    /// <summary>
    /// True while the close-up runs; set by the click on the trigger and cleared by gobackem.
    /// </summary>
    private bool anim;

    private GameObject ExamineObjectInfoGUI;
    private GameObject exam;

    private GameObject gobackexam;
    private GameObject crosshair;
    /// <summary>
    /// The start pose, read by the return trip.
    /// </summary>
    private Vector3 camoldpos;
    private Quaternion camoldrot;

    /// <summary>
    /// Digit currently shown by each spinner. A click adds 1 and wraps 9 back to 0, and it turns
    /// the mesh 36 degrees, so ten clicks bring both the digit and the mesh back to where they
    /// started.
    /// </summary>
    public int SpinnerCode1;
    public int SpinnerCode2;
    public int SpinnerCode3;
    public int SpinnerCode4;
    // Start is called before the first frame update
    void Start()
    {
        // Scene objects are looked up by tag and name once here. Update uses them without null
        // checks, so each one must exist at start.
        player = GameObject.FindGameObjectWithTag("Player");
        raycast = GameObject.FindGameObjectWithTag("Raycast");
        hand = GameObject.FindGameObjectWithTag("Hand");
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("laptopControls");
        gobackexam = GameObject.Find("gobacklaptopControls");
        crosshair = GameObject.Find("Crosshair");
    }

    // Update is called once per frame
    void Update()
    {
        // goback means the return trip is asked for; while it is set, Update does nothing but start
        // gobackem.
        if (!goback)
        {
            if (!anim)
            {
                // While the generic examine prompt is visible, the laptop prompt is hidden and
                // forced transparent so the two never show together. Otherwise the laptop prompt
                // is switched back on.
                if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
                {
                    exam.SetActive(false);
                    exam.GetComponent<ES_UIFade>().FadeOut();
                    exam.GetComponent<CanvasGroup>().alpha = 0;
                }
                else if (!exam.activeSelf)
                {
                    exam.SetActive(true);
                }

                // The suitcase is only looked for when the raycast manager has no object targeted,
                // so its prompt and click do not compete with ordinary examining.
                if (raycast.GetComponent<ES_RaycastManager>().raycasted_obj == null)
                {
                    RaycastHit hit;
                    // The ray goes through the screen centre at viewport (0.5, 0.5) and reaches
                    // 1.5 units.
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {
                        if (hit.transform.name == "Suitcasecube")
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();
                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {
                                // The start pose is saved before anything moves, because the
                                // return trip puts the camera back on it.
                                camoldpos = Camera.main.transform.position;
                                camoldrot = Camera.main.transform.rotation;
                                hand.SetActive(false);
                                anim = true;
                                suitcasecube.SetActive(false);
                                exam.GetComponent<ES_UIFade>().FadeOut();
                                exam.GetComponent<CanvasGroup>().alpha = 0;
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
                if (Camera.main != null)
                {
                    // A Lerp with t = deltaTime × 5 closes a fixed fraction of the remaining gap
                    // each frame. At 60 fps, t ≈ 0.083, so about 8 % of the distance closes per
                    // frame and the camera eases in without ever exactly arriving.
                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, suitcasecam.transform.position, Time.deltaTime * 5);
                    Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, suitcasecam.transform.rotation, Time.deltaTime * 5);
                    // These disables repeat every frame while anim is set; gobackem re-enables
                    // them only if the input manager is still off.
                    player.GetComponent<FirstPersonController>().enabled = false;
                    player.GetComponent<SmartInputManager>().UnblockCursor();
                    player.GetComponent<SmartInputManager>().enabled = false;
                    gobackexam.GetComponent<CanvasGroup>().alpha = 1;
                    crosshair.SetActive(false);

                    // Right-click ends the close-up: the UI is restored and goback is set, so the
                    // next Update starts gobackem.
                    if (Input.GetKeyDown(KeyCode.Mouse1))
                    {
                        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Camera.main.transform.position, Time.deltaTime * 5);
                        Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, Camera.main.transform.rotation, Time.deltaTime * 5);
                        gobackexam.GetComponent<CanvasGroup>().alpha = 0;
                        crosshair.SetActive(true);
                        goback = true;
                    }
                    else if (!solved)
                    {
                        if (Input.GetKeyDown(KeyCode.Mouse0))
                        {
                            RaycastHit hit;
                            // Spinner clicks use the mouse position rather than the screen centre,
                            // because the cursor was unblocked above.
                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            if (Physics.Raycast(ray, out hit, 1.5f))
                            {
                                if (hit.transform.name == "SpinnerCode1")
                                {
                                    if (SpinnerCode1 == 9)
                                    {
                                        SpinnerCode1 = 0;
                                    }
                                    else
                                    {
                                        SpinnerCode1 += 1;
                                    }
                                    hit.transform.Rotate(new Vector3(0f, 36f, 0f));
                                    // checkNumber runs after every change, so the lock opens on
                                    // the click that completes the combination.
                                    checkNumber();
                                }
                                if (hit.transform.name == "SpinnerCode2")
                                {
                                    if (SpinnerCode2 == 9)
                                    {
                                        SpinnerCode2 = 0;
                                    }
                                    else
                                    {
                                        SpinnerCode2 += 1;
                                    }
                                    hit.transform.Rotate(new Vector3(0f, 36f, 0f));
                                    checkNumber();
                                }
                                if (hit.transform.name == "SpinnerCode3")
                                {
                                    if (SpinnerCode3 == 9)
                                    {
                                        SpinnerCode3 = 0;
                                    }
                                    else
                                    {
                                        SpinnerCode3 += 1;
                                    }
                                    hit.transform.Rotate(new Vector3(0f, 36f, 0f));
                                    checkNumber();
                                }
                                if (hit.transform.name == "SpinnerCode4")
                                {
                                    if (SpinnerCode4 == 9)
                                    {
                                        SpinnerCode4 = 0;
                                    }
                                    else
                                    {
                                        SpinnerCode4 += 1;
                                    }
                                    hit.transform.Rotate(new Vector3(0f, 36f, 0f));
                                    checkNumber();
                                }
                            }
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

    /// <summary>
    /// Return trip. It puts the camera back on the saved pose and ends the close-up, waits one
    /// second, then gives control back to the player.
    /// </summary>
    IEnumerator gobackem()
    {
        // Setting the pose directly snaps the camera back. Clearing anim here keeps Update from
        // easing the camera toward the suitcase again.
        Camera.main.transform.position = camoldpos;
        Camera.main.transform.rotation = camoldrot;
        anim = false;
        goback = false;

        yield return new WaitForSeconds(1f);

        if (!player.GetComponent<SmartInputManager>().enabled)
        {
            player.GetComponent<FirstPersonController>().enabled = true;
            player.GetComponent<SmartInputManager>().enabled = true;
            player.GetComponent<SmartInputManager>().BlockCursor();
        }
        if (!solved)
        {
            suitcasecube.SetActive(true);
        }
        else
        {
            // Plays this object's default Animation clip. The trigger cube stays hidden, so the
            // suitcase cannot be opened for close-up again.
            gameObject.GetComponent<Animation>().Play();
        }
        hand.SetActive(true);
        hand.GetComponent<itemColide>().touched = false;
        yield return new WaitForSeconds(0.3f);
        hand.GetComponent<itemColide>().touched = false;
        hand.SetActive(false);
        hand.SetActive(true);
    }

    private void checkNumber()
    {
        // Combination 7-1-6-9 in spinner order. On a match it does what right-click does and also
        // sets solved, so the return trip takes the solved branch.
        if (SpinnerCode1 == 7 && SpinnerCode2 == 1 && SpinnerCode3 == 6 && SpinnerCode4 == 9)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Camera.main.transform.position, Time.deltaTime * 5);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, Camera.main.transform.rotation, Time.deltaTime * 5);
            gobackexam.GetComponent<CanvasGroup>().alpha = 0;
            crosshair.SetActive(true);
            goback = true;
            solved = true;
        }
    }
}
