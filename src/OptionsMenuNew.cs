/*
 * Drives an options menu. Start fills in any missing PlayerPrefs keys with defaults based on the
 * current QualitySettings level. It then applies the stored values to QualitySettings, Screen and
 * GameSettings, and writes matching labels into Text components on the referenced objects. Each
 * public handler serves one menu control: it writes the new value to PlayerPrefs or GameSettings,
 * applies it, and relabels that control. Label words come from five string fields that Start fills
 * according to the stored Language value, and Update re-runs all of Start while
 * Localize.Instance.update is set, so switching language relabels the whole menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartFPController;
public class OptionsMenuNew : MonoBehaviour {

    /// <summary>
    /// Serialized references to menu objects. Each is read through GetComponent&lt;Text&gt; or
    /// GetComponent&lt;Slider&gt;, so the matching component must be present or the access throws.
    /// The three shadow LINE objects are switched active so that only the one for the chosen shadow
    /// level shows. The slider objects supply values to the slider handlers.
    /// </summary>
    public GameObject fullscreentext,shadowofftext, shadowofftextLINE, shadowlowtext,shadowlowtextLINE, shadowhightext, shadowhightextLINE, invertmouseXtext, invertmouseYtext, vsynctext,
        motionblurtext, ambientocclusiontext, texturelowtext, texturemedtext, texturehightext, aaofftext, aa2xtext, aa4xtext, aa8xtext, bloomtext, musicSlider, sfxSlider, voiceSlider, sensitivitySlider, subtitlestext, fovSlider;



    /// <summary>
    /// These are cached slider values. The volume and FOV handlers read their slider into the
    /// cache, then save it to PlayerPrefs.
    /// </summary>
    private float sliderValue = 0.3f, sliderValueSFX = 0.5f, sliderValueVoice = 0.5f, sliderValueFOV = 0.5f;
    /// <summary>
    /// Declared but not read or written by any method here.
    /// </summary>
    private float sliderFOV = 60f;

    /// <summary>
    /// Mirrors GameSettings.LookSensitivity: Start copies it in, and sensUpdate refreshes it from
    /// the slider.
    /// </summary>
    private float Sensitivity = 0.5f;

    /// <summary>
    /// Label words used by every label writer. Start replaces them according to the stored Language
    /// value, and a trailing "*" is appended to mark the selected option.
    /// </summary>
    string off = "off";
    string on = "on";
    string low = "Low";
    string med = "Medium";
    string high = "High";
    /// <summary>
    /// Index of the active QualitySettings level. Start reads it, and it is used only to choose
    /// first-run defaults.
    /// </summary>
    public int qualityLevel;

    public void Start()
    {
        qualityLevel = QualitySettings.GetQualityLevel();

        if (PlayerPrefs.HasKey("Language"))
        {
            // Language is stored as a float, and only 0 and 1 are recognized. The English branch
            // reassigns the words explicitly because Start re-runs after a language change, and
            // the fields still hold whatever set was assigned last. With no Language key, or
            // another value, the current words stay.
            if (PlayerPrefs.GetFloat("Language") == 0)
            {

                on = "on";
                off = "off";
                low = "Low";
                med = "Medium";
                high = "High";

            }


            else if (PlayerPrefs.GetFloat("Language") == 1)
            {

                on = "לעופ";
                off = "יובכ";
                low = "ךומנ";
                med = "ינוניב";
                high = "ההובג";



            }
        }



        // These defaults are written only when a key is absent, so values the player has already
        // saved are never overwritten here.
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            PlayerPrefs.SetFloat("MusicVolume", 0.1f);
        }

        if (!PlayerPrefs.HasKey("SFXVolume"))
        {
            PlayerPrefs.SetFloat("SFXVolume", 0.25f);
        }

        if (!PlayerPrefs.HasKey("VoiceVolume"))
        {
            PlayerPrefs.SetFloat("VoiceVolume", 0.5f);
        }
        if (!PlayerPrefs.HasKey("Inverted"))
        {
            PlayerPrefs.SetFloat("Inverted", 0f);
        }


        // On first run the head-bob preference and GameSettings.HeadBob are both set to enabled.
        // Later runs leave GameSettings.HeadBob untouched.
        if (!PlayerPrefs.HasKey("headbob"))
        {
            PlayerPrefs.SetFloat("headbob", 1);
            GameSettings.HeadBob = true;
        }

        // These read the keys just defaulted above, so a first run gets those defaults instead of
        // the PlayerPrefs fallback of 0. ValueFOV is read here before its own default is written
        // further down.
        sliderValue = PlayerPrefs.GetFloat("MusicVolume");
        sliderValueSFX = PlayerPrefs.GetFloat("SFXVolume");
        sliderValueVoice = PlayerPrefs.GetFloat("VoiceVolume");
        sliderValueFOV = PlayerPrefs.GetFloat("ValueFOV");

        Sensitivity = GameSettings.LookSensitivity;





        // The sliders are set from the stored values. Sensitivity comes from GameSettings, not
        // PlayerPrefs.
        musicSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("MusicVolume");

        sfxSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("SFXVolume");

        voiceSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("VoiceVolume");

        sensitivitySlider.GetComponent<Slider>().value = GameSettings.LookSensitivity;




        // Reapplies the current screen resolution in the current window mode and labels the
        // fullscreen control to match.
        if (Screen.fullScreen)
        {
            fullscreentext.GetComponent<Text>().text = on;
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else if (!Screen.fullScreen)
        {
            fullscreentext.GetComponent<Text>().text = off;
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, false);
        }

        // Fixed level-of-detail settings, applied on every Start regardless of quality level. A
        // maximumLODLevel of 0 allows the most detailed LOD level.
        QualitySettings.lodBias = 555f;
        QualitySettings.maximumLODLevel = 0;




        // First-run shadow default by quality index. For example, level 4 gives 2 (high), levels 1
        // and 2 give 1 (low), and level 0 gives 0 (off).
        if (!PlayerPrefs.HasKey("Shadows"))
        {

            if (qualityLevel >= 3)
            {
                PlayerPrefs.SetInt("Shadows", 2);
            }
            else if (qualityLevel >= 1)
            {
                PlayerPrefs.SetInt("Shadows", 1);
            }
            else 
            {
                PlayerPrefs.SetInt("Shadows", 0);
            }

        }

        if (!PlayerPrefs.HasKey("ValueFOV"))
        {
            PlayerPrefs.SetFloat("ValueFOV", 60f);
           
        }

        if (!PlayerPrefs.HasKey("AmbientOcclusion"))
        {

            // AmbientOcclusion uses 0 for on. For example, quality level 2 stores 0, so the effect
            // starts enabled, while levels 0 and 1 store 1 (off).
            if (qualityLevel >= 2)
            {
                PlayerPrefs.SetInt("AmbientOcclusion", 0);
            }
            else if (qualityLevel <= 1)
            {
                PlayerPrefs.SetInt("AmbientOcclusion", 1);
            }
        }


        if (!PlayerPrefs.HasKey("Bloom"))
        {

            // Same rule as ambient occlusion: quality level 2 and above stores 0 (on), and lower
            // levels store 1 (off).
            if (qualityLevel >= 2)
            {
                PlayerPrefs.SetInt("Bloom", 0);
            }
            else if (qualityLevel <= 1)
            {
                PlayerPrefs.SetInt("Bloom", 1);
            }
        }




        if (!PlayerPrefs.HasKey("Textures"))
        {

            // The texture value is also the masterTextureLimit applied later, so 0 means full-size
            // textures (High). For example, quality level 0 stores 2 (Low), levels 1 and 2 store 1
            // (Medium), and level 3 and above stores 0 (High).
            if (qualityLevel >= 3)
            {
                PlayerPrefs.SetInt("Textures", 0);
            }
            else if (qualityLevel >= 1)
            {
                PlayerPrefs.SetInt("Textures", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Textures", 2);
            }
        }

        if (!PlayerPrefs.HasKey("antiALevel"))
        {

            // Stores an index from 0 to 3, which is later mapped to 0, 2, 4 or 8 antialiasing
            // samples. For example, quality level 2 stores 2, which becomes 4x.
            if (qualityLevel >= 3)
            {
                PlayerPrefs.SetInt("antiALevel", 3);
            }
            else if (qualityLevel == 2)
            {
                PlayerPrefs.SetInt("antiALevel", 2);
            }
            else if (qualityLevel == 1)
            {
                PlayerPrefs.SetInt("antiALevel", 1);
            }
            else
            {
                PlayerPrefs.SetInt("antiALevel", 0);
            }
        }



        // Applies the stored shadow level and marks it with "*" and its LINE object. These three
        // branches match ShadowsOff, ShadowsLow and ShadowsHigh, and they must stay in sync with
        // them. A stored value outside 0 to 2 runs no branch and leaves the labels unchanged.
        if (PlayerPrefs.GetInt("Shadows") == 0)
        {
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowDistance = 0;
            QualitySettings.shadows = ShadowQuality.Disable;
            shadowofftext.GetComponent<Text>().text = off + "*";
            shadowlowtext.GetComponent<Text>().text = low;
            shadowhightext.GetComponent<Text>().text = high;

            shadowofftextLINE.gameObject.SetActive(true);
            shadowlowtextLINE.gameObject.SetActive(false);
            shadowhightextLINE.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Shadows") == 1)
        {
            QualitySettings.shadowCascades = 2;
            QualitySettings.shadowDistance = 75;
            QualitySettings.shadowResolution = ShadowResolution.Low;
            QualitySettings.shadows = ShadowQuality.HardOnly;
            shadowofftext.GetComponent<Text>().text = off;
            shadowlowtext.GetComponent<Text>().text = low + "*";
            shadowhightext.GetComponent<Text>().text = high;

            shadowofftextLINE.gameObject.SetActive(false);
            shadowlowtextLINE.gameObject.SetActive(true);
            shadowhightextLINE.gameObject.SetActive(false);
        }

        else if (PlayerPrefs.GetInt("Shadows") == 2)
        {
            QualitySettings.shadowCascades = 4;
            QualitySettings.shadowDistance = 150;
            QualitySettings.shadowResolution = ShadowResolution.High;
            QualitySettings.shadows = ShadowQuality.All;
            shadowofftext.GetComponent<Text>().text = off;
            shadowlowtext.GetComponent<Text>().text = low;
            shadowhightext.GetComponent<Text>().text = high + "*";
            shadowofftextLINE.gameObject.SetActive(false);
            shadowlowtextLINE.gameObject.SetActive(false);
            shadowhightextLINE.gameObject.SetActive(true);
        }

        // These defaults come after the shadow block because only the later blocks read them. They
        // must still be written before those reads so that GetInt finds 0 or 1.
        if (!PlayerPrefs.HasKey("vSync"))
        {
            PlayerPrefs.SetInt("vSync", 0);
        }
            
        if (!PlayerPrefs.HasKey("MotionBlur"))
        {
			// Motion blur starts off (1), then switches to on (0) for quality level 3 and above.
			PlayerPrefs.SetInt("MotionBlur", 1);
            if (qualityLevel >= 3)
            {
                PlayerPrefs.SetInt("MotionBlur", 0);
            }
            
        }

        if (!PlayerPrefs.HasKey("subtitles"))
        {
            PlayerPrefs.SetInt("subtitles", 0);
        }


        // Mouse inversion state lives in GameSettings, so these labels follow
        // GameSettings.InvertLookX and InvertLookY rather than the Inverted preference defaulted
        // above.
        if (!GameSettings.InvertLookX)
        {

            invertmouseXtext.GetComponent<Text>().text = off;
        }
        else if (GameSettings.InvertLookX)
        {

            invertmouseXtext.GetComponent<Text>().text = on;
        }

        if (!GameSettings.InvertLookY)
        {
            invertmouseYtext.GetComponent<Text>().text = off;
        }
        else if (GameSettings.InvertLookY)
        {
            invertmouseYtext.GetComponent<Text>().text = on;
        }



        // Motion blur, subtitles, ambient occlusion and bloom all use 0 for "on" and 1 for "off".
        // A value other than 0 or 1 leaves the label as it was.
        if (PlayerPrefs.GetInt("MotionBlur") == 0)
        {

            motionblurtext.GetComponent<Text>().text = on;
        }
        else if (PlayerPrefs.GetInt("MotionBlur") == 1)
        {

            motionblurtext.GetComponent<Text>().text = off;

        }

        if (PlayerPrefs.GetInt("subtitles") == 0)
        {

            subtitlestext.GetComponent<Text>().text = on;
        }
        else if (PlayerPrefs.GetInt("subtitles") == 1)
        {

            subtitlestext.GetComponent<Text>().text = off;

        }


        if (PlayerPrefs.GetInt("AmbientOcclusion") == 0)
        {

            ambientocclusiontext.GetComponent<Text>().text = on;
        }
        else if (PlayerPrefs.GetInt("AmbientOcclusion") == 1)
        {

            ambientocclusiontext.GetComponent<Text>().text = off;

        }



        if (PlayerPrefs.GetInt("Bloom") == 0)
        {

            bloomtext.GetComponent<Text>().text = on;
        }
        else if (PlayerPrefs.GetInt("Bloom") == 1)
        {

            bloomtext.GetComponent<Text>().text = off;

        }


        // vSync is the reverse of the flags above: 1 means on. The stored value is also used
        // directly as QualitySettings.vSyncCount.
        if (PlayerPrefs.GetInt("vSync") == 0)
        {

            QualitySettings.vSyncCount = 0;
            vsynctext.GetComponent<Text>().text = off;
        }
        else if (PlayerPrefs.GetInt("vSync") == 1)
        {

            QualitySettings.vSyncCount = 1;

            vsynctext.GetComponent<Text>().text = on;

        }



        // Each texture option is shown with the selected one suffixed by "*". For example, a
        // stored 1 applies masterTextureLimit 1 and shows the Medium label with "*".
        if (PlayerPrefs.GetInt("Textures") == 2)
        {

            QualitySettings.masterTextureLimit = 2;
            texturelowtext.GetComponent<Text>().text = low + "*";
            texturemedtext.GetComponent<Text>().text = med;
            texturehightext.GetComponent<Text>().text = high;


        }
        else if (PlayerPrefs.GetInt("Textures") == 1)
        {

            QualitySettings.masterTextureLimit = 1;
            texturelowtext.GetComponent<Text>().text = low;
            texturemedtext.GetComponent<Text>().text = med + "*";
            texturehightext.GetComponent<Text>().text = high;

        }

        else if (PlayerPrefs.GetInt("Textures") == 0)
        {

            QualitySettings.masterTextureLimit = 0;
            texturelowtext.GetComponent<Text>().text = low;
            texturemedtext.GetComponent<Text>().text = med;
            texturehightext.GetComponent<Text>().text = high + "*";

        }

        // Antialiasing indices 0, 1, 2 and 3 map to 0, 2, 4 and 8 samples. The selected level is
        // marked with "*" on "off", or by a capital X on the multiplier labels.
        if (PlayerPrefs.GetInt("antiALevel") == 0)
        {

            QualitySettings.antiAliasing = 0;
            aaofftext.GetComponent<Text>().text = off + "*";
            aa2xtext.GetComponent<Text>().text = "2x";
            aa4xtext.GetComponent<Text>().text = "4x";
            aa8xtext.GetComponent<Text>().text = "8x";

        }
        else if (PlayerPrefs.GetInt("antiALevel") == 1)
        {

            QualitySettings.antiAliasing = 2;

            aaofftext.GetComponent<Text>().text = off;
            aa2xtext.GetComponent<Text>().text = "2X";
            aa4xtext.GetComponent<Text>().text = "4x";
            aa8xtext.GetComponent<Text>().text = "8x";

        }

        else if (PlayerPrefs.GetInt("antiALevel") == 2)
        {
            QualitySettings.antiAliasing = 4;
            aaofftext.GetComponent<Text>().text = off;
            aa2xtext.GetComponent<Text>().text = "2x";
            aa4xtext.GetComponent<Text>().text = "4X";
            aa8xtext.GetComponent<Text>().text = "8x";

        }

        else if (PlayerPrefs.GetInt("antiALevel") == 3)
        {

            QualitySettings.antiAliasing = 8;

            aaofftext.GetComponent<Text>().text = off;
            aa2xtext.GetComponent<Text>().text = "2x";
            aa4xtext.GetComponent<Text>().text = "4x";
            aa8xtext.GetComponent<Text>().text = "8X";
        }



    }

    /// <summary>
    /// Start runs again on every frame in which Localize.Instance.update is true, re-reading
    /// language, preferences and labels. Without a Localize instance, nothing happens.
    /// </summary>
    public void Update()
    {
        if (Localize.Instance == null)
        {
            return;
        }
      

            if (Localize.Instance.update)
            {
                Start();
            }
        
    }


    /// <summary>
    /// Stores Language 0 and raises Localize's update flag. The flag causes Update to re-run Start,
    /// which then picks the English words.
    /// </summary>
    public void LangEnglish()
    {


        PlayerPrefs.SetFloat("Language", 0);



        Localize.Instance.Lang = Localize.Language.English;
        Localize.Instance.update = true;


    }

    /// <summary>
    /// Same as LangEnglish, but stores Language 1. Start then selects the second word set.
    /// </summary>
    public void LangHebrew()
    {


        PlayerPrefs.SetFloat("Language", 1);



        Localize.Instance.Lang = Localize.Language.Hebrew;
        Localize.Instance.update = true;



    }

    /// <summary>
    /// Caches the music slider value only. Unlike MusicSlider, it does not save the value to
    /// PlayerPrefs.
    /// </summary>
    public void musicSliderUpdate()
    {
        sliderValue = musicSlider.GetComponent<Slider>().value;
    }
    

    /// <summary>
    /// Toggles the window mode, then relabels the fullscreen control from the new Screen.fullScreen
    /// value. The mapping here runs opposite to the one Start uses.
    /// </summary>
    public void FullScreen()
    {
        Screen.fullScreen = !Screen.fullScreen;

        if (Screen.fullScreen)
        {

            fullscreentext.GetComponent<Text>().text = off;
        }
        else if (!Screen.fullScreen)
        {
            fullscreentext.GetComponent<Text>().text = on;
           
        }

         
    }
    /// <summary>
    /// Each volume and FOV handler reads its slider into the cache and saves the value right away,
    /// so the setting persists without a separate save step.
    /// </summary>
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

    public void VoiceSlider()
    {
        sliderValueVoice = voiceSlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("VoiceVolume", sliderValueVoice);
    }

    public void FOVSlider()
    {
        sliderValueFOV = fovSlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("ValueFOV", sliderValueFOV);

    }

    /// <summary>
    /// Sensitivity goes to GameSettings.LookSensitivity, which Start reads back into the
    /// sensitivity slider. It is not written to PlayerPrefs here.
    /// </summary>
    public void sensUpdate() {

        GameSettings.LookSensitivity = sensitivitySlider.GetComponent<Slider>().value;
        Sensitivity = sensitivitySlider.GetComponent<Slider>().value;

    }




    /// <summary>
    /// Saves shadow level 0 and disables shadows entirely. It leaves shadowResolution at whatever
    /// it was before.
    /// </summary>
    public void ShadowsOff()
    {
        PlayerPrefs.SetInt("Shadows", 0);
        QualitySettings.shadowCascades = 0;
        QualitySettings.shadowDistance = 0;
        QualitySettings.shadows = ShadowQuality.Disable;
        shadowofftext.GetComponent<Text>().text = off + "*";
        shadowlowtext.GetComponent<Text>().text = low;
        shadowhightext.GetComponent<Text>().text = high;

        shadowofftextLINE.gameObject.SetActive(true);
        shadowlowtextLINE.gameObject.SetActive(false);
        shadowhightextLINE.gameObject.SetActive(false);
    }

    /// <summary>
    /// Saves level 1: low-resolution hard shadows with 2 cascades out to distance 75.
    /// </summary>
    public void ShadowsLow()
    {
        PlayerPrefs.SetInt("Shadows", 1);
        QualitySettings.shadowResolution = ShadowResolution.Low;
        QualitySettings.shadows = ShadowQuality.HardOnly;
        QualitySettings.shadowCascades = 2;
        QualitySettings.shadowDistance = 75;
        shadowofftext.GetComponent<Text>().text = off;
        shadowlowtext.GetComponent<Text>().text = low + "*";
        shadowhightext.GetComponent<Text>().text = high;

        shadowofftextLINE.gameObject.SetActive(false);
        shadowlowtextLINE.gameObject.SetActive(true);
        shadowhightextLINE.gameObject.SetActive(false);
    }

    /// <summary>
    /// Saves level 2: high-resolution hard and soft shadows with 4 cascades out to distance 150.
    /// </summary>
    public void ShadowsHigh()
    {
        PlayerPrefs.SetInt("Shadows", 2);
        QualitySettings.shadowResolution = ShadowResolution.High;
        QualitySettings.shadows = ShadowQuality.All;
        QualitySettings.shadowCascades = 4;
        QualitySettings.shadowDistance = 150;
        shadowofftext.GetComponent<Text>().text = off;
        shadowlowtext.GetComponent<Text>().text = low;
        shadowhightext.GetComponent<Text>().text = high + "*";
        shadowofftextLINE.gameObject.SetActive(false);
        shadowlowtextLINE.gameObject.SetActive(false);
        shadowhightextLINE.gameObject.SetActive(true);
    }

    public void vsync()
    {
      

        // Flips between 0 and 1 and applies the new value as vSyncCount. A stored value other than
        // 0 or 1 matches neither branch, so nothing changes.
        if (PlayerPrefs.GetInt("vSync") == 0)
        {

            PlayerPrefs.SetInt("vSync", 1);

            QualitySettings.vSyncCount = 1;

            vsynctext.GetComponent<Text>().text = on;
        }
        else if (PlayerPrefs.GetInt("vSync") == 1)
        {

            PlayerPrefs.SetInt("vSync", 0);
            QualitySettings.vSyncCount = 0;
            vsynctext.GetComponent<Text>().text = off;

        }



    }



    public void InvertMouseX()
    {


        // Flips the inversion flag in GameSettings and shows the new state. Nothing is written to
        // PlayerPrefs here.
        if (!GameSettings.InvertLookX)
        {
            GameSettings.InvertLookX = true;
            invertmouseXtext.GetComponent<Text>().text = on;
        }
        else if (GameSettings.InvertLookX)
        {
            GameSettings.InvertLookX = false;
            invertmouseXtext.GetComponent<Text>().text = off;
        }
    }

    public void InvertMouseY()
    {
        if (!GameSettings.InvertLookY)
        {
            GameSettings.InvertLookY = true;
            invertmouseYtext.GetComponent<Text>().text = on;
        }
        else if (GameSettings.InvertLookY)
        {
            GameSettings.InvertLookY = false;
            invertmouseYtext.GetComponent<Text>().text = off;
        }
    }

    public void MotionBlur()
    {
        // Flips the stored flag and relabels using the 0-means-on convention. For example, a
        // stored 0 becomes 1 and the label shows the off word. Only the preference changes; no
        // effect is applied here.
        if (PlayerPrefs.GetInt("MotionBlur") == 0)
        {
            PlayerPrefs.SetInt("MotionBlur", 1);

            motionblurtext.GetComponent<Text>().text = off;
        }
        else if (PlayerPrefs.GetInt("MotionBlur") == 1)
        {
            PlayerPrefs.SetInt("MotionBlur", 0);

            motionblurtext.GetComponent<Text>().text = on;

        }
    }

    public void subtitlesChange()
    {
        // Same flip as MotionBlur. For example, a stored 1 becomes 0 and the label shows the on
        // word.
        if (PlayerPrefs.GetInt("subtitles") == 0)
        {

            PlayerPrefs.SetInt("subtitles", 1);

            subtitlestext.GetComponent<Text>().text = off;
        }
        else if (PlayerPrefs.GetInt("subtitles") == 1)
        {

            PlayerPrefs.SetInt("subtitles", 0);

            subtitlestext.GetComponent<Text>().text = on;

        }
    }
    public void AmbientOcclusion()
    {
        // Flips the ambient occlusion flag, where 0 means on, and relabels. Only the preference is
        // stored.
        if (PlayerPrefs.GetInt("AmbientOcclusion") == 0)
        {
            PlayerPrefs.SetInt("AmbientOcclusion", 1);

            ambientocclusiontext.GetComponent<Text>().text = off;
        }
        else if (PlayerPrefs.GetInt("AmbientOcclusion") == 1)
        {
            PlayerPrefs.SetInt("AmbientOcclusion", 0);

            ambientocclusiontext.GetComponent<Text>().text = on;

        }
    }

    public void Bloom()
    {
        // Flips the bloom flag, where 0 means on, and relabels. Only the preference is stored.
        if (PlayerPrefs.GetInt("Bloom") == 0)
        {
            PlayerPrefs.SetInt("Bloom", 1);

            bloomtext.GetComponent<Text>().text = off;
        }
        else if (PlayerPrefs.GetInt("Bloom") == 1)
        {
            PlayerPrefs.SetInt("Bloom", 0);

            bloomtext.GetComponent<Text>().text = on;

        }
    }



    /// <summary>
    /// Low stores 2, and the value is applied as masterTextureLimit 2. The stored number runs
    /// opposite to the label order, so High stores 0.
    /// </summary>
    public void TexturesLow()
    {
        PlayerPrefs.SetInt("Textures", 2);
        QualitySettings.masterTextureLimit = 2;
        texturelowtext.GetComponent<Text>().text = low + "*";
        texturemedtext.GetComponent<Text>().text = med;
        texturehightext.GetComponent<Text>().text = high;
    }

    public void TexturesMed()
    {
        PlayerPrefs.SetInt("Textures", 1);
        QualitySettings.masterTextureLimit = 1;
        texturelowtext.GetComponent<Text>().text = low;
        texturemedtext.GetComponent<Text>().text = med + "*";
        texturehightext.GetComponent<Text>().text = high;
    }

    public void TexturesHigh()
    {
        PlayerPrefs.SetInt("Textures", 0);
        QualitySettings.masterTextureLimit = 0;
        texturelowtext.GetComponent<Text>().text = low;
        texturemedtext.GetComponent<Text>().text = med;
        texturehightext.GetComponent<Text>().text = high + "*";
    }

    /// <summary>
    /// Each antialiasing handler stores its index and applies the matching sample count. The labels
    /// follow the same marking rule as Start.
    /// </summary>
    public void antiAoff()
    {
        PlayerPrefs.SetInt("antiALevel", 0);
        QualitySettings.antiAliasing = 0;
        aaofftext.GetComponent<Text>().text = off + "*";
        aa2xtext.GetComponent<Text>().text = "2x";
        aa4xtext.GetComponent<Text>().text = "4x";
        aa8xtext.GetComponent<Text>().text = "8x";
    }

    public void anti2x()
    {
        PlayerPrefs.SetInt("antiALevel", 1);
        QualitySettings.antiAliasing = 2;
        aaofftext.GetComponent<Text>().text = off;
        aa2xtext.GetComponent<Text>().text = "2X";
        aa4xtext.GetComponent<Text>().text = "4x";
        aa8xtext.GetComponent<Text>().text = "8x";
    }

    public void anti4x()
    {
        PlayerPrefs.SetInt("antiALevel", 2);
        QualitySettings.antiAliasing = 4;
        aaofftext.GetComponent<Text>().text = off;
        aa2xtext.GetComponent<Text>().text = "2x";
        aa4xtext.GetComponent<Text>().text = "4X";
        aa8xtext.GetComponent<Text>().text = "8x";
    }
    public void anti8x()
    {
        PlayerPrefs.SetInt("antiALevel", 3);
        QualitySettings.antiAliasing =8;
        aaofftext.GetComponent<Text>().text = off;
        aa2xtext.GetComponent<Text>().text = "2x";
        aa4xtext.GetComponent<Text>().text = "4x";
        aa8xtext.GetComponent<Text>().text = "8X";

    }

}
