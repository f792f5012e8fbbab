using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, a fresh save folder and the game's shared state reset;
/// Obj builds scene objects by path, the way the host lays out a scene.
/// </summary>
public abstract class SceneHost : IDisposable
{
    protected const float FRAME = 1.0f / 60.0f;
    protected readonly List<int> loadedScenes = new List<int>();
    private readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();

    protected SceneHost()
    {
        EngineLoop.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "DriftGameTests", Guid.NewGuid().ToString());
        GameStates.SetState(GameStates.CURRENT_STATE.PREGAME);
        UIStateCache.Reset();
        SceneManager.sceneLoaded += (scene, mode) => loadedScenes.Add(scene.buildIndex);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(Application.persistentDataPath))
            Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>The object at the path, made with its parents where missing.</summary>
    protected GameObject Obj(string path)
    {
        string[] parts = path.Split('/');
        GameObject current;
        if (!roots.TryGetValue(parts[0], out current) || !current)
            roots[parts[0]] = current = new GameObject(parts[0]);
        for (int i = 1; i < parts.Length; i++)
        {
            Transform child = current.transform.Find(parts[i]);
            if (child == null)
            {
                child = new GameObject(parts[i]).transform;
                child.SetParent(current.transform);
            }
            current = child.gameObject;
        }
        return current;
    }

    protected T Add<T>(string path) where T : Component, new()
    {
        return Obj(path).AddComponent<T>();
    }

    /// <summary>Closes the game and starts it again on the same save folder.</summary>
    protected static void RestartGame()
    {
        string folder = Application.persistentDataPath;
        EngineLoop.Reset();
        Application.persistentDataPath = folder + "-closed";
        SaveGame.GetInt(string.Empty);
        Application.persistentDataPath = folder;
    }

    /// <summary>The kept "AudioSingleton" object with its music and effects sources.</summary>
    protected GameObject BuildAudioSingleton()
    {
        GameObject audio = Obj("AudioSingleton");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioSingleton>();
        return audio;
    }

    protected void BuildMainCamera()
    {
        GameObject camera = Obj("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        camera.AddComponent<AudioLowPassFilter>();
    }

    protected static void Run(float seconds)
    {
        EngineLoop.Run(seconds, FRAME);
    }
}
