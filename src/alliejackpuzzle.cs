/*
 * Waits until both the allie and jack flags are true, then does the following once: turns on the
 * microwave, lets the notebook start and runs a light flicker with a sound. The flags are set
 * through allieSolved and jackSolved, and done keeps this from repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class alliejackpuzzle : MonoBehaviour
{
    public GameObject alliePlate, jackPlate, microwave;
    public bool aliesolved, jacksolved;
    public GameObject lightson, lightsoff;
    public GameObject sound;

    bool done;

    public GameObject notebook;

    void Start()
    {
       
    }

    void Update()
    {
        if (jacksolved && aliesolved && !done)
        {
            microwave.GetComponent<turnaround>().turnOn();
            StartCoroutine(lights());
            done = true;

            notebook.GetComponent<notebook>().canstart = true;
        }
    }

    public void allieSolved(bool solved)
    {
        aliesolved = solved;
    }

    public void jackSolved(bool solved)
    {
        jacksolved = solved;
    }

    /// <summary>
    /// Plays the sound at the saved SFX volume, then alternates between lightsoff and lightson at
    /// gaps of 0.2, 0.2, 0.2, 0.5 and 0.1 seconds, ending with lightsoff active.
    /// </summary>
    IEnumerator lights()
    {
        sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        sound.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.2f);
        lightson.SetActive(false);
        lightsoff.SetActive(true);
        yield return new WaitForSeconds(.2f);
        lightson.SetActive(true);
        lightsoff.SetActive(false);
        yield return new WaitForSeconds(.2f);
        lightson.SetActive(false);
        lightsoff.SetActive(true);
        yield return new WaitForSeconds(.5f);
        lightson.SetActive(true);
        lightsoff.SetActive(false);
        yield return new WaitForSeconds(.1f);
        lightson.SetActive(false);
        lightsoff.SetActive(true);
    }
}
