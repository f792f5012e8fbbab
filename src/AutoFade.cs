using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Full-screen colour fade on its own kept object. LoadLevel fades in, loads the scene and fades
/// out; FadeForFun fades without loading. Both count unscaled time.
/// </summary>
public class AutoFade : MonoBehaviour
{
    private static AutoFade instance;

    public float alpha;
    public Color color;
    private bool isLoading;

    private static AutoFade Instance
    {
        get
        {
            if (!instance)
            {
                instance = KeptObject.Create<AutoFade>("AutoFade");
            }
            return instance;
        }
    }

    public static bool Fading
    {
        get { return instance && instance.isLoading; }
    }

    /// <summary>
    /// A call while another LoadLevel is fading is ignored.
    /// </summary>
    public static void LoadLevel(int level, float fadeOutTime, float fadeInTime, Color color)
    {
        if (Fading)
        {
            return;
        }
        Instance.isLoading = true;
        Instance.Begin(Instance.Fade(level, fadeOutTime, fadeInTime), color);
    }

    /// <summary>
    /// The level is not loaded; callers pass 999. Ignored while a LoadLevel is fading.
    /// </summary>
    public static void FadeForFun(int level, float fadeOutTime, float fadeInTime, Color color)
    {
        if (Fading)
        {
            return;
        }
        Instance.Begin(Instance.Fade(-1, fadeOutTime, fadeInTime), color);
    }

    private void Begin(IEnumerator fade, Color color)
    {
        this.color = color;
        StopAllCoroutines();
        StartCoroutine(fade);
    }

    private IEnumerator Fade(int level, float fadeOutTime, float fadeInTime)
    {
        yield return StartCoroutine(FadeTo(1.0f, fadeOutTime));
        if (level >= 0)
        {
            SceneManager.LoadScene(level);
        }
        yield return StartCoroutine(FadeTo(0.0f, fadeInTime));
        isLoading = false;
    }

    private IEnumerator FadeTo(float target, float time)
    {
        float start = alpha;
        float t = 0.0f;
        while (t < time)
        {
            t += Time.unscaledDeltaTime;
            alpha = Mathf.Lerp(start, target, t / time);
            yield return null;
        }
        alpha = target;
    }
}
