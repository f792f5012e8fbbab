using UnityEngine;

/// <summary>
/// The event scene's screens: "PreGame" and "LevelPauseOverlay".
/// </summary>
public class ScreenManager
{
    public PreGameScreen pregameScreen;
    public LevelPauseScreen levelPauseScreen;

    public ScreenManager()
    {
        pregameScreen = GameObject.Find("PreGame").GetComponent<PreGameScreen>();
        levelPauseScreen = GameObject.Find("LevelPauseOverlay").GetComponent<LevelPauseScreen>();
    }
}
