/*
 * Mission with a second save key and a progress counter that IncrementProgress steps toward GOAL,
 * which is 8 by default.
 */
using System;
using Rewired;
using UnityEngine;

public class SmashMission : Mission
{

	public String playerPrefsKey_Progress;
	public int playerPrefsValue_Progress;

	public int GOAL = 8;


	public SmashMission(String playerPrefsKey, int playerPrefsValue, String playerPrefsKey_Progress, int playerPrefsValue_Progress)
		: base(playerPrefsKey, playerPrefsValue)
	{
		this.playerPrefsKey_Progress = playerPrefsKey_Progress;
		this.playerPrefsValue_Progress = playerPrefsValue_Progress;
	}

	//returns false when this increment reaches the goal
	public bool IncrementProgress()
	{
		if (playerPrefsValue_Progress == GOAL)
		{
			Debug.Log("Warning: already reached the goal # of blocks");
			return true;
		}
		// One step short of the goal this returns false without incrementing: from 0, seven calls
		// reach 7, and the eighth returns false with the count still at 7.
		if (playerPrefsValue_Progress == GOAL - 1)
		{
			Debug.Log("Log: goal reached");
			return false;
		}
		playerPrefsValue_Progress++;
		Debug.Log("Log: block increment successful. Count: " + playerPrefsValue_Progress + "/" + GOAL);
		return true;
	}
}
