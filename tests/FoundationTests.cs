/*
 * Checks the startup pieces against SceneHost's simulated engine. It covers the splash screen's
 * choice of scene by the saved consent flag and its refusal of early key presses, SaveGame
 * persistence under Application.persistentDataPath, Localization's fallback to the key itself, and
 * AutoFade dropping a second load while a fade runs. Scene loads are observed through
 * loadedScenes.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FoundationTests : SceneHost
{
    private int RunSplashUntilLoaded()
    {
        Program.BuildSplashScene();
        Run(5.0f);
        Input.PressKey(KeyCode.Return);
        Run(1.0f);
        // Zero loads or more than one give -1, so a double load fails the equality check instead
        // of passing on its first index.
        return loadedScenes.Count == 1 ? loadedScenes[0] : -1;
    }

    [Fact]
    public void SplashLoadsConsentSceneUntilTheFlagIsSavedThenTheMenu()
    {
        Assert.Equal(39, RunSplashUntilLoaded());

        // Before the flag, the splash leads to scene 39; with the flag saved and the loop reset,
        // the same steps must lead to scene 3.
        SaveGame.SetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 1);
        SaveGame.Save();
        EngineLoop.Reset();
        loadedScenes.Clear();
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => loadedScenes.Add(scene.buildIndex);

        Assert.Equal(3, RunSplashUntilLoaded());
    }

    [Fact]
    public void SplashIgnoresKeysBeforeThePromptIsIn()
    {
        Program.BuildSplashScene();
        // A Return press at 1 s must be discarded rather than queued: five more seconds with no
        // new key must load nothing.
        Run(1.0f);
        Input.PressKey(KeyCode.Return);
        Run(5.0f);
        Assert.Empty(loadedScenes);
    }

    [Fact]
    public void SaveGameKeepsValuesAcrossAFreshLoadAndDeleteSaveEmptiesThem()
    {
        string folder = Application.persistentDataPath;
        SaveGame.SetInt("SCORE", 42);
        SaveGame.Save();

        // The sibling folder holds no save file, so GetInt falls back to 0; switching back finds
        // 42 and ignores the default of 5.
        Application.persistentDataPath = folder + "-other";
        Assert.Equal(0, SaveGame.GetInt("SCORE"));
        Application.persistentDataPath = folder;
        Assert.Equal(42, SaveGame.GetInt("SCORE", 5));

        SaveGame.DeleteSave();
        Assert.Equal(5, SaveGame.GetInt("SCORE", 5));
        Assert.Empty(Directory.GetFiles(folder));
        // A null key yields the default rather than throwing.
        Assert.Equal(7, SaveGame.GetInt(null, 7));
    }

    [Fact]
    public void LocalizationGivesTheTableTextOrTheKey()
    {
        Assert.Equal("Easy", Localization.getString("txt_easy"));
        Assert.Equal("Surf's Up", Localization.getString("txt_surf's"));
        Assert.Equal("txt_not_in_table", Localization.getString("txt_not_in_table"));
    }

    [Fact]
    public void SecondLoadLevelDuringAFadeIsIgnored()
    {
        AutoFade.LoadLevel(3, 0.5f, 0.5f, Color.white);
        Run(0.2f);
        // This call lands 0.2 s into the first call's 0.5 s fade-out and must be dropped, so only
        // scene 3 loads.
        AutoFade.LoadLevel(5, 0.1f, 0.1f, Color.white);
        Run(2.0f);
        Assert.Equal(new[] { 3 }, loadedScenes);

        AutoFade.LoadLevel(5, 0.1f, 0.1f, Color.white);
        Run(1.0f);
        Assert.Equal(new[] { 3, 5 }, loadedScenes);
    }
}
