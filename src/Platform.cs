/*
 * Keeps one lazily created IPlatform for the game. The first call to Get, Initialized or Create
 * builds a persistent GameObject named Platform and attaches a PlatformGOG component. It then
 * initializes that component with GameMessageDisplay.AddMessage as its message callback.
 */
using UnityEngine;
using System;

public class Platform
{
    private static SystemMessage systemMessage;
    public static bool Exists()
    {
        if (thePlatform == null)
        {
            return false;
        }

        return true;
    }
    
    /// Get the current platform instance
    public static IPlatform Get()
    {
        if( thePlatform == null)
        {
            Create();
        }
        return thePlatform;

    }
    
    /// Create the platform instance, or return the existing one
    public static IPlatform Create()
    {
        Debug.Log("Creating platform...");

        // A repeated Create returns the existing instance with a warning, so a second Platform
        // object is never built.
        if (thePlatform != null)
        {
            Debug.LogWarning("Platform already created!");
            return thePlatform;
        }
        
        GameObject go = new GameObject("Platform");
        // Keeps the object and its component across scene loads, so the static reference still
        // points to a live component after a scene change.
        UnityEngine.Object.DontDestroyOnLoad(go);
        
        // add the virtual store component
        {
            thePlatform = go.AddComponent<PlatformGOG>();
        }
        
        if( thePlatform != null )
        {
            thePlatform.Initialize(GameMessageDisplay.AddMessage);

            Debug.Log("Platform initialized: " + thePlatform.GetType());
        }

        return thePlatform;
    }

    /// <summary>
    /// Creates the platform on first use, so it returns false only if creation produced no
    /// instance.
    /// </summary>
    public static bool Initialized()
    {
        if (thePlatform == null)
        {
            Create();
        }
        return thePlatform != null;
    }

    private static IPlatform thePlatform = null;
}
