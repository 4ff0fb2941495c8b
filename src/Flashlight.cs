using UnityEngine;

public class Flashlight : MonoBehaviour
{
    [SerializeField] float speed = 3f;

    Vector3 vectOffset;
    GameObject goFollow;
    // Start is called before the first frame update
    void Start()
    {
        goFollow = Camera.main.gameObject;
        vectOffset = this.transform.position - goFollow.transform.position;
        // Shifts the light 0.35 units sideways from its start offset so it does not sit at the
        // camera's centre.
        vectOffset.x = vectOffset.x + 0.35f;

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position = goFollow.transform.position + vectOffset;
        // Slerp by speed times frame time makes the light trail the camera's turn instead of
        // snapping to it.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, goFollow.transform.rotation, speed * Time.deltaTime);

    }
}
