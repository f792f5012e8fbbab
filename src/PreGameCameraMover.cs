/*
 * Eases this object to an anchor's position over half a second with SmoothStep. It uses unscaled
 * time, so the move runs even while game time is slowed. Each move stops the one already running
 * and starts from wherever the object is at that moment.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the pre-game camera between its pre-game and leaderboard anchors.
/// </summary>
public class PreGameCameraMover : MonoBehaviour
{
    private const float MOVE_TIME = 0.5f;

    public Transform preGameAnchor;
    public Transform leaderboardAnchor;

    public void MoveToLeaderboard()
    {
        StopAllCoroutines();
        StartCoroutine(MoveTo(leaderboardAnchor.position));
    }

    public void MoveToPreGame()
    {
        StopAllCoroutines();
        StartCoroutine(MoveTo(preGameAnchor.position));
    }

    private IEnumerator MoveTo(Vector3 target)
    {
        Vector3 start = transform.position;
        float t = 0.0f;
        while (t < 1.0f)
        {
            // After 0.5 s of real time t reaches 1; at 60 fps each frame adds about 0.033. The
            // last step can pass 1, but SmoothStep clamps it, so the object ends exactly on the
            // target. The target is captured at the start, so a moving anchor is not followed.
            t += Time.unscaledDeltaTime / MOVE_TIME;
            transform.position = Vector3.Lerp(start, target, Mathf.SmoothStep(0.0f, 1.0f, t));
            yield return null;
        }
    }
}
