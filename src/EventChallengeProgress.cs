/// <summary>
/// The events of each world and how many of them are passed; world index 0 is world 1.
/// </summary>
public static class EventChallengeProgress
{
    /// <summary>
    /// Rows are worlds 1 to 5 in index order and hold 5, 5, 9, 5 and 4 events;
    /// CheckAllNightEventUnlocks walks every row.
    /// </summary>
    public static readonly Leaderboard[][] WorldEvents =
    {
        new[] { Leaderboard.Nagano, Leaderboard.Sendai, Leaderboard.Sapporo, Leaderboard.Chiba, Leaderboard.Fukuoka },
        new[] { Leaderboard.Saitama, Leaderboard.Hiroshima, Leaderboard.Sakai, Leaderboard.Okayama, Leaderboard.Hamamatsu },
        new[] { Leaderboard.Osaka, Leaderboard.Nagoya, Leaderboard.Yokohama, Leaderboard.Kobe, Leaderboard.Kyoto,
                Leaderboard.Tokyo, Leaderboard.Yamaguchi, Leaderboard.Kochi, Leaderboard.Suzuka },
        new[] { Leaderboard.MountHotaka, Leaderboard.MountHaruna, Leaderboard.MountKasa, Leaderboard.MountNikko, Leaderboard.MountKzumo },
        new[] { Leaderboard.MountNaeba, Leaderboard.MountAka, Leaderboard.MountHokuchin, Leaderboard.MountHotakadake },
    };

    /// <summary>
    /// Indexed like WorldEvents, one key per row: NightEventKeys[i] is read for row i, so both
    /// arrays must keep the same length and order.
    /// </summary>
    private static readonly string[] NightEventKeys =
    {
        PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED,
        PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED,
        PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED,
        PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED,
        PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED,
    };

    /// <summary>
    /// Taken from the row lengths when the class initializes, so they are 5, 5, 9, 5 and 4 and
    /// follow any change to WorldEvents.
    /// </summary>
    public static readonly int World_1_Num_Event_Challenges = WorldEvents[0].Length;
    public static readonly int World_2_Num_Event_Challenges = WorldEvents[1].Length;
    public static readonly int World_3_Num_Event_Challenges = WorldEvents[2].Length;
    public static readonly int World_4_Num_Event_Challenges = WorldEvents[3].Length;
    public static readonly int World_5_Num_Event_Challenges = WorldEvents[4].Length;

    /// <summary>
    /// Counts the world's events whose challenge flag in the save is exactly 1; a missing key reads
    /// as 0. An index outside 0 to 4 throws IndexOutOfRangeException.
    /// </summary>
    public static int GetNumberEventChallengesCompleteInCurrentWorld(int worldIndex)
    {
        int passed = 0;
        foreach (Leaderboard entry in WorldEvents[worldIndex])
        {
            if (SaveGame.GetInt(ChallengeManager.GetChallengeString(entry), 0) == 1)
            {
                passed++;
            }
        }
        return passed;
    }

    /// <summary>
    /// World index 2, for example, is complete only when all 9 of its events are passed.
    /// </summary>
    public static bool isAllEventChallengesComplete(int worldIndex)
    {
        return GetNumberEventChallengesCompleteInCurrentWorld(worldIndex) == WorldEvents[worldIndex].Length;
    }

    /// <summary>
    /// A world whose events are all passed gets its night event.
    /// </summary>
    public static void CheckAllNightEventUnlocks()
    {
        for (int i = 0; i < WorldEvents.Length; i++)
        {
            if (isAllEventChallengesComplete(i))
            {
                // Flags are only ever set here, never cleared, so a world unlocked earlier stays
                // unlocked and is written again on each call.
                SaveGame.SetInt(NightEventKeys[i], 1);
            }
        }
        // One save after the loop writes every flag set above, even when none changed.
        SaveGame.Save();
    }
}
