/*
 * Handles navigation from the pregame screens. It moves the camera between the pregame and
 * leaderboard views, leaves for another scene, or reloads the current scene for a replay.
 * ReturnToPregameLeaderboardsAfterReplay is set when entering the leaderboard and cleared on
 * returning, and Start reads it so a reloaded scene reopens the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreGameNavigation : MonoBehaviour {
	private PreGameCameraMover cameraMover;

	void Start () 
	{
		cameraMover = GameObject.Find("PreGameScreens/Camera").GetComponent<PreGameCameraMover>();

        if (UIStateCache.ReturnToPregameLeaderboardsAfterReplay)
            GoToLeaderboard();
	}
	
	public void GoToOverworld( bool isBackButton = false )
	{
		VibrationSingleton.instance.ClearVibration();

        PreGameScreen.NotifyExitingEvent();


		// Spawn user back to the menus if they selected the event from the menus.
        if (UIStateCache.SpawnInMainMenuEventList)
        {
            AutoFade.LoadLevel(3, 0.9f, 1, Color.white);
        }
        else
        {
            AutoFade.LoadLevel(5, 0.9f, 1, Color.white);
        }
	}

	public void GoToLeaderboard()
	{
        UIStateCache.ReturnToPregameLeaderboardsAfterReplay = true;
        
        VibrationSingleton.instance.ClearVibration();
		cameraMover.MoveToLeaderboard();

		LeaderboardScreenUpdater.Instance().OnEnterScreen();
	}

	public void GoToLeaderboardPostGame()
    {
        // This does the same as GoToLeaderboard.
        GoToLeaderboard();
	}
	
	public void GoToPreGame()
	{
        UIStateCache.ReturnToPregameLeaderboardsAfterReplay = false;
        cameraMover.MoveToPreGame();
	}
	
	public void LoadReplay()
	{
		GameStates.SetState(GameStates.CURRENT_STATE.REPLAY);
		
		// Time.timeScale persists across scene loads, so normal speed is restored before the
		// replay reload.
		Time.timeScale = 1.0f;
		
		AutoFade.LoadLevel(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, .01f, 1, Color.white);
	}
}
