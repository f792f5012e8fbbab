/*
 * Sets the music volume in eleven steps of 10%, using indexes 0 to 10 with 10 as the default. Save
 * stores the index and lets SettingsManager enable or disable the music manager, where index 0
 * switches music off. It then sets the first AudioSource under the audio singleton to the scaled
 * volume, so the change is heard straight away.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.EventSystems;

public class MusicVolumeOption : Option {

    public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10);

        UpdateLocalization();

        base.Start();
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, index); // Index includes whether turned on or off.
        AudioSingleton.instance.gameObject.GetComponent<SettingsManager>().UpdateSettings();

        // GetMusicVolume scales the index to at most 0.7; for example, index 5 gives 5 / 10 × 0.7
        // = 0.35.
        float bgm_volume = SettingsManager.GetMusicVolume();
        
        // Hack to update sound.
        AudioSource[] audio_array = AudioSingleton.instance.GetComponentsInChildren<AudioSource>();
        if (audio_array != null)
        {
            // Only the first AudioSource returned under the singleton gets the new volume.
            audio_array[0].volume = bgm_volume;
        }
    }

    private void UpdateLocalization()
    {
        stringList = new System.Collections.Generic.List<string>();
        string musicString = Localization.getString("txt_music3");
        // Labels follow the same scheme as the effects row: the index times 10 percent.
        stringList.Add(musicString + " - 0%");
        stringList.Add(musicString + " - 10%");
        stringList.Add(musicString + " - 20%");
        stringList.Add(musicString + " - 30%");
        stringList.Add(musicString + " - 40%");
        stringList.Add(musicString + " - 50%");
        stringList.Add(musicString + " - 60%");
        stringList.Add(musicString + " - 70%");
        stringList.Add(musicString + " - 80%");
        stringList.Add(musicString + " - 90%");
        stringList.Add(musicString + " - 100%");
        optionListLength = stringList.Count - 1;
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLocalization();
        base.UpdateOptionTextAndArrows();
    }
}
