/*
 * Drives the player-side scripts through a stepped engine loop and checks the scene state that
 * results. The scripts cover examining and carrying items, refused drops, drawers and closets,
 * head bob, the flashlight, camera drift, light flicker, the lighter, screen textures, the safe
 * zone, the cabin door, the key door and the curtain. Each test builds its scene with Rig helpers
 * and advances time with Engine.Step or Engine.Run. It feeds input through Input and Rig.Click,
 * then asserts on transforms, component flags and audio. Drawer and Interactor are shared builders
 * for the drawer and closet tests, and Set writes their fields by name.
 */
using SmartFPController;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void ExamineShowsTheCopyRevealsTheNameAndRightClickRestores()
    {
        var rig = new Rig();
        var turn = rig.ExamCam.GetComponent<ES_ExamineRotation>();
        // A speed of 1 on both axes makes the copy turn by exactly the axis value, which is why a
        // Mouse X of 30 below expects a yaw of 30 degrees.
        turn.speedx = turn.speedy = 1;
        var item = rig.Item("Mug", new Vector3(0, 0, 1));
        // The reveal wait of 1 second is why the name is checked after running 1.05 seconds rather
        // than right after the click.
        item.RevailWait = 1;
        item.clue = true;
        // The copy is captured before any step, so every later assert inspects that same object
        // while it is shown and hidden again.
        var copy = item.TargetExaminableObject;
        // Two steps run before the check so the crosshair and the examine prompt have been updated
        // for the item one unit ahead.
        Engine.Step();
        Engine.Step();
        Assert.True(rig.Raycast.interact_Crosshair.activeSelf && Rig.Alpha("examineControls") > 0);

        // A left click starts examining. The test expects the original hidden and the copy shown
        // with the very same mesh and material instances. It also expects the world camera
        // blurred, the first-person controller off and physics auto-simulation paused.
        Rig.Click();
        Assert.True(copy.activeInHierarchy && !item.gameObject.activeSelf);
        Assert.Same(item.GetComponent<MeshFilter>().mesh, copy.GetComponent<MeshFilter>().mesh);
        Assert.Same(item.GetComponent<MeshRenderer>().material, copy.GetComponent<MeshRenderer>().material);
        Assert.True(rig.Camera.GetComponent<Blur>().enabled && !rig.Player.GetComponent<FirstPersonController>().enabled);
        Assert.False(Physics.autoSimulation);
        Engine.Run(1.05f);
        Assert.Equal("Mug", Rig.Prompt("itemName").GetComponent<Text>().text);
        Assert.True(item.IsAlreadyExamined);
        Assert.False(rig.Raycast.GetComponent<AudioSource>().isPlaying, "no clue sound off normal difficulty");

        // One step with Mouse X at 30 must yield a yaw of 30 on the copy. The axis is set back to
        // 0 before scrolling so only the zoom changes in the next steps.
        Input.SetAxis("Mouse X", 30);
        Engine.Step();
        Assert.Equal(30f, copy.transform.eulerAngles.y, 2);
        Input.SetAxis("Mouse X", 0);
        // Scroll values of plus and minus 100 go far past any single step's change, so the
        // expected 60 and 20 are the bounds the examine camera's field of view is held within.
        Input.SetAxis("Mouse ScrollWheel", 100);
        Engine.Step();
        Assert.Equal(60f, rig.ExamCam.GetComponent<Camera>().fieldOfView);
        Input.SetAxis("Mouse ScrollWheel", -100);
        Engine.Step();
        Assert.Equal(20f, rig.ExamCam.GetComponent<Camera>().fieldOfView);

        // A right click undoes each part of examining and also disables the rotation script, so
        // mouse input no longer turns the copy.
        Rig.Click(KeyCode.Mouse1);
        Assert.True(item.gameObject.activeSelf && !copy.activeSelf);
        Assert.True(!rig.Camera.GetComponent<Blur>().enabled && rig.Player.GetComponent<FirstPersonController>().enabled);
        Assert.True(Physics.autoSimulation && !turn.enabled);
    }

    [Fact]
    public void CluesSoundOnlyOnNormalDifficulty()
    {
        var rig = new Rig();
        // This WinnerID object with setDif(true) is the only change from the first test, and with
        // it the clue sound is playing one step after the click.
        Rig.Make("WinnerID", tag: "WinnerID").AddComponent<winnerId>().setDif(true);
        var item = rig.Item("Mug", new Vector3(0, 0, 1));
        item.clue = true;
        Engine.Step();
        Engine.Step();
        Rig.Click();
        Engine.Step();
        Assert.True(rig.Raycast.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AnItemWithNoCopyOnlySaysSoAndKeepsPhysicsRunning()
    {
        var rig = new Rig();
        // With examinable false, the click is expected to play only the CantExamine clip and leave
        // the item, physics and controller exactly as they were.
        var item = rig.Item("Rock", new Vector3(0, 0, 1), examinable: false);
        Engine.Step();
        Engine.Step();
        Rig.Click();
        var sound = rig.Raycast.GetComponent<AudioSource>();
        Assert.True(sound.clip == rig.Raycast.CantExamine && sound.isPlaying);
        Assert.True(Physics.autoSimulation && item.gameObject.activeSelf);
        Assert.True(rig.Player.GetComponent<FirstPersonController>().enabled);
    }

    [Fact]
    public void EPicksAnItemUpAndRightClickDropsIt()
    {
        var rig = new Rig();
        // The single step before E lets the raycast pick the mug as its target.
        var item = rig.Item("Mug", new Vector3(0, 0, 1)).gameObject;
        Engine.Step();
        // Pressing E is expected to parent the item to the hand and move it to the Hand layer. It
        // also makes the body kinematic and the collider a trigger, enables the hand camera, and
        // places the item at the hand, tilted -35 degrees about x.
        Rig.Click(KeyCode.E);
        Assert.Same(rig.Hand_.transform, item.transform.parent);
        Assert.Equal(Rig.Hand, item.layer);
        Assert.True(item.GetComponent<Rigidbody>().isKinematic && item.GetComponent<BoxCollider>().isTrigger && rig.Raycast.handCam.enabled);
        Assert.Equal(0f, Vector3.Distance(rig.Hand_.transform.position, item.transform.position), 3);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(-35, 0, 0), item.transform.rotation), 1);

        // A right click drop reverses each of those changes and returns the item to the Interact
        // layer.
        Rig.Click(KeyCode.Mouse1);
        Assert.Null(item.transform.parent);
        Assert.Equal(Rig.Interact, item.layer);
        Assert.False(item.GetComponent<Rigidbody>().isKinematic || item.GetComponent<BoxCollider>().isTrigger || rig.Raycast.handCam.enabled);
    }

    [Fact]
    public void EWhileExaminingTakesTheItem()
    {
        var rig = new Rig();
        var item = rig.Item("Mug", new Vector3(0, 0, 1));
        Engine.Step();
        Engine.Step();
        Rig.Click();
        // E pressed during an examination takes the original into the hand, hides the copy and
        // gives physics and the controller back in one action.
        Rig.Click(KeyCode.E);
        Assert.Same(rig.Hand_.transform, item.transform.parent);
        Assert.True(item.gameObject.activeSelf && !item.TargetExaminableObject.activeSelf);
        Assert.True(Physics.autoSimulation && rig.Player.GetComponent<FirstPersonController>().enabled);
    }

    [Fact]
    public void ADropIsRefusedWhileTheItemOrTheHandTouchesSomething()
    {
        var rig = new Rig();
        // The wall is created at the held item's position so it overlaps the item while it sits in
        // the hand.
        var item = rig.Hold(rig.Item("Mug", Vector3.zero).gameObject);
        var wall = Rig.Box("Wall", item.transform.position);
        Engine.Step();
        // With the overlap present, the drop is refused, the item stays parented to the hand and
        // the drop icon is visible.
        Rig.Click(KeyCode.Mouse1);
        Assert.Same(rig.Hand_.transform, item.transform.parent);
        Assert.True(Rig.Alpha("dropIcon") > 0);

        // The wall is moved far off and a tiny layer 10 box is placed on the hand itself. Since
        // the item reports touched false, the refusal that follows comes from the hand's contact
        // alone.
        wall.transform.position = new Vector3(0, 0, 50);
        var shelf = Rig.Box("Shelf", rig.Hand_.transform.position, layer: 10, size: 0.01f);
        Engine.Step();
        Assert.False(item.GetComponent<ES_InteractObject>().touched);
        Rig.Click(KeyCode.Mouse1);
        Assert.Same(rig.Hand_.transform, item.transform.parent);

        // Once the shelf is moved away, nothing touches either the item or the hand, and the same
        // right click drops the item.
        shelf.transform.position = new Vector3(0, 0, 60);
        Engine.Step();
        Rig.Click(KeyCode.Mouse1);
        Assert.Null(item.transform.parent);
    }

    /// <summary>
    /// Builds a box one unit ahead with an InteractiveObject whose private fields are written
    /// through Set. Movement 0 slides between the two positions and movement 1 turns to the open
    /// rotation, per the tests below, with a 0.5 second animation.
    /// </summary>
    static InteractiveObject Drawer(int movement, Vector3 closed, Vector3 open, int layer = 0)
    {
        var drawer = Rig.Box("Drawer", new Vector3(0, 0, 1), layer);
        var io = drawer.AddComponent<InteractiveObject>();
        Set(io, "movementType", movement);
        Set(io, "closedPosition", closed);
        Set(io, "openPosition", open);
        Set(io, "animationTime", 0.5f);
        io.drawerclip = Rig.Clip("drawer");
        io.closetclip = Rig.Clip("closet");
        return io;
    }

    /// <summary>
    /// The interact range of 2 covers the drawer one unit in front of the player, and the
    /// interactor reads its target through the rig's raycast object.
    /// </summary>
    static void Interactor(Rig rig)
    {
        var interactor = Rig.Make("Interactor").AddComponent<Interactor>();
        interactor.raycast = rig.Raycast.gameObject;
        Set(interactor, "interactRange", 2f);
    }

    [Fact]
    public void ClicksSlideADrawerOpenAndShut()
    {
        // With an SFX volume of 0.3 the drawer sound is expected at 0.6. With 0.9 below it is
        // expected at 1, so the volume follows twice the setting, held to at most 1.
        PlayerPrefs.SetFloat("SFXVolume", 0.3f);
        var rig = new Rig();
        Interactor(rig);
        var drawer = Drawer(0, new Vector3(0, 0, 1), new Vector3(0, 0, 1.2f));
        Engine.Step();
        Rig.Click();
        var sound = drawer.GetComponent<AudioSource>();
        Assert.True(sound.clip == drawer.drawerclip && sound.isPlaying);
        Assert.Equal(0.6f, sound.volume, 3);
        // At 0.3 seconds into the 0.5 second slide the drawer must be strictly between its closed
        // z of 1 and open z of 1.2. After 0.6 seconds in total it must sit at 1.2.
        Engine.Run(0.3f);
        Assert.InRange(drawer.transform.localPosition.z, 1.01f, 1.19f);
        Engine.Run(0.3f);
        Assert.Equal(1.2f, drawer.transform.localPosition.z, 3);
        Rig.Click();
        Engine.Run(0.6f);
        Assert.Equal(1f, drawer.transform.localPosition.z, 3);

        PlayerPrefs.SetFloat("SFXVolume", 0.9f);
        // This click reopens the drawer, so after the next 0.6 second run it is fully open and the
        // click after that must close it.
        Rig.Click();
        Assert.Equal(1f, sound.volume);

        // Removing the AudioSource checks that the slide does not depend on having a sound to
        // play.
        Object.Destroy(sound);
        Engine.Run(0.6f);
        Rig.Click(); // with no sound left it still slides shut
        Engine.Run(0.6f);
        Assert.Equal(1f, drawer.transform.localPosition.z, 3);
    }

    [Fact]
    public void AClickTurnsAClosetOpen()
    {
        var rig = new Rig();
        Interactor(rig);
        // Movement type 1 turns the closet to a yaw of 90 within 0.6 seconds and chooses the
        // closet clip instead of the drawer clip.
        var closet = Drawer(1, Vector3.zero, new Vector3(0, 90, 0));
        Engine.Step();
        Rig.Click();
        Engine.Run(0.6f);
        Assert.Equal(90f, closet.transform.localRotation.eulerAngles.y, 1);
        Assert.True(closet.GetComponent<AudioSource>().clip == closet.closetclip);
    }

    [Fact]
    public void DrawersIgnoreClicksWhileAnItemIsTargetedOrOnLayerEight()
    {
        var rig = new Rig();
        Interactor(rig);
        var drawer = Drawer(0, new Vector3(0, 0, 1), new Vector3(0, 0, 1.2f));
        Engine.Step();
        // The raycast script is disabled so the hand-set raycasted_obj is not overwritten. While
        // it holds any object, the drawer ignores the click.
        rig.Raycast.enabled = false;
        rig.Raycast.raycasted_obj = Rig.Make("Target");
        Rig.Click();
        Engine.Run(0.6f);
        Assert.Equal(1f, drawer.transform.localPosition.z, 3);

        rig.Raycast.raycasted_obj = null;
        // With no target, moving the drawer to layer 8 also makes it ignore the click, so it stays
        // at z 1.
        drawer.gameObject.layer = 8;
        Rig.Click();
        Engine.Run(0.6f);
        Assert.Equal(1f, drawer.transform.localPosition.z, 3);
    }

    [Fact]
    public void HeadBobsWhileWalkingAndSettlesWhenStill()
    {
        var bob = Rig.Make("Head").AddComponent<Headbobber>();
        Input.SetAxis("Vertical", 1);
        Engine.Step();
        Engine.Step();
        Engine.Step();
        // After three walking steps the head's height has moved away from its rest of 2 but stays
        // within 0.2 of it.
        Assert.NotEqual(2f, bob.transform.localPosition.y);
        Assert.InRange(bob.transform.localPosition.y, 1.8f, 2.2f);
        Input.SetAxis("Vertical", 0);
        Engine.Step();
        // A single step with no vertical input returns the height to exactly 2.
        Assert.Equal(2f, bob.transform.localPosition.y);
    }

    [Fact]
    public void FlashlightFollowsTheCamera()
    {
        // The flashlight looks up its camera by the MainCamera tag, so the camera needs that tag.
        var cam = Rig.Make("Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();
        var light = Rig.Make("Flashlight").AddComponent<Flashlight>();
        light.transform.position = new Vector3(1, 0, 0);
        Engine.Step();
        cam.transform.position = new Vector3(0, 0, 5);
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Step();
        // After one step the light is expected at the camera's z of 5 with x 1.35. Its rotation is
        // expected 80 to 89.9 degrees from the camera's 90 degree yaw, so it turns only partway in
        // one step.
        Assert.Equal(0f, Vector3.Distance(new Vector3(1.35f, 0, 5), light.transform.position), 3);
        Assert.InRange(Quaternion.Angle(light.transform.rotation, cam.transform.rotation), 80f, 89.9f);
    }

    [Fact]
    public void CameraMovementMovesBySpeedPerSecond()
    {
        // At speeds 2 on x and -1 on z, one second of running is expected to move the object to
        // (2, 0, -1), to two decimal places.
        var mover = Rig.Make("Camera").AddComponent<CameraMovement>();
        mover.cameraMoveSpeed_x = 2;
        mover.cameraMoveSpeed_z = -1;
        Engine.Run(1);
        Assert.Equal(0f, Vector3.Distance(new Vector3(2, 0, -1), mover.transform.position), 2);
    }

    [Fact]
    public void FlickerKeepsTheLightsInRangeAndSwapsToTheLowLightWhenDim()
    {
        // A fixed seed makes the 600-step run repeat exactly, so the final check that a swap
        // happened gives the same result every run.
        Random.InitState(3);
        var f = Rig.Make("Lights").AddComponent<flicker>();
        f.allylight = Rig.Make("Ally");
        f.upperlight = Rig.Make("Upper");
        f.lowlight = Rig.Make("Low");
        foreach (var l in new[] { f.allylight, f.upperlight, f.lowlight }) l.AddComponent<Light>();
        bool swapped = false;
        for (int i = 0; i < 600; i++)
        {
            Engine.Step();
            float intensity = f.allylight.GetComponent<Light>().intensity;
            // In every step the intensity stays within 0.8 to 1.52 and the upper light copies it
            // exactly. Whenever the ally light is off, the low light must be on and the intensity
            // below 1.
            Assert.InRange(intensity, 0.8f, 1.52f);
            Assert.Equal(intensity, f.upperlight.GetComponent<Light>().intensity);
            if (!f.allylight.activeSelf)
            {
                swapped = true;
                Assert.True(f.lowlight.activeSelf && intensity < 1);
            }
        }
        Assert.True(swapped);
    }

    [Fact]
    public void LighterShowsItsFlameOnlyInTheHand()
    {
        var lighter = Rig.Make("Lighter").AddComponent<lighter>();
        // The flame is a child of the lighter, hidden while the lighter is on its default layer
        // and shown once it moves to the Hand layer.
        var flame = Rig.Make("Flame", lighter.gameObject);
        Engine.Step();
        Assert.False(flame.activeSelf);
        lighter.gameObject.layer = Rig.Hand;
        Engine.Step();
        Assert.True(flame.activeSelf);
    }

    [Fact]
    public void ScreenColorSetsTheTextureOfItsMaterialSlot()
    {
        var tex = new Texture2D(2, 2);
        var tv = Rig.Make("TV").AddComponent<MeshRenderer>();
        tv.materials = new[] { new Material(), new Material() };
        var set = tv.gameObject.AddComponent<setscreencolor>();
        set.tex = tex;
        // With tv set, the texture goes into material slot 0. Without it, as on the screen below,
        // the texture goes into slot 1, and the other slot keeps a null texture.
        set.tv = true;
        var screen = Rig.Make("Screen").AddComponent<MeshRenderer>();
        screen.materials = new[] { new Material(), new Material() };
        screen.gameObject.AddComponent<setscreencolor>().tex = tex;
        Engine.Step();
        Assert.True(tv.materials[0].mainTexture == tex && tv.materials[1].mainTexture == null);
        Assert.True(screen.materials[1].mainTexture == tex && screen.materials[0].mainTexture == null);
    }

    [Fact]
    public void SafeZoneMovesThePlayerToItsFirstChild()
    {
        var rig = new Rig();
        var zone = Rig.Make("SafeZone");
        zone.transform.position = new Vector3(10, 0, 0);
        // The trigger zone sits at x 10 and its first child at x 20. Moving the player into the
        // zone must move the player to that child's position after one step.
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<SAFEZONE>();
        Rig.Make("Spot", zone).transform.position = new Vector3(20, 0, 0);
        Engine.Step();
        rig.Player.transform.position = new Vector3(10, 0, 0);
        Engine.Step();
        Assert.Equal(new Vector3(20, 0, 0), rig.Player.transform.position);
    }

    [Fact]
    public void CabinDoorOpensOnceTheRopeIsGoneAndWaitsForThePlayer()
    {
        var rig = new Rig();
        // The player starts a metre behind the door, whose 1 by 2 by 0.2 trigger is centred at z
        // 0.3.
        rig.Player.transform.position = new Vector3(0, -1, -1);
        Rig.Make("Interact").AddComponent<Interact>();
        var rope = Rig.Make("Rope", tag: "Rope");
        var door = Rig.Box("CabinDoor", new Vector3(0, 0, 0.3f));
        door.tag = "Cabin";
        door.GetComponent<BoxCollider>().size = new Vector3(1, 2, 0.2f);
        door.GetComponent<BoxCollider>().isTrigger = true;
        var cabin = door.AddComponent<CabinInteract>();
        cabin.closedoor = Rig.Clip("close");
        Engine.Step();
        // While an object tagged Rope exists, the click leaves the door at its closed rotation for
        // a full second.
        Rig.Click();
        Engine.Run(1);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, door.transform.rotation));

        // After the rope is destroyed, a click plays the closedoor clip and swings the door to a
        // yaw of -150 within 0.9 seconds.
        Object.Destroy(rope);
        Engine.Step();
        Rig.Click();
        Engine.Step();
        Assert.True(door.GetComponent<AudioSource>().clip == cabin.closedoor && door.GetComponent<AudioSource>().isPlaying);
        Engine.Run(0.9f);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, -150, 0), door.transform.rotation), 1);

        // With the player moved up close, a click does not close the door. Once the player steps
        // back, the door closes within 0.7 seconds without another click.
        rig.Player.transform.position = new Vector3(0, -1, -0.2f);
        Engine.Step();
        Rig.Click();
        Engine.Run(0.5f);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, -150, 0), door.transform.rotation), 1);
        rig.Player.transform.position = new Vector3(0, -1, -1);
        Engine.Run(0.7f);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, door.transform.rotation), 1);
    }

    [Fact]
    public void TheDoorKeyOpensTheDoorAndNothingElseDoes()
    {
        var rig = new Rig("keyControls");
        // The mouse is placed at the screen centre, at the door one unit ahead.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        var door = Rig.Box("Door", new Vector3(0, 0, 1));
        door.AddComponent<openDoorWithKey>();
        door.GetComponent<AudioSource>().clip = Rig.Clip("open");
        // Using a held Knife on the door leaves it shut for a full second.
        var knife = rig.UseHeld("Knife");
        Engine.Run(1);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, door.transform.rotation));

        Object.Destroy(knife);
        // The DoorKey is consumed by use, the door's open sound starts at once, and the door turns
        // to a yaw of -100 within a second.
        var key = rig.UseHeld("DoorKey");
        Assert.True(key == null && door.GetComponent<AudioSource>().isPlaying);
        Engine.Run(1);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, -100, 0), door.transform.rotation), 1);
    }

    [Fact]
    public void ECurtainPlaysItsAnimationOnce()
    {
        new Rig("useControls");
        var curtain = Rig.Box("courtian", new Vector3(0, 0, 1));
        // The clip lasts 2 seconds. A second E at 1 second does not restart it, because the
        // animation has stopped by 2.1 seconds, where a restart would run until 3.
        curtain.AddComponent<Animation>().clip = new AnimationClip { length = 2 };
        curtain.AddComponent<courtianfall>();
        Engine.Step();
        Rig.Click(KeyCode.E);
        Assert.True(curtain.GetComponent<Animation>().isPlaying);
        Engine.Run(1);
        Rig.Click(KeyCode.E);
        Engine.Run(1.1f);
        Assert.False(curtain.GetComponent<Animation>().isPlaying);
    }
}
