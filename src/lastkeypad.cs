/*
 * Runs the final code keypad: once working is set, a 1.5-unit centre ray on an object named CODE
 * shows a prompt, and E zooms the camera to padcam, frees the cursor and disables movement.
 * addKeyInput builds the entry in DisplayText and submits it; a match stops the GameManager timer
 * and sets solved. The next Update plays the door animation, shows endanim, hides the player and
 * sets done, after which gameover places the player at the end pose. A right click instead sets
 * goback, and gobackem returns the camera and controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lastkeypad : MonoBehaviour
{
    /// <summary>
    /// Nothing in Update runs until this public flag is true.
    /// </summary>
    public bool working = false;

    private string answer = "8427262";
    public GameObject padcam;
    bool looking = false;

    GameObject exam;

    GameObject ExamineObjectInfoGUI;
    GameObject hand;
    public GameObject gobackcontrols;

    Vector3 camoldpos;
    Quaternion camoldrot;
    GameObject player;

    GameObject crosshair;

    bool goback;

    bool solved;
    public Text DisplayText;

    public GameObject door1;
    public GameObject endanim;
    bool done;

    /// <summary>
    /// A leftover DENIED or ****** is cleared first, so the next key starts a new entry, e.g.
    /// DENIED then 4 gives 4. SUBMIT and CLEAR are commands; any other string, even several
    /// characters long, is appended.
    /// </summary>
    public void addKeyInput(string key)
    {
        if (DisplayText.text == "DENIED" || DisplayText.text == "******")
        {
            DisplayText.text = "";
        }

        if (key.Equals("SUBMIT"))
        {
            submit();
        }
        else if (key.Equals("CLEAR"))
        {
            DisplayText.text = "";
        }
        else
        {
            DisplayText.text += key;
        }
    }

    void submit()
    {
        // The whole display must equal answer exactly, seven digits with nothing extra; anything
        // else shows DENIED.
        if(DisplayText.text != answer) {
            DisplayText.text = "DENIED";
        } else {
            DisplayText.text = "UNLOCKED";
            solved = true;
            // Needs an object named GameManager with a timer component, whose countTime is
            // switched off.
            GameObject.Find("GameManager").GetComponent<timer>().countTime = false;
            gobackcontrols.SetActive(false);
        }
    }


    private void Start()
    {
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("keyPadControls");
        hand = GameObject.FindGameObjectWithTag("Hand");
        player = GameObject.FindGameObjectWithTag("Player");
        crosshair = GameObject.Find("Crosshair");
    }

    /// <summary>
    /// Once done is set, the gameover coroutine starts once and the keypad stops updating; it waits
    /// 3.5 seconds and applies the end pose.
    /// </summary>
    void Update()
    {
        if (done == true)
        {
            // Disabling the component stops Update but not this coroutine, which keeps running
            // while the object stays active.
            StartCoroutine(gameover());
            enabled = false;
        } else
        {

            if (working == true)
            {
                if (!goback)
                {
                    if (!solved)
                    {
                        if (!looking)
                        {
                            RaycastHit hit;
                            Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));

                            if (Physics.Raycast(ray, out hit, 1.5f))
                            {
                                if (hit.transform.name == "CODE")
                                {
                                    exam.GetComponent<ES_UIFade>().FadeIn();

                                    // Only E opens the keypad view; the pose saved here is the one
                                    // gobackem restores.
                                    if (Input.GetKeyDown(KeyCode.E))
                                    {
                                        camoldpos = Camera.main.transform.position;
                                        camoldrot = Camera.main.transform.rotation;
                                        hand.SetActive(false);
                                        looking = true;
                                        exam.GetComponent<ES_UIFade>().FadeOut();
                                        exam.GetComponent<CanvasGroup>().alpha = 0;

                                        gobackcontrols.SetActive(true);

                                        crosshair.SetActive(false);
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
                            // Each frame closes 5 × deltaTime of the remaining gap toward padcam,
                            // the same easing the laptop view uses.
                            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, padcam.transform.position, Time.deltaTime * 5);
                            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, padcam.transform.rotation, Time.deltaTime * 5);

                            player.GetComponent<SmartFPController.FirstPersonController>().enabled = false;
                            // The cursor is unblocked before the input manager is disabled, and
                            // both repeat every frame while looking.
                            player.GetComponent<SmartFPController.SmartInputManager>().UnblockCursor();
                            player.GetComponent<SmartFPController.SmartInputManager>().enabled = false;
                            // The keypad's own box collider stays off while looking and is turned
                            // back on by the right click.
                            gameObject.GetComponent<BoxCollider>().enabled = false;

                            if (Input.GetKeyDown(KeyCode.Mouse1))
                            {
                                gameObject.GetComponent<BoxCollider>().enabled = true;
                                Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Camera.main.transform.position, Time.deltaTime * 5);
                                Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, Camera.main.transform.rotation, Time.deltaTime * 5);
                                crosshair.SetActive(true);
                                looking = false;
                                // goback makes the next Update start gobackem.
                                goback = true;
                                gobackcontrols.SetActive(false);
                            }
                        }
                    } else
                    {
                        // Reached on the first working Update after submit sets solved, even while
                        // still looking; done makes the next frame start gameover.
                        door1.GetComponent<Animation>().Play();
                      endanim.SetActive(true);
                        endanim.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                        player.SetActive(false);

                        working = false;
                        done = true;
                    }
                }
                else
                {
                    StartCoroutine(gobackem());
                }
            }
        }

    }

    IEnumerator gameover()
    {
        yield return new WaitForSeconds(3.5f);
        player.SetActive(true);

        player.transform.position = endanim.transform.position;
        // The end rotation goes to the player's first child, not the player itself, so that child
        // must exist.
        player.transform.GetChild(0).transform.rotation = endanim.transform.rotation;
    }

    /// <summary>
    /// Puts the camera back and clears goback at once, so it starts only once; after 0.4 seconds
    /// it restores movement and re-locks the cursor.
    /// </summary>
    IEnumerator gobackem()
    {
            Camera.main.transform.position = camoldpos;
            Camera.main.transform.rotation = camoldrot;
            looking = false;
            goback = false;
            yield return new WaitForSeconds(0.4f);
        // Movement, input and cursor blocking come back only if the input manager is still off.
        if (!player.GetComponent<SmartFPController.SmartInputManager>().enabled)
        {
            player.GetComponent<SmartFPController.FirstPersonController>().enabled = true;
            player.GetComponent<SmartFPController.SmartInputManager>().enabled = true;
            player.GetComponent<SmartFPController.SmartInputManager>().BlockCursor();
        }
        hand.SetActive(true);
        // touched on the hand's itemColide is cleared right after reactivation and again 0.3
        // seconds later, then the hand is switched off and on once more.
        hand.GetComponent<itemColide>().touched = false;
        yield return new WaitForSeconds(0.3f);
        hand.GetComponent<itemColide>().touched = false;
        hand.SetActive(false);
        hand.SetActive(true);
    }
}
