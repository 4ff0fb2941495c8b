/*
 * Models one slot machine with three reels, each holding a position 1 to 4 that a button coroutine
 * advances. pressButton1 to 3 guard against repeats with a touched flag, so a button is ignored
 * for about 1.2 s while its coroutine turns the reel and pushes the button down and up. isworking
 * reports whether all three positions equal correctorder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class slotmachine : MonoBehaviour
{

    private GameObject row1;
    private GameObject row2;
    private GameObject row3;
    private GameObject button1;
    private GameObject button2;
    private GameObject button3;
    public int rowone = 1;
    public int rowtwo = 1;
    public int rowthree = 1;
    /// <summary>
    /// Needs at least three entries; isworking compares indices 0 to 2 with rowone, rowtwo and
    /// rowthree.
    /// </summary>
    public int[] correctorder;
    bool touched1 = false;
    bool touched2 = false;
    bool touched3 = false;

    // Start is called before the first frame update
    void Start()
    {
        // Each named child must exist, since .gameObject on a null Find result throws.
        row1 = transform.Find("Slot_Machine_Roll_01").gameObject;
        row2 = transform.Find("Slot_Machine_Roll_02").gameObject;
        row3 = transform.Find("Slot_Machine_Roll_03").gameObject;
        button1 = transform.Find("Slot_Machine_Button_01").gameObject;
        button2 = transform.Find("Slot_Machine_Button_02").gameObject;
        button3 = transform.Find("Slot_Machine_Button_03").gameObject;
    }

    public bool isworking()
    {
        if (correctorder[0] == rowone && correctorder[1] == rowtwo && correctorder[2] == rowthree)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    public void pressButton1()
    {
        // touched1 stays set until pressbutton1 finishes, so presses in that time start no second
        // coroutine.
        if (!touched1)
        {
            touched1 = true;
            StartCoroutine(pressbutton1());
        }
    }
    public void pressButton2()
    {
        if (!touched2)
        {
            touched2 = true;
            StartCoroutine(pressbutton2());
        }

    }
    public void pressButton3()
    {
        if (!touched3)
        {
            touched3 = true;
            StartCoroutine(pressbutton3());
        }
    }


    IEnumerator pressbutton1()
    {
        rowone++;
        // Positions run 1 to 4: each of the three steps up turns the reel 25 degrees, and the step
        // from 4 wraps to 1 with -75 degrees, undoing those 75. Example: 3 becomes 4 (+25); 4
        // becomes 5, reset to 1 (-75).
        if (rowone == 5)
        {
            rowone = 1;
            row1.transform.Rotate(Vector3.forward, -75);
        }
        else
        {
            row1.transform.Rotate(Vector3.forward, 25);
        }
        // The button sinks 0.005 units for 1 s, rises back, and the flag clears 0.2 s later.
        button1.transform.position = new Vector3(button1.transform.position.x, button1.transform.position.y - 0.005f, button1.transform.position.z);
        yield return new WaitForSeconds(1f);
        button1.transform.position = new Vector3(button1.transform.position.x, button1.transform.position.y + 0.005f, button1.transform.position.z);
        yield return new WaitForSeconds(0.2f);
        touched1 = false;
    }

    IEnumerator pressbutton2()
    {
        // Same wrap and rotation as pressbutton1, for the second reel.
        rowtwo++;
        if (rowtwo == 5)
        {
            rowtwo = 1;
            row2.transform.Rotate(Vector3.forward, -75);
        }
        else
        {
            row2.transform.Rotate(Vector3.forward, 25);
        }
        button2.transform.position = new Vector3(button2.transform.position.x, button2.transform.position.y - 0.005f, button2.transform.position.z);
        yield return new WaitForSeconds(1f);
        button2.transform.position = new Vector3(button2.transform.position.x, button2.transform.position.y + 0.005f, button2.transform.position.z);
        yield return new WaitForSeconds(0.2f);
        touched2 = false;
    }
    IEnumerator pressbutton3()
    {
        // Same wrap and rotation as pressbutton1, for the third reel.
        rowthree++;
        if (rowthree == 5)
        {
            rowthree = 1;
            row3.transform.Rotate(Vector3.forward, -75);
        }
        else
        {
            row3.transform.Rotate(Vector3.forward, 25);
        }
        button3.transform.position = new Vector3(button3.transform.position.x, button3.transform.position.y - 0.005f, button3.transform.position.z);
        yield return new WaitForSeconds(1f);
        button3.transform.position = new Vector3(button3.transform.position.x, button3.transform.position.y + 0.005f, button3.transform.position.z);
        yield return new WaitForSeconds(0.2f);
        touched3 = false;
    }


}
