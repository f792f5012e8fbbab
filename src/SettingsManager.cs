/*
 * Applies the stored settings to the engine and to the music player. OnEnable sets the quality
 * level and then calls UpdateSettings, which sets vsync, re-reads the splash flag, and turns the
 * MusicAudioManager on this object and the "SongDisplayer" child on or off. Static helpers turn
 * stored volume indexes into factors and apply the stored resolution with the fullscreen mode; the
 * option rows call these after saving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsManager : MonoBehaviour
{
    #region CONSTANTS

    private const int OFF = 0;
    
    private const int ON = 1;

    #endregion

    private MusicAudioManager MusicObject;

    /// <summary>
    /// Cached copy of the splash setting, refreshed in OnEnable and in UpdateSettings and returned
    /// by isSplashScreenEnabled.
    /// </summary>
    private bool isSplashScreenOn;

    private void OnEnable()
    {
        print("SettingsManager Initializing...");

        // Quality Level
        QualitySettings.SetQualityLevel(SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2), true);

        // Splash Screen
        isSplashScreenOn = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, ON) == ON;

        // The quality level is applied only in OnEnable; UpdateSettings does not apply it.
        UpdateSettings();
        
        print("SettingsManager Initializing - Success");
    }

    public void UpdateSettings()
    {
        // Vsync
        SetVsync();

        //Splash Screen
        isSplashScreenOn = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, ON) == ON;

        // Music counts as enabled for any stored volume other than 0, so index 0 both silences the
        // music and switches the player off.
        bool musicEnabled = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10) != OFF;

        // Get Audio Manager
        MusicObject = transform.GetComponent<MusicAudioManager>();
        // Display music being played
        GameObject displayer = transform.Find("SongDisplayer").gameObject;

        // Audio Manager
        if (MusicObject != null)
        {
            if (MusicObject.enabled != musicEnabled)
            {
                MusicObject.enabled = musicEnabled;
            }
            if (!musicEnabled)
            {
                // When music is off, the playing music is stopped explicitly as well as the
                // component being disabled.
                MusicObject.KillAllMusic();
            }
            // The displayer follows the music state. The "SongDisplayer" child is looked up before
            // the null check, so it must exist even when no MusicAudioManager is attached.
            displayer.SetActive(musicEnabled);
        }
    }

    public static void SetFullscreen()
    {
        bool isFullscreen = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, ON) == ON;
        
        print("fullscreen: " + isFullscreen);

        int screen_width = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, 0);
        int screen_height = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, 0);

        // If either stored dimension is 0, the display's current resolution is used with the
        // stored fullscreen flag. For example, a stored 1920 x 0 falls into this branch.
        if(screen_width == 0 || screen_height == 0)
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, isFullscreen);
        }
        else
        {
            Screen.SetResolution(screen_width, screen_height, isFullscreen);
        }
    }

    public void SetVsync()
    {
        // The stored value is passed straight through as vSyncCount, and the default of 0 leaves
        // vsync off.
        QualitySettings.vSyncCount = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VSYNC, OFF);
    }

    public static float GetMusicVolume()
    {
        // For example, index 10 gives 10 / 10 × 0.7 = 0.7 and index 3 gives 0.21, so music tops
        // out at 70% of full volume.
        float volume = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10) / 10.0f * 0.7f; 
        return volume;
    }

    public static float GetEffectsVolume()
    {
        // Unlike music there is no extra scaling, so index 4 gives 0.4.
        return SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, 10) / 10.0f;
    }

    public bool isSplashScreenEnabled()
    {
        return isSplashScreenOn;
    }
}
