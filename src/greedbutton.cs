/*
 * Turns a mouse click on this button object into one key input for the lastkeypad controller,
 * passing ButtonValue and playing the button sound at the saved SFX volume.
 */
using UnityEngine;
using SmartFPController;

public class greedbutton : MonoBehaviour
{
    public string ButtonValue;
    public lastkeypad myCodeController;

    private AudioSource myButtonSound;

    RaycastHit hit;
    Ray ray;
    void Start()
    {
        myButtonSound = this.gameObject.GetComponent<AudioSource>();
    }
    
    private void OnMouseOver()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            myCodeController.addKeyInput(ButtonValue);
            myButtonSound.volume = PlayerPrefs.GetFloat("SFXVolume");
            myButtonSound.Play();
        }
    }
}
