using UnityEngine;

public class lighter : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}


	// Update is called once per frame
	void Update()
	{
		// The first child is active only while the object is on layer 11.
		if (gameObject.layer == 11)
		{
			transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
