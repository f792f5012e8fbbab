using UnityEngine;

/// <summary>
/// Plays the music, the first AudioSource of its object, while enabled.
/// </summary>
public class MusicAudioManager : MonoBehaviour
{
    void OnEnable()
    {
        AudioSource music = GetComponentsInChildren<AudioSource>()[0];
        music.volume = SettingsManager.GetMusicVolume();
        music.Play();
    }

    void OnDisable()
    {
        KillAllMusic();
    }

    public void KillAllMusic()
    {
        GetComponentsInChildren<AudioSource>()[0].Stop();
    }
}
