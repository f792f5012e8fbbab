/// <summary>
/// The mission trackers of the five worlds, each loaded from the save when made.
/// </summary>
public class MissionManager
{
    public WorldMissionManager world_1_MissionManager;
    public WorldMissionManager world_2_MissionManager;
    public WorldMissionManager world_3_MissionManager;
    public WorldMissionManager world_4_MissionManager;
    public WorldMissionManager world_5_MissionManager;

    public MissionManager()
    {
        world_1_MissionManager = new NumberedWorldMissionManager(1);
        world_2_MissionManager = new NumberedWorldMissionManager(2);
        world_3_MissionManager = new NumberedWorldMissionManager(3);
        world_4_MissionManager = new NumberedWorldMissionManager(4);
        world_5_MissionManager = new NumberedWorldMissionManager(5);
    }
}
