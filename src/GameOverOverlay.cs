using System.Collections;
using UnityEngine;

/// <summary>
/// On "GameOverOverlay/Canvas": the game over banner, shown for a second of real time.
/// </summary>
public class GameOverOverlay : MonoBehaviour
{
    public IEnumerator Show()
    {
        GetComponent<Canvas>().enabled = true;
        yield return new WaitForSecondsRealtime(1.0f);
    }

    public void DisableOverlay()
    {
        GetComponent<Canvas>().enabled = false;
    }
}
