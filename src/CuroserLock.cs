using UnityEngine;

/// <summary>
/// Keeps the cursor locked to the centre of the screen and hidden for as long as this script is
/// enabled.
/// </summary>
public class CuroserLock : MonoBehaviour
{
    void Update()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
}
