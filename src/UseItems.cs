/*
 * Lets the player use a knife held as this object's first child. Pressing E cuts the rope the
 * player touches by playing its "KnifeCutRope" animation. The player's checkColider supplies the
 * touched rope, and Update destroys the rope once its animation stops.
 */
using UnityEngine;

public class UseItems : MonoBehaviour
{
    // Start is called before the first frame update
    GameObject player;
    bool knifeAnim;
    GameObject rope;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E))
        {
            if(this.gameObject.transform.childCount > 0)
            {
              
                    if (this.gameObject.transform.GetChild(0).name == "Knife")
                    {
                        useKnife();
                    }
   
            }
        }


        // rope is assigned in useKnife before knifeAnim becomes true, so this check reads the rope
        // that was just cut.
        if (knifeAnim == true)
        {
            if (!rope.GetComponent<Animation>().isPlaying)
            {
                Destroy(rope);
                knifeAnim = false;
            }
        }
    }

    public void useKnife()
    {
        // Needs both a collided object and ropeColide. The knife is destroyed, and the rope is
        // remembered for Update to remove. Colided is cleared so the next check finds no rope
        // until checkColider sets it again.
        if (player.GetComponent<checkColider>().Colided != null && player.GetComponent<checkColider>().ropeColide == true)
        {
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            GetComponent<AudioSource>().Play();

            Destroy(this.gameObject.transform.GetChild(0).gameObject);
            player.GetComponent<checkColider>().Colided.GetComponent<Animation>().Play("KnifeCutRope");
            rope = player.GetComponent<checkColider>().Colided.gameObject;
            player.GetComponent<checkColider>().Colided = null;
            knifeAnim = true;
        }
    }
}
