/*
 * Supplies world 3's unlock key and name, then runs the base check.
 */
using UnityEngine;

public class World_3_Unlocker : WorldUnlocker
{
	public override void Start()
	{
		UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_3_IS_UNLOCKED;
		WORLD_STRING = "World3";

		base.Start();
	}
}
