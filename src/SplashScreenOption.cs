/*
 * Turns the splash screen off or on, with index 0 for off and 1 for on, and on as the default.
 * Unlike the fullscreen row, the labels are already translated here, and the base class then
 * passes each one through Localization.getString again. Save stores the value and calls
 * UpdateSettings, so SettingsManager's cached splash flag is refreshed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SplashScreenOption : Option {
    
    #region CONSTANTS

    private  const int OFF = 0;
    
    private const int ON = 1;

    #endregion

    public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, ON); 
        // UpdateLanguage below sets this to 1 as well, from the list count.
        optionListLength = 1;

        UpdateLanguage();
        base.Start();
    }

    private void UpdateLanguage()
    {
        stringList = new System.Collections.Generic.List<string>();
        stringList.Add(Localization.getString("txt_splashoff"));
        stringList.Add(Localization.getString("txt_splash"));
        optionListLength = stringList.Count - 1;
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_SPLASH_SCREEN, index); // Index includes whether turned on or off.
        AudioSingleton.instance.gameObject.GetComponent<SettingsManager>().UpdateSettings();
        print(this.index);
    }
}
