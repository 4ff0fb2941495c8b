/*
 * Animates one lever up or down and flips the matching lever_N flag on the lustlever found on the
 * object named "leverpuzzle", then asks that puzzle to check its solution.
 */
using UnityEngine;

public class lever : MonoBehaviour
{
	public bool switchdown;
	public int ID;

	GameObject leverpuzzle;
	
	public void Start()
	{
		leverpuzzle = GameObject.Find("leverpuzzle");
	}
	public void Touched()
	{
		// Touches during the animation are ignored, so switchdown and the puzzle flag can't change
		// mid-swing.
		if (!gameObject.GetComponent<Animation>().isPlaying)
		{
			if (!switchdown)
			{
				// The clip is picked from the current position: "leveltodown" when up, "leveltoup"
				// when down.
				gameObject.GetComponent<Animation>().clip = gameObject.GetComponent<Animation>().GetClip("leveltodown");
			}
			else
			{
				gameObject.GetComponent<Animation>().clip = gameObject.GetComponent<Animation>().GetClip("leveltoup");
			}
			// IDs 1 to 10 map to lever_1 to lever_10; any other ID still animates and flips
			// switchdown but changes no puzzle flag.
			if (ID == 1)
			{
				leverpuzzle.GetComponent<lustlever>().lever_1 = !leverpuzzle.GetComponent<lustlever>().lever_1;
			}
			else if (ID == 2)
			{
				leverpuzzle.GetComponent<lustlever>().lever_2 = !leverpuzzle.GetComponent<lustlever>().lever_2;
			}
			else if (ID == 3)
			{
				leverpuzzle.GetComponent<lustlever>().lever_3 = !leverpuzzle.GetComponent<lustlever>().lever_3;
			}
			else if (ID == 4)
			{
				leverpuzzle.GetComponent<lustlever>().lever_4 = !leverpuzzle.GetComponent<lustlever>().lever_4;
			}
			else if (ID == 5)
			{
				leverpuzzle.GetComponent<lustlever>().lever_5 = !leverpuzzle.GetComponent<lustlever>().lever_5;
			}
			else if (ID == 6)
			{
				leverpuzzle.GetComponent<lustlever>().lever_6 = !leverpuzzle.GetComponent<lustlever>().lever_6;
			}
			else if (ID == 7)
			{
				leverpuzzle.GetComponent<lustlever>().lever_7 = !leverpuzzle.GetComponent<lustlever>().lever_7;
			}
			else if (ID == 8)
			{
				leverpuzzle.GetComponent<lustlever>().lever_8 = !leverpuzzle.GetComponent<lustlever>().lever_8;
			}
			else if (ID == 9)
			{
				leverpuzzle.GetComponent<lustlever>().lever_9 = !leverpuzzle.GetComponent<lustlever>().lever_9;
			}
			else if (ID == 10)
			{
				leverpuzzle.GetComponent<lustlever>().lever_10 = !leverpuzzle.GetComponent<lustlever>().lever_10;
			}

			gameObject.GetComponent<Animation>().Play();
			gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
			// Pitch is random between 1.1 and 1.4 so repeated pulls don't sound identical.
			gameObject.GetComponent<AudioSource>().pitch = Random.Range(1.1f, 1.4f);
			gameObject.GetComponent<AudioSource>().Play();
			switchdown = !switchdown;
			// Called after the flag flip, so the check sees this lever's new state.
			leverpuzzle.GetComponent<lustlever>().checkLevers();
		}		
	}
}
