/*
 * Holds the ten lever flags for the lever puzzle and, once startwork is set, shows "leverControls"
 * when the crosshair within 1.5 units hits an object named "Lever", sending E presses to that
 * lever's Touched. Touched flips one flag and calls checkLevers, which opens the gate and
 * activates end when the flags match the solution.
 */
using UnityEngine;

public class lustlever : MonoBehaviour
{
	public bool startwork;
	public GameObject gate;
	public GameObject end;
	GameObject ExamineObjectInfoGUI;

	GameObject exam;
	public bool lever_1;
	public bool lever_2;
	public bool lever_3;
	public bool lever_4;
	public bool lever_5;
	public bool lever_6;
	public bool lever_7;
	public bool lever_8;
	public bool lever_9;
	public bool lever_10;
	bool solved;

	void Start()
	{
		ExamineObjectInfoGUI = GameObject.Find("examineControls");
		exam = GameObject.Find("leverControls");
	}


	void Update()
	{
		if (startwork && !solved)
		{
			RaycastHit theRayHit;
			Ray myRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
			if (Physics.Raycast(myRay, out theRayHit, 1.5f))
			{
				

				if (theRayHit.transform.name == "Lever")
				{
					exam.GetComponent<ES_UIFade>().FadeIn();

					if (Input.GetKeyDown(KeyCode.E))
					{
						// Touched flips the lever's flag and then calls checkLevers itself.
						theRayHit.transform.gameObject.GetComponent<lever>().Touched();
					}
				}
				else
				{
					exam.GetComponent<ES_UIFade>().FadeOut();
				}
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

	}


	public void checkLevers()
	{
		// Flags start false, so levers 1, 2, 4, 7 and 10 must be flipped an odd number of times
		// and the rest an even number; !solved keeps the gate from reopening.
		if (lever_1 && lever_2 && !lever_3 && lever_4 && !lever_5 && !lever_6 && lever_7 && !lever_8 && !lever_9 && lever_10 && !solved)
		{
			gate.GetComponent<Animation>().Play();
			gate.GetComponent<Animation>().Play();
			gate.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
			gate.GetComponent<AudioSource>().Play();
			solved = true;
			exam.GetComponent<ES_UIFade>().FadeOut();
			exam.GetComponent<CanvasGroup>().alpha = 0;
			end.SetActive(true);

		}
	}

}
