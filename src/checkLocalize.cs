/*
 * Sets the attached Text to the english or hebrew string that matches Localize.Instance.Lang. This
 * happens at start and on every frame where Localize.Instance.update is true. Nothing happens
 * while no instance exists, and any other language leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class checkLocalize : MonoBehaviour
{

    public string english;
    public string hebrew;
    void Start()
    {
        if (Localize.Instance == null)
        {
            return;
        }
       
          check();
        
    }

    void Update()
    {
        if(Localize.Instance == null)
        {
            return;
        }
        if (Localize.Instance.update)
        {
            check();
        }
    }

    void check()
    {
        if (Localize.Instance.Lang == Localize.Language.English)
        {
            Debug.Log("AA");
            gameObject.GetComponent<Text>().text = english;
        }
        else if (Localize.Instance.Lang == Localize.Language.Hebrew)
        {
            Debug.Log("AB");
            gameObject.GetComponent<Text>().text = hebrew;
        }
    }
}
