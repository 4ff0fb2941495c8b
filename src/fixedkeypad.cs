/*
 * Runs a code keypad the player can zoom into. While working is set, a 1.5-unit centre-screen ray
 * on CODE shows a prompt, and E saves the camera pose and enters looking. While looking, the
 * camera eases to padcam, player control is off and the cursor is free; a right-click sets goback,
 * and on the next frame gobackem restores the pose and control. Buttons call addKeyInput, and a
 * correct submit sets solved, after which Update opens door1, runs gobackem and clears working.
 * gobackem then sets done, which ends all work in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartFPController;

public class fixedkeypad : MonoBehaviour {

 
    /// <summary>
    /// Must be true for Update to do anything; it is cleared once the door opens.
    /// </summary>
    public bool working;
    /// <summary>
    /// Compared with the whole display text on SUBMIT, so it must match exactly, including length.
    /// </summary>
    public string answer = "2497";
    public Text DisplayText;
    public GameObject door1,padcam;
    public GameObject gobackcontrols;
    bool looking;
    GameObject exam, ExamineObjectInfoGUI,hand;
    Vector3 camoldpos;
    Quaternion camoldrot;
    GameObject player,crosshair;
    /// <summary>
    /// goback makes the next Update run gobackem; solved is set by submit; done stops Update.
    /// </summary>
    bool goback,solved,done;

    /// <summary>
    /// Example: keys 1 and 2, then SUBMIT, show 12 and compare it with answer. On a mismatch the
    /// display reads DENIED, and the next key clears that first, so 3 shows as 3, not DENIED3.
    /// </summary>
    public void addKeyInput(string key)
    {
        if (DisplayText.text == "DENIED" || DisplayText.text == "******")
        {
            DisplayText.text = string.Empty;
        }
        if (key.Equals("SUBMIT"))
        {
            //and check the answer
            submit();
        }
        else if (key.Equals("CLEAR"))
        {
                DisplayText.text = string.Empty;
        }
        else
        {
            DisplayText.text += key;
        }
    }
    /// <summary>
    /// A correct code only sets flags and UI here; the door and the camera return happen in the
    /// next Update through the solved branch.
    /// </summary>
    private void submit()
    {
        if (DisplayText.text != answer)
        {
            //* if the answer is not correct say so
            DisplayText.text = "DENIED";
        }
        else
        {
            DisplayText.text = "UNLOCKED";
            solved = true;
            crosshair.SetActive(true);
            gobackcontrols.SetActive(false);
        }
    }

    /// <summary>
    /// Update and gobackem use these results without null checks, so every lookup here must find
    /// its object.
    /// </summary>
    void Start()
    {
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("keyPadControls");
        hand = GameObject.FindGameObjectWithTag("Hand");
        player =  GameObject.FindGameObjectWithTag("Player");
        crosshair = GameObject.Find("Crosshair");
    }
    // Update is called once per frame
    void Update () {
        if (done)
        {
            return;
        }
        if (working)
        {
            if (!goback) { 
            if (!solved)
            {
                if (!looking)
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.0f));
                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {

                            // The else branches fade the prompt out when the ray hits another
                            // object or nothing at all.
                            if (hit.transform.name == "CODE")
                            {
                                exam.GetComponent<ES_UIFade>().FadeIn();
                                if (Input.GetKeyDown(KeyCode.E))
                                {
                                    // The saved pose is what gobackem restores on leaving, whether
                                    // by right-click or by a correct code.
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
                    // Runs every frame while looking: lerp by deltaTime*5 eases the camera toward
                    // padcam, and control is disabled and the cursor unblocked again on each
                    // frame.
                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, padcam.transform.position, Time.deltaTime * 5);
                    Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, padcam.transform.rotation, Time.deltaTime * 5);
                        player.GetComponent<FirstPersonController>().enabled = false;
                        player.GetComponent<SmartInputManager>().UnblockCursor();
                        player.GetComponent<SmartInputManager>().enabled = false;
                        // The keypad's own collider stays off while looking and is switched back
                        // on by the right-click.
                        gameObject.GetComponent<BoxCollider>().enabled = false;

                        //goback
                        if (Input.GetKeyDown(KeyCode.Mouse1))
                    {
                            gameObject.GetComponent<BoxCollider>().enabled = true;

                            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Camera.main.transform.position, Time.deltaTime * 5);
                            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, Camera.main.transform.rotation, Time.deltaTime * 5);
                            crosshair.SetActive(true);
                            looking = false;
                            // goback makes the next Update start gobackem instead of staying in
                            // this branch.
                            goback = true;
                            gobackcontrols.SetActive(false);

                    }
                }
            }
            else
                {
                    // Reached on the first Update after a correct submit, whether or not looking
                    // is still set; working is cleared so the door plays once.
                    door1.GetComponent<Animation>().Play();

                    door1.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                    door1.GetComponent<AudioSource>().Play();
                    StartCoroutine(gobackem());

                    working = false;

                }
            }
            else
            {
                // gobackem clears goback before its first yield, so this starts it once.
                StartCoroutine(gobackem());

            }
        }      
    }
    /// <summary>
    /// Control is only given back if SmartInputManager is disabled, so when control was never
    /// taken, the cursor is left as it was.
    /// </summary>
    IEnumerator gobackem()
    {
        // The camera is put back on the pose saved when looking began.
        Camera.main.transform.position = camoldpos;
        Camera.main.transform.rotation = camoldrot;

        if (!player.GetComponent<SmartInputManager>().enabled)
        {
            player.GetComponent<FirstPersonController>().enabled = true;
            player.GetComponent<SmartInputManager>().enabled = true;
            player.GetComponent<SmartInputManager>().BlockCursor();
        }
        looking = false;
        goback = false;
        hand.SetActive(true);
        // itemColide's touched is cleared before the 0.3 s wait and again after it.
        hand.GetComponent<itemColide>().touched = false;
        yield return new WaitForSeconds(.3f);
        hand.GetComponent<itemColide>().touched = false;

        // Turning the hand off and on again makes its components receive OnDisable and OnEnable.
        hand.SetActive(false);
        hand.SetActive(true);
        // done is set only after a solve, 0.3 s after the camera returns; leaving by right-click
        // keeps the keypad usable.
        if (solved)
        {
            crosshair.SetActive(true);
            done = true;

        }
    }

}
