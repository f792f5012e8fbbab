/*
 * An eleven-step vibration strength setting from 0 to 100 percent in steps of ten, where the
 * stored index times ten gives the percentage. Saving also sends a test pulse at the new strength.
 */
using System.Collections.Generic;

public class VibrationOption : Option
{
	override public void Start ()
	{
		// The default of 10 selects the last label, 100%.
		index = SaveGame.GetInt (PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, 10);
		UpdateLanguage();
		base.Start ();
	}

	private void UpdateLanguage()
	{
		var optionString = Localization.getString ("txt_vibration1");
		stringList = new List<string>();
		stringList.Add(optionString + " - 0%");
		stringList.Add(optionString + " - 10%");
		stringList.Add(optionString + " - 20%");
		stringList.Add(optionString + " - 30%");
		stringList.Add(optionString + " - 40%");
		stringList.Add(optionString + " - 50%");
		stringList.Add(optionString + " - 60%");
		stringList.Add(optionString + " - 70%");
		stringList.Add(optionString + " - 80%");
		stringList.Add(optionString + " - 90%");
		stringList.Add(optionString + " - 100%");
		// Eleven labels make 10 the highest index.
		optionListLength = stringList.Count - 1;
	}

	override public void UpdateOptionTextAndArrows()
	{
		UpdateLanguage();
		base.UpdateOptionTextAndArrows ();
	}

	override public void Save ()
	{
		SaveGame.SetInt (PlayerPrefsConstants.GAME_SETTINGS_VIBRATION, index);

		VibrationSingleton.instance.Init ();
		// The index is scaled to a fraction, so index 7 becomes 0.7, the strength used for the
		// test pulse.
		VibrationSingleton.instance.VibrateLeftMotor (0.5f, index / 10f);
	}
}
