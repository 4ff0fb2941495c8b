/*
 * Runs a password keypad that swings a door hinge open once the typed code matches. Each frame,
 * Update casts a ray from the screen centre up to 3 units. Pressing E on a collider tagged Keypad,
 * while found is true and no menu clone exists, shows the keypad canvas, frees the cursor and
 * disables the player's controller and input. addCode appends digits, tryToOpen checks them, and
 * onExit reverses the open state and clears the entry.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartFPController;
using UnityEngine.SceneManagement;

public class Keypad : MonoBehaviour {

	public bool keypadOpen = false;
	private bool doorOpen = false;
	private bool onTrigger = false;
	public Canvas keypadCanv; 
	public Transform doorHinge;
	public GameObject player;
	public Text code;
	public string curPassword = "1234"; 

	private GameObject ExamineObjectInfoGUI;
	bool learnedToUse;
	private RaycastHit hit;
	private Ray ray;

	private bool learnActive;

	public bool found = false;

	// Use this for initialization
	void Start () {
		ExamineObjectInfoGUI = GameObject.Find("keyPadControls");
	}

	void OnEnter() {
		onTrigger = true;
	}

	void onExit() {
		onTrigger = false;

		keypadOpen = false;
		
		code.text = string.Empty;
		keypadCanv.gameObject.SetActive(false);
		player.GetComponent<FirstPersonController>().enabled = true;
		player.GetComponent<SmartInputManager>().enabled = true;
		Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
	}

	// Update is called once per frame
	void Update () {
		if (!doorOpen){
			// Walking more than 3 units away closes an open keypad, matching the ray's reach.
			if(keypadOpen && Vector3.Distance(player.transform.position, gameObject.transform.position) > 3) {
				onExit();
			}

			ray = Camera.main.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));

			// && binds tighter than ||, so E or Escape closes the keypad only while it is open.
			// This branch comes first, so the same E press cannot reopen it this frame.
			if(Input.GetKeyDown(KeyCode.E) && keypadOpen || Input.GetKeyDown(KeyCode.Escape) && keypadOpen){
			onExit();
			ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
			} else if(Physics.Raycast(ray, out hit, 3f)){
				if(hit.collider.tag.Equals("Keypad") && !keypadOpen){
					onTrigger = true;
				} else {
					onTrigger = false;
				}
				if(Input.GetKeyDown(KeyCode.E) && hit.collider.tag.Equals("Keypad") && found && GameObject.Find("_MenuElements(Clone)") == null){
					openKeyScreen();
					onTrigger = false;
					keypadOpen = true;
				}
			}
		}

		if (doorOpen){

			// After a match, the hinge turns at 120 degrees per second toward a fixed world
			// rotation of 100 degrees about Y, and the raycast block above stops running.
			Quaternion targetRotation = Quaternion.Euler (0, 100, 0);

			Quaternion newRotation = Quaternion.RotateTowards (doorHinge.transform.rotation, targetRotation, Time.deltaTime * 120);

			doorHinge.rotation = newRotation;
		}

		
	}

	void openKeyScreen(){
		keypadCanv.gameObject.SetActive(true);
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		player.GetComponent<FirstPersonController>().enabled = false;
		player.GetComponent<SmartInputManager>().enabled = false;
	}

	public AudioClip correct;
	public AudioClip wrong;
	public GameObject door;
	void openDoor() {
		
	}

	void OnGUI(){
		if(!doorOpen){
			if(onTrigger){
				// The hint shows only until the keypad has been opened once, since opening sets
				// learnedToUse for good.
				if(!learnedToUse){
					ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeIn();
					learnActive = true;
				}
			}else if(learnActive && !learnedToUse){
				ExamineObjectInfoGUI.GetComponent<ES_UIFade>().FadeOut();
				learnActive = false;
			}

			if(keypadOpen){
				learnedToUse = true;
			}
		}
	}

	public void tryToOpen() {
			// The check is exact string equality. A wrong entry clears the text so the next try
			// starts empty.
			if(code.text == curPassword) {
				doorOpen = true;

				// If SFXVolume was never saved, GetFloat returns 0 and the sound is silent.
				GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
				GetComponent<AudioSource>().clip = correct;
				GetComponent<AudioSource>().Play();

				door.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
				door.GetComponent<AudioSource>().Play();
				onExit();
			} else {
				code.text = string.Empty;

				GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
				GetComponent<AudioSource>().clip = wrong;
				GetComponent<AudioSource>().Play();

			}
	}

	public void addCode(string num) {
		// Text is appended only while it is under six characters, so single-digit presses stop at
		// six.
		if(code.text.Length < 6){
			code.text += num;
		}
	}

	public bool isKeyOpen() {
		return keypadOpen;
	}
}
