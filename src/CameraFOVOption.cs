using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CameraFOVOption : Option
{
    public override void Start()
    {
        // The index is saved and not the angle. The default 10 is 70 degrees.
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CAMERA_FOV, 10);

        UpdateLanguage();

        base.Start();
    }

    private void UpdateLanguage()
    {
        stringList = new List<string>();
        var temp = Localization.getString("txt_camera1");
        // Entry i stands for 50 + 2*i degrees of field of view, i from 0 to 15; changing this list
        // changes what the saved indices mean.
        stringList.Add(temp + " - 50");
        stringList.Add(temp + " - 52");
        stringList.Add(temp + " - 54");
        stringList.Add(temp + " - 56");
        stringList.Add(temp + " - 58");
        stringList.Add(temp + " - 60");
        stringList.Add(temp + " - 62");
        stringList.Add(temp + " - 64");
        stringList.Add(temp + " - 66");
        stringList.Add(temp + " - 68");
        stringList.Add(temp + " - 70");
        stringList.Add(temp + " - 72");
        stringList.Add(temp + " - 74");
        stringList.Add(temp + " - 76");
        stringList.Add(temp + " - 78");
        stringList.Add(temp + " - 80");

        // Stores the highest valid index, not the number of entries.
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
