using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's bonus text, where mission progress is shown.
/// </summary>
public class BonusDisplay : MonoBehaviour
{
    private static BonusDisplay current;

    void Awake()
    {
        current = this;
    }

    public static void MissionComplete(string text)
    {
        Debug.Log("Bonus: " + text);
        if (current)
        {
            current.GetComponent<Text>().text = text;
        }
    }
}
