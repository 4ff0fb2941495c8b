/*
 * Fades a CanvasGroup's alpha up or down by Time.deltaTime each frame, so a full fade takes about
 * one second. FadeIn and FadeOut only set the direction, so other scripts can call them every
 * frame without restarting anything. FadeForXSecond fades in and arms a timer in Update that calls
 * FadeOut after the given number of seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ES_UIFade : MonoBehaviour
{
    [Header("Fade Settings")]
    bool TextIn;
    bool TextOut;
    bool timerStart=false;
    CanvasGroup Canvas_Group;

    float timer;
    float timerMax;
    private bool menuHelpShowed;

    void Start()
    {
        
        Canvas_Group = GetComponent<CanvasGroup>();
    }


    void Update()
    {
        if (Canvas_Group.alpha != 0f || Canvas_Group.alpha != 1f)
        {
            if (TextIn == true)
            {
                Canvas_Group.alpha += Time.deltaTime;
            }

            if (TextOut == true)
            {
                Canvas_Group.alpha -= Time.deltaTime;
            }
            if (timerStart == true)
            {
                // For example, FadeForXSecond(3) fades in. After 3 seconds of summed deltaTime,
                // the timer resets and the fade-out begins.
                timer += Time.deltaTime;
                if (timer >= timerMax)
                {
                    timer = 0.0f;
                    timerStart = false;
                    FadeOut();
                }
            }
        }
    }

    public void FadeIn()
    {
        TextIn = true;
        TextOut = false;
    }

    public void FadeOut()
    {
        TextOut = true;
        TextIn = false;
    }

    /// <summary>
    /// On an object named "helpMenu" this works only on the first call per component. Later calls
    /// return before the timer or fade is touched.
    /// </summary>
    public void FadeForXSecond(float Seconds)
    {
        if(name.Equals("helpMenu") ) {
            if(menuHelpShowed) {
                return;
            }
            menuHelpShowed = true;
        }
        timerMax = Seconds;
        TextIn = true;
        timerStart = true;
        TextOut = false;
    }
}
