/*
 * Sets the effects volume in eleven steps of 10%, using indexes 0 to 10 with 10 (100%) as the
 * default. Save writes the index, flushes the save, and asks the audio singleton and the
 * "AudioForUI" object to reload their volumes. SettingsManager.GetEffectsVolume turns the same
 * index into a factor between 0 and 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EffectsVolumeOption : Option
{
    /// <summary>
    /// Volume loader on the scene object named "AudioForUI", looked up in Start; Save relies on it
    /// having been found.
    /// </summary>
    SetVolumeOnAwake UI_Audio;

    public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, 10);
        UpdateLanguage();

        UI_Audio = GameObject.Find("AudioForUI").GetComponent<SetVolumeOnAwake>();

        base.Start();
    }

    private void UpdateLanguage()
    {
        stringList = new System.Collections.Generic.List<string>();
        string effectString = Localization.getString("txt_effects1");
        // The label percentage is the index times 10, so index 7 reads "70%".
        stringList.Add(effectString + " - 0%");
        stringList.Add(effectString + " - 10%");
        stringList.Add(effectString + " - 20%");
        stringList.Add(effectString + " - 30%");
        stringList.Add(effectString + " - 40%");
        stringList.Add(effectString + " - 50%");
        stringList.Add(effectString + " - 60%");
        stringList.Add(effectString + " - 70%");
        stringList.Add(effectString + " - 80%");
        stringList.Add(effectString + " - 90%");
        stringList.Add(effectString + " - 100%");
        optionListLength = stringList.Count - 1;
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_EFFECTS_VOLUME, index); // Index includes whether turned on or off.
        // The value is flushed to storage before the two audio objects reload their volumes.
        SaveGame.Save();
        AudioSingleton.instance.InitializeVolumes();
        UI_Audio.LoadVolume();
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }
}
