using System;

public delegate void SystemMessage(string message);

/// <summary>
/// The store: achievements, leaderboards and the replays stored with their scores. Answers may
/// come in a later frame.
/// </summary>
public interface IPlatform
{
    void Initialize(SystemMessage systemMessage);

    void UnlockAchievement(string achievementID);

    void GetBestReplayForLeaderboard(Leaderboard leaderboard, LeaderboardTypes.GhostCarFilterType ghostFilter,
        Action<Leaderboard, LeaderboardTypes.GhostCarFilterType, byte[]> onFetched, Action<string> onFailed);

    void UploadScore(Leaderboard leaderboard, int score, byte[] replayData, Action onUploaded);

    /// <summary>
    /// Gives the entries that the filter selects and the number of entries on the board.
    /// </summary>
    void DownloadLeaderboard(Leaderboard leaderboard, LeaderboardTypes.LeaderboardFilter filter,
        Action<LeaderboardTypes.LeaderboardEntry[], int> onDownloaded);
}
