using UnityEngine;

/// <summary>
/// Per-item examine settings read by ES_ExamineRotation: zoom limits, which orientation branch to
/// use and the starting rootx/rooty angles.
/// </summary>
public class ES_ExaminableObjectSettings : MonoBehaviour
{
	[Header("Zoom Settings")]
	public float MaxZoom;
	public float MinZoom;
	public bool canZoom;
	public bool upSide;// and also sets the initial angle
    public bool anotherUpSide;//side only works with this
    [Header("CHEAT Settings")]
    public bool cheat;//moves as normal but with inverted x and y axis, for cheating
    //the next ones are to store the initial rotation of the item
    public float rootx;
    public float rooty;
    public void OnEnable()
    {
        //this makes the item not to show a tiny burst of renderer bugs that appear for a second when the examine mode is enabled
        disableItem();
        // Invoked by method name, so renaming enableItem leaves the renderers hidden; they come
        // back 0.1 seconds after the object is enabled.
        Invoke("enableItem", 0.1f);
    }

	public void enableItem()
	{
            //this if is for the object itself
            if (gameObject.GetComponent<MeshRenderer>() != null)
            {
                gameObject.GetComponent<MeshRenderer>().enabled = true;
            }
            if (gameObject.GetComponent<SpriteRenderer>() != null)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }

            //this if is for it's children
            if (gameObject.transform.childCount > 0)
            {
                // GetComponentsInChildren also returns this object's own transform, so the root
                // renderers are set a second time; children that are inactive are skipped.
                Transform[] spi = gameObject.GetComponentsInChildren<Transform>();

                foreach (Transform cur in spi)
                {
                    if (cur.GetComponent<MeshRenderer>() != null)
                    {
                        cur.GetComponent<MeshRenderer>().enabled = true;
                    }
                    if (cur.GetComponent<SpriteRenderer>() != null)
                    {
                        cur.GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
            }
        }

	/// <summary>
	/// Hides only MeshRenderer and SpriteRenderer; other renderer types stay visible during the
	/// delay.
	/// </summary>
	public void disableItem()
	{
        //this if is for the object itself
        if (gameObject.GetComponent<MeshRenderer>() != null)
            {
                gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        if (gameObject.GetComponent<SpriteRenderer>() != null)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }

        //this if is for it's children
        if (gameObject.transform.childCount > 0)
		{
			Transform[] spi = gameObject.GetComponentsInChildren<Transform>();
			
			foreach (Transform cur in spi)	
			{
                if (cur.GetComponent<MeshRenderer>() != null)
                {
                    cur.GetComponent<MeshRenderer>().enabled = false;
                }
                if (cur.GetComponent<SpriteRenderer>() != null)
                {
                    cur.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
		}
		
	}

}
