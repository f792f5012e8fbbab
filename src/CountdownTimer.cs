/*
 * Coroutine that shows 3, 2 and 1 on its child Text, clears it, then sets the round running and
 * starts the player's first-gear coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On "CountdownOverlay": counts 3, 2, 1 and starts the round.
/// </summary>
public class CountdownTimer : MonoBehaviour
{
    public IEnumerator Overview()
    {
        Text countdownText = GetComponentInChildren<Text>();
        for (int count = 3; count > 0; count--)
        {
            countdownText.text = string.Empty + count;
            // WaitForSeconds counts scaled time, so a zero time scale holds the count.
            yield return new WaitForSeconds(1.0f);
        }
        countdownText.text = string.Empty;

        GameStates.SetState(GameStates.CURRENT_STATE.RUNNING);
        StartCoroutine(GameEntryPoint.levelManager.playerManager.StartInFirstGearHack());
    }
}
