/*
 * On Awake, if the saved completion-animation flag is 1, records the animation as played and the
 * game as completed. It then clears the flag, saves and unlocks the MasterDrifer achievement.
 */
using UnityEngine;

public class VersionChecker : MonoBehaviour
{
    private void Awake()
    {
        if (SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION, 0) == 1)
        {
            SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION_PLAYED, 1);
            SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 1);
            // Clearing the flag before saving makes later runs skip this branch.
            SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME_ANIMATION, 0);
            SaveGame.Save();
            Platform.Get().UnlockAchievement(GameAchievementNames.MasterDrifer);
        }
    }
}
