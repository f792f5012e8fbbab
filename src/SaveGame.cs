using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Int values by key, kept in one file in Application.persistentDataPath. The file is read on
/// first use, and again when the data path changes; SetInt and Save write it.
/// </summary>
public static class SaveGame
{
    private const string FILE_NAME = "savegame.txt";

    private static Dictionary<string, int> values;
    private static string loadedPath;

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
    }

    private static Dictionary<string, int> Values
    {
        get
        {
            if (values == null || loadedPath != FilePath)
            {
                Load();
            }
            return values;
        }
    }

    private static void Load()
    {
        values = new Dictionary<string, int>();
        loadedPath = FilePath;
        if (!File.Exists(loadedPath))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(loadedPath))
        {
            int separator = line.LastIndexOf('=');
            int value;
            if (separator > 0 && int.TryParse(line.Substring(separator + 1), out value))
            {
                values[line.Substring(0, separator)] = value;
            }
        }
    }

    /// <summary>
    /// A null key or one that was never set reads as the default.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0)
    {
        int value;
        if (key != null && Values.TryGetValue(key, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        Values[key] = value;
        Save();
    }

    public static void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, int> entry in Values)
        {
            lines.Add(entry.Key + "=" + entry.Value);
        }
        File.WriteAllLines(FilePath, lines);
    }

    public static void DeleteSave()
    {
        Values.Clear();
        if (File.Exists(FilePath))
        {
            File.Delete(FilePath);
        }
    }
}
