/*
 * Presents a camera field-of-view choice as a list option. The saved index picks one of sixteen
 * labels running from 50 to 80 in steps of 2. The label list is rebuilt whenever the option text
 * refreshes, and Save writes the index back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CameraFOVOption : Option
{
    public override void Start()
    {
        // The default index of 10 maps to the "- 70" entry. The stored value is a list index, not
        // degrees, so index 0 is 50 and index 15 is 80.
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, 10);

        UpdateLanguage();

        base.Start();
    }

    private void UpdateLanguage()
    {
        stringList = new List<string>();
        var cameraString = Localization.getString("txt_camera1");
        stringList.Add(cameraString + " - 50");
        stringList.Add(cameraString + " - 52");
        stringList.Add(cameraString + " - 54");
        stringList.Add(cameraString + " - 56");
        stringList.Add(cameraString + " - 58");
        stringList.Add(cameraString + " - 60");
        stringList.Add(cameraString + " - 62");
        stringList.Add(cameraString + " - 64");
        stringList.Add(cameraString + " - 66");
        stringList.Add(cameraString + " - 68");
        stringList.Add(cameraString + " - 70");
        stringList.Add(cameraString + " - 72");
        stringList.Add(cameraString + " - 74");
        stringList.Add(cameraString + " - 76");
        stringList.Add(cameraString + " - 78");
        stringList.Add(cameraString + " - 80");

        // Holds the last valid index, not the count, so the 16 entries give 15.
        optionListLength = stringList.Count - 1;
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }

    public override void Save()
    {
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, index);
    }
}
