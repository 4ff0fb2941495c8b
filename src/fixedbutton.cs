/*
 * A keypad button: a left click while the cursor is over its collider sends ButtonValue to the
 * linked fixedkeypad and plays the button sound at the SFXVolume preference volume.
 */
using UnityEngine;

public class fixedbutton : MonoBehaviour {

    public string ButtonValue;
    public fixedkeypad myCodeController;
    private AudioSource myButtonSound;

    RaycastHit hit;
    Ray ray;

    // Use this for initialization
    void Start () {
        
        myButtonSound = gameObject.GetComponent<AudioSource>();
    }

    void OnMouseOver()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            myCodeController.addKeyInput(ButtonValue);
            myButtonSound.volume = PlayerPrefs.GetFloat("SFXVolume");
            myButtonSound.Play();
        }
    }
}
