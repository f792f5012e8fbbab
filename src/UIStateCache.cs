/*
 * Static fields hold the menu position and the return-after-replay flags for the whole run,
 * separate from any scene or instance.
 */
using UnityEngine;

public class UIStateCache : MonoBehaviour
{
    public static int EventScreenModeIndex;
    public static int EventScreenEventIndex;
    public static bool EventScreenInLeaderboards;
    public static bool ReturnToMainMenuLeaderboardsAfterReplay;
    public static bool ReturnToPregameLeaderboardsAfterReplay;
    public static bool SpawnInMainMenuEventList;

    /// <summary>
    /// Clears every field except SpawnInMainMenuEventList, which keeps its value.
    /// </summary>
    public static void Reset()
    {
        EventScreenModeIndex = 0;
        EventScreenEventIndex = 0;
        EventScreenInLeaderboards = false;
        ReturnToMainMenuLeaderboardsAfterReplay = false;
        ReturnToPregameLeaderboardsAfterReplay = false;
    }
}
