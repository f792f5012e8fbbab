/*
 * Runs the in-level pause overlay: Toggle, Continue, Restart and Finish drive it, and Show and
 * Hide switch the game state, input maps, vibration, canvas visibility and time scale. A shared
 * timeOut counter gates both coroutines. Update advances it, and Start and each transition reset
 * it, so neither coroutine acts until more than 0.45 seconds have passed. isActive records whether
 * the overlay is up, and Toggle uses it to choose Show or Hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelPauseScreen : MonoBehaviour {
	
	private Canvas PauseScreen;
	private Text GameModeText;
	private Text LevelTypeText;
	private GameObject FirstSelectedObject;
	private PauseAnimation pauseScreenAnimation;

	private bool isActive;

	private float timeOut = 0.0f;
	private const float TIME_OUT_TIME = 0.45f;
	
	void Start () {
		PauseScreen = transform.GetComponentInChildren<Canvas>();
		pauseScreenAnimation = transform.GetComponent<PauseAnimation>();
		pauseScreenAnimation.Init();
		InitText();
		FirstSelectedObject = transform.Find("Canvas/SafeRegionScale/Screens/Continue").gameObject;
		PauseScreen.gameObject.SetActive(false);
		isActive = false;

		timeOut = 0.0f;
		ControlSchemeManager.EnableDefaultMap(true);
		ControlSchemeManager.EnableUIMap(true);

		CheatManager.ResetPauseScreenCheats();
	}

	private void InitText()
	{
		GameModeText = transform.Find("Canvas/SafeRegionScale/LevelInfo/GameModeLabel").GetComponent<Text>();
		LevelTypeText = transform.Find("Canvas/SafeRegionScale/LevelInfo/LevelLabel").GetComponent<Text>();
	}
	
	void Update () 
	{
		// Unscaled time keeps the gate counting while Show has slowed timeScale to 0.001.
		timeOut += Time.unscaledDeltaTime;

		if(!isActive)
			pauseScreenAnimation.DisableAudioFilter();
		else
			CheatManager.UpdatePauseScreenCheats();
	}
	
	private void ResetTimeOutTime()
	{
		timeOut = 0.0f;
	}
	
	public IEnumerator Show() 
	{
		// A Show request within 0.45 seconds of Start or of the last transition does nothing; for
		// example, a second press 0.2 seconds after Hide began is ignored.
		if(!isActive && timeOut > TIME_OUT_TIME)
		{
            GameEntryPoint.levelManager.screenManager.pregameScreen.eventChallengeDisplayer.Refresh(true);
            ResetTimeOutTime();

			Input.ResetInputAxes();
			VibrationSingleton.instance.Pause();

			ControlSchemeManager.EnableDefaultMap(false);
			ControlSchemeManager.EnableUIMap(true);

			// State, canvas and UI selection are set before the animation so the menu is usable
			// while it plays.
			GameStates.SetState(GameStates.CURRENT_STATE.PAUSED);
			PauseScreen.gameObject.SetActive(true);

			EventSystem.current.SetSelectedGameObject(FirstSelectedObject, null);

			isActive = true;

			// timeScale drops only after the show animation has finished.
			yield return StartCoroutine(pauseScreenAnimation.Show());

			Time.timeScale = 0.001f;
		}
	}
	
	public IEnumerator Hide() 
	{
		// Hide uses the same 0.45 second gate, so a Continue pressed too soon after Show is
		// ignored.
		if(isActive && timeOut > TIME_OUT_TIME)
		{
			ResetTimeOutTime();

			ResetSelectedObject();

			yield return StartCoroutine(pauseScreenAnimation.Hide());

			GameStates.SetState(GameStates.CURRENT_STATE.RUNNING);
			PauseScreen.gameObject.SetActive(false);


			ControlSchemeManager.EnableDefaultMap(true);

			pauseScreenAnimation.DisableBlur();

			// Normal speed returns only after the hide animation, the state change and the input
			// map restore.
			Time.timeScale = 1.0f;

			isActive = false;
		}
	}


	public void SetText(string GameModeLabel, string LevelLabel)
	{
		// SetText can run before Start has looked up the labels, so it finds them itself when they
		// are missing.
		if(GameModeText == null || LevelTypeText == null)
			InitText();
		
		GameModeText.text = GameModeLabel;
		// Only the level label is passed through localization; the game mode label is shown as
		// given.
		LevelTypeText.text = Localization.getString(LevelLabel);
	}

	public void Toggle()
	{
		// Cancels any Show or Hide still running on this component, including the animation
		// coroutines they started here.
		StopAllCoroutines();
		
		if(isActive) {
			StartCoroutine(Hide());
		} else {
			StartCoroutine(Show());
		}
	}
	
	public void Continue()
	{
		StartCoroutine(Hide());
		VibrationSingleton.instance.UnPause();
	}
	
	public void Restart()
	{
		// Time.timeScale carries over into the reloaded scene, so it is reset before loading.
		Time.timeScale = 1.0f;
		VibrationSingleton.instance.UnPause();

        PreGameScreen.IsReloadingEventScene = true;
        ReplayManager.Instance().NotifyEventEnded(false);

		AutoFade.LoadLevel(SceneManager.GetActiveScene().buildIndex, 0.1f, 1, Color.white);
		
	}

	public void Finish()
	{
		print("clicked finish");

		// Finish hides the canvas directly, with no hide animation.
		GameEntryPoint.levelManager.GameOver(false);

		pauseScreenAnimation.DisableAudioFilter();
		PauseScreen.gameObject.SetActive(false);

		VibrationSingleton.instance.ClearVibration();
		VibrationSingleton.instance.UnPause();
		isActive = false;
	}

	private void ResetSelectedObject()
	{
		EventSystem.current.SetSelectedGameObject(FirstSelectedObject, null);
	}
}
