/*
 * Builds menu scenes by slash path and checks what the game's menu components show, save and
 * apply: option rows, audio, display, controller layouts, liveries, the event screen, progress
 * reset, challenge tracks and web links. Each test lays out objects through the inherited Obj and
 * Add helpers, steps the engine one FRAME so the components start, then calls Next, Previous or a
 * button method. It then reads back the row label, arrow visibility, SaveGame values and engine or
 * Rewired state. Row, Label and Shown are shared by every option test, while BuildAudio and
 * BuildEventScreen assemble the larger scenes.
 */
using System;
using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneHost
{
    /// <summary>
    /// Set only by BuildAudio and left null in tests that don't call it; music is the first
    /// AudioSource on the singleton and effects the second.
    /// </summary>
    private AudioSource music;
    private AudioSource effects;

    /// <summary>The kept "AudioSingleton" object with its sources, song displayer and managers.</summary>
    private void BuildAudio()
    {
        // BuildAudioSingleton adds two AudioSource components to the root itself, and
        // GetComponentsInChildren includes the root, so index 0 and index 1 follow the order those
        // sources were added.
        GameObject audio = BuildAudioSingleton();
        // The song displayer has to exist under the singleton so the audio test can check that it
        // is hidden once music reaches zero.
        Obj("AudioSingleton/SongDisplayer");
        music = audio.GetComponentsInChildren<AudioSource>()[0];
        effects = audio.GetComponentsInChildren<AudioSource>()[1];
        audio.AddComponent<MusicAudioManager>();
        audio.AddComponent<SettingsManager>();
        // A separate UI source whose volume the effects option sets as well, as the audio test
        // checks.
        Add<AudioSource>("AudioForUI");
        Add<SetVolumeOnAwake>("AudioForUI");
    }

    /// <summary>An option row: the labels and arrows beside the option, Prev and Next under it.</summary>
    private T Row<T>(string row = "Row") where T : Option, new()
    {
        // Both the Selected and DeSelected copies get a label and arrows, because Label compares
        // the two texts and the range test checks arrows in both.
        foreach (string part in new[] { "Selected", "DeSelected" })
        {
            Add<Text>(row + "/" + part + "/Label");
            Obj(row + "/" + part + "/LArrow");
            Obj(row + "/" + part + "/RArrow");
        }
        Obj(row + "/Option/Prev");
        Obj(row + "/Option/Next");
        // Every child exists before the option component is added, and parentGameobject then
        // points at the row root.
        T option = Add<T>(row + "/Option");
        option.parentGameobject = Obj(row);
        return option;
    }

    /// <summary>
    /// Returns the Selected text only after asserting that the DeSelected copy matches, so every
    /// label check also proves the two copies stay in sync.
    /// </summary>
    private string Label(string row = "Row")
    {
        Assert.Equal(Obj(row + "/Selected/Label").GetComponent<Text>().text, Obj(row + "/DeSelected/Label").GetComponent<Text>().text);
        return Obj(row + "/Selected/Label").GetComponent<Text>().text;
    }

    private bool Shown(string path)
    {
        // activeSelf reads the object's own flag, not whether its parents are active.
        return Obj(path).activeSelf;
    }

    [Theory]
    [InlineData(typeof(CameraFOVOption), PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, "Camera - 70", "Camera - 72", 11)]
    [InlineData(typeof(DifficultyOption), PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, "Difficulty - Medium", "Difficulty - Hard", 2)]
    [InlineData(typeof(SteerAssistOption), PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, "Steering assist - On", "Steering assist - On", -1)]
    [InlineData(typeof(SteeringOption), PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, "Steering - 50%", "Steering - 60%", 5)]
    [InlineData(typeof(TransmissionOption), PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, "Transmission - Auto", "Transmission - Auto", -1)]
    public void OptionRowStartsFromItsDefaultAndSavesWhatNextChoosesAcrossARestart(Type type, string key, string first, string afterNext, int saved)
    {
        // The option type arrives as a Type, so the private generic Row is closed over it by
        // reflection; wrapping it in a lambda lets the same row be built again after the restart.
        Func<Option> row = () => (Option)typeof(MenuTests).GetMethod("Row", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .MakeGenericMethod(type).Invoke(this, new object[] { "Row" });
        Option option = row();
        EngineLoop.Step(FRAME);
        Assert.Equal(first, Label());

        option.Next();
        Assert.Equal(afterNext, Label());
        // Saved index for each row, e.g. camera 70 to 72 saves 11 and steering 50% to 60% saves 5;
        // rows expecting -1 keep their label and leave the key unwritten, so GetInt returns the
        // default.
        Assert.Equal(saved, SaveGame.GetInt(key, -1));

        // Resets the engine and reloads the save from the same folder; the rebuilt row must then
        // show the value Next chose before the restart.
        RestartGame();
        row();
        EngineLoop.Step(FRAME);
        Assert.Equal(afterNext, Label());
    }

    [Fact]
    public void OptionRowStaysWithinItsRangeAndHidesTheArrowsAtTheEnds()
    {
        // Index 1 is one step above the lower end, so both arrows show after the first frame.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, 1);
        SteeringOption option = Row<SteeringOption>();
        EngineLoop.Step(FRAME);
        Assert.True(Shown("Row/Selected/LArrow") && Shown("Row/Option/Prev"));

        // The first Previous reaches 0 and the second must not go lower.
        option.Previous();
        option.Previous();
        Assert.Equal(0, option.index);
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, -1));
        Assert.False(Shown("Row/Selected/LArrow") || Shown("Row/DeSelected/LArrow") || Shown("Row/Option/Prev"));
        Assert.True(Shown("Row/Selected/RArrow") && Shown("Row/Option/Next"));

        // Twelve steps from 0 overshoot the top, which is nine steps away, so the index stops at
        // 9. With index i labelled (i+1)*10%, index 9 reads 100%.
        for (int i = 0; i < 12; i++)
            option.Next();
        Assert.Equal(9, option.index);
        Assert.Equal("Steering - 100%", Label());
        Assert.False(Shown("Row/Selected/RArrow") || Shown("Row/Option/Next"));
        Assert.True(Shown("Row/Option/Prev"));
    }

    [Fact]
    public void DisplaySettingsApplyToTheScreenAndQuality()
    {
        BuildAudio();
        FullscreenOption fullscreen = Row<FullscreenOption>("Fullscreen");
        ResolutionOption resolution = Row<ResolutionOption>("Resolution");
        VsyncOption vsync = Row<VsyncOption>("Vsync");
        GraphicsOption graphics = Row<GraphicsOption>("Graphics");
        EngineLoop.Step(FRAME);
        // Auto sits one past the last entry of Screen.resolutions, so its index equals the list
        // length.
        Assert.Equal("Resolution - Auto", Label("Resolution"));
        Assert.Equal(Screen.resolutions.Length, resolution.index);

        // Three steps down from Auto land on the 1600 x 900 entry; the next line's change to
        // Windowed is applied to Screen together with that resolution.
        for (int i = 0; i < 3; i++)
            resolution.Previous();
        Assert.Equal("Resolution - 1600 x 900", Label("Resolution"));
        fullscreen.Previous();
        Assert.Equal("Windowed", Label("Fullscreen"));
        Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));

        // Back on Auto the saved width is 0, and the screen takes the current resolution's width.
        for (int i = 0; i < 3; i++)
            resolution.Next();
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, -1));
        Assert.Equal(Screen.currentResolution.width, Screen.width);

        vsync.Next();
        Assert.Equal(1, QualitySettings.vSyncCount);

        graphics.Next();
        Assert.Equal("Graphics - High", Label("Graphics"));
        SettingsManager settings = Obj("AudioSingleton").GetComponent<SettingsManager>();
        // Toggling enabled runs the manager's enable path again, and the test expects it to apply
        // the saved High graphics choice as quality level 3.
        settings.enabled = false;
        settings.enabled = true;
        Assert.Equal(3, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void AudioSettingsSetTheVolumesAndTurnMusicOff()
    {
        BuildAudio();
        MusicVolumeOption musicOption = Row<MusicVolumeOption>("Music");
        EffectsVolumeOption effectsOption = Row<EffectsVolumeOption>("Effects");
        SplashScreenOption splash = Row<SplashScreenOption>("Splash");
        EngineLoop.Step(FRAME);
        Assert.True(music.isPlaying);

        // One step down gives music 0.63, and one step down on effects gives 0.9 on both the
        // effects and UI sources.
        musicOption.Previous();
        Assert.Equal(0.63f, music.volume, 3);
        effectsOption.Previous();
        Assert.Equal(0.9f, effects.volume, 3);
        Assert.Equal(0.9f, Obj("AudioForUI").GetComponent<AudioSource>().volume, 3);

        // Nine more steps reach 0%, which disables MusicAudioManager, stops and silences the music
        // and hides the song displayer.
        for (int i = 0; i < 9; i++)
            musicOption.Previous();
        Assert.Equal("Music - 0%", Label("Music"));
        Assert.False(Obj("AudioSingleton").GetComponent<MusicAudioManager>().enabled);
        Assert.False(music.isPlaying);
        Assert.Equal(0f, music.volume);
        Assert.False(Shown("AudioSingleton/SongDisplayer"));

        SettingsManager settings = Obj("AudioSingleton").GetComponent<SettingsManager>();
        Assert.True(settings.isSplashScreenEnabled());
        splash.Previous();
        Assert.False(settings.isSplashScreenEnabled());
    }

    [Fact]
    public void VibrationOptionSendsAHalfSecondPulseToThePad()
    {
        VibrationOption option = Row<VibrationOption>();
        EngineLoop.Step(FRAME);
        // Three steps down save vibration 7 and start a 0.7 pulse on motor 0 of player 0. The
        // pulse is still running at 0.4 seconds and has stopped by 0.6.
        for (int step = 0; step < 3; step++)
            option.Previous();
        Assert.Equal(7, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION));
        Assert.Equal(0.7f, ReInput.players.GetPlayer(0).GetVibration(0), 3);
        Run(0.4f);
        Assert.True(ReInput.players.GetPlayer(0).GetVibration(0) > 0);
        Run(0.2f);
        Assert.Equal(0f, ReInput.players.GetPlayer(0).GetVibration(0));
    }

    [Fact]
    public void ControllerLayoutShowsAndLoadsTheChosenLayout()
    {
        // Saved value 2 is the third layout, so LAYOUT_3_ID is loaded and only Layout3 is shown.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, 2);
        for (int i = 1; i <= 4; i++)
            Obj("Controls/Layouts/Layout" + i);
        ControllerLayoutOption option = Row<ControllerLayoutOption>("Controls/Row");
        EngineLoop.Step(FRAME);
        Assert.Equal(ControlSchemeManager.LAYOUT_3_ID, ControlSchemeManager.currentLayout);
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(i => Shown("Controls/Layouts/Layout" + i)));

        option.Next();
        Assert.Equal(ControlSchemeManager.LAYOUT_4_ID, ControlSchemeManager.currentLayout);
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(i => Shown("Controls/Layouts/Layout" + i)));
        Assert.Equal("Layout 4", Label("Controls/Row"));
    }

    [Fact]
    public void LiveryOptionsFollowTheSavedCarAndShowTheChosenLivery()
    {
        // LoadLivery reads the saved livery 3 and shows only Livery3; the row built after it must
        // then label that choice.
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, 5);
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_LIVERY, 3);
        for (int i = 0; i < 4; i++)
            Obj("Liveries/Livery" + i);
        Add<LoadLivery>("Liveries");
        EngineLoop.Step(FRAME);
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(0, 4).Select(i => Shown("Liveries/Livery" + i)));
        LiverySelectOptions option = Row<LiverySelectOptions>();
        EngineLoop.Step(FRAME);
        Assert.Equal("Surf's Up", Label());

        option.Previous();
        Assert.Equal("Stripes", Label());
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Shown("Liveries/Livery" + i)));

        // CarChanged is expected to relabel the row as Blank while the saved livery reads 2.
        option.CarChanged();
        Assert.Equal("Blank", Label());
        Assert.Equal(2, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY));
    }

    private (ModeSelectOptions, LeaderboardSelectOptions) BuildEventScreen()
    {
        ModeSelectOptions modes = Row<ModeSelectOptions>("Mode");
        LeaderboardSelectOptions events = Row<LeaderboardSelectOptions>("Event");
        // The two rows reference each other before the first frame, so choosing a mode can refill
        // the event row and choosing an event can read the mode.
        modes.levelSelectOption = events;
        events.modeSelectOption = modes;
        EngineLoop.Step(FRAME);
        return (modes, events);
    }

    [Fact]
    public void ChoosingAModeListsItsEventsAndChoosingAnEventSavesIt()
    {
        // With world 2 unlocked the mode list holds two entries.
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 1);
        var (modes, events) = BuildEventScreen();
        Assert.Equal("Tutorial", Label("Mode"));
        Assert.Equal(2, modes.optionListLength);

        // Two steps from Tutorial reach Driftkhana at index 2, which is cached in UIStateCache,
        // and the event row refills starting at Osaka.
        modes.Next();
        modes.Next();
        Assert.Equal("Driftkhana", Label("Mode"));
        Assert.Equal("Osaka", Label("Event"));
        Assert.Equal(2, UIStateCache.EventScreenModeIndex);

        // Choosing Nagoya saves its Leaderboard value, game mode 1 and the track string that
        // LevelData returns.
        events.Next();
        Assert.Equal("Nagoya", Label("Event"));
        Assert.Equal((int)Leaderboard.Nagoya, SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM));
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.GAME_MODE));
        Assert.Equal("txt_Nagoya", LevelData.getGymkhanaTrackString());
    }

    [Fact]
    public void ModesUnlockWithWorldsCompletionAndPassedWorldEvents()
    {
        // A fresh save lists only one mode.
        Assert.Equal(1, BuildEventScreen().Item1.optionListLength);

        EngineLoop.Reset();
        SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 1);
        // Marks every event of the fifth world list as passed; the unlock check must then set only
        // the world 5 night event.
        foreach (Leaderboard entry in EventChallengeProgress.WorldEvents[4])
            SaveGame.SetInt(ChallengeManager.GetChallengeString(entry), 1);
        EventChallengeProgress.CheckAllNightEventUnlocks();
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED));
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED));

        ModeSelectOptions modes = BuildEventScreen().Item1;
        // Five modes are expected once the game is completed and the world 5 night event is
        // unlocked, the last entry being a plain string.
        Assert.Equal(new[] { "txt_Tutorial", "txt_Drift", "txt_Driftkhana", "txt_mtn", "Midnight Drift" }, modes.stringList);
    }

    [Theory]
    [InlineData("ResetFreeRoamAndEvents", true, true)]
    [InlineData("ResetEverythingExceptSettings", false, true)]
    [InlineData("ResetEverything", false, false)]
    public void ResetKeepsOnlyWhatItsButtonNames(string button, bool keepsCompletion, bool keepsSettings)
    {
        // Seeds one setting, completion, a car, a night unlock, a world unlock and a cached mode
        // index, so each reset button can be told apart by what survives.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 3);
        SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 1);
        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, 4);
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED, 1);
        SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 1);
        UIStateCache.EventScreenModeIndex = 2;

        ResetProgress reset = Add<ResetProgress>("Reset");
        typeof(ResetProgress).GetMethod(button).Invoke(reset, null);
        // Two seconds let any delayed reset work and the scene load finish before the checks.
        Run(2.0f);

        // The default of 10 shows that the key was removed rather than rewritten.
        Assert.Equal(keepsSettings ? 3 : 10, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10));
        // The steer assist key is never set, so reading the default 1 shows that no reset writes
        // it.
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, 1));
        Assert.Equal(keepsCompletion ? 1 : 0, SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME));
        Assert.Equal(keepsCompletion ? 4 : 0, SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR));
        Assert.Equal(keepsCompletion ? 1 : 0, SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED));
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED));
        Assert.Equal(0, UIStateCache.EventScreenModeIndex);
        // Every button must load exactly one scene, build index 3.
        Assert.Equal(new[] { 3 }, loadedScenes);
    }

    [Fact]
    public void ChallengeTracksShowWhenUnlockedAndObstaclesReadThePassedFlag()
    {
        for (int i = 1; i <= 3; i++)
            Obj("World" + i + "/Levels/MenuItemChallenge1");
        // Built directly rather than as a component; the challenge items for worlds 1 and 2 start
        // hidden.
        ChallengeManager challenges = new ChallengeManager();
        Assert.False(Shown("World1/Levels/MenuItemChallenge1") || Shown("World2/Levels/MenuItemChallenge1"));

        // Unlocking track 2 shows the world 2 item and saves its flag, while track 3 stays locked.
        challenges.UnlockChallenge(2);
        Assert.True(Shown("World2/Levels/MenuItemChallenge1"));
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.CHALLENGE_TRACK_2_UNLOCKED));
        Assert.True(challenges.isChallengeUnlocked(2) && !challenges.isChallengeUnlocked(3));

        Assert.False(challenges.isWorldObstacleUnlocked(Leaderboard.Nagano));
        // The obstacle check reads a key made of the leaderboard name followed by _IS_PASSED.
        SaveGame.SetInt("Nagano_IS_PASSED", 1);
        Assert.True(challenges.isWorldObstacleUnlocked(Leaderboard.Nagano));
    }

    [Fact]
    public void WebLinksOpenTheirAddresses()
    {
        WebLinks links = Add<WebLinks>("Links");
        // Console output is captured because the links are checked through the lines the engine
        // writes for each OpenURL call.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // Only methods declared on WebLinks itself are invoked, so inherited ones are skipped.
            foreach (var button in typeof(WebLinks).GetMethods().Where(m => m.DeclaringType == typeof(WebLinks)))
                button.Invoke(links, null);
        }
        finally
        {
            // Restored in finally so a throwing invoke can't leave later output captured.
            Console.SetOut(console);
        }
        // Counts the lines that start with OpenURL: http, so seven links must open.
        Assert.Equal(7, output.ToString().Split('\n').Count(line => line.StartsWith("OpenURL: http")));
        Assert.Contains("OpenURL: https://discordapp.com/invite/examplestudio", output.ToString());
    }
}
