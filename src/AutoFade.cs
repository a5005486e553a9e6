using UnityEngine;
using System.Collections;

/// <summary>
/// Changes level behind a coloured overlay: the overlay fades in over fadeOutTime, the level loads,
/// and the overlay fades out over fadeInTime on the new level before it removes itself. A call
/// while a fade runs is ignored.
/// </summary>
public class AutoFade : MonoBehaviour
{
    static AutoFade m_Instance;

    /// <summary>
    /// The overlay's colour; its alpha follows the fade.
    /// </summary>
    public Color FadeColor;

    public static bool Fading
    {
        get { return m_Instance != null; }
    }

    public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
    {
        if (Fading)
        {
            return;
        }
        GameObject fader = new GameObject("AutoFade");
        DontDestroyOnLoad(fader);
        m_Instance = fader.AddComponent<AutoFade>();
        m_Instance.FadeColor = color;
        m_Instance.StartCoroutine(m_Instance.Fade(level, fadeOutTime, fadeInTime));
    }

    IEnumerator Fade(string level, float fadeOutTime, float fadeInTime)
    {
        for (float t = 0; t < fadeOutTime; t += Time.deltaTime)
        {
            FadeColor.a = t / fadeOutTime;
            yield return null;
        }
        FadeColor.a = 1;
        Application.LoadLevel(level);
        yield return null;
        for (float t = 0; t < fadeInTime; t += Time.deltaTime)
        {
            FadeColor.a = 1 - t / fadeInTime;
            yield return null;
        }
        m_Instance = null;
        Destroy(gameObject);
    }
}
