/*
 * Unlocks a jump mission as soon as the car's collider enters the trigger, with no speed or angle
 * test, as long as the mission is still locked. The unlock plays a sound, is recorded by the
 * mission manager of the world given by WORLD_CONSTANT, and then the text fades.
 */
using UnityEngine;

public class JumpMissionChecker : MissionChecker
{
    public override void OnTriggerEnter(Collider other)
    {
        // Checking the unlock state first means re-entering after success does nothing. The wall
        // collider is excluded, as in the drift and donut checkers.
        if (isThisMissionUnlocked() == false && other.CompareTag("Car") && (other.name != "ColliderWall"))
        {
            UnlockingAction();
            StartCoroutine(FadeOutText());
        }
    }

    public override void UnlockingAction()
    {
        AudioSingleton.instance.PlaySoundEffect(10);
        // World numbers 1 to 5 map to the matching mission manager. Other values only log, and the
        // mission stays unrecorded.
        switch (WORLD_CONSTANT)
        {
            case 1:
                WorldManager.missionManager.world_1_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
                break;
            case 2:
                WorldManager.missionManager.world_2_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
                break;
            case 3:
                WorldManager.missionManager.world_3_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
                break;
            case 4:
                WorldManager.missionManager.world_4_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
                break;
            case 5:
                WorldManager.missionManager.world_5_MissionManager.UnlockJumpMission(MISSION_CONSTANT);
                break;
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                break;
        }
    }

    public override bool isThisMissionUnlocked()
    {
        // World numbers outside 1 to 5 log and return false.
        switch (WORLD_CONSTANT)
        {
            case 1:
                return WorldManager.missionManager.world_1_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
            case 2:
                return WorldManager.missionManager.world_2_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
            case 3:
                return WorldManager.missionManager.world_3_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
            case 4:
                return WorldManager.missionManager.world_4_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
            case 5:
                return WorldManager.missionManager.world_5_MissionManager.isJumpMissionUnlocked(MISSION_CONSTANT);
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                return false;
        }
    }
}
