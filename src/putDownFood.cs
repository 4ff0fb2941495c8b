/*
 * Tracks which cookie and croissant colliders rest inside this plate's trigger, and reports to the
 * alliejackpuzzle on riddlemanager whether the counts match. Colliders are sorted by whether their
 * name contains Cookie or Croissant, added once each during OnTriggerStay and removed on exit.
 * Every stay or exit call re-checks the counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class putDownFood : MonoBehaviour
{
    public GameObject riddlemanager;
    List<Collider> cookiescolliders = new List<Collider>();
    List<Collider> croissantcolliders = new List<Collider>();

    /// <summary>
    /// Returns the live list rather than a copy, so callers see later changes.
    /// </summary>
    public List<Collider> GetcookiesColliders()
    {
        return cookiescolliders;
    }

    public List<Collider> GetcroissantColliders()
    {
        return croissantcolliders;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void checkIfSolved()
    {
        // The plate's role comes from its object name; a plate with any other name still tracks
        // food but reports nothing.
        if (gameObject.name == "Allie_Plate")
        {
            // Allie_Plate needs exactly 2 cookies and 5 croissants; one extra of either reports
            // false.
            if(cookiescolliders.Count == 2 && croissantcolliders.Count == 5)
            {
                riddlemanager.GetComponent<alliejackpuzzle>().allieSolved(true);
            }
            else
            {
                riddlemanager.GetComponent<alliejackpuzzle>().allieSolved(false);
            }
        }
        else if(gameObject.name == "Jack_Plate")
        {
            if (cookiescolliders.Count == 4 && croissantcolliders.Count == 2)
            {
                riddlemanager.GetComponent<alliejackpuzzle>().jackSolved(true);
            }
            else
            {
                riddlemanager.GetComponent<alliejackpuzzle>().jackSolved(false);
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.name.Contains("Cookie"))
        {
            // The Contains test stops a collider from being counted twice, since OnTriggerStay
            // fires on every physics step it stays inside.
            if (!cookiescolliders.Contains(other))
            {
                cookiescolliders.Add(other);
            }
        }
        else if (other.name.Contains("Croissant"))
        {
            if (!croissantcolliders.Contains(other))
            {
                croissantcolliders.Add(other);
            }
        }
        checkIfSolved();
    }

    public void OnTriggerExit(Collider other)
    {
        
        if(croissantcolliders.Contains(other) || cookiescolliders.Contains(other))
        {
            if (other.name.Contains("Cookie"))
            {
                cookiescolliders.Remove(other);
            }
            else if (other.name.Contains("Croissant"))
            {
                croissantcolliders.Remove(other);
            }
        }
        checkIfSolved();
    }
}
