/*
 * Swings a cabin door open or shut once the rope object no longer exists. While intreacted is set
 * and the player is not standing in the trigger, Update turns the door toward 150 or -150 degrees
 * of yaw, or back to zero. The first frame after switchRot is raised starts opening, which plays a
 * sound, waits 0.8 seconds, then clears intreacted and flips BackToStart so the next interaction
 * swings the other way. The trigger callbacks keep playertrigger current, and while the rope
 * exists Update keeps both flags cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CabinInteract : MonoBehaviour
{
    public bool openRightSided;
    public bool intreacted;
    public bool switchRot;
    /// <summary>
    /// False sends the next swing to the open angle and true sends it back to zero yaw; opening
    /// toggles it after each finished swing.
    /// </summary>
    private bool BackToStart;
    public bool playertrigger;
    public GameObject rope;
    public AudioClip closedoor;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up once here; FindGameObjectWithTag gives null when no active object has the tag,
        // and in that case the door works from the first frame.
        rope = GameObject.FindGameObjectWithTag("Rope");
    }

    // Update is called once per frame
    void Update()
    {
        if(rope == null)
        {
            if (intreacted == true && playertrigger == false)
            {
                if (!BackToStart)
                {
                    if (!openRightSided)
                    {
                        // RotateTowards moves at most 250 degrees per second, so a swing from 0 to
                        // 150 degrees takes about 0.6 s, which fits inside the 0.8 s wait in
                        // opening.
                        Quaternion targetRotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, -150, 0), Time.deltaTime * 250);
                        gameObject.transform.rotation = targetRotation;
                    }
                    else
                    {
                        Quaternion targetRotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, 150, 0), Time.deltaTime * 250);
                        gameObject.transform.rotation = targetRotation;
                    }
                }
                else
                {
                    Quaternion targetRotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 250);
                    gameObject.transform.rotation = targetRotation;
                }

                // switchRot is cleared in the same frame, so one interaction starts only one
                // coroutine.
                if (switchRot == true)
                {
                    StartCoroutine(opening());
                    switchRot = false;
                }
            }
        }
        else
        {
            // While the rope exists, an interaction is dropped rather than kept for later.
            intreacted = false;
            switchRot = false;
        }
    }

    IEnumerator opening()
    {
        if(rope == null || rope.activeSelf == false)
        {
            if (intreacted)
            {
                this.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                this.GetComponent<AudioSource>().clip = closedoor;
                float pitch = Random.Range(0.75f, 1.2f);
                this.GetComponent<AudioSource>().pitch = pitch;
                this.GetComponent<AudioSource>().Play();
                // Update keeps rotating the door during this wait; clearing intreacted afterwards
                // is what stops the movement.
                yield return new WaitForSeconds(.8f);
                intreacted = false;
                BackToStart = !BackToStart;
            }
        }
    }

    public void OnTriggerEnter(Collider c)
    {
        if (c.tag == "Player")
        {
            playertrigger = true;
        }
    }

    public void OnTriggerExit(Collider c)
    {
        if (c.tag == "Player")
        {
            playertrigger = false;
        }
    }
}
