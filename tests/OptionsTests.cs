/*
 * Tests the settings scripts against PlayerPrefs, QualitySettings and the UI rows they relabel.
 * The full menu is built by reflection from its own GameObject fields. Defaults are written on the
 * first frame from the active quality level. Each button then saves a pref, applies the engine
 * setting and moves the * marker to the chosen label. Later tests cover the language switch, the
 * in-game sliders and the scripts that apply saved prefs when a scene starts.
 */
using System.Linq;
using SmartFPController;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : GameTest
{
    /// <summary>The options menu with a Text, or a Slider, on each row object it names.</summary>
    static OptionsMenuNew OptionsMenu()
    {
        var menu = Rig.Make("Options").AddComponent<OptionsMenuNew>();
        // GetFields with no flags finds only public fields. A field whose name ends in Slider gets
        // a Slider, and every other field gets a Text.
        foreach (var f in typeof(OptionsMenuNew).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var row = Rig.Make(f.Name);
            if (f.Name.EndsWith("Slider")) row.AddComponent<Slider>(); else row.AddComponent<Text>();
            f.SetValue(menu, row);
        }
        return menu;
    }

    static string Label(GameObject row) => row.GetComponent<Text>().text;

    [Fact]
    public void FirstRunWritesTheDefaultsOfTheQualityLevel()
    {
        // Level 3 gives the high defaults: shadows 2, textures 0 and antialiasing level 3 (8
        // samples), with ambient occlusion, bloom and motion blur stored as 0.
        QualitySettings.SetQualityLevel(3);
        var menu = OptionsMenu();
        Engine.Step();
        Assert.Equal(new[] { 0.1f, 0.25f, 0.5f, 60f }, new[] { "MusicVolume", "SFXVolume", "VoiceVolume", "ValueFOV" }.Select(k => PlayerPrefs.GetFloat(k)));
        Assert.Equal(new[] { 0, 0, 2, 0, 3, 0, 0, 0 }, new[] { "vSync", "subtitles", "Shadows", "Textures", "antiALevel", "AmbientOcclusion", "Bloom", "MotionBlur" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal((ShadowQuality.All, 8, 0, 0), (QualitySettings.shadows, QualitySettings.antiAliasing, QualitySettings.masterTextureLimit, QualitySettings.vSyncCount));
        // For the post effects a stored 0 reads on, so motion blur and bloom show on.
        Assert.Equal(new[] { "High*", "8X", "High*", "on", "on", "off" }, new[] { menu.shadowhightext, menu.aa8xtext, menu.texturehightext, menu.motionblurtext, menu.bloomtext, menu.vsynctext }.Select(Label));
        Assert.True(menu.shadowhightextLINE.activeSelf && !menu.shadowofftextLINE.activeSelf);

        // Reset and clear the prefs by hand for a second first run inside the same test, this time
        // at quality level 0.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        QualitySettings.SetQualityLevel(0);
        menu = OptionsMenu();
        Engine.Step();
        // Level 0 stores shadows 0, textures 2 and antialiasing 0, and it stores 1 for each
        // effect, which the labels show as off.
        Assert.Equal(new[] { 0, 2, 0, 1, 1, 1 }, new[] { "Shadows", "Textures", "antiALevel", "AmbientOcclusion", "Bloom", "MotionBlur" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal((ShadowQuality.Disable, 0, 2), (QualitySettings.shadows, QualitySettings.antiAliasing, QualitySettings.masterTextureLimit));
        Assert.Equal(new[] { "off*", "off*", "Low*", "off", "off" }, new[] { menu.shadowofftext, menu.aaofftext, menu.texturelowtext, menu.motionblurtext, menu.ambientocclusiontext }.Select(Label));
    }

    [Fact]
    public void EachButtonSavesAppliesAndRelabels()
    {
        QualitySettings.SetQualityLevel(0);
        var menu = OptionsMenu();
        Engine.Step();

        // Each call checks the saved int, the applied QualitySettings value and the labels. The
        // chosen label gains a *, and the one left behind drops it, as High* beside off shows.
        menu.ShadowsLow();
        Assert.Equal((1, ShadowQuality.HardOnly, 75f, "Low*"), (PlayerPrefs.GetInt("Shadows"), QualitySettings.shadows, QualitySettings.shadowDistance, Label(menu.shadowlowtext)));
        menu.ShadowsHigh();
        Assert.Equal((2, ShadowQuality.All, 4, "High*", "off"), (PlayerPrefs.GetInt("Shadows"), QualitySettings.shadows, QualitySettings.shadowCascades, Label(menu.shadowhightext), Label(menu.shadowofftext)));
        menu.ShadowsOff();
        Assert.Equal((0, ShadowQuality.Disable, "off*"), (PlayerPrefs.GetInt("Shadows"), QualitySettings.shadows, Label(menu.shadowofftext)));
        // The textures pref equals masterTextureLimit: 0 is high, 1 medium and 2 low.
        menu.TexturesMed();
        Assert.Equal((1, 1, "Medium*"), (PlayerPrefs.GetInt("Textures"), QualitySettings.masterTextureLimit, Label(menu.texturemedtext)));
        menu.TexturesHigh();
        Assert.Equal((0, 0, "High*", "Low"), (PlayerPrefs.GetInt("Textures"), QualitySettings.masterTextureLimit, Label(menu.texturehightext), Label(menu.texturelowtext)));
        menu.TexturesLow();
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("Textures"), QualitySettings.masterTextureLimit));
        // Levels 1, 2 and 3 give 2, 4 and 8 samples, and 0 gives none. A chosen label uses X and
        // an unchosen one x, as 4X beside 2x shows.
        menu.anti2x();
        Assert.Equal((1, 2, "2X"), (PlayerPrefs.GetInt("antiALevel"), QualitySettings.antiAliasing, Label(menu.aa2xtext)));
        menu.anti4x();
        Assert.Equal((2, 4, "4X", "2x"), (PlayerPrefs.GetInt("antiALevel"), QualitySettings.antiAliasing, Label(menu.aa4xtext), Label(menu.aa2xtext)));
        menu.anti8x();
        Assert.Equal((3, 8, "8X"), (PlayerPrefs.GetInt("antiALevel"), QualitySettings.antiAliasing, Label(menu.aa8xtext)));
        menu.antiAoff();
        Assert.Equal((0, 0, "off*"), (PlayerPrefs.GetInt("antiALevel"), QualitySettings.antiAliasing, Label(menu.aaofftext)));

        menu.vsync();
        Assert.Equal((1, 1, "on"), (PlayerPrefs.GetInt("vSync"), QualitySettings.vSyncCount, Label(menu.vsynctext)));
        menu.vsync();
        Assert.Equal((0, 0, "off"), (PlayerPrefs.GetInt("vSync"), QualitySettings.vSyncCount, Label(menu.vsynctext)));
        // From the level-0 values, one call turns each effect from 1 to 0, shown as on, and
        // subtitles from 0 to 1, shown as off.
        menu.MotionBlur();
        menu.AmbientOcclusion();
        menu.Bloom();
        menu.subtitlesChange();
        Assert.Equal(new[] { 0, 0, 0, 1 }, new[] { "MotionBlur", "AmbientOcclusion", "Bloom", "subtitles" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(new[] { "on", "on", "on", "off" }, new[] { menu.motionblurtext, menu.ambientocclusiontext, menu.bloomtext, menu.subtitlestext }.Select(Label));

        // The invert flags are static, so both are set to false to give the toggles a known start.
        GameSettings.InvertLookX = GameSettings.InvertLookY = false;
        menu.InvertMouseX();
        menu.InvertMouseY();
        Assert.True(GameSettings.InvertLookX && GameSettings.InvertLookY);
        Assert.Equal("on", Label(menu.invertmouseYtext));
        menu.InvertMouseX();
        Assert.Equal((false, "off"), (GameSettings.InvertLookX, Label(menu.invertmouseXtext)));

        // FullScreen relabels at once, but Screen.fullScreen reads false only after the next
        // frame.
        Assert.True(Screen.fullScreen);
        menu.FullScreen();
        Assert.Equal("off", Label(menu.fullscreentext));
        Engine.Step();
        Assert.False(Screen.fullScreen);

        menu.sensitivitySlider.GetComponent<Slider>().value = 0.8f;
        menu.sensUpdate();
        Assert.Equal(0.8f, GameSettings.LookSensitivity);
    }

    [Fact]
    public void SlidersSaveTheValueTheyWereMovedTo()
    {
        var menu = OptionsMenu();
        Engine.Step();
        Assert.Equal(0.25f, menu.sfxSlider.GetComponent<Slider>().value);
        menu.sfxSlider.GetComponent<Slider>().value = 0.9f;
        menu.SFXSlider();
        menu.musicSlider.GetComponent<Slider>().value = 0.7f;
        menu.MusicSlider();
        menu.voiceSlider.GetComponent<Slider>().value = 0.3f;
        menu.VoiceSlider();
        // A UI Slider clamps its value to its range, which is 0 to 1 by default, so maxValue is
        // raised before 75 is set.
        menu.fovSlider.GetComponent<Slider>().maxValue = 120;
        menu.fovSlider.GetComponent<Slider>().value = 75;
        menu.FOVSlider();
        Assert.Equal(new[] { 0.9f, 0.7f, 0.3f, 75f }, new[] { "SFXVolume", "MusicVolume", "VoiceVolume", "ValueFOV" }.Select(k => PlayerPrefs.GetFloat(k)));
    }

    [Fact]
    public void HebrewRelabelsEveryRowAndEnglishBringsItBack()
    {
        PlayerPrefs.SetInt("language", 0);
        var local = Rig.Make("Localize").AddComponent<Localize>();
        local.menu = Rig.Make("Menu");
        local.selectLang = Rig.Make("SelectLanguage");
        var menu = OptionsMenu();
        Engine.Run(0.5f);

        // Two frames after LangHebrew, Localize is in Hebrew and the rows carry the Hebrew texts.
        // The * stays on the chosen shadow label.
        menu.LangHebrew();
        Engine.Step();
        Engine.Step();
        Assert.Equal(Localize.Language.Hebrew, local.Lang);
        Assert.Equal("יובכ", Label(menu.vsynctext));
        Assert.Equal("ההובג*", Label(menu.shadowhightext));

        menu.LangEnglish();
        Engine.Step();
        Engine.Step();
        Assert.Equal(("off", "High*"), (Label(menu.vsynctext), Label(menu.shadowhightext)));
    }

    [Fact]
    public void InGameOptionsShowTheSavedValuesAndSaveTheMovedSliders()
    {
        PlayerPrefs.SetFloat("MusicVolume", 0.4f);
        PlayerPrefs.SetFloat("XSensitivity", 0.6f);
        // Saved values fill the sliders on the first frame. With no Inverted pref saved, the label
        // reads off.
        var options = Rig.Make("InGameOptions").AddComponent<inGameOptions>();
        options.musicSlider = Rig.Make("Music");
        options.sfxSlider = Rig.Make("SFX");
        options.sensitivityXSlider = Rig.Make("X");
        options.sensitivityYSlider = Rig.Make("Y");
        foreach (var s in new[] { options.musicSlider, options.sfxSlider, options.sensitivityXSlider, options.sensitivityYSlider }) s.AddComponent<Slider>();
        options.invertmousetext = Rig.Make("Invert");
        options.invertmousetext.AddComponent<Text>();
        Engine.Step();
        Assert.Equal((0.4f, 0.6f, "off"), (options.musicSlider.GetComponent<Slider>().value, options.sensitivityXSlider.GetComponent<Slider>().value, options.invertmousetext.GetComponent<Text>().text));

        options.sfxSlider.GetComponent<Slider>().value = 0.7f;
        options.sensitivityYSlider.GetComponent<Slider>().value = 0.2f;
        options.SFXSlider();
        options.SensitivityYSlider();
        Assert.Equal((0.7f, 0.2f), (PlayerPrefs.GetFloat("SFXVolume"), PlayerPrefs.GetFloat("YSensitivity")));

        // InvertMouse toggles the Inverted int between 1 and 0 and the label between on and off.
        options.InvertMouse();
        Assert.Equal((1, "on"), (PlayerPrefs.GetInt("Inverted"), options.invertmousetext.GetComponent<Text>().text));
        options.InvertMouse();
        Assert.Equal((0, "off"), (PlayerPrefs.GetInt("Inverted"), options.invertmousetext.GetComponent<Text>().text));
    }

    [Fact]
    public void FirstRunAsksForTheLanguageAndTheChoiceRelabelsTheTexts()
    {
        var local = Rig.Make("Localize").AddComponent<Localize>();
        local.menu = Rig.Make("Menu");
        local.selectLang = Rig.Make("SelectLanguage");
        local.selectLang.SetActive(false);
        var label = Rig.Make("Label").AddComponent<checkLocalize>();
        label.english = "Start";
        label.hebrew = "התחל";
        label.gameObject.AddComponent<Text>();
        // With no Language pref saved, the first frame hides the menu and shows the language
        // choice.
        Engine.Step();
        Assert.False(local.menu.activeSelf);
        Assert.True(local.selectLang.activeSelf);

        Engine.Run(0.5f);
        // Choice 1 is Hebrew. It is saved as the float 1, the menu returns and the checkLocalize
        // label takes its hebrew text.
        local.selectLanguage(1);
        Engine.Step();
        Assert.Equal((1f, Localize.Language.Hebrew), (PlayerPrefs.GetFloat("Language"), local.Lang));
        Assert.True(local.menu.activeSelf && !local.selectLang.activeSelf);
        Assert.Equal("התחל", label.GetComponent<Text>().text);

        // A second Localize is destroyed on its first frame, which Unity's == null reports. The
        // first one stays and carries the Local tag.
        var copy = Rig.Make("Localize").AddComponent<Localize>();
        copy.menu = Rig.Make("Menu2");
        copy.selectLang = Rig.Make("SelectLanguage2");
        Engine.Step();
        Assert.True(copy == null);
        Assert.True(local != null && local.CompareTag("Local"));
    }

    [Fact]
    public void SavedSettingsApplyWhenASceneStarts()
    {
        PlayerPrefs.SetInt("Shadows", 1);
        PlayerPrefs.SetInt("Textures", 0);
        PlayerPrefs.SetInt("AmbientOcclusion", 0);
        PlayerPrefs.SetInt("MotionBlur", 1);
        PlayerPrefs.SetInt("Bloom", 0);
        PlayerPrefs.SetFloat("ValueFOV", 75f);
        PlayerPrefs.SetFloat("MusicVolume", 0.3f);
        PlayerPrefs.SetFloat("SFXVolume", 0.6f);
        // The texture limit starts at 2, so applying the saved 0 is visible.
        QualitySettings.masterTextureLimit = 2;
        Rig.Make("Options").AddComponent<CheckOptions>();
        var cam = Rig.Make("Camera");
        var profile = new PostProcessingProfile();
        cam.AddComponent<PostProcessingBehaviour>().profile = profile;
        cam.AddComponent<Camera>();
        cam.AddComponent<gameSettings>();
        var music = Rig.Make("Music").AddComponent<AudioSource>();
        var bg = music.gameObject.AddComponent<BGMusic>();
        bg.over = AudioClip.Create("over", 44100, 1, 44100, false);
        var follower = Rig.Make("Follower").AddComponent<AudioSource>();
        follower.gameObject.AddComponent<CheckMusicVolume>();
        var click = Rig.Make("Click").AddComponent<AudioSource>();
        click.clip = AudioClip.Create("click", 4410, 1, 44100, false);
        Engine.Step();

        // Shadows 1 gives 2 cascades at distance 75. For the post effects a saved 0 enables and 1
        // disables, so occlusion and bloom are on and motion blur is off.
        Assert.Equal((2, 75f, 0), (QualitySettings.shadowCascades, QualitySettings.shadowDistance, QualitySettings.masterTextureLimit));
        Assert.Equal((true, false, true, 75f), (profile.ambientOcclusion.enabled, profile.motionBlur.enabled, profile.bloom.enabled, cam.GetComponent<Camera>().fieldOfView));
        Assert.Equal(0.3f, music.volume);
        // The music source keeps the 0.3 it read at start, while the CheckMusicVolume follower
        // picks up 0.8 on the next frame.
        PlayerPrefs.SetFloat("MusicVolume", 0.8f);
        Engine.Step();
        Assert.Equal((0.3f, 0.8f), (music.volume, follower.volume));
        // gameover plays the over clip at the music volume saved at that moment, and Clicky plays
        // at the SFX volume.
        bg.gameover();
        Assert.True(music.clip == bg.over && music.isPlaying && music.volume == 0.8f);
        click.gameObject.AddComponent<Playsound>().Clicky();
        Assert.True(click.isPlaying && click.volume == 0.6f);

        PlayerPrefs.DeleteAll(); // first launch: no field of view saved yet
        var first = Rig.Make("FirstCamera");
        first.AddComponent<PostProcessingBehaviour>().profile = profile;
        first.AddComponent<Camera>();
        first.AddComponent<gameSettings>();
        // With no ValueFOV saved, gameSettings sets the field of view to 60.
        Engine.Step();
        Assert.Equal(60f, first.GetComponent<Camera>().fieldOfView);
    }

    [Fact]
    public void ShadowLightFollowsTheShadowSetting()
    {
        // With shadows disabled, the light on the CheckShadows object is off after its first
        // frame. enableAura turns it back on once shadows are allowed again.
        QualitySettings.shadows = ShadowQuality.Disable;
        var aura = Rig.Make("Aura").AddComponent<Light>();
        var check = aura.gameObject.AddComponent<CheckShadows>();
        Engine.Step();
        Assert.False(aura.enabled);
        QualitySettings.shadows = ShadowQuality.HardOnly;
        check.enableAura();
        Assert.True(aura.enabled);
    }
}
