using System.Collections;
using UnityEngine;

/// <summary>
/// Base for a mission trigger in free roam. WORLD_CONSTANT is the world, 1 to 5, and
/// MISSION_CONSTANT the mission's save key.
/// </summary>
public abstract class MissionChecker : MonoBehaviour
{
    public int WORLD_CONSTANT;
    public string MISSION_CONSTANT;

    private const float FADE_TIME = 1.0f;

    /// <summary>
    /// A mission that is already done shows no text.
    /// </summary>
    public virtual void Start()
    {
        TextMesh text = GetComponentInChildren<TextMesh>();
        if (text != null && isThisMissionUnlocked())
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, 0.0f);
        }
    }

    public abstract void OnTriggerEnter(Collider other);

    public abstract void UnlockingAction();

    public abstract bool isThisMissionUnlocked();

    public IEnumerator FadeOutText()
    {
        TextMesh text = GetComponentInChildren<TextMesh>();
        float t = 0.0f;
        while (t < FADE_TIME)
        {
            t += Time.deltaTime;
            text.color = new Color(text.color.r, text.color.g, text.color.b, 1.0f - t / FADE_TIME);
            yield return null;
        }
    }
}
