/*
 * Tracks contact between this trigger and objects tagged "Rope", and fades the "ropeControls"
 * prompt in only while the hand's first child is named "Knife". Everything runs only when the
 * scene active at Start had build index 1; in other scenes the prompt and hand lookups are skipped
 * and the triggers do nothing.
 */
using UnityEngine;

public class checkColider : MonoBehaviour
{
	public bool ropeColide;
	public GameObject Colided;
	public bool colide;
	GameObject ExamineObjectInfoGUI;
	float buildindex;
	GameObject hand;

	void Start()
	{
		// Stored as a float and compared with 1, so only scene index 1 enables the trigger
		// handlers below.
		buildindex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		if (buildindex == 1)
		{
			ExamineObjectInfoGUI = GameObject.Find("ropeControls");
		}
		hand = GameObject.FindGameObjectWithTag("Hand");
	}

	void OnDisable()
	{
		// Hides the prompt once the menu is active; only a component started in index 1 looked it
		// up.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0 && buildindex == 1)
		{
			ExamineObjectInfoGUI.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (buildindex == 1)
		{
			if (other.gameObject.tag == "Rope")
			{
				colide = true;
				Colided = other.gameObject;
				ropeColide = true;
				if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name.Equals("Knife"))
				{
					ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
				}
				else
				{
					ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
				}
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (buildindex == 1)
		{
			// This only fades out on an empty hand; fading back in happens only on a new enter.
			if (hand.transform.childCount == 0)
			{
				ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
			}
			
		}
	}


	void OnTriggerExit(Collider other)
	{
		if (buildindex == 1)
		{
			// Cleared on leaving any collider, rope or not.
			colide = false;
			if (other.gameObject.tag == "Rope")
			{
				// Colided is cleared only if it is this same rope, so a different rope entered
				// later stays recorded.
				if (Colided == other.gameObject)
				{
					Colided = null;
				}
				ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
				ropeColide = false;
			}
		}
	}

}
