/*
 * Runs whole game flows on the stub engine. Each test builds the objects a scene needs with
 * Rig.Make, advances Engine by steps or by seconds, presses keys through Input.Press, and then
 * checks the cursor, which objects are active and the active scene's build index. Player,
 * TimedScene and EndScene build the shared setups; the last two return small holder classes so a
 * test can reach the parts it checks. A load requested through SceneManager only sets a pending
 * index that its EndOfFrame applies, so tests step once more before they check the build index.
 */
using SmartFPController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameFlowTests : GameTest
{
    /// <summary>
    /// Tags the player Player and gives it the controller components that the pause and end tests
    /// expect to be switched off, plus a child camera with a Headbobber, which the pause test
    /// reaches through GetComponentInChildren.
    /// </summary>
    static GameObject Player()
    {
        var player = Rig.Make("Player", tag: "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<FirstPersonController>();
        player.AddComponent<SmartInputManager>();
        Rig.Make("Camera", player).AddComponent<Headbobber>();
        return player;
    }

    [Fact]
    public void PauseMenuFreesTheCursorAndStopsThePlayerUntilClosed()
    {
        // Build index 2 is loaded first, so that the final check for index 0 shows that
        // returnToMenu changed the scene.
        LoadLevel(2);
        var pause = Rig.Make("PauseManager");
        pause.AddComponent<CuroserLock>();
        var menu = pause.AddComponent<PauseMenu>();
        menu.pauseMenu = Rig.Make("PausePanel");
        // The panel starts hidden, so the first SwitchPanel call is expected to open it and the
        // second to close it.
        menu.pauseMenu.SetActive(false);
        var player = Player();
        var crosshair = Rig.Make("Crosshair", tag: "Crosshair");
        // After one step the test expects CuroserLock to be disabled while the cursor stays locked
        // and hidden.
        Engine.Step();
        Assert.False(pause.GetComponent<CuroserLock>().enabled);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));

        menu.SwitchPanel();
        Assert.True(menu.pauseMenu.activeSelf && !crosshair.activeSelf);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        // While the menu is open, the character controller, the first-person controller and the
        // camera's head bob are all expected to be off.
        Assert.False(player.GetComponent<CharacterController>().enabled || player.GetComponent<FirstPersonController>().enabled || player.GetComponentInChildren<Headbobber>().enabled);

        menu.SwitchPanel();
        Assert.True(!menu.pauseMenu.activeSelf && crosshair.activeSelf);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Assert.True(player.GetComponent<CharacterController>().enabled && player.GetComponent<FirstPersonController>().enabled && player.GetComponentInChildren<Headbobber>().enabled);

        menu.returnToMenu();
        Engine.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CursorLockKeepsTheCursorLockedWhileEnabled()
    {
        // No scene is loaded here: a lone CuroserLock is expected to lock and hide the cursor
        // within one step.
        Rig.Make("Lock").AddComponent<CuroserLock>();
        Engine.Step();
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void LevelLoaderShowsTheLoadingScreenThenLoadsTheLevel()
    {
        var loader = Rig.Make("LevelLoader").AddComponent<LevelLoader>();
        loader.LoadingScreen = Rig.Make("LoadingScreen");
        loader.LoadingScreen.SetActive(false);
        loader.sinsCan = new[] { Rig.Make("Pride"), Rig.Make("Greed") };
        Engine.Step();
        // disableOthers is expected to deactivate every object in sinsCan.
        loader.disableOthers();
        Assert.False(loader.sinsCan[0].activeSelf || loader.sinsCan[1].activeSelf);

        loader.LoadChosenLevel(3);
        Assert.True(loader.LoadingScreen.activeSelf);
        // The scene change is expected to wait about two seconds: at 1.9 s the menu, index 0, is
        // still active, and by 2.1 s build index 3 is, which the build settings name gluttony.
        Engine.Run(1.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal("gluttony", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Keeps the objects that TimedScene builds, so a test can check the ones that game over is
    /// expected to change.
    /// </summary>
    sealed class TimedLevel
    {
        public timer Clock;
        public GameObject Player, Crosshair, OverCam, ExamCam, ExamUI;
        public BGMusic Music;
    }

    /// <summary>
    /// Loads the level, sets the difficulty through setDif on a WinnerID-tagged winnerId, then adds
    /// the player, the crosshair, a game-over camera whose Camera, AudioListener and 5-second
    /// animation start disabled, the examine camera and UI, Ambient music with an over clip, a
    /// GameSettings object and the GM-tagged timer.
    /// </summary>
    static TimedLevel TimedScene(int buildIndex, bool normal = false)
    {
        LoadLevel(buildIndex);
        var id = Rig.Make("WinnerID", tag: "WinnerID").AddComponent<winnerId>();
        id.setDif(normal);
        var level = new TimedLevel { Player = Player(), Crosshair = Rig.Make("Crosshair", tag: "Crosshair") };
        level.OverCam = Rig.Make("GameOverCam");
        level.OverCam.AddComponent<Camera>().enabled = false;
        level.OverCam.AddComponent<AudioListener>().enabled = false;
        var anim = level.OverCam.AddComponent<Animation>();
        anim.clip = new AnimationClip { length = 5 };
        anim.enabled = false;
        level.ExamCam = Rig.Make("ExaminableCamera");
        level.ExamUI = Rig.Make("ExamineUI");
        var ambient = Rig.Make("Ambient", tag: "Ambient");
        ambient.AddComponent<AudioSource>();
        level.Music = ambient.AddComponent<BGMusic>();
        // 441000 samples at 44100 Hz give a clip 10 seconds long.
        level.Music.over = AudioClip.Create("over", 441000, 1, 44100, false);
        Rig.Make("GameSettings");
        level.Clock = Rig.Make("GameManager", tag: "GM").AddComponent<timer>();
        // The text's parent, TimerCanvas, is the object the timer test expects to be hidden at
        // game over.
        level.Clock.timerText = Rig.Make("Time", Rig.Make("TimerCanvas")).AddComponent<Text>();
        return level;
    }

    [Fact]
    public void TimerEndsASinLevelAtThirtyMinutes()
    {
        var level = TimedScene(2);
        // 02:05 is 125 seconds, one less than the 126 that the clock has run.
        Engine.Run(126, 1f);
        Assert.Equal("02:05", level.Clock.getText());
        // After 1800 seconds in all the player is still active; only the next one-second step is
        // expected to show 30:00 and end the level.
        Engine.Run(1800 - 126, 1f);
        Assert.True(level.Player.activeSelf);
        Engine.Step(1f);
        Assert.Equal("30:00", level.Clock.getText());
        Assert.False(level.Player.activeSelf || level.Crosshair.activeSelf || level.Clock.timerText.transform.parent.gameObject.activeSelf);
        Assert.False(level.ExamCam.activeSelf || level.ExamUI.activeSelf);
        Assert.True(level.OverCam.GetComponent<Camera>().enabled && level.OverCam.GetComponent<Animation>().isPlaying);
        var music = level.Music.GetComponent<AudioSource>();
        Assert.True(music.clip == level.Music.over && music.isPlaying);

        // At game over R is expected to load the same scene again: the old timer then compares
        // equal to null and index 2 is active.
        Input.Press(KeyCode.R);
        Engine.Step();
        Assert.True(level.Clock == null, "the scene was loaded again");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EscapeAfterTheEndLeavesForTheMenuWithoutTheSettingsObject()
    {
        var level = TimedScene(2);
        Engine.Step();
        // gameover is called directly rather than after 30 minutes; Escape is then expected to
        // load the menu and remove the GameSettings object, so Find returns null.
        level.Clock.gameover();
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.Find("GameSettings"));
    }

    [Fact]
    public void NormalDifficultyAndThePrologNeverRunOut()
    {
        // Build index 3 with setDif(true), and then index 1 with setDif(false), are each expected
        // to keep the player active past the 1800-second limit.
        var level = TimedScene(3, normal: true);
        Engine.Run(1802, 1f);
        Assert.True(level.Player.activeSelf);

        Engine.Reset();
        level = TimedScene(1);
        Engine.Run(1802, 1f);
        Assert.True(level.Player.activeSelf);
    }

    sealed class Ending
    {
        public GameObject Player, Crosshair, Black, WinnerID;
        public timer Clock;
    }

    /// <summary>
    /// Builds a crosshair with a CanvasGroup, a winnerId holding the winner only when one is given,
    /// a GM timer, a Black overlay that starts at alpha 0 with an EndText child, and an end trigger
    /// at z = 10 that points at the overlay. It steps once for start-up, then moves the player into
    /// the trigger and steps again, so a test begins just after the player has entered it.
    /// </summary>
    static Ending EndScene(int buildIndex, string winner)
    {
        LoadLevel(buildIndex);
        var end = new Ending { Player = Player(), Crosshair = Rig.Make("Crosshair", tag: "Crosshair") };
        end.Crosshair.AddComponent<CanvasGroup>();
        if (winner != null)
        {
            end.WinnerID = Rig.Make("WinnerID", tag: "WinnerID");
            end.WinnerID.AddComponent<winnerId>().setID(winner);
        }
        end.Clock = Rig.Make("GameManager", tag: "GM").AddComponent<timer>();
        end.Clock.timerText = Rig.Make("Time", Rig.Make("TimerCanvas")).AddComponent<Text>();
        end.Black = Rig.Make("Black");
        end.Black.AddComponent<CanvasGroup>().alpha = 0;
        end.Black.AddComponent<ES_UIFade>();
        Rig.Make("EndText", end.Black).AddComponent<Text>();
        var trigger = Rig.Make("End");
        trigger.transform.position = new Vector3(0, 0, 10);
        // A unit trigger box; the player's CharacterController box, 1 by 2 by 1 with its default
        // radius and height, overlaps it once both sit at z = 10.
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<endPride>().blackImage = end.Black;
        Engine.Step();
        end.Player.transform.position = new Vector3(0, 0, 10);
        Engine.Step();
        return end;
    }

    [Fact]
    public void EndTriggerInASinLevelFadesToTheTimeAndReturnsToTheMenu()
    {
        var end = EndScene(5, "Wrath");
        // In build index 5 the trigger is expected to stop the player's controller and input and
        // the timer, and to hide the crosshair by setting its alpha to 0.
        Assert.False(end.Player.GetComponent<FirstPersonController>().enabled || end.Player.GetComponent<SmartInputManager>().enabled);
        Assert.False(end.Clock.countTime);
        Assert.Equal(0f, end.Crosshair.GetComponent<CanvasGroup>().alpha);
        Engine.Run(1.1f);
        // After 1.1 s the overlay is expected to be opaque and its text to show the final time
        // after seven spaces.
        Assert.Equal(1f, end.Black.GetComponent<CanvasGroup>().alpha);
        Assert.Equal("       " + end.Clock.getText(), end.Black.GetComponentInChildren<Text>().text);
        // 1.1 + 7.9 = 9.0 s: the winnerId object is already gone but the scene is unchanged; at
        // 9.2 s the menu, index 0, is active.
        Engine.Run(7.9f);
        Assert.True(end.WinnerID == null);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EndTriggerInThePrologLoadsTheWinnersLevel()
    {
        EndScene(1, "Lust");
        // With winner Lust in index 1, the scene is expected to change between 4.9 and 5.1 s, to
        // build index 7.
        Engine.Run(4.9f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);

        Engine.Reset();
        // Without a winnerId object the trigger is expected to send the game to the menu after one
        // more step.
        EndScene(1, null);
        Engine.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MonologueShowsItsLinesInTurnAndEndsEmpty()
    {
        var text = Rig.Make("Subtitles").AddComponent<Text>();
        text.gameObject.AddComponent<subtitles>();
        Engine.Step();
        // Times from the first step: the text is empty at 2.9 s, the first line shows at 3.1 s, it
        // is cleared by 5.9 s, the next line shows at 6.7 s, and after another 150 s all lines are
        // done and the text is empty.
        Engine.Run(2.9f);
        Assert.Equal("", text.text);
        Engine.Run(0.2f);
        Assert.Equal("Benjamin Smith : Oh.. its about time you woke up", text.text);
        Engine.Run(2.8f);
        Assert.Equal("", text.text);
        Engine.Run(0.8f);
        Assert.StartsWith("Benjamin Smith : You're probably wondering", text.text);
        Engine.Run(150f);
        Assert.Equal("", text.text);
    }

    [Fact]
    public void MonologuePlaysAndSetsTheEffectVolume()
    {
        // The monologue is expected to be playing after two steps, and the Raycast-tagged source
        // to take the volume saved under SFXVolume.
        PlayerPrefs.SetFloat("SFXVolume", 0.4f);
        var raycast = Rig.Make("Raycast", tag: "Raycast").AddComponent<AudioSource>();
        var voice = Rig.Make("Monologue").AddComponent<AudioSource>();
        voice.clip = AudioClip.Create("monologue", 441000, 1, 44100, false);
        voice.gameObject.AddComponent<startMonlog>();
        Engine.Step();
        Engine.Step();
        Assert.True(voice.isPlaying);
        Assert.Equal(0.4f, raycast.volume);
    }
}
