/*
 * Until opened, shows "chestControls" when the crosshair within 1.5 units hits
 * "StrongBoxAnimated2" while the hand holds "Brass_Key". E plays the chest animation, destroys the
 * key, sets startwork on the lustlever on leverpuzzle and plays a sound, after which Update does
 * nothing.
 */
using UnityEngine;

public class openchest : MonoBehaviour
{
	GameObject hand;
	public GameObject leverpuzzle;
	GameObject ExamineObjectInfoGUI;

	GameObject exam;
	bool opened;
	void Start()
	{
		hand = GameObject.FindGameObjectWithTag("Hand");
		ExamineObjectInfoGUI = GameObject.Find("examineControls");
		exam = GameObject.Find("chestControls");
	}


	void Update()
	{
		if (!opened && Camera.main != null)
		{
			RaycastHit theRayHit;
			Ray myRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
			if (Physics.Raycast(myRay, out theRayHit, 1.5f))
			{
				if (theRayHit.transform.name == "StrongBoxAnimated2")
				{
					if(hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "Brass_Key")
					{
						exam.GetComponent<ES_UIFade>().FadeIn();
						if (Input.GetKeyDown(KeyCode.E))
						{
							theRayHit.transform.gameObject.GetComponent<Animation>().Play();
							Destroy(hand.transform.GetChild(0).gameObject);
							// Setting startwork is what lets the lever puzzle start reacting.
							leverpuzzle.GetComponent<lustlever>().startwork = true;
							opened = true;
							exam.GetComponent<ES_UIFade>().FadeOut();
							exam.GetComponent<CanvasGroup>().alpha = 0;
							gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
							gameObject.GetComponent<AudioSource>().Play();
						}
					}
					else
					{
						exam.GetComponent<ES_UIFade>().FadeOut();
					}
				}
				else
				{
					exam.GetComponent<ES_UIFade>().FadeOut();
				}
				
			}
			else
			{
				exam.GetComponent<ES_UIFade>().FadeOut();
			}

			// Keeps this prompt off while the examine canvas has any alpha, and switches it back
			// on afterwards.
			if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
			{
				exam.SetActive(false);
				exam.GetComponent<ES_UIFade>().FadeOut();
				exam.GetComponent<CanvasGroup>().alpha = 0;
			}
			else
			{
				if (!exam.activeSelf)
				{
					exam.SetActive(true);
				}
			}
		}

	}
}
