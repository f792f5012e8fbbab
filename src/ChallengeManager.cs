/*
 * Keeps the unlocked state of three challenge tracks. The constructor reads each track's state
 * from SaveGame under its own key, and Save writes all three back. The stored values are loaded
 * before the menu items are looked up, because each world's challenge item is shown or hidden from
 * them at once. Callers number tracks 1 to 3, which map to list index trackNumber - 1.
 * UnlockChallenge updates that entry, persists it and activates the matching item. Static helpers
 * build the per-entry keys that isWorldObstacleUnlocked reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeManager
{
    private List<Level> ChallengeTrackList;
    private List<GameObject> challengeGameObjects;
    private List<GameObject> unlockableObstacleGameObjects;

    /// <summary>
    /// Stored values: 1 means unlocked and 0 locked. 0 is also the default read for a key that has
    /// never been saved, so a fresh save starts with every track locked.
    /// </summary>
    const int UNLOCKED = 1;
    const int LOCKED = 0;
    public ChallengeManager()
    {
        LoadChallenges();
        LoadChallengeGameObjects();
        LoadUnlockableObstacleGameObjects();
    }

    public void UnlockChallenge(int trackNumber)
    {
        // Track numbers are 1-based, so track 1 is index 0. Passing 0, or anything above 3, makes
        // the List indexer throw ArgumentOutOfRangeException before anything is saved.
        ChallengeTrackList[(trackNumber - 1)].playerPrefsValue = UNLOCKED;
        Save();
        Debug.Log("challenge unlocked");
        //activate trigger for challenge unlock
        challengeGameObjects[trackNumber - 1].SetActive(true);
    }

    public bool isChallengeUnlocked(int trackNumber)
    {
        // Only the exact value 1 counts as unlocked here. Any other stored number reads as locked.
        if (ChallengeTrackList[(trackNumber - 1)].playerPrefsValue == UNLOCKED)
        {
            return true;
        }
        return false;
    }

    public bool isWorldObstacleUnlocked(Leaderboard leaderboardEntry)
    {
        // The opposite test from isChallengeUnlocked: any stored value other than 0 counts as
        // passed. A key that was never written reads as 0, which is locked.
        if (SaveGame.GetInt(GetChallengeString(leaderboardEntry), LOCKED) == LOCKED)
        {
            return false;
        }
        return true;
    }

    private void LoadChallenges()
    {
        ChallengeTrackList = new List<Level>();
        foreach (string key in new[] { PlayerPrefsConstants.CHALLENGE_TRACK_1_UNLOCKED, PlayerPrefsConstants.CHALLENGE_TRACK_2_UNLOCKED, PlayerPrefsConstants.CHALLENGE_TRACK_3_UNLOCKED })
        {
            ChallengeTrackList.Add(new Level(key, SaveGame.GetInt(key, LOCKED)));
        }
    }

    private void LoadChallengeGameObjects()
    {
        challengeGameObjects = new List<GameObject>();
        // All three worlds use the same child name, and the world root selects which one is meant.
        // If a root is missing, GameObject.Find returns null and the .transform access throws.
        challengeGameObjects.Add(GameObject.Find("World1").transform.Find("Levels").Find("MenuItemChallenge1").gameObject);
        challengeGameObjects[0].SetActive(isChallengeUnlocked(1));

        challengeGameObjects.Add(GameObject.Find("World2").transform.Find("Levels").Find("MenuItemChallenge1").gameObject);
        challengeGameObjects[1].SetActive(isChallengeUnlocked(2));

        challengeGameObjects.Add(GameObject.Find("World3").transform.Find("Levels").Find("MenuItemChallenge1").gameObject);
        challengeGameObjects[2].SetActive(isChallengeUnlocked(3));
    }

    private void LoadUnlockableObstacleGameObjects()
    {
    }

    public void Save()
    {
        // Writes every track, not only changed ones, so one call persists the whole list.
        foreach (Level entry in ChallengeTrackList)
        {
            SaveGame.SetInt(entry.playerPrefsKey, entry.playerPrefsValue);
        }
    }

    public static string GetChallengeString(Leaderboard leaderboardEntry)
    {
        // The entry is turned to text by string concatenation. An entry whose text is X gives the
        // key "X_IS_PASSED".
        return leaderboardEntry + "_IS_PASSED";
    }

    public static string GetChallengeUnlockedString(Leaderboard leaderboardEntry)
    {
        // Same scheme with a different suffix: X gives "X_IS_UNLOCKED".
        return leaderboardEntry + "_IS_UNLOCKED";
    }
}

public class Level
{
    public string playerPrefsKey;
    public int playerPrefsValue;

    public Level(string playerPrefsKey, int playerPrefsValue)
    {
        this.playerPrefsKey = playerPrefsKey;
        this.playerPrefsValue = playerPrefsValue;
    }

}
