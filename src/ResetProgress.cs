/*
 * Wipes saved progress but can keep chosen groups of values. Each public method calls
 * DoResetAllProgress with two flags. That method reads the settings, the car selection and the
 * unlock values into locals, deletes the save, writes back the groups the flags ask for, flushes,
 * resets UIStateCache and loads scene 3 with a white fade. ResetFreeRoamAndEvents keeps both
 * groups, ResetEverythingExceptSettings keeps only the settings, and ResetEverything keeps
 * neither.
 */
using UnityEngine;

public class ResetProgress : MonoBehaviour
{

    /// <summary>
    /// Keeps the completion flag, the car selection, the night unlocks and all settings.
    /// </summary>
    public void ResetFreeRoamAndEvents()
    {
        DoResetAllProgress(true, true);
    }

    /// <summary>
    /// Keeps the settings only; completion, selection and unlocks are lost.
    /// </summary>
    public void ResetEverythingExceptSettings()
    {
        DoResetAllProgress(false, true);
    }

    /// <summary>
    /// Keeps nothing, so every key reads back as its default afterwards.
    /// </summary>
    public void ResetEverything()
    {
        DoResetAllProgress(false, false);
    }

    /// <summary>
    /// gameCompletion brings back the completion flag, the car, colour and livery, and the five
    /// night unlocks. saveSettings brings back the fifteen settings values. Both groups are always
    /// read, whatever the flags say.
    /// </summary>
    public static void DoResetAllProgress(bool gameCompletion, bool saveSettings)
    {
        print("RESET ALL PROGRESS");

        // Save Game Setting
        int qualityOption = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2);
        // A key that was never set is read as its default here, so restoring it writes that
        // default back as a stored value.
        int fullScreenOption = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, 1);
        int vSyncEnabled = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VSYNC, 0);
        int resolutionWidth = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, 0);
        int resolutionHeight = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, 0);
        int splashScreenOn = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, 1);
        int cameraFOV = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, 10);
        int MusicVolume = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10);
        int EffectsVolume = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, 10);
        int VibrationOn = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, 10);
        int SteeringSensitivity = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, 4);
        int AutomaticTransmission = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, 1);
        int DifficultyLevel = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1);
        int SteeringAssistOn = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, 1);
        int controllerLayout = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, 0);

        // Save Skins
        int complete = SaveGame.GetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, 0);
        // All of these must be read before DeleteSave, because nothing can be recovered after it.
        int car = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR, 0);
        int color = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_COLOR, 0);
        int livery = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0);
        int nighttimeSkyWorld1 = SaveGame.GetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, 0);
        int nighttimeSkyWorld2 = SaveGame.GetInt(PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED, 0);
        int nighttimeSkyWorld3 = SaveGame.GetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED, 0);
        int nighttimeSkyWorld4 = SaveGame.GetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED, 0);
        int nighttimeSkyWorld5 = SaveGame.GetInt(PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED, 0);

        // Delete Saved Games
        SaveGame.DeleteSave();

        // Return Game Completion
        if(gameCompletion)
        {
            // This restore runs only when gameCompletion is set; otherwise the flag goes back to
            // its default.
            SaveGame.SetInt(PlayerPrefsConstants.HAS_COMPLETED_GAME, complete);
        }

        // Return Car selection
        if(gameCompletion)
        {
            // Also tied to gameCompletion, so the selection and the unlocks are always kept or
            // lost together with the completion flag.
            SaveGame.SetInt(PlayerPrefsConstants.SELECTED_CAR, car);
            SaveGame.SetInt(PlayerPrefsConstants.SELECTED_COLOR, color);
            SaveGame.SetInt(PlayerPrefsConstants.SELECTED_LIVERY, livery);

            SaveGame.SetInt(PlayerPrefsConstants.WORLD_1_NIGHT_EVENT_UNLOCKED, nighttimeSkyWorld1);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_2_NIGHT_EVENT_UNLOCKED, nighttimeSkyWorld2);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_3_NIGHT_EVENT_UNLOCKED, nighttimeSkyWorld3);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_4_NIGHT_EVENT_UNLOCKED, nighttimeSkyWorld4);
            SaveGame.SetInt(PlayerPrefsConstants.WORLD_5_NIGHT_EVENT_UNLOCKED, nighttimeSkyWorld5);
        }

        // Return Game Settings
        if (saveSettings)
        {
            // Written back only when saveSettings is set; otherwise each setting reverts to the
            // default its reader passes.
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, qualityOption);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, fullScreenOption);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_VSYNC, vSyncEnabled);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, resolutionWidth);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, resolutionHeight);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, splashScreenOn);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, cameraFOV);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, MusicVolume);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, EffectsVolume);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, VibrationOn);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, SteeringSensitivity);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, AutomaticTransmission);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, DifficultyLevel);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, SteeringAssistOn);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, controllerLayout);
        }

        // One flush after every write, so the deletion and the restored keys are stored together.
        SaveGame.Save();

        // Cache
        UIStateCache.Reset();

        // Loads the scene at build index 3 with a white fade.
        AutoFade.LoadLevel(3, 0.9f, 1, Color.white);
    }
}
