// The start: the host's part that builds scene 0, the splash screen, and runs frames until the
// player presses Enter; then it presses a key and prints the scene that the splash screen loads.
using System;
using AbsoluteDriftGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private const float FRAME = 1.0f / 60.0f;

    /// <summary>Builds scene 0: one object with the splash screen and what it draws on.</summary>
    public static SplashScreen BuildSplashScene()
    {
        SceneManager.SetActiveScene(0);
        GameObject prompt = new GameObject("AnyKeyToEnter");
        RectTransform anyKeyToEnter = prompt.AddComponent<RectTransform>();
        GameObject overlay = new GameObject("FadeInHack");
        RawImage fadeInHack = overlay.AddComponent<RawImage>();
        GameObject splashObject = new GameObject("SplashScreen");
        prompt.transform.SetParent(splashObject.transform);
        overlay.transform.SetParent(splashObject.transform);
        SplashScreen splash = splashObject.AddComponent<SplashScreen>();
        splash.anyKeyToEnter = anyKeyToEnter;
        splash.fadeInHack = fadeInHack;
        return splash;
    }

    public static void Main()
    {
        int loaded = -1;
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.buildIndex;
        BuildSplashScene();

        // The splash fades in and slides its prompt in over about four and a half seconds.
        EngineLoop.Run(5.0f, FRAME);
        Console.WriteLine("Press Enter to continue.");
        Console.ReadLine();

        Input.PressKey(KeyCode.Return);
        while (loaded < 0)
        {
            EngineLoop.Step(FRAME);
        }
        Console.WriteLine("Scene loaded: " + loaded);
    }
}
