/*
 * Flickers a pair of lights on a random schedule. Start launches FlickeringLight2, which runs a
 * bright phase and then a dim phase of 0.2 to 0.4 s each, and then starts a fresh copy of itself,
 * so the cycle repeats while the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flicker : MonoBehaviour
{
    public GameObject lightson, lightsoff, allylight, upperlight, lowlight;
    public float timer,range;
    /// <summary>
    /// Base for the dim phase: it is reduced by a random 0.1 to 0.6, giving an intensity between
    /// 0.92 and 1.42.
    /// </summary>
    float value = 1.52f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FlickeringLight2());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The bright phase turns allylight on and lowlight off, with a random intensity of 0.8 to 1.52
    /// on both allylight and upperlight.
    /// </summary>
    IEnumerator FlickeringLight2()
    {
        timer = Random.Range(.2f, .4f);
        range = Random.Range(.8f, 1.52f);
        allylight.SetActive(true);
        lowlight.SetActive(false);
        allylight.GetComponent<Light>().intensity = range;
        upperlight.GetComponent<Light>().intensity = range;
        yield return new WaitForSeconds(timer);
        timer = Random.Range(.2f, .4f);
        float randomvalue = Random.Range(.1f, .6f);
        allylight.GetComponent<Light>().intensity = value-randomvalue;
        upperlight.GetComponent<Light>().intensity = value - randomvalue;
        // Example: an offset of 0.55 gives 0.97, below 1, so allylight is swapped for lowlight
        // during this phase; an offset of 0.3 gives 1.22 and leaves allylight on.
        if (allylight.GetComponent<Light>().intensity < 1)
        {
            allylight.SetActive(false);
            lowlight.SetActive(true);
        }
        yield return new WaitForSeconds(timer);
        StartCoroutine(FlickeringLight2());
    }
    /// <summary>
    /// Alternates lightson and lightsoff for 1 to 2 s each, restarting itself the same way.
    /// </summary>
    IEnumerator FlickeringLight()
    {
        lightson.SetActive(true);
        lightsoff.SetActive(false);
        timer = Random.Range(1f, 2f);
        yield return new WaitForSeconds(timer);
        lightson.SetActive(false);
        lightsoff.SetActive(true);
        timer = Random.Range(1f, 2f);
        yield return new WaitForSeconds(timer);
        StartCoroutine(FlickeringLight());
    }
}
