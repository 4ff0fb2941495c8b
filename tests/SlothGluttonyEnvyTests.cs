/*
 * Tests the puzzle scripts of one level: the dartboard and TV, candle, fuse box, tape player, food
 * plates with the microwave, notebook, rat, laptop, cards, suitcase and wall keypad. Each test
 * builds a small scene from Rig parts and wires the script's public fields to plain objects. It
 * then drives the script with Rig.Click, Rig.MouseAt and Input, moves play on with Engine.Step and
 * Engine.Run, and asserts on active flags, renderers, sounds, textures and the camera pose. Darts
 * and Cards are called twice in one test, so each starts with Engine.Reset. TV and Notebook only
 * add objects to the scene already built.
 */
using System.Linq;
using SmartFPController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlothGluttonyEnvyTests : GameTest
{
    /// <summary>
    /// Level index that Darts passes to LoadLevel.
    /// </summary>
    const int Sloth = 4;

    /// <summary>The sloth TV: its screen "tv" and "noise" in front of the camera, three children
    /// (the third with the TV's sound), the remote, and the fake and real objects.</summary>
    static changeTV TV()
    {
        // The TV object is bare; the screen, noise, remote and audio are separate objects reached
        // only through the changeTV fields set below.
        var tv = Rig.Make("TV").AddComponent<changeTV>();
        // The two empty children come first so the sound holder is child index 2.
        // FusesPowerTheTVAndTheRemoteRunsItsSlideshow reads that index through GetChild(2), so
        // reordering these lines breaks that assertion.
        Rig.Make("Speaker1", tv.gameObject);
        Rig.Make("Speaker2", tv.gameObject);
        Rig.Sound(Rig.Make("Sound", tv.gameObject));
        // Screen and noise share the spot one unit ahead of a camera at the origin, which is where
        // the slideshow test aims the remote. Only one of the two is active at a time.
        tv.tv = Rig.Box("tv", new Vector3(0, 0, 1));
        tv.noise = Rig.Box("noise", new Vector3(0, 0, 1));
        tv.noise.SetActive(false);
        tv.remote = Rig.Make("Remote");
        Rig.Sound(tv.remote);
        tv.audio = Rig.Make("TVAudio");
        // Looping starts on, so the check in TheRightArrowsSolveThePoweredTV that the zap clip
        // plays unlooped can only pass if the solve switches the loop off.
        Rig.Sound(tv.audio).loop = true;
        tv.zap = Rig.Clip("zap");
        tv.fake = Rig.Make("Fake");
        tv.real = Rig.Make("Real");
        // Fake starts shown and real hidden; a solved dartboard is expected to swap them.
        tv.real.SetActive(false);
        tv.endtexture = new Texture2D(1, 1);
        // Channel one gets two textures so the slideshow test can see it move from index 1 back to
        // index 0. Channel two needs only one.
        tv.channel1 = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
        tv.channel2 = new Texture[] { new Texture2D(1, 1) };
        return tv;
    }

    /// <summary>
    /// Builds the dartboard in a fresh level and throws one held arrow per name, in order, at
    /// places 1 to 3. It returns the board's TV and candle so the caller can check whether the
    /// order solved it. With powered set, the TV is switched on before the first frame.
    /// </summary>
    static (changeTV, CandelLight) Darts(bool powered, params string[] arrows)
    {
        Engine.Reset();
        LoadLevel(Sloth);
        var rig = new Rig("dartsControls", "remoteControls", "candelControls");
        Rig.Make("Interact").AddComponent<Interact>();
        var board = Rig.Make("Dartboard").AddComponent<darts>();
        board.tv = TV().gameObject;
        board.candel = Rig.Make("Candle");
        var candle = board.candel.AddComponent<CandelLight>();
        // The three places are children of the board. Each arrow spot is parented under one place,
        // so the spot is child 0 of its place and the landed arrow is expected as child 1.
        var places = Enumerable.Range(1, 3).Select(i => Rig.Make("Place" + i, board.gameObject)).ToArray();
        (board.place1, board.place2, board.place3) = (places[0], places[1], places[2]);
        if (powered) board.tv.GetComponent<changeTV>().turnedOn();
        Engine.Step();
        for (int i = 0; i < arrows.Length; i++)
        {
            // Spots lie two units apart along x at z = 3. For i = 1 the spot is at (2, 0, 3). Aim
            // puts the player at (2, -1, 2), which leaves the camera at (2, 0, 2), one unit short
            // of the spot and looking straight at it.
            var spot = Rig.Box("ARROWPLACE", new Vector3(i * 2, 0, 3), parent: places[i]);
            // Held gives the arrow a "Part" child, and a "Tip" child is added after it, so each
            // arrow has two children.
            Rig.Make("Tip", rig.Held(arrows[i]));
            rig.Aim(spot.transform.position);
            Engine.Step();
            Rig.Click();
            // Fails the build at once if the click didn't move the arrow under its place. Later
            // asserts then only test the order, not the throw.
            Assert.Equal(arrows[i], places[i].transform.GetChild(1).name);
        }
        return (board.tv.GetComponent<changeTV>(), candle);
    }

    [Fact]
    public void TheRightArrowsSolveThePoweredTV()
    {
        // Right order with the TV off: nothing solves.
        var (tv, candle) = Darts(false, "arrowBlack", "arrowRed", "arrowYellow");
        Assert.False(candle.canLight || tv.real.activeSelf);

        (tv, candle) = Darts(true, "arrowRed", "arrowBlack", "arrowYellow");
        // TV on but black and red swapped: still nothing.
        Assert.False(candle.canLight || tv.real.activeSelf);

        (tv, candle) = Darts(true, "arrowBlack", "arrowRed", "arrowYellow");
        // The only case that solves is power on together with black, red, yellow. It lets the
        // candle be lit, shows the real object, and hides the fake.
        Assert.True(candle.canLight && tv.real.activeSelf && !tv.fake.activeSelf);
        var sound = tv.audio.GetComponent<AudioSource>();
        Assert.True(sound.clip == tv.zap && sound.isPlaying && !sound.loop);
        Assert.Same(tv.endtexture, tv.tv.GetComponent<MeshRenderer>().material.mainTexture);
    }

    [Fact]
    public void TheLighterLightsTheCandle()
    {
        // The candle is one unit ahead of the camera, so a held item used with E reaches it. Its
        // animation lasts three seconds.
        var rig = new Rig("candelControls");
        var candle = Rig.Box("Candle", new Vector3(0, 0, 1));
        var anim = Rig.Anim(candle, length: 3);
        var light = candle.AddComponent<CandelLight>();
        light.light = Rig.Make("Flame");
        light.light.SetActive(false);
        light.canLight = true;
        var match = rig.UseHeld("Match");
        // A match in hand does not start the animation; only the lighter does.
        Assert.False(anim.isPlaying);
        // Detaching the match leaves the hand with only the lighter when UseHeld parents it next.
        match.transform.SetParent(null);
        rig.UseHeld("Lighter");
        Assert.True(anim.isPlaying);
        // The flame is still off after 6.9 but on after a further 0.2, so it switches within that
        // window, about seven seconds after the lighter is used. The candle object itself goes
        // inactive at the same point.
        Engine.Run(6.9f);
        Assert.False(light.light.activeSelf);
        Engine.Run(0.2f);
        Assert.True(light.light.activeSelf && !candle.activeSelf);
    }

    [Fact]
    public void FusesPowerTheTVAndTheRemoteRunsItsSlideshow()
    {
        var rig = new Rig("fuseControls", "remoteControls");
        var box = Rig.Make("FuseBox").AddComponent<Fusebox>();
        // The fuse box's own AudioSource is kept as the click that each fitted fuse must start.
        var click = Rig.Sound(box.gameObject);
        box.fixedBox = Rig.Sound(Rig.Make("Fixed"));
        var tv = TV();
        box.tv = tv.gameObject;
        box.lightsOn = Rig.Make("LightsOn");
        box.lightsOn.SetActive(false);
        box.lightsOff = Rig.Make("LightsOff");
        // Both fuses sit at z = 1 with hidden renderers. A fitted fuse shows up as its renderer
        // turning on.
        box.fuses = new[] { Rig.Box("Fuse", new Vector3(5, 0, 1)), Rig.Box("Fuse", new Vector3(7, 0, 1)) };
        foreach (var f in box.fuses) f.GetComponent<MeshRenderer>().enabled = false;
        Engine.Step();
        rig.Aim(box.fuses[0].transform.position);
        // A wire is not a fuse, so using it on the first fuse leaves the renderer hidden.
        rig.UseHeld("Wire");
        Assert.False(box.fuses[0].GetComponent<MeshRenderer>().enabled);
        // Takes the wire out of the hand so each CFuse below is the only held item.
        rig.Hand_.transform.GetChild(0).SetParent(null);

        foreach (var fuse in box.fuses)
        {
            var held = rig.Hold(Rig.Make("CFuse"));
            rig.Aim(fuse.transform.position);
            Engine.Step();
            Rig.Click(KeyCode.E);
            // held == null relies on Unity's equality for destroyed objects: fitting the fuse
            // consumes the held item.
            Assert.True(fuse.GetComponent<MeshRenderer>().enabled && held == null && click.isPlaying);
        }
        // Power is checked only after both fuses, so one fuse alone must not be enough for the TV
        // and lights that follow.
        Assert.True(tv.powerIsOn && box.lightsOn.activeSelf && !box.lightsOff.activeSelf);
        Assert.True(tv.noise.activeSelf && !tv.tv.activeSelf && box.fixedBox.isPlaying && tv.transform.GetChild(2).GetComponent<AudioSource>().isPlaying);

        rig.Hold(tv.remote);
        // (0, 0, 1) is the screen's position, so the remote is used while facing the TV.
        rig.Aim(new Vector3(0, 0, 1));
        Engine.Step();
        Rig.Click(KeyCode.E);
        var screen = tv.tv.GetComponent<MeshRenderer>();
        // After 1.05 the screen shows channel1[1]. One more unit of time brings noise, and two
        // more bring back channel1[0]. The slideshow walks the channel and wraps from its last
        // texture to the first, with noise between pictures.
        Engine.Run(1.05f);
        Assert.True(tv.tv.activeSelf && !tv.noise.activeSelf && screen.material.mainTexture == tv.channel1[1]);
        Engine.Run(1);
        Assert.True(tv.noise.activeSelf && !tv.tv.activeSelf);
        Engine.Run(2);
        Assert.Same(tv.channel1[0], screen.material.mainTexture);
        // The number keys switch channels. Three units after each press, the screen shows that
        // channel's first texture.
        Rig.Click(KeyCode.Alpha2);
        Engine.Run(3);
        Assert.Same(tv.channel2[0], screen.material.mainTexture);
        Rig.Click(KeyCode.Alpha1);
        Engine.Run(3);
        Assert.Same(tv.channel1[0], screen.material.mainTexture);
        // After E with the remote, six units pass with the texture stuck at channel1[0] and the
        // noise showing, so the slideshow is stopped.
        Rig.Click(KeyCode.E);
        Engine.Run(6);
        Assert.Same(tv.channel1[0], screen.material.mainTexture);
        Assert.True(tv.noise.activeSelf);

        Rig.Click(KeyCode.E);
        Engine.Run(1.5f);
        Rig.Click(KeyCode.E); // off during a step and on again before it ends: one slideshow runs on
        Engine.Run(0.5f);
        Rig.Click(KeyCode.E);
        Engine.Run(1.5f);
        // The picture index is sampled after the last toggle and must not change over the next two
        // units.
        int shown = tv.curtex;
        Engine.Run(2);
        Assert.Equal(shown, tv.curtex);
    }

    [Fact]
    public void TheTapePlayerTakesATapePlaysItsClipAndEjectsIt()
    {
        var rig = new Rig("VHSControls", "takebackVHSControls");
        // The player sits one unit before the tape player. Its Animation carries an insert clip
        // and an eject clip of 0.5 each.
        var dvd = Rig.Box("DVD", new Vector3(0, 0, 1)).AddComponent<DVD>();
        Rig.Anim(dvd.gameObject, "casette", 0.5f);
        dvd.GetComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "casetteout");
        dvd.VHS = Rig.Make("VHS");
        (dvd.tvon, dvd.tvonright, dvd.tvoff) = (Rig.Make("TVOn"), Rig.Make("TVOnRight"), Rig.Make("TVOff"));
        // Twelve clips cover the indexes the tape names select: "tape2" is expected to play
        // clip[2] and "tape11" clip[11].
        dvd.clip = Enumerable.Range(0, 12).Select(i => Rig.Clip("clip" + i)).ToArray();
        // The tape is a small box so its renderer can be checked after ejecting.
        var tape = rig.Hold(Rig.Box("tape2", Vector3.zero, size: 0.05f));
        Engine.Step();
        Rig.Click();
        Assert.Equal(0, rig.Hand_.transform.childCount);
        // Inserting deactivates the tape and starts the insert animation.
        Assert.True(!tape.activeSelf && dvd.GetComponent<Animation>().isPlaying);
        Assert.True(dvd.tvon.activeSelf && !dvd.tvoff.activeSelf && !dvd.tvonright.activeSelf);
        // 0.6 is just past the 0.5 clip, after which the tape's clip is expected to be playing.
        Engine.Run(0.6f);
        var sound = dvd.GetComponent<AudioSource>();
        Assert.True(sound.clip == dvd.clip[2] && sound.isPlaying);
        // Rig.Clip makes one-second clips, so still playing 1.5 later means the clip was
        // restarted.
        Engine.Run(1.5f);
        Assert.True(sound.isPlaying, "the clip plays again when it ends");

        // A second click ejects: the tape returns to the hand active but with its renderer hidden
        // until the 0.5 eject clip has passed.
        Rig.Click();
        Assert.Same(rig.Hand_.transform, tape.transform.parent);
        Assert.True(tape.activeSelf && !tape.GetComponent<MeshRenderer>().enabled && !sound.isPlaying);
        Assert.True(dvd.tvoff.activeSelf && !dvd.tvon.activeSelf);
        Engine.Run(0.6f);
        Assert.True(tape.GetComponent<MeshRenderer>().enabled);

        // Renaming the same tape makes it the one that switches on tvonright instead of tvon, and
        // selects clip[11].
        tape.name = "tape11";
        Rig.Click();
        Assert.True(dvd.tvonright.activeSelf && !dvd.tvon.activeSelf);
        Engine.Run(0.6f);
        Assert.Same(dvd.clip[11], sound.clip);
    }

    static notebook Notebook(Rig rig)
    {
        // Notebook placed one unit ahead of the camera so a plain click reaches it. The diploma is
        // put far down the same axis, behind it.
        var book = Rig.Box("NOTEBOOK", new Vector3(0, 0, 1)).AddComponent<notebook>();
        book.paperUI = Rig.Make("PaperUI").AddComponent<Canvas>();
        book.paperUI.gameObject.SetActive(false);
        (book.diplomaoff, book.diplomaon, book.done, book.notdone) = (Rig.Make("DiplomaOff"), Rig.Make("DiplomaOn"), Rig.Make("Done"), Rig.Make("NotDone"));
        book.diplomaon.SetActive(false);
        book.done.SetActive(false);
        book.diploma = rig.Item("Diploma", new Vector3(0, 0, 30)).gameObject;
        // Substring(0, 7) yields d, i, p, l, o, m, a. For each letter, a Text named by the letter
        // sits under an object with an InputField, and Set (from GameTest) stores it in the
        // notebook field named by that letter. The notebook test reads the same fields back by
        // name through reflection.
        foreach (var n in "diplomaDIPLOMA".Substring(0, 7))
        {
            var field = Rig.Make(n + "Field");
            field.AddComponent<InputField>();
            Set(book, n.ToString(), Rig.Make(n.ToString(), field).AddComponent<Text>());
        }
        return book;
    }

    [Fact]
    public void FullPlatesStartTheMicrowaveAndItsViewTogglesOnClick()
    {
        var rig = new Rig("paperControls", "ratControls");
        var manager = Rig.Make("Riddle").AddComponent<alliejackpuzzle>();
        manager.sound = Rig.Make("Flicker");
        Rig.Sound(manager.sound);
        manager.lightson = Rig.Make("LightsOn");
        manager.lightsoff = Rig.Make("LightsOff");
        // The notebook only receives canstart here, so it is moved far off to z = 50, away from
        // the camera's line of sight.
        manager.notebook = Notebook(rig).gameObject;
        manager.notebook.transform.position = new Vector3(0, 0, 50);
        // At z = 1.5 the microwave is the first thing on the camera's forward line, so plain
        // clicks reach it.
        var microwave = Rig.Box("Microwave", new Vector3(0, 0, 1.5f));
        manager.microwave = microwave;
        var turn = microwave.AddComponent<turnaround>();
        turn.microlight = Rig.Make("MicroLight");
        turn.microlight.AddComponent<Light>().enabled = false;
        turn.microcam = Rig.Make("MicroCam").AddComponent<Camera>();
        // An inactive PauseManager under a HUD-tagged object, so lookups of that child by the
        // scripts find something.
        Rig.Make("PauseManager", Rig.Make("HUD", tag: "HUD")).SetActive(false);
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        // Places a trigger plate at (x, 0, 10) and creates its food as unparented boxes at the
        // same point, inside the trigger. Food named Cookie0 and up comes first, then Croissant
        // followed by the next index.
        GameObject Plate(string name, float x, int cookies, int croissants)
        {
            var plate = Rig.Box(name, new Vector3(x, 0, 10), size: 1);
            plate.GetComponent<BoxCollider>().isTrigger = true;
            plate.AddComponent<putDownFood>().riddlemanager = manager.gameObject;
            for (int i = 0; i < cookies + croissants; i++) Rig.Box((i < cookies ? "Cookie" : "Croissant") + i, new Vector3(x, 0, 10), size: 0.1f);
            return plate;
        }
        // Allie's plate gets 2 cookies and 5 croissants. The extra cookie at the same spot makes
        // it 3 cookies, which must block her solve while Jack's 4 and 2 count as solved.
        Plate("Allie_Plate", 0, 2, 5);
        var extra = Rig.Box("Cookie", new Vector3(0, 0, 10), size: 0.1f);
        Plate("Jack_Plate", 5, 4, 2);
        Engine.Run(0.5f);
        Assert.True(manager.jacksolved && !manager.aliesolved);
        Assert.False(turn.microlight.GetComponent<Light>().enabled);

        // Moving the extra cookie out of the trigger leaves 2 and 5 on Allie's plate. Two frames
        // later her solve is expected, and with both plates solved the microwave light, notebook
        // and flicker sound start.
        extra.transform.position = new Vector3(0, 0, 20);
        Engine.Step();
        Engine.Step();
        Assert.True(manager.aliesolved && turn.microlight.GetComponent<Light>().enabled);
        Assert.True(manager.notebook.GetComponent<notebook>().canstart && manager.sound.GetComponent<AudioSource>().isPlaying);
        var before = microwave.transform.rotation;
        // After 1.5 the room lights have swapped off and the microwave has turned by more than ten
        // degrees.
        Engine.Run(1.5f);
        Assert.True(!manager.lightson.activeSelf && manager.lightsoff.activeSelf);
        Assert.True(Quaternion.Angle(before, microwave.transform.rotation) > 10);

        Rig.Click();
        // Crosshair child 1 is the interact crosshair. The first click switches to the microwave
        // camera and hides the player and that crosshair; the second restores them.
        Assert.True(turn.microcam.gameObject.activeSelf && !rig.Player.activeSelf && !rig.Crosshair.transform.GetChild(1).gameObject.activeSelf);
        Rig.Click();
        Assert.True(!turn.microcam.gameObject.activeSelf && rig.Player.activeSelf && rig.Crosshair.transform.GetChild(1).gameObject.activeSelf);

        // The food stays at x = 5 while the plate moves away, so Jack's solve must be undone.
        GameObject.Find("Jack_Plate").transform.position = new Vector3(5, 0, 40);
        Engine.Step();
        Assert.False(manager.jacksolved);
    }

    [Fact]
    public void TheNotebookCodeShowsTheDiploma()
    {
        var rig = new Rig("paperControls", "ratControls");
        var book = Notebook(rig);
        Engine.Step();
        // Clicking before canstart is set leaves the paper closed.
        Rig.Click();
        Assert.False(book.paperUI.gameObject.activeSelf);
        book.canstart = true;
        Rig.Click();
        // Opening the paper frees the cursor and stops the player's movement; the right mouse
        // button closes it and restores movement.
        Assert.True(book.paperUI.gameObject.activeSelf && Cursor.visible && !rig.Player.GetComponent<FirstPersonController>().enabled);
        Rig.Click(KeyCode.Mouse1);
        Assert.True(!book.paperUI.gameObject.activeSelf && rig.Player.GetComponent<FirstPersonController>().enabled);

        // Writes one letter of the word into each of the seven Text fields, taken in the order d,
        // i, p, l, o, m, a, then runs CheckCode. "DIPLOMO" differs only in the last letter and
        // must show nothing.
        void Type(string word)
        {
            for (int k = 0; k < 7; k++) ((Text)typeof(notebook).GetField("diploma".Substring(k, 1)).GetValue(book)).text = word.Substring(k, 1);
            book.CheckCode();
        }
        Type("DIPLOMO");
        Assert.False(book.diplomaon.activeSelf || book.done.activeSelf);
        Type("DIPLOMA");
        Assert.True(book.diplomaon.activeSelf && !book.diplomaoff.activeSelf && book.done.activeSelf && !book.notdone.activeSelf);
        // book.a's parent holds the InputField; the solved code makes that field read-only.
        Assert.False(book.a.transform.parent.GetComponent<InputField>().interactable);
    }

    [Fact]
    public void TheRatEatsOnlyAfterTheDiplomaIsExaminedAndTheDoorOpens()
    {
        var rig = new Rig();
        // The diploma is a full examinable item far away; only its IsAlreadyExamined flag matters
        // to the rat.
        var diploma = rig.Item("Diploma", new Vector3(0, 0, 30));
        var rat = Rig.Box("RAT", new Vector3(0, 0, 1)).AddComponent<checkfordiploma>();
        rat.diploma = diploma.gameObject;
        rat.doorHinge = Rig.Make("Hinge").transform;
        var doorSound = Rig.Sound(rat.doorHinge.gameObject);
        rat.eatratcam = Rig.Make("eatratcam");
        rat.eatratcam.transform.position = new Vector3(0, 0.5f, 0.5f);
        rat.eatratcam.AddComponent<Camera>().enabled = false;
        rat.eatratcam.AddComponent<AudioListener>().enabled = false;
        Rig.Sound(rat.eatratcam);
        var eat = Rig.Anim(rat.eatratcam, "eatrat", 3);
        rat.eatratcam.SetActive(false);
        Engine.Step();
        // Pressing E while the diploma is unexamined must not start the eating cutscene.
        Rig.Click(KeyCode.E);
        Engine.Run(2);
        Assert.False(rat.eatted || rat.eatratcam.activeSelf);

        diploma.IsAlreadyExamined = true;
        Engine.Step();
        // Once the diploma is examined, one frame is enough for the rat to be tagged as openable.
        Assert.Equal("Openable", rat.tag);
        Rig.Click(KeyCode.E);
        // 1.5 after E, the player is off and the cutscene camera plays its three-second clip. By
        // 4.5 the clip has stopped and not restarted.
        Engine.Run(1.5f);
        Assert.True(!rig.Player.activeSelf && rat.eatratcam.activeSelf && eat.isPlaying);
        Engine.Run(3);
        Assert.False(eat.isPlaying); // the cutscene plays once
        // By 10.5 after E, the player is back with the camera at its start pose and both
        // controllers on. The door hinge has swung to -90 degrees of yaw, within one degree.
        Engine.Run(6);
        Assert.True(rig.Player.activeSelf && !rat.eatratcam.activeSelf);
        Assert.Equal(Vector3.zero, rig.Camera.transform.position);
        Assert.True(rig.Player.GetComponent<FirstPersonController>().enabled && rig.Player.GetComponent<SmartInputManager>().enabled);
        Assert.True(doorSound.isPlaying);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, -90, 0), rat.doorHinge.rotation), 1);
        Engine.Run(3);
        // The rat component is destroyed three units later; Unity's equality makes a destroyed
        // object compare equal to null.
        Assert.True(rat == null);
    }

    static void Type(KeyCode key)
    {
        // Gives the key as typed text before pressing it: KeyCode.X yields "x". Return and
        // Backspace give no text and act only through their key codes.
        Input.inputString = key == KeyCode.Return || key == KeyCode.Backspace ? "" : key.ToString().ToLower();
        Rig.Click(key);
    }

    [Fact]
    public void TheLaptopTakesThePasswordThenTheAnswerAndShowsTheTape()
    {
        // Stored volume that the revealed tape's AudioSource must copy, checked at the end.
        PlayerPrefs.SetFloat("SFXVolume", 0.4f);
        var rig = new Rig("laptopControls", "gobacklaptopControls");
        var laptop = Rig.Box("laptop", new Vector3(0, 0, 1)).AddComponent<laptop>();
        laptop.laptopcam = Rig.Make("LaptopCam");
        laptop.laptopcam.transform.position = new Vector3(0, 0, 0.5f);
        laptop.blank = Rig.Make("Blank");
        laptop.blank.AddComponent<SpriteRenderer>();
        // Seven sprites show an entry of zero to six characters: after typing X and Y the display
        // is codetext[2], after Backspace codetext[1].
        laptop.codetext = Enumerable.Range(0, 7).Select(i => new Sprite()).ToArray();
        laptop.puzzletext = Enumerable.Range(0, 7).Select(i => new Sprite()).ToArray();
        laptop.enterpasgm = Rig.Make("EnterPassword");
        laptop.chatol = Rig.Make("Chat");
        laptop.chatol.AddComponent<SpriteRenderer>();
        laptop.chatol.SetActive(false);
        laptop.VHS = Rig.Make("VHS");
        laptop.VHS.AddComponent<AudioSource>();
        laptop.VHS.SetActive(false);
        Engine.Step();
        Rig.Click();
        Engine.Run(0.5f);
        Assert.True(!rig.Player.GetComponent<FirstPersonController>().enabled && !rig.Crosshair.activeSelf);
        // The laptop camera sits at z = 0.5; past 0.3 after half a unit means the view has moved
        // toward it.
        Assert.True(rig.Camera.transform.position.z > 0.3f);

        var blank = laptop.blank.GetComponent<SpriteRenderer>();
        foreach (var k in new[] { KeyCode.X, KeyCode.Y }) Type(k);
        Assert.Same(laptop.codetext[2], blank.sprite);
        Type(KeyCode.Backspace);
        Assert.Same(laptop.codetext[1], blank.sprite);
        // Return with a wrong entry empties it back to codetext[0] and keeps the chat hidden.
        Type(KeyCode.Return);
        Assert.Same(laptop.codetext[0], blank.sprite);
        Assert.False(laptop.chatol.activeSelf);
        foreach (var k in new[] { KeyCode.I, KeyCode.P, KeyCode.N, KeyCode.T, KeyCode.S, KeyCode.V, KeyCode.Return }) Type(k);
        Assert.True(laptop.chatol.activeSelf && !laptop.enterpasgm.activeSelf);
        // The chat step takes a second typed word; it must reveal the tape and close the chat.
        foreach (var k in new[] { KeyCode.E, KeyCode.L, KeyCode.E, KeyCode.V, KeyCode.E, KeyCode.N, KeyCode.Return }) Type(k);
        Assert.True(laptop.puzzlesolved && laptop.VHS.activeSelf && !laptop.chatol.activeSelf);
        Assert.Equal(0.4f, laptop.VHS.GetComponent<AudioSource>().volume);

        Rig.Click(KeyCode.Mouse1);
        Engine.Run(0.1f);
        Assert.True(rig.Player.GetComponent<FirstPersonController>().enabled && rig.Player.GetComponent<SmartInputManager>().enabled && rig.Crosshair.activeSelf);
        // Closing with the right button puts the camera back at the origin and gives control back.
        Assert.Equal(Vector3.zero, rig.Camera.transform.position);
    }

    /// <summary>
    /// Builds the card puzzle in a fresh scene and places cards S, O and N on spots under holders
    /// s, o and n. Whether the tape object starts active decides if the door may open.
    /// </summary>
    static cardpuzzle Cards(bool tapeShown)
    {
        Engine.Reset();
        var rig = new Rig("CardControls");
        Rig.Make("Interact").AddComponent<Interact>();
        var puzzle = Rig.Make("Cards").AddComponent<cardpuzzle>();
        puzzle.vhs = Rig.Make("VHS");
        puzzle.vhs.SetActive(tapeShown);
        puzzle.door = Rig.Make("Door");
        Rig.Anim(puzzle.door);
        Rig.Sound(puzzle.door);
        var holders = "son".Select(c => Rig.Make(c.ToString(), puzzle.gameObject)).ToArray();
        (puzzle.s, puzzle.o, puzzle.n) = (holders[0], holders[1], holders[2]);
        // Each spot is a child of its holder, two units apart along x at z = 3, so PlaceOn can aim
        // at each from one unit away.
        var spots = holders.Select((h, i) => Rig.Box("CardSpot", new Vector3(i * 2, 0, 3), parent: h)).ToArray();
        Engine.Step();
        for (int i = 0; i < 3; i++) rig.PlaceOn(spots[i], "Card" + "SON"[i]);
        return puzzle;
    }

    [Fact]
    public void CardsInTheirSlotsOpenTheDoorOnceTheTapeShows()
    {
        var puzzle = Cards(false);
        Assert.False(puzzle.door.GetComponent<Animation>().isPlaying);
        // Without the tape the door stays shut, but the card still lands under its spot, the
        // holder's first child.
        Assert.Equal("CardN", puzzle.n.transform.GetChild(0).GetChild(0).name);

        puzzle = Cards(true);
        Assert.True(puzzle.door.GetComponent<Animation>().isPlaying && puzzle.door.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheSuitcaseOpensAtSevenOneSixNine()
    {
        var rig = new Rig("laptopControls", "gobacklaptopControls");
        // The cube is the clickable box one unit ahead. The suitcase object with the animation is
        // separate, and the cube hides while the close-up is open.
        var cube = Rig.Box("Suitcasecube", new Vector3(0, 0, 1));
        var suitcase = Rig.Make("Suitcase").AddComponent<suitcase>();
        var anim = Rig.Anim(suitcase.gameObject);
        suitcase.suitcasecube = cube;
        suitcase.suitcasecam = Rig.Make("SuitcaseCam");
        suitcase.suitcasecam.transform.position = new Vector3(0, 0, 0.3f);
        // Four small spinners 0.3 apart along x, from -0.45 to 0.45, at z = 1.2. MouseAt turns
        // each position into a screen point to click.
        var spinners = Enumerable.Range(1, 4).Select(i => Rig.Box("SpinnerCode" + i, new Vector3(-0.45f + 0.3f * (i - 1), 0, 1.2f), size: 0.1f)).ToArray();
        // Starting the last spinner at 9 shows that one click wraps it to 0.
        suitcase.SpinnerCode4 = 9;
        Engine.Step();
        void Spin(int spinner, int times)
        {
            Rig.MouseAt(spinners[spinner - 1].transform.position);
            for (int i = 0; i < times; i++) Rig.Click();
        }
        Rig.Click();
        Engine.Step();
        Assert.True(!cube.activeSelf && Cursor.visible && !rig.Player.GetComponent<FirstPersonController>().enabled);
        Spin(4, 1);
        Assert.Equal(0, suitcase.SpinnerCode4);
        // One click turns a spinner by 36 degrees, a tenth of a turn for ten digits.
        Assert.Equal(36f, spinners[3].transform.eulerAngles.y, 1);
        Rig.Click(KeyCode.Mouse1);
        Engine.Run(1.1f);
        // Closing with the right button restores the cube and the player, and the animation stays
        // off because the code was not met.
        Assert.True(cube.activeSelf && rig.Player.GetComponent<FirstPersonController>().enabled && !anim.isPlaying);
        Assert.Equal(Vector3.zero, rig.Camera.transform.position);

        Rig.MouseAt(new Vector3(0, 0, 1));
        Rig.Click();
        Engine.Run(1); // reopened at once, the close-up holds
        Assert.True(!cube.activeSelf && !rig.Player.GetComponent<FirstPersonController>().enabled);
        Spin(1, 7);
        Spin(2, 1);
        Spin(3, 6);
        // Spinner 4 is at 0 after the wrap, so eight clicks bring it to 8. The combination is then
        // 7, 1, 6, 8, and nothing opens yet.
        Spin(4, 8);
        Assert.True(rig.Player.GetComponent<SmartInputManager>().enabled == false && !anim.isPlaying);
        // The ninth click makes 7169. 1.1 later the animation plays, input is back, and the cube
        // stays hidden.
        Spin(4, 1);
        Engine.Run(1.1f);
        Assert.True(anim.isPlaying && rig.Player.GetComponent<SmartInputManager>().enabled && !cube.activeSelf);
    }

    [Fact]
    public void TheWallKeypadUnlocksAtItsCode()
    {
        var rig = new Rig("keyPadControls");
        var pad = Rig.Box("CODE", new Vector3(0, 0, 1)).AddComponent<fixedkeypad>();
        // working is set so the pad accepts input.
        pad.working = true;
        pad.DisplayText = Rig.Make("Display").AddComponent<Text>();
        pad.padcam = Rig.Make("PadCam");
        pad.padcam.transform.position = new Vector3(0, 0, 0.5f);
        pad.gobackcontrols = Rig.Make("GoBack");
        pad.door1 = Rig.Make("Door");
        Rig.Anim(pad.door1);
        var doorSound = Rig.Sound(pad.door1);
        var keys = "0123456789".Select(c => c.ToString()).Concat(new[] { "CLEAR", "SUBMIT" }).ToArray();
        // Twelve small buttons 0.1 apart along x at z = 1.5: "0" at -0.55, "9" at 0.35, CLEAR at
        // 0.45 and SUBMIT at 0.55.
        var buttons = keys.Select((k, i) => Rig.Box("Button" + k, new Vector3(-0.55f + 0.1f * i, 0, 1.5f), size: 0.05f)).ToArray();
        for (int i = 0; i < keys.Length; i++)
        {
            var b = buttons[i].AddComponent<fixedbutton>();
            b.ButtonValue = keys[i];
            b.myCodeController = pad;
        }
        // Clicks the buttons named in the space-separated sequence, each found by its position in
        // keys.
        void Enter(string sequence)
        {
            foreach (var k in sequence.Split(' '))
            {
                Rig.MouseAt(buttons[System.Array.IndexOf(keys, k)].transform.position);
                Rig.Click();
            }
        }
        Engine.Step();
        Rig.Click(KeyCode.E);
        Engine.Step();
        // Opening the pad frees the cursor, stops input and turns off the pad's own collider so
        // clicks reach the buttons.
        Assert.True(Cursor.visible && !rig.Player.GetComponent<SmartInputManager>().enabled && !pad.GetComponent<BoxCollider>().enabled);
        // CLEAR wipes the "12" typed before it, leaving only "24".
        Enter("1 2 CLEAR 2 4");
        Assert.Equal("24", pad.DisplayText.text);
        Enter("SUBMIT");
        Assert.Equal("DENIED", pad.DisplayText.text);
        // After DENIED, new digits start a fresh entry instead of adding to the old one.
        Enter("2 4 9 7");
        Assert.Equal("2497", pad.DisplayText.text);
        Enter("SUBMIT");
        Assert.Equal("UNLOCKED", pad.DisplayText.text);
        // One frame after UNLOCKED the door animation and sound run and the player's control and
        // cursor lock are back.
        Engine.Step();
        Assert.True(pad.door1.GetComponent<Animation>().isPlaying && doorSound.isPlaying);
        Assert.True(rig.Player.GetComponent<SmartInputManager>().enabled && Cursor.lockState == CursorLockMode.Locked);
        Assert.Equal(Vector3.zero, rig.Camera.transform.position);
    }
}
