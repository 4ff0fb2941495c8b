/*
 * Binds the in-game options menu to PlayerPrefs. Start loads the saved music, SFX and two
 * sensitivity values into their sliders and shows the invert-mouse state. Each slider callback
 * reads its own slider and writes the value back under the same key. InvertMouse toggles the
 * stored Inverted flag between 0 and 1 and updates the label to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class inGameOptions : MonoBehaviour
{
    public GameObject musicSlider;
    public GameObject sfxSlider;
    public GameObject sensitivityXSlider;
    public GameObject sensitivityYSlider;
    GameObject player;

    public GameObject invertmousetext;

    /// <summary>
    /// These defaults are overwritten by the slider value each callback reads before saving.
    /// </summary>
    float sliderValue = 1.0f;
    float sliderValueSFX = .5f;
    float sliderValueXSensitivity = 4.0f;
    float sliderValueYSensitivity = 4.0f;

    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs.GetFloat returns 0 for a key that was never saved, so on a first run every
        // slider is set to 0, which the slider clamps to its minimum.
        musicSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("MusicVolume");
        sfxSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("SFXVolume");
        sensitivityXSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("XSensitivity");
        sensitivityYSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("YSensitivity");
        player = GameObject.FindGameObjectWithTag("Player");

        // A stored value other than 0 or 1 matches neither branch and leaves the label as it was
        // set in the scene.
        if (PlayerPrefs.GetInt("Inverted") == 0)
        {
            invertmousetext.GetComponent<Text>().text = "off";
        }
        else if (PlayerPrefs.GetInt("Inverted") == 1)
        {
            invertmousetext.GetComponent<Text>().text = "on";
        }
    }

    public void MusicSlider()
    {
        sliderValue = musicSlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("MusicVolume", sliderValue);
    }

    public void SFXSlider()
    {
        sliderValueSFX = sfxSlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("SFXVolume", sliderValueSFX);
    }

    public void SensitivityXSlider()
    {
        sliderValueXSensitivity = sensitivityXSlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("XSensitivity", sliderValueXSensitivity);
    }

    public void SensitivityYSlider()
    {
        sliderValueYSensitivity = sensitivityYSlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("YSensitivity", sliderValueYSensitivity);
    }

    public void InvertMouse()
    {
        // A missing key reads as 0, so the first toggle stores 1 and shows "on"; any other stored
        // value makes this method do nothing.
        if (PlayerPrefs.GetInt("Inverted") == 0)
        {
            PlayerPrefs.SetInt("Inverted", 1);
            invertmousetext.GetComponent<Text>().text = "on";
        }
        else if (PlayerPrefs.GetInt("Inverted") == 1)
        {
            PlayerPrefs.SetInt("Inverted", 0);
            invertmousetext.GetComponent<Text>().text = "off";
        }
    }
}
