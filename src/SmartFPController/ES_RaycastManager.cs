/*
 * Drives the first-person look-and-interact loop each frame. Rays cast from the parent's position
 * along this object's forward pick the aimed interact object, switch the crosshair and fade the
 * name and control hints. A left click freezes physics, hands a mesh or sprite copy to the examine
 * camera's rotation script, blurs the view, disables the player controller and hides the original
 * until a right click restores all of it. E puts the aimed object into the hand, either straight
 * from the world or from examine mode, and a right click drops the held item back into physics.
 * raycasted_obj and the static ExaminingObject flag are the state these paths read and reset, and
 * Start must find each scene object by name or tag before Update runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using SmartFPController;

namespace SmartFPController
{
    //Main Script For Raycast
    public class ES_RaycastManager : MonoBehaviour
    {
        /// <summary>
        /// Object tagged "Hand" whose children are the held items. It is found once in Start, while
        /// countChild and getActiveChild look it up again on each call.
        /// </summary>
        private GameObject hand;
        [Header("Crosshair")]
        public GameObject normal_Crosshair;
        public GameObject interact_Crosshair;
        /// <summary>
        /// Crosshair root whose CanvasGroup alpha is set to 0 while examining, and back to 1 on
        /// leaving examine or on picking an item up.
        /// </summary>
        private GameObject Crosshair;
        private GameObject pauseMenu;
        [Header("Raycast Settings")]

        public float distance = 1.5f;
        /// <summary>
        /// Only layers in this mask count for the second and third rays in Update. The first ray
        /// ignores it, so anything in front can block an interact object. All three rays are
        /// distance long, 1.5 world units unless set otherwise in the inspector.
        /// </summary>
        public LayerMask layerMaskInteract;
        /// <summary>
        /// Colour of the debug ray drawn each frame.
        /// </summary>
        public Color RayGizmoColor;

        [Header("Tags")]
        private string ExamineTag = "Examine";
        /// <summary>
        /// All three raycasts in Update reuse this field, so each cast overwrites what the previous
        /// one stored.
        /// </summary>
        private RaycastHit hit;

        [Header("SFX")]
        public AudioClip[] ExaminedReveal;
        public AudioClip CantExamine;
        /// <summary>
        /// Overwritten from PlayerPrefs in Start and again before each reveal sound, so the
        /// inspector value does not survive.
        /// </summary>
        public float revealVolume = 0.25f;

        [Header("Tags Bools")]
        private bool OnTagExamine;
        [Header("UI")]
        private GameObject ItemNameText;
        /// <summary>
        /// Faded through ES_UIFade while aiming at an interact object, and faded out on leaving
        /// examine or picking up.
        /// </summary>
        private GameObject ExamineObjectInfoGUI;
        /// <summary>
        /// Faded in only while an examine is running.
        /// </summary>
        private GameObject examineEyeIcon;
        /// <summary>
        /// Flashed for five seconds when a right-click drop is refused because the item is touching
        /// something.
        /// </summary>
        private GameObject dropIcon;
        private GameObject helpmenu;
        private bool ShowExaminingInfoGui;
        private bool FadeInteractInfoGUI;
        /// <summary>
        /// The interact object under the crosshair, or, while examining, the hidden original being
        /// examined. It is null when nothing usable is aimed at, after leaving examine and after
        /// any pick-up.
        /// </summary>
        public GameObject raycasted_obj;
        /// <summary>
        /// Static, so one flag is shared by every instance and other scripts can read it without a
        /// reference. isExaminingObject returns the same value.
        /// </summary>
        public static bool ExaminingObject;

        /// <summary>
        /// Enabled while an item is held, and disabled on drop, alongside moving the held item to
        /// the "hand" layer.
        /// </summary>
        public Camera handCam;
        private GameObject Player;
        private bool changeToNormal;
        public bool leftclick;
        public bool rightclick;
        Vector3 temp;
        Vector3 offsety;
        /// <summary>
        /// Carries ES_ExamineRotation, whose target is the copy being examined. The examine and
        /// pick-up checks both require that target to be null.
        /// </summary>
        private GameObject examcam;
        /// <summary>
        /// Optional. When no object tagged WinnerID exists, reveal sounds never play.
        /// </summary>
        private GameObject gm;

        /// <summary>
        /// Resolves every scene reference by name or tag. Each object searched for here must exist
        /// when the scene starts, because Update uses them without null checks. gm is the exception
        /// and is tested before use.
        /// </summary>
        private void Start()
        {
            Player = GameObject.FindGameObjectWithTag("Player");
            ExaminingObject = false;
            ExamineObjectInfoGUI = GameObject.Find("examineControls");
            ItemNameText = GameObject.Find("itemName");
            examineEyeIcon = GameObject.Find("examineIcon");
            dropIcon = GameObject.Find("dropIcon");
            hand = GameObject.FindGameObjectWithTag("Hand");
            Crosshair = GameObject.Find("Crosshair");
            pauseMenu = GameObject.Find("PausePanel");
            gm = GameObject.FindGameObjectWithTag("WinnerID");
            // PlayerPrefs.GetFloat returns 0 when "SFXVolume" was never saved, which silences the
            // reveal sound.
            revealVolume = PlayerPrefs.GetFloat("SFXVolume");
            examcam = GameObject.Find("ExaminableCamera");
        }

        /// <summary>
        /// Waits revealTime seconds after an examine starts, then shows the item's name, marks it
        /// examined and may play a reveal sound. Comparing m with the copy's current material means
        /// a reveal scheduled for one examine does nothing once the copy shows something else.
        /// </summary>
        IEnumerator RevealExamined(float revealTime, Material m)
        {
            yield return new WaitForSeconds(revealTime);
            // ExaminingObject is tested first, so raycasted_obj is only read while an examine is
            // running and is therefore set.
            if (ExaminingObject && m == raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<MeshRenderer>().material)
            {
                ItemNameText.GetComponent<Text>().text = raycasted_obj.GetComponent<ES_InteractObject>().ItemName;
                raycasted_obj.GetComponent<ES_InteractObject>().IsAlreadyExamined = true;
                // Random.Range with int bounds excludes the upper bound, so with three clips the
                // index is 0, 1 or 2.
                GetComponent<AudioSource>().clip = ExaminedReveal[UnityEngine.Random.Range(0, ExaminedReveal.Length)];
                revealVolume = PlayerPrefs.GetFloat("SFXVolume");
                GetComponent<AudioSource>().volume = revealVolume;
                // The clip and volume are always set, but the sound plays only for clue objects,
                // and only when the WinnerID object exists with its normaldif flag on.
                if (raycasted_obj.GetComponent<ES_InteractObject>().clue && gm != null && gm.GetComponent<winnerId>().normaldif)
                {
                    GetComponent<AudioSource>().Play();
                }

                // The name fades in whether or not the sound played.
                ItemNameText.GetComponent<ES_UIFade>().FadeIn();
            }
        }

        /// <summary>
        /// Same reveal as RevealExamined, used for Cube and Card copies. It matches on the sprite
        /// shown by the copy's SpriteRenderer instead of a material.
        /// </summary>
        IEnumerator RevealExaminedSprite(float revealTime, Sprite m)
        {
            yield return new WaitForSeconds(revealTime);
            if (ExaminingObject && m == raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<SpriteRenderer>().sprite)
            {
                ItemNameText.GetComponent<Text>().text = raycasted_obj.GetComponent<ES_InteractObject>().ItemName;
                raycasted_obj.GetComponent<ES_InteractObject>().IsAlreadyExamined = true;
                GetComponent<AudioSource>().clip = ExaminedReveal[UnityEngine.Random.Range(0, ExaminedReveal.Length)];
                revealVolume = PlayerPrefs.GetFloat("SFXVolume");
                GetComponent<AudioSource>().volume = revealVolume;
                if (raycasted_obj.GetComponent<ES_InteractObject>().clue && gm != null && gm.GetComponent<winnerId>().normaldif)
                {
                    GetComponent<AudioSource>().Play();
                }
                ItemNameText.GetComponent<ES_UIFade>().FadeIn();
            }
        }
        /// <summary>
        /// Runs in order: the held-item drop check, three raycasts, the examine exit or take, the
        /// examine start and the world pick-up. Several branches return early and skip everything
        /// after them.
        /// </summary>
        private void Update()
        {
            // Drop handling only runs while the hand holds at least one child.
            if (hand.transform.childCount > 0)
            {//drop item with the right mouse button.

                // While an object named PaperUI exists and something is held, the rest of Update
                // is skipped, including aiming and examining.
                if (GameObject.Find("PaperUI") != null)
                {
                    return;
                }





                // A right click drops only when the active held item and the hand's itemColide
                // both report not touched.
                if (Input.GetKeyDown(KeyCode.Mouse1) && getActiveChild() != null && !getActiveChild().GetComponent<ES_InteractObject>().touched && !hand.GetComponent<itemColide>().touched)
                {
                    // In the wrath scene a held Cube, and in the envy scene a held Card, are
                    // checked through their first child's MeshRenderer. Every other item is
                    // checked on its own root.
                    if ((SceneManager.GetActiveScene().name == "wrath" && hand.transform.GetChild(0).name.Contains("Cube")) || (SceneManager.GetActiveScene().name == "envy" && hand.transform.GetChild(0).name.Contains("Card")))
                    {

                        // A held item whose renderer is disabled is not dropped.
                        if (hand.transform.GetChild(0).GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled)
                        {
                            dropItem();
                        }



                    }
                    else
                    {
                        if (hand.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled)
                        {
                            dropItem();
                        }

                    }
                }
                else
                {
                    // && binds tighter than ||, so this reads as a right click with a touched
                    // active item, or a right click with the hand's itemColide touched. Either way
                    // nothing is dropped and the drop icon flashes for five seconds.
                    if (Input.GetKeyDown(KeyCode.Mouse1) && getActiveChild() != null && getActiveChild().GetComponent<ES_InteractObject>().touched || Input.GetKeyDown(KeyCode.Mouse1) && hand.GetComponent<itemColide>().touched)
                    {

                        if (hand.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled)
                        {
                            dropIcon.GetComponent<ES_UIFade>().FadeForXSecond(5f);
                        }

                    }

                }



            }

            //get player position
            Vector3 direction = transform.parent.position;
            // The rays start at the parent's position, held in direction, and point along this
            // object's forward axis converted to world space.
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            // Stays null when the unmasked ray hits nothing. The branches below take null to mean
            // open space ahead.
            GameObject anotherobject = null;

            // Drawn from this object's own position, not the parent's, so the debug line can sit
            // apart from the ray actually cast.
            Debug.DrawRay(transform.position, forward * distance, RayGizmoColor);
            // The first ray ignores layerMaskInteract and finds the nearest collider of any layer,
            // which decides below whether an interact object is blocked.
            if (Physics.Raycast(direction, forward, out hit, distance))//raycasting
            {
                anotherobject = hit.transform.gameObject;
                // Names are compared, not objects, so moving from one object to another with the
                // same name keeps raycasted_obj. While examining, it is never cleared here.
                if (raycasted_obj != null && hit.transform.name != raycasted_obj.name && !ExaminingObject)
                {
                    raycasted_obj = null;
                    ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                    ItemNameText.GetComponent<ES_UIFade>().FadeOut();

                }
            }
            // The second ray counts only interact layers, so it can reach an interact object lying
            // behind whatever the first ray hit.
            if (Physics.Raycast(direction, forward, out hit, distance, layerMaskInteract.value))
            {

                // The interact hit is accepted only when the unmasked ray found nothing, found the
                // same object, or first hit something on layer 12. For example, an interact object
                // behind a wall on another layer fails here, and the UI keeps its state.
                if (anotherobject == null || (anotherobject.layer == 12 || hit.transform.gameObject == anotherobject))
                {


                    // Only objects carrying ES_InteractObject become raycasted_obj, and never
                    // during an examine, so the examined original stays selected.
                    if (hit.transform.gameObject.GetComponent<ES_InteractObject>() && countChild() >= 0 && !ExaminingObject)
                    {

                        // When the menu clone exists but is inactive, the aim is dropped and
                        // Update returns, skipping examine and pick-up for this frame.
                        if (GameObject.Find("_MenuElements(Clone)") != null && !GameObject.Find("_MenuElements(Clone)").activeSelf)
                        {
                            raycasted_obj = null;

                            return;


                        }

                        //Object has interact info
                        raycasted_obj = hit.transform.gameObject;
                        normal_Crosshair.SetActive(false);
                        interact_Crosshair.SetActive(true);
                        ItemNameText.GetComponent<ES_UIFade>().FadeIn();
                        ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
                        // An item's name stays blank while aiming until its first examine reveal
                        // has set IsAlreadyExamined.
                        if (raycasted_obj.GetComponent<ES_InteractObject>().IsAlreadyExamined)
                        {
                            ItemNameText.GetComponent<Text>().text = raycasted_obj.GetComponent<ES_InteractObject>().ItemName;
                        }
                        else
                        {
                            ItemNameText.GetComponent<Text>().text = null;
                        }
                    }
                    
                 
                   
                    

                }
            }
            else
            {//No interact info
                // With nothing ahead at all, the crosshair and hints reset and Update returns.
                // Nothing later could act this frame, because raycasted_obj is now null and no
                // examine is running.
                if (anotherobject == null && !ExaminingObject)
                {
                    normal_Crosshair.SetActive(true);
                    interact_Crosshair.SetActive(false);
                    raycasted_obj = null;
                    ItemNameText.GetComponent<ES_UIFade>().FadeOut();
                    ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                    changeToNormal = false;
                    
                    return;
                }
                else if (anotherobject != null && anotherobject.tag == "Openable" && !ExaminingObject)
                {
                    // An Openable object shows the interact crosshair but is not an examine
                    // target, so any earlier aim is cleared.
                    normal_Crosshair.SetActive(false);
                    interact_Crosshair.SetActive(true);
                    raycasted_obj = null;
                }
                else if (anotherobject != null && anotherobject.tag == "Openable")
                {
                    // While examining, an Openable object only changes the crosshair, and
                    // raycasted_obj keeps the examined original.
                    normal_Crosshair.SetActive(false);
                    interact_Crosshair.SetActive(true);
                }
                else
                {
                    // Any other blocking object restores the normal crosshair but leaves
                    // raycasted_obj unchanged.
                    normal_Crosshair.SetActive(true);
                    interact_Crosshair.SetActive(false);
                }

            }
            // Casts the same masked ray again only to set OnTagExamine. Unlike the earlier branch,
            // it does not check whether the hit is blocked.
            if (Physics.Raycast(direction, forward, out hit, distance, layerMaskInteract.value))
            {

                if (hit.transform.CompareTag(ExamineTag) || hit.transform.GetComponent<ES_InteractObject>())
                {
                    OnTagExamine = true;
                }
                else
                {
                    OnTagExamine = false;
                }
            }
            else
            {

                OnTagExamine = false;
            }
            // Examine mode hides the crosshair every frame and waits for a right click to leave or
            // for E to take the item.
            if (ExaminingObject)
            {
               
                Crosshair.GetComponent<CanvasGroup>().alpha = 0;
                

                // Leaving is refused while the menu clone exists.
                if (Input.GetKeyDown(KeyCode.Mouse1) && GameObject.Find("_MenuElements(Clone)") == null)

                {
                    // Reverses the examine start. Physics resumes, the UI and blur go, the player
                    // controller returns, the copy is hidden, the rotation script loses its target
                    // and the original is shown again before raycasted_obj is cleared.
                    Physics.autoSimulation = true;
                    Crosshair.GetComponent<CanvasGroup>().alpha = 1;
                    ItemNameText.GetComponent<ES_UIFade>().FadeOut();
                    ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                    examineEyeIcon.GetComponent<ES_UIFade>().FadeOut();
                    ExaminingObject = false;
                    ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
                    Player.GetComponent<FirstPersonController>().enabled = true;
                    examcam.GetComponent<ES_ExamineRotation>().enabled = false;
                    examcam.GetComponent<ES_ExamineRotation>().target = null;
                    raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.SetActive(false);
                    raycasted_obj.SetActive(true);
                    Player.GetComponentInChildren<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
                    changeToNormal = true;
                    raycasted_obj = null;
                }
                else
                {
                    

                    // Taking from examine needs a hand with no children at all, active or not, a
                    // pickable item and no menu.
                    if (Input.GetKeyDown(KeyCode.E) && raycasted_obj.GetComponent<ES_InteractObject>().canBePickedUp && hand.gameObject.transform.childCount == 0 && GameObject.Find("_MenuElements(Clone)") == null)
                    {
                        takeItem();
                    }
                }
            }
            // Starts an examine on a left click at an aimed examinable object with no menu, no
            // running examine and an examine camera without a target. The exit block above clears
            // raycasted_obj, so a left click in the same frame as leaving cannot start a new
            // examine.
            if (Input.GetKeyDown(KeyCode.Mouse0) && OnTagExamine && raycasted_obj != null && GameObject.Find("_MenuElements(Clone)") == null
                && !ExaminingObject && countChild() >= 0 && GameObject.Find("ExaminableCamera").GetComponent<ES_ExamineRotation>().target == null)
            {
                // Physics is paused for the examine. The exit block and takeItem both turn
                // autoSimulation back on.
                Physics.autoSimulation = false;
                // With no copy configured, the refusal sound plays at full volume and examine mode
                // is not entered.
                if (raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject == null)
                {
                    ExaminingObject = false;
                    GetComponent<AudioSource>().clip = CantExamine;
                    GetComponent<AudioSource>().volume = 1;
                    GetComponent<AudioSource>().Play();
                    // With no copy to show, nothing is examined and physics runs on; the copy's
                    // mesh, scale and roots below sit behind a copy check that this branch never
                    // passes, so they do not run here.
                    Physics.autoSimulation = true;
                    if (raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject != null)
                    {
                    Mesh mesh = raycasted_obj.GetComponent<MeshFilter>().mesh;    // get the mesh of that object
                    raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<MeshFilter>().mesh = mesh;
                    if (raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "EVEYTHING" || raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "EVEYTHING UPSIDE" || raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "CHEAT")
                    {
                        raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.transform.localScale = raycasted_obj.GetComponent<ES_InteractObject>().scale;
                    }
                    if (raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "CHEAT")
                    {
                        temp = raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.transform.position;
                        raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.transform.parent.position.Set(0, 0, 0);
                        raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.transform.position = temp;
                    }
                    raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<ES_ExaminableObjectSettings>().rootx = raycasted_obj.GetComponent<ES_InteractObject>().rootx;
                    raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<ES_ExaminableObjectSettings>().rooty = raycasted_obj.GetComponent<ES_InteractObject>().rooty;
                    Debug.Log(raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<ES_ExaminableObjectSettings>().rootx);
                    }
                }
                else
                {

                    // Copies named Cube or Card take the original's sprite. Every other copy takes
                    // its mesh and material.
                    if (raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "Cube" || raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "Card")
                    {
                        Sprite sprite = raycasted_obj.GetComponent<SpriteRenderer>().sprite;    // get the sprite of that object
                        raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<SpriteRenderer>().sprite = sprite;

                        if (raycasted_obj.GetComponent<ES_InteractObject>().IsAlreadyExamined == false)
                        {
                            // RevailWait is the delay before the name reveal. Items already
                            // examined skip it, because their name already shows while aiming.
                            StartCoroutine(RevealExaminedSprite(raycasted_obj.GetComponent<ES_InteractObject>().RevailWait, sprite));
                        }
                    }
                    else
                    {
                        Mesh mesh = raycasted_obj.GetComponent<MeshFilter>().mesh;    // get the mesh of that object
                        raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<MeshFilter>().mesh = mesh;
                        MeshRenderer mr = raycasted_obj.GetComponent<MeshRenderer>();
                        MeshRenderer renderer = raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<MeshRenderer>();
                        // The copy now shares the original's material, and renderer.material read
                        // afterwards is the value RevealExamined later compares with.
                        renderer.material = mr.material;
                        if (raycasted_obj.GetComponent<ES_InteractObject>().IsAlreadyExamined == false)
                        {
                            StartCoroutine(RevealExamined(raycasted_obj.GetComponent<ES_InteractObject>().RevailWait, renderer.material));
                        }
                        // Only copies with these names take the scale stored on the original's
                        // ES_InteractObject. Other copies keep their own scale.
                        if (raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "EVEYTHING" || raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "EVEYTHING UPSIDE")
                        {
                            raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.transform.localScale = raycasted_obj.GetComponent<ES_InteractObject>().scale;
                        }
                        if (raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.name == "CHEAT")
                        {
                            raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.transform.localScale = raycasted_obj.GetComponent<ES_InteractObject>().scale;
                        }

                    }
                    // Mesh and sprite copies then share the same steps: the copy is shown in place
                    // of the hidden original, blur comes on, the player controller stops and the
                    // copy receives the original's rootx and rooty.
                    examineEyeIcon.GetComponent<ES_UIFade>().FadeIn();
                    ExaminingObject = true;
                    Player.GetComponentInChildren<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
                    Player.GetComponent<FirstPersonController>().enabled = false;
                    examcam.GetComponent<ES_ExamineRotation>().enabled = true;
                    // A non-null target here blocks a second examine start and any world pick-up
                    // until the exit or take clears it.
                    examcam.GetComponent<ES_ExamineRotation>().target = raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.transform;
                    raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.SetActive(true);
                    raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<ES_ExaminableObjectSettings>().rootx = raycasted_obj.GetComponent<ES_InteractObject>().rootx;
                    raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.GetComponent<ES_ExaminableObjectSettings>().rooty = raycasted_obj.GetComponent<ES_InteractObject>().rooty;
                    // The original is only hidden. The exit block or takeItem reactivates it.
                    raycasted_obj.SetActive(false);
                }
            }

            // World pick-up needs no pause panel and no active child in the hand. countChild
            // counts only active children, unlike the childCount test used when taking from
            // examine.
            if (Input.GetKeyDown(KeyCode.E) && OnTagExamine && raycasted_obj != null && GameObject.Find("PausePanel") == null && !ExaminingObject && countChild() == 0 && examcam.GetComponent<ES_ExamineRotation>().target == null &&
                raycasted_obj.GetComponent<ES_InteractObject>().canBePickedUp)
            {
                Physics.autoSimulation = true;
                grabItem(raycasted_obj);

            }

        }
        /// <summary>
        /// Counts the active direct children of the Hand-tagged object. Inactive held items are not
        /// counted.
        /// </summary>
        int countChild()//geting count active childs on hand
        {
            // This local hand hides the field and comes from a fresh tag lookup on each call.
            Transform hand = GameObject.FindGameObjectWithTag("Hand").transform;

            int count = 0;
            foreach (Transform child in hand)
            {
                if (child.gameObject.activeSelf)
                {
                    count = count + 1;
                }
            }
            return count;
        }
        /// <summary>
        /// Returns the first active direct child of the Hand object, or null when there is none or
        /// no object carries the Hand tag.
        /// </summary>
        GameObject getActiveChild()//gets a reference to the current held object.
        {

            if (GameObject.FindGameObjectWithTag("Hand") != null)
            {
                Transform hand = GameObject.FindGameObjectWithTag("Hand").transform;
                if (hand != null)
                {
                    foreach (Transform child in hand)
                    {
                        if (child.gameObject.activeSelf)
                        {
                            return child.gameObject;
                        }
                    }
                }

            }
            return null;
        }
        /// <summary>
        /// Only direct children move to the "hand" layer. Deeper descendants keep theirs, and the
        /// caller sets the root's layer.
        /// </summary>
        void setHandLayersToChilds(Transform obj)
        {
            foreach (Transform child in obj)
            {
                child.gameObject.layer = LayerMask.NameToLayer("hand");
            }
        }
        /// <summary>
        /// Reverses setHandLayersToChilds for direct children only. dropItem sets the root's own
        /// layer to Interact.
        /// </summary>
        void setDefaultLayersToChilds(Transform obj)
        {
            foreach (Transform child in obj)
            {
                child.gameObject.layer = LayerMask.NameToLayer("Default");
            }
        }
        /////DROPING AN OBJECT
        void dropItem()
        {
            // Dropping is refused while examining or while the menu clone exists. It acts on the
            // hand's first child, whether active or not.
            if (!ExaminingObject && GameObject.Find("_MenuElements(Clone)") == null)
            {
                // NameToLayer gives a layer index, which converts into LayerMask and back to int,
                // so the item's layer below becomes the Interact index.
                LayerMask new_layer = LayerMask.NameToLayer("Interact");

                Physics.autoSimulation = true;
                // Turns the item back into a normal dynamic body with a solid collider, undoing
                // the kinematic and trigger settings made on pick-up.
                hand.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
                hand.transform.GetChild(0).GetComponent<Rigidbody>().useGravity = true;
                hand.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
                hand.transform.GetChild(0).GetComponent<BoxCollider>().isTrigger = false;
                hand.transform.GetChild(0).gameObject.layer = new_layer;
                // Cube and Card items keep their renderer on the first child, as rotateitem also
                // assumes, so shadows are turned back on there.
                if (hand.transform.GetChild(0).name.Contains("Cube") || hand.transform.GetChild(0).name.Contains("Card"))
                {
                    hand.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.On;
                }
                else
                {
                    hand.transform.GetChild(0).GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.On;
                }
                setDefaultLayersToChilds(hand.transform.GetChild(0));
                handCam.enabled = false;
                // Unparenting comes last, because every earlier line finds the item as
                // hand.transform.GetChild(0), which no longer holds once it leaves the hand.
                hand.transform.GetChild(0).SetParent(null);
            }
        }
        /// <summary>
        /// Puts obj into the hand straight from the world, when no examine is running. Unlike
        /// takeItem, it resets global gravity instead of restarting physics.
        /// </summary>
        void grabItem(GameObject obj)
        {
            // Hides the examine copy in case it is still active.
            obj.GetComponent<ES_InteractObject>().TargetExaminableObject.SetActive(false);
            obj.transform.GetComponent<BoxCollider>().isTrigger = true;
            obj.transform.SetParent(hand.transform);
            // Sets gravity for every body in the scene, not just this item, to 9.81 downward.
            Physics.gravity = new Vector3(0, -9.81f, 0);
            LayerMask new_layer = LayerMask.NameToLayer("hand");
            obj.layer = new_layer;
            handCam.enabled = true;
            setHandLayersToChilds(obj.transform);
            normal_Crosshair.SetActive(true);
            interact_Crosshair.SetActive(false);
            Crosshair.GetComponent<CanvasGroup>().alpha = 1;
            // The item takes the hand's position and rotation first, because rotateitem then turns
            // it relative to that pose and moves some items from it.
            obj.transform.SetPositionAndRotation(hand.transform.position, hand.transform.rotation);
            rotateitem(obj);

            // Ends with zero velocities and a kinematic body, so the item follows the hand and is
            // not pulled by gravity, even though useGravity ends true. Collisions stay detected
            // while the collider is a trigger.
            obj.transform.GetComponent<Rigidbody>().useGravity = false;
            obj.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            obj.transform.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            obj.transform.GetComponent<Rigidbody>().isKinematic = true;
            obj.transform.GetComponent<Rigidbody>().useGravity = true;
            obj.transform.GetComponent<Rigidbody>().detectCollisions = true;

            obj.SetActive(true);


            // Clearing the aim stops the E and left-click checks from acting on the item now in
            // the hand.
            raycasted_obj = null;
            Player.GetComponentInChildren<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
            ItemNameText.GetComponent<ES_UIFade>().FadeOut();
            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();

        }
        /// <summary>
        /// Takes the examined original into the hand, combining the examine exit with the grab
        /// steps. raycasted_obj must still be the examined object when this runs.
        /// </summary>
        void takeItem()
        {
            raycasted_obj.GetComponent<ES_InteractObject>().TargetExaminableObject.SetActive(false);
            raycasted_obj.transform.GetComponent<BoxCollider>().isTrigger = true;
            raycasted_obj.transform.SetParent(hand.transform);
            // Restarts the physics that was paused when the examine began.
            Physics.autoSimulation = true;
            LayerMask new_layer = LayerMask.NameToLayer("hand");
            raycasted_obj.layer = new_layer;
            setHandLayersToChilds(raycasted_obj.transform);
            handCam.enabled = true;
            normal_Crosshair.SetActive(true);
            interact_Crosshair.SetActive(false);
            Crosshair.GetComponent<CanvasGroup>().alpha = 1;
            examineEyeIcon.GetComponent<ES_UIFade>().FadeOut();
            ExaminingObject = false;
            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
            Player.GetComponent<FirstPersonController>().enabled = true;
            examcam.GetComponent<ES_ExamineRotation>().enabled = false;
            examcam.GetComponent<ES_ExamineRotation>().target = null;
            raycasted_obj.transform.SetPositionAndRotation(hand.transform.position, hand.transform.rotation);
            rotateitem(raycasted_obj);
            raycasted_obj.transform.GetComponent<Rigidbody>().useGravity = false;
            raycasted_obj.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            raycasted_obj.transform.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            raycasted_obj.transform.GetComponent<Rigidbody>().isKinematic = true;
            raycasted_obj.transform.GetComponent<Rigidbody>().useGravity = true;
            raycasted_obj.transform.GetComponent<Rigidbody>().detectCollisions = true;
            // Reactivates the original, hidden since the examine began, now parented to the hand
            // on the hand layer.
            raycasted_obj.SetActive(true);
            raycasted_obj = null;
            Player.GetComponentInChildren<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
            ItemNameText.GetComponent<ES_UIFade>().FadeOut();
            ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();

        }
        /// <summary>
        /// Adds a fixed rotation, in the item's own axes, chosen by its name, on top of the hand
        /// pose set by the caller. Names are tested in order, so an exact match earlier in the
        /// chain wins over a later Contains test.
        /// </summary>
        void rotateitem(GameObject obj)//rotate holded item
        {
            if (obj.name == "First AID Kit")
            {
                obj.transform.Rotate(new Vector3(70, 0, 0));
                // The first aid kit is also lowered 0.23 units along world y.
                obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y - 0.23f, obj.transform.position.z);
            }
            else if (obj.name == "MagnifyingGlass")
            {
                obj.transform.Rotate(new Vector3(-70, 0, 0));
            }
            else if (obj.name == "Syringe")
            {
                obj.transform.Rotate(new Vector3(90, 0, 0));
            }
            else if (obj.name.Contains("Magazine"))
            {
                // Among names containing Magazine, only exactly Magazine3 and Magazine4 get the
                // extra 150 on z.
                if (obj.name == "Magazine3" || obj.name == "Magazine4")
                {
                    obj.transform.Rotate(new Vector3(70, 0, 150));
                }
                else
                {
                    obj.transform.Rotate(new Vector3(70, 0, 0));
                }

            }
            else if (obj.name == "PlanchetCode")
            {
                obj.transform.Rotate(new Vector3(65, 0, 170));
            }
            else if (obj.name == "Calculator")
            {
                obj.transform.Rotate(new Vector3(66, 207, 13));
            }
            else if (obj.name == "Mug")
            {
                obj.transform.Rotate(new Vector3(-35, 0, 0));
            }
            else if (obj.name == "Stamp")
            {
                obj.transform.Rotate(new Vector3(-35, 0, 0));
            }
            else if (obj.name == "Calendar")
            {
                obj.transform.Rotate(new Vector3(23, 200, 5.17f));
            }
            else if (obj.name == "Face Statue")
            {
                obj.transform.Rotate(new Vector3(22, 217, 13.2f));
            }
            else if (obj.name == "Med_Pack")
            {
                obj.transform.Rotate(new Vector3(-25, 0, 0));
            }
            else if (obj.name == "Clock")
            {
                obj.transform.Rotate(new Vector3(27.4f, 205, 10.3f));
            }
            else if (obj.name == "Book")
            {
                obj.transform.Rotate(new Vector3(96.6f, 139.21f, -70.2f));
            }
            else if (obj.name == "Bandages Pack")
            {
                obj.transform.Rotate(new Vector3(138.24f, 6.9f, 181.9f));
            }
            else if (obj.name == "Jar")
            {
                obj.transform.Rotate(new Vector3(-29.91f, 0, 0));
            }
            else if (obj.name == "Med_Kit")
            {
                obj.transform.Rotate(new Vector3(44.13f, 198.57f, 4));
            }
            else if (obj.name == "Small_Bottle")
            {
                obj.transform.Rotate(new Vector3(-36.77f, 0, 0));
            }
            else if (obj.name == "TVKey")
            {
                obj.transform.Rotate(new Vector3(32.46f, 183, -85.5f));
            }
            else if (obj.name.Contains("Book_"))
            {
                // Tested after the exact "Book" case, so "Book" itself never reaches here, but any
                // other name containing "Book_" does.
                obj.transform.Rotate(new Vector3(100, 180, -20));
            }
            else if (obj.name == "Portmone")
            {
                obj.transform.Rotate(new Vector3(-90, 0, 0));
            }
            else if (obj.name == "Folder" || obj.name == "FolderClosed")
            {
                obj.transform.Rotate(new Vector3(-260, 200, 0));
            }
            else if (obj.name == "Folder_Leather")
            {
                obj.transform.Rotate(new Vector3(-96, -70, 90));
            }
            else if (obj.name == "Envelope")
            {
                obj.transform.Rotate(new Vector3(-100, -16, 28));
            }
            else if (obj.name == "Envelope_Knife")
            {
                obj.transform.Rotate(new Vector3(90, 23, 0));
            }
            else if (obj.name == "Doll")
            {
                // The doll's scale is replaced with a quarter on every axis before it turns.
                obj.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                obj.transform.Rotate(new Vector3(-10, -73, 32));
            }
            else if (obj.name == "Pencil" || obj.name == "Pen")
            {
                obj.transform.Rotate(new Vector3(69, 0, 0));
            }
            else if (obj.name == "Knife")
            {
                obj.transform.Rotate(new Vector3(180, -228.9f, -180));
            }
            else if (obj.name.Contains("Cube"))
            {
                // Cube and Card items are not turned. Only their first child's shadows go off, and
                // the early return skips the root renderer line at the end.
                obj.transform.GetChild(0).GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
                return;
            }
            else if (obj.name.Contains("Card"))
            {
                obj.transform.GetChild(0).GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
                return;
            }
            else
            {
                // Items not listed here use the rotation stored on their own ES_InteractObject.
                obj.transform.Rotate(obj.GetComponent<ES_InteractObject>().rotation);
                if (obj.name.Contains("arrow"))
                {
                    // Both callers pass raycasted_obj, so this moves the same item, placing it 0.3
                    // above the hand's origin in the hand's local space.
                    raycasted_obj.transform.localPosition = new Vector3(0, 0.3f, 0);
                }
            }
            // Held items cast no shadows. dropItem turns shadows back on.
            obj.transform.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        /// <summary>
        /// Instance access to the static ExaminingObject flag.
        /// </summary>
        public bool isExaminingObject()
        {
            return  ExaminingObject;
        }

    }

}
