/*
 * Drives the screen shown before and after a run. Start finds scene objects by path and reads the
 * saved leaderboard and ghost filter, then either starts a replay, restarts straight into play
 * after an event reload, or asks for rank info. Play moves the game from pregame into the
 * countdown, or after game over reloads the scene with IsReloadingEventScene set so the next Start
 * plays at once. GameOverAnimations slows time and shows overlays, then returns to this screen or
 * to the main menu. Static fields carry post-game state across scene reloads, and ghost downloads
 * report back through static callbacks that look the live screen up again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PreGameScreen : MonoBehaviour
{
    private Text gameModeText;
    private Text trackTitleText;
    private GameObject guiCamera;
    private RawImage fadeImage;
    /// <summary>
    /// GlobalLeaderboardRank, GlobalLeaderboardCount and GlobalBestScore cache the last values
    /// polled in Update. SetScores reads these caches, not the live sources, so they must be
    /// refreshed first.
    /// </summary>
    private int GlobalLeaderboardRank;
    private int GlobalLeaderboardCount;
    private int GlobalBestScore;
    private LeaderboardScreenUpdater leaderboard;
    public EventChallengeDisplayer eventChallengeDisplayer;
    private Text ScoreText;
    private Text PersonalBestText;
    private Text RankText;
    private GameObject PreGameNavigationGameObject;
    private GameObject PostGameNavigationGameObject;
    private GameObject FirstSelectedObject;
    private GameObject PostGameFirstSelectedObject;
    private GameObject WrongDirectionSystem;
    private GameObject WrongDirectionWarningOverlay;

    private bool isActive;
    /// <summary>
    /// Set by Play when it reloads the scene after game over. The next Start reads it to call Play
    /// directly and then clears it. While it is set, SetScores and UpdateGhostData skip their work.
    /// </summary>
    public static bool IsReloadingEventScene = false;

    /// <summary>
    /// Static, so it survives scene reloads. It is true from the first Play until
    /// NotifyExitingEvent, and it switches the screen to post-game navigation and score display.
    /// </summary>
    static bool HasPlayedOneGame = false;
    /// <summary>
    /// The last nonzero run score, shown again when the current run's points read zero.
    /// </summary>
    static int LastPlayScore = 0;

    static bool PlayingReplay = false;

    LeaderboardTypes.GhostCarFilterType ghostFilter;

    UnityStandardAssets.ImageEffects.BlurOptimized cameraBlur;

    private Leaderboard currentLeaderboard;

    /// <summary>
    /// Static so that the static failure callback can reach it after FindInstance confirms a screen
    /// exists.
    /// </summary>
    private static ShowGhostDownloadStatus showGhostDownloadStatus; 

    public LeaderboardTypes.GhostCarFilterType GhostFilterCurrent
    {
        get { return this.ghostFilter; }
    }

    void Start()
    {
        guiCamera = GameObject.Find("PreGameScreens/Camera");
        PreGameNavigationGameObject = GameObject.Find("PreGame/Navigation");
        PostGameNavigationGameObject = GameObject.Find("PreGame/PostGameNavigation");
        FirstSelectedObject = GameObject.Find("PreGame/Navigation/Play");
        PostGameFirstSelectedObject = GameObject.Find("PreGame/PostGameNavigation/Retry");

        WrongDirectionSystem = GameObject.Find("Waypoints");
        WrongDirectionWarningOverlay = GameObject.Find("WarningGameOverlay");

        gameModeText = GameObject.Find("PreGame/LevelInfo/GameMode").GetComponent<Text>();
        trackTitleText = GameObject.Find("PreGame/LevelInfo/TrackName").GetComponent<Text>();

        GlobalLeaderboardRank = 0;
        leaderboard = GameObject.Find("LeaderboardManager").GetComponent<LeaderboardScreenUpdater>();

        eventChallengeDisplayer = new EventChallengeDisplayer();
        ScoreText = transform.Find("ScoreInfo/Score/Value").GetComponent<Text>();
        PersonalBestText = transform.Find("ScoreInfo/PersonalBest/Value").GetComponent<Text>();
        RankText = transform.Find("ScoreInfo/Rank/Value").GetComponent<Text>();

        showGhostDownloadStatus = transform.GetComponent<ShowGhostDownloadStatus>();

        // All three values start as a dash until SetScores has data to show.
        ScoreText.text = RankText.text = PersonalBestText.text = "-";

        isActive = false;

        cameraBlur = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        // Blur stays off until GameOverAnimations turns it on.
        cameraBlur.enabled = false;

        currentLeaderboard = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM);
        ghostFilter = (LeaderboardTypes.GhostCarFilterType)SaveGame.GetInt(PlayerPrefsConstants.SELECTED_GHOST_FILTER, (int)LeaderboardTypes.GhostCarFilterType.None);

        // Runs before IsReloadingEventScene is cleared, so on a reload SetScores and
        // UpdateGhostData return early and pending ghost data is left alone.
        Refresh();

        if ( GameStates.currentState == GameStates.CURRENT_STATE.REPLAY )
        {
            if (ReplayManager.Instance().HasRecordingOrReplay())
            {
                StartReplay();
            }
            else
            {
                Debug.LogError("PreGameScreen in replay mode, but replay manager doesn't have recording!");
            }
        }
        else if (IsReloadingEventScene)
        {
            // Play sees IsReloadingEventScene still true here and skips the countdown.
            Play();
        }
        else
        {
            leaderboard.UpdateRankAndLeaderboardCountInfo(currentLeaderboard, true);
        }

        // Cleared only after Play, which needs the flag to pick the path without a countdown.
        IsReloadingEventScene = false;
    }

    public void Refresh()
    {
        UpdateGhostData();
        SetInfo();
        SetScores();
        eventChallengeDisplayer.Refresh(HasPlayedOneGame);
    }

    private void SetInfo()
    {
        if (gameModeText != null)
        {
            if (trackTitleText != null)
            {
                // The saved game mode, default 1, selects the mode and track labels and also sets
                // the pause overlay's text. Modes 3 and 4 both show the tutorial labels, and any
                // other value only prints a message and leaves the text as is.
                switch (SaveGame.GetInt(PlayerPrefsConstants.GAME_MODE, 1))
                {
                    case 0:
                        gameModeText.text = Localization.getString("txt_drift2");
                        trackTitleText.text = Localization.getString(LevelData.getDriftTrackString()); 
                        GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText(Localization.getString("txt_Drift1"), LevelData.getDriftTrackString());
                        break;
                    case 1:
                        gameModeText.text = Localization.getString("txt_driftkhana");
                        trackTitleText.text = Localization.getString(LevelData.getGymkhanaTrackString()); 
                        GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText(Localization.getString("txt_Driftkhana"), LevelData.getGymkhanaTrackString());
                        break;
                    case 2:
                        gameModeText.text = Localization.getString("txt_mtn");
                        trackTitleText.text = Localization.getString(LevelData.getMtnDriftTrackString()); 
                        GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText(Localization.getString("txt_mtn"), LevelData.getMtnDriftTrackString());
                        break;
                    case 3:
                        gameModeText.text = Localization.getString("txt_tutorial");
                        trackTitleText.text = Localization.getString(LevelData.getTutorialTrackString()); 
                        GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText(Localization.getString("txt_tutorial"), LevelData.getTutorialTrackString());
                        break;
                    case 4:
                        gameModeText.text = Localization.getString("txt_tutorial");
                        trackTitleText.text = Localization.getString(LevelData.getTutorialTrackString()); 
                        GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText(Localization.getString("txt_tutorial"), LevelData.getTutorialTrackString());
                        break;
                    case 5:
                        gameModeText.text = Localization.getString("txt_midnight");
                        trackTitleText.text = Localization.getString(LevelData.getNightDriftString()); 
                        GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>().SetText(Localization.getString("txt_midnight"), LevelData.getNightDriftString());
                        break;
                    default:
                        print("unknown game mode");
                        break;
                }
            }
        }
    }

    public void OnGameOver()
    {
        StartCoroutine(GameOverAnimations());
    }

    public IEnumerator GameOverAnimations()
    {
        // Read once at the start, so a later change to the cache cannot split the sequence between
        // its two endings.
        var returningToMain = UIStateCache.ReturnToMainMenuLeaderboardsAfterReplay;

        print("Starting GameOverAnimations");

        VibrationSingleton.instance.Pause();

        print("GameOverAnimations - vibration successful");

        if (WrongDirectionSystem != null && WrongDirectionWarningOverlay != null)
        {
            WrongDirectionSystem.SetActive(false);
            WrongDirectionWarningOverlay.SetActive(false);
        }

        cameraBlur.enabled = true;
        AudioSingleton.instance.PlaySoundEffectOverrideGameState(SOUND_EFFECTS.GAME_OVER);
        // At a time scale of 0.2 the scaled WaitForSeconds calls below stretch: 0.3 becomes 1.5
        // real seconds and 0.14 becomes 0.7.
        Time.timeScale = .2f;
        GameEntryPoint.levelManager.playerManager.DisableKinematic();

        Debug.Log("timescale slowed");

        var inReplay = ReplayManager.Instance().CurrentState == ReplayManager.ReplayState.Playback;

        if (!inReplay)
        {
            // The game-over overlay plays only for live runs. During replay playback it is
            // skipped, as is the leaderboard state change below.
            yield return StartCoroutine(GameObject.Find("GameOverOverlay/Canvas").GetComponent<GameOverOverlay>().Show());
        }

        yield return new WaitForSeconds(.3f);

        if (!returningToMain)
        {
            AutoFade.FadeForFun(999, .13f, .5f, Color.white);

            if (!inReplay)
            {
                leaderboard.StateChanged();
            }
        }

        GameObject.Find("GameOverOverlay/Canvas").GetComponent<GameOverOverlay>().DisableOverlay();

        yield return new WaitForSeconds(0.14f);

        // Restores normal speed before either branch, so the menu load or the next run does not
        // start slowed.
        Time.timeScale = 1f;
        Debug.Log("timescale normal");
        
        if (returningToMain)
        {
            // Resets the static post-game state and clears ghost and recording data before leaving
            // the scene.
            NotifyExitingEvent();
            AutoFade.LoadLevel(3, .9f, 1f, Color.white);
        }
        else
        {
            guiCamera.SetActive(true);
            GameEntryPoint.levelManager.playerManager.MakeKinematic();
            // With HasPlayedOneGame set by Play, this shows the post-game navigation with Retry
            // focused.
            ToggleNavigation(true);
            Refresh();
        }

        print("Finished GameOverAnimations");

        yield break;
    }

    public void ToggleNavigation(bool state)
    {
        // Hiding always clears both panels. Showing works only when the screen is not already
        // active, so repeated calls do not reset focus.
        if (state == false)
        {    
            isActive = false;
            PostGameNavigationGameObject.SetActive(state);
            PreGameNavigationGameObject.SetActive(state);
        }
        else if (isActive == false && state == true)
        {
            isActive = true;

            // After a run, the post-game panel with Retry selected replaces the pregame panel with
            // Play selected.
            if (HasPlayedOneGame)
            {
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(PostGameFirstSelectedObject);
                PostGameNavigationGameObject.SetActive(state);
                PreGameNavigationGameObject.SetActive(!state);
            }
            else
            {
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(FirstSelectedObject);
                PostGameNavigationGameObject.SetActive(!state);
                PreGameNavigationGameObject.SetActive(state);
            }
        }
    }

    public void Update()
    {
        int newRank = leaderboard.GetRank(currentLeaderboard);
        int newLeaderboardCount = leaderboard.GetKnownLeaderboardNumEntries(currentLeaderboard);
        int newBestScore = GameEntryPoint.levelManager.pointsManager.GetPersonalBest();

        // Polled every frame, but the text is rebuilt only when the rank, entry count or personal
        // best changes. All three start at zero, so nothing is rewritten until one of them becomes
        // nonzero.
        if (   newRank != GlobalLeaderboardRank 
            || newLeaderboardCount != GlobalLeaderboardCount 
            || newBestScore != GlobalBestScore )
        {
            GlobalLeaderboardRank = newRank;
            GlobalLeaderboardCount = newLeaderboardCount;
            GlobalBestScore = newBestScore;

            SetScores();
        }
    }
    
    private void SetScores()
    {
        // While an event reload is under way nothing here runs, so the labels keep their earlier
        // text.
        if (IsReloadingEventScene == true)
        {
            return;
        }

        // Only after a run does the score show the run's total points, and a zero total falls back
        // to LastPlayScore. When no run has happened, or the total is negative, the score text is
        // untouched and LastPlayScore resets to 0.
        if (HasPlayedOneGame && (int)GameEntryPoint.levelManager.pointsManager.totalPoints >= 0)
        {
            int personalBest = (int)GameEntryPoint.levelManager.pointsManager.totalPoints;
            if (personalBest > 0)
            {
                LastPlayScore = personalBest;
            }
            else if (personalBest == 0)
            {
                personalBest = LastPlayScore;
            }

            // The "#,#" format renders zero as an empty string, so zero gets its own literal text.
            // A value of 12345 renders as 12,345 with the culture's separator.
            if (personalBest == 0)
            {
                ScoreText.text = "0 " + Localization.getString("txt_pts");
            }
            else
            {
                ScoreText.text = string.Empty + personalBest.ToString("#,#") + " " + Localization.getString("txt_pts");
            }
            ShowPostGameUI();
        }
        else
        {
            LastPlayScore = 0;
        }        

        int highScore = GlobalBestScore;
        // A best of zero means there is no best yet, and it shows a dash.
        if (highScore == 0)
        {
            PersonalBestText.text = "-";
        }
        else
        {
            PersonalBestText.text = string.Empty + highScore.ToString("#,#") + " " + Localization.getString("txt_pts");
        }

        float percentile = 0f;
        int rankedCount = GlobalLeaderboardCount;
        // Percentiles are shown only for boards with more than 20 entries and a known rank.
        // Smaller boards with a rank show "# rank", and with no rank the text is not changed.
        if (rankedCount != 0 && rankedCount > 20 && GlobalLeaderboardRank != 0)
        {
            // Below 1 clamps to 1, above 95 clamps to 95, and above 5 rounds to the nearest 5. For
            // rank 12 of 100 the value is 12, then (int)(2.4 + 0.5) = 2, which gives 10. Values
            // from 1 to 5 only lose their fraction when cast.
            percentile = 100.0f * (GlobalLeaderboardRank / (float)rankedCount);
            if (percentile < 1f)
            {
                percentile = 1f;
            }
            else if (percentile > 95f)
            {
                percentile = 95f;
            }
            else if (percentile > 5f)
            {
                percentile = ((int)(percentile / 5 + .5f)) * 5;
            }

			// Up to 50 reads as top N percent. Above 50 the complement is used, so rank 60 of 100
			// shows lower 40%.
			if (percentile <= 50)
            {
                RankText.text = GlobalLeaderboardRank + " | " + Localization.getString("txt_top") + " " + (int)percentile + "%";
            }	
            else
            {
                RankText.text = GlobalLeaderboardRank + " | " + Localization.getString("txt_lower") + " " + (int)(100 - percentile) + "%";
            }	
        }
        else if (GlobalLeaderboardRank > 0)
        {
            RankText.text = "# " + GlobalLeaderboardRank.ToString("#,#");
        }
    }

    private void ShowPostGameUI()
    {
    }

    public void Play()
    {
        // Only the pregame state starts a run and only game over restarts it. Calls in the
        // countdown, running or paused states do nothing.
        if (GameStates.currentState == GameStates.CURRENT_STATE.PREGAME) //start
        {
            Time.timeScale = 1f;
            // Static and set here, so after a reload the new screen treats itself as post-game.
            HasPlayedOneGame = true;
            GameStates.SetState(GameStates.CURRENT_STATE.COUNTDOWN);
            guiCamera.SetActive(false);

            EventChallengeManager.Instance().NotifyEventStarted(GameEntryPoint.levelManager.leaderboardEnum);

            if (IsReloadingEventScene == true)
            {
                // skip countdown animation
                GameStates.SetState(GameStates.CURRENT_STATE.RUNNING);
                StartCoroutine(GameEntryPoint.levelManager.playerManager.StartInFirstGearHack());
            }
            else
            {
                // run countdown timer animation
                StartCoroutine(Countdown());
            }

            // place this after the call to GameState.SetState() so that the recording handler can check to see what game state we're
            //  starting in.  necessary for the remote replay.
            ReplayManager.Instance().StartRound();
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.COUNTDOWN)
        {
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.RUNNING)
        {
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.PAUSED)    
        {
        }
        else if (GameStates.currentState == GameStates.CURRENT_STATE.GAME_OVER) //event
        {
            // Reloads the active scene with the flag set, so the new screen's Start calls Play and
            // the run begins without the countdown.
            Time.timeScale = 1f;
            IsReloadingEventScene = true;
            AutoFade.LoadLevel(SceneManager.GetActiveScene().buildIndex, .01f, 1, Color.white);
        }
    }

    IEnumerator Countdown()
    {
        yield return StartCoroutine(GameObject.Find("CountdownOverlay").GetComponent<CountdownTimer>().Overview());
    }

    private void StartReplay()
    {
        guiCamera.SetActive(false);
        ReplayManager.Instance().StartPlayback();
    }

    public void PrevGhostFilter()
    {
        // Steps back through the filter values and wraps from below zero to the last value, which
        // relies on the enum values running from 0 to its count minus 1. The choice is then saved
        // and the ghost data reloaded.
        ghostFilter = (LeaderboardTypes.GhostCarFilterType)(((int)ghostFilter) - 1);
        if (ghostFilter == (LeaderboardTypes.GhostCarFilterType)(-1))
        {
            ghostFilter = (LeaderboardTypes.GhostCarFilterType)(System.Enum.GetValues(typeof(LeaderboardTypes.GhostCarFilterType)).Length - 1);
        }

        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_GHOST_FILTER, (int)ghostFilter);
        UpdateGhostData();
    }

    public void NextGhostFilter()
    {
        ghostFilter = (LeaderboardTypes.GhostCarFilterType)(((int)ghostFilter) + 1);
        // Stepping past the last value wraps to None.
        if (((int)ghostFilter) == System.Enum.GetValues(typeof(LeaderboardTypes.GhostCarFilterType)).Length)
        {
            ghostFilter = LeaderboardTypes.GhostCarFilterType.None;
        }

        SaveGame.SetInt(PlayerPrefsConstants.SELECTED_GHOST_FILTER, (int)ghostFilter);
        UpdateGhostData();
    }

    private void UpdateGhostData(bool forceDownload = false)
    {
        if(Debug.isDebugBuild)
            Debug.Log("Updating ghost data...");

        // Skipped during an event reload, so pending ghost data is neither cleared nor requested
        // again.
        if (IsReloadingEventScene == false)
        {
            // Read from the save rather than from the field, so the request matches the
            // leaderboard saved now.
            Leaderboard currentLeaderboard = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM);

            if (ghostFilter != LeaderboardTypes.GhostCarFilterType.None)
            {
                // A download starts when no cached ghost exists for this leaderboard and filter,
                // or when forced after an upload. Results arrive in the static GhostFetched or
                // GhostFetchFailed.
                if (!ReplayManager.Instance().HasGhostReplayData(currentLeaderboard, ghostFilter) || forceDownload)
                {
                    ReplayManager.Instance().ClearPendingGhostData();
                    showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.DOWNLOADING);
                    Platform.Get().GetBestReplayForLeaderboard(currentLeaderboard, ghostFilter, GhostFetched, GhostFetchFailed);
                }
                else
                {
                    showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.HIDDEN);
                }
            }
            else
            {
                // With no filter, the pending ghost is set to null for this leaderboard.
                ReplayManager.Instance().SetPendingGhostData(null, currentLeaderboard, LeaderboardTypes.GhostCarFilterType.None);
                showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.HIDDEN);
            }
            // Resets the pulsing icon colours on every call, whichever path ran.
            showGhostDownloadStatus.ResetColors();
        }
    }

    private static PreGameScreen FindInstance()
    {
        // Walks the level manager chain and returns null if any link is missing.
        if (GameEntryPoint.levelManager != null
            && GameEntryPoint.levelManager.screenManager != null
            && GameEntryPoint.levelManager.screenManager.pregameScreen != null)
        {
            return GameEntryPoint.levelManager.screenManager.pregameScreen;
        }

        return null;
    }

    static void GhostFetched(Leaderboard leaderboard, LeaderboardTypes.GhostCarFilterType type, byte[] replayDataCompressed)
    {
        var theInstance = FindInstance();
        // The callbacks are static because the request can outlive this screen. The result is
        // dropped when no screen is found.
        if (theInstance)
        {
            theInstance.GhostFetched_Internal(leaderboard, type, replayDataCompressed);
        }
    }

    void GhostFetched_Internal( Leaderboard leaderboard, LeaderboardTypes.GhostCarFilterType type, byte[] replayDataCompressed )
    {
        Leaderboard currentLeaderboard = (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM);
        // A reply for a leaderboard or filter that has changed since the request is ignored.
        if (leaderboard == currentLeaderboard && ghostFilter == type)
        {
            ReplayManager.ReplayData replayData = ReplayManager.GetReplayDataFromCompressedBuffer(replayDataCompressed);
            // Data counts as valid only when it unpacks and has at least two keyframes.
            if (replayData != null && replayData.keys.Count > 1)
            {
                if(Debug.isDebugBuild)
                    Debug.Log("Found ghost data! keyframes: " + replayData.keys.Count);
                showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.DOWNLOADED);
            }
            else
            {
                Debug.LogWarning("Downloaded ghost data from leaderboard entry but couldn't unpack it or keys were 1!");

                GameMessageDisplay.AddMessage("Replay data was corrupted.");
                showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.DOWNLOADFAILED);
            }

            // The pending ghost is replaced in both outcomes, with whatever the unpack returned.
            ReplayManager.Instance().SetPendingGhostData(replayData, leaderboard, type);
        }
        else
        {
            if(Debug.isDebugBuild)
                Debug.Log("Ignoring downloaded ghost data because we're in a different leaderboard now");
        }
    }

    static void GhostFetchFailed(string reason)
    {
        Debug.Log("Couldn't load ghost: " + reason);
        GameMessageDisplay.AddMessage("Error loading ghost:\n" + reason);

        // As in GhostFetched, the screen may have been destroyed by a scene change.
        if (FindInstance())
            showGhostDownloadStatus.SetDownloadStatus(ShowGhostDownloadStatus.DownloadStatus.DOWNLOADFAILED);
    }

    public void NotifyGhostUploaded()
    {
        if(Debug.isDebugBuild)
            Debug.Log("Ghost uploaded, updating ghost data for local ghost.");

        // Forces a fresh download even if a ghost is already cached.
        UpdateGhostData(true);
    }

    public static void NotifyExitingEvent()
    {
        // Resets the post-game flag and the last score, so the next event starts as pregame.
        HasPlayedOneGame = false;
        LastPlayScore = 0;
        ReplayManager.Instance().ClearPendingGhostData();
        ReplayManager.Instance().ClearRecording();
    }

    public static bool IsInPostGame()
    {
        return HasPlayedOneGame;
    }
}
