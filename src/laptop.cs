/*
 * Lets the player walk up to an object named laptop, zoom the camera to a fixed view and type two
 * six-letter answers in turn, the second one revealing the VHS object. Update runs in three modes:
 * idle, where a 1.5-unit centre ray shows the prompt and a left click saves the camera pose and
 * sets anim; viewing, where the camera eases toward laptopcam, movement is off and keys feed the
 * current answer; and returning, where goback makes gobackem restore the pose and controls. Typed
 * letters appear by swapping sprites indexed by how many letters have been entered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class laptop : MonoBehaviour
{

    /// <summary>
    /// Camera pose saved on entering the view and put back by gobackem.
    /// </summary>
    Vector3 camoldpos;
    Quaternion camoldrot;

    bool anim;
    GameObject player;

    GameObject hand;

    public GameObject laptopcam;

    public GameObject blank;
    public Sprite[] codetext;
    public Sprite[] puzzletext;
    /// <summary>
    /// Letter counts for each answer; they index codetext and puzzletext, so each array needs
    /// sprites 0 through 6.
    /// </summary>
    int codetextint = 0;
    int puzzletextint = 0;
    /// <summary>
    /// text and puzzleinput start null; appending a letter to null yields just that letter, so the
    /// first keystroke works without setup.
    /// </summary>
    string text;
    string puzzleinput;

    bool goback;

    bool solved;
    public bool puzzlesolved;

    public GameObject enterpasgm;
    public GameObject chatol;
    public GameObject raycast;

    public GameObject VHS;

    GameObject ExamineObjectInfoGUI;
    GameObject exam;
    GameObject gobackexam;
    GameObject crosshair;

    private string answer = "ipntsv";
    private string puzzleanswer = "eleven";

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        raycast = GameObject.FindGameObjectWithTag("Raycast");
        hand = GameObject.FindGameObjectWithTag("Hand");
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("laptopControls");
        gobackexam = GameObject.Find("gobacklaptopControls");
        crosshair = GameObject.Find("Crosshair");
    }

    void Update()
    {
        if (!goback)
        {
            if (!anim)
            {
                // While the examine controls are visible the laptop prompt is deactivated and
                // cleared, so both never show together; once they hide, it is reactivated.
                if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
                {
                    exam.SetActive(false);
                    exam.GetComponent<ES_UIFade>().FadeOut();
                    exam.GetComponent<CanvasGroup>().alpha = 0;
                }
                else
                {
                    if (!exam.activeSelf)
                        exam.SetActive(true);
                }

                // The laptop is searched for only when the raycast manager has no object targeted.
                if (raycast.GetComponent<SmartFPController.ES_RaycastManager>().raycasted_obj == null && Camera.main != null)
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));

                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {
                        if(hit.transform.name == "laptop")
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();

                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {

                                camoldpos = Camera.main.transform.position;
                                camoldrot = Camera.main.transform.rotation;
                                hand.SetActive(false);
                                anim = true;
                                exam.GetComponent<ES_UIFade>().FadeOut();
                                exam.GetComponent<CanvasGroup>().alpha = 0;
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
                    // Each frame closes 5 × deltaTime of the remaining gap, e.g. about 8 percent
                    // at 60 fps, so the camera eases in and settles near laptopcam.
                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, laptopcam.transform.position, Time.deltaTime * 5);
                    Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, laptopcam.transform.rotation, Time.deltaTime * 5);

                    // Movement and input are disabled again on every frame while viewing.
                    player.GetComponent<SmartFPController.FirstPersonController>().enabled = false;
                    player.GetComponent<SmartFPController.SmartInputManager>().enabled = false;

                    gobackexam.GetComponent<CanvasGroup>().alpha = 1;
                    crosshair.SetActive(false);

                    // A right click sets goback, so from the next frame Update runs gobackem
                    // instead of any of this.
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
                        // Return compares the typed text with answer case-sensitively; right or
                        // wrong, the entry resets to empty with sprite 0.
                        if (Input.GetKeyDown(KeyCode.Return))
                        {
                            if (text == answer)
                            {
                                // Solving swaps the password screen for chatol, so later keys go
                                // to the puzzle branch.
                                solved = true;
                                enterpasgm.SetActive(false);
                                chatol.SetActive(true);
                            }
                            codetextint = 0;
                            text = string.Empty;
                            blank.gameObject.GetComponent<SpriteRenderer>().sprite = codetext[0];
                        }
                        else if (Input.GetKeyDown(KeyCode.Backspace))
                        {
                            // Backspace removes the last letter only when one exists and shows the
                            // sprite for the shorter count.
                            if (codetextint > 0)
                            {
                                codetextint--;
                                text = text.Substring(0, text.Length - 1);
                                blank.gameObject.GetComponent<SpriteRenderer>().sprite = codetext[codetextint];
                            }
                        }
                        else
                        {
                            // At most six letters are taken; after the sixth, codetextint is 6 and
                            // more letters wait for Backspace or Return.
                            if (codetextint < 6)
                            {
                                // The loop only tests whether any key went down; the letter itself
                                // comes from Input.inputString, not from vKey.
                                foreach (KeyCode vKey in System.Enum.GetValues(typeof(KeyCode)))
                                {
                                    if (Input.GetKeyDown(vKey))
                                    {
                                        // Only a single letter typed this frame is accepted, and
                                        // only once however many keys went down.
                                        if (Input.inputString.Length == 1 && char.IsLetter(Input.inputString[0]))
                                        {
                                            text = text + Input.inputString;
                                            codetextint++;
                                            blank.gameObject.GetComponent<SpriteRenderer>().sprite = codetext[codetextint];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (!puzzlesolved)
                    {
                        // The puzzle stage follows the same Return, Backspace and six-letter
                        // rules, using puzzleinput, puzzletextint and the chatol sprite.
                        if (Input.GetKeyDown(KeyCode.Return))
                        {
                            if (puzzleinput == puzzleanswer)
                            {
                                // A match shows the VHS object with its volume taken from the
                                // saved SFXVolume and hides chatol; puzzlesolved then ends all
                                // typing.
                                puzzlesolved = true;

                                VHS.SetActive(true);
                                VHS.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");

                                chatol.SetActive(false);
                            }
                            puzzletextint = 0;
                            puzzleinput = string.Empty;
                            chatol.gameObject.GetComponent<SpriteRenderer>().sprite = puzzletext[0];
                        }
                        else if (Input.GetKeyDown(KeyCode.Backspace))
                        {
                            if (puzzletextint > 0)
                            {
                                puzzletextint--;
                                puzzleinput = puzzleinput.Substring(0, puzzleinput.Length - 1);
                                chatol.gameObject.GetComponent<SpriteRenderer>().sprite = puzzletext[puzzletextint];
                            }
                        }
                        else
                        {
                            if (puzzletextint < 6)
                            {
                                foreach (KeyCode vKey in System.Enum.GetValues(typeof(KeyCode)))
                                {
                                    if (Input.GetKeyDown(vKey))
                                    {
                                        if (Input.inputString.Length == 1 && char.IsLetter(Input.inputString[0]))
                                        {
                                            puzzleinput = puzzleinput + Input.inputString;
                                            puzzletextint++;
                                            chatol.gameObject.GetComponent<SpriteRenderer>().sprite = puzzletext[puzzletextint];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        else
        {
            // Update starts gobackem on every frame in which goback is still true.
            StartCoroutine(gobackem());
        }

    }

    IEnumerator gobackem()
    {
        // The camera is put back on the saved pose before control comes back.
        Camera.main.transform.position = camoldpos;
        Camera.main.transform.rotation = camoldrot;
        // Waiting zero seconds moves the rest of the coroutine to a later frame.
        yield return new WaitForSeconds(0);
        // Controls are re-enabled only if the input manager is off, leaving an already active
        // controller alone.
        if (!player.GetComponent<SmartFPController.SmartInputManager>().enabled)
        {
            player.GetComponent<SmartFPController.FirstPersonController>().enabled = true;
            player.GetComponent<SmartFPController.SmartInputManager>().enabled = true;
        }
        // anim and goback clear last, which sends Update back to idle mode.
        anim = false;
        hand.SetActive(true);
        goback = false;
    }
}
