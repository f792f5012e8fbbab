/*
 * Runs the free-roam scene. Awake creates the static mission and player managers, finds the pause
 * overlay and tutorial objects, uses saved flags to either play or skip the tutorial cutscene, and
 * then starts the first-gear coroutine. Each frame it updates players only while no animation or
 * cutscene runs; disabling the object clears the statics.
 */
using UnityEngine;

public class WorldManager : MonoBehaviour
{
	public static MissionManager missionManager;

	public static PlayerManager playerManager;

	TutorialCutscene tutorialCutscene;

	MenuPauseScreen menuPauseScreen;

	public static bool isAnimationOrCutsceneRunning;

	private void Awake()
	{
		Debug.Log("---------------------Free Roam---------------------");

		missionManager = new MissionManager();
		PlayerSpawnSingleton.instance.InitWorldLocations();
		playerManager = new PlayerManager();

		menuPauseScreen = GameObject.Find("OverworldPauseOverlay").GetComponent<MenuPauseScreen>();
		tutorialCutscene = GameObject.Find("TutorialManager").GetComponent<TutorialCutscene>();

		isAnimationOrCutsceneRunning = false;

		int tutorialCutsceneValue = SaveGame.GetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 0);

		//SKIP THE TUTORIAL CUTSCENE IF THE DRIFT TUTORIAL HAS ALREADY BEEN COMPLETED
		if (tutorialCutsceneValue == 0 && SaveGame.GetInt(PlayerPrefsConstants.PLAYER_PREFS_COMPLETED_DRIFT_TUTORIAL, 0) == 1)
		{
			// A finished drift tutorial counts as having seen the cutscene, and this is saved so
			// the check does not run again.
			tutorialCutsceneValue = 1;
			
			SaveGame.SetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
			SaveGame.Save();
		}

		if (tutorialCutsceneValue == 0)
		{
			Debug.Log("playing drift tutorial cutscene");

			// Marked as played before it starts, so leaving mid-cutscene does not replay it.
			SaveGame.SetInt(PlayerPrefsConstants.NEW_TUTORIAL_CUTSCENE_PLAYED, 1);
			tutorialCutscene.Play();

			SaveGame.Save();
		}
		else
		{
			Debug.Log("skipping drift tutorial cutscene");
			StartCoroutine(menuPauseScreen.HideWorldInfoOnly());
			tutorialCutscene.SkipCutscene();
		}

		StartCoroutine(playerManager.StartInFirstGearHack());
	}

	// Update is called once per frame
	private void Update()
	{
		// Both the static flag and the cutscene's own isAnimating must be false.
		if (!isAnimationOrCutsceneRunning && !tutorialCutscene.isAnimating)
		{
			playerManager.Update();
		}
	}

	private void OnDisable()
	{
		missionManager = null;

		playerManager = null;
	}
}
