// Stand-in for Unity's UI components (UnityEngine.UI) as plain state: Text, Slider, InputField and
// Button. Nothing is drawn and no events are wired; tests call the handlers a button would call.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        float current;

        public float minValue = 0f;
        public float maxValue = 1f;

        /// <summary>Kept within minValue..maxValue.</summary>
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class InputField : Behaviour
    {
        public bool interactable = true;
        public string text = "";
    }

    public class Button : Behaviour { }
}
