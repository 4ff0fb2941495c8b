/*
 * Shows the time since Start as mm:ss. Unless normaldif is set or the build index is 1, it ends
 * the game when the display reads 30:00. gameover swaps the player for the game-over camera, hides
 * UI, plays the camera's animation and calls BGMusic.gameover. After that, R reloads the current
 * scene and Escape destroys GameSettings and loads scene 0. endPride stops the count with
 * countTime and reads the final text through getText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class timer : MonoBehaviour
{

    public Text timerText;
    private float startTime;
    GameObject gm;
    GameObject overcam;
    GameObject player;
    GameObject crosshair;
    bool over;
    bool normaldif;
    public bool countTime = true;

    void Start()
    {
        startTime = Time.time;


        gm = GameObject.FindGameObjectWithTag("WinnerID");
        player = GameObject.FindGameObjectWithTag("Player");
        overcam = GameObject.Find("GameOverCam");
        // Without a WinnerID object, normaldif stays false and the 30-minute limit applies.
        if (gm != null ) { normaldif = gm.GetComponent<winnerId>().normaldif; }

        crosshair = GameObject.FindGameObjectWithTag("Crosshair");
        if(normaldif || SceneManager.GetActiveScene().name == "Prolog")
        {
            // In normal difficulty or Prolog, the text is moved to a fixed far-off position; it is
            // not disabled, so it still updates.
            timerText.gameObject.transform.position = new Vector3 (-200.0f, 1000.0f , 0.0f);
        }
        
    }

    void Update()
    {
        if (countTime)
        {
            // For example, t = 125.7 s truncates to 125: 125/60 = 2 and 125%60 = 5, which pad to
            // "02:05". Minutes are padded only to two digits.
            float t = Time.time - startTime;

            string minutes = ((int)t / 60).ToString();
            string seconds = ((int)t % 60).ToString();
            if (seconds.Length < 2) { seconds = "0" + seconds; }
            if (minutes.Length < 2) { minutes = "0" + minutes; }

            timerText.text = minutes + ":" + seconds;
            // The check is a string match, so it fires on frames that show 30:00 (1800 to 1800.99
            // seconds). Clearing countTime stops the display and the check, so gameover runs once.
            if (timerText.text == "30:00"  && normaldif == false)
            {
               
                if (SceneManager.GetActiveScene().buildIndex != 1)
                {
                    gameover();
                    countTime = false;
                }
            }
        }
        // GetKey fires on any frame the key is down, so the first such frame starts the load.
        if(over==true)
            {
            if(Input.GetKey(KeyCode.R))
            {

                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }

            if(Input.GetKey(KeyCode.Escape))
            {
                Destroy(GameObject.Find("GameSettings"));
                SceneManager.LoadScene(0);
            }
            }

    }

    public string getText()
    {
        return timerText.text;
    }

    public void gameover()
    {
        player.SetActive(false);
        overcam.SetActive(true);
        crosshair.SetActive(false);
        overcam.GetComponent<Camera>().enabled = true;
        overcam.GetComponent<AudioListener>().enabled = true;
        timerText.gameObject.transform.parent.gameObject.SetActive(false);
        // If the menu clone exists, it is destroyed. Otherwise, objects named ExaminableCamera and
        // ExamineUI must be active, since GameObject.Find returns null for missing or inactive
        // objects.
        if (GameObject.Find("_MenuElements(Clone)")!=null)
        {
            Destroy(GameObject.Find("_MenuElements(Clone)"));
        }
        else
        {
            GameObject.Find("ExaminableCamera").SetActive(false);
            GameObject.Find("ExamineUI").SetActive(false);
            // In build index 3, PaperUI is also hidden and eatratcam is destroyed if its camera is
            // enabled; each is checked for presence first.
            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
               if(GameObject.Find("PaperUI") != null) GameObject.Find("PaperUI").SetActive(false);
                if (GameObject.Find("eatratcam") != null && GameObject.Find("eatratcam").GetComponent<Camera>().enabled == true) Destroy(GameObject.Find("eatratcam"));
            }
                
        }

        overcam.GetComponent<Animation>().enabled = true;
        overcam.GetComponent<Animation>().Play();

        over = true;

        GameObject.FindGameObjectWithTag("Ambient").gameObject.GetComponent<BGMusic>().gameover();
      

    }
    
}
