/*
 * Shows the loading screen, waits two seconds, then loads a scene by build index asynchronously.
 * LoadLevel first stores the winner string on the WinnerID-tagged object and shows it in the
 * progress text; LoadChosenLevel skips that step. Start must run before LoadLevel so winnerID is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelLoader : MonoBehaviour
{
    public GameObject LoadingScreen;


    public Text progressText;

    GameObject winnerID;

    public GameObject[] sinsCan;

    string winnertext = string.Empty;

    // Start is called before the first frame update
    void Start()
    {

        winnerID = GameObject.FindGameObjectWithTag("WinnerID");
    }

    public void LoadLevel(int sceneIndex,string winner)
    {
        winnertext = winner;
        winnerID.GetComponent<winnerId>().setID(winner);
        progressText.text = "Loading " + winnertext + "...";
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }
    public void LoadChosenLevel(int sceneIndex)
    {
       
        StartCoroutine(LoadAsynchronously(sceneIndex)); 

    }

   
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        
        LoadingScreen.SetActive(true);
        yield return new WaitForSeconds(2);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        // Scene activation is allowed immediately, so the new scene replaces this one as soon as
        // loading finishes.
        operation.allowSceneActivation = true;
        
    }

    public void disableOthers()
    {
        foreach(GameObject o in sinsCan)
        {
            o.SetActive(false);
        }
    }
}
