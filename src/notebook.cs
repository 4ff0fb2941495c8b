/*
 * Drives a letter puzzle on a notebook, and the prompts around it, once canstart is set. Each
 * frame a centre ray within 1.5 units fades the paper prompt in over NOTEBOOK. A left click there,
 * with movement on, no paper open and no menu instance present, opens the paper canvas with a free
 * cursor and player input off; a right click closes it. CheckCode locks all seven input fields and
 * swaps the diploma and done objects once each Text shows its matching letter. After the diploma
 * has been examined, the same ray also shows the rat prompt over a RAT that has not eaten.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartFPController;

public class notebook : MonoBehaviour
{
    public Canvas paperUI;

    GameObject player;

    public GameObject diplomaoff;
    public GameObject diplomaon;
    public GameObject notdone;
    public GameObject done;

    GameObject ExamineObjectInfoGUI;
    GameObject ratexam;
    GameObject exam;

    RaycastHit hit;

    Ray ray;

    public Text d;
    public Text i;
    public Text p;
    public Text l;
    public Text o;
    public Text m;
    public Text a;

    bool onTrigger;
    bool paperOpen;
    bool looked;
    bool solved;

    public bool canstart;

    public GameObject diploma;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        ExamineObjectInfoGUI = GameObject.Find("paperControls");
        exam = GameObject.Find("examineControls");
        ratexam = GameObject.Find("ratControls");
    }

    void Update()
    {
        if (canstart)
        {
            // This check runs before the raycast and returns early, so a right click closes the
            // paper even when the notebook is out of view.
            if (Input.GetMouseButtonDown(1) && paperOpen == true)
            {
                onExit();
                ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                return;
            }

            if (Camera.main != null)
            {
                ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                if (Physics.Raycast(ray, out hit, 1.5f))
                {
                    if (hit.transform.name == "NOTEBOOK")
                    {
                        // The paper prompt fades in only while the examine prompt is hidden, so
                        // the two never show together.
                        if (exam.GetComponent<CanvasGroup>().alpha == 0)
                        {
                            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
                        }
                        looked = true;
                        // Requiring FirstPersonController to be enabled and no
                        // _MenuElements(Clone) object to exist keeps the paper from opening while
                        // another screen has taken over input.
                        if (Input.GetMouseButtonDown(0) && player.GetComponent<FirstPersonController>().enabled == true && Input.GetKeyDown(KeyCode.Mouse0) == true && paperOpen == false && GameObject.Find("_MenuElements(Clone)") == null)
                        {
                            openPaperScreen();
                            onTrigger = false;
                            paperOpen = true;
                        }
                    }
                    else
                    {
                        if (exam.GetComponent<CanvasGroup>().alpha > 0)
                        {
                            ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha = 0;
                        }
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                        if (looked == true && paperOpen == false)
                        {
                            looked = false;
                        }
                    }
                    // This block runs on any ray hit, separately from the notebook branch, and
                    // uses the same hit.
                    if (diploma.GetComponent<ES_InteractObject>().IsAlreadyExamined == true)
                    {
                        if (hit.transform.name == "RAT" && hit.transform.GetComponent<checkfordiploma>().eatted == false)
                        {
                            if (exam.GetComponent<CanvasGroup>().alpha == 0)
                            {
                                ratexam.GetComponent<ES_UIFade>().FadeIn();
                            }
                        }

                        else
                        {
                            if (exam.GetComponent<CanvasGroup>().alpha > 0)
                            {
                                ratexam.GetComponent<CanvasGroup>().alpha = 0;
                            }
                            ratexam.GetComponent<ES_UIFade>().FadeOut();
                        }
                    }
                }
            }
        }
    }

    public void CheckCode()
    {

        // The comparison is case-sensitive against each field's displayed Text, so every box must
        // hold exactly its one capital letter.
        if (d.text == "D" && i.text == "I" && p.text == "P" && l.text == "L" && o.text == "O" && m.text == "M" && a.text == "A")
        {
            // Each Text's parent carries the InputField; turning interactable off freezes the
            // solved answer.
            d.transform.parent.GetComponent<InputField>().interactable = false;
            i.transform.parent.GetComponent<InputField>().interactable = false;
            p.transform.parent.GetComponent<InputField>().interactable = false;
            l.transform.parent.GetComponent<InputField>().interactable = false;
            o.transform.parent.GetComponent<InputField>().interactable = false;
            m.transform.parent.GetComponent<InputField>().interactable = false;
            a.transform.parent.GetComponent<InputField>().interactable = false;
            done.SetActive(true);
            notdone.SetActive(false);
            solved = true;
            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
            diplomaoff.SetActive(false);
            diplomaon.SetActive(true);
        }
    }

    void openPaperScreen()
    {
        paperUI.gameObject.SetActive(true);
        // openPaperScreen and onExit mirror each other: opening frees the cursor and turns off
        // input, and exiting locks the cursor and turns input back on.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        player.GetComponent<FirstPersonController>().enabled = false;
        player.GetComponent<SmartInputManager>().enabled = false;
    }

    void onExit()
    {
        paperOpen = false;
        paperUI.gameObject.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        player.GetComponent<FirstPersonController>().enabled = true;
        player.GetComponent<SmartInputManager>().enabled = true;
    }
}
