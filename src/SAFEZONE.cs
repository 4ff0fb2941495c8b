using UnityEngine;

public class SAFEZONE : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        // The player is moved to the first child's position, so a safe zone needs at least one
        // child.
        if (other.tag == "Player")
        {
            other.transform.position = gameObject.transform.GetChild(0).position;
            
        }
    }
}
