using UnityEngine;

/// <summary>
/// The banner shown when a world's missions are all done.
/// </summary>
public class WorldUnlockingAnimation : MonoBehaviour
{
    public void Begin()
    {
        GetComponent<Animator>().SetTrigger("Begin");
    }
}
