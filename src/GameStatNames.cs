/*
 * Names the game's tracked statistics as string fields and lists each one with its value type in
 * allStats. A caller can use the table to tell which stats hold integers and which hold floats.
 * The table's ids are the same strings as the named fields.
 */
using UnityEngine;

public class GameStatNames
{
    public static string TotalLevelsPlayed = "TotalLevelsPlayed";
    public static string DriftTracksPlayed = "DriftTracksPlayed";
    public static string DriftkhanasPlayed = "DriftkhanasPlayed";
    public static string MtnLevelsPlayed = "MtnLevelsPlayed";
    public static string FellIntoWaterCount = "FellIntoWaterCount";
    public static string TimeAirborneInFreeRoam = "TimeAirborneInFreeRoam";
    public static string PaintJobCount = "PaintJobCount";
    public static string BlocksSmashedCount = "BlocksSmashedCount";
    public static string SpinZoneCount = "SpinZoneCount";
    public static string DonutCount = "DonutCount";
    public static string PerfectDriftLineCount = "PerfectDriftLineCount";

    /// <summary>
    /// Tells whether a stat's value is handled as an int or a float.
    /// </summary>
    public enum StatType : int
    {
        Int,
        Float,
    }

    public class StatInstance
    {
        public string id;
        public StatType type;
    }
    /// <summary>
    /// Holds eleven entries, one per name field above and in the same order. Only
    /// TimeAirborneInFreeRoam is Float; every other stat is Int. Static initializers run in textual
    /// order, so this array must stay below the name fields, or its ids would be read while still
    /// null. A new stat field also needs an entry here to appear in the table.
    /// </summary>
    public static StatInstance[] allStats = {
        new StatInstance () { id = TotalLevelsPlayed, type = StatType.Int },
        new StatInstance () { id = DriftTracksPlayed, type = StatType.Int },
        new StatInstance () { id = DriftkhanasPlayed, type =  StatType.Int},
        new StatInstance () { id = MtnLevelsPlayed, type =  StatType.Int},
        new StatInstance () { id = FellIntoWaterCount, type =  StatType.Int},
        new StatInstance () { id = TimeAirborneInFreeRoam, type = StatType.Float},
        new StatInstance () { id = PaintJobCount, type =  StatType.Int},
        new StatInstance () { id = BlocksSmashedCount, type =  StatType.Int},
        new StatInstance () { id = SpinZoneCount, type =  StatType.Int},
        new StatInstance () { id = DonutCount, type =  StatType.Int},
        new StatInstance () { id = PerfectDriftLineCount, type =  StatType.Int},
    };
};
