/*
 * Lists the sizes reported by Screen.resolutions, followed by one "auto" entry. Start sets index
 * to -1 so that UpdateLanguage can select the entry matching the saved width and height, falling
 * back to the auto entry at resolutions.Length. Save stores the chosen size, or 0 x 0 for auto,
 * and applies it through SettingsManager.SetFullscreen.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ResolutionOption : Option
{

    private Resolution[] resolutions;

    public override void Start()
    {
        index = -1;
        stringList = new List<string>();
        // Read once in Start; each refresh reuses this array.
        resolutions = Screen.resolutions;

        UpdateLanguage();

        base.Start();
    }

    public override void Save()
    {
        // An index equal to resolutions.Length is the auto entry. For example, with five sizes,
        // indexes 0 to 4 are real sizes and 5 is auto. Storing 0 x 0 makes SetFullscreen use the
        // display's current resolution.
        if (index == resolutions.Length)
        {
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, 0);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, 0);
        }
        else
        {
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, resolutions[index].width);
            SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, resolutions[index].height);
        }
        SettingsManager.SetFullscreen();
    }

    private void UpdateLanguage()
    {
        int res_width = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_WIDTH, 0);
        int res_height = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_RESOLUTION_HEIGHT, 0);

        // The index is matched from the saved size only while it is still -1, at Start, so a
        // refresh keeps the chosen entry even when the display lists that size more than once.
        int i = 0;
        stringList = new List<string>();
        foreach (Resolution res in resolutions)
        {
            string resolutionString = Localization.getString("txt_resolution");
            stringList.Add(resolutionString + " - " + res.width + " x " + res.height);
            if (index == -1 && res.width == res_width && res.height == res_height)
            {
                index = i;
            }
            i++;
        }

        // Appended after the loop, so the auto entry's index is always resolutions.Length, and
        // optionListLength then equals that same number.
        stringList.Add(Localization.getString("txt_resolution") + " - " + Localization.getString("txt_auto"));
        if (index == -1)
        {
            // When no listed size matches, which includes a saved 0 x 0, the auto entry is
            // selected.
            index = resolutions.Length;
        }

        optionListLength = stringList.Count - 1;
    }

    public override void UpdateOptionTextAndArrows()
    {
        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }
}
