/*
 * Keeps one lazily created instance holding the spawn points of the eight worlds, which
 * InitWorldLocations looks up by name under "SpawnPoints". World numbers are 1-based throughout.
 * The current world is the spawn point nearest the car in straight-line distance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spawn points "World1".."World8" under "SpawnPoints"; the nearest one tells which world the
/// car is in.
/// </summary>
public class PlayerSpawnSingleton
{
    private const int NUMBER_OF_WORLDS = 8;

    private static PlayerSpawnSingleton instanceValue;

    private List<Transform> worldLocations = new List<Transform>();

    public static PlayerSpawnSingleton instance
    {
        get
        {
            if (instanceValue == null)
            {
                instanceValue = new PlayerSpawnSingleton();
            }
            return instanceValue;
        }
    }

    public void InitWorldLocations()
    {
        // "SpawnPoints" must be active, because Find returns null otherwise. A missing "WorldN"
        // child leaves a null slot, which keeps the list at eight entries and is skipped by
        // GetCurrentWorldNumber.
        Transform spawnPoints = GameObject.Find("SpawnPoints").transform;
        worldLocations = new List<Transform>();
        for (int world = 1; world <= NUMBER_OF_WORLDS; world++)
        {
            worldLocations.Add(spawnPoints.Find("World" + world));
        }
    }

    public Transform GetWorldLocation(int worldNumber)
    {
        // World 1 to 8 maps to index 0 to 7.
        return worldLocations[worldNumber - 1];
    }

    public int GetCurrentWorldNumber()
    {
        Vector3 carPosition = WorldManager.playerManager.PlayerObject.transform.position;
        int nearest = 0;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < worldLocations.Count; i++)
        {
            if (worldLocations[i] == null)
            {
                continue;
            }
            float distance = Vector3.Distance(carPosition, worldLocations[i].position);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                // i + 1 makes the result 1-based, and 0 means no spawn point was found. The strict
                // less-than keeps the lower world when two are equally near.
                nearest = i + 1;
            }
        }
        return nearest;
    }
}
