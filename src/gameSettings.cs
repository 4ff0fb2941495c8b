using UnityEngine;
using UnityEngine.PostProcessing;

public class gameSettings : MonoBehaviour
{
    public PostProcessingProfile pp;
    // Start is called before the first frame update
    void Start()
    {
        // The profile asset is edited directly, so changes apply to every camera sharing it.
        pp = GetComponent<PostProcessingBehaviour>().profile;
        // Saved 0 turns an effect on and 1 off; unset keys read 0, so effects default to on, and
        // other values leave the profile unchanged.
        if (PlayerPrefs.GetInt("AmbientOcclusion") == 0) pp.ambientOcclusion.enabled = true;
        else if (PlayerPrefs.GetInt("AmbientOcclusion") == 1) pp.ambientOcclusion.enabled = false;

        if (PlayerPrefs.GetInt("MotionBlur") == 0) pp.motionBlur.enabled = true;
        else if (PlayerPrefs.GetInt("MotionBlur") == 1) pp.motionBlur.enabled = false;

        if (PlayerPrefs.GetInt("Bloom") == 0) pp.bloom.enabled = true;
        else if(PlayerPrefs.GetInt("Bloom") == 1) pp.bloom.enabled = false;

        // An unset FOV key reads as 60, the default the options menu writes.
        GetComponent<Camera>().fieldOfView = PlayerPrefs.GetFloat("ValueFOV", 60f);
    }
}
