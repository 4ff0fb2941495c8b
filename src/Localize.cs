using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the chosen language across scenes; only the first object tagged "Local" survives.
/// </summary>
public class Localize : MonoBehaviour
{
	public enum Language
	{
		English,
		Hebrew
	}

	// To get the Static object
	private static Localize instance = null;
	public static Localize Instance
	{
		// if didnt find the object in the scene
		get
		{
			if (instance == null)
			{
				// Cached on first access; stays null if no Localize is in the scene.
				instance = FindObjectOfType<Localize>();
			}
			return instance;
		}
	}

	public Language Lang;
	public bool update;
	string lastEnum;
	// used to close the menu when choosing first time
	public GameObject menu;
	public GameObject selectLang;

	// Use this for initialization
	void Start()
	{
		DontDestroyOnLoad(transform.gameObject);
		// Used to change the localization
		if (GameObject.FindGameObjectWithTag("Local") == null)
		{
			gameObject.tag = "Local";
		}
		else
		{
			// A second copy from a reloaded scene destroys itself, but the rest of Start still
			// runs this frame.
			Destroy(gameObject);
		}

		// used to set the language (default = English)
		if (!PlayerPrefs.HasKey("language"))
		{
			PlayerPrefs.SetInt("language", 0);
			setLang();
			menu.SetActive(false);
			selectLang.SetActive(true);
		}
		setLang();
	}
	// Update is called once per frame
	void Update()
	{
		// Each frame update is set starts another coroutine, so several may run; all clear the
		// flag after 0.2 s.
		if (update)
		{
			StartCoroutine(turnOff());
		}

	}

	public void selectLanguage(int num)
	{
		// Stored as a float under "Language", which setLang reads; setLang only applies it while
		// update is false.
		PlayerPrefs.SetFloat("Language", num);
		setLang();
		menu.SetActive(true);
		selectLang.SetActive(false);
	}

	void setLang()
	{
		if (!update)
		{
			// Any value other than 0 or 1 leaves Lang unchanged.
			if (PlayerPrefs.GetFloat("Language") == 0)
			{
				Lang = Language.English;
			}
			else if (PlayerPrefs.GetFloat("Language") == 1)
			{
				Lang = Language.Hebrew;
			}
			update = true;
		}
	}

	IEnumerator turnOff()
	{
		yield return new WaitForSeconds(0.2f);
		update = false;
	}

}
