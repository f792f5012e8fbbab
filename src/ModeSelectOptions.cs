/*
 * Builds the list of game modes that save flags unlock, keeping label keys and mode ids in
 * parallel lists. It restores the last position from UIStateCache. Each step updates selectedMode,
 * notifies the linked leaderboard selector and caches the index. Save does nothing, so the
 * position lives only in UIStateCache.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ModeSelectOptions : Option {
	
	public int selectedMode = 0;
	/// <summary>
	/// Parallel to stringList, mapping each position to a mode constant; with world 4 unlocked but
	/// not world 2, position 2 holds Mtn_Drift (3).
	/// </summary>
	private List<int> unlockedModes;
	public LeaderboardSelectOptions levelSelectOption;

	public const int Tutorial = 0;
	public const int Drift_Track = 1;
	public const int Driftkhana = 2;
	public const int Mtn_Drift = 3;
    public const int Night_Drift = 4;

    /// <summary>
    /// Static, so the night unlock check runs once per session across scene loads.
    /// </summary>
    private static bool checkedNightEventUnlock;

	public override void Start ()
	{
		stringList = new List<string>();
		unlockedModes = new List<int>();
		// A cached value of 0 leaves index at whatever it already holds.
		if (UIStateCache.EventScreenModeIndex != 0)
			index = UIStateCache.EventScreenModeIndex;

        // Ensures night events are unlocked even if the user has not visited an event screen.
        if (!checkedNightEventUnlock)
        {
            // This must run before InitModes, which reads the night unlock flags it may set.
            EventChallengeProgress.CheckAllNightEventUnlocks();
            checkedNightEventUnlock = true;
        }
		
		InitModes();
		selectedMode = unlockedModes[index];
		// This is the highest valid index; Tutorial and Drift are always present, so it is at
		// least 1.
		optionListLength = stringList.Count-1;
		
		base.Start ();
	}
	
	private void InitModes()
	{
		stringList.Add("txt_Tutorial");
		unlockedModes.Add(Tutorial);
		
		stringList.Add("txt_Drift");
		unlockedModes.Add (Drift_Track);

		if(SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
		{
			stringList.Add("txt_Driftkhana");
			unlockedModes.Add (Driftkhana);
		}
		
		if(SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_IS_UNLOCKED, 0) == 1 || SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0) == 1)
		{
			stringList.Add ("txt_mtn");
			unlockedModes.Add (Mtn_Drift);
		}

		// Any one world's night flag adds the single Midnight Drift mode.
		if(SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, 0) == 1 ||
		   SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED, 0) == 1 ||
		   SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED, 0) == 1 ||
		   SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED, 0) == 1 ||
		   SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED, 0) == 1)
		{
			stringList.Add ("Midnight Drift");
			unlockedModes.Add (Night_Drift);
		}
	}
	
	public override void Previous()
	{
		if(stringList.Count > 1)
		{
			if(index > 0)
			{
				index--;
				
				selectedMode = unlockedModes[index];
				
				UpdateOptionTextAndArrows();

				levelSelectOption.ModeChanged();
			}
		}

		// The index is cached even when the step did not move it.
		UIStateCache.EventScreenModeIndex = index;

		StartCoroutine(WaitToSetSelectedGameObject() );
	}
	
	public override void Next()
	{
		if(stringList.Count > 1)
		{
			if(index < optionListLength)
			{
				index++;
				
				selectedMode = unlockedModes[index];
				UpdateOptionTextAndArrows();

				levelSelectOption.ModeChanged();
			}
		}

		UIStateCache.EventScreenModeIndex = index;

		StartCoroutine(WaitToSetSelectedGameObject() );
	}
	
	public override void Save()
	{
		
	}
}
