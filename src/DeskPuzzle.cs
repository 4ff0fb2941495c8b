/*
 * Checks whether the book holders under this object each hold the right book in order. Once they
 * do, it plays the door's sound and swings the door open. Interact calls putBook after parenting a
 * book to a holder. While puzzle is set and openedDoor is not, Update starts the open coroutine
 * again on every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeskPuzzle : MonoBehaviour
{
    /// <summary>
    /// Set once the order is correct and never cleared here, so the check in putBook and the door
    /// sound run only until the puzzle is solved.
    /// </summary>
    public bool puzzle = false;
    bool openedDoor = false;

    public GameObject door1;

    
    public void putBook()
    {
        if (puzzle==false)
        {
          
            // Child k (counting from 1) must hold "Book_k" as its first child. With three holders,
            // Book_1, Book_2, Book_3 passes. An empty holder, or Book_2 in the first slot, stops
            // the loop and fails.
            int number = 1;
            bool sequenceCorrect = true;
            foreach (Transform o in this.transform)
            {
                if (o.transform.childCount != 0)
                {
                    if (o.transform.GetChild(0).name != "Book_"+number)
                    {
                        sequenceCorrect = false;
                        break;
                    }
                }
                else
                {
                    sequenceCorrect = false;
                    break;
                }
                number = number + 1;
            }
            if(sequenceCorrect == true)
            {
                puzzle = true;
                door1.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                door1.GetComponent<AudioSource>().Play();
            }
        }
    }
     public void Update()
     {
        // Each frame a new coroutine starts until the first one started finishes its 2-second wait
        // and sets openedDoor.
        if (puzzle==true && openedDoor==false) StartCoroutine(open());
     }

    IEnumerator open()
    {
        // Each coroutine turns the door at most deltaTime*120 degrees toward yaw -100, so the door
        // keeps turning over the frames before openedDoor is set.
        Quaternion rot = Quaternion.RotateTowards(door1.transform.rotation, Quaternion.Euler(0, -100, 0), Time.deltaTime * 120);
        door1.transform.rotation = rot;
        yield return new WaitForSeconds(2f);
        openedDoor = true;
    }
}
