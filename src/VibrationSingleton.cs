/*
 * Keeps one instance, kept across scenes, that drives motor 0 of Rewired player 0. Each request
 * sets a duration and an intensity limited by the saved strength. Update counts the duration down
 * in unscaled time and turns the motor off when it runs out. Pause holds the motor at 0 without
 * using up the remaining time.
 */
using Rewired;
using UnityEngine;

/// <summary>
/// Drives the pad's left motor for a time, held within the saved vibration strength.
/// </summary>
public class VibrationSingleton : MonoBehaviour
{
    private const int LEFT_MOTOR = 0;

    private static VibrationSingleton instanceValue;

    private float strength;
    private float intensity;
    private float timeLeft;
    private bool isPaused;

    public static VibrationSingleton instance
    {
        get
        {
            if (!instanceValue)
            {
                // Init runs only when the instance is created, so a later change to the saved
                // setting takes effect only after Init is called again.
                instanceValue = KeptObject.Create<VibrationSingleton>("VibrationSingleton");
                instanceValue.Init();
            }
            return instanceValue;
        }
    }

    /// <summary>
    /// Reads the saved setting, 0 to 10, as a strength from 0 to 1.
    /// </summary>
    public void Init()
    {
        // The default of 10 gives full strength. A saved 4 gives 0.4, so a request of 0.7 runs at
        // 0.4 and a negative request at 0.
        strength = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, 10) / 10.0f;
    }

    public void VibrateLeftMotor(float seconds, float intensity)
    {
        this.intensity = Mathf.Clamp(intensity, 0.0f, strength);
        // A new request replaces the remaining time and intensity instead of adding to them.
        timeLeft = seconds;
        UpdateMotor();
    }

    public void Pause()
    {
        isPaused = true;
        UpdateMotor();
    }

    public void UnPause()
    {
        isPaused = false;
        UpdateMotor();
    }

    public void ClearVibration()
    {
        timeLeft = 0.0f;
        UpdateMotor();
    }

    void Update()
    {
        if (timeLeft > 0.0f && !isPaused)
        {
            // Unscaled time keeps the countdown going while game time is slowed or stopped.
            timeLeft -= Time.unscaledDeltaTime;
            UpdateMotor();
        }
    }

    private void UpdateMotor()
    {
        // The intensity is kept while paused, so UnPause resumes at the same level if time
        // remains.
        bool vibrating = timeLeft > 0.0f && !isPaused;
        ReInput.players.GetPlayer(0).SetVibration(LEFT_MOTOR, vibrating ? intensity : 0.0f);
    }
}
