/*
 * Handles clicks and E presses on whatever lies within 1.5 units of the screen centre. A left
 * click places the held item (the Hand object's first child) on a matching empty slot and notifies
 * the puzzle script that owns the slot, or turns a cabin. Holding E uses a hammer on the locked
 * gate or a key on the TV lock, and coroutines finish each action. Every frame it also fades
 * scene-specific control hints in or out, depending on the target and the held item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartFPController;


public class Interact : MonoBehaviour
{
    /// <summary>
    /// Shared by both raycasts in LateUpdate, so the second raycast overwrites what the click
    /// raycast found.
    /// </summary>
    RaycastHit hit;
    GameObject hand;
    GameObject raycastobj;
    /// <summary>
    /// Set when the TV key is used. While it is true, LateUpdate starts openScreenTV each frame,
    /// and the first of these to finish clears it.
    /// </summary>
    bool putkeyIn = false;
    float animLength;
    GameObject tvScreen;
    GameObject dartboard;
    GameObject lockedgate;
    bool breaking;
    GameObject useexam;
    GameObject bookexam;
    GameObject examcontrols;
    GameObject cubecontrols;
    bool swing;
    


    void Start()
    {
        hand = GameObject.FindGameObjectWithTag("Hand");
        raycastobj = GameObject.FindGameObjectWithTag("Raycast");
        // Objects are looked up only in the scene that uses them, so in other scenes these fields
        // stay null.
        if (SceneManager.GetActiveScene().name == "sloth")
        {
            dartboard = GameObject.Find("Dartboard");
        }
        if (SceneManager.GetActiveScene().name == "wrath")
        {
            lockedgate = GameObject.Find("LockedGate");
        }
        if(SceneManager.GetActiveScene().name == "pride")
        {
            useexam = GameObject.Find("useControls");
            bookexam = GameObject.Find("bookControls");
            examcontrols = GameObject.Find("examineControls");
        }
        // The wrath scene also assigns examcontrols, which the cube hint logic reads.
        if (SceneManager.GetActiveScene().name == "wrath")
        {
            cubecontrols = GameObject.Find("cubeControls");
            examcontrols = GameObject.Find("examineControls");
        }
    }


    void LateUpdate()
    {
        // Placed before the input checks so it runs on every frame, not only on clicks.
        if(putkeyIn == true)StartCoroutine(openScreenTV());



        // Ray through the centre of the viewport, where the crosshair sits.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            

            if (Physics.Raycast(ray, out hit, 1.5f))
            {
                // A cabin with no rope turns once. intreacted blocks repeat clicks, and switchRot
                // is the flag CabinInteract reads.
                if (hit.collider.tag.Equals("Cabin") && hit.collider.gameObject.GetComponent<CabinInteract>().rope == null)
                {
                    if (hit.collider.gameObject.GetComponent<CabinInteract>().intreacted == false)
                    {
                        hit.collider.gameObject.GetComponent<CabinInteract>().intreacted = true;
                        hit.collider.gameObject.GetComponent<CabinInteract>().switchRot = true;
                    }
                }
                else
                {
                    // Book slot: the holder must be empty and the held first child must be a book.
                    // The book takes the holder's position and rotation and is reparented, so it
                    // becomes the holder's first child.
                    if (hit.collider.name.Contains("BH") && hit.collider.transform.childCount == 0 && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("Book"))
                    {
                        hand.transform.GetChild(0).position = hit.transform.position;
                        hand.transform.GetChild(0).rotation = hit.transform.rotation;
                        hand.transform.GetChild(0).SetParent(hit.transform);
                        // After SetParent the hand no longer holds the item, so the remaining
                        // lines reach it through hit.transform.GetChild(0). Layer 8 is set on it
                        // and on its first child.
                        hit.transform.GetChild(0).gameObject.layer = 8;
                        hit.transform.GetChild(0).GetChild(0).gameObject.layer = 8;
                        hit.transform.GetChild(0).GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                        // The holder's parent carries DeskPuzzle, which now sees the placed book.
                        // The return skips the E and hint logic for this frame.
                        hit.transform.parent.GetComponent<DeskPuzzle>().putBook();
                        return;
                    }

                    else if (hit.collider.name.Contains("CubeSpot") && hit.collider.transform.childCount == 0 && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("Cube"))
                    {
                        // Same placement as books, but the traypuzzle script sits two levels above
                        // the slot and shadows stay on.
                        hand.transform.GetChild(0).position = hit.transform.position;
                        hand.transform.GetChild(0).rotation = hit.transform.rotation;
                        hand.transform.GetChild(0).SetParent(hit.transform);
                        hit.transform.GetChild(0).gameObject.layer = 8;
                        hit.transform.GetChild(0).GetChild(0).gameObject.layer = 8;
                        hit.transform.parent.parent.GetComponent<traypuzzle>().putCube();
                        return;
                    }

                    else if (hit.collider.name.Contains("CardSpot") && hit.collider.transform.childCount == 0 && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("Card"))
                    {
                        // Cards follow the cube pattern and report to the cardpuzzle two levels
                        // up.
                        hand.transform.GetChild(0).position = hit.transform.position;
                        hand.transform.GetChild(0).rotation = hit.transform.rotation;
                        hand.transform.GetChild(0).SetParent(hit.transform);
                        hit.transform.GetChild(0).gameObject.layer = 8;
                        hit.transform.GetChild(0).GetChild(0).gameObject.layer = 8;
                        hit.transform.parent.parent.GetComponent<cardpuzzle>().putcard();
                        return;
                    }

                    else if (hit.collider.name.Contains("frametexture") && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("envypicture") && hit.collider.transform.childCount == 0)
                    {
                        // The picture is moved, relayered and loses its shadows while still held.
                        // It is then reparented and reset to identity rotation, zero local
                        // position and unit scale, so it takes the frame's own transform.
                        hand.transform.GetChild(0).position = hit.transform.position;
                        hand.transform.GetChild(0).gameObject.layer = 8;
                        hand.transform.GetChild(0).GetChild(0).gameObject.layer = 8;
                        hand.transform.GetChild(0).GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                        hand.transform.GetChild(0).SetParent(hit.transform);
                        hit.transform.GetChild(0).localRotation = Quaternion.identity;
                        hit.transform.GetChild(0).localPosition = Vector3.zero;
                        hit.transform.GetChild(0).localScale = Vector3.one;
                        return;
                    }

                    else if (hit.collider.name.Contains("ARROWPLACE") && hit.collider.transform.childCount == 0 && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("arrow") && hit.collider.transform.parent.childCount<2)
                    {
                        // The arrow goes to the slot's parent, not to the slot. The placement is
                        // allowed only while that parent has fewer than two children: with just
                        // the slot it has one, and after an arrow is added it has two, so the next
                        // arrow is refused.
                        hand.transform.GetChild(0).position = hit.transform.position;
                        hand.transform.GetChild(0).gameObject.layer = 8;
                        hand.transform.GetChild(0).GetChild(0).gameObject.layer = 8;
                        hand.transform.GetChild(0).GetChild(1).gameObject.layer = 8;
                        hand.transform.GetChild(0).GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                        hand.transform.GetChild(0).SetParent(hit.transform.parent.transform);
                        // dartboard is found only in the sloth scene.
                        dartboard.GetComponent<darts>().placedArrow();
                        return;
                    }
                }
            }

        }
        // A second raycast, with a layer mask of 11, drives the held-E actions and the per-frame
        // hint fades.
        if (Physics.Raycast(ray, out hit, 1.5f, 11))
        {
           
            // GetKey, not GetKeyDown, so these branches run on every frame E is held.
            if (Input.GetKey(KeyCode.E))
            {
                if (hit.collider.name.Equals("LockedGate")  && hand.transform.childCount>0 && hand.transform.GetChild(0).name=="Hammer")
                {
                    // swingHammer is called each frame E is held. openGate starts on every such
                    // frame while the hammer's Animation is playing, so several openGate
                    // coroutines can be waiting at once.
                    hand.transform.GetChild(0).GetComponent<hammerswing>().swingHammer();

                   
                    if (hand.transform.GetChild(0).GetComponent<Animation>().isPlaying)
                    {
                        StartCoroutine(openGate());
                    }



                }


                else if (hit.collider.name.Equals("TVLock") && hand.transform.childCount>0 && hand.transform.GetChild(0).name == "TVKey")
                {
                    // The key is used up: it is destroyed, the TV open animation plays, and its
                    // clip length is stored so openScreenTV reveals the screen after the clip
                    // ends.
                    Destroy(hand.transform.GetChild(0).gameObject);
                    hit.collider.GetComponent<Animation>().Play("TVOpen");
                    animLength = hit.collider.GetComponent<Animation>().GetClip("TVOpen").length;
                    tvScreen = hit.collider.gameObject.transform.Find("TVScreen").gameObject;
                    // useexam is found only in the pride scene.
                    useexam.GetComponent<ES_UIFade>().FadeOut();
                    putkeyIn = true;


                }
            }
            // Pride hints: the use hint fades in while aiming at TVLock with the key before it is
            // used. Aiming at anything else fades it out.
            if (SceneManager.GetActiveScene().name == "pride")
            {
                if (hit.transform.name.Equals("TVLock"))
                {
                    if (hit.collider.name.Equals("TVLock") && hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "TVKey")
                    {
                        if (putkeyIn == false)
                        {
                            useexam.GetComponent<ES_UIFade>().FadeIn();

                        }
                        else
                        {
                            useexam.GetComponent<ES_UIFade>().FadeOut();
                        }
                    }
                }
                else
                {
                    useexam.GetComponent<ES_UIFade>().FadeOut();
                }

                if (hit.collider.name.Contains("BH") && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("Book"))
                {
                    if (hit.collider.name.Contains("BH") && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("Book"))
                    {
                        bookexam.GetComponent<ES_UIFade>().FadeIn();
                        // While the examine overlay is visible (alpha above 0), the book hint's
                        // alpha is reset to 0 each frame, so FadeIn never raises it.
                        if(examcontrols.GetComponent<CanvasGroup>().alpha > 0f)
                        {
                            bookexam.GetComponent<CanvasGroup>().alpha = 0f;
                        }
                    }
                }
                else
                {
                    bookexam.GetComponent<ES_UIFade>().FadeOut();
                    // Alpha is zeroed directly, so the hint disappears at once instead of fading.
                    bookexam.GetComponent<CanvasGroup>().alpha = 0f;
                }
            }
            if (SceneManager.GetActiveScene().name == "wrath")
            {
                if (hit.collider.name.Contains("CubeSpot") && hit.collider.transform.childCount == 0 && hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Contains("Cube"))
                {
                    // In both branches, cubecontrols is deactivated while the examine overlay
                    // shows and reactivated otherwise. Only the fade direction depends on aiming
                    // at an empty cube slot while holding a cube.
                    if (examcontrols.GetComponent<CanvasGroup>().alpha != 0.0f)
                    {
                        cubecontrols.SetActive(false);
                    }
                    else
                    {
                        if (!cubecontrols.activeSelf)
                        {
                           
                            cubecontrols.SetActive(true);
                        }
                    }
                    cubecontrols.GetComponent<ES_UIFade>().FadeIn();
                }
                else
                {
                    if (examcontrols.GetComponent<CanvasGroup>().alpha != 0.0f)
                    {
                        cubecontrols.SetActive(false);
                    }
                    else
                    {
                        if (!cubecontrols.activeSelf)
                        {
                           
                            cubecontrols.SetActive(true);
                        }
                    }
                    cubecontrols.GetComponent<ES_UIFade>().FadeOut();
                }
            }
        }    
       
    }
   
    /// <summary>
    /// Waits 0.6 s after the swing. The sound plays only while the gate still has a parent and the
    /// sound is not already playing, so overlapping runs start it once. Children named CCA become
    /// non-kinematic trigger colliders with ground checking enabled; every other child is
    /// activated.
    /// </summary>
    IEnumerator openGate()
    {
       
        yield return new WaitForSeconds(0.6f);
        
        if (lockedgate.transform.parent!=null)
        {if (!lockedgate.GetComponent<AudioSource>().isPlaying)
            {
                lockedgate.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                lockedgate.GetComponent<AudioSource>().Play();
            }
            }
        
        for (int i = 0; i < lockedgate.transform.childCount; i++)
        {
            GameObject child = lockedgate.transform.GetChild(i).gameObject;
            if (child.name=="CCA")
            {
                child.GetComponent<Rigidbody>().isKinematic = false;
                child.GetComponent<BoxCollider>().isTrigger = true;
                child.GetComponent<detactGround>().startChecking = true;
            }
            else
            {
                child.SetActive(true);
            }
        }
        // Renaming stops the "LockedGate" name test in LateUpdate from matching this object again.
        lockedgate.name = "OpenedGate";
        yield return new WaitForSeconds(0.8f);
        // After 0.8 s, the first coroutine to get here detaches the gate and plays the former
        // parent's animation. Later runs find no parent and skip this.
        if (lockedgate.transform.parent != null)
        {
            GameObject parent = lockedgate.transform.parent.gameObject;
            lockedgate.transform.parent = null;
            parent.GetComponent<Animation>().Play();
        }
    }
   
    

    /// <summary>
    /// Waits for the TV open clip's length, then shows the screen mesh and clears putkeyIn.
    /// </summary>
    IEnumerator openScreenTV()
    {
        yield return new WaitForSeconds(animLength);
        tvScreen.GetComponent<MeshRenderer>().enabled = true;
        putkeyIn = false;

    }

}
