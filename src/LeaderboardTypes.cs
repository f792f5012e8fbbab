/*
 * Defines the leaderboard filters, the ghost-car filter choices and the record for one leaderboard
 * entry. It also holds two parallel arrays: leaderboard identifiers and the display keys that
 * belong to them.
 */
using UnityEngine;

public class LeaderboardTypes
{
    /// <summary>
    /// Members carry explicit numbers 0 to 3, so a value cast to or from int keeps its meaning even
    /// if the members are reordered.
    /// </summary>
    public enum LeaderboardFilter : int
    {
        Global = 0,
        AroundUser = 1,
        Friends = 2,
        OnlyMe = 3,
    }

    public enum GhostCarFilterType : int
    {
        None,
        OnlyMe,
        Global,
    }

    /// <summary>
    /// As a struct, an entry is copied on assignment, so changing rank or score on a copy leaves
    /// the original unchanged.
    /// </summary>
    public struct LeaderboardEntry
    {
        public string platformUserID;
        public string platformUserName;
        public int rank;
        public int score;
        public int scoreDetails;
        public string replayInfo;
    }

    /// <summary>
    /// Both arrays hold 33 entries and pair by index. For example, index 0 "Drifting_ZE" goes with
    /// "txt_Drifting", and index 5 "Nagano_ZE" goes with "txt_Nagano". Inserting or removing an
    /// entry in one array without the other shifts every later pairing.
    /// </summary>
    public static string[] k_LeaderboardNames = {
        "Drifting_ZE",
        "Bonus Blocks_ZE",
        "Clipping Points_ZE",
        "Donuts_ZE",
        "Spin-Zones_ZE",
        "Nagano_ZE",
        "Sendai_ZE",
        "Sapporo_ZE",
        "Chiba_ZE",
        "Fukuoka_ZE" ,
        "Saitama_ZE",
        "Hiroshima_ZE",
        "Sakai_ZE",
        "Okayama_ZE",
        "Hamamatsu_ZE" ,
        "Osaka_ZE",
        "Nagoya_ZE",
        "Yokohama_ZE",
        "Kobe_ZE",
        "Kyoto_ZE",
        "Tokyo_ZE",
        "Yamaguchi_ZE",
        "Kochi_ZE",
        "Suzuka_ZE",
        "Mount Hotaka_ZE",
        "Mount Haruna_ZE",
        "Mount Kasa_ZE",
        "Mount Nikko_ZE",
        "Mount Kzumo_ZE" ,
        "Mount Naeba_ZE",
        "Mount Aka_ZE",
        "Mount Hokuchin_ZE",
        "Mount Hotakadake_ZE",
    };

    /// <summary>
    /// The mountain keys do not follow their numeric suffixes in order, so they match their
    /// leaderboards only by position.
    /// </summary>
    public static string[] k_LeaderboardNamesForDisplay = {
        "txt_Drifting",
        "txt_bonus",
        "txt_clipping",
        "txt_Donuts",
        "txt_spin-zones",
        "txt_Nagano",
        "txt_Sendai",
        "txt_Sapporo",
        "txt_Chiba",
        "txt_Fukuoka" ,
        "txt_Saitama",
        "txt_Hiroshima",
        "txt_Sakai",
        "txt_Okayama",
        "txt_Hamamatsu" ,
        "txt_Osaka",
        "txt_Nagoya",
        "txt_Yokohama",
        "txt_Kobe",
        "txt_Kyoto",
        "txt_Tokyo",
        "txt_Yamaguchi",
        "txt_Kochi",
        "txt_Suzuka1",
        "txt_Mount2",
        "txt_Mount1",
        "txt_Mount6",
        "txt_Mount" ,
        "txt_Mount8",
        "txt_Mount9",
        "txt_Mount10",
        "txt_Mount11",
        "txt_Mount12",
    };

}
