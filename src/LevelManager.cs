using Rewired;
using UnityEngine;

/// <summary>
/// One event round: pausing, points while running, and the end of the round.
/// </summary>
public class LevelManager
{
    public PlayerManager playerManager;
    public PointsManager pointsManager;
    public ScreenManager screenManager;
    public Leaderboard leaderboardEnum;

    public LevelManager()
    {
        leaderboardEnum = LevelData.GetCurrentLeaderboard();
        playerManager = new PlayerManager();
        pointsManager = new PointsManager(playerManager, leaderboardEnum);
        screenManager = new ScreenManager();

        // A replay reload keeps its state so that the pre-game screen starts the playback.
        if (GameStates.currentState != GameStates.CURRENT_STATE.REPLAY)
        {
            GameStates.SetState(GameStates.CURRENT_STATE.PREGAME);
        }
    }

    public void Update()
    {
        bool running = GameStates.currentState == GameStates.CURRENT_STATE.RUNNING;
        if (running || GameStates.currentState == GameStates.CURRENT_STATE.PAUSED)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || ReInput.players.GetPlayer(0).GetButtonDown("Start"))
            {
                screenManager.levelPauseScreen.Toggle();
            }
        }

        // Read again after the toggle, so the frame that opens the pause adds no points.
        if (GameStates.currentState == GameStates.CURRENT_STATE.RUNNING)
        {
            playerManager.Update();
            pointsManager.Update();
        }
    }

    /// <summary>
    /// Ends the round: the recording is kept, the personal best saved, the event challenge
    /// checked and the score and replay uploaded, then the pre-game screen plays its game over.
    /// </summary>
    public void GameOver(bool timeRanOut)
    {
        Debug.Log("game over, time ran out: " + timeRanOut);
        GameStates.SetState(GameStates.CURRENT_STATE.GAME_OVER);

        ReplayManager.Instance().NotifyEventEnded(true);

        int score = (int)pointsManager.totalPoints;
        if (score > pointsManager.GetPersonalBest())
        {
            SaveGame.SetInt(PointsManager.GetPersonalBestKey(leaderboardEnum), score);
            SaveGame.Save();
        }

        EventChallengeManager.Instance().NotifyEventEnded(score);

        PreGameScreen pregameScreen = screenManager.pregameScreen;
        Platform.Get().UploadScore(leaderboardEnum, score, ReplayManager.Instance().GetRecordingCompressed(), pregameScreen.NotifyGhostUploaded);

        pregameScreen.OnGameOver();
    }
}
