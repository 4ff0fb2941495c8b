/*
 * Keeps a winner ID string and the normaldif flag on an object that survives scene loads, with
 * setters for both and a getter for the ID.
 */
using UnityEngine;

public class winnerId : MonoBehaviour
{
    public string winnerID = string.Empty;
    public bool normaldif;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    public void setID(string s)
    {
        winnerID = s;
    }
    public void setDif(bool s)
    {
        normaldif = s;
    }
    public string getID()
    {
        return winnerID;
    }
}
