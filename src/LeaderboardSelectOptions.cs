using System.Collections.Generic;

/// <summary>
/// Event picker for the mode chosen in modeSelectOption. The shown event is saved as the current
/// leaderboard and game mode that the event scene reads.
/// </summary>
public class LeaderboardSelectOptions : Option
{
    public ModeSelectOptions modeSelectOption;

    private List<Leaderboard> events;

    public override void Start()
    {
        index = UIStateCache.EventScreenEventIndex;
        InitEvents();
        base.Start();
    }

    private void InitEvents()
    {
        events = LevelData.GetEvents(modeSelectOption.selectedMode);
        stringList = new List<string>();
        foreach (Leaderboard entry in events)
        {
            stringList.Add(LeaderboardTypes.k_LeaderboardNamesForDisplay[(int)entry]);
        }
        if (modeSelectOption.selectedMode == ModeSelectOptions.Tutorial)
        {
            stringList.Add(LevelData.getTutorialTrackString());
        }
        optionListLength = stringList.Count - 1;
    }

    public void ModeChanged()
    {
        index = 0;
        InitEvents();
        UpdateOptionTextAndArrows();
        Save();
    }

    /// <summary>
    /// Stores the game mode as PreGameScreen.SetInfo reads it: 0 drift, 1 driftkhana, 2 mountain,
    /// 3 tutorial, 5 midnight.
    /// </summary>
    public override void Save()
    {
        UIStateCache.EventScreenEventIndex = index;
        switch (modeSelectOption.selectedMode)
        {
            case ModeSelectOptions.Tutorial:
                SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, 3);
                return;
            case ModeSelectOptions.Drift_Track:
                SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, 0);
                break;
            case ModeSelectOptions.Driftkhana:
                SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, 1);
                break;
            case ModeSelectOptions.Mtn_Drift:
                SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, 2);
                break;
            case ModeSelectOptions.Night_Drift:
                SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, 5);
                break;
        }
        SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)events[index]);
    }
}
