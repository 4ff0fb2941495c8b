/*
 * Gates a cutscene and a door. The object stays untagged until the diploma has been examined, then
 * gets tagged Openable; after that, pressing E while looking within 1.5 units at an object named
 * RAT starts the eat sequence. The eat coroutine runs the cutscene on a timed schedule, while
 * Update eases the main camera toward eatratcam until waiting is set. When eat finishes it sets
 * done, after which Update swings the door hinge open and the object destroys itself. anim,
 * waiting and done are set in that order and none is cleared here, so the sequence runs once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class checkfordiploma : MonoBehaviour
{
    public GameObject diploma;
    GameObject player;
    public GameObject eatratcam;
    public Transform doorHinge;
    Vector3 camoldpos;
    Quaternion camoldrot;
    bool anim,waiting;
    bool done, played;
    /// <summary>
    /// Public flag set when the rat is eaten; it is not read in this class.
    /// </summary>
    public bool eatted;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // done stays true, so a new door coroutine starts every frame. Each one moves the hinge
        // one step before waiting, so the door turns frame by frame until the first coroutine's
        // 3-second wait ends and destroys this object, which stops the rest.
        if (done)
        {
            StartCoroutine(door());
        }
        if (!anim)
        {
            //check if diploma has been examined
            if (gameObject.tag == "Untagged")
            {
                // Examination is checked every frame; the tag change sends later frames to the
                // E-press branch instead.
                if (diploma.GetComponent<ES_InteractObject>().IsAlreadyExamined== true)
                {
                    gameObject.tag = "Openable";
                }
                
            }
            else if(Input.GetKeyDown(KeyCode.E)&&player.activeSelf)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.0f));
                if (Physics.Raycast(ray, out hit, 1.5f))
                {
                    if (hit.transform.name == "RAT")
                    {
                        eatted = true;
                        anim = true;
                        // The camera pose is saved before any easing so that eat can restore it.
                        camoldpos = Camera.main.transform.position;
                        camoldrot = Camera.main.transform.rotation;
                        StartCoroutine(eat());
                    }
                }
            }
        }
        else
        {
            // Until eat sets waiting, the camera eases toward the cutscene camera.
            if (!waiting)
            {
                eatratcam.SetActive(true);
            // Lerp by deltaTime*5 closes a share of the remaining gap each frame, about 8% at 60
            // fps, so the camera eases toward eatratcam with no fixed end time.
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, eatratcam.transform.position, Time.deltaTime * 5);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation, eatratcam.transform.rotation, Time.deltaTime * 5);
            // Movement and input stay disabled until eat turns them back on.
            player.GetComponent<SmartFPController.FirstPersonController>().enabled = false;
            player.GetComponent<SmartFPController.SmartInputManager>().enabled = false;

            }

        }
        
    }
    /// <summary>
    /// RotateTowards turns the hinge at most 120 degrees per second toward a yaw of -90, so a
    /// 90-degree swing takes about 0.75 s, well inside the 3 s before destruction.
    /// </summary>
    IEnumerator door()
    {
        Quaternion rot = Quaternion.RotateTowards(doorHinge.transform.rotation, Quaternion.Euler(0, -90, 0), Time.deltaTime * 120);
        doorHinge.rotation = rot;
        // played makes the door sound start once, even though many door coroutines run.
        if (!played&&!doorHinge.GetComponent<AudioSource>().isPlaying)
        {
            doorHinge.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        doorHinge.GetComponent<AudioSource>().Play();
            played = true;
        }
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
    /// <summary>
    /// Schedule: the listener moves to eatratcam at once. At 1 s the easing stops, the player is
    /// hidden and eatrat plays. At 4 s the cutscene sound plays. At 8 s the player returns with the
    /// saved pose. At 9 s the cutscene camera goes off, control and listener are restored, and done
    /// is set.
    /// </summary>
    IEnumerator eat()
    {
        Camera.main.GetComponent<AudioListener>().enabled = false;
        eatratcam.GetComponent<AudioListener>().enabled = true;
        yield return new WaitForSeconds(1);
        waiting = true;
        player.SetActive(false);
        eatratcam.SetActive(true);
        eatratcam.GetComponent<Camera>().enabled = true;
        eatratcam.GetComponent<Animation>().Play("eatrat");
        yield return new WaitForSeconds(3f);
        eatratcam.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        eatratcam.GetComponent<AudioListener>().enabled = true;
        eatratcam.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(4f);
        player.SetActive(true);
        // Camera.main is read again after the player is reactivated, so the saved pose goes to
        // whichever camera is tagged main at that moment.
        Camera.main.transform.position = camoldpos;
        Camera.main.transform.rotation = camoldrot;
        yield return new WaitForSeconds(1);
        eatratcam.SetActive(false);

        player.GetComponent<SmartFPController.FirstPersonController>().enabled = true;
        player.GetComponent<SmartFPController.SmartInputManager>().enabled = true;
        Camera.main.GetComponent<AudioListener>().enabled = true;
        eatratcam.GetComponent<AudioListener>().enabled = false;

        done = true;
    }
}
