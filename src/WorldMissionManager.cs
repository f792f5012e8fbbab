/*
 * Tracks one world's missions and its completion. Missions sit in five typed lists and are found
 * by save key, each holding 0 for locked or 1 for unlocked. The unlock methods set a matching
 * mission to 1 and call incrementMissionsComplete. That method updates the remaining-count text
 * and posts a BonusDisplay message. Once the count reaches TOTAL_NUMBER_OF_MISSIONS, it also
 * starts vibration, the world unlocking animation and UnlockWorldObstacle, then saves everything.
 * Subclasses fill the lists through the Load methods and save the completed count. Swag missions
 * count progress through IncrementSwagMission before they unlock.
 */
using System.Xml.Serialization;
using Rewired;
using System.Collections.Generic;
using UnityEngine;

public abstract class WorldMissionManager
{
	//can be calculated by +=1 for every completed mission. Saved in playerPrefs. Value loaded on start
	public int completedMissions;

	//how many missions need to be completed to complete this world
	public int TOTAL_NUMBER_OF_MISSIONS;


	//WORLD NUMBER('WORLD_1_IS_UNLOCKED')
	public int CURRENT_WORLD_CONSTANT;

	/// <summary>
	/// Values kept in each mission's playerPrefsValue and written under its key.
	/// </summary>
	private const int UNLOCKED = 1;
	private const int LOCKED = 0;

	/// <summary>
	/// Empty until a subclass loader fills them; every lookup scans a list in order, matching on
	/// playerPrefsKey.
	/// </summary>
	public List<DriftMission> driftMissionList;
	public List<SpinMission> spinMissionList;
	public List<DonutMission> donutMissionList;
	public List<SwagMission> swagMissionList;
	public List<JumpMission> jumpMissionList;

	//Mission Text Displays
	public TextMesh missionDisplayText;
	public TextMesh missionDescriptionText;

	//World Unlocked Animation - A reference to the world unlocked animation UI.
	public WorldUnlockingAnimation worldUnlockingAnimation;


	//BASE CLASS METHODS

	public WorldMissionManager()
	{
		// The lists start empty, so lookups, counts and saves work before any loading; an unknown
		// key simply finds no match.
		driftMissionList = new List<DriftMission>();
		spinMissionList = new List<SpinMission>();
		donutMissionList = new List<DonutMission>();
		swagMissionList = new List<SwagMission>();
		jumpMissionList = new List<JumpMission>();
	}

	//Public Methods
	//Updates the mission display once all missions are complete.
	public void CheckAllMissionsComplete()
	{
		// Acts only once the world is complete. The difference is then 0 or below, and the text
		// always ends as 0: a total of 10 with 12 completed first gives -2, then 0. Below the
		// total, nothing changes.
		if (completedMissions >= TOTAL_NUMBER_OF_MISSIONS)
		{
			missionDisplayText.text = string.Empty + (TOTAL_NUMBER_OF_MISSIONS - completedMissions);
			if (TOTAL_NUMBER_OF_MISSIONS - completedMissions <= 0)
			{
				missionDisplayText.text = "0";
			}
		}
	}
    public int getNumMissions()
    {
        // Counts the missions loaded into the lists, which need not equal
        // TOTAL_NUMBER_OF_MISSIONS.
        return driftMissionList.Count + spinMissionList.Count + donutMissionList.Count + swagMissionList.Count + jumpMissionList.Count;
    }
	//Called by the Missions when they are completed
	public void incrementMissionsComplete()
	{
		// The Unlock methods call this only after finding their mission locked, which keeps one
		// mission from being counted twice.
		completedMissions++;

		// With a total of 5, the fifth completion enters this branch, and so would any later call
		// past the total.
		if (completedMissions >= TOTAL_NUMBER_OF_MISSIONS)
		{
			//print a message if the world has been completed
			Debug.Log("ALL MISSIONS FOR WORLD " + CURRENT_WORLD_CONSTANT + " COMPLETE: " + completedMissions);
			if (TOTAL_NUMBER_OF_MISSIONS - completedMissions <= 0)
			{
				missionDisplayText.text = "0";
			}

			// The message is two localized strings around the world number.
			BonusDisplay.MissionComplete(Localization.getString("txt_World") + " " + CURRENT_WORLD_CONSTANT + Localization.getString("txt_missions1"));

			//start vibration
			VibrationSingleton.instance.VibrateLeftMotor(2.0f, 0.5f);
			//UI
			worldUnlockingAnimation.Begin();

			//unlocks the next chunk
			UnlockWorldObstacle();
		}
		else //missions are not complete
		{
			// Example: a total of 10 with 3 completed shows 7 remaining and posts 3|10.
			missionDisplayText.text = string.Empty + (TOTAL_NUMBER_OF_MISSIONS - completedMissions);
			BonusDisplay.MissionComplete(Localization.getString("txt_missions2") + " " + completedMissions + "|" + TOTAL_NUMBER_OF_MISSIONS);
		}

		Debug.Log("COMPLETED MISSIONS: " + completedMissions);
		// Saves after every completion, so the new count and mission values persist at once.
		Save();
	}


	//Unlocked Methods

	public virtual bool isDriftMissionUnlocked(string missionConstant)
	{
		// The first mission with a matching key decides. An unknown key logs an error and returns
		// false, the same answer as for a locked mission.
		foreach (DriftMission d in driftMissionList)
		{
			if (missionConstant == d.playerPrefsKey)
			{
				if (d.playerPrefsValue == UNLOCKED)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		Debug.Log("Error: Mission not found: " + missionConstant);
		return false;
	}

	/// <summary>
	/// Same lookup as isDriftMissionUnlocked, over the spin list.
	/// </summary>
	public virtual bool isSpinMissionUnlocked(string missionConstant)
	{
		foreach (SpinMission s in spinMissionList)
		{
			if (missionConstant == s.playerPrefsKey)
			{
				if (s.playerPrefsValue == UNLOCKED)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		Debug.Log("Error: Mission not found: " + missionConstant);
		return false;
	}

	public virtual bool isDonutMissionUnlocked(string missionConstant)
	{
		foreach (DonutMission d in donutMissionList)
		{
			if (missionConstant == d.playerPrefsKey)
			{
				if (d.playerPrefsValue == UNLOCKED)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		Debug.Log("Error: Mission not found: " + missionConstant);
		return false;
	}

	public virtual bool isSwagMissionUnlocked(string missionConstant)
	{
		foreach (SwagMission s in swagMissionList)
		{
			if (missionConstant == s.playerPrefsKey)
			{
				if (s.playerPrefsValue == UNLOCKED)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		Debug.Log("Error: Mission not found: " + missionConstant);
		return false;
	}

	public virtual bool isJumpMissionUnlocked(string missionConstant)
	{
		foreach (JumpMission j in jumpMissionList)
		{
			if (missionConstant == j.playerPrefsKey)
			{
				if (j.playerPrefsValue == UNLOCKED)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		Debug.Log("Error: Mission not found: " + missionConstant);
		return false;
	}

	//Call to complete a mission
	public virtual void UnlockDriftMission(string missionConstant)
	{
		// Scans the whole list without stopping, so every mission with this key is handled. The
		// value is set to UNLOCKED before incrementMissionsComplete, so the Save that method runs
		// already writes 1 for this key. An unknown key does nothing.
		foreach (DriftMission d in driftMissionList)
		{
			if (missionConstant == d.playerPrefsKey)
			{
				if (d.playerPrefsValue == LOCKED)
				{
					d.playerPrefsValue = UNLOCKED;
					incrementMissionsComplete();
					// Posts the progress text again, after the message incrementMissionsComplete
					// has posted.
					BonusDisplay.MissionComplete(Localization.getString("txt_missions2") + " " + completedMissions + "|" + TOTAL_NUMBER_OF_MISSIONS);
				}
				else
				{
					Debug.Log("Warning: Attempted to Unlock an already Unlocked mission.");
				}
			}
		}
	}

	/// <summary>
	/// Same steps as UnlockDriftMission, on the spin list.
	/// </summary>
	public virtual void UnlockSpinMission(string missionConstant)
	{
		foreach (SpinMission s in spinMissionList)
		{
			if (missionConstant == s.playerPrefsKey)
			{
				if (s.playerPrefsValue == LOCKED)
				{
					s.playerPrefsValue = UNLOCKED;
					incrementMissionsComplete();
					BonusDisplay.MissionComplete(Localization.getString("txt_missions2") + " " + completedMissions + "|" + TOTAL_NUMBER_OF_MISSIONS);
				}
				else
				{
					Debug.Log("Warning: Attempted to Unlock an already Unlocked mission.");
				}
			}
		}
	}

	/// <summary>
	/// Same steps as UnlockDriftMission, on the donut list.
	/// </summary>
	public virtual void UnlockDonutMission(string missionConstant)
	{
		foreach (DonutMission d in donutMissionList)
		{
			if (missionConstant == d.playerPrefsKey)
			{
				if (d.playerPrefsValue == LOCKED)
				{
					d.playerPrefsValue = UNLOCKED;
					incrementMissionsComplete();
					BonusDisplay.MissionComplete(Localization.getString("txt_missions2") + " " + completedMissions + "|" + TOTAL_NUMBER_OF_MISSIONS);
				}
				else
				{
					Debug.Log("Warning: Attempted to Unlock an already Unlocked mission.");
				}
			}
		}
	}

	/// <summary>
	/// Same steps as UnlockDriftMission, on the jump list.
	/// </summary>
	public virtual void UnlockJumpMission(string missionConstant)
	{
		foreach (JumpMission j in jumpMissionList)
		{
			if (missionConstant == j.playerPrefsKey)
			{
				if (j.playerPrefsValue == LOCKED)
				{
					j.playerPrefsValue = UNLOCKED;
					incrementMissionsComplete();
					BonusDisplay.MissionComplete(Localization.getString("txt_missions2") + " " + completedMissions + "|" + TOTAL_NUMBER_OF_MISSIONS);
				}
				else
				{
					Debug.Log("Warning: Attempted to Unlock an already Unlocked mission.");
				}
			}
		}
	}

	/// <summary>
	/// Same as the other unlocks but posts no extra progress message; IncrementSwagMission calls it
	/// when progress reaches the goal.
	/// </summary>
	public virtual void UnlockSwagMission(string missionConstant)
	{
		foreach (SwagMission s in swagMissionList)
		{
			if (missionConstant == s.playerPrefsKey)
			{
				if (s.playerPrefsValue == LOCKED)
				{
					s.playerPrefsValue = UNLOCKED;

					incrementMissionsComplete();
				}
				else
				{
					Debug.Log("Warning: Attempted to Unlock an already Unlocked mission.");
				}
			}
		}
	}

    /// <summary>
    /// Writes 0 under the key straight to SaveGame, bypassing the lists, and does not flush the
    /// save.
    /// </summary>
    public virtual void UnlockSwagIndexMission(string missionConstant)
    {
        //active but not started
        SaveGame.SetInt(missionConstant, 0);
        Debug.Log("swag index unlocked: " + missionConstant);
    }
	//Called by the objects in the world for each swag piece
	public virtual void IncrementSwagMission(string missionConstant)
	{
		// Only locked swag missions take progress. With GOAL 5 and progress 0, calls one to four
		// raise it to 4 and post found 1|5 to 4|5; the fifth returns false from IncrementProgress
		// and unlocks the mission. Progress from calls that do not unlock is written only by a
		// later Save.
		foreach (SwagMission s in swagMissionList)
		{
			if (missionConstant == s.playerPrefsKey)
			{
				if (s.playerPrefsValue == LOCKED)
				{
					if (!s.IncrementProgress())
					{
						//unlock the mission
						UnlockSwagMission(missionConstant);
					}
					else //this mission has been incremented but has not reached the goal yet
					{
						BonusDisplay.MissionComplete(Localization.getString("txt_found") + " " + s.playerPrefsValue_Progress + "|" + s.GOAL);
					}
				}
				else
				{
					Debug.Log("Warning: Attempted to modify an already Unlocked mission.");
				}
			}
		}
	}

	//Load/Save

	//Load all the mission states from the save game: each world implements the individual loaders
	public virtual void LoadMissions()
	{
		// Each world supplies the loaders; they run in this fixed order.
		LoadDriftMissions();
		LoadSpinMissions();
		LoadDonutMissions();
		LoadJumpMissions();
		LoadSwagMissions();
	}

    /*
     * SAVE
     */

	public virtual void Save()
	{
        // The subclass writes the completed count first, then each list writes its keys and
        // values, and SaveGame.Save flushes them together.
        SaveCompletedMissions();
        SaveDriftMissions();
        SaveSpinMissions();
        SaveDonutMissions();
        SaveJumpMissions();
        SaveSwagMissions();
		SaveGame.Save();
	}

	private void SaveDriftMissions()
	{
		foreach (DriftMission d in driftMissionList)
		{
			SaveGame.SetInt(d.playerPrefsKey, d.playerPrefsValue);
		}
	}

	private void SaveSpinMissions()
	{
		foreach (SpinMission s in spinMissionList)
		{
			SaveGame.SetInt(s.playerPrefsKey, s.playerPrefsValue);
		}
	}

	private void SaveDonutMissions()
	{
		foreach (DonutMission d in donutMissionList)
		{
			SaveGame.SetInt(d.playerPrefsKey, d.playerPrefsValue);
		}
	}
	private void SaveJumpMissions()
	{
		foreach (JumpMission j in jumpMissionList)
		{
			SaveGame.SetInt(j.playerPrefsKey, j.playerPrefsValue);
		}
	}
    public void SaveSwagMissions()
	{
		foreach (SwagMission s in swagMissionList)
		{
			SaveGame.SetInt(s.playerPrefsKey, s.playerPrefsValue);
			// Swag missions also store their progress under a second key.
			SaveGame.SetInt(s.playerPrefsKey_Progress, s.playerPrefsValue_Progress);
		}
	}
    
	//called once all missions of the world are complete
	public abstract void UnlockWorldObstacle();
    public abstract void LoadDriftMissions();
    public abstract void LoadSpinMissions();
    public abstract void LoadDonutMissions();
    public abstract void LoadJumpMissions();
    public abstract void LoadSwagMissions();

    /// <summary>
    /// Each world decides where its completed count is saved.
    /// </summary>
    public abstract void SaveCompletedMissions();
}
