/*
 * Tests of the driving-event scene: BuildEvent puts the scene together object by object, then each
 * test drives it through the engine loop by frames or seconds, calling screen methods and pressing
 * keys, and asserts on texts, game state, time scale, saved values and loaded scenes. The
 * constructor resets static state that would otherwise carry over between tests and hooks scene
 * loading, so every reload of the event scene rebuilds the same objects. Leaderboard entries and
 * ghost data are seeded through Store before BuildEvent, so the first frame already sees them.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EventTests : SceneHost
{
    /// <summary>
    /// Build index of the event scene; the sceneLoaded handler and the loadedScenes asserts compare
    /// against it.
    /// </summary>
    private const int EVENT_SCENE = 20;

    /// <summary>
    /// Reassigned by every BuildEvent, including the rebuild after a reload, so they refer to the
    /// current scene's objects.
    /// </summary>
    private GameObject car;
    private PreGameScreen pregame;
    private ShowGhostDownloadStatus ghostStatus;

    public EventTests()
    {
        // Sets the private static field thePlatform to null so a platform from an earlier test is
        // not reused; if the field is renamed, GetField returns null and SetValue throws a
        // NullReferenceException.
        typeof(Platform).GetField("thePlatform", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        PreGameScreen.IsReloadingEventScene = false;
        PreGameScreen.NotifyExitingEvent();
        UIStateCache.SpawnInMainMenuEventList = false;
        SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, 0);
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)Leaderboard.Sendai);
        SceneManager.SetActiveScene(EVENT_SCENE);
        // Passes false so the rebuild after a reload steps no frame of its own; the Run that
        // caused the reload keeps stepping.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.buildIndex == EVENT_SCENE) BuildEvent(false); };
    }

    /// <summary>
    /// The cast throws InvalidCastException if Platform.Get returns any other platform type.
    /// </summary>
    private PlatformGOG Store { get { return (PlatformGOG)Platform.Get(); } }

    /// <summary>The event scene: car, pre-game screens, pause, countdown, game over, replay.</summary>
    private void BuildEvent(bool start = true)
    {
        BuildAudioSingleton();
        BuildMainCamera();
        // The Rigidbody lets tests set the car's velocity, which the rounds below use to score
        // points.
        car = Obj("PlayerCar");
        car.AddComponent<Rigidbody>();
        Add<Text>("GearDisplay");
        Obj("GhostCar");
        Add<Text>("Messages");
        Add<GameMessageDisplay>("Messages");

        PreGameCameraMover mover = Add<PreGameCameraMover>("PreGameScreens/Camera");
        mover.preGameAnchor = Obj("PreGameScreens/PreGameAnchor").transform;
        mover.leaderboardAnchor = Obj("PreGameScreens/LeaderboardAnchor").transform;
        // Placed at x 100 so the navigation test can tell the leaderboard camera position apart
        // from the pre-game one at zero.
        mover.leaderboardAnchor.position = new Vector3(100, 0, 0);
        Add<PreGameNavigation>("PreGameScreens/Navigation");
        Add<Text>("LeaderboardManager");
        Add<LeaderboardScreenUpdater>("LeaderboardManager");

        foreach (string path in new[] { "LevelInfo/GameMode", "LevelInfo/TrackName", "ScoreInfo/Score/Value", "ScoreInfo/PersonalBest/Value", "ScoreInfo/Rank/Value", "Challenge" })
            Add<Text>("PreGame/" + path);
        Obj("PreGame/Navigation/Play");
        Obj("PreGame/PostGameNavigation/Retry");
        ghostStatus = Add<ShowGhostDownloadStatus>("PreGame");
        // GetFields with no flags lists public fields only; each one of type Image gets an Image
        // at PreGame/Icons/ plus the field's name, so a new Image field is filled without editing
        // this list, while fields of other types stay unset.
        foreach (var icon in typeof(ShowGhostDownloadStatus).GetFields())
            if (icon.FieldType == typeof(Image))
                icon.SetValue(ghostStatus, Add<Image>("PreGame/Icons/" + icon.Name));
        pregame = Add<PreGameScreen>("PreGame");

        Add<Canvas>("LevelPauseOverlay/Canvas");
        Add<Animator>("LevelPauseOverlay/Canvas");
        Obj("LevelPauseOverlay/Canvas/SafeRegionScale/Screens/Continue");
        Add<Text>("LevelPauseOverlay/Canvas/SafeRegionScale/LevelInfo/GameModeLabel");
        Add<Text>("LevelPauseOverlay/Canvas/SafeRegionScale/LevelInfo/LevelLabel");
        Add<PauseAnimation>("LevelPauseOverlay");
        Add<LevelPauseScreen>("LevelPauseOverlay");
        Add<Text>("CountdownOverlay");
        Add<CountdownTimer>("CountdownOverlay");
        // Starts disabled so a test can check that Finish turns it on.
        Add<Canvas>("GameOverOverlay/Canvas").enabled = false;
        Add<GameOverOverlay>("GameOverOverlay/Canvas");
        Add<Canvas>("ReplayControls/Canvas");
        Add<ReplayControlsOverlay>("ReplayControls");
        Add<Image>("ReplayControls/Canvas/Progress");
        Add<ReplayProgressBar>("ReplayControls/Canvas/Progress");

        Add<GameEntryPoint>("GameEntryPoint");
        // With start true, one frame is stepped so the new components run once before the test
        // goes on.
        if (start)
            EngineLoop.Step(FRAME);
    }

    private string Text(string path)
    {
        return Obj(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Looked up on every use rather than cached, so after a scene reload it returns the rebuilt
    /// overlay's component.
    /// </summary>
    private LevelPauseScreen Pause { get { return Obj("LevelPauseOverlay").GetComponent<LevelPauseScreen>(); } }

    /// <summary>Plays a round: countdown, then sliding sideways at the given speed, then Finish.</summary>
    private void PlayRound(float sidewaysSpeed, float seconds)
    {
        pregame.Play();
        Run(3.1f);
        car.GetComponent<Rigidbody>().velocity = new Vector3(sidewaysSpeed, 0, 0);
        Run(seconds);
        Pause.Finish();
        Run(4.0f);
    }

    /// <summary>
    /// Key i has time i and x position xs[i]; for example, Recording(0, 10, 20, 30, 40, 50) moves
    /// 10 units per second over five seconds, so at 2.5 s the ghost should be near x 25.
    /// </summary>
    private static byte[] Recording(params float[] xs)
    {
        ReplayManager.ReplayData data = new ReplayManager.ReplayData();
        for (int i = 0; i < xs.Length; i++)
            data.keys.Add(new ReplayManager.KeyFrame { time = i, position = new Vector3(xs[i], 0, 0), rotation = Quaternion.identity });
        return ReplayManager.GetCompressedBufferFromReplayData(data);
    }

    [Fact]
    public void PreGameShowsModeTrackPersonalBestAndRank()
    {
        // Three other entries at 1000 to 1002 beat the player's 500, so the player shows as # 4,
        // and the saved best of 12345 is shown with a group separator.
        SaveGame.SetInt("Sendai_PERSONAL_BEST", 12345);
        for (int other = 0; other < 3; other++)
            Store.AddEntry(Leaderboard.Sendai, "other" + other, "Other", 1000 + other, null);
        Store.AddEntry(Leaderboard.Sendai, PlatformGOG.USER_ID, PlatformGOG.USER_NAME, 500, null);
        BuildEvent();
        Run(0.1f);
        Assert.Equal("Drift", Text("PreGame/LevelInfo/GameMode"));
        Assert.Equal("Sendai", Text("PreGame/LevelInfo/TrackName"));
        Assert.Equal("Sendai", Text("LevelPauseOverlay/Canvas/SafeRegionScale/LevelInfo/LevelLabel"));
        Assert.Equal("12,345 pts", Text("PreGame/ScoreInfo/PersonalBest/Value"));
        Assert.Equal("# 4", Text("PreGame/ScoreInfo/Rank/Value"));
        Assert.Equal("Challenge: 30000 pts", Text("PreGame/Challenge"));
    }

    [Theory]
    [InlineData(37, 400, "37 | top 10%")]
    [InlineData(2, 400, "2 | top 1%")]
    [InlineData(12, 400, "12 | top 3%")]
    [InlineData(320, 400, "320 | lower 20%")]
    [InlineData(21, 21, "21 | lower 5%")]
    public void RankAboveTwentyEntriesShowsARoundedClampedPercentile(int rank, int entries, string shown)
    {
        // Exactly rank - 1 other entries score above the player's 50000 and the rest score 1, so
        // the player ends at the given rank; for example, rank 37 of 400 is 9.25%, shown as top
        // 10%, and the last of 21 is shown as lower 5%.
        for (int other = 1; other < entries; other++)
            Store.AddEntry(Leaderboard.Sendai, "other" + other, "Other", other < rank ? 100000 - other : 1, null);
        Store.AddEntry(Leaderboard.Sendai, PlatformGOG.USER_ID, PlatformGOG.USER_NAME, 50000, null);
        BuildEvent();
        Run(0.1f);
        // No personal best is saved in this test, so a dash is shown.
        Assert.Equal("-", Text("PreGame/ScoreInfo/PersonalBest/Value"));
        Assert.Equal(shown, Text("PreGame/ScoreInfo/Rank/Value"));
    }

    [Fact]
    public void RoundCountsDownScoresSlidesPausesAndEndsInGameOver()
    {
        BuildEvent();
        pregame.Play();
        EngineLoop.Step(FRAME);
        Assert.Equal("3", Text("CountdownOverlay"));
        Run(3.1f);
        Assert.Equal(GameStates.CURRENT_STATE.RUNNING, GameStates.currentState);
        // Driving straight forward at 50 is expected to score nothing; only the sideways slide
        // below adds points.
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 50);
        Run(1.0f);
        Assert.Equal(0f, GameEntryPoint.levelManager.pointsManager.totalPoints);
        car.GetComponent<Rigidbody>().velocity = new Vector3(20, 0, 0);
        Run(1.0f);
        Assert.InRange(GameEntryPoint.levelManager.pointsManager.totalPoints, 195f, 205f);

        float points = GameEntryPoint.levelManager.pointsManager.totalPoints;
        // Pausing is expected to freeze the score: no points are added on the frame of the key
        // press or during the second spent paused at time scale 0.001.
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Step(FRAME);
        Assert.Equal(points, GameEntryPoint.levelManager.pointsManager.totalPoints);
        Run(0.5f);
        Assert.Equal(GameStates.CURRENT_STATE.PAUSED, GameStates.currentState);
        Assert.Equal(0.001f, Time.timeScale);
        Run(1.0f);
        Assert.Equal(points, GameEntryPoint.levelManager.pointsManager.totalPoints);
        Pause.Continue();
        Run(0.5f);
        Assert.Equal((GameStates.CURRENT_STATE.RUNNING, 1.0f), (GameStates.currentState, Time.timeScale));

        // Finish slows time to 0.2 at once; after game over the scale is back to 1, the score is
        // saved as the personal best, and the post-game navigation replaces the pre-game one.
        Pause.Finish();
        Assert.Equal(0.2f, Time.timeScale);
        EngineLoop.Step(FRAME);
        Assert.True(Obj("GameOverOverlay/Canvas").GetComponent<Canvas>().enabled);
        Run(4.0f);
        int score = (int)GameEntryPoint.levelManager.pointsManager.totalPoints;
        Assert.Equal(score, SaveGame.GetInt("Sendai_PERSONAL_BEST"));
        Assert.Equal(1.0f, Time.timeScale);
        Assert.True(Obj("PreGame/PostGameNavigation").activeSelf);
        Assert.False(Obj("PreGame/Navigation").activeSelf);
        // With the "#,#" format a score of 0 gives an empty string, so the text would then be just
        // " pts".
        Assert.Equal(score.ToString("#,#") + " pts", Text("PreGame/ScoreInfo/Score/Value"));
        Assert.Equal("# 1", Text("PreGame/ScoreInfo/Rank/Value"));
    }

    [Fact]
    public void RetryAndRestartReloadStraightIntoANewRound()
    {
        BuildEvent();
        PlayRound(20, 1.0f);
        // Play from the post-game screen reloads the event scene once and is expected to skip the
        // countdown, leaving its text empty and the game running within 1.5 s.
        pregame.Play();
        Run(1.5f);
        Assert.Equal(new[] { EVENT_SCENE }, loadedScenes);
        Assert.Equal(GameStates.CURRENT_STATE.RUNNING, GameStates.currentState);
        Assert.Equal(string.Empty, Text("CountdownOverlay"));

        Input.PressKey(KeyCode.Escape);
        Run(0.5f);
        // Restart from the pause screen is expected to reload the scene again and resume at normal
        // time scale.
        Pause.Restart();
        Run(1.5f);
        Assert.Equal(new[] { EVENT_SCENE, EVENT_SCENE }, loadedScenes);
        Assert.Equal((GameStates.CURRENT_STATE.RUNNING, 1.0f), (GameStates.currentState, Time.timeScale));
    }

    [Fact]
    public void GhostFilterWrapsAndFailedOrUnreadableGhostsShowFailed()
    {
        BuildEvent();
        // Going back from the first filter wraps to Global, and with no leaderboard entry the
        // download fails; as driven here, the filters cycle None, OnlyMe, Global and back to None.
        pregame.PrevGhostFilter();
        Assert.Equal(LeaderboardTypes.GhostCarFilterType.Global, pregame.GhostFilterCurrent);
        EngineLoop.Step(FRAME);
        Assert.True(ghostStatus.PreGame_DownloadingIconSelected.enabled);
        Run(0.1f);
        Assert.True(ghostStatus.PreGame_DownloadFailedIconSelected.enabled && !ghostStatus.PreGame_DownloadingIconSelected.enabled);
        Assert.StartsWith("Error loading ghost:", Text("Messages"));

        // The entry's bytes are not a readable recording; switching the filter away and back makes
        // the screen fetch the Global ghost again, which now finds this entry and reports it
        // corrupted.
        Store.AddEntry(Leaderboard.Sendai, "rival", "Rival", 90000, new byte[] { 1, 2, 3 });
        pregame.NextGhostFilter();
        pregame.PrevGhostFilter();
        Run(0.1f);
        Assert.Equal("Replay data was corrupted.", Text("Messages"));
        Assert.True(ghostStatus.PostGame_DownloadFailedIconSelected.enabled);
        Assert.Null(ReplayManager.GetReplayDataFromCompressedBuffer(null));

        pregame.NextGhostFilter();
        Assert.Equal(LeaderboardTypes.GhostCarFilterType.None, pregame.GhostFilterCurrent);
        pregame.NextGhostFilter();
        Assert.Equal(LeaderboardTypes.GhostCarFilterType.OnlyMe, pregame.GhostFilterCurrent);
    }

    [Fact]
    public void GhostCarFollowsTheFetchedGhostAndTheChosenFilterIsKeptAcrossUploadsAndARetry()
    {
        // The rival's recording advances 10 units per second from x 0; starting at x 7 keeps the
        // player's car apart from the ghost.
        Store.AddEntry(Leaderboard.Sendai, "rival", "Rival", 90000, Recording(0, 10, 20, 30, 40, 50));
        BuildEvent();
        pregame.PrevGhostFilter();
        Run(0.1f);
        Assert.False(ghostStatus.PreGame_DownloadingIconSelected.enabled || ghostStatus.PreGame_DownloadFailedIconSelected.enabled);
        Assert.True(ReplayManager.Instance().HasGhostReplayData(Leaderboard.Sendai, LeaderboardTypes.GhostCarFilterType.Global));
        car.transform.position = new Vector3(7, 0, 0);
        pregame.Play();
        // Three seconds of countdown plus 2.5 s of driving: the ghost is expected near x 25, so
        // its playback starts with the round, not with the countdown.
        Run(3.0f + 2.5f);
        Assert.InRange(GameObject.Find("GhostCar").transform.position.x, 22f, 27f);

        // Switching to OnlyMe mid-round, after finishing the player's own round is expected to be
        // held as the OnlyMe ghost.
        pregame.PrevGhostFilter();
        Assert.Equal(LeaderboardTypes.GhostCarFilterType.OnlyMe, pregame.GhostFilterCurrent);
        Pause.Finish();
        Run(4.0f);
        Assert.True(ReplayManager.Instance().HasGhostReplayData(Leaderboard.Sendai, LeaderboardTypes.GhostCarFilterType.OnlyMe));

        pregame.Play();
        Run(1.5f);
        Assert.Equal(new[] { EVENT_SCENE }, loadedScenes);
        Assert.Equal(LeaderboardTypes.GhostCarFilterType.OnlyMe, pregame.GhostFilterCurrent);
        // The filter survives the reload, and the ghost now replays the player's own round, in
        // which the car stayed at x 7.
        Assert.Equal(7f, GameObject.Find("GhostCar").transform.position.x);
        Pause.Finish();
        Run(4.0f);
        Assert.True(ReplayManager.Instance().HasGhostReplayData(Leaderboard.Sendai, LeaderboardTypes.GhostCarFilterType.OnlyMe));
    }

    [Fact]
    public void ReplayPlaysTheLastRoundBackAndReturnsWithoutANewScore()
    {
        BuildEvent();
        pregame.Play();
        Run(3.1f);
        car.GetComponent<Rigidbody>().velocity = new Vector3(20, 0, 0);
        // Moves the car one unit per frame for 60 frames, so the recording runs from x 0 to 59 and
        // the replay position below can be checked against it.
        for (int i = 0; i < 60; i++)
        {
            car.transform.position = new Vector3(i, 0, 0);
            EngineLoop.Step(FRAME);
        }
        Pause.Finish();
        Run(4.0f);
        int best = SaveGame.GetInt("Sendai_PERSONAL_BEST");

        // Partway into the replay, both the car's position and the progress bar are expected near
        // the middle of the recorded round.
        Obj("PreGameScreens/Navigation").GetComponent<PreGameNavigation>().LoadReplay();
        Run(0.6f);
        Assert.Equal(GameStates.CURRENT_STATE.REPLAY, GameStates.currentState);
        Assert.True(Obj("ReplayControls/Canvas").GetComponent<Canvas>().enabled);
        Assert.InRange(car.transform.position.x, 20f, 40f);
        Assert.InRange(Obj("ReplayControls/Canvas/Progress").transform.localScale.x, 0.3f, 0.7f);

        // Once the replay ends, the game returns to post-game with no game over overlay and leaves
        // the saved personal best unchanged.
        Run(5.0f);
        Assert.Equal(GameStates.CURRENT_STATE.GAME_OVER, GameStates.currentState);
        Assert.False(Obj("ReplayControls/Canvas").GetComponent<Canvas>().enabled);
        Assert.False(Obj("GameOverOverlay/Canvas").GetComponent<Canvas>().enabled);
        Assert.True(Obj("PreGame/PostGameNavigation").activeSelf);
        Assert.Equal(best, SaveGame.GetInt("Sendai_PERSONAL_BEST"));
        Assert.Equal("# 1", Text("PreGame/ScoreInfo/Rank/Value"));
    }

    [Fact]
    public void NavigationMovesTheCameraFillsTheLeaderboardAndLeavesTheEvent()
    {
        Store.AddEntry(Leaderboard.Sendai, "rival", "Rival", 90000, null);
        BuildEvent();
        PreGameNavigation navigation = Obj("PreGameScreens/Navigation").GetComponent<PreGameNavigation>();
        // The camera is expected at the leaderboard anchor (100, 0, 0) after 0.6 s, and the
        // leaderboard text lists one line per entry as position, name and score.
        navigation.GoToLeaderboard();
        Run(0.6f);
        Assert.Equal(new Vector3(100, 0, 0), Obj("PreGameScreens/Camera").transform.position);
        Assert.Equal("1. Rival 90000\n", Text("LeaderboardManager"));
        navigation.GoToPreGame();
        Run(0.6f);
        Assert.Equal(Vector3.zero, Obj("PreGameScreens/Camera").transform.position);

        PlayRound(20, 0.5f);
        Assert.True(PreGameScreen.IsInPostGame());
        // Leaving the event loads scene 5 and clears both the post-game flag and any recording or
        // replay.
        navigation.GoToOverworld();
        Run(1.0f);
        Assert.Equal(new[] { 5 }, loadedScenes);
        Assert.False(PreGameScreen.IsInPostGame() || ReplayManager.Instance().HasRecordingOrReplay());

        EngineLoop.Reset();
        UIStateCache.SpawnInMainMenuEventList = true;
        // Adds each loaded scene's build index to loadedScenes, which still holds the 5 from the
        // first exit; with SpawnInMainMenuEventList set, the second exit is expected to load scene
        // 3.
        SceneManager.sceneLoaded += (scene, mode) => loadedScenes.Add(scene.buildIndex);
        BuildEvent();
        Obj("PreGameScreens/Navigation").GetComponent<PreGameNavigation>().GoToOverworld();
        Run(1.0f);
        Assert.Equal(new[] { 5, 3 }, loadedScenes);
    }

    [Fact]
    public void PlatformIsMadeOnceAndThePendingCompletionGrantsTheAchievementOnce()
    {
        // Create is expected to hand back the same platform that Get returns rather than make a
        // second one.
        Assert.Same(Platform.Get(), Platform.Create());
        // A pending completion animation flag is expected to grant ACH_MASTER_DRIFTER, set
        // HAS_COMPLETED_GAME and clear the flag; with the flag at 0, a second VersionChecker
        // grants nothing.
        SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION, 1);
        Add<VersionChecker>("Version");
        Assert.Contains("ACH_MASTER_DRIFTER", Store.achievements);
        Assert.Equal(1, SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME));
        Assert.Equal(0, SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION));
        Store.achievements.Clear();
        Add<VersionChecker>("Version2");
        Assert.Empty(Store.achievements);
    }

    [Fact]
    public void RoundAtTheChallengeScorePassesTheEventAndTheScreensShowIt()
    {
        BuildEvent();
        // Two seconds at speed 1000 stay below the 30000 challenge, so the event is not passed and
        // the challenge text says so.
        PlayRound(1000, 2.0f);
        Assert.Equal(0, SaveGame.GetInt("Sendai_IS_PASSED"));
        Assert.Equal("Challenge: 30000 pts - not passed", Text("PreGame/Challenge"));

        pregame.Play();
        Run(1.5f);
        // This round drives at the same speed for 3.1 s, long enough to reach the challenge, so
        // the passed flag is saved as 1.
        car.GetComponent<Rigidbody>().velocity = new Vector3(1000, 0, 0);
        Run(3.1f);
        Pause.Finish();
        Run(4.0f);
        Assert.Equal(1, SaveGame.GetInt("Sendai_IS_PASSED"));
        Assert.Equal("Challenge: 30000 pts - passed", Text("PreGame/Challenge"));

        pregame.Play();
        Run(1.5f);
        // Clearing the text and then pausing checks that the pause path writes the challenge text
        // again, not only the end of a round.
        Obj("PreGame/Challenge").GetComponent<Text>().text = string.Empty;
        Input.PressKey(KeyCode.Escape);
        Run(0.5f);
        Assert.Equal("Challenge: 30000 pts - passed", Text("PreGame/Challenge"));
    }
}
