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
    /// The game mode that PreGameScreen.SetInfo reads for each ModeSelectOptions mode: 3 tutorial,
    /// 0 drift, 1 driftkhana, 2 mountain, 5 midnight.
    /// </summary>
    private static readonly int[] SAVED_GAME_MODES = { 3, 0, 1, 2, 5 };

    /// <summary>
    /// The tutorial has no leaderboard, so only its game mode is saved.
    /// </summary>
    public override void Save()
    {
        UIStateCache.EventScreenEventIndex = index;
        SaveGame.SetInt(PlayerPrefsConstants.GAME_MODE, SAVED_GAME_MODES[modeSelectOption.selectedMode]);
        if (modeSelectOption.selectedMode != ModeSelectOptions.Tutorial)
        {
            SaveGame.SetInt(PlayerPrefsConstants.PLAYER_PREFS_CURRENT_LEADERBOARD_ENUM, (int)events[index]);
        }
    }
}
