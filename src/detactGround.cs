using UnityEngine;

public class detactGround : MonoBehaviour
{
    public bool startChecking;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Once startChecking is set, touching a collider named "floor" turns the box collider solid,
    /// so the object rests on the floor instead of falling through.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(startChecking && other.name == "floor"){
            gameObject.GetComponent<BoxCollider>().isTrigger = false;
        }
    }
}
