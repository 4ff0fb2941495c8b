/*
 * Plays this object's monologue AudioSource just after start and, once it has begun, waits for it
 * to end and then sets the Raycast-tagged object's AudioSource volume from SFXVolume again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class startMonlog : MonoBehaviour
{
    private AudioSource psychoMonolog;
    private GameObject raycast;
    private bool playing;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(playMonolog());
        raycast = GameObject.FindGameObjectWithTag("Raycast");
        raycast.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        psychoMonolog = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        if (playing)
        {
            // playing stays true, so a new waiting coroutine starts each frame; each finishes once
            // the monologue stops.
            StartCoroutine(WaitForSound(psychoMonolog.clip));
        }


    }

    public IEnumerator WaitForSound(AudioClip Sound)
    {
        yield return new WaitUntil(() => psychoMonolog.isPlaying != true);
        raycast.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
    }

    IEnumerator playMonolog()
    {
        // The yield hands control back to Start, so psychoMonolog is assigned before Play runs.
        yield return new WaitForSeconds(0);
        psychoMonolog.Play();
        playing = true;
    }
}
