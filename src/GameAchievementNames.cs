/// <summary>
/// Holds the string identifiers used to unlock achievements, one static field per achievement.
/// Callers read a field and pass it to the platform's achievement unlock, as the version check does
/// with MasterDrifer. The fields are static but not readonly, so any code can reassign an
/// identifier at run time, and every later unlock that reads that field would then send the new
/// value.
/// </summary>
public class GameAchievementNames
{
    public static string BuzzControlTower = "ACH_BUZZ_CONTROL_TOWER";
    public static string GoodSkills = "ACH_GOOD_SKILLS";
    public static string MadSkills = "ACH_MAD_SKILLS";
    public static string InsaneSkills = "ACH_INSANE_SKILLS";
    public static string MasterDrifer = "ACH_MASTER_DRIFTER";
    public static string SakeBombs = "ACH_SAKE_BOMBS";
    public static string HoonAirlines = "ACH_HOON_AIRLINES";
    public static string DoubleRainbow = "ACH_DOUBLE_RAINBOW";
    public static string CubicRuckus = "ACH_CUBIC_RUCKUS";
    public static string SpinDoctor = "ACH_SPIN_DOCTOR";
    public static string WashingMachine = "ACH_WASHING_MACHINE";
    public static string JellyFilledDonuts = "ACH_JELLY_FILLED_DONUTS";
    public static string BaconDonuts = "ACH_BACON_DONUTS";
    public static string TheLongDrift = "ACH_THE_LONG_DRIFT";
    public static string DriftLineApprentice = "ACH_DRIFT_LINE_APPRENTICE";
    public static string DriftLineMaster = "ACH_DRIFT_LINE_MASTER";
    public static string MultiplierMaster = "ACH_MULTIPLIER_MASTER";
    public static string MidnightDrifter = "ACH_MIDNIGHT_DRIFTER";
    public static string MidnightMaster = "ACH_MIDNIGHT_MASTER";
    public static string TheCompletionist = "ACH_THE_COMPLETIONIST";
}
