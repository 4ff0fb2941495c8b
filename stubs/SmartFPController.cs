// Stand-in for the Smart FP Controller asset: the player's controller and input manager as plain
// MonoBehaviours (they move nothing), its update type, and its static look settings.
using UnityEngine;

namespace SmartFPController
{
    public enum EUpdateType { OFF, Update }

    public class FirstPersonController : MonoBehaviour { }

    public class SmartInputManager : MonoBehaviour
    {
        public EUpdateType updateType = EUpdateType.Update;

        public void BlockCursor()
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        public void UnblockCursor()
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }

    public static class GameSettings
    {
        public static bool HeadBob { get; set; } = true;
        public static float LookSensitivity { get; set; } = 0.5f;
        public static bool InvertLookX { get; set; }
        public static bool InvertLookY { get; set; }
    }
}
