using UnityEngine;

/// <summary>
/// On the "Liveries" object: each child is one livery, and only the saved one is shown.
/// </summary>
public class LoadLivery : MonoBehaviour
{
    void Start()
    {
        Load();
    }

    public void Load()
    {
        int livery = SaveGame.GetInt(PlayerPrefsConstants.SELECTED_LIVERY, 0);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == livery);
        }
    }
}
