/*
 * Drives a TV puzzle. After turnedOn sets the power flag, Update shows remote hints when the
 * remote is held and aimed at the screen, toggles a slideshow with E and picks a channel with 1 or
 * 2. The Slideshow coroutine alternates the noise object with the tv object showing the chosen
 * channel's next texture, and restarts itself while working. solved() ends the puzzle with the zap
 * clip, swaps fake for real and shows endtexture, after which Update keeps the tv shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class changeTV : MonoBehaviour
{
    /// <summary>
    /// Each array needs at least one texture, since Slideshow takes its index modulo the length and
    /// % by zero throws.
    /// </summary>
    public Texture[] channel1;
    public Texture[] channel2;
    public Texture endtexture;
    /// <summary>
    /// Slideshow increments before reading, so starting from 0 the first step shows element 1; a
    /// channel key sets it to -1 so the next step shows element 0.
    /// </summary>
    public int curtex = 0;
    public int curtex2 = 0;
    public GameObject noise;
    public GameObject tv;
    public GameObject remote;
    private GameObject remoteControls;
    private GameObject ExamineObjectInfoGUI;
    /// <summary>
    /// working is the on/off state toggled by E; newLoop asks Update to start a fresh Slideshow.
    /// </summary>
    private bool working;
    private bool newLoop;
    public bool powerIsOn;
    private bool solvedpuzzle;
    private int channel = 1;
    public AudioClip zap;
    public GameObject audio;
    public GameObject fake;
    public GameObject real;

    // Start is called before the first frame update
    void Start()
    {
        remoteControls = GameObject.Find("remoteControls");
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
    }

    // Update is called once per frame
    void Update()
    {
        if (powerIsOn)
        {
            // The remote hints are deactivated while the examine panel is visible (alpha not 0)
            // and reactivated once it hides.
            if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
            {
                remoteControls.SetActive(false);
            }
            else if (remoteControls.activeSelf != true)
            {
                remoteControls.SetActive(true);
            }
            // The hint fades in only when the remote is parented to the Hand and the screen-centre
            // ray hits an object named noise or tv within 1.5 units; with no main camera no fade
            // call is made that frame.
            if (remote.transform.parent != null)
            {
                if (remote.transform.parent.tag == "Hand")
                {
                       if (Camera.main != null)
                    {
                        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, 1.5f))
                        {
                            if (hit.transform.name == "noise" || hit.transform.name == "tv")
                            {
                                remoteControls.GetComponent<ES_UIFade>().FadeIn();
                            }
                            else
                            {
                                remoteControls.GetComponent<ES_UIFade>().FadeOut();
                            }
                        }
                        else
                        {
                            remoteControls.GetComponent<ES_UIFade>().FadeOut();
                        }
                    }
                }
                else
                {
                    remoteControls.GetComponent<ES_UIFade>().FadeOut();
                }
                
            }
            else
            {
                remoteControls.GetComponent<ES_UIFade>().FadeOut();
            }
            if (!solvedpuzzle)
            {
                if (remote.transform.parent != null)
                {
                    if (remote.transform.parent.tag == "Hand")
                    {
                        // Same held-remote and aim test as above, made only on a press of E, 1 or
                        // 2.
                        if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Alpha2))
                        {
                            if (Camera.main != null)
                            {
                                Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                                RaycastHit hit;
                                if (Physics.Raycast(ray, out hit, 1.5f))
                                {
                                    if (hit.transform.name == "tv" || hit.transform.name == "noise")
                                    {
                                        if (Input.GetKeyDown(KeyCode.E))
                                        {
                                            // PlayerPrefs.GetFloat gives 0 when SFXVolume was
                                            // never saved, which leaves the click silent.
                                            remote.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                                            remote.GetComponent<AudioSource>().Play();
                                            // E toggles working, and turning it on also sets
                                            // newLoop. Turning it off starts nothing: the running
                                            // Slideshow finishes its current step and, seeing
                                            // working false, does not restart.
                                            if (working == false)
                                            {
                                                working = !working;
                                                if (working == true)
                                                {
                                                    newLoop = true;
                                                }
                                            }
                                            else
                                            {
                                                working = false;
                                            }
                                        }
                                        else if (Input.GetKeyDown(KeyCode.Alpha1))
                                        {
                                            // A channel key doesn't start a slideshow; a running
                                            // one reads channel at the start of its next step.
                                            channel = 1;
                                            curtex = -1;
                                            remote.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                                            remote.GetComponent<AudioSource>().Play();
                                        }
                                        else if (Input.GetKeyDown(KeyCode.Alpha2))
                                        {
                                            channel = 2;
                                            curtex2 = -1;
                                            remote.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                                        remote.GetComponent<AudioSource>().Play();
                                    }
                                    }
                                }
                            }

                        }
                    }
                }
                // newLoop is cleared right after starting, so the coroutine is not started again
                // each frame; a loop still finishing its step from before the switch-off is
                // stopped first, so only one slideshow runs.
                if (working == true && newLoop == true)
                {
                    StopAllCoroutines();
                    StartCoroutine(Slideshow());
                    newLoop = false;
                }
            }
            else
            {
                // Once solved, the tv object is shown every frame, overriding any noise toggling
                // from a Slideshow still running.
                noise.gameObject.SetActive(false);
                tv.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Called from darts.placedArrow when the arrows are right and the TV is on; the audio source
    /// is switched from looping to playing the zap clip once.
    /// </summary>
    public void solved()
    {
        audio.GetComponent<AudioSource>().loop = false;
        audio.GetComponent<AudioSource>().clip = zap;
        audio.GetComponent<AudioSource>().Play();
        solvedpuzzle = true;
        fake.SetActive(false);
        real.SetActive(true);
        tv.gameObject.GetComponent<MeshRenderer>().material.mainTexture = endtexture;
    }

    /// <summary>
    /// Puts the screen on noise with the tv object hidden; until this runs, Update does nothing.
    /// </summary>
    public void turnedOn()
    {
        powerIsOn = true;
        tv.gameObject.SetActive(false);
        noise.gameObject.SetActive(true);
    }

    /// <summary>
    /// One step lasts about three seconds: 1 s of noise, 1 s of the next texture on tv, then 1 s of
    /// noise.
    /// </summary>
    IEnumerator Slideshow()
    {
        if (channel == 1)
        {
            yield return new WaitForSeconds(1);
            curtex++;
            // With four textures, curtex 3 becomes 4 and wraps to 0.
            curtex %= channel1.Length;
            noise.gameObject.SetActive(false);
            tv.gameObject.SetActive(true);
            tv.gameObject.GetComponent<MeshRenderer>().material.mainTexture = channel1[curtex];
            yield return new WaitForSeconds(1);
            tv.gameObject.SetActive(false);
            noise.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
        }
        else if (channel == 2)
        {
            yield return new WaitForSeconds(1);
            curtex2++;
            curtex2 %= channel2.Length;
            noise.gameObject.SetActive(false);
            tv.gameObject.SetActive(true);
            tv.gameObject.GetComponent<MeshRenderer>().material.mainTexture = channel2[curtex2];
            yield return new WaitForSeconds(1);
            tv.gameObject.SetActive(false);
            noise.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
        }

        // Each step starts the next, so the loop runs until working is cleared; if the puzzle was
        // solved meanwhile, it stops with endtexture on the screen.
        if (working == true && solvedpuzzle == false)
        {
            StartCoroutine(Slideshow());
        }
        else if (working == true && solvedpuzzle == true)
        {
            tv.gameObject.GetComponent<MeshRenderer>().material.mainTexture = endtexture;
        }
    }
}
