/*
 * Mission kind that only passes its save key and value to Mission.
 */
using System;
using Rewired;
using UnityEngine;

public class DonutMission : Mission
{
	public DonutMission(String playerPrefsKey, int playerPrefsValue)
		: base(playerPrefsKey, playerPrefsValue)
	{

	}
}
