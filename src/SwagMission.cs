/*
 * Mission with a second save key and a progress counter, stepped toward GOAL (5 by default) by
 * IncrementProgress; WorldMissionManager saves both keys.
 */
using System;
using Rewired;
using UnityEngine;

public class SwagMission : Mission
{

	public String playerPrefsKey_Progress;
	public int playerPrefsValue_Progress;

	public int GOAL = 5;


	public SwagMission(String playerPrefsKey, int playerPrefsValue, String playerPrefsKey_Progress, int playerPrefsValue_Progress)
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
			Debug.Log("Warning: already reached the goal # of swag");
			return true;
		}
		// From 0, four calls reach 4, and the fifth returns false with the count still at 4, which
		// tells WorldMissionManager to unlock the mission.
		if (playerPrefsValue_Progress == GOAL - 1)
		{
			Debug.Log("Log: goal reached");
			return false;
		}
		playerPrefsValue_Progress++;
		Debug.Log("Log: swag increment successful. Count: " + playerPrefsValue_Progress + "/" + GOAL);
		return true;
	}
}
