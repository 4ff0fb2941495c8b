/*
 * Runs a placement puzzle: while unsolved, holding "goldbar", "Money_Box" or "Diamond_Box" and
 * aiming at the matching spot shows the "LastControls" prompt, and a left click moves the held
 * item onto that spot. Each placement calls putitem, which plays a sound and, once all three spots
 * hold a child, lights the lamp, plays the completion clip and unlocks the keypad. Every frame the
 * prompt is also hidden while the "examineControls" canvas is visible, so the two prompts never
 * overlap.
 */
using UnityEngine;

public class lastpuzzle : MonoBehaviour
{
	public GameObject moneyspot;
	public GameObject diamondspot;
	public GameObject goldspot;

	GameObject ExamineObjectInfoGUI;
	GameObject hand;

	public GameObject lampon;
	public GameObject lampoff;
	public AudioClip clip;

	public GameObject keypad;

	private GameObject exam;
	bool solved;

	void Start()
	{
		ExamineObjectInfoGUI = GameObject.Find("examineControls");
		exam = GameObject.Find("LastControls");
		hand = GameObject.FindGameObjectWithTag("Hand");
	}


	void Update()
	{
		if (!solved)
		{
			if (hand.transform.childCount > 0)
			{
				if (hand.transform.GetChild(0).name == "goldbar")
				{
					RaycastHit theRayHit;
					// Ray through the viewport centre (0.5, 0.5), i.e. the crosshair, reaching at
					// most 1.5 units.
					Ray myRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
					if (Physics.Raycast(myRay, out theRayHit, 1.5f))
					{
						if (theRayHit.transform.name == "goldspot")
						{
							exam.GetComponent<ES_UIFade>().FadeIn();
							if (Input.GetKeyDown(KeyCode.Mouse0))
							{
								// An occupied spot refuses a second item; returning here also
								// skips the prompt syncing at the end of Update for this frame.
								if (theRayHit.transform.childCount > 0)
								{
									return;
								}
								GameObject gold = hand.transform.GetChild(0).gameObject;
								// Layer 0 is Unity's Default layer, so the placed item leaves
								// whatever layer it had while held.
								gold.layer = 0;
								// SetParent keeps world pose by default, so the rotation set while
								// unparented survives reparenting, and the final zero
								// localPosition puts the item on the spot's origin.
								gold.transform.position = new Vector3(theRayHit.transform.position.x, theRayHit.transform.position.y + 0.035f, 4.15f);
								gold.transform.SetParent(null);
								gold.transform.localRotation = Quaternion.Euler(0, 0, 0);
								gold.transform.SetParent(theRayHit.transform);
								gold.transform.localPosition = Vector3.zero;
								putitem();
							}
						}
						else
						{
							exam.GetComponent<ES_UIFade>().FadeOut();
						}
					}
				}
				else if (hand.transform.GetChild(0).name == "Money_Box")
				{
					RaycastHit theRayHit;
					Ray myRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
					if (Physics.Raycast(myRay, out theRayHit, 1.5f))
					{
						if (theRayHit.transform.name == "moneyspot")
						{
							exam.GetComponent<ES_UIFade>().FadeIn();
							if (Input.GetKeyDown(KeyCode.Mouse0))
							{
								if (theRayHit.transform.childCount > 0)
								{
									return;
								}
								GameObject money = hand.transform.GetChild(0).gameObject;
								money.layer = 0;
								// Layers aren't inherited, so each child is reset too.
								foreach (Transform child in money.transform)
								{
									child.gameObject.layer = 0;
								}
								money.transform.position = new Vector3(theRayHit.transform.position.x, theRayHit.transform.position.y + 0.035f, 4.15f);
								money.transform.SetParent(null);
								// Rotated -90 degrees about X, unlike the gold bar's identity
								// rotation.
								money.transform.localRotation = Quaternion.Euler(-90, 0, 0);
								money.transform.SetParent(theRayHit.transform);
								money.transform.localPosition = Vector3.zero;
								putitem();
							}
						}
						else
						{
							exam.GetComponent<ES_UIFade>().FadeOut();
						}
					}
				}
				else if (hand.transform.GetChild(0).name == "Diamond_Box")
				{
					RaycastHit theRayHit;
					Ray myRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
					if (Physics.Raycast(myRay, out theRayHit, 1.5f))
					{
						if (theRayHit.transform.name == "diamondspot")
						{
							exam.GetComponent<ES_UIFade>().FadeIn();
							if (Input.GetKeyDown(KeyCode.Mouse0))
							{
								if (theRayHit.transform.childCount > 0)
								{
									return;
								}
								GameObject diamond = hand.transform.GetChild(0).gameObject;
								diamond.layer = 0;
								foreach (Transform child in diamond.transform)
								{
									child.gameObject.layer = 0;
								}
								diamond.transform.position = new Vector3(theRayHit.transform.position.x, theRayHit.transform.position.y + 0.035f, 4.15f);
								diamond.transform.SetParent(null);
								diamond.transform.localRotation = Quaternion.Euler(-90, 0, 0);
								diamond.transform.SetParent(theRayHit.transform);
								diamond.transform.localPosition = Vector3.zero;
								putitem();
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
			}
			else
			{
				exam.GetComponent<ES_UIFade>().FadeOut();
			}

			// Whenever the examine canvas has any alpha, this prompt is disabled and zeroed; it is
			// re-enabled once that alpha is back to 0.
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

	public void putitem()
	{
		if (!solved)
		{
			exam.GetComponent<ES_UIFade>().FadeOut();
			exam.GetComponent<CanvasGroup>().alpha = 0;
			// PlayerPrefs.GetFloat returns 0 when the key is missing, which would leave the sound
			// silent.
			gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
			gameObject.GetComponent<AudioSource>().Play();

			// Solved only when each of the three spots has at least one child.
			if (goldspot.transform.childCount > 0 && moneyspot.transform.childCount > 0 && diamondspot.transform.childCount > 0)
			{
				solved = true;
				lampoff.SetActive(false);
				lampon.SetActive(true);
				// The first Play uses the AudioSource's existing clip; the completion sound
				// switches it to clip.
				gameObject.GetComponent<AudioSource>().clip = clip;
				gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
				gameObject.GetComponent<AudioSource>().Play();
				// Switches on the lastkeypad on keypad and sets its display to six asterisks.
				keypad.GetComponent<lastkeypad>().working = true;
				keypad.GetComponent<lastkeypad>().DisplayText.text = "******";
			}
		}
	}
}
