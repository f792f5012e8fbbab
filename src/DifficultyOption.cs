/*
 * Offers three difficulty levels, easy, medium and hard at indexes 0 to 2, with medium (1) as the
 * default. The labels are rebuilt on every refresh so they follow the current language.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DifficultyOption : Option {

    public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, 1);
        UpdateLanguage();   
        base.Start();
    }

    private void UpdateLanguage()
    {
        string difficultyString = Localization.getString("txt_difficulty1");
        string easyString = Localization.getString("txt_easy");
        string mediumString = Localization.getString("txt_medium");
        string hardString = Localization.getString("txt_hard");

        stringList = new System.Collections.Generic.List<string>();
        // Each label is the difficulty prefix joined with " - " to the level name, so index 0
        // pairs the prefix with the easy string.
        stringList.Add(difficultyString + " - " + easyString);
        stringList.Add(difficultyString + " - " + mediumString);
        stringList.Add(difficultyString + " - " + hardString);
        optionListLength = stringList.Count - 1;
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }

    public override void Save()
    {
        // Only stores the index; nothing in this row applies it.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_DIFFICULTY, index);
    }
}
