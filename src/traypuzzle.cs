/*
 * Checks a tray of cube spots whenever putCube is called. The puzzle is solved once every spot
 * holds a first child whose name equals the entry at the same position in answers. On success it
 * sets solved, turns on lights, swaps the not-solved light for the solved one, plays this object's
 * AudioSource at the SFXVolume preference and sets starttowork on the lightpuzzle component. Later
 * calls do nothing.
 */
using UnityEngine;

public class traypuzzle : MonoBehaviour
{
    public GameObject[] cubespots;
    public string[] answers;
    private bool trysolve;

    private bool solved;
    public GameObject lights;

    public GameObject lightspuzzle;
    public GameObject notsolvedlight;
    public GameObject solvedlight;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void putCube()
    {
        if (!solved)
        {
            trysolve = true;
            int k = 0;
            foreach (GameObject spot in cubespots)
            {
                if (spot.transform.childCount > 0)
                {
                    if (spot.transform.GetChild(0) != null && spot.transform.GetChild(0).name == answers[k])
                    {

                    }
                    else
                    {
                        trysolve = false;
                    }
                    // k advances only for filled spots. Any empty spot already makes the attempt
                    // fail, so the shifted index never changes the result.
                    k++;
                }
                else
                {
                    trysolve = false;
                }
            }
            if (trysolve == true)
            {
                solved = true;

                lights.SetActive(true);
                notsolvedlight.SetActive(false);
                solvedlight.SetActive(true);
                gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                gameObject.GetComponent<AudioSource>().Play();
                lightspuzzle.GetComponent<lightpuzzle>().starttowork = true;

            }
        }

    }
}
