/*
 * Runs a placement puzzle on a set of hangers. Each frame until solved, if the hand's first child
 * is one of five named items, a 1.5-unit ray from the screen centre looks for an object whose name
 * contains Hanger. On a hanger the symbols prompt fades in. A left click on an empty hanger moves
 * the held item onto it at a per-item offset, reparents it to the hanger and calls check. check
 * solves the puzzle only when this object's first five children hold Camera, Rope, Baton, LustBook
 * and Doll in that order and the cube condition holds. Solving plays the chain animation and moves
 * Brass_Key to layer 8.
 */
using UnityEngine;

public class tavlapuzzle : MonoBehaviour
{
    private GameObject hand;
    public GameObject chain;
    public GameObject cube;
    private GameObject ExamineObjectInfoGUI;
    private GameObject exam;
    /// <summary>
    /// Set once, by check. After that LateUpdate does nothing, so this component no longer moves
    /// placed items.
    /// </summary>
    private bool solved;
    // Start is called before the first frame update
    void Start()
    {
        hand = GameObject.FindGameObjectWithTag("Hand");
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        exam = GameObject.Find("symbolsControls");
    }

    /// <summary>
    /// Runs after every Update of the frame, so it sees the hand's children as the frame's Update
    /// calls left them.
    /// </summary>
    void LateUpdate()
    {
        if (!solved)
        {
            // Only the hand's first child is examined; the repeated childCount test in each branch
            // is already true here.
            if (hand.transform.childCount > 0)
            {
                if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "Doll")
                {
                    RaycastHit hit;
                    // Same ray as in every branch: through viewport (0.5, 0.5), reaching 1.5
                    // units.
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {
                        if (hit.transform.name.Contains("Hanger"))
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();
                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {
                                // A hanger that already has a child is occupied. Returning ends
                                // this LateUpdate early, which also skips the examine-prompt check
                                // at the end for this frame.
                                if (hit.transform.childCount > 0)
                                {
                                    return;
                                }
                                GameObject doll = hand.transform.GetChild(0).gameObject;
                                // The placed item is moved to layer 8. Camera and Baton also set
                                // it on their named children, and check sets it on Brass_Key.
                                doll.layer = 8;
                                // Worked example: a hanger at x 1.20, y 0.80 puts the doll at
                                // (1.20, 0.835, 4.15). z is fixed at 4.15 whatever the hanger's
                                // depth.
                                doll.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y + 0.035f, 4.15f);
                                // Unparenting first makes localRotation the world rotation, so the
                                // item gets an absolute Euler (0, 90, 0). SetParent then keeps
                                // that world pose under the hanger.
                                doll.transform.SetParent(null);
                                doll.transform.localRotation = Quaternion.Euler(0, 90, 0);
                                doll.transform.SetParent(hit.transform);
                                check();
                            }
                        }
                        else
                        {
                            exam.GetComponent<ES_UIFade>().FadeOut();
                        }
                    }
                }
                else if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "Camera")
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {
                        if (hit.transform.name.Contains("Hanger"))
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();
                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {
                                if (hit.transform.childCount > 0)
                                {
                                    return;
                                }
                                GameObject cam = hand.transform.GetChild(0).gameObject;
                                cam.layer = 8;
                                // The first two children must exist, or GetChild throws; Baton
                                // likewise needs three.
                                cam.transform.GetChild(0).gameObject.layer = 8;
                                cam.transform.GetChild(1).gameObject.layer = 8;
                                cam.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y + 0.035f, 4.15f);
                                cam.transform.SetParent(null);
                                cam.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                cam.transform.SetParent(hit.transform);
                                check();
                            }
                        }
                        else
                        {
                            exam.GetComponent<ES_UIFade>().FadeOut();
                        }
                    }
                }
                else if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "Rope")
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {
                        if (hit.transform.name.Contains("Hanger"))
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();
                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {
                                if (hit.transform.childCount > 0)
                                {
                                    return;
                                }
                                GameObject rope = hand.transform.GetChild(0).gameObject;
                                rope.layer = 8;
                                // Offsets differ per item. Doll and Camera sit 0.035 above the
                                // hanger and Rope sits 0.055 above it. Baton sits 0.045 above with
                                // x shifted by -0.04. LustBook sits 0.045 above with x shifted by
                                // +0.12 and is rotated to (-90, 90, 0).
                                rope.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y + 0.055f, 4.15f);
                                rope.transform.SetParent(null);
                                rope.transform.localRotation = Quaternion.Euler(0, 90, 0);
                                rope.transform.SetParent(hit.transform);
                                check();
                            }
                        }
                        else
                        {
                            exam.GetComponent<ES_UIFade>().FadeOut();
                        }
                    }
                }
                else if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "Baton")
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {
                        if (hit.transform.name.Contains("Hanger"))
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();
                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {
                                if (hit.transform.childCount > 0)
                                {
                                    return;
                                }
                                GameObject baton = hand.transform.GetChild(0).gameObject;
                                baton.layer = 8;
                                baton.transform.GetChild(0).gameObject.layer = 8;
                                baton.transform.GetChild(1).gameObject.layer = 8;
                                baton.transform.GetChild(2).gameObject.layer = 8;
                                baton.transform.position = new Vector3(hit.transform.position.x - 0.04f, hit.transform.position.y + 0.045f, 4.15f);
                                baton.transform.SetParent(null);
                                baton.transform.localRotation = Quaternion.Euler(0, 90, 0);
                                baton.transform.SetParent(hit.transform);
                                check();
                            }
                        }
                        else
                        {
                            exam.GetComponent<ES_UIFade>().FadeOut();
                        }
                    }
                }
                else if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "LustBook")
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
                    if (Physics.Raycast(ray, out hit, 1.5f))
                    {
                        if (hit.transform.name.Contains("Hanger"))
                        {
                            exam.GetComponent<ES_UIFade>().FadeIn();
                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {
                                if (hit.transform.childCount > 0)
                                {
                                    return;
                                }
                                GameObject book = hand.transform.GetChild(0).gameObject;
                                book.layer = 8;
                                book.transform.position = new Vector3(hit.transform.position.x + 0.12f, hit.transform.position.y + 0.045f, 4.15f);
                                book.transform.SetParent(null);
                                book.transform.localRotation = Quaternion.Euler(-90, 90, 0);
                                book.transform.SetParent(hit.transform);
                                check();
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
                    // Holding any other item fades the prompt out, as does an empty hand below.
                    exam.GetComponent<ES_UIFade>().FadeOut();
                }
            }
            else
            {
                exam.GetComponent<ES_UIFade>().FadeOut();
            }

            // Runs every unsolved frame after the placement logic. While the generic examine
            // prompt is visible, the symbols prompt is hidden and forced transparent; otherwise it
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
        }
    }

    /// <summary>
    /// Called after every placement. It hides the prompt first, then tests whether the puzzle is
    /// solved.
    /// </summary>
    private void check()
    {
        exam.GetComponent<ES_UIFade>().FadeOut();
        exam.GetComponent<CanvasGroup>().alpha = 0;
        if (!solved)
        {
            // Slots are identified purely by this object's child index, so reordering the children
            // changes which item each slot needs. For example, index 0 must hold Camera and index
            // 4 must hold Doll.
            if (transform.GetChild(0).childCount > 0 && transform.GetChild(0).GetChild(0).name == "Camera")
            {
                if (transform.GetChild(1).childCount > 0 && transform.GetChild(1).GetChild(0).name == "Rope")
                {
                    if (transform.GetChild(2).childCount > 0 && transform.GetChild(2).GetChild(0).name == "Baton")
                    {
                        if (transform.GetChild(3).childCount > 0 && transform.GetChild(3).GetChild(0).name == "LustBook")
                        {
                            if (transform.GetChild(4).childCount > 0 && transform.GetChild(4).GetChild(0).name == "Doll")
                            {
                                // This passes if the cube's MeshRenderer is disabled, and then the
                                // parent is never read. Otherwise the cube's parent must carry a
                                // lustcanvas component whose solved flag is true.
                                if (!cube.GetComponent<MeshRenderer>().enabled || cube.transform.parent.GetComponent<lustcanvas>().solved == true)
                                {
                                    solved = true;
                                    chain.gameObject.GetComponent<Animation>().Play();
                                    // Looked up by name at solve time, so an object named
                                    // Brass_Key must exist in the scene then.
                                    GameObject.Find("Brass_Key").gameObject.layer = 8;
                                    exam.GetComponent<ES_UIFade>().FadeOut();
                                    exam.GetComponent<CanvasGroup>().alpha = 0;
                                }
                            }
                        }
                    }
                }
            }
        }


    }
}
