/*
 * Base for every mission kind: a save key and the int value stored under it.
 */
using System;
using Rewired;
using UnityEngine;

public abstract class Mission
{
	public string playerPrefsKey;
	public int playerPrefsValue;

	public Mission(String playerPrefsKey, int playerPrefsValue)
	{
		this.playerPrefsKey = playerPrefsKey;
		this.playerPrefsValue = playerPrefsValue;
	}
}
