using UnityEngine;
using UnityEngine.SceneManagement;
using SmartFPController;


/// <summary>
/// Toggles the pause menu, freeing the cursor and turning the player's controls off while it is
/// open.
/// </summary>
public class PauseMenu : MonoBehaviour
{

    //Global field declarations
    public GameObject pauseMenu;
    public GameObject rayCast; //unused
    private GameObject player;
    public GameObject KeypadUI;
    public GameObject PaperUI;
    private GameObject raycast; //reference to the ray casting object
    private GameObject crosshair;
    public bool pauseMenuEnabled; //boolean that controls wether the pause menu is enabled or not
    void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player");//connects to the respective name of the player in the scene 
        raycast = GameObject.FindGameObjectWithTag("Raycast");//connects to the respective name of the ray cast 
        crosshair = GameObject.FindGameObjectWithTag("Crosshair");//connects to the respective name of the cross hair script
        // The cursor lock script is turned off from the start, so this class alone decides lock
        // state and visibility.
        gameObject.GetComponent<CuroserLock>().enabled = false;//disables the cursor lock script

        Cursor.visible= false;
        Cursor.lockState = CursorLockMode.Locked;//locks the cursor towards the center of the screen 
    }


    void Update()
    {
     
     

    }


    public void returnToMenu()
    {
        SceneManager.LoadScene(0);//brings the player to the entrance menu 
    }

    /// <summary>
    /// Every UI state here is flipped rather than set, so crosshair, menu and flag stay in step
    /// only if they start consistent, with the crosshair on and the menu off.
    /// </summary>
    public void SwitchPanel()
    {

        crosshair.SetActive(!crosshair.activeSelf);//flips between enabled and disabled for the cross hair 
        pauseMenuEnabled = !pauseMenuEnabled;//flips between enabled and disabled for when the pause menu opens up
        pauseMenu.SetActive(pauseMenuEnabled);//flips the state of the pause menu between enabled and disabled
        
        //Flips the movement state of the player and allows for mouse cursor 
        if (pauseMenuEnabled)
        {

            Cursor.lockState = CursorLockMode.None;// if pause menu is anabled turns off cursor lock 
            Cursor.visible = true;
            // With no object tagged "Player" only the cursor changes, and the movement scripts
            // keep running under the menu.
            if (player != null)
            {
                // The CharacterController, the FirstPersonController and the Headbobber in a child
                // must all be present, or GetComponent returns null and this throws.
                player.GetComponent<CharacterController>().enabled = false;//flips the state of the controls to disabled is the pause menu is enabled 
                player.GetComponent<FirstPersonController>().enabled = false;
                player.GetComponentInChildren<Headbobber>().enabled = false;

            }

        }
        else 
        {

            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked; //if pause menu is turned off locks the cursor again into the center of the screen
            
            if (player != null)
            {
                player.GetComponent<CharacterController>().enabled = true;
                player.GetComponent<FirstPersonController>().enabled = true;
                player.GetComponentInChildren<Headbobber>().enabled = true;
            }
        }
        
    }

}
