/*
 * Ends a level when something enters this trigger. OnTriggerEnter runs its body once, disabling
 * player movement and input, stopping the level timer and hiding the crosshair; Update then acts
 * on Started. Outside Prolog, it fades the black screen in, shows the final time, and once the
 * screen is fully black removes the WinnerID object and loads scene 0 after 8 seconds. In Prolog,
 * it reads the winner's ID and loads that scene after 5 seconds, or loads scene 0 at once if no
 * WinnerID object exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class endPride : MonoBehaviour
{
    GameObject gm;
    GameObject player;
    public GameObject blackImage;
    public GameObject lights;
    bool Started = false;
    bool loading = false;
    Text endText;
    bool loadStarted=false;
    
    GameObject crosshair;

    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GM");
        crosshair = GameObject.FindGameObjectWithTag("Crosshair");
        player = GameObject.FindGameObjectWithTag("Player");
        endText = blackImage.transform.GetChild(0).gameObject.GetComponent<Text>();
    }

    void Update()
    {
        if(Started == true)
        {
            // timeScale is reset to 1 on each frame while the ending runs.
            Time.timeScale = 1.0f;
           
            GameObject winner = GameObject.FindGameObjectWithTag("WinnerID");
            if(SceneManager.GetActiveScene().name != "Prolog")
            {
                blackImage.GetComponent<ES_UIFade>().FadeIn();
                // Shows the timer's mm:ss after leading spaces. countTime was cleared on entry, so
                // the value no longer changes.
                endText.text = "       " + gm.GetComponent<timer>().getText();
              
                // Checked every frame until alpha reaches exactly 1. Started stays true, so the
                // return repeats each frame afterward, and loadStarted keeps LoadAsynchronously
                // from starting again.
                if (blackImage.GetComponent<CanvasGroup>().alpha == 1.0f)
                {
                    Destroy(GameObject.FindGameObjectWithTag("WinnerID"));

                    if (loadStarted==false)
                    {
                       
                        loadStarted = true;
                        StartCoroutine(LoadAsynchronously(0));
                            
                    }

                    return;
                }
                
            }
            else
            {
                if (winner == null)
                {
                    // With no WinnerID object, scene 0 loads at once, and clearing Started makes
                    // this branch run a single time.
                    AsyncOperation operation = SceneManager.LoadSceneAsync(0);
                    operation.allowSceneActivation = true;
                    Started = false;
                    return;
                }
                string winnerId = winner.GetComponent<global::winnerId>().getID();

                StartCoroutine(LoadNextSin(winnerId));
                Started = false;
            }
        }
    }

    /// <summary>
    /// Maps the winner's ID to a build index; for example, "Wrath" gives 5. An ID with no match
    /// leaves 0, and then the WinnerID object is destroyed before scene 0 loads. Loading begins
    /// after a 5-second wait in scaled time.
    /// </summary>
    IEnumerator LoadNextSin(string winnerId)
    {
        int sceneIndex = 0;
        if (winnerId == "Pride")
        {
            
            sceneIndex = 2;

        }
        if (winnerId == "Gluttony")
        {
           
            sceneIndex = 3;

        }
        if (winnerId == "Sloth")
        {
            
            sceneIndex = 4;

        }
        if (winnerId == "Wrath")
        {
            
            sceneIndex = 5;

        }
        if (winnerId == "Envy")
        {
            
            sceneIndex = 6;

        }
        if (winnerId == "Lust")
        {
           
            sceneIndex = 7;

        }
        if (winnerId == "Greed")
        {
            sceneIndex = 8;
        }
        if(sceneIndex == 0)
        Destroy(GameObject.FindGameObjectWithTag("WinnerID"));
        yield return new WaitForSeconds(5.0f);
        Time.timeScale = 1.0f;
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        operation.allowSceneActivation = true;
       
    }
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        // The scene loads in the background but does not activate until the 8-second wait ends.
        operation.allowSceneActivation = false;
        
        yield return new WaitForSeconds(8.0f);
        Time.timeScale = 1.0f;
        operation.allowSceneActivation = true;
    }

    void OnTriggerEnter(Collider c)
    {
        // loading is never reset here, so later entries into the trigger are ignored.
        if (loading == false)
        {
            loading = true;
            Started = true;
            player.GetComponent<SmartFPController.FirstPersonController>().enabled = false;
            player.GetComponent<SmartFPController.SmartInputManager>().enabled = false;
            gm.GetComponent<timer>().countTime = false;
            crosshair.GetComponent<CanvasGroup>().alpha = 0.0f;
        }
    }
    
}
