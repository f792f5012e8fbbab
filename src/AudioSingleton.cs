using UnityEngine;

/// <summary>
/// Lives on the kept "AudioSingleton" object, whose AudioSources are the music source first and
/// the effects source second. Effect clips are numbered; the clips here are blank placeholders.
/// </summary>
public class AudioSingleton : MonoBehaviour
{
    public static AudioSingleton instance;

    private const int NUMBER_OF_EFFECTS = 20;

    public AudioClip[] effectClips;

    private AudioSource musicSource;
    private AudioSource effectsSource;

    void Awake()
    {
        instance = this;
        AudioSource[] sources = GetComponentsInChildren<AudioSource>();
        musicSource = sources[0];
        effectsSource = sources[1];

        effectClips = new AudioClip[NUMBER_OF_EFFECTS];
        for (int i = 0; i < NUMBER_OF_EFFECTS; i++)
        {
            effectClips[i] = new AudioClip { name = "effect " + i };
        }
        InitializeVolumes();
    }

    /// <summary>
    /// Effects are not played while the game is paused.
    /// </summary>
    public void PlaySoundEffect(int effect)
    {
        if (GameStates.currentState != GameStates.CURRENT_STATE.PAUSED)
        {
            effectsSource.PlayOneShot(effectClips[effect]);
        }
    }

    public void PlaySoundEffectOverrideGameState(SOUND_EFFECTS effect)
    {
        effectsSource.PlayOneShot(effectClips[(int)effect]);
    }

    public void InitializeVolumes()
    {
        musicSource.volume = SettingsManager.GetMusicVolume();
        effectsSource.volume = SettingsManager.GetEffectsVolume();
    }
}

/// <summary>
/// Effect clip numbers for AudioSingleton.
/// </summary>
public enum SOUND_EFFECTS
{
    GAME_OVER = 17
}
