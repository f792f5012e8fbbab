using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On "LeaderboardManager": the player's rank and the entry counts known from the store, and the
/// leaderboard text.
/// </summary>
public class LeaderboardScreenUpdater : MonoBehaviour
{
    private static LeaderboardScreenUpdater instance;

    // Kept across scene loads: the pre-game screen asks again only on a fresh visit.
    private static Dictionary<Leaderboard, int> ranks = new Dictionary<Leaderboard, int>();
    private static Dictionary<Leaderboard, int> entryCounts = new Dictionary<Leaderboard, int>();

    void Awake()
    {
        instance = this;
    }

    public static LeaderboardScreenUpdater Instance()
    {
        return instance;
    }

    /// <summary>
    /// Asks the store for the player's entry and the entry count, unless they are known and not
    /// forced.
    /// </summary>
    public void UpdateRankAndLeaderboardCountInfo(Leaderboard leaderboard, bool force)
    {
        if (!force && entryCounts.ContainsKey(leaderboard))
        {
            return;
        }
        Platform.Get().DownloadLeaderboard(leaderboard, LeaderboardTypes.LeaderboardFilter.OnlyMe, (entries, count) =>
        {
            ranks[leaderboard] = entries.Length > 0 ? entries[0].rank : 0;
            entryCounts[leaderboard] = count;
        });
    }

    public int GetRank(Leaderboard leaderboard)
    {
        int rank;
        return ranks.TryGetValue(leaderboard, out rank) ? rank : 0;
    }

    public int GetKnownLeaderboardNumEntries(Leaderboard leaderboard)
    {
        int count;
        return entryCounts.TryGetValue(leaderboard, out count) ? count : 0;
    }

    public void StateChanged()
    {
        UpdateRankAndLeaderboardCountInfo(LevelData.GetCurrentLeaderboard(), true);
    }

    /// <summary>
    /// Writes the global entries of the current board, one line each.
    /// </summary>
    public void OnEnterScreen()
    {
        Text text = GetComponent<Text>();
        Platform.Get().DownloadLeaderboard(LevelData.GetCurrentLeaderboard(), LeaderboardTypes.LeaderboardFilter.Global, (entries, count) =>
        {
            string lines = string.Empty;
            foreach (LeaderboardTypes.LeaderboardEntry entry in entries)
            {
                lines += entry.rank + ". " + entry.platformUserName + " " + entry.score + "\n";
            }
            text.text = lines;
        });
    }
}
