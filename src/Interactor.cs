/*
 * Each frame casts a ray from the main camera forward up to interactRange and keeps any
 * InteractiveObject on the hit object. On a left click, it calls that object's PerformAction, but
 * only if ES_RaycastManager reports no raycasted object.
 */
using UnityEngine;
using SmartFPController;


public class Interactor : MonoBehaviour
{
    [SerializeField] float interactRange;
    

    private InteractiveObject interactiveObject;
    Camera cam;
    RaycastHit hit;
    public GameObject raycast;
    /// <summary>
    /// Treated like a left click and cleared once handled.
    /// </summary>
    bool clickedjoy;
    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {

        Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, interactRange);
        // On a miss, Raycast's out parameter leaves hit with no transform, which clears
        // interactiveObject. A hit on layer 8 returns early instead, so the previous frame's
        // interactiveObject stays unchanged.
        if (hit.transform)
        {
            if (hit.transform.gameObject.layer == 8)
            {
                return;
            }
            interactiveObject = hit.transform.GetComponent<InteractiveObject>();
        }
        else
        {
            interactiveObject = null;
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) || clickedjoy)
        {
            clickedjoy = false;
            if (raycast.GetComponent<ES_RaycastManager>().raycasted_obj == null)
            {
                if (interactiveObject)
                {
                    if (hit.transform.gameObject.layer == 8)
                    {
                        return;
                    }
                    interactiveObject.PerformAction();
                }
            }
        }
    }
}
