using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks up display text by key in Resources/Localization/English.txt, one "key=text" a line.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> table;

    /// <summary>
    /// A key that is not in the table comes back as it is.
    /// </summary>
    public static string getString(string key)
    {
        if (table == null)
        {
            table = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Localization/English").text.Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    table[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
                }
            }
        }
        string text;
        return key != null && table.TryGetValue(key, out text) ? text : key;
    }
}
