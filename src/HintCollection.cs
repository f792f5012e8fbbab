/*
 * Holds a list of hints set in the inspector, each with text, a special type and a priority.
 */
using UnityEngine;

[System.Serializable]
public class GameplayHint
{
    public string text;
    public HintManager.HintSpecialType specialType;
    public int priority;
}

public class HintCollection : MonoBehaviour
{
    public GameplayHint[] hints;
}
