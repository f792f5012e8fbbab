/*
 * Supplies world 1's unlock key and name, then runs the base check.
 */
using UnityEngine;

public class World_1_Unlocker : WorldUnlocker
{
	public override void Start()
	{
		UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_1_IS_UNLOCKED;
		WORLD_STRING = "World1";

		base.Start();
	}
}
