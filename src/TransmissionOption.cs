/*
 * A two-choice setting, manual or automatic, read from and written to SaveGame under one key, with
 * automatic as the default. Its labels are rebuilt from localized strings on each refresh.
 */
using System.Collections.Generic;

public class TransmissionOption : Option
{
	private const int OFF = 0;
	private const int ON = 1;

	override public void Start ()
	{
		index = SaveGame.GetInt (PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, ON);
		// This is set to ON, which is 1, the index of the last of the two labels built below.
		optionListLength = ON;
		UpdateLanguage();
		base.Start ();
	}

	private void UpdateLanguage()
	{
		var optionString = Localization.getString ("txt_transmission1");
		var manualString = Localization.getString ("txt_manual");
		var autoString = Localization.getString ("txt_auto");
		stringList = new List<string>();
		stringList.Add(optionString + " - " + manualString);
		stringList.Add(optionString + " - " + autoString);
	}

	override public void UpdateOptionTextAndArrows()
	{
		// Rebuilding the labels first means the current localized text is in place before the base
		// call.
		UpdateLanguage();
		base.UpdateOptionTextAndArrows ();
	}

	override public void Save ()
	{
		SaveGame.SetInt (PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, index);
	}
}
