/*
 * Turns steering assist off or on, with index 0 for off and 1 for on, and on as the default.
 * stringList holds localization keys and is built only once in Start, because this row does not
 * override the refresh to rebuild it. Save only stores the index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SteerAssistOption : Option {

    #region CONSTANTS

    private  const int OFF = 0;
    
    private const int ON = 1;

    #endregion


    public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, ON);
        optionListLength = 1;

        stringList = new System.Collections.Generic.List<string>();
        stringList.Add("txt_steeroff");
        stringList.Add("txt_steer");

        base.Start();
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEER_ASSIST, index);
    }
}
