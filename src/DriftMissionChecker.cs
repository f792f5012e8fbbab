/*
 * Unlocks a drift mission when the car enters the trigger while sliding sideways fast enough. The
 * speed check runs once per entry, not while the car stays in the zone. It also runs only while
 * the mission is still locked. On success a sound plays, the mission manager for the configured
 * world records the unlock, and the text fades out.
 */
using UnityEngine;

public class DriftMissionChecker : MissionChecker
{
    public override void OnTriggerEnter(Collider other)
    {
        // The unlock state is checked first, so re-entering after success does nothing. The car's
        // wall collider is excluded, as in the other mission checkers.
        if (isThisMissionUnlocked() == false && other.CompareTag("Car") && (other.name != "ColliderWall"))
        {
            Vector3 localV = WorldManager.playerManager.PlayerObject.transform.InverseTransformDirection(
            WorldManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity);

            // Only the sideways part of the car-local velocity counts. 9 sideways passes, while 20
            // forward with 2 sideways fails.
            float vx = Mathf.Abs(localV.x);
            if (vx > 8.0f)
            {
                Debug.Log("mission completed : " + MISSION_CONSTANT);
                UnlockingAction();
                StartCoroutine(FadeOutText());
            }
        }
    }
    public override void UnlockingAction()
    {
        // Sound effect 10 is the one all three mission checkers play on unlock.
        AudioSingleton.instance.PlaySoundEffect(10);
        // Routes the unlock to the world selected by WORLD_CONSTANT, 1 to 5. Any other value only
        // logs.
        switch (WORLD_CONSTANT)
        {
            case 1:
                WorldManager.missionManager.world_1_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
                break;
            case 2:
                WorldManager.missionManager.world_2_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
                break;
            case 3:
                WorldManager.missionManager.world_3_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
                break;
            case 4:
                WorldManager.missionManager.world_4_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
                break;
            case 5:
                WorldManager.missionManager.world_5_MissionManager.UnlockDriftMission(MISSION_CONSTANT);
                break;
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                break;
        }
    }

    public override bool isThisMissionUnlocked()
    {
        // Unknown worlds return false, which OnTriggerEnter treats as still locked.
        switch (WORLD_CONSTANT)
        {
            case 1:
                return WorldManager.missionManager.world_1_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
            case 2:
                return WorldManager.missionManager.world_2_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
            case 3:
                return WorldManager.missionManager.world_3_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
            case 4:
                return WorldManager.missionManager.world_4_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
            case 5:
                return WorldManager.missionManager.world_5_MissionManager.isDriftMissionUnlocked(MISSION_CONSTANT);
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                return false;
        }
    }
}
