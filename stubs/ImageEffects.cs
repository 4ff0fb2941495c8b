// Stand-in for Unity's Standard Assets image effect Blur: a behaviour that is only turned on or off.
namespace UnityStandardAssets.ImageEffects
{
    public class Blur : UnityEngine.MonoBehaviour { }
}
