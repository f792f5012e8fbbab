/// <summary>
/// The challenge of the event being played: a round at or above its score passes it.
/// </summary>
public class EventChallengeManager
{
    private static EventChallengeManager instance;

    private Leaderboard currentEvent;

    public static EventChallengeManager Instance()
    {
        if (instance == null)
        {
            instance = new EventChallengeManager();
        }
        return instance;
    }

    /// <summary>
    /// Drift tracks ask 30,000 points, driftkhanas 20,000 and the rest 40,000.
    /// </summary>
    public static int GetChallengeScore(Leaderboard leaderboard)
    {
        if (LevelData.DriftTracks.Contains(leaderboard))
        {
            return 30000;
        }
        if (LevelData.GymkhanaTracks.Contains(leaderboard))
        {
            return 20000;
        }
        return 40000;
    }

    public void NotifyEventStarted(Leaderboard leaderboard)
    {
        currentEvent = leaderboard;
    }

    public void NotifyEventEnded(int score)
    {
        if (score >= GetChallengeScore(currentEvent))
        {
            SaveGame.SetInt(ChallengeManager.GetChallengeString(currentEvent), 1);
            EventChallengeProgress.CheckAllNightEventUnlocks();
        }
    }
}
