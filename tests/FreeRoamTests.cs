/*
 * Drives the free-roam overworld through SceneHost's simulated engine. BuildFreeRoam assembles the
 * car, eight spawn points spaced 1000 units apart on x, the pause overlay, the tutorial cutscene,
 * the world-2 gate and a WorldManager, then steps one frame. Tests set SaveGame flags before
 * building, because the flags decide whether the cutscene plays and which gates are open. Mission
 * zones come from Checker, which ties each checker to world 1. Progress is checked through display
 * text, Animator triggers, save values and completed-mission counts. Some tests call
 * EngineLoop.Reset and rebuild to check what survives a reload.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeRoamTests : SceneHost
{
    private GameObject car;
    private Collider carCollider;
    private TutorialCutscene cutscene;
    private MenuPauseScreen pause;

    private static Vector3 SpawnPosition(int world)
    {
        // Spawn points sit only on the x axis: world 3 gives (3000, 0, 0). Tests place the car 40
        // units off a spawn to stand inside that world.
        return new Vector3(world * 1000, 0, 0);
    }

    /// <summary>The free-roam scene: car, camera, spawn points, pause overlay, cutscene, gates.</summary>
    private void BuildFreeRoam()
    {
        BuildAudioSingleton();
        BuildMainCamera();

        car = Obj("PlayerCar");
        car.tag = "Car";
        // A non-zero starting velocity lets the cutscene test see the car being frozen to zero.
        car.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, 3);
        car.AddComponent<AudioSource>();
        car.AddComponent<Axles>().allWheels.Add(new Wheel());
        carCollider = car.AddComponent<Collider>();
        // Starts the car at (1005, 0, 5), inside world 1.
        car.transform.position = SpawnPosition(1) + new Vector3(5, 0, 5);
        Add<Text>("GearDisplay");
        for (int world = 1; world <= 8; world++)
            Obj("SpawnPoints/World" + world).transform.position = SpawnPosition(world);
        for (int world = 1; world <= 5; world++)
            Add<TextMesh>("World" + world + "MissionCount");
        Add<Animator>("WorldUnlocking");
        Add<WorldUnlockingAnimation>("WorldUnlocking");
        Add<Text>("Bonus");
        Add<BonusDisplay>("Bonus");

        Add<Animator>("OverworldPauseOverlay/Canvas");
        Add<Canvas>("OverworldPauseOverlay/Canvas");
        Obj("OverworldPauseOverlay/Canvas/SafeRegionScale/Screens/SelectionOptions/Continue");
        foreach (string label in new[] { "WorldLabel", "MissionsComplete", "EventChallengesComplete" })
            Add<Text>("OverworldPauseOverlay/Canvas/SafeRegionScale/WorldInfo/" + label);
        Add<PauseAnimation>("OverworldPauseOverlay");
        pause = Add<MenuPauseScreen>("OverworldPauseOverlay");

        Add<Animator>("CameraAnimationOverlay");
        Add<LetterboxingAnimation>("CameraAnimationOverlay");
        Add<Text>("CameraAnimationOverlay/SafeRegionScale/Text");
        cutscene = Add<TutorialCutscene>("TutorialManager");
        cutscene.Buddah = Obj("Cutscene/Buddah");
        cutscene.Buddah.transform.position = new Vector3(0, 50, 0);
        cutscene.smoke = Add<ParticleSystem>("Cutscene/Smoke");
        cutscene.PC_Controls_Left = Obj("Cutscene/PCLeft");
        cutscene.PC_Controls_Right = Obj("Cutscene/PCRight");
        cutscene.PS4_Controls_Left = Obj("Cutscene/PS4Left");
        cutscene.PS4_Controls_Right = Obj("Cutscene/PS4Right");
        cutscene.Xbone_Controls_Left = Obj("Cutscene/XboneLeft");
        cutscene.Xbone_Controls_Right = Obj("Cutscene/XboneRight");
        cutscene.Instruction1 = Add<TextMesh>("Cutscene/Instruction1");
        cutscene.Instruction2 = Add<TextMesh>("Cutscene/Instruction2");
        Add<Renderer>("Cutscene/Instruction1");
        Add<Renderer>("Cutscene/Instruction2");

        Add<Animator>("Gate2/Bridge");
        Obj("Gate2/Collider");
        Add<World_2_Unlocker>("Gate2");

        Add<WorldManager>("WorldManager");
        // One frame is stepped after everything is added, so each test starts from a scene that
        // has already ticked once.
        EngineLoop.Step(FRAME);
    }

    private string Shown(string label)
    {
        return Obj("OverworldPauseOverlay/Canvas/SafeRegionScale/WorldInfo/" + label).GetComponent<Text>().text;
    }

    private void SkipTutorial()
    {
        // Must run before BuildFreeRoam; the flag set afterwards would not stop the cutscene the
        // build starts.
        SaveGame.SetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
    }

    private T Checker<T>(string name, string kind) where T : MissionChecker, new()
    {
        Add<TextMesh>(name + "/Text");
        T checker = Add<T>(name);
        // All checkers report to world 1, so mission counts show up on world_1_MissionManager.
        // MISSION_CONSTANT becomes, for example, "WORLD_1_DRIFT".
        checker.WORLD_CONSTANT = 1;
        checker.MISSION_CONSTANT = "WORLD_1_" + kind;
        // The extra frame lets the new checker tick once before the test sends it trigger
        // messages.
        EngineLoop.Step(FRAME);
        return checker;
    }

    private static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void FirstVisitPlaysTheTutorialCutsceneWithThePlayerFrozen()
    {
        // Manual transmission, so a ShiftUp press shows up as a gear change on GearDisplay.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, 0);
        BuildFreeRoam();
        Run(1.0f);
        Assert.True(cutscene.isAnimating);
        Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
        Assert.Equal("Show", Obj("CameraAnimationOverlay").GetComponent<Animator>().lastTrigger);
        // The played flag is already written to the save file 1 s in, before the cutscene has
        // finished.
        Assert.Contains("NEW_TUTORIAL_CUTSCENE_PLAYED=1", System.IO.File.ReadAllText(Application.persistentDataPath + "/savegame.txt"));

        Run(5.5f);
        Assert.Equal(50f, cutscene.Buddah.transform.position.y, 2);
        Assert.Equal("Hello, driver.", Text("CameraAnimationOverlay/SafeRegionScale/Text"));
        ReInput.players.GetPlayer(0).PressButton("ShiftUp");
        Input.PressKey(KeyCode.Space);
        // ShiftUp is pressed during the cutscene together with Space. Space advances the dialogue,
        // but the gear stays at "1" because driving input is blocked while the cutscene animates.
        EngineLoop.Step(FRAME);
        Assert.Equal("You have come to learn the way of the drift.", Text("CameraAnimationOverlay/SafeRegionScale/Text"));
        Assert.Equal("1", Text("GearDisplay"));
        // Thirteen more Space presses page through the remaining dialogue lines, one line per
        // frame.
        for (int line = 1; line < 14; line++)
        {
            Input.PressKey(KeyCode.Space);
            EngineLoop.Step(FRAME);
        }
        Run(5.5f);
        Assert.False(cutscene.Buddah.activeSelf);
        Assert.True(cutscene.PC_Controls_Left.activeSelf && cutscene.PC_Controls_Right.activeSelf);

        Run(6.0f);
        Assert.True(cutscene.Instruction2.GetComponent<Renderer>().material.color.a >= 1.0f);
        Assert.False(cutscene.isAnimating);
        Assert.Equal("Hide", Obj("CameraAnimationOverlay").GetComponent<Animator>().lastTrigger);
        // The same ShiftUp that was ignored mid-cutscene now moves the gear from 1 to 2.
        ReInput.players.GetPlayer(0).PressButton("ShiftUp");
        EngineLoop.Step(FRAME);
        Assert.Equal("2", Text("GearDisplay"));
    }

    [Fact]
    public void LaterVisitsAndACompletedDriftTutorialSkipTheCutsceneAndShowTheWorldInfo()
    {
        // Only the completed-drift-tutorial flag is set, yet the build skips the cutscene and
        // still marks it as played.
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_COMPLETED_DRIFT_TUTORIAL, 1);
        BuildFreeRoam();
        Assert.False(cutscene.isAnimating || cutscene.Buddah.activeSelf || cutscene.PC_Controls_Left.activeSelf);
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED));
        Assert.Equal("World1", Shown("WorldLabel"));
        // World 1 shows 4 missions and 5 events; nothing is done yet, so both counts read 0.
        Assert.Equal("0 | 4 missions", Shown("MissionsComplete"));
        Assert.Equal("0 | 5 events", Shown("EventChallengesComplete"));
        Run(2.5f);
        Assert.Equal("HideWorldInfo", Obj("OverworldPauseOverlay/Canvas").GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void PauseMenuFreezesTimeShowsTheWorldAndResumesOnContinue()
    {
        SkipTutorial();
        BuildFreeRoam();
        Run(3.0f);
        // The car sits at (2040, 0, 0), so the overlay must report World2 rather than the world it
        // spawned in.
        car.transform.position = SpawnPosition(2) + new Vector3(40, 0, 0);
        WorldManager.missionManager.world_2_MissionManager.completedMissions = 4;
        ReInput.players.GetPlayer(0).PressButton("Start");
        Run(0.5f);
        Assert.True(Obj("OverworldPauseOverlay/Canvas").activeSelf);
        // Time scale drops to 0.001 rather than 0.
        Assert.Equal(0.001f, Time.timeScale);
        Assert.True(car.GetComponent<AudioSource>().mute);
        Assert.Equal("World2", Shown("WorldLabel"));
        Assert.Equal("All missions complete", Shown("MissionsComplete"));

        // Typing U, N, L, O, C, K one key per frame while paused sets the world-6 unlock flag.
        foreach (KeyCode key in new[] { KeyCode.U, KeyCode.N, KeyCode.L, KeyCode.O, KeyCode.C, KeyCode.K })
        {
            Input.PressKey(key);
            EngineLoop.Step(FRAME);
        }
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.WORLD_6_IS_UNLOCKED));

        pause.Continue();
        Run(0.5f);
        Assert.False(Obj("OverworldPauseOverlay/Canvas").activeSelf);
        Assert.Equal(1.0f, Time.timeScale);
        Assert.False(car.GetComponent<AudioSource>().mute);

        // Runs the left motor at 0.5 for 5 s. Pausing must zero motor 0, and resuming with Escape,
        // which toggles pause like Start, must restore 0.5.
        VibrationSingleton.instance.VibrateLeftMotor(5.0f, 0.5f);
        ReInput.players.GetPlayer(0).PressButton("Start");
        Run(0.5f);
        Assert.Equal(0.0f, ReInput.players.GetPlayer(0).GetVibration(0));
        Input.PressKey(KeyCode.Escape);
        Run(0.5f);
        Assert.Equal(0.5f, ReInput.players.GetPlayer(0).GetVibration(0), 3);
    }

    [Fact]
    public void PauseMenuButtonsRespawnTheCarLoadTheMenuAndQuit()
    {
        SkipTutorial();
        BuildFreeRoam();
        Run(3.0f);
        // The car is placed 40 units off the world-3 spawn and moving at 20.
        car.transform.position = SpawnPosition(3) + new Vector3(40, 0, 0);
        car.GetComponent<Rigidbody>().velocity = new Vector3(20, 0, 0);
        Input.PressKey(KeyCode.Escape);
        Run(0.5f);
        pause.ResetCar();
        Run(2.0f);
        // ResetCar puts the car exactly on its current world's spawn with zero velocity and
        // unpauses the game.
        Assert.Equal(SpawnPosition(3), car.transform.position);
        Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1.0f, Time.timeScale);

        pause.ExitToDesktop();
        // ExitToDesktop only raises the quit request here; the test then goes on to call
        // NavigateToMenu.
        Assert.True(EngineLoop.quitRequested);
        pause.NavigateToMenu();
        Run(1.0f);
        Assert.Equal(new[] { 3 }, loadedScenes);
    }

    [Fact]
    public void DriftMissionCountsOnlyAnEntrySlidingSidewaysFasterThanEight()
    {
        SkipTutorial();
        BuildFreeRoam();
        DriftMissionChecker drift = Checker<DriftMissionChecker>("Drift", "DRIFT");
        // A yaw of 90 degrees points the car along +x, so x velocity counts as forward and z
        // velocity as sideways.
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        // A fast entry of 30 with no sideways slide does not count, and a sideways slide of 7.5 is
        // too slow.
        car.GetComponent<Rigidbody>().velocity = new Vector3(30, 0, 0);
        drift.SendMessage("OnTriggerEnter", carCollider);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 7.5f);
        drift.SendMessage("OnTriggerEnter", carCollider);
        Assert.False(drift.isThisMissionUnlocked());

        // A sideways slide of 8.5 counts. The second entry right after it must not add another
        // completion.
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -8.5f);
        drift.SendMessage("OnTriggerEnter", carCollider);
        drift.SendMessage("OnTriggerEnter", carCollider);
        WorldMissionManager world = WorldManager.missionManager.world_1_MissionManager;
        Assert.Equal(1, world.completedMissions);
        // The world counter shows missions left: 4 - 1 = 3.
        Assert.Equal("3", Obj("World1MissionCount").GetComponent<TextMesh>().text);
        Assert.Equal("Missions 1|4", Text("Bonus"));
        Run(1.5f);
        // The mission text has faded to transparent within 1.5 s of completion.
        Assert.True(Obj("Drift/Text").GetComponent<TextMesh>().color.a <= 0);
    }

    private void Spin(DonutMissionChecker donut, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // Each frame turns the car 3 degrees further, so n frames give (n - 1) × 3 degrees of
            // turning: 91 frames give 270 degrees and 181 frames give 540 degrees.
            car.transform.rotation = Quaternion.Euler(0, i * 3, 0);
            donut.SendMessage("OnTriggerStay", carCollider);
            EngineLoop.Step(FRAME);
        }
    }

    private DonutMissionChecker DonutZoneWithTheWheelsSpinning()
    {
        DonutMissionChecker donut = Checker<DonutMissionChecker>("Donut", "DONUT");
        donut.textDisplay = Obj("Donut/Text").GetComponent<TextMesh>();
        // Sets the wheel slip and car speed that the donut checker needs before it counts any
        // turning.
        car.GetComponent<Axles>().allWheels[0].slipVelo = 5;
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 13);
        return donut;
    }

    [Fact]
    public void DonutDrainsAfterLeavingResetsOnAHardHitAndCompletesAfterAFullSpin()
    {
        SkipTutorial();
        BuildFreeRoam();
        DonutMissionChecker donut = DonutZoneWithTheWheelsSpinning();

        donut.SendMessage("OnTriggerEnter", carCollider);
        Spin(donut, 91);
        // 270 degrees of spinning read as 50%, so 540 degrees reach 100%.
        Assert.Equal("50%", donut.textDisplay.text);
        GameObject wall = Obj("PlayerCar/ColliderWall");
        wall.tag = "Car";
        // An exit by another collider, even one tagged Car under the car, must not start the
        // drain; the text stays at 50% for 6 s.
        donut.SendMessage("OnTriggerExit", wall.AddComponent<Collider>());
        Run(6.0f);
        Assert.Equal("50%", donut.textDisplay.text);
        donut.SendMessage("OnTriggerExit", carCollider);
        // After the real exit, progress holds for about 5 s: still 50% at 4.9 s and down to 48% by
        // 5.9 s.
        Run(4.9f);
        Assert.Equal("50%", donut.textDisplay.text);
        Run(1.0f);
        Assert.Equal("48%", donut.textDisplay.text);

        // A hit with a relative speed of 8 throws the donut progress back to 0%.
        donut.SendMessage("OnCollisionEnter", new Collision { gameObject = car, relativeVelocity = new Vector3(8, 0, 0) });
        Run(0.6f);
        Assert.Equal("0%", donut.textDisplay.text);

        donut.SendMessage("OnTriggerEnter", carCollider);
        // A fresh entry followed by 540 degrees of spinning completes the mission from zero.
        Spin(donut, 181);
        Assert.True(donut.isThisMissionUnlocked());
        Assert.Equal("100%", donut.textDisplay.text);
        Assert.Equal(1, WorldManager.missionManager.world_1_MissionManager.completedMissions);
    }

    private SwagMissionChecker[] SwagPieces()
    {
        SwagMissionChecker[] pieces = new SwagMissionChecker[5];
        for (int piece = 0; piece < 5; piece++)
            pieces[piece] = Checker<SwagMissionChecker>("Swag" + piece, "SWAG");
        return pieces;
    }

    [Fact]
    public void PlayingEveryZoneAndFindingFiveSwagPiecesCompletesTheWorldAndOpensTheNextGate()
    {
        SkipTutorial();
        // Vibration setting 3 is the setting under which the world-completion rumble is expected
        // to read 0.3.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, 3);
        BuildFreeRoam();
        Assert.True(Obj("Gate2/Collider").activeSelf);
        Checker<JumpMissionChecker>("Jump", "JUMP").SendMessage("OnTriggerEnter", carCollider);
        DriftMissionChecker drift = Checker<DriftMissionChecker>("Drift", "DRIFT");
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -8.5f);
        drift.SendMessage("OnTriggerEnter", carCollider);
        DonutMissionChecker donut = DonutZoneWithTheWheelsSpinning();
        donut.SendMessage("OnTriggerEnter", carCollider);
        Spin(donut, 181);
        WorldMissionManager world = WorldManager.missionManager.world_1_MissionManager;
        // Jump, drift and donut are done: 3 of 4, leaving "1".
        Assert.Equal(3, world.completedMissions);
        Assert.Equal("1", Obj("World1MissionCount").GetComponent<TextMesh>().text);

        SwagMissionChecker[] pieces = SwagPieces();
        for (int piece = 0; piece < 4; piece++)
        {
            // Each found piece raises the Found count and hides itself.
            pieces[piece].SendMessage("OnTriggerEnter", carCollider);
            Assert.Equal("Found " + (piece + 1) + "|5", Text("Bonus"));
            Assert.False(pieces[piece].gameObject.activeSelf);
        }
        pieces[4].SendMessage("OnTriggerEnter", carCollider);
        // The fifth piece completes the swag mission, so 4 of 4 missions are done. That unlocks
        // world 2, starts the unlock animation and rumble, lowers the gate-2 bridge and removes
        // its blocking collider.
        Assert.Equal(4, world.completedMissions);
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED));
        Assert.Equal("Begin", Obj("WorldUnlocking").GetComponent<Animator>().lastTrigger);
        Assert.Equal(0.3f, ReInput.players.GetPlayer(0).GetVibration(0), 3);
        Assert.Equal("Go", Obj("Gate2/Bridge").GetComponent<Animator>().lastTrigger);
        Assert.False(Obj("Gate2/Collider").activeSelf);
        Run(5.0f);
        ReInput.players.GetPlayer(0).PressButton("Start");
        Run(0.5f);
        Assert.Equal("All missions complete", Shown("MissionsComplete"));

        EngineLoop.Reset();
        BuildFreeRoam();
        // After the reload, world completion is restored from the save. The bridge jumps straight
        // to its BridgeDown state instead of replaying Go, and found pieces stay hidden.
        Assert.Equal("0", Obj("World1MissionCount").GetComponent<TextMesh>().text);
        Assert.Equal(Animator.StringToHash("BridgeDown"), Obj("Gate2/Bridge").GetComponent<Animator>().lastStateHash);
        Assert.False(Obj("Gate2/Collider").activeSelf);
        Assert.False(SwagPieces()[0].gameObject.activeSelf);
        Checker<JumpMissionChecker>("Jump", "JUMP");
        // A completed mission's zone text starts fully transparent.
        Assert.Equal(0, Obj("Jump/Text").GetComponent<TextMesh>().color.a);
    }

    [Fact]
    public void SwagPiecesFoundAndMissionsDoneSurviveAReload()
    {
        SkipTutorial();
        BuildFreeRoam();
        Checker<JumpMissionChecker>("Jump", "JUMP").SendMessage("OnTriggerEnter", carCollider);
        SwagMissionChecker[] pieces = SwagPieces();
        pieces[0].SendMessage("OnTriggerEnter", carCollider);
        pieces[1].SendMessage("OnTriggerEnter", carCollider);

        EngineLoop.Reset();
        BuildFreeRoam();
        // Jump plus two swag pieces leaves the swag mission open: 4 - 1 = 3.
        Assert.Equal("3", Obj("World1MissionCount").GetComponent<TextMesh>().text);
        pieces = SwagPieces();
        // Individual pieces reappear after the reload, but the found count is kept. Touching piece
        // 0 again moves the count from 2 to 3.
        Assert.True(pieces[0].gameObject.activeSelf);
        pieces[0].SendMessage("OnTriggerEnter", carCollider);
        Assert.Equal("Found 3|5", Text("Bonus"));
    }

    [Fact]
    public void GatesStayShutUntilUnlockedAndTheDriftkhanaOpensAfterItsTutorial()
    {
        // Built without BuildFreeRoam and without unlock flags, so both gates must start shut.
        Add<Animator>("Gate1/Bridge");
        Obj("Gate1/Collider");
        World_1_Unlocker gate = Add<World_1_Unlocker>("Gate1");
        Add<Animator>("Driftkhana/Gate");
        Obj("Driftkhana/Collider");
        Add<DriftkhanaUnlocker>("Driftkhana");
        EngineLoop.Step(FRAME);
        Assert.True(Obj("Gate1/Collider").activeSelf && Obj("Driftkhana/Collider").activeSelf);
        Assert.Null(Obj("Gate1/Bridge").GetComponent<Animator>().lastTrigger);
        // PlayAnimation opens the gate directly, with no save flag involved.
        gate.PlayAnimation();
        Assert.False(Obj("Gate1/Collider").activeSelf);

        EngineLoop.Reset();
        // With the Driftkhana tutorial flag saved before the rebuild, its gate opens on the first
        // frame.
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_COMPLETED_DRIFTKHANA_TUTORIAL, 1);
        Add<Animator>("Driftkhana/Gate");
        Obj("Driftkhana/Collider");
        Add<DriftkhanaUnlocker>("Driftkhana");
        EngineLoop.Step(FRAME);
        Assert.Equal("Go", Obj("Driftkhana/Gate").GetComponent<Animator>().lastTrigger);
        Assert.False(Obj("Driftkhana/Collider").activeSelf);
    }
}
