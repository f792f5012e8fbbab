/*
 * Supplies world 6's unlock key and name, then runs the base check.
 */
using UnityEngine;

public class World_6_Unlocker : WorldUnlocker
{
	public override void Start()
	{
		UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_6_IS_UNLOCKED;
		WORLD_STRING = "World6";

		base.Start();
	}
}
