using System.Collections.Generic;

/// <summary>
/// The events of each mode, and the display key of the saved current event.
/// </summary>
public static class LevelData
{
    public static readonly List<Leaderboard> DriftTracks = new List<Leaderboard>()
    {
        Leaderboard.Nagano, Leaderboard.Sendai, Leaderboard.Sapporo, Leaderboard.Chiba, Leaderboard.Fukuoka,
        Leaderboard.Saitama, Leaderboard.Hiroshima, Leaderboard.Sakai, Leaderboard.Okayama, Leaderboard.Hamamatsu,
    };

    public static readonly List<Leaderboard> GymkhanaTracks = new List<Leaderboard>()
    {
        Leaderboard.Osaka, Leaderboard.Nagoya, Leaderboard.Yokohama, Leaderboard.Kobe, Leaderboard.Kyoto,
        Leaderboard.Tokyo, Leaderboard.Yamaguchi, Leaderboard.Kochi, Leaderboard.Suzuka,
    };

    public static readonly List<Leaderboard> MtnDriftTracks = new List<Leaderboard>()
    {
        Leaderboard.MountHotaka, Leaderboard.MountHaruna, Leaderboard.MountKasa, Leaderboard.MountNikko, Leaderboard.MountKzumo,
        Leaderboard.MountNaeba, Leaderboard.MountAka, Leaderboard.MountHokuchin, Leaderboard.MountHotakadake,
    };

    /// <summary>
    /// Midnight events are the drift tracks at night.
    /// </summary>
    public static readonly List<Leaderboard> NightDriftTracks = DriftTracks;

    /// <summary>
    /// The tutorial has one track and no leaderboard.
    /// </summary>
    public const string TUTORIAL_TRACK = "txt_Tutorial";

    /// <summary>
    /// The events of a ModeSelectOptions mode; the tutorial has none with a leaderboard.
    /// </summary>
    public static List<Leaderboard> GetEvents(int mode)
    {
        switch (mode)
        {
            case ModeSelectOptions.Drift_Track:
                return DriftTracks;
            case ModeSelectOptions.Driftkhana:
                return GymkhanaTracks;
            case ModeSelectOptions.Mtn_Drift:
                return MtnDriftTracks;
            case ModeSelectOptions.Night_Drift:
                return NightDriftTracks;
            default:
                return new List<Leaderboard>();
        }
    }

    public static string getDriftTrackString()
    {
        return GetCurrentLeaderboardString();
    }

    public static string getGymkhanaTrackString()
    {
        return GetCurrentLeaderboardString();
    }

    public static string getMtnDriftTrackString()
    {
        return GetCurrentLeaderboardString();
    }

    public static string getNightDriftString()
    {
        return GetCurrentLeaderboardString();
    }

    public static string getTutorialTrackString()
    {
        return TUTORIAL_TRACK;
    }

    /// <summary>
    /// The event chosen on the event screen.
    /// </summary>
    public static Leaderboard GetCurrentLeaderboard()
    {
        return (Leaderboard)SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM);
    }

    private static string GetCurrentLeaderboardString()
    {
        return LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)GetCurrentLeaderboard()];
    }
}
