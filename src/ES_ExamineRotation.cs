using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Needs a Camera on this object and an ES_ExaminableObjectSettings on target, read every frame;
/// the settings are fetched once after each enable.
/// </summary>
public class ES_ExamineRotation : MonoBehaviour
{
    [Header("Object Rotation Settings")]
    public Transform target; //target is the object to examine
	public float speedy; // Speed of rotation, can set in inspector
	public float speedx; // Speed of rotation, can set in inspector
	private float rootx; // the initial rotation of the item on the x axis
	private float rooty; // the initial rotation of the item on the y axis
	private bool upside;// some objects need their initial rotation to change to look right in examine mode (for example secret letters and books facing down)
    private bool anotherupside;
    private bool obj_enabled; // this is used to get the right settings for each item, it is activated when the objeck is enabled, and gets put down after the settings are obtained
    private bool cheat; // the cheat item option inverts the controls (as if the item that is turned down was facing up)
	private Vector3 offset;
	private Vector3 temp;

	[Header("Zoom Settings")]
	public float ZoomScrollSpeed = 0.5f; // Zoom speed, can set in inspector

    public void OnEnable()
    {
        // Flag consumed by the next Update, which reads the item's settings before any mouse input
        // is applied.
        obj_enabled = true; // examination mode got turned on, gets rootx, rooty, upside and cheat settings for the item

    }

    void side() //function to get the intial rotation settings of the item
	{
		// Input starts from the item's stored angles, so these set the pose shown on the first
		// frame.
		rootx = target.GetComponent<ES_ExaminableObjectSettings>().rootx;
		rooty = target.GetComponent<ES_ExaminableObjectSettings>().rooty;

        if (cheat)
        {
            // Matched on object names, so renaming these items changes which branch resets the
            // grandparent instead of leaving it.
            if (target.name == "Cube")
            {
                target.transform.parent.parent.localRotation = Quaternion.identity;
                rooty = Mathf.Clamp(rooty, -360, 360);
            }
            else if (target.name== "envypicture")
            {
                target.transform.parent.parent.localRotation = Quaternion.identity;
                rooty = Mathf.Clamp(rooty, -360, 360);
            }
            else if (target.name.Contains("Card"))
            {
                target.transform.parent.parent.localRotation = Quaternion.identity;
                rooty = Mathf.Clamp(rooty, -360, 360);
            }
            else if (target.name.Contains("VHStape"))
            {
                target.transform.parent.parent.localRotation = Quaternion.identity;
                rooty = Mathf.Clamp(rooty, -360, 360);
            }
            else
            {
                rooty = Mathf.Clamp(rooty, -360, 360);
            }
        }
        else if (upside)//need to repeat this twice to propperly side objects
        {
            // Both Book branches do the same work; the scene name only selects between them.
            if (target.name.Contains("Book") && SceneManager.GetActiveScene().name == "pride")
            {
                target.transform.parent.localRotation = Quaternion.identity;
                rooty = Mathf.Clamp(rooty, -360, 360);
            }
            else
            {
                target.transform.parent.localRotation = Quaternion.identity;
                rooty = Mathf.Clamp(rooty, -360, 360);
            }
        }
        else if (anotherupside)
        {

            target.transform.parent.localRotation = Quaternion.identity;
            rooty = Mathf.Clamp(rooty, -360, 360);
        }
        else
        {

            target.transform.parent.localRotation = Quaternion.identity;
            rooty = Mathf.Clamp(rooty, -360, 360);
        }
    }

    void Update()
	{
		if (obj_enabled)
		{
			upside = target.GetComponent<ES_ExaminableObjectSettings>().upSide;
			anotherupside = target.GetComponent<ES_ExaminableObjectSettings>().anotherUpSide;
			cheat = target.GetComponent<ES_ExaminableObjectSettings>().cheat;
			// Cleared before side() so the settings are read only once per enable.
			obj_enabled = false;
			// The flags must be read first because side() branches on them.
			side();
		}
		else // Get Inputs
		{
			// Only rooty is clamped below; rootx keeps accumulating without limit.
			rooty += Input.GetAxis("Mouse Y") * speedy; // Rotate up and down based on "Y" inputs, change the primary axis to horizontal when item is sided up
            rootx += Input.GetAxis("Mouse X") * speedx; // Rotate left and right based on "X" inputs, change the primary axis to horizontal when item is sided up

            if (cheat)
            {
                if (target.name == "Cube")
                {
                    rooty = Mathf.Clamp(rooty, -360, 360);//clamps the rotation to 2 full spins, as having it fully unclamped causes bugs on the rotation after a few spins
                    // rootx is negated only for "Cube", so horizontal mouse movement turns it the
                    // opposite way from other cheat items.
                    target.transform.parent.eulerAngles = new Vector3(rooty, -rootx, 0);//applies the rotation to the item's parent (the parent holds the moving logic)
                }
                else
                {
                    rooty = Mathf.Clamp(rooty, -360, 360);
                    // Cheat items rotate their parent in world space, not the target itself.
                    target.parent.eulerAngles = new Vector3(rooty, rootx, 0);
                }
            }
            else if (!anotherupside)
            {
                rooty = Mathf.Clamp(rooty, -360, 360);//clamps the rotation to 2 full spins, as having it fully unclamped causes bugs on the rotation after a few spins
                target.eulerAngles = new Vector3(rooty, rootx, 0);//applies the rotation to the item (doesnt have a parent)
            }
            else
            {
                // This branch has no clamp, so rooty can leave the -360..360 range; z is held at
                // 90.
                target.eulerAngles = new Vector3(rooty, rootx, 90);//normal rotations on "cards" don't work for some reason, whatever
            }
		}

        if (cheat)//has custom inverted zoom settings so you dont invert when pressing mouse wheel lmao
        {
            if (target.GetComponent<ES_ExaminableObjectSettings>().canZoom)
            {
                float zooming_max = target.GetComponent<ES_ExaminableObjectSettings>().MaxZoom; // get the maxzoom allowance for this object
                float zooming_min = target.GetComponent<ES_ExaminableObjectSettings>().MinZoom;// get the minzoom allowance for this object

                // A positive scroll raises the field of view, which zooms out; at 0.5 speed a
                // scroll step of 0.1 adds 0.05 degrees.
                GetComponent<Camera>().fieldOfView += Input.GetAxis("Mouse ScrollWheel") * ZoomScrollSpeed; //zooms with mouse wheel
                // MaxZoom is the lower bound and MinZoom the upper, since a smaller field of view
                // is closer; with 20 and 60 the view stays between 20 and 60 degrees.
                GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, zooming_max, zooming_min);// limit the zoom to the allowance
            }
        }
        else if (target.GetComponent<ES_ExaminableObjectSettings>().canZoom)//set to clamp zoom, since it's kind of annoying to zoom in and out without limits
        {
            float zooming_max = target.GetComponent<ES_ExaminableObjectSettings>().MaxZoom; // get the maxzoom allowance for this object
            float zooming_min = target.GetComponent<ES_ExaminableObjectSettings>().MinZoom;// get the minzoom allowance for this object

            GetComponent<Camera>().fieldOfView += Input.GetAxis("Mouse ScrollWheel") * ZoomScrollSpeed; //zooms with mouse wheel
            GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, zooming_max, zooming_min);// limit the zoom to the allowance
        }
    }

}
