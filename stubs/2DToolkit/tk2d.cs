// Stand-in for 2D Toolkit, the sprite, sprite-animation, UI and camera plug-in the game's scenes use.
// Sprites are blank placeholders: a sprite records its name and colour, an animator plays clips from
// a library the host sets, on the frame loop's clock.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public bool FlipX;

    /// <summary>
    /// Host side: the name of the sprite shown.
    /// </summary>
    public string SpriteName { get; private set; }

    public void SetSprite(string name) { SpriteName = name; }

    /// <summary>
    /// The sprite's own bounds, before the transform.
    /// </summary>
    public Bounds GetBounds() { return new Bounds(Vector3.zero, renderer.size); }

    internal override void OnAdded()
    {
        if (GetComponent<Renderer>() == null)
        {
            gameObject.AddComponent<Renderer>();
        }
    }
}

public class tk2dSpriteAnimationFrame { }

public class tk2dSpriteAnimationClip
{
    public string name;
    public tk2dSpriteAnimationFrame[] frames;
    public float fps;
    public bool loop;

    /// <summary>
    /// Host side: a clip of blank frames, played once or looping.
    /// </summary>
    public tk2dSpriteAnimationClip(string name, int frameCount, float fps, bool loop)
    {
        this.name = name;
        this.fps = fps;
        this.loop = loop;
        frames = new tk2dSpriteAnimationFrame[frameCount];
    }
}

/// <summary>
/// Plays the clips of its library; a clip played once raises AnimationCompleted when its frames
/// have run.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    float clipTime;

    /// <summary>
    /// Host side: the clips this animator can play; the first is the default.
    /// </summary>
    public readonly List<tk2dSpriteAnimationClip> Library = new List<tk2dSpriteAnimationClip>();

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public tk2dSpriteAnimationClip CurrentClip { get; private set; }
    public int CurrentFrame { get; private set; }
    public bool Playing { get; private set; }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        return Library.Find(c => c.name == name);
    }

    /// <summary>
    /// Replays the current clip, or the default one.
    /// </summary>
    public void Play()
    {
        tk2dSpriteAnimationClip clip = CurrentClip ?? (Library.Count > 0 ? Library[0] : null);
        if (clip == null)
        {
            Debug.LogError(name + ": no clip to play");
            return;
        }
        PlayFromFrame(clip.name, 0);
    }

    public void Play(string name) { PlayFromFrame(name, 0); }

    public void PlayFromFrame(string name, int frame)
    {
        tk2dSpriteAnimationClip clip = GetClipByName(name);
        if (clip == null)
        {
            Debug.LogError(this.name + ": unable to find clip named '" + name + "'");
            return;
        }
        CurrentClip = clip;
        Playing = true;
        SetFrame(frame);
    }

    public void Stop() { Playing = false; }

    public void StopAndResetFrame()
    {
        Playing = false;
        SetFrame(0);
    }

    public void SetFrame(int frame)
    {
        CurrentFrame = frame;
        clipTime = CurrentClip == null || CurrentClip.fps <= 0 ? 0 : frame / CurrentClip.fps;
    }

    void LateUpdate()
    {
        if (!Playing || CurrentClip.frames.Length == 0)
        {
            return;
        }
        clipTime += Time.deltaTime;
        int frame = (int)(clipTime * CurrentClip.fps);
        if (CurrentClip.loop)
        {
            CurrentFrame = frame % CurrentClip.frames.Length;
        }
        else if (frame < CurrentClip.frames.Length)
        {
            CurrentFrame = frame;
        }
        else
        {
            CurrentFrame = CurrentClip.frames.Length - 1;
            Playing = false;
            if (AnimationCompleted != null)
            {
                AnimationCompleted(this, CurrentClip);
            }
        }
    }
}

/// <summary>
/// A UI button; the UI sends its handlers messages with the button (the host does that here).
/// </summary>
public class tk2dUIItem : MonoBehaviour { }

public class tk2dUIProgressBar : MonoBehaviour
{
    float value;

    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}

public class tk2dUIToggleButton : MonoBehaviour { }

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    public int SelectedIndex;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class tk2dCameraSettings
{
    public float orthographicPixelsPerMeter = 100;
}

public class tk2dCamera : MonoBehaviour
{
    public Vector2 TargetResolution = new Vector2(1024, 768);
    public Vector2 NativeResolution = new Vector2(1024, 768);
    public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();
}
