/*
 * Reads three integer player preferences once at start and applies them to the global quality
 * settings. Shadows picks one of three presets: 0 turns cascades and distance off, 1 gives 2
 * cascades out to 75 units, and 2 gives 4 cascades out to 500 units. vSync 0 or 1 is copied to
 * vSyncCount, and Textures 0 to 2 is copied to masterTextureLimit, where each step halves texture
 * resolution. A missing key reads as 0, and any other stored value leaves that setting unchanged.
 */
using UnityEngine;

public class CheckOptions : MonoBehaviour
{
    #region methods
    //-----------------------------
    // Component functions:
    //-----------------------------

    /// <summary>Component Start function</summary>
    public void Start()
    {
        //==================================
        // Check PlayerPref settings
        //==================================
        //Shadows Option
        if (PlayerPrefs.GetInt("Shadows") == 0)
        {
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowDistance = 0f;
        }
        else if (PlayerPrefs.GetInt("Shadows") == 1)
        {
            QualitySettings.shadowCascades = 2;
            QualitySettings.shadowDistance = 75f;
        }
        else if (PlayerPrefs.GetInt("Shadows") == 2)
        {
            QualitySettings.shadowCascades = 4;
            QualitySettings.shadowDistance = 500f;
        }
        //Vsync Option
        if (PlayerPrefs.GetInt("vSync") == 0)
        {
            QualitySettings.vSyncCount = 0;
        }
        else if (PlayerPrefs.GetInt("vSync") == 1)
        {
            QualitySettings.vSyncCount = 1;
        }

        //Texturequality Option
        if (PlayerPrefs.GetInt("Textures") == 0)
        {
            QualitySettings.masterTextureLimit = 0;
        }
        else if (PlayerPrefs.GetInt("Textures") == 1)
        {
            QualitySettings.masterTextureLimit = 1;
        }
        else if (PlayerPrefs.GetInt("Textures") == 2)
        {
            QualitySettings.masterTextureLimit = 2;
        }


    }
    #endregion

}
