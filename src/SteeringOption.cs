/*
 * Sets steering sensitivity in ten steps from 10% to 100%, using indexes 0 to 9 with 4 (50%) as
 * the default. The labels are rebuilt on every refresh so they follow the language, and Save only
 * stores the index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SteeringOption : Option {

	public override void Start()
    {
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, 4);
        UpdateLanguage();
        base.Start();
    }

    public void UpdateLanguage()
    {
        string steeringString = Localization.getString("txt_steering2");

        stringList = new System.Collections.Generic.List<string>();
        // The percentage is (index + 1) × 10, unlike the volume rows that start at 0%: index 4
        // shows 50% and index 9 shows 100%.
        stringList.Add(steeringString + " - 10%");
        stringList.Add(steeringString + " - 20%");
        stringList.Add(steeringString + " - 30%");
        stringList.Add(steeringString + " - 40%");
        stringList.Add(steeringString + " - 50%");
        stringList.Add(steeringString + " - 60%");
        stringList.Add(steeringString + " - 70%");
        stringList.Add(steeringString + " - 80%");
        stringList.Add(steeringString + " - 90%");
        stringList.Add(steeringString + " - 100%");
        // optionListLength becomes 9, so Next stops at 100%.
        optionListLength = stringList.Count - 1;
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_STEERING_SENSITIVITY, index);
    }
}
