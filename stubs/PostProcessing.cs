// Stand-in for the Post Processing Stack (v1) asset: the behaviour holds a profile whose effects
// are only switched on or off. Nothing is rendered.
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class PostProcessingProfile
    {
        public PostProcessingModel ambientOcclusion = new PostProcessingModel();
        public PostProcessingModel motionBlur = new PostProcessingModel();
        public PostProcessingModel bloom = new PostProcessingModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
