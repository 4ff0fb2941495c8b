/*
 * Tracks whether this object is touching a layer 10 collider: entering or staying sets touched,
 * Start clears it, and leaving any collider clears it whatever that collider's layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemColide : MonoBehaviour
{

    public bool touched;
    // Use this for initialization
    void Start()
    {
        touched = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == 10)
        {
            touched = true;
        }

    }

    private void OnTriggerStay(Collider c)
    {
        if (c.gameObject.layer == 10)
        {
            touched = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        touched = false;
    }
}
