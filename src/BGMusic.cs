/*
 * Applies the saved "MusicVolume" preference to the attached AudioSource on start, and gameover
 * switches that source to the over clip and plays it at the saved volume.
 */
using UnityEngine;

public class BGMusic : MonoBehaviour
{

    public AudioClip over;
    
    void Start()
    {
        gameObject.GetComponent<AudioSource>().volume= PlayerPrefs.GetFloat("MusicVolume");

    }

    public void gameover()
    {
        gameObject.GetComponent<AudioSource>().clip = over;
        gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
        gameObject.GetComponent<AudioSource>().Play();
    }

    
}
