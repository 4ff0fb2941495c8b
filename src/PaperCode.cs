/*
 * Shows a paper puzzle screen when the player looks at and clicks a Paper-tagged collider, and
 * opens two doors once the entered letters match. Until solved, Update casts a 3-unit ray from the
 * screen centre each frame, fading the paper prompt in or out, opening the screen on left click
 * and closing it on right click. CheckCode locks the nine input fields, closes the screen and sets
 * solved, after which Update keeps starting openDoors until openedDoors is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaperCode : MonoBehaviour
{
    public Canvas paperUI;
    public Text code;

    private GameObject player;
    private GameObject ExamineObjectInfoGUI;
    private GameObject exam;

    private RaycastHit hit;
    private Ray ray;

    public Text i, m, t1, h, e1, b, e2, s, t2;

    public GameObject door1;
    public GameObject door2;

    private bool onTrigger;
    private bool paperOpen;
    public bool solved;
    private bool openedDoors;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        ExamineObjectInfoGUI = GameObject.Find("paperControls");
        exam = GameObject.Find("examineControls");
    }

    void Update()
    {
        if (!solved)
        {
            if (Camera.main != null)
            {
                ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                // A right click is handled first, so in that frame no raycast or prompt update
                // happens; it only closes an open paper.
                if (Input.GetKeyDown(KeyCode.Mouse1))
                {
                    if (paperOpen)
                    {
                        onExit();
                    }
                }
                else if (Physics.Raycast(ray, out hit, 3.0f))
                {
                    if (hit.collider.tag.Equals("Paper"))
                    {
                        // Prompt and click work only while the first-person controller is enabled
                        // and no menu clone exists, so an open paper, which disables the
                        // controller, blocks reopening.
                        if (player.GetComponent<SmartFPController.FirstPersonController>().enabled && GameObject.Find("_MenuElements(Clone)") == null)
                        {
                            // The paper prompt fades in only while the examine controls are fully
                            // transparent, so the two prompts do not show together.
                            if (exam.GetComponent<CanvasGroup>().alpha == 0)
                            {
                                ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
                            }

                            if (Input.GetKeyDown(KeyCode.Mouse0) && paperOpen == false)
                            {
                                openPaperScreen();
                                onTrigger = false;
                                paperOpen = true;
                            }
                        }
                    }
                    else
                    {
                        if(exam.GetComponent<CanvasGroup>().alpha > 0)
                        {
                            ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha = 0;
                        }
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
            if (!openedDoors)
            {
                StartCoroutine(openDoors());
            }
        }

    }

    /// <summary>
    /// Frees and shows the cursor and turns off movement and input so the player can type; onExit
    /// reverses each of these steps.
    /// </summary>
    void openPaperScreen()
    {
        paperUI.gameObject.SetActive(true);
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        player.GetComponent<SmartFPController.FirstPersonController>().enabled = false;
        player.GetComponent<SmartFPController.SmartInputManager>().enabled = false;
    }

    void onExit()
    {
        paperOpen = false;
        paperUI.gameObject.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        player.GetComponent<SmartFPController.FirstPersonController>().enabled = true;
        player.GetComponent<SmartFPController.SmartInputManager>().enabled = true;
    }

    public void CheckCode()
    {
        // Every one of the nine Text values must equal its single capital letter exactly; any
        // mismatch leaves everything unchanged.
        if(i.text == "I" && m.text == "M" && t1.text == "T" && h.text == "H" && e1.text == "E" && b.text == "B" && e2.text == "E" && s.text == "S" && t2.text == "T")
        {
            // Each Text sits under its InputField, so the parent's field is made non-interactive
            // to freeze the entered answer.
            i.transform.parent.GetComponent<InputField>().interactable = false;
            m.transform.parent.GetComponent<InputField>().interactable = false;
            t1.transform.parent.GetComponent<InputField>().interactable = false;
            h.transform.parent.GetComponent<InputField>().interactable = false;
            e1.transform.parent.GetComponent<InputField>().interactable = false;
            b.transform.parent.GetComponent<InputField>().interactable = false;
            e2.transform.parent.GetComponent<InputField>().interactable = false;
            s.transform.parent.GetComponent<InputField>().interactable = false;
            t2.transform.parent.GetComponent<InputField>().interactable = false;

            onExit();
            solved = true;

            door1.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            door1.GetComponent<AudioSource>().Play();
            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
            // Activates this object's first child, so at least one child must exist.
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    IEnumerator openDoors()
    {
        // Each run turns each door toward a fixed world yaw of -90 or 90 by at most 120 degrees
        // per second of this frame; since Update starts a fresh run every frame until openedDoors
        // is set, the steps add up, e.g. at 60 fps about 2 degrees a frame reaches 90 degrees in
        // roughly 0.75 seconds.
        Quaternion rot1 = Quaternion.RotateTowards(door1.transform.rotation, Quaternion.Euler(0, -90, 0), Time.deltaTime * 120);
        door1.transform.rotation = rot1;
        Quaternion rot2 = Quaternion.RotateTowards(door2.transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 120);
        door2.transform.rotation = rot2;
        // openedDoors turns true 2 seconds after the first run, which stops new runs from
        // starting.
        yield return new WaitForSeconds(2.0f);
        openedDoors = true;
    }
}
