/*
 * Chooses one of four quality levels, 0 to 3, with 2 as the default. The labels are localization
 * keys that the base class translates. Save stores the level and calls UpdateSettings on the
 * SettingsManager attached to the audio singleton.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.EventSystems;

public class GraphicsOption : Option
{

    public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, 2);

        UpdateLanguage();

        // A stored level above 3 falls back to 2. This check must come after UpdateLanguage, which
        // is what sets optionListLength.
        if (index > optionListLength)
        {
            index = 2;
        }

        base.Start();
    }

    private void UpdateLanguage()
    {
        stringList = new System.Collections.Generic.List<string>();
        stringList.Add("txt_Lowest");
        stringList.Add("txt_Low");
        stringList.Add("txt_Medium");
        stringList.Add("txt_high");
        optionListLength = stringList.Count - 1;
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_QUALITY_LEVEL, index);
        // UpdateSettings reapplies vsync, the splash flag and the music state. The quality level
        // itself is applied in SettingsManager.OnEnable.
        AudioSingleton.instance.gameObject.GetComponent<SettingsManager>().UpdateSettings();
    }
}
