/*
 * Supplies world 5's unlock key and name, then runs the base check.
 */
using UnityEngine;

public class World_5_Unlocker : WorldUnlocker
{
	public override void Start()
	{
		UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_5_IS_UNLOCKED;
		WORLD_STRING = "World5";

		base.Start();
	}
}
