/*
 * Moves or turns its object between two stored local poses with iTween, and plays a sound for it,
 * when PerformAction is called in a frame with a left click. Start builds the single argument
 * table that PerformAction rewrites on each toggle, so Start must run before the first call.
 */
using UnityEngine;
using System.Collections;

public class InteractiveObject : MonoBehaviour
{
    private enum MovementType { Slide, Rotate };

    [SerializeField]
    private Vector3 openPosition;
    [SerializeField]
    private Vector3 closedPosition;
    [SerializeField]
    private float animationTime;
    [SerializeField]
    private bool isOpen;
    [SerializeField]
    private MovementType movementType;

    /// <summary>
    /// Start fills time and islocal once, so the open and closed vectors always apply in local
    /// space; later calls only swap the targets.
    /// </summary>
    Hashtable iTweenArgs;
    // Use this for initialization
    void Start()
    {
        iTweenArgs = iTween.Hash();
        iTweenArgs.Add("position", openPosition);
        iTweenArgs.Add("time", animationTime);
        iTweenArgs.Add("islocal", true);
        aSource = GetComponent<AudioSource>();
    }

    AudioSource aSource;
    /// <summary>
    /// Plays the attached AudioSource on every call, but toggles only when the left mouse button
    /// went down in this same frame.
    /// </summary>
    public void PerformAction()
    {
        if (aSource)
        {
            aSource.Play();
        }

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (isOpen)
            {
                iTweenArgs["position"] = closedPosition;
                // Both keys get the same vector, so a Rotate object treats openPosition and
                // closedPosition as target local Euler angles.
                iTweenArgs["rotation"] = closedPosition;
            }
            else
            {
                iTweenArgs["position"] = openPosition;
                iTweenArgs["rotation"] = openPosition;
            }
            // isOpen flips before the tween starts and keeps its new value even if OnTriggerEnter
            // later halts the motion.
            isOpen = !isOpen;


            if (aSource && movementType == MovementType.Slide)
            {
                // Volume is twice the saved SFXVolume, e.g. 0.4 gives 0.8; GetFloat yields 0 if
                // that key was never saved.
                GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume") * 2;
                GetComponent<AudioSource>().clip = drawerclip;
                float pitch = Random.Range(0.75f, 1.2f);
                GetComponent<AudioSource>().pitch = pitch;
                GetComponent<AudioSource>().Play();
            }
            else if (aSource && movementType == MovementType.Rotate)
            {
                GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume") * 2;
                GetComponent<AudioSource>().clip = closetclip;
                float pitch = Random.Range(0.75f, 1.2f);
                GetComponent<AudioSource>().pitch = pitch;
                GetComponent<AudioSource>().Play();
            }


            switch (movementType)
            {
                case MovementType.Slide:
                    iTween.MoveTo(gameObject, iTweenArgs);
                    break;
                case MovementType.Rotate:
                    iTween.RotateTo(gameObject, iTweenArgs);
                    break;
            }


        }
    }

    public AudioClip drawerclip;
    public AudioClip closetclip;

    private void OnTriggerEnter(Collider other)
    {
        // Layer 11 is ignored; a layer 8 collider disables an existing iTween component, stopping
        // the move or turn partway.
        if (other.transform.gameObject.layer == 11)
        {
            return;
        }
        else
        {
            if (other.transform.gameObject.layer == 8 && gameObject.GetComponent<iTween>() != null)
                gameObject.GetComponent<iTween>().enabled = false;
        }
    }
}
