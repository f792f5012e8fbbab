/*
 * Shows and applies one of four controller layouts, together with the picture that matches the
 * chosen layout. Start reads the saved index, builds the labels, finds the four layout objects
 * under the grandparent transform and fills the matching ID list, then applies the layout; the
 * base class draws the label and arrows. Each step through Previous or Next calls Save, which
 * applies and stores the new layout, and then the refresh here changes which picture is visible.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControllerLayoutOption : Option
{
    /// <summary>
    /// Layout pictures found under "Layouts" in the grandparent, kept parallel to stringList and
    /// LayoutIDs so that position i means the same layout in all three.
    /// </summary>
    private System.Collections.Generic.List<GameObject> LayoutObjects;

    System.Collections.Generic.List<int> LayoutIDs;

    // Use this for initialization
    public override void Start()
    {
        // The stored value must be 0 to 3, because it indexes LayoutIDs and LayoutObjects
        // directly.
        index = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, 0);
        UpdateLanguage();
        InitLayoutObjects();
        InitIDs();
        // InitIDs has to run before this line, because it reads LayoutIDs.
        ControlSchemeManager.LoadNewLayout(LayoutIDs[index]);

        base.Start();
    }

    private void UpdateLanguage()
    {
        stringList = new System.Collections.Generic.List<string>();
        stringList.Add(Localization.getString("txt_layout") + " 1");
        stringList.Add(Localization.getString("txt_layout") + " 2");
        stringList.Add(Localization.getString("txt_layout") + " 3");
        stringList.Add(Localization.getString("txt_layout") + " 4");
        // optionListLength holds the highest valid index, which is 3 here, not the count of 4.
        optionListLength = stringList.Count - 1;
    }

    private void InitLayoutObjects()
    {
        LayoutObjects = new System.Collections.Generic.List<GameObject>();
        LayoutObjects.Add(transform.parent.parent.Find("Layouts/Layout1").gameObject);
        LayoutObjects.Add(transform.parent.parent.Find("Layouts/Layout2").gameObject);
        LayoutObjects.Add(transform.parent.parent.Find("Layouts/Layout3").gameObject);
        LayoutObjects.Add(transform.parent.parent.Find("Layouts/Layout4").gameObject);
    }

    private void InitIDs()
    {
        LayoutIDs = new System.Collections.Generic.List<int>();
        LayoutIDs.Add(ControlSchemeManager.LAYOUT_1_ID);
        LayoutIDs.Add(ControlSchemeManager.LAYOUT_2_ID);
        LayoutIDs.Add(ControlSchemeManager.LAYOUT_3_ID);
        LayoutIDs.Add(ControlSchemeManager.LAYOUT_4_ID);
    }

    public override void UpdateOptionTextAndArrows()
    {
        // Every picture is hidden first, so only the one at index is left showing.
        foreach (GameObject g in LayoutObjects)
        {
            g.SetActive(false);
        }
        LayoutObjects[index].SetActive(true);

        UpdateLanguage();
        base.UpdateOptionTextAndArrows();
    }

    public override void Save()
    {
        // The layout is applied at once, and only then is the index written to the save.
        ControlSchemeManager.LoadNewLayout(LayoutIDs[index]);
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_CONTROLLER_LAYOUT, index);
    }
}
