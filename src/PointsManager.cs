using UnityEngine;

/// <summary>
/// Points for sliding: while the round runs, the car's sideways speed times ten a second whenever
/// that speed is above 8.
/// </summary>
public class PointsManager
{
    private const float MIN_SIDEWAYS_SPEED = 8.0f;
    private const float POINTS_PER_SPEED = 10.0f;

    public float totalPoints;

    private PlayerManager playerManager;
    private Leaderboard leaderboard;

    public PointsManager(PlayerManager playerManager, Leaderboard leaderboard)
    {
        this.playerManager = playerManager;
        this.leaderboard = leaderboard;
    }

    /// <summary>
    /// LevelManager calls this only while the round runs.
    /// </summary>
    public void Update()
    {
        Transform car = playerManager.PlayerObject.transform;
        float sideways = Mathf.Abs(car.InverseTransformDirection(playerManager.PlayerObject.GetComponent<Rigidbody>().velocity).x);
        if (sideways > MIN_SIDEWAYS_SPEED)
        {
            totalPoints += sideways * POINTS_PER_SPEED * Time.deltaTime;
        }
    }

    public static string GetPersonalBestKey(Leaderboard leaderboard)
    {
        return leaderboard + "_PERSONAL_BEST";
    }

    public int GetPersonalBest()
    {
        return SaveGame.GetInt(GetPersonalBestKey(leaderboard), 0);
    }
}
