using UnityEngine;

/// <summary>
/// The cutscene bars on "CameraAnimationOverlay".
/// </summary>
public class LetterboxingAnimation : MonoBehaviour
{
    public void Show()
    {
        GetComponent<Animator>().SetTrigger("Show");
    }

    public void Hide()
    {
        GetComponent<Animator>().SetTrigger("Hide");
    }
}
