// Stand-in for the store platform (the GOG Galaxy store): one signed-in user, leaderboards with
// their replays and achievements kept in memory. Answers come one frame later, as from a
// service. The host may add other players' entries with AddEntry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlatformGOG : MonoBehaviour, IPlatform
{
    public const string USER_ID = "1";
    public const string USER_NAME = "Player";

    private readonly Dictionary<Leaderboard, List<LeaderboardTypes.LeaderboardEntry>> boards = new Dictionary<Leaderboard, List<LeaderboardTypes.LeaderboardEntry>>();
    private readonly Dictionary<string, byte[]> replays = new Dictionary<string, byte[]>();
    private SystemMessage systemMessage;

    public readonly HashSet<string> achievements = new HashSet<string>();

    public void Initialize(SystemMessage systemMessage)
    {
        this.systemMessage = systemMessage;
        Debug.Log("Store: signed in as " + USER_NAME);
    }

    public void UnlockAchievement(string achievementID)
    {
        if (achievements.Add(achievementID))
            Debug.Log("Store: achievement unlocked " + achievementID);
    }

    /// <summary>The host's part: puts another player's score and replay on a board.</summary>
    public void AddEntry(Leaderboard leaderboard, string userID, string userName, int score, byte[] replayData)
    {
        List<LeaderboardTypes.LeaderboardEntry> entries = Board(leaderboard);
        int old = entries.FindIndex(e => e.platformUserID == userID);
        if (old >= 0 && entries[old].score >= score)
            return;
        if (old >= 0)
            entries.RemoveAt(old);
        entries.Add(new LeaderboardTypes.LeaderboardEntry { platformUserID = userID, platformUserName = userName, score = score });
        entries.Sort((a, b) => b.score.CompareTo(a.score));
        for (int i = 0; i < entries.Count; i++)
        {
            LeaderboardTypes.LeaderboardEntry entry = entries[i];
            entry.rank = i + 1;
            entries[i] = entry;
        }
        replays[leaderboard + "/" + userID] = replayData;
    }

    public void UploadScore(Leaderboard leaderboard, int score, byte[] replayData, Action onUploaded)
    {
        AddEntry(leaderboard, USER_ID, USER_NAME, score, replayData);
        Later(() => onUploaded());
    }

    public void DownloadLeaderboard(Leaderboard leaderboard, LeaderboardTypes.LeaderboardFilter filter, Action<LeaderboardTypes.LeaderboardEntry[], int> onDownloaded)
    {
        List<LeaderboardTypes.LeaderboardEntry> entries = Board(leaderboard);
        IEnumerable<LeaderboardTypes.LeaderboardEntry> chosen = filter == LeaderboardTypes.LeaderboardFilter.OnlyMe
            ? entries.Where(e => e.platformUserID == USER_ID) : entries;
        LeaderboardTypes.LeaderboardEntry[] result = chosen.ToArray();
        Later(() => onDownloaded(result, entries.Count));
    }

    public void GetBestReplayForLeaderboard(Leaderboard leaderboard, LeaderboardTypes.GhostCarFilterType ghostFilter,
        Action<Leaderboard, LeaderboardTypes.GhostCarFilterType, byte[]> onFetched, Action<string> onFailed)
    {
        List<LeaderboardTypes.LeaderboardEntry> entries = Board(leaderboard);
        string userID = ghostFilter == LeaderboardTypes.GhostCarFilterType.OnlyMe ? USER_ID
            : ghostFilter == LeaderboardTypes.GhostCarFilterType.Global && entries.Count > 0 ? entries[0].platformUserID : null;
        byte[] replay;
        if (userID != null && replays.TryGetValue(leaderboard + "/" + userID, out replay))
            Later(() => onFetched(leaderboard, ghostFilter, replay));
        else
            Later(() => onFailed("No replay on " + leaderboard + " for " + ghostFilter));
    }

    private List<LeaderboardTypes.LeaderboardEntry> Board(Leaderboard leaderboard)
    {
        if (!boards.ContainsKey(leaderboard))
            boards[leaderboard] = new List<LeaderboardTypes.LeaderboardEntry>();
        return boards[leaderboard];
    }

    private void Later(Action answer)
    {
        StartCoroutine(AnswerNextFrame(answer));
    }

    private IEnumerator AnswerNextFrame(Action answer)
    {
        yield return null;
        answer();
    }
}
