/*
 * Runs a bolt-removal puzzle: while unsolved and the hand holds a visible "Screwdriver", aiming at
 * a "bolt" shows "boltControls" and E plays the bolt parent's animation and sound. The
 * screwdriver's mesh is hidden during removecanvas, which blocks another bolt until it reappears
 * after 1.3 s. The puzzle is solved when all four bolt rigidbodies are non-kinematic, which
 * releases this object's first child to physics.
 */
using UnityEngine;
using System.Collections;

public class lustcanvas : MonoBehaviour
{
	GameObject hand;
	public GameObject bolt1;
	public GameObject bolt2;
	public GameObject bolt3;
	public GameObject bolt4;
	GameObject ExamineObjectInfoGUI;

	GameObject exam;
	public bool solved;

	void Start()
	{
		hand = GameObject.FindGameObjectWithTag("Hand");
		ExamineObjectInfoGUI = GameObject.Find("examineControls");
		exam = GameObject.Find("boltControls");
	}


	void Update()
	{
		if (!solved)
		{
			// Requiring the mesh to be enabled keeps E from working while removecanvas has the
			// screwdriver hidden.
			if (hand.transform.childCount > 0 && hand.transform.GetChild(0).name == "Screwdriver" && hand.transform.GetChild(0).GetComponent<MeshRenderer>().enabled == true)
			{
				RaycastHit theRayHit;
				Ray myRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
				if (Physics.Raycast(myRay, out theRayHit, 1.5f))
				{
					if (theRayHit.transform.name == "bolt")
					{
						exam.GetComponent<ES_UIFade>().FadeIn();
						if (Input.GetKeyDown(KeyCode.E))
						{
							hand.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
							theRayHit.transform.parent.GetComponent<Animation>().Play();
							theRayHit.transform.parent.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
							theRayHit.transform.parent.GetComponent<AudioSource>().Play();
							StartCoroutine(removecanvas());
						}
					}
					else
					{
						exam.GetComponent<ES_UIFade>().FadeOut();
					}
				}
			}
			else
			{
				exam.GetComponent<ES_UIFade>().FadeOut();
			}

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
		else if (solved)
		{
			// After solving, the first child's mesh and its own first child are hidden every
			// frame.
			gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			exam.GetComponent<ES_UIFade>().FadeOut();
			exam.GetComponent<CanvasGroup>().alpha = 0;
		}
	}

	IEnumerator removecanvas()
	{
		yield return new WaitForSeconds(1.3f);
		hand.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;

		// This class only reads the bolts' isKinematic; all four must be false for the puzzle to
		// count as solved.
		if (!bolt1.GetComponent<Rigidbody>().isKinematic && !bolt2.GetComponent<Rigidbody>().isKinematic && !bolt3.GetComponent<Rigidbody>().isKinematic && !bolt4.GetComponent<Rigidbody>().isKinematic)
		{
			solved = true;
			gameObject.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
		}
		// A further 0.3 s passes before the solved canvas is hidden.
		yield return new WaitForSeconds(0.3f);
		if (solved)
		{
			gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			exam.GetComponent<ES_UIFade>().FadeOut();
			exam.GetComponent<CanvasGroup>().alpha = 0;

		}
	}
}
