/*
 * Collects the letters A to Z pressed on each call into one string and, once it ends with the
 * unlock word, sets every world's unlock flag, saves and clears the string. Presses are only seen
 * on calls made in the frame a key goes down.
 */
using UnityEngine;

/// <summary>
/// Letters typed on the pause screen; typing UNLOCK opens every world.
/// </summary>
public static class CheatManager
{
    private const string UNLOCK_CHEAT = "UNLOCK";

    private static string typed = string.Empty;

    private static readonly string[] WorldUnlockKeys =
    {
        PlayerPrefsConstants.WORLD_1_IS_UNLOCKED,
        PlayerPrefsConstants.WORLD_2_IS_UNLOCKED,
        PlayerPrefsConstants.WORLD_3_IS_UNLOCKED,
        PlayerPrefsConstants.WORLD_4_IS_UNLOCKED,
        PlayerPrefsConstants.WORLD_5_IS_UNLOCKED,
        PlayerPrefsConstants.WORLD_6_IS_UNLOCKED,
    };

    public static void ResetPauseScreenCheats()
    {
        typed = string.Empty;
    }

    public static void UpdatePauseScreenCheats()
    {
        // Keys that go down in the same frame are appended in A-to-Z order, not in the order they
        // were pressed.
        for (KeyCode key = KeyCode.A; key <= KeyCode.Z; key++)
        {
            if (Input.GetKeyDown(key))
            {
                typed += key.ToString();
            }
        }

        if (typed.EndsWith(UNLOCK_CHEAT))
        {
            Debug.Log("cheat: all worlds unlocked");
            foreach (string key in WorldUnlockKeys)
            {
                SaveGame.SetInt(key, 1);
            }
            SaveGame.Save();
            // Without clearing, the string would still end with the word, and the flags would be
            // written and saved again on every later call.
            ResetPauseScreenCheats();
        }
    }
}
