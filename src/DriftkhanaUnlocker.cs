/*
 * Once the saved Driftkhana tutorial flag is anything but 0, Start fires the child Animator's "Go"
 * trigger and deactivates the child named Collider; while the flag is 0, nothing happens.
 */
using UnityEngine;

public class DriftkhanaUnlocker : MonoBehaviour
{
	const int LOCKED = 0;
	const int UNLOCKED = 1;

	private Animator animator;
	private GameObject Collider;

	void Start()
	{
		animator = transform.GetComponentInChildren<Animator>();

		if (SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_COMPLETED_DRIFTKHANA_TUTORIAL, LOCKED) == LOCKED)
		{
		}
		else
		{
		    PlayAnimation();    
		    //DISABLES THE COLLIDER, SKIPPING TO THE END OF THE ANIMATION
		    Collider = transform.Find("Collider").gameObject;
		    Collider.SetActive(false);
		}
	}

	public void PlayAnimation()
	{
		animator.SetTrigger("Go");
	}
}
