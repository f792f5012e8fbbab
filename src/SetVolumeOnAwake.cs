using UnityEngine;

/// <summary>
/// Sets its AudioSource to the effects volume, on Awake and whenever the setting changes.
/// </summary>
public class SetVolumeOnAwake : MonoBehaviour
{
    void Awake()
    {
        LoadVolume();
    }

    public void LoadVolume()
    {
        GetComponent<AudioSource>().volume = SettingsManager.GetEffectsVolume();
    }
}
