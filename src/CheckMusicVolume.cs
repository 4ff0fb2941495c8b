using UnityEngine;

public class CheckMusicVolume : MonoBehaviour
{
    #region methods
    //-----------------------------
    // Component functions:
    //-----------------------------
    /// <summary>Component Start function</summary>
    public void Start()
    {

    }
    // Update is called once per frame
    /// <summary>Component Update function</summary>
    public void Update()
    {
        // Reads the setting every frame, so a change made in the options is heard straight away. A
        // missing key gives 0, which is silent.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
    }
    #endregion
}
