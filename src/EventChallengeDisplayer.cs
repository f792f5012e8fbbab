/*
 * Builds the challenge line for the saved current leaderboard, such as "Challenge: 30000" plus the
 * localized points word on a drift track. Passed or not passed from the saved flag is appended
 * only when hasPlayed, and the line is written to PreGame/Challenge.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the current event's challenge to "PreGame/Challenge".
/// </summary>
public class EventChallengeDisplayer
{
    public void Refresh(bool hasPlayed)
    {
        Leaderboard leaderboard = LevelData.GetCurrentLeaderboard();
        string challenge = "Challenge: " + EventChallengeManager.GetChallengeScore(leaderboard) + " " + Localization.getString("txt_pts");
        if (hasPlayed)
        {
            bool passed = SaveGame.GetInt(ChallengeManager.GetChallengeString(leaderboard), 0) == 1;
            challenge += passed ? " - passed" : " - not passed";
        }
        GameObject.Find("PreGame/Challenge").GetComponent<Text>().text = challenge;
    }
}
