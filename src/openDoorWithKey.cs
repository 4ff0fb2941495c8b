/*
 * Until opened, casts a 2-unit ray from the mouse position; on "Door" with "DoorKey" in the hand
 * it shows "keyControls", and E plays a sound, destroys the key and marks the door opened. After
 * that, each frame turns the door toward a yaw of -100 degrees.
 */
using UnityEngine;

public class openDoorWithKey : MonoBehaviour
{
	bool opened;
	GameObject exam;
	GameObject ExamineObjectInfoGUI;
	// Use this for initialization
	void Start()
	{
		exam = GameObject.Find("keyControls");
		ExamineObjectInfoGUI = GameObject.Find("examineControls");
	}

	// Update is called once per frame
	void Update()
	{
		if (!opened)
		{
			if (Camera.main != null)
			{
				RaycastHit hit;
				// Unlike the crosshair rays elsewhere, this ray follows the mouse cursor.
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// check what our mouse is pointing at
				if (Physics.Raycast(ray, out hit, 2f))
				{
					if (hit.transform.name == "Door")
					{
						if (GameObject.FindGameObjectWithTag("Hand").transform.childCount > 0 && GameObject.FindGameObjectWithTag("Hand").transform.GetChild(0).name == "DoorKey")
						{
							// Disabled while the examine canvas shows, so the two prompts don't
							// overlap.
							if (ExamineObjectInfoGUI.GetComponent<CanvasGroup>().alpha != 0)
							{
								exam.SetActive(false);
							}
							else
							{
								if (!exam.activeSelf)
								{
									exam.SetActive(true);
								}
							}

							exam.GetComponent<ES_UIFade>().FadeIn();
							if (Input.GetKeyDown(KeyCode.E))
							{
								if (!opened)
								{
									opened = true;
									GetComponent<AudioSource>().Play();
									Destroy(GameObject.FindGameObjectWithTag("Hand").transform.GetChild(0).gameObject);
									exam.GetComponent<ES_UIFade>().FadeOut();
									exam.GetComponent<CanvasGroup>().alpha = 0;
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
				}
				else
				{
					exam.GetComponent<ES_UIFade>().FadeOut();
				}
			}
		}
		else
		{
			// Turns at most 120 degrees per second; from a yaw of 0 the 100-degree swing takes
			// about 0.83 s, then further calls leave it in place.
			Quaternion newRotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, -100, 0), Time.deltaTime * 120);
			transform.rotation = newRotation;
		}
	}
}
