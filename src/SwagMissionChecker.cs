using UnityEngine;

/// <summary>
/// One swag piece of a world's swag mission. Each touch by the car counts one piece; the piece is
/// then hidden, and every piece of a finished mission is hidden from the start.
/// </summary>
public class SwagMissionChecker : MissionChecker
{
    public override void Start()
    {
        base.Start();
        if (isThisMissionUnlocked())
        {
            gameObject.SetActive(false);
        }
    }

    public override void OnTriggerEnter(Collider other)
    {
        // The same check as the other missions: the "ColliderWall" collider does not count.
        if (isThisMissionUnlocked() == false && other.CompareTag("Car") && (other.name != "ColliderWall"))
        {
            UnlockingAction();
            gameObject.SetActive(false);
        }
    }

    public override void UnlockingAction()
    {
        AudioSingleton.instance.PlaySoundEffect(10);
        WorldMissionManager world = WorldMissions();
        if (world != null)
        {
            world.IncrementSwagMission(MISSION_CONSTANT);
            // Saved at once, so the pieces found survive a reload before the goal is reached.
            world.Save();
        }
    }

    /// <summary>
    /// Areas other than 1 to 5 count as locked, so unknown areas keep running the trigger.
    /// </summary>
    public override bool isThisMissionUnlocked()
    {
        WorldMissionManager world = WorldMissions();
        return world != null && world.isSwagMissionUnlocked(MISSION_CONSTANT);
    }

    private WorldMissionManager WorldMissions()
    {
        switch (WORLD_CONSTANT)
        {
            case 1:
                return WorldManager.missionManager.world_1_MissionManager;
            case 2:
                return WorldManager.missionManager.world_2_MissionManager;
            case 3:
                return WorldManager.missionManager.world_3_MissionManager;
            case 4:
                return WorldManager.missionManager.world_4_MissionManager;
            case 5:
                return WorldManager.missionManager.world_5_MissionManager;
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                return null;
        }
    }
}
