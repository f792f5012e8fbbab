using System;
using Rewired;
using UnityEngine;

/// <summary>
/// Mission kind that only passes its save key and value to Mission.
/// </summary>
public class StandardMission : Mission
{
	public StandardMission(String playerPrefsKey, int playerPrefsValue)
		: base(playerPrefsKey, playerPrefsValue)
	{

	}
}
