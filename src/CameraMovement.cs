/*
 * Moves the object each frame by the three per-second speeds times the frame time, so speed x = 2
 * moves it 2 units per second at any frame rate.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [Range(-10, 10)]
    public float cameraMoveSpeed_x;
    [Range(-10, 10)]
    public float cameraMoveSpeed_y;
    [Range(-10, 10)]
    public float cameraMoveSpeed_z;

    void Update()
    {
        gameObject.transform.Translate(cameraMoveSpeed_x * Time.deltaTime, cameraMoveSpeed_y * Time.deltaTime, cameraMoveSpeed_z * Time.deltaTime);
    }
}
