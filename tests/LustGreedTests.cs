/*
 * Drives the puzzle scripts of two levels through the test rig. Each test builds its objects in
 * code and sets the fields the inspector would, then aims, clicks or presses E and runs the clock.
 * The asserts read the scripts' public flags and the Animation, AudioSource, renderer and layer
 * state those scripts change. Wrong items or wrong orders are tried before the right ones, so a
 * test checks that a puzzle ignores bad input before it checks that the puzzle solves. Timed waits
 * are picked to outlast the clips or delays they wait on.
 */
using System.Linq;
using SmartFPController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LustGreedTests : GameTest
{
    /// <summary>
    /// Aims at the target and steps one frame before pressing E, so the aim is in place when the
    /// press comes. A positive wait then runs that many seconds; callers pass a wait longer than
    /// the clip the press starts.
    /// </summary>
    static void PressE(Rig rig, GameObject target, float wait = 0)
    {
        rig.Aim(target.transform.position);
        Engine.Step();
        Rig.Click(KeyCode.E);
        if (wait > 0) Engine.Run(wait);
    }

    /// <summary>
    /// The chest ignores E while the held item is named Key. Only Brass_Key opens it, is used up
    /// (key == null is Unity's test for a destroyed object) and starts the lever puzzle.
    /// </summary>
    [Fact]
    public void TheBrassKeyOpensTheChestAndTheLeverPatternOpensTheGate()
    {
        var rig = new Rig("chestControls", "leverControls");
        var chest = Rig.Box("StrongBoxAnimated2", new Vector3(0, 0, 3));
        var chestAnim = Rig.Anim(chest);
        var chestSound = Rig.Sound(chest);
        var open = chest.AddComponent<openchest>();
        var puzzle = Rig.Make("leverpuzzle").AddComponent<lustlever>();
        open.leverpuzzle = puzzle.gameObject;
        puzzle.gate = Rig.Make("Gate");
        Rig.Anim(puzzle.gate);
        Rig.Sound(puzzle.gate);
        puzzle.end = Rig.Make("End");
        puzzle.end.SetActive(false);
        var levers = Enumerable.Range(1, 10).Select(id =>
        {
            var l = Rig.Box("Lever", new Vector3(id * 2, 0, 3));
            // Both lever clips last 0.1 s, so the 0.15 s wait in Flip lets each move end before
            // the next press.
            Rig.Anim(l, "leveltodown", 0.1f).AddClip(new AnimationClip { length = 0.1f }, "leveltoup");
            Rig.Sound(l);
            var lever = l.AddComponent<lever>();
            lever.ID = id;
            return lever;
        }).ToArray();
        var wrongKey = rig.Hold(Rig.Make("Key"));
        Engine.Step();
        PressE(rig, chest);
        Assert.False(chestAnim.isPlaying || puzzle.startwork);
        // Unparenting drops the wrong key from the hand, so the brass key is the only held item.
        wrongKey.transform.SetParent(null);
        var key = rig.Hold(Rig.Make("Brass_Key"));
        PressE(rig, chest);
        Assert.True(chestAnim.isPlaying && key == null && chestSound.isPlaying && puzzle.startwork);

        void Flip(params int[] ids)
        {
            foreach (var id in ids) PressE(rig, levers[id - 1].gameObject, 0.15f);
        }
        // These five flips leave levers 1, 2, 3, 4 and 7 down.
        Flip(1, 2, 4, 7, 3);
        Assert.True(levers[2].switchdown && puzzle.lever_3);
        Assert.Same(levers[2].GetComponent<Animation>().GetClip("leveltodown"), levers[2].GetComponent<Animation>().clip);
        // Lever 1 is down here. Two presses with no frame run between them flip it up once, and
        // the second press is dropped while the clip plays, so the lever does not go back down.
        rig.Aim(levers[0].transform.position);
        Engine.Step();
        Rig.Click(KeyCode.E);
        Rig.Click(KeyCode.E);
        Assert.False(levers[0].switchdown, "a press while the lever moves is ignored");
        Engine.Run(0.15f);
        // With lever 1 down again, lever 3 up and lever 10 down, the down set is 1, 2, 4, 7 and
        // 10. That set opens the gate, plays its sound and shows End.
        Flip(1, 3, 10);
        Assert.False(levers[2].switchdown);
        Assert.Same(levers[2].GetComponent<Animation>().GetClip("leveltoup"), levers[2].GetComponent<Animation>().clip);
        Assert.True(puzzle.gate.GetComponent<Animation>().isPlaying && puzzle.gate.GetComponent<AudioSource>().isPlaying && puzzle.end.activeSelf);
    }

    [Fact]
    public void FourLooseBoltsDropTheCanvas()
    {
        var rig = new Rig("boltControls");
        var frame = Rig.Make("Frame").AddComponent<lustcanvas>();
        var canvas = Rig.Box("Canvas", new Vector3(0, 5, 9), parent: frame.gameObject);
        canvas.AddComponent<Rigidbody>().isKinematic = true;
        var picture = Rig.Make("Picture", canvas);
        var bolts = Enumerable.Range(0, 4).Select(i =>
        {
            var holder = Rig.Make("Holder" + i);
            Rig.Anim(holder);
            Rig.Sound(holder);
            var bolt = Rig.Box("bolt", new Vector3(i * 2, 0, 3), parent: holder);
            bolt.AddComponent<Rigidbody>().isKinematic = true;
            return bolt;
        }).ToArray();
        (frame.bolt1, frame.bolt2, frame.bolt3, frame.bolt4) = (bolts[0], bolts[1], bolts[2], bolts[3]);
        // A hammer held at a bolt does nothing. Only the screwdriver starts a holder's unscrew
        // clip and sound.
        var hammer = rig.Hold(Rig.Box("Hammer", Vector3.zero, size: 0.05f));
        Engine.Step();
        PressE(rig, bolts[0]);
        Assert.False(bolts[0].transform.parent.GetComponent<Animation>().isPlaying);
        hammer.transform.SetParent(null);
        var screwdriver = rig.Hold(Rig.Box("Screwdriver", Vector3.zero, size: 0.05f)).GetComponent<MeshRenderer>();
        // For each bolt, the press plays its holder's clip and sound and hides the screwdriver.
        // The canvas stays kinematic until the last bolt, and the screwdriver shows again between
        // 1.25 s and 1.35 s after the press.
        foreach (var bolt in bolts)
        {
            PressE(rig, bolt);
            var holder = bolt.transform.parent;
            Assert.True(holder.GetComponent<Animation>().isPlaying && holder.GetComponent<AudioSource>().isPlaying && !screwdriver.enabled);
            Assert.True(canvas.GetComponent<Rigidbody>().isKinematic);
            bolt.GetComponent<Rigidbody>().isKinematic = false; // as the unscrew clip leaves it
            Engine.Run(1.25f);
            Assert.False(screwdriver.enabled);
            Engine.Run(0.1f);
            Assert.True(screwdriver.enabled);
        }
        // After the fourth bolt the frame is solved and the canvas falls. 0.3 s later its renderer
        // and its Picture child are off.
        Assert.True(frame.solved && !canvas.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(0.3f);
        Assert.True(!canvas.GetComponent<MeshRenderer>().enabled && !picture.activeSelf);
    }

    /// <summary>
    /// Builds a fresh wall of five hangers and hangs the named items on them in order, with hanger
    /// i getting order[i]. Engine.Reset runs first, so a test can call this twice and each call
    /// starts from an empty world. Each item gets Strap and Lens children before it is hung, and
    /// each click is checked to reparent the item to its hanger.
    /// </summary>
    static tavlapuzzle Hangers(params string[] order)
    {
        Engine.Reset();
        var rig = new Rig("symbolsControls");
        var wall = Rig.Make("Wall").AddComponent<tavlapuzzle>();
        wall.chain = Rig.Make("Chain");
        Rig.Anim(wall.chain);
        wall.cube = Rig.Box("Cube", new Vector3(0, 9, 9));
        wall.cube.GetComponent<MeshRenderer>().enabled = false;
        // The Brass_Key object exists only so the tests can find it and read its layer.
        Rig.Make("Brass_Key");
        var hangers = Enumerable.Range(0, 5).Select(i => Rig.Box("Hanger" + i, new Vector3(i * 2, 0, 3), parent: wall.gameObject)).ToArray();
        Engine.Step();
        for (int i = 0; i < order.Length; i++)
        {
            var item = rig.Held(order[i]);
            Rig.Make("Strap", item);
            Rig.Make("Lens", item);
            rig.Aim(hangers[i].transform.position);
            Engine.Step();
            Rig.Click();
            Assert.Same(hangers[i].transform, item.transform.parent);
        }
        return wall;
    }

    [Fact]
    public void TheFiveItemsInOrderPlayTheChainAndFreeTheKey()
    {
        // With Rope and Camera swapped, all five items hang, but the chain stays still and the key
        // stays on layer 0.
        var wall = Hangers("Rope", "Camera", "Baton", "LustBook", "Doll");
        Assert.False(wall.chain.GetComponent<Animation>().isPlaying);
        Assert.Equal(0, GameObject.Find("Brass_Key").layer);

        // With Camera first, the chain plays and the key moves to layer 8.
        wall = Hangers("Camera", "Rope", "Baton", "LustBook", "Doll");
        Assert.True(wall.chain.GetComponent<Animation>().isPlaying);
        Assert.Equal(8, GameObject.Find("Brass_Key").layer);
    }

    [Fact]
    public void TheSlotLeverOpensOnlyWithEveryReelInPlace()
    {
        var rig = new Rig("greedControls", "handleControls");
        var puzzle = Rig.Box("SlotPuzzle", new Vector3(0, 9, 9)).AddComponent<slotpuzzle>();
        // slotopen is the default clip. A lever press before the reels are right switches the clip
        // to slotnotwork.
        var anim = Rig.Anim(puzzle.gameObject, "slotopen");
        anim.AddClip(new AnimationClip { length = 1 }, "slotnotwork");
        var machine = Rig.Make("Machine").AddComponent<slotmachine>();
        // correctorder is the target the rows are checked against. Here rows one and three are set
        // by button presses.
        machine.correctorder = new[] { 2, 1, 1 };
        puzzle.slots = new[] { machine.gameObject };
        var buttons = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            Rig.Make("Slot_Machine_Roll_0" + i, machine.gameObject);
            buttons[i - 1] = Rig.Box("Slot_Machine_Button_0" + i, new Vector3(i * 2, 0, 3), parent: machine.gameObject);
            Rig.Sound(buttons[i - 1]);
        }
        var lever = Rig.Box("Slot_Machine_UseLever", new Vector3(10, 0, 3));
        Rig.Sound(lever);
        Engine.Step();
        PressE(rig, lever);
        Assert.True(anim.isPlaying && anim.clip == anim.GetClip("slotnotwork") && lever.GetComponent<AudioSource>().isPlaying);

        // Two presses on button 1, the second followed by a 1.3 s wait, bring row one to 2.
        PressE(rig, buttons[0]);
        PressE(rig, buttons[0], 1.3f);
        Assert.Equal(2, machine.rowone);
        // Four presses on button 3 leave row three at 1.
        for (int i = 0; i < 4; i++) PressE(rig, buttons[2], 1.3f);
        Assert.Equal(1, machine.rowthree);
        // Now the lever plays slotopen, and greedControls is no longer in the scene.
        PressE(rig, lever);
        Assert.Same(anim.GetClip("slotopen"), anim.clip);
        Assert.Null(GameObject.Find("greedControls"));
    }

    [Fact]
    public void TheSafeSpinnersOpenItAtFourFiveZeroFour()
    {
        var rig = new Rig("laptopControls");
        var safebox = Rig.Box("Safe", new Vector3(0, 0, 1));
        var door = Rig.Box("SafeDoor", new Vector3(0, 9, 9));
        var anim = Rig.Anim(door);
        var safe = door.AddComponent<greedsafe>();
        safe.safebox = safebox;
        safe.suitcasecam = Rig.Make("CloseUp");
        safe.suitcasecam.transform.position = new Vector3(0, 0, 0.3f);
        safe.gobackcontrols = Rig.Make("GoBack");
        var spinners = Enumerable.Range(1, 4).Select(i => Rig.Box("SpinnerCode" + i, new Vector3(-0.45f + 0.3f * (i - 1), 0, 0.7f), size: 0.1f)).ToArray();
        void Spin(int spinner, int times)
        {
            Rig.MouseAt(spinners[spinner - 1].transform.position);
            for (int i = 0; i < times; i++) Rig.Click();
        }
        // The laptopControls prompt fades in within 0.5 s while the player faces the safe. It
        // falls to zero alpha within 1 s after the player turns away.
        Engine.Run(0.5f);
        Assert.True(Rig.Alpha("laptopControls") > 0);
        rig.Player.transform.rotation = Quaternion.Euler(0, 180, 0); // turns to open space
        Engine.Run(1);
        Assert.Equal(0f, Rig.Alpha("laptopControls"));
        rig.Player.transform.rotation = Quaternion.identity;
        Engine.Step();
        // A click on the safe enters the close-up: the cursor shows, FirstPersonController is off
        // and the crosshair is hidden.
        Rig.Click();
        Engine.Step();
        Assert.True(Cursor.visible && !rig.Player.GetComponent<FirstPersonController>().enabled && !rig.Crosshair.activeSelf);
        // Right-click leaves the close-up. 1.5 s later input is back, the cursor is locked, the
        // camera is at the origin again and the door has not opened.
        Rig.Click(KeyCode.Mouse1);
        Engine.Run(1.5f);
        Assert.True(rig.Player.GetComponent<SmartInputManager>().enabled && Cursor.lockState == CursorLockMode.Locked && !anim.isPlaying);
        Assert.Equal(Vector3.zero, rig.Camera.transform.position);

        Rig.MouseAt(new Vector3(0, 0, 1));
        Rig.Click();
        Engine.Step();
        // Forcing 9 checks the wrap: one click takes the value to 0 and turns the spinner's yaw to
        // 36 degrees.
        safe.SpinnerCode3 = 9;
        Spin(3, 1);
        Assert.Equal(0, safe.SpinnerCode3);
        Assert.Equal(36f, spinners[2].transform.eulerAngles.y, 1);
        // Clicks count up from 0: spinner 1 reaches 4, spinner 2 reaches 5 and spinner 4 reaches
        // 3. Spinner 3 already reads 0, so the code is one click short.
        Spin(1, 4);
        Spin(2, 5);
        Spin(4, 3);
        Assert.False(safe.solved);
        // The fourth click on spinner 4 makes 4, 5, 0, 4. The safe is solved with both colliders
        // off, and the door clip and the controller come back within 0.5 s.
        Spin(4, 1);
        Assert.True(safe.solved && !door.GetComponent<BoxCollider>().enabled && !safebox.GetComponent<BoxCollider>().enabled);
        Engine.Run(0.5f);
        Assert.True(anim.isPlaying && rig.Player.GetComponent<FirstPersonController>().enabled);
        Engine.Run(1); // the safe opens once
        Assert.False(anim.isPlaying);
    }

    [Fact]
    public void TheTreasureStartsTheLastKeypadWhoseCodeEndsTheGame()
    {
        var rig = new Rig("LastControls", "keyPadControls");
        var treasure = Rig.Make("Treasure").AddComponent<lastpuzzle>();
        var placeSound = Rig.Sound(treasure.gameObject);
        treasure.clip = Rig.Clip("solved");
        (treasure.lampon, treasure.lampoff) = (Rig.Make("LampOn"), Rig.Make("LampOff"));
        treasure.lampon.SetActive(false);
        var spots = new[] { "goldspot", "moneyspot", "diamondspot" }.Select((n, i) => Rig.Box(n, new Vector3(i * 2, 0, 3))).ToArray();
        (treasure.goldspot, treasure.moneyspot, treasure.diamondspot) = (spots[0], spots[1], spots[2]);
        var pad = Rig.Box("CODE", new Vector3(0, 0, 6)).AddComponent<lastkeypad>();
        treasure.keypad = pad.gameObject;
        pad.DisplayText = Rig.Make("Display").AddComponent<Text>();
        pad.padcam = Rig.Make("PadCam");
        pad.padcam.transform.position = new Vector3(0, 0, 5.5f);
        pad.gobackcontrols = Rig.Make("GoBack");
        pad.door1 = Rig.Make("Door");
        Rig.Anim(pad.door1);
        pad.endanim = Rig.Make("EndAnim");
        pad.endanim.AddComponent<AudioSource>();
        pad.endanim.transform.SetPositionAndRotation(new Vector3(7, 0, 7), Quaternion.Euler(0, 45, 0));
        pad.endanim.SetActive(false);
        var clock = Rig.Make("GameManager").AddComponent<timer>();
        clock.timerText = Rig.Make("Time", Rig.Make("TimerCanvas")).AddComponent<Text>();
        var keys = "0123456789".Select(c => c.ToString()).Concat(new[] { "SUBMIT" }).ToArray();
        var buttons = keys.Select((k, i) => Rig.Box("Button" + k, new Vector3(-0.5f + 0.1f * i, 0, 6.5f), size: 0.05f)).ToArray();
        for (int i = 0; i < keys.Length; i++)
        {
            var b = buttons[i].AddComponent<greedbutton>();
            (b.ButtonValue, b.myCodeController) = (keys[i], pad);
            b.gameObject.SetActive(false);
        }
        Engine.Step();

        // The gold bar on the money spot is refused and stays in the hand. The test therefore
        // unparents it before placing each of the three items on its own spot.
        rig.PlaceOn(spots[1], "goldbar");
        Assert.Equal(0, spots[1].transform.childCount);
        rig.Hand_.transform.GetChild(0).SetParent(null);
        foreach (var (item, i) in new[] { "goldbar", "Money_Box", "Diamond_Box" }.Select((n, i) => (n, i)))
        {
            rig.PlaceOn(spots[i], item);
            Assert.Equal(item, spots[i].transform.GetChild(0).name);
        }
        // The third correct item lights the lamp, plays the solved clip and arms the keypad, whose
        // display shows six asterisks.
        Assert.True(treasure.lampon.activeSelf && !treasure.lampoff.activeSelf && placeSound.clip == treasure.clip && placeSound.isPlaying);
        Assert.True(pad.working);
        Assert.Equal("******", pad.DisplayText.text);

        // A first E enters the pad view and disables input. Right-click backs out, and 0.5 s later
        // input is back with the camera at (0, 0, 5).
        PressE(rig, pad.gameObject);
        Engine.Step();
        Assert.False(rig.Player.GetComponent<SmartInputManager>().enabled);
        Rig.Click(KeyCode.Mouse1);
        Engine.Run(0.5f);
        Assert.True(rig.Player.GetComponent<SmartInputManager>().enabled && rig.Camera.transform.position == new Vector3(0, 0, 5));
        PressE(rig, pad.gameObject);
        Engine.Step();
        // The number buttons were made inactive, and the test switches them on here before any
        // click reaches them.
        foreach (var b in buttons) b.SetActive(true);
        // Clicks each space-separated key in turn by moving the mouse onto its button.
        void Enter(string sequence)
        {
            foreach (var k in sequence.Split(' '))
            {
                Rig.MouseAt(buttons[System.Array.IndexOf(keys, k)].transform.position);
                Rig.Click();
            }
        }
        // A four-digit code is DENIED. The seven digits 8427262 then unlock the pad and stop the
        // timer.
        Enter("8 4 2 7 SUBMIT");
        Assert.Equal("DENIED", pad.DisplayText.text);
        Enter("8 4 2 7 2 6 2 SUBMIT");
        Assert.Equal("UNLOCKED", pad.DisplayText.text);
        Assert.False(clock.countTime);
        // One frame later the door opens, the end sequence shows and the player is hidden. After
        // 3.6 s the player is back at the end object's position, with the camera at its 45-degree
        // yaw.
        Engine.Step();
        Assert.True(pad.door1.GetComponent<Animation>().isPlaying && pad.endanim.activeSelf && !rig.Player.activeSelf);
        Engine.Run(3.6f);
        Assert.True(rig.Player.activeSelf);
        Assert.Equal(new Vector3(7, 0, 7), rig.Player.transform.position);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 45, 0), rig.Camera.transform.rotation), 1);
        rig.Player.transform.position = Vector3.zero; // the player walks on from the end pose
        // The step checks that the end pose is not pushed onto the player again each frame.
        Engine.Step();
        Assert.Equal(Vector3.zero, rig.Player.transform.position);
    }

    [Fact]
    public void TheKeyOpensTheGreedDoorOnce()
    {
        var rig = new Rig("keyControls");
        var door = Rig.Box("Doors1", new Vector3(0, 0, 1));
        var anim = Rig.Anim(door);
        var sound = Rig.Sound(door);
        door.AddComponent<greeddoor>();
        // Using DoorKey leaves the door shut. The item named Key opens it, plays its sound and is
        // used up, and a second Key 1.1 s later does not replay the clip.
        var other = rig.UseHeld("DoorKey");
        Assert.False(anim.isPlaying);
        other.transform.SetParent(null);
        var key = rig.UseHeld("Key");
        Assert.True(anim.isPlaying && sound.isPlaying && key == null);
        Engine.Run(1.1f);
        rig.UseHeld("Key");
        Assert.False(anim.isPlaying);
    }
}
