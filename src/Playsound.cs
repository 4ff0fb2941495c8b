/*
 * Plays the attached AudioSource at the saved SFXVolume level whenever Clicky is called.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartFPController;
using UnityEngine.SceneManagement;

public class Playsound : MonoBehaviour {
	
	public void Clicky() {
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
		GetComponent<AudioSource>().Play();
	}
}
