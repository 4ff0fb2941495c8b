/*
 * Moves this object's local height on a sine wave while horizontal or vertical input is non-zero.
 * When input stops, it puts the object back at midpoint and restarts the wave.
 */
using UnityEngine;

public class Headbobber : MonoBehaviour
{
    public float bobbingSpeed = 0.18f;
    public float bobbingAmount = 0.2f;
    public float midpoint = 2f;
    private float timer = 0f;
    
    



    void Update()
    {
        float waveslice = 0.0f;
        
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        Vector3 localPosition = transform.localPosition;

        if (Mathf.Abs(horizontal) == 0f && Mathf.Abs(vertical) == 0f)
        {
            timer = 0.0f;
        }
        else
        {
            // The sine is sampled before the timer advances, so the first moving frame has sine 0
            // and stays at midpoint. The timer steps bobbingSpeed per frame (0.18 gives about 35
            // frames per cycle) and wraps at 2π.
            waveslice = Mathf.Sin(timer);
            timer = timer + bobbingSpeed;
            if (timer > Mathf.PI*2)
            {
                timer = timer - (Mathf.PI*2);
            }

        }
        if (waveslice != 0)
        {
            float translateChange = waveslice * bobbingAmount;
            // Combined input is clamped to 1, so diagonal movement bobs no higher than straight
            // movement. For example, waveslice 1, amount 0.2 and axes 0.5 give midpoint + 0.1.
            float totalAxes = Mathf.Abs(horizontal) + Mathf.Abs(vertical);
            totalAxes = Mathf.Clamp(totalAxes, 0.0f, 1.0f);
            translateChange = totalAxes * translateChange;
            localPosition.y = midpoint + translateChange;
        }
        else
        {
            localPosition.y = midpoint;
        }

        transform.localPosition = localPosition;
    }
}
