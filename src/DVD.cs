/*
 * Runs a tape player the player looks at. A centre-screen raycast of 1.5 units finds the object
 * named DVD and shows an insert or take-back prompt, depending on what the hand holds and whether
 * a tape is loaded. A left click moves the held tape into the player or back into the hand.
 * tapeinside is the shared state: while it is set, the digits in that tape's name pick a clip that
 * restarts whenever it stops, and tvon, tvonright and tvoff show the screen state. All of this
 * runs only while VHS is active.
 */
using UnityEngine;
public class DVD : MonoBehaviour
{
    /// <summary>
    /// The player's hand, found by tag in Start; its first child is treated as the held item
    /// throughout Update.
    /// </summary>
    GameObject hand;
    /// <summary>
    /// The loaded tape, or null when the player is empty. After a take-out it still points at the
    /// tape, now in the hand, until the removal animation ends and Update clears it.
    /// </summary>
    public GameObject tapeinside;
    /// <summary>
    /// Set when a tape is taken out; it tells Update to show that tape's mesh again and clear
    /// tapeinside once the removal animation finishes.
    /// </summary>
    bool mesh;
    public GameObject tvon, tvonright, tvoff;
    /// <summary>
    /// clip is indexed by the number in the loaded tape's name, so it needs an entry at every index
    /// a tape name can produce; a tape named tape3 plays clip[3].
    /// </summary>
    [Header("Audios")]
    public AudioClip[] clip;
    AudioSource audiosource;
    /// <summary>
    /// Number parsed from a tape name by RemoveNumbers, read straight afterwards as the clip index.
    /// </summary>
    int  num;
    public GameObject VHS, vhscontrols, gobackvhscontrols;
    GameObject ExamineObjectInfoGUI;
    /// <summary>
    /// These lookups run once, so the objects must exist in the scene when this component starts;
    /// the public vhscontrols and gobackvhscontrols values are replaced by the found objects.
    /// </summary>
    void Start()
    {
        hand = GameObject.FindGameObjectWithTag("Hand");
        audiosource = gameObject.GetComponent<AudioSource>();
        ExamineObjectInfoGUI = GameObject.Find("examineControls");
        vhscontrols = GameObject.Find("VHSControls");
        gobackvhscontrols = GameObject.Find("takebackVHSControls");
    }

    // Update is called once per frame
    void Update()
    {
        if (VHS.activeSelf)
        {
            // After a take-out, this waits for the removal animation to end before showing the
            // tape in the hand and marking the player empty. It runs before the playback block, so
            // on the frame the animation ends tapeinside is already null and the stopped clip is
            // not restarted.
            if (!GetComponent<Animation>().isPlaying&& mesh == true)
            {
                tapeinside.GetComponent<MeshRenderer>().enabled = true;
                 tapeinside = null;
                mesh = false;
            }
            // While a tape is loaded and no animation runs, a finished clip is started again, so
            // the tape's sound repeats; the volume is read again from the SFXVolume preference on
            // each restart.
            if (tapeinside != null && audiosource.isPlaying == false && !GetComponent<Animation>().isPlaying)
            {
                // Called only to set num; the returned letters are discarded.
                RemoveNumbers(tapeinside.name);
                audiosource.clip = clip[num];
                audiosource.volume = PlayerPrefs.GetFloat("SFXVolume"); 
                audiosource.Play();
            }
            // While the examine overlay is visible (alpha not 0), both prompts are deactivated
            // with alpha forced to 0; they are reactivated once it hides, so the prompts stay out
            // of the way while examining.
            if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
            {
                vhscontrols.SetActive(false);
                vhscontrols.GetComponent<CanvasGroup>().alpha = 0;
            }
            else if (!vhscontrols.activeSelf)
            {
                vhscontrols.SetActive(true);
            }

            if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
            {
                gobackvhscontrols.SetActive(false);
                gobackvhscontrols.GetComponent<CanvasGroup>().alpha = 0;
            }
            else if (!gobackvhscontrols.activeSelf)
            {
                gobackvhscontrols.SetActive(true);
            }
            if (Camera.main != null)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0.0f));
                // Casts 1.5 units straight out from the screen centre.
                if (Physics.Raycast(ray, out hit, 1.5f))
                if (hit.transform.name == "DVD")
                    {
                    // Empty player: the insert prompt is offered only when the held item's name
                    // contains tape.
                    if (tapeinside == null)
                    {
                        if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("tape"))
                        {
                            vhscontrols.GetComponent<ES_UIFade>().FadeIn();
                        }
                        else
                        {
                            vhscontrols.GetComponent<ES_UIFade>().FadeOut();
                            vhscontrols.GetComponent<CanvasGroup>().alpha = 0;

                        }
                    }
                    else
                    {    
                            // Loaded player: the insert prompt is hidden, and the take-back prompt
                            // shows only when the hand is empty.
                            vhscontrols.GetComponent<CanvasGroup>().alpha = 0;
                        //take tape back
                        if (hand.transform.childCount == 0)
                        {
                            gobackvhscontrols.GetComponent<ES_UIFade>().FadeIn();
                        }
                        else
                        {
                            gobackvhscontrols.GetComponent<ES_UIFade>().FadeOut();
                        }
                            
                    }
                    // A left click inserts when the hand holds a tape and the player is empty, or
                    // removes when the hand is empty and a tape is loaded. Both wait for any
                    // running animation, so a click during casette or casetteout does nothing.
                    if (Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        //put tape in
                        if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("tape")&& !GetComponent<Animation>().isPlaying)
                        {
                            if (tapeinside==null)
                            {               
                                // The tape is kept by reference, then hidden and unparented, so
                                // the hand has no child while the tape stays loaded.
                                tapeinside = hand.transform.GetChild(0).gameObject;
                                hand.transform.GetChild(0).gameObject.SetActive(false);
                                hand.transform.GetChild(0).transform.parent = null;
                                GetComponent<Animation>().Play("casette");
                                // The tape named tape11 lights tvonright and any other tape lights
                                // tvon; in both cases tvoff goes off.
                                if (tapeinside.name == "tape11")
                                {
                                    tvonright.SetActive(true);
                                    tvoff.SetActive(false);
                                    tvon.SetActive(false);

                                }
                                else
                                {
                                    tvon.SetActive(true);
                                    tvoff.SetActive(false);
                                    tvonright.SetActive(false);
                                }
                            }            
                        }
                        //take tape Out
                        else if (hand.transform.childCount == 0 && tapeinside != null && !GetComponent<Animation>().isPlaying)
                        {
                                // The tape returns under the hand at its local origin with a fixed
                                // rotation, but with its mesh hidden and mesh set, so it only
                                // appears when the block at the top of Update sees casetteout
                                // finish.
                                GetComponent<Animation>().Play("casetteout");
                            tapeinside.transform.SetParent(hand.transform);
                            tapeinside.SetActive(true);
                                tapeinside.transform.localPosition = new Vector3(0,0,0);
                            tapeinside.transform.localRotation = new Quaternion(0, 0, 0,0);
                            tapeinside.transform.localRotation = Quaternion.Euler(100, 200,0);
                                tapeinside.transform.GetComponent<MeshRenderer>().enabled = false;
                                mesh = true;
                                // The TV switches to off and playback stops at once, without
                                // waiting for the animation.
                                tvoff.SetActive(true);
                                tvon.SetActive(false);
                                tvonright.SetActive(false); 
                            gobackvhscontrols.GetComponent<CanvasGroup>().alpha = 0;
                            audiosource.Stop();
                        }
                    } 
                }
                else
                {
                    // This else belongs to the DVD name check, so the prompts fade out when the
                    // ray hits some other object; when the ray hits nothing they keep their
                    // current state.
                    vhscontrols.GetComponent<ES_UIFade>().FadeOut();
                    gobackvhscontrols.GetComponent<ES_UIFade>().FadeOut();
                }
            }
        }
    }
    /// <summary>
    /// Splits text into non-digit and digit characters, keeping their order, parses the digits as
    /// one integer into num and returns the rest. For example, tape11 gives tape and num 11, and
    /// t1ape2 gives num 12. A name with no digits leaves numbers empty, and int.Parse then throws a
    /// FormatException.
    /// </summary>
    string RemoveNumbers(string text)
    {
        string letters = string.Empty;
        string numbers = string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            // Any character outside '0' to '9' counts as a letter, including spaces and signs.
            if (text[i] < '0' || text[i] > '9')
            {
                letters += text[i];
            }
            else
            {
                numbers += text[i];

            }
        }
        num = int.Parse(numbers);
        return letters;
    
    }
}
