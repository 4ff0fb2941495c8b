/*
 * Runs a button-count puzzle once starttowork is set: aiming within 1.5 units at "H", "L", "R" or
 * "trybutton" fades in "lightControls", and pressing E on H, L or R animates it and counts the
 * press. Pressing E on "trybutton" compares the counts with 3, 4 and 1; a match lets lightdoor
 * fall under physics and marks the puzzle solved, anything else resets the counts.
 */
using UnityEngine;

public class lightpuzzle : MonoBehaviour
{

	public bool starttowork;
	public bool solved;
	/// <summary>
	/// Press counts for the H, R and L buttons, checked and reset by trybutton.
	/// </summary>
	int H;
	int R;
	int L;
	public GameObject lightdoor;
	RaycastHit hit;
	GameObject ExamineObjectInfoGUI;
	GameObject Exam;

	void Start()
	{
		ExamineObjectInfoGUI = GameObject.Find("lightControls");
		Exam = GameObject.Find("examineControls");
	}


	void Update()
	{
		if (!solved && starttowork)
		{
			Ray myRay = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));

			if (Physics.Raycast(myRay, out hit, 1.5f))
			{
				// Hides this prompt while the examine canvas is visible; this sync only happens on
				// frames where the ray hits something.
				if (Exam.GetComponent<CanvasGroup>().alpha != 0)
				{
					ExamineObjectInfoGUI.SetActive(false);
				}
				else
				{
					if (!ExamineObjectInfoGUI.activeSelf)
					{
						ExamineObjectInfoGUI.SetActive(true);
					}
				}
				if (hit.collider.name.Equals("H") || hit.collider.name.Equals("L") || hit.collider.name.Equals("R") || hit.collider.name.Equals("trybutton"))
				{
					ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
				}
				else
				{
					ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
				}
			}

			if (Input.GetKeyDown(KeyCode.E))
			{
				if (Physics.Raycast(myRay, out hit, 1.5f))
				{
					if (hit.collider.name.Equals("H"))
					{
						// A press while the button's own animation plays is ignored, so each
						// counted press matches one animation.
						if (!hit.collider.gameObject.GetComponent<Animation>().isPlaying)
						{
							hit.collider.gameObject.GetComponent<Animation>().Play();
							hit.collider.gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
							hit.collider.gameObject.GetComponent<AudioSource>().Play();
							H++;
						}
					}
					else if (hit.collider.name.Equals("L"))
					{
						if (!hit.collider.gameObject.GetComponent<Animation>().isPlaying)
						{
							hit.collider.gameObject.GetComponent<Animation>().Play();
							hit.collider.gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
							hit.collider.gameObject.GetComponent<AudioSource>().Play();
							L++;
						}
					}
					else if (hit.collider.name.Equals("R"))
					{
						if (!hit.collider.gameObject.GetComponent<Animation>().isPlaying)
						{
							hit.collider.gameObject.GetComponent<Animation>().Play();
							hit.collider.gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
							hit.collider.gameObject.GetComponent<AudioSource>().Play();
							R++;
						}
					}
					else if (hit.collider.name.Equals("trybutton"))
					{
						if (!hit.collider.gameObject.GetComponent<Animation>().isPlaying)
						{
							hit.collider.gameObject.GetComponent<Animation>().Play();
							hit.collider.gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
							hit.collider.gameObject.GetComponent<AudioSource>().Play();
							//checking the buttons presses
							if (H == 3 && L == 4 && R == 1)
							{
								// Turning off isKinematic hands lightdoor to the physics engine so
								// it can fall or swing.
								lightdoor.GetComponent<Rigidbody>().isKinematic = false;

								ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
								ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha = 0;
								ExamineObjectInfoGUI.SetActive(false);
								solved = true;
							}
							else
							{
								// Any mismatch clears all three counts; for example H=3, L=4, R=2
								// fails and the whole sequence must be pressed again from zero.
								H = 0;
								L = 0;
								R = 0;
							}
						}
					}

				}
			}

		}
	}
}
