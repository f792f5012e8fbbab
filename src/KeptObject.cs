using UnityEngine;

/// <summary>
/// Makes a behaviour on an object of its own that survives scene loads.
/// </summary>
public static class KeptObject
{
    public static T Create<T>(string name) where T : Component, new()
    {
        GameObject keptObject = new GameObject(name);
        Object.DontDestroyOnLoad(keptObject);
        return keptObject.AddComponent<T>();
    }
}
