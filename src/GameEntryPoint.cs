using UnityEngine;

/// <summary>
/// Starts an event scene: the level manager is made in Awake and updated every frame.
/// </summary>
public class GameEntryPoint : MonoBehaviour
{
    public static LevelManager levelManager;

    void Awake()
    {
        levelManager = new LevelManager();
    }

    void Update()
    {
        levelManager.Update();
    }

    void OnDisable()
    {
        levelManager = null;
    }
}
