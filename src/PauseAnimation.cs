using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Shows and hides a pause canvas through its Animator, with the main camera's blur and audio
/// filter. The animations count unscaled time, since the game is slowed while paused.
/// </summary>
public class PauseAnimation : MonoBehaviour
{
    private const float ANIMATION_TIME = 0.3f;
    private const float WORLD_INFO_TIME = 2.0f;

    private Animator animator;
    private BlurOptimized blur;
    private AudioLowPassFilter audioFilter;

    public void Init()
    {
        animator = GetComponentInChildren<Canvas>().GetComponent<Animator>();
        blur = Camera.main.GetComponent<BlurOptimized>();
        audioFilter = Camera.main.GetComponent<AudioLowPassFilter>();
    }

    public IEnumerator Show()
    {
        blur.enabled = true;
        audioFilter.enabled = true;
        animator.SetTrigger("Show");
        yield return new WaitForSecondsRealtime(ANIMATION_TIME);
    }

    public IEnumerator Hide()
    {
        animator.SetTrigger("Hide");
        yield return new WaitForSecondsRealtime(ANIMATION_TIME);
    }

    public IEnumerator HideWorldInfoOnly()
    {
        animator.SetTrigger("ShowWorldInfo");
        yield return new WaitForSecondsRealtime(WORLD_INFO_TIME);
        animator.SetTrigger("HideWorldInfo");
    }

    public void DisableBlur()
    {
        blur.enabled = false;
    }

    public void DisableAudioFilter()
    {
        audioFilter.enabled = false;
    }
}
