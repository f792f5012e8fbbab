/*
 * Also sets the animation-played key, so either saved flag opens world 2's bridge.
 */
using UnityEngine;

public class World_2_Unlocker : WorldUnlocker
{
	public override void Start()
	{
		UNLOCK_WORLD_CONSTANT = PlayerPrefsConstants.WORLD_2_IS_UNLOCKED;
		HAS_ANIMATION_PLAYED_CONSTANT = PlayerPrefsConstants.WORLD_2_HAS_UNLOCKED_ANIMATION_PLAYED;
		WORLD_STRING = "World2";

		base.Start();
	}
}
