using System;
using Rewired;
using UnityEngine;

/// <summary>
/// Mission kind that only passes its save key and value to Mission.
/// </summary>
public class SpinMission : Mission
{
	public SpinMission(String playerPrefsKey, int playerPrefsValue)
		: base(playerPrefsKey, playerPrefsValue)
	{

	}
}
