/*
 * Watches each frame what the Hand holds and whether the rope object still exists. Once an object
 * named Folder and one named Pillow have each been held and the rope is gone, it sets the Keypad's
 * found flag and swaps the notfound object for found. This class never clears those flags, so the
 * order of the three events doesn't matter.
 */
using UnityEngine;

public class PrologCodeFound : MonoBehaviour
{

    public GameObject rope;
    public bool pillow;
    public bool folder;
    private bool ropeCut;
    private GameObject hand;
    public GameObject notfound;
    public GameObject found;
    private GameObject keypad;

    // Start is called before the first frame update
    void Start()
    {
        rope = GameObject.FindGameObjectWithTag("Rope");
        hand = GameObject.FindGameObjectWithTag("Hand");
        keypad = GameObject.FindGameObjectWithTag("Keypad");
        found.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (hand.transform.childCount > 0)
        {
            if (hand.transform.GetChild(0).name == "Folder")
            {
                folder = true;
            }
            else if (hand.transform.GetChild(0).name == "Pillow")
            {
                pillow = true;
            }

        }

        // Once the rope is destroyed, Unity's overloaded == treats it as null, so it counts as
        // cut.
        if (rope == null)
        {
            ropeCut = true;
        }

        if ((ropeCut && pillow) && folder)
        {
            keypad.GetComponent<Keypad>().found = true;
            found.SetActive(true);
            notfound.SetActive(false);
        }



    }
}
