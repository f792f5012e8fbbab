/*
 * Lets the player step through liveries for the current car. It shows localized names from a
 * per-car table, stores the chosen index under SELECTED_LIVERY, and reloads the livery on the
 * object named "Liveries".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LiverySelectOptions : Option {

	private List<List<string>> liveryStrings;
	
	public override void Start()
	{
		index = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0);
		
		InitLiveries();
		// This is the highest valid index, taken from the first car's list; every list has four
		// entries, so it is 3.
		optionListLength = liveryStrings[0].Count-1;
		
		base.Start();
	}
	
	private void InitLiveries()
	{
		liveryStrings = new List<List<string>>();
		
		liveryStrings.Add(new List<string>() { "txt_blank", "txt_camo", "txt_selronexCar", "txt_carbon"});
		liveryStrings.Add(new List<string>() { "txt_blank", "txt_rasta", "txt_selronexCar", "txt_stripes"});
		liveryStrings.Add(new List<string>() { "txt_blank", "txt_das", "txt_das1", "txt_das2"});
		liveryStrings.Add(new List<string>() { "txt_blank", "txt_bash", "txt_selronexCar", "txt_camo"});
		liveryStrings.Add(new List<string>() { "txt_blank", "txt_white", "txt_selronexCar", "txt_camo"});
		liveryStrings.Add(new List<string>() { "txt_blank", "txt_polka", "txt_stripes", "txt_surf's"});
	}
	
	public override void Previous()
	{
		// Index moves only within 0..optionListLength, so with four entries it stays in 0..3.
		if(optionListLength > 1)
		{
			if(index > 0)
			{
				index--;
				
				UpdateOptionTextAndArrows();
				Save ();
			}
		}
		
		StartCoroutine(WaitToSetSelectedGameObject() );
	}
	
	public override void Next()
	{
		if(optionListLength > 1)
		{
			if(index < optionListLength)
			{
				index++;
				
				UpdateOptionTextAndArrows();
				Save ();
			}
		}
		
		StartCoroutine(WaitToSetSelectedGameObject() );
	}
	
	public override void UpdateOptionTextAndArrows()
	{
		// The row is chosen by the car constant and the column by index; for example, car 2 at
		// index 1 shows "txt_das".
		string displayText = Localization.getString(liveryStrings[PlayerManager.GetCarConstant()][index]);
		
		parentGameobject.transform.Find ("Selected/Label").GetComponent<Text>().text = displayText;
		parentGameobject.transform.Find ("DeSelected/Label").GetComponent<Text>().text = displayText;

		UpdateArrows();
	}

	public void CarChanged()
	{
		// Before Start builds the table, this does nothing; afterwards it returns to the first
		// entry without saving.
		if (liveryStrings != null)
		{
			index = 0;
			UpdateOptionTextAndArrows();
		}
	}

	public override void Save()
	{
		SaveGame.SetInt(PlayerPrefsConstants.SELECTED_LIVERY, index);
		
		// Saving also reapplies the livery by finding the "Liveries" object by name.
		GameObject.Find ("Liveries").GetComponent<LoadLivery>().Load();
	}
}
