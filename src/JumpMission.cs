/*
 * Mission kind that only passes its save key and value to Mission.
 */
using System;
using Rewired;
using UnityEngine;

public class JumpMission : Mission
{
	public JumpMission(String playerPrefsKey, int playerPrefsValue)
		: base(playerPrefsKey, playerPrefsValue)
	{

	}
}
