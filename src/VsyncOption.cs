/*
 * An on/off vsync setting stored under one SaveGame key, with off as the default. Saving asks the
 * SettingsManager on the AudioSingleton's object to apply it.
 */
using System.Collections.Generic;

public class VsyncOption : Option
{
	private const int OFF = 0;
	private const int ON = 1;

	override public void Start ()
	{
		index = SaveGame.GetInt (PlayerPrefsConstants.GAME_SETTINGS_VSYNC, OFF);
		optionListLength = ON;
		UpdateLanguage();
		base.Start ();
	}

	private void UpdateLanguage()
	{
		stringList = new List<string>();
		// These entries are key names, added without a Localization lookup, with off at index 0.
		stringList.Add("txt_vsyncoff");
		stringList.Add("txt_vsync");
	}

	override public void UpdateOptionTextAndArrows()
	{
		UpdateLanguage();
		base.UpdateOptionTextAndArrows ();

	}

	override public void Save ()
	{
		SaveGame.SetInt (PlayerPrefsConstants.GAME_SETTINGS_VSYNC, index);

		AudioSingleton.instance.gameObject.GetComponent<SettingsManager>().SetVsync();
	}
}
