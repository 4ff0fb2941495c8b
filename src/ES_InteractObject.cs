using UnityEngine;

/// <summary>
/// Marks an item that can be examined and tracks whether the pointer ray is overlapping it.
/// </summary>
public class ES_InteractObject : MonoBehaviour
{
    [Header("Interact Settings")]
    public string ItemName; //this is only kept to mantain some level of compability with past save systems, that is the name of the actual item that has is being examined
    public float RevailWait;//bad name, is supposed to be the wait time for the first interaction message
    public bool IsAlreadyExamined;
    public bool canBePickedUp;
    public bool clue;
    public Vector3 rotation;//the initial rotation of the item
    public GameObject TargetExaminableObject; // is the object (or "clone") that appears on the knife ray when examining
    public float rootx = 0f; // these are the two floats that determine the initial rotation of the item on the screen, replaced unity's quaternion.z and y
    public float rooty = 0f;
    [Header("Cheat Settings")]
    private Vector3 offset;
    public bool touched = false; // Is the Knife Ray touching somewhere
    public Vector3 scale = new Vector3(1, 1, 1);//saves it's scale
    private void OnEnable()
    {
        // Clears a stale touch left from before the object was disabled, since no exit event fires
        // then.
        touched = false; //reset all interaction controls when the item is enabled, since theyre kinda screwing upl
    }

    void OnTriggerEnter(Collider c)
    {
        // Colliders on layers 11 and 12 and the Player tag never count as a touch.
        if (c.gameObject.layer != 11 && c.gameObject.layer != 12 && c.tag != "Player") // Try to see if Ray has touched an interact
        {
            touched = true;
        }
    }

    void OnTriggerStay(Collider c)
    {
        if (c.gameObject.layer != 11 && c.gameObject.layer != 12 && c.tag != "Player") // Try to see if Ray has touched an interact
        {
            // Sets the flag again each physics step, which restores it after another collider's
            // exit clears it.
            touched = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer != 11 && other.gameObject.layer != 12 && other.tag != "Player")
        {
            // Any qualifying collider leaving clears the flag, even while another is still inside.
            touched = false;
        }
    }

    public float getrootX()//returns the rootx value
    {
        return rootx;
    }

    public float getrootY()//returns the rooty value
    {
        return rooty;
    }
}
