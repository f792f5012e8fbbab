/*
 * Drives a world's bridge-lowering animation from saved flags. Subclasses set the save keys in
 * Start and then call base.Start. base.Start skips to the end of the animation when the world is
 * unlocked or its animation has played. PlayAnimation fires the "Go" trigger instead. Both paths
 * deactivate the child named Collider.
 */
using UnityEngine;

public abstract class WorldUnlocker : MonoBehaviour
{
	public static int UNLOCKED = 1;
	public static int LOCKED = 0;
	public static int HAS_PLAYED = 1;
	public static int NOT_PLAYED = 0;

	[HideInInspector]
	public string UNLOCK_WORLD_CONSTANT;

	[HideInInspector]
	public string HAS_ANIMATION_PLAYED_CONSTANT;

	[HideInInspector]
	public string WORLD_STRING;

	private Animator animator;
	private GameObject Collider;

	public virtual void Start()
	{
		animator = transform.GetComponentInChildren<Animator>();

		// Only 0 for both flags keeps the world locked; a 1 in either one opens it.
		if (SaveGame.GetInt(UNLOCK_WORLD_CONSTANT, LOCKED) == LOCKED && SaveGame.GetInt(HAS_ANIMATION_PLAYED_CONSTANT, NOT_PLAYED) == NOT_PLAYED)
		{
			Debug.Log("world " + UNLOCK_WORLD_CONSTANT + " is LOCKED");
		}
		else
		{
			Debug.Log("world " + UNLOCK_WORLD_CONSTANT + " is UNLOCKED");
			SkipToEndOfAnimation();
		}
	}

	public void PlayAnimation()
	{
		animator.SetTrigger("Go");
		Collider = transform.Find("Collider").gameObject;
		Collider.SetActive(false);
	}

    //if the world has already been unlocked, just skip to the end of the bridge lowering animation
    private void SkipToEndOfAnimation()
    {
        int BridgeDown = Animator.StringToHash("BridgeDown");
        // Normalized time 1 on layer 0 jumps straight to the animation's last frame.
        animator.Play(BridgeDown,0,1);
        Collider = transform.Find("Collider").gameObject;
        Collider.SetActive(false);
    }
}
