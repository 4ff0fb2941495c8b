/*
 * Tests the puzzle scripts of the prolog, pride and wrath levels, loading each level by index
 * before building the objects its puzzle reads. The puzzles are the knife and rope, the prolog
 * keypad, the bookshelf order, the TV lock, the paper code, the envy picture frame, the hammer and
 * gate, the cube tray with its light buttons, and the forklift key. Bookshelf and Tray place held
 * objects onto slots through Rig.PlaceOn and return what the test inspects. Bookshelf resets the
 * engine itself, while the tray test resets before calling Tray a second time.
 */
using SmartFPController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrologPrideWrathTests : GameTest
{
    /// <summary>
    /// Build-order indices passed to LoadLevel, so the scripts under test see the level they check
    /// for.
    /// </summary>
    const int Prolog = 1, Pride = 2, Wrath = 5;

    [Fact]
    public void TheKnifeCutsOnlyATouchedRopeWhichGoesWhenItsClipEnds()
    {
        LoadLevel(Prolog);
        var rig = new Rig("ropeControls");
        // The player's checkColider tracks the rope contact, and UseItems on the hand performs the
        // cut with the hand's sound.
        rig.Player.AddComponent<checkColider>();
        rig.Hand_.AddComponent<UseItems>();
        var cut = Rig.Sound(rig.Hand_);
        var knife = rig.Hold(Rig.Make("Knife"));
        // The rope starts five units away as a size 3 trigger, out of contact, so the first E only
        // picks the knife up.
        var rope = Rig.Box("Rope", new Vector3(0, 0, 5), size: 3);
        rope.tag = "Rope";
        rope.GetComponent<BoxCollider>().isTrigger = true;
        var anim = Rig.Anim(rope, "KnifeCutRope");
        Engine.Step();
        Rig.Click(KeyCode.E);
        Assert.Same(rig.Hand_.transform, knife.transform.parent);

        // Moving the rope onto the player puts it in contact, and after two steps the rope prompt
        // is showing.
        rope.transform.position = rig.Player.transform.position;
        Engine.Step();
        Engine.Step();
        Assert.True(Rig.Alpha("ropeControls") > 0);
        // E now consumes the knife and starts the cut animation and sound. The rope still exists
        // at 0.9 seconds and is gone by 1.1, which brackets the end of its clip.
        Rig.Click(KeyCode.E);
        Assert.True(knife == null && anim.isPlaying && cut.isPlaying);
        Engine.Run(0.9f);
        Assert.True(rope != null);
        Engine.Run(0.2f);
        Assert.True(rope == null);

        LoadLevel(0);
        var menuCheck = Rig.Make("MenuPlayer").AddComponent<checkColider>();
        Engine.Step();
        menuCheck.enabled = false; // started in the menu, it holds no prompt to hide
    }

    [Fact]
    public void ThePrologKeypadOpensOnlyOnceFoundAndOnlyToItsCode()
    {
        LoadLevel(Prolog);
        var rig = new Rig("keyPadControls");
        // The Rope-tagged object stands for the uncut rope and is destroyed below before the
        // keypad can be found.
        var rope = Rig.Make("Rope", tag: "Rope");
        var pad = Rig.Box("Keypad", new Vector3(0, 0, 1));
        pad.tag = "Keypad";
        var keypad = pad.AddComponent<Keypad>();
        keypad.keypadCanv = Rig.Make("KeypadCanvas").AddComponent<Canvas>();
        keypad.keypadCanv.gameObject.SetActive(false);
        keypad.doorHinge = Rig.Make("Hinge").transform;
        keypad.player = rig.Player;
        keypad.code = Rig.Make("Code").AddComponent<Text>();
        keypad.correct = Rig.Clip("correct");
        keypad.wrong = Rig.Clip("wrong");
        keypad.door = Rig.Make("Door");
        var doorSound = Rig.Sound(keypad.door);
        var clues = Rig.Make("Clues").AddComponent<PrologCodeFound>();
        clues.found = Rig.Make("Found");
        clues.notfound = Rig.Make("NotFound");
        var canvas = keypad.keypadCanv.gameObject;
        Engine.Step();

        Object.Destroy(rope);
        // The Folder is held and then released, and E with an empty hand does not find the code or
        // open the keypad. Holding the Pillow for one step is what marks the keypad found and
        // swaps the found and not-found clues.
        var folder = rig.Hold(Rig.Make("Folder"));
        Engine.Step();
        folder.transform.SetParent(null);
        Rig.Click(KeyCode.E);
        Assert.False(keypad.found || canvas.activeSelf);
        rig.Hold(Rig.Make("Pillow"));
        Engine.Step();
        Assert.True(keypad.found && clues.found.activeSelf && !clues.notfound.activeSelf);

        // E opens the keypad canvas, unlocks the cursor and disables both the controller and the
        // input manager. It can be closed by E again, by Escape, or by moving the player four
        // metres back, which also gives the controller back.
        Rig.Click(KeyCode.E);
        Assert.True(canvas.activeSelf);
        Assert.Equal((CursorLockMode.None, false, false), (Cursor.lockState, rig.Player.GetComponent<FirstPersonController>().enabled, rig.Player.GetComponent<SmartInputManager>().enabled));
        Rig.Click(KeyCode.E);
        Assert.False(canvas.activeSelf);
        Rig.Click(KeyCode.E);
        Rig.Click(KeyCode.Escape);
        Assert.False(canvas.activeSelf);
        Rig.Click(KeyCode.E);
        rig.Player.transform.position = new Vector3(0, -1, -4);
        Engine.Step();
        Assert.False(canvas.activeSelf || !rig.Player.GetComponent<FirstPersonController>().enabled);

        // Seven presses of 9 leave six digits, so entry is capped at six characters.
        for (int i = 0; i < 7; i++) keypad.addCode("9");
        Assert.Equal("999999", keypad.code.text);
        // A wrong code clears the entry and plays the wrong clip, and the door hinge stays shut.
        keypad.tryToOpen();
        var padSound = pad.GetComponent<AudioSource>();
        Assert.True(keypad.code.text == "" && padSound.clip == keypad.wrong && padSound.isPlaying);
        Engine.Run(1);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, keypad.doorHinge.rotation));

        // The code 1234 plays the correct clip and the door's own sound and closes the canvas. It
        // also turns the hinge to a yaw of 100 within a second.
        foreach (var d in "1234") keypad.addCode(d.ToString());
        keypad.tryToOpen();
        Assert.True(padSound.clip == keypad.correct && padSound.isPlaying && doorSound.isPlaying && !canvas.activeSelf);
        Engine.Run(1);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 100, 0), keypad.doorHinge.rotation), 1);
    }

    /// <summary>
    /// Resets the engine and reloads Pride first, so one test can build two shelves from scratch.
    /// Each name becomes a book placed on its own BH slot, two units apart. Placing must move the
    /// book and its child to layer 8 with shadow casting off. After one second the desk's door is
    /// returned for checks.
    /// </summary>
    static GameObject Bookshelf(params string[] order)
    {
        Engine.Reset();
        LoadLevel(Pride);
        var rig = new Rig("useControls", "bookControls");
        Rig.Make("Interact").AddComponent<Interact>();
        var desk = Rig.Make("Desk").AddComponent<DeskPuzzle>();
        desk.door1 = Rig.Make("Door");
        Rig.Sound(desk.door1);
        var slots = new GameObject[order.Length];
        for (int i = 0; i < order.Length; i++) slots[i] = Rig.Box("BH" + i, new Vector3(i * 2, 0, 3), parent: desk.gameObject);
        Engine.Step();
        for (int i = 0; i < order.Length; i++) rig.PlaceOn(slots[i], order[i]);
        var book = slots[0].transform.GetChild(0);
        Assert.Equal((8, 8), (book.gameObject.layer, book.GetChild(0).gameObject.layer));
        Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.Off, book.GetComponent<MeshRenderer>().shadowCastingMode);
        Engine.Run(1);
        return desk.door1;
    }

    [Fact]
    public void BooksInOrderOpenTheDoor()
    {
        // The order 2, 1, 3 leaves the door silent and shut, and 1, 2, 3 swings it to a yaw of
        // -100 with its sound playing.
        var door = Bookshelf("Book_2", "Book_1", "Book_3");
        Assert.False(door.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, door.transform.rotation));

        door = Bookshelf("Book_1", "Book_2", "Book_3");
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, -100, 0), door.transform.rotation), 1);
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheTVKeyOpensTheLockAndTheScreenShowsAfterItsClip()
    {
        LoadLevel(Pride);
        var rig = new Rig("useControls", "bookControls");
        Rig.Make("Interact").AddComponent<Interact>();
        var tvLock = Rig.Box("TVLock", new Vector3(0, 0, 1));
        var anim = Rig.Anim(tvLock, "TVOpen");
        var screen = Rig.Box("TVScreen", new Vector3(0, 0, 3), parent: tvLock).GetComponent<MeshRenderer>();
        screen.enabled = false;
        // With nothing held, half a second of running and an E press neither play the lock
        // animation nor show the use prompt.
        Engine.Run(0.5f);
        Rig.Click(KeyCode.E);
        Assert.False(anim.isPlaying || Rig.Alpha("useControls") > 0);

        // Holding TVKey while aimed at the lock shows the prompt. Aiming at a far wall hides it
        // again within 0.6 seconds.
        var key = rig.Hold(Rig.Make("TVKey"));
        Engine.Run(0.5f);
        Assert.True(Rig.Alpha("useControls") > 0);
        rig.Aim(Rig.Box("Wall", new Vector3(0, 0, 20)).transform.position);
        Engine.Run(0.6f);
        Assert.Equal(0f, Rig.Alpha("useControls"));

        rig.Aim(tvLock.transform.position);
        Engine.Step();
        // E on the lock consumes the key and starts TVOpen with the screen still hidden. The
        // screen renderer is enabled once 1.05 seconds have run.
        Rig.Click(KeyCode.E);
        Assert.True(key == null && anim.isPlaying && !screen.enabled);
        Engine.Run(1.05f);
        Assert.True(screen.enabled);
    }

    [Fact]
    public void ThePaperCodeOpensBothDoorsOnlyForItsLetters()
    {
        var rig = new Rig("paperControls");
        var paper = Rig.Box("Paper", new Vector3(0, 0, 1));
        paper.tag = "Paper";
        var code = Rig.Make("PaperCode").AddComponent<PaperCode>();
        var reward = Rig.Make("Reward", code.gameObject);
        reward.SetActive(false);
        code.paperUI = Rig.Make("PaperUI").AddComponent<Canvas>();
        code.paperUI.gameObject.SetActive(false);
        // The nine field names are in the order the letters are typed. Each Text sits under its
        // own InputField object and is assigned to the field of the same name through Set.
        var names = new[] { "i", "m", "t1", "h", "e1", "b", "e2", "s", "t2" };
        foreach (var n in names)
        {
            var field = Rig.Make(n + "Field");
            field.AddComponent<InputField>();
            Set(code, n, Rig.Make(n, field).AddComponent<Text>());
        }
        code.door1 = Rig.Make("Door1");
        code.door2 = Rig.Make("Door2");
        Rig.Sound(code.door1);
        Engine.Step();
        // Clicking the Paper-tagged box opens the paper UI, shows the cursor and disables the
        // controller. A right click closes it and locks the cursor again.
        Rig.Click();
        Assert.True(code.paperUI.gameObject.activeSelf && Cursor.visible && !rig.Player.GetComponent<FirstPersonController>().enabled);
        Rig.Click(KeyCode.Mouse1);
        Assert.True(!code.paperUI.gameObject.activeSelf && Cursor.lockState == CursorLockMode.Locked);

        void Type(string letters)
        {
            // Writes letter k of the word into the Text of field k by reflection, so the word must
            // have at least nine letters.
            for (int k = 0; k < names.Length; k++) ((Text)typeof(PaperCode).GetField(names[k]).GetValue(code)).text = letters[k].ToString();
            code.CheckCode();
        }
        // A single wrong last letter is enough to leave the puzzle unsolved and the reward hidden.
        Type("IMTHEBESS");
        Assert.False(code.solved || reward.activeSelf);
        Type("IMTHEBEST");
        // The correct word solves it, shows the reward, starts door1's sound and makes the fields
        // no longer interactable. Within a second the doors turn to -90 and +90.
        Assert.True(code.solved && reward.activeSelf && code.door1.GetComponent<AudioSource>().isPlaying);
        Assert.False(code.i.transform.parent.GetComponent<InputField>().interactable);
        Engine.Run(1);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, -90, 0), code.door1.transform.rotation), 1);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 90, 0), code.door2.transform.rotation), 1);
    }

    [Fact]
    public void TheEnvyPictureHangsSquareInTheFrame()
    {
        var rig = new Rig();
        Rig.Make("Interact").AddComponent<Interact>();
        var frame = Rig.Box("frametexture", new Vector3(0, 0, 1));
        frame.transform.rotation = Quaternion.Euler(0, 30, 0);
        Engine.Step();
        // A Photo held while clicking the frame stays in the hand, so only the envypicture is
        // accepted.
        var other = rig.Held( "Photo");
        Rig.Click();
        Assert.Same(rig.Hand_.transform, other.transform.parent);
        other.transform.SetParent(null);
        var picture = rig.Held( "envypicture");
        picture.transform.localScale = Vector3.one * 1.5f;
        Engine.Step();
        Rig.Click();
        Assert.Same(frame.transform, picture.transform.parent);
        // Hung on the frame rotated 30 degrees, the picture is expected to sit square at the
        // frame's origin with unit scale. Its 1.5 scale is reset, and it moves to layer 8.
        Assert.Equal((Vector3.zero, Vector3.one, 0f), (picture.transform.localPosition, picture.transform.localScale, Quaternion.Angle(Quaternion.identity, picture.transform.localRotation)));
        Assert.Equal(8, picture.layer);
    }

    [Fact]
    public void TheHammerBreaksTheGateOpen()
    {
        LoadLevel(Wrath);
        var rig = new Rig("hammerControls", "cubeControls");
        rig.Raycast.enabled = false; // the hammer here is a bare object, not an examinable item
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Rig.Make("Interact").AddComponent<Interact>();
        var frame = Rig.Make("GateFrame");
        var frameAnim = Rig.Anim(frame);
        var gate = Rig.Box("LockedGate", new Vector3(0, 0, 1), parent: frame);
        var gateSound = Rig.Sound(gate);
        // The CCA piece starts kinematic just above the floor box at y -2.2, and the bars start
        // hidden.
        var piece = Rig.Box("CCA", new Vector3(0, -2, 1), parent: gate, size: 0.2f);
        piece.AddComponent<Rigidbody>().isKinematic = true;
        piece.AddComponent<detactGround>();
        var bars = Rig.Make("Bars", gate);
        bars.SetActive(false);
        Rig.Box("floor", new Vector3(0, -2.2f, 1));
        var hammer = rig.Hold(Rig.Make("Hammer"));
        var swing = Rig.Anim(hammer);
        hammer.AddComponent<hammerswing>();
        Engine.Step();
        Engine.Step();
        Assert.True(Rig.Alpha("hammerControls") > 0);

        // E starts the swing. By 0.65 seconds the prompt is hidden, the gate sound plays, the bars
        // show and the gate is renamed OpenedGate. The piece is no longer kinematic and starts
        // ground checking, all after the player has turned away mid-swing.
        Rig.Click(KeyCode.E);
        Assert.True(swing.isPlaying);
        Engine.Run(0.2f);
        rig.Player.transform.rotation = Quaternion.Euler(0, 180, 0); // turns away to open space during the swing
        Engine.Run(0.45f);
        Assert.Equal(0f, Rig.Alpha("hammerControls"));
        Assert.True(gateSound.isPlaying && bars.activeSelf && gate.name == "OpenedGate");
        Assert.True(!piece.GetComponent<Rigidbody>().isKinematic && piece.GetComponent<detactGround>().startChecking);
        // One step later the piece's collider is solid. The gate stays under its frame until
        // another 0.8 seconds have run, and then it is unparented while the frame animates.
        Engine.Step();
        Assert.False(piece.GetComponent<BoxCollider>().isTrigger);
        Assert.Same(frame.transform, gate.transform.parent);
        Engine.Run(0.8f);
        Assert.Null(gate.transform.parent);
        Assert.True(frameAnim.isPlaying);

        Engine.Run(1);
        // Starting a swing directly and then right clicking must stop the swing and put the hammer
        // back at the hand's position.
        hammer.GetComponent<hammerswing>().swingHammer();
        hammer.transform.position = new Vector3(0, 5, 5); // where the swing clip would have moved it
        Rig.Click(KeyCode.Mouse1);
        Assert.False(swing.isPlaying);
        Assert.Equal(rig.Hand_.transform.position, hammer.transform.position);
    }

    /// <summary>
    /// Builds a tray whose two spots expect Cube_A then Cube_B, with the light puzzle and a
    /// kinematic light door attached. It then places the given cubes on the spots in order. It does
    /// not reset the engine, so callers reset between builds.
    /// </summary>
    static (traypuzzle, GameObject) Tray(Rig rig, params string[] cubes)
    {
        Rig.Make("Interact").AddComponent<Interact>();
        var tray = Rig.Make("Tray").AddComponent<traypuzzle>();
        Rig.Sound(tray.gameObject);
        var row = Rig.Make("Row", tray.gameObject);
        tray.cubespots = new[] { Rig.Box("CubeSpot1", new Vector3(0, 0, 3), parent: row), Rig.Box("CubeSpot2", new Vector3(2, 0, 3), parent: row) };
        tray.answers = new[] { "Cube_A", "Cube_B" };
        tray.lights = Rig.Make("Lights");
        tray.notsolvedlight = Rig.Make("Red");
        tray.solvedlight = Rig.Make("Green");
        tray.lights.SetActive(false);
        tray.solvedlight.SetActive(false);
        var lights = Rig.Make("LightPuzzle").AddComponent<lightpuzzle>();
        lights.lightdoor = Rig.Make("LightDoor");
        lights.lightdoor.AddComponent<Rigidbody>().isKinematic = true;
        tray.lightspuzzle = lights.gameObject;
        Engine.Step();
        for (int i = 0; i < cubes.Length; i++) rig.PlaceOn(tray.cubespots[i], cubes[i]);
        return (tray, lights.lightdoor);
    }

    [Fact]
    public void CubesInTheirSpotsLightTheTray()
    {
        LoadLevel(Wrath);
        // Swapped cubes leave the tray lights off and the light puzzle not started.
        var (tray, _) = Tray(new Rig("cubeControls", "lightControls"), "Cube_B", "Cube_A");
        Assert.False(tray.lights.activeSelf || tray.lightspuzzle.GetComponent<lightpuzzle>().starttowork);

        Engine.Reset();
        LoadLevel(Wrath);
        (tray, _) = Tray(new Rig("cubeControls", "lightControls"), "Cube_A", "Cube_B");
        // The right order lights the tray, shows green instead of red, plays the tray sound and
        // starts the light puzzle.
        Assert.True(tray.lights.activeSelf && tray.solvedlight.activeSelf && !tray.notsolvedlight.activeSelf);
        Assert.True(tray.GetComponent<AudioSource>().isPlaying && tray.lightspuzzle.GetComponent<lightpuzzle>().starttowork);
    }

    [Fact]
    public void TheLightButtonsFreeTheDoorOnlyForThreeFourAndOne()
    {
        LoadLevel(Wrath);
        var rig = new Rig("cubeControls", "lightControls");
        var (_, door) = Tray(rig, "Cube_A", "Cube_B");
        float x = 10;
        foreach (var name in new[] { "H", "L", "R", "trybutton" })
        {
            // The buttons H, L, R and trybutton sit at x 12, 14, 16 and 18, each with a 0.05
            // second clip. That is shorter than the 0.1 seconds Press waits between presses.
            var button = Rig.Box(name, new Vector3(x += 2, 0, 1));
            Rig.Anim(button, length: 0.05f);
        }
        void Press(string button, int times)
        {
            rig.Aim(GameObject.Find(button).transform.position);
            for (int i = 0; i < times; i++)
            {
                Rig.Click(KeyCode.E);
                Engine.Run(0.1f);
            }
        }
        // Two H presses followed by a try leave the door kinematic. The later sequence of three H,
        // four L, one R and a try frees it.
        Press("H", 2);
        Press("trybutton", 1);
        Assert.True(door.GetComponent<Rigidbody>().isKinematic);
        Press("H", 3);
        Press("L", 4);
        Press("R", 1);
        Press("trybutton", 1);
        Assert.False(door.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TheSteelKeyRunsTheForkliftAndGivesControlBackAtItsEnd()
    {
        var rig = new Rig("keyControls");
        var lift = Rig.Box("fortlift", new Vector3(0, 0, 1));
        var anim = Rig.Anim(lift);
        var sound = Rig.Sound(lift);
        lift.AddComponent<forklift>();
        // A plain Key does nothing to the forklift, so it is released before the Steel_Key is
        // tried.
        var other = rig.UseHeld("Key");
        Assert.False(anim.isPlaying);
        other.transform.SetParent(null);
        var key = rig.UseHeld("Steel_Key");
        var input = rig.Player.GetComponent<SmartInputManager>();
        // The Steel_Key is consumed and starts the animation and sound. Player input is switched
        // off until about 1.1 seconds later, when control returns with the player placed at (3.7,
        // 0.08, 6.2).
        Assert.True(key == null && anim.isPlaying && sound.isPlaying);
        Assert.True(input.updateType == EUpdateType.OFF && !rig.Player.GetComponent<FirstPersonController>().enabled);
        Engine.Run(1.1f);
        Assert.True(input.updateType == EUpdateType.Update && rig.Player.GetComponent<FirstPersonController>().enabled);
        Assert.Equal(new Vector3(3.7f, 0.08f, 6.2f), rig.Player.transform.position);
    }
}
