/*
 * Logs each message and shows it on the last-awakened display's Text for four real-time seconds,
 * unaffected by time scale, then blanks it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's message text, where system messages show for a few seconds.
/// </summary>
public class GameMessageDisplay : MonoBehaviour
{
    private const float SHOW_TIME = 4.0f;

    private static GameMessageDisplay current;

    void Awake()
    {
        current = this;
    }

    public static void AddMessage(string message)
    {
        Debug.Log("Message: " + message);
        if (current)
        {
            // Stopping the running Show first gives a newer message its full four seconds, so an
            // older timer cannot blank it early.
            current.StopAllCoroutines();
            current.StartCoroutine(current.Show(message));
        }
    }

    private IEnumerator Show(string message)
    {
        Text text = GetComponent<Text>();
        text.text = message;
        yield return new WaitForSecondsRealtime(SHOW_TIME);
        text.text = string.Empty;
    }
}
