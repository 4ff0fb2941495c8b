/*
 * Keeps the attached Light off when shadows are disabled in quality settings and on otherwise,
 * checked at start and whenever enableAura is called. disableAura forces it off. test logs the
 * names of all GameObjects on layer 12.
 */
using UnityEngine;

public class CheckShadows : MonoBehaviour
{
    void Start()
    {
        enableAura();
    }



    public void enableAura()
    {
        if (QualitySettings.shadows == ShadowQuality.Disable)
        {
            gameObject.GetComponent<Light>().enabled = false;
        }
        else { gameObject.GetComponent<Light>().enabled = true; }
    }

    public void disableAura()
    {
        gameObject.GetComponent<Light>().enabled = false;
    }

    public void test()
    {
        GameObject[] objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        // log the objects on layer 12
        foreach (GameObject go in objects)
        {

            if (go.layer == 12)
            {
                Debug.Log(go.name);
            }
        }
    }
}
