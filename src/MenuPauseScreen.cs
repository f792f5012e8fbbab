/*
 * Drives the in-game pause screen. Escape or the Start button toggles it open and closed, with a
 * short debounce, and toggling is locked while the world info animation runs. Showing it switches
 * input to the UI map, hides the gear display, pauses vibration, mutes the car's audio and fills
 * in the world progress text. After the show animation, time is slowed almost to a stop. Hiding
 * reverses these steps and restores normal time. Menu buttons call Continue, ResetCar,
 * NavigateToMenu and ExitToDesktop. isActive is flipped as soon as a show or hide starts, before
 * its coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;

public class MenuPauseScreen : MonoBehaviour
{
    private Canvas PauseScreen;
    private Text WorldNumberText;
    private Text MissionsCompleteText;
    private Text EventChallengesCompleteText;

    private GameObject FirstSelectedObject;
    private GameObject GearDisplayGameobject;
    private PauseAnimation pauseScreenAnimation;

    /// <summary>
    /// True from the moment Show is started until a hide is requested. It changes before the
    /// animations run.
    /// </summary>
    bool isActive = false;

    /// <summary>
    /// While true, the pause toggle, Continue and ResetCar are ignored.
    /// </summary>
    bool isWorldAnimationHappening = false;
    float timeOut = 0.0f;
    /// <summary>
    /// Minimum gap in unscaled seconds between toggles. A second press within 0.45 s does nothing.
    /// </summary>
    const float TIME_OUT_TIME = 0.45f;

    void Awake()
    {
        // The Continue item is found by a fixed path below this object. It is reselected whenever
        // the screen hides.
        FirstSelectedObject = this.transform.Find("Canvas/SafeRegionScale/Screens/SelectionOptions/Continue").gameObject;

        PauseScreen = this.transform.GetComponentInChildren<Canvas>();

        // The animation component must sit on this same object. It is initialised before the
        // canvas is deactivated.
        pauseScreenAnimation = this.transform.GetComponent<PauseAnimation>();
        pauseScreenAnimation.Init();

        PauseScreen.gameObject.SetActive(false);

        isActive = isWorldAnimationHappening = false;

        timeOut = 0.0f;

        // Gameplay and UI input maps both start enabled. Show later turns gameplay input off.
        ControlSchemeManager.EnableDefaultMap(true);
        ControlSchemeManager.EnableUIMap(true);

        CheatManager.ResetPauseScreenCheats();
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the debounce running while timeScale is 0.001 during pause.
        timeOut += Time.unscaledDeltaTime;
        if (isActive == false)
        {
            // The audio filter is turned off on every frame while the screen is closed.
            pauseScreenAnimation.DisableAudioFilter();
        } else
        {
            CheatManager.UpdatePauseScreenCheats();
        }
        UpdateInput();
    }

    void ResetTimeOutTime()
    {
        timeOut = 0.0f;
    }

    void UpdateInput()
    {
        // Either input triggers the same toggle. Both branches require timeOut above the debounce,
        // so two presses within 0.45 s act only once.
        if ((Input.GetKeyDown(KeyCode.Escape)) || (ReInput.players.GetPlayer(0).GetButtonDown("Start")))
        {
            if (!isWorldAnimationHappening)
            {
                if (isActive == true && timeOut > TIME_OUT_TIME)
                {
                    ResetTimeOutTime();
                    isActive = false;
                    StartCoroutine(Hide());
                    // Vibration resumes at once, while Hide restores time only after its animation
                    // has played.
                    VibrationSingleton.instance.UnPause();
                }
                else if (isActive == false && timeOut > TIME_OUT_TIME)
                {
                    ResetTimeOutTime();
                    isActive = true;
                    StartCoroutine(Show());
                }
            }
        }
    }

    void InitText()
    {
        // The labels are found by scene path the first time they are needed and then cached.
        if(WorldNumberText == null || MissionsCompleteText == null)
        {
            WorldNumberText = GameObject.Find("WorldInfo/WorldLabel").GetComponent<Text>();
            MissionsCompleteText = GameObject.Find("WorldInfo/MissionsComplete").GetComponent<Text>();
            EventChallengesCompleteText = GameObject.Find("WorldInfo/EventChallengesComplete").GetComponent<Text>();
        }
    }

    void UpdateText()
    {
        if (WorldNumberText != null || MissionsCompleteText != null)
        {
            // Worlds 1 to 5 show mission and event challenge counts. World 6 shows only its label,
            // and 7 and 8 show fixed localized labels. Both count texts stay empty for worlds 6 to
            // 8.
            int currentWorld = PlayerSpawnSingleton.instance.GetCurrentWorldNumber();
            string missionsString = string.Empty;
            string eventsString = string.Empty;

            switch (currentWorld)
            {
                case 1:
                    WorldNumberText.text = Localization.getString("txt_World") + currentWorld;
                    // When every mission is complete, one localized string replaces the count.
                    // Otherwise the text reads, for example, "3 | 10 " followed by the localized
                    // missions word.
                    if (WorldManager.missionManager.world_1_MissionManager.completedMissions == WorldManager.missionManager.world_1_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        missionsString = Localization.getString("txt_all1");
                    }
                    else
                    {
                        missionsString += WorldManager.missionManager.world_1_MissionManager.completedMissions;
                        missionsString += " | ";
                        missionsString += WorldManager.missionManager.world_1_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        missionsString += " ";
                        missionsString += Localization.getString("txt_missions1");
                    }

                    // Event challenge progress is indexed from 0, so world 1 passes index 0 here
                    // and in the count below.
                    if (EventChallengeProgress.isAllEventChallengesComplete(currentWorld - 1))
                    {
                        eventsString = Localization.getString("txt_all2");
                    }
                    else
                    {
                        eventsString += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(0);
                        eventsString += " | ";
                        eventsString += EventChallengeProgress.World_1_Num_Event_Challenges;
                        eventsString += " ";
                        eventsString += Localization.getString("txt_event2");
                    }
                    break;
                case 2:
                    WorldNumberText.text = Localization.getString("txt_World") + currentWorld;
                    if (WorldManager.missionManager.world_2_MissionManager.completedMissions == WorldManager.missionManager.world_2_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        missionsString = Localization.getString("txt_all1");
                    }
                    else
                    {
                        missionsString += WorldManager.missionManager.world_2_MissionManager.completedMissions;
                        missionsString += " | ";
                        missionsString += WorldManager.missionManager.world_2_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        missionsString += " ";
                        missionsString += Localization.getString("txt_missions1");                    
                    }
                    if (EventChallengeProgress.isAllEventChallengesComplete(currentWorld - 1))
                    {
                        eventsString = Localization.getString("txt_all2");
                    }
                    else
                    {
                        eventsString += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(1);
                        eventsString += " | ";
                        eventsString += EventChallengeProgress.World_2_Num_Event_Challenges;
                        eventsString += " ";
                        eventsString += Localization.getString("txt_event2");
                    }
                    break;
                case 3:
                    WorldNumberText.text = Localization.getString("txt_World") + currentWorld;
                    if (WorldManager.missionManager.world_3_MissionManager.completedMissions == WorldManager.missionManager.world_3_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        missionsString = Localization.getString("txt_all1");
                    }
                    else
                    {
                        missionsString += WorldManager.missionManager.world_3_MissionManager.completedMissions;
                        missionsString += " | ";
                        missionsString += WorldManager.missionManager.world_3_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        missionsString += " ";
                        missionsString += Localization.getString("txt_missions1");
                    }
                    if (EventChallengeProgress.isAllEventChallengesComplete(currentWorld - 1))
                    {
                        eventsString = Localization.getString("txt_all2");
                    }
                    else
                    {
                        eventsString += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(2);
                        eventsString += " | ";
                        eventsString += EventChallengeProgress.World_3_Num_Event_Challenges;
                        eventsString += " ";
                        eventsString += Localization.getString("txt_event2");
                    }
                    break;
                case 4:
                    WorldNumberText.text = Localization.getString("txt_World") + currentWorld;
                    if (WorldManager.missionManager.world_4_MissionManager.completedMissions == WorldManager.missionManager.world_4_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        missionsString = Localization.getString("txt_all1");
                    }
                    else
                    {
                        missionsString += WorldManager.missionManager.world_4_MissionManager.completedMissions;
                        missionsString += " | ";
                        missionsString += WorldManager.missionManager.world_4_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        missionsString += " ";
                        missionsString += Localization.getString("txt_missions1");
                    }
                    if (EventChallengeProgress.isAllEventChallengesComplete(currentWorld - 1))
                    {
                        eventsString = Localization.getString("txt_all2");
                    }
                    else
                    {
                        eventsString += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(3);
                        eventsString += " | ";
                        eventsString += EventChallengeProgress.World_4_Num_Event_Challenges;
                        eventsString += " ";
                        eventsString += Localization.getString("txt_event2");
                    }
                    break;
                case 5:                    
                    WorldNumberText.text = Localization.getString("txt_World") + currentWorld;
                    if (WorldManager.missionManager.world_5_MissionManager.completedMissions == WorldManager.missionManager.world_5_MissionManager.TOTAL_NUMBER_OF_MISSIONS)
                    {
                        missionsString = Localization.getString("txt_all1");
                    }
                    else
                    {
                        missionsString += WorldManager.missionManager.world_5_MissionManager.completedMissions;
                        missionsString += " | ";
                        missionsString += WorldManager.missionManager.world_5_MissionManager.TOTAL_NUMBER_OF_MISSIONS;
                        missionsString += " ";
                        missionsString += Localization.getString("txt_missions1");
                    }
                    if (EventChallengeProgress.isAllEventChallengesComplete(currentWorld - 1))
                    {
                        eventsString = Localization.getString("txt_all2");
                    }
                    else
                    {
                        eventsString += string.Empty + EventChallengeProgress.GetNumberEventChallengesCompleteInCurrentWorld(4);
                        eventsString += " | ";
                        eventsString += EventChallengeProgress.World_5_Num_Event_Challenges;
                        eventsString += " ";
                        eventsString += Localization.getString("txt_event2");
                    }
                    break;
                case 6:
                    WorldNumberText.text = Localization.getString("txt_World") + currentWorld;
                    break;
                case 7:
                    WorldNumberText.text = Localization.getString("txt_Drift2");
                    break;
                case 8:
                    WorldNumberText.text = Localization.getString("txt_Driftkhana1");
                    break;
                default:
                    Debug.Log("ERROR: MUST ADD WORLD X MISSIONS TO THE PAUSE SCREEN");
                    break;
            }
            // Both texts are overwritten on every call, so worlds 6 to 8 and unknown worlds clear
            // any earlier counts.
            MissionsCompleteText.text = missionsString;
            EventChallengesCompleteText.text = eventsString;
        } else
        {
            Debug.Log("Pause Screen World Info Text is null");
        }
    }

    IEnumerator Show()
    {
        // Clears input state at the moment of pausing, so keys held while driving do not carry
        // into the menu.
        Input.ResetInputAxes();
        // Gameplay input is turned off and the UI map stays on, so only menu navigation responds.
        ControlSchemeManager.EnableDefaultMap(false);
        ControlSchemeManager.EnableUIMap(true);
        PauseScreen.gameObject.SetActive(true);
        WorldManager.playerManager.gearDisplayGameObject.SetActive(false);
        VibrationSingleton.instance.Pause();
        //Fade out all audio, because we dont want to hear the engine,road etc, but want to hear effects, such as giants roar
        AudioSource[] playerAudio = WorldManager.playerManager.PlayerObject.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource audio in playerAudio)
        {
            audio.mute = true;
        }
        // Both branches refresh the text; the first also looks up the labels beforehand.
        if (WorldNumberText == null || MissionsCompleteText == null)
        {
            InitText();
            UpdateText();
        }
        else
        {
            UpdateText();
        }
        yield return StartCoroutine(pauseScreenAnimation.Show());
        // timeScale is lowered only after the show animation ends, and to 0.001 rather than 0.
        Time.timeScale = 0.001f;
    }

    /// <summary>
    /// Time.timeScale goes back to 1 once the hide animation has ended.
    /// </summary>
    IEnumerator Hide()
    {
        // Car audio is unmuted at the start of Hide, before the hide animation plays.
        AudioSource[] playerAudio = WorldManager.playerManager.PlayerObject.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource audio in playerAudio)
        {
            audio.mute = false;
        }
        // Resets the selection so Continue is highlighted the next time the screen opens.
        ResetSelectedObject();
        yield return StartCoroutine(pauseScreenAnimation.Hide());
        PauseScreen.gameObject.SetActive(false);
        ControlSchemeManager.EnableDefaultMap(true);
        pauseScreenAnimation.DisableBlur();
        Time.timeScale = 1.0f;
        // The gear display returns only with a manual transmission, so it stays hidden for
        // automatic.
        if (!PlayerManager.isTransmissionAutomatic)
        {
            WorldManager.playerManager.gearDisplayGameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the canvas and plays only the world info animation. isWorldAnimationHappening blocks
    /// the pause toggle and the menu actions until it ends.
    /// </summary>
    public IEnumerator HideWorldInfoOnly()
    {
        isWorldAnimationHappening = true;
        PauseScreen.gameObject.SetActive(true);
        if (WorldNumberText == null || MissionsCompleteText == null)
        {
            InitText();
            UpdateText();
        }
        else
        {
            UpdateText();
        }
        yield return StartCoroutine(pauseScreenAnimation.HideWorldInfoOnly());

        // With an automatic transmission the canvas is left active after the animation.
        if (!PlayerManager.isTransmissionAutomatic)
        {
            PauseScreen.gameObject.SetActive(false);
        }
        isWorldAnimationHappening = false;
    }

    public void Continue()
    {
        // Same checks as the input close path, so a button press within the debounce window is
        // ignored.
        if (isWorldAnimationHappening == false && isActive == true && timeOut > TIME_OUT_TIME)
        {
            ResetTimeOutTime();
            isActive = false;
            StartCoroutine(Hide());
            VibrationSingleton.instance.UnPause();
        }
    }

    void ResetSelectedObject()
    {
        EventSystem.current.SetSelectedGameObject(FirstSelectedObject, null);
    }

    public void ResetCar()
    {
        // Unlike Continue, this neither checks nor resets the debounce timer.
        if (isWorldAnimationHappening == false && isActive == true )
        {
            isActive = false;
            StartCoroutine(RespawnPlayer());
            VibrationSingleton.instance.UnPause();
        }
    }

    /// <summary>
    /// Hides the screen fully first, then fades to white, respawns the player while the screen is
    /// covered and fades back.
    /// </summary>
    IEnumerator RespawnPlayer()
    {
        yield return StartCoroutine(Hide());
        ResetSelectedObject();
        AutoFade.FadeForFun(999, 0.9f, 0f, Color.white);
        // This wait uses scaled time, which Hide has already set back to 1, so it lasts a real 0.9
        // s.
        yield return new WaitForSeconds(0.9f);
        // Without a player manager the respawn is skipped, but the fade back still runs.
        if (WorldManager.playerManager != null)
        {
            WorldManager.playerManager.SpawnInOverworld();
        }

        AutoFade.FadeForFun(999, 0f, 1f, Color.white);
        yield return new WaitForSeconds(0.1f);
    }

    public void NavigateToMenu()
    {
        // timeScale is restored here because the menu is left without Hide.
        AutoFade.LoadLevel(3, 0.9f, 1.0f, Color.white);
        Time.timeScale = 1.0f;
        VibrationSingleton.instance.UnPause();
    }

    public void ExitToDesktop()
    {
        // Vibration is resumed before the application quits. Application.Quit has no effect when
        // running in the editor.
        VibrationSingleton.instance.UnPause();
        Application.Quit();
    }
}
