/*
 * Turns fullscreen off or on, with index 0 for off and 1 for on, and on as the default. stringList
 * holds localization keys, which the base class turns into text through Localization.getString.
 * Save stores the choice and reapplies the stored resolution with the new mode through
 * SettingsManager.SetFullscreen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FullscreenOption : Option {

    #region CONSTANTS

    private  const int OFF = 0;
    
    private const int ON = 1;
    
    #endregion

    public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, ON);
        // Set by hand, because the UpdateLanguage here does not set optionListLength.
        optionListLength = 1;

        UpdateLanguage();
        base.Start();
    }

    private void UpdateLanguage()
    {
        stringList = new System.Collections.Generic.List<string>();
        stringList.Add("txt_fullscreenoff");
        stringList.Add("txt_fullscreen");
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_FULLSCREEN, index);
        SettingsManager.SetFullscreen();
    }
}
