using UnityEngine;

/// <summary>
/// The missions of world N: one of each kind that an object in the world completes, saved under
/// "WORLD_N_DRIFT" and so on, with the completed count under "WORLD_N_COMPLETED_MISSIONS".
/// </summary>
public class NumberedWorldMissionManager : WorldMissionManager
{
    public NumberedWorldMissionManager(int worldNumber)
    {
        CURRENT_WORLD_CONSTANT = worldNumber;
        TOTAL_NUMBER_OF_MISSIONS = 4;

        GameObject countDisplay = GameObject.Find("World" + worldNumber + "MissionCount");
        if (countDisplay != null)
        {
            missionDisplayText = countDisplay.GetComponent<TextMesh>();
        }
        worldUnlockingAnimation = Object.FindObjectOfType<WorldUnlockingAnimation>();

        LoadMissions();
        completedMissions = SaveGame.GetInt(Key("COMPLETED_MISSIONS"), 0);
        if (missionDisplayText != null)
        {
            missionDisplayText.text = string.Empty + (TOTAL_NUMBER_OF_MISSIONS - completedMissions);
            CheckAllMissionsComplete();
        }
    }

    private string Key(string name)
    {
        return "WORLD_" + CURRENT_WORLD_CONSTANT + "_" + name;
    }

    private int Saved(string name)
    {
        return SaveGame.GetInt(Key(name), 0);
    }

    /// <summary>
    /// Opens the next world: its flag is saved and its gate plays the opening animation.
    /// </summary>
    public override void UnlockWorldObstacle()
    {
        int nextWorld = CURRENT_WORLD_CONSTANT + 1;
        SaveGame.SetInt("WORLD_" + nextWorld + "_IS_UNLOCKED", 1);
        foreach (WorldUnlocker unlocker in Object.FindObjectsOfType<WorldUnlocker>())
        {
            if (unlocker.WORLD_STRING == "World" + nextWorld)
            {
                unlocker.PlayAnimation();
            }
        }
    }

    public override void LoadDriftMissions()
    {
        driftMissionList.Add(new DriftMission(Key("DRIFT"), Saved("DRIFT")));
    }

    /// <summary>
    /// No object in a world completes a spin mission, so a world holds none and
    /// TOTAL_NUMBER_OF_MISSIONS counts the other four.
    /// </summary>
    public override void LoadSpinMissions()
    {
    }

    public override void LoadDonutMissions()
    {
        donutMissionList.Add(new DonutMission(Key("DONUT"), Saved("DONUT")));
    }

    public override void LoadJumpMissions()
    {
        jumpMissionList.Add(new JumpMission(Key("JUMP"), Saved("JUMP")));
    }

    public override void LoadSwagMissions()
    {
        swagMissionList.Add(new SwagMission(Key("SWAG"), Saved("SWAG"), Key("SWAG_PROGRESS"), Saved("SWAG_PROGRESS")));
    }

    public override void SaveCompletedMissions()
    {
        SaveGame.SetInt(Key("COMPLETED_MISSIONS"), completedMissions);
    }
}
