using UnityEngine;
using Xunit;

// The stand-in engine is one world (one scene, one clock, one input), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes in code and plays the engine's and the player's part: input, frames, and the
/// messages the UI and animation events send.
/// </summary>
static class Scene
{
    /// <summary>
    /// A fresh scene holding only the main camera, with the game's static values at their start.
    /// </summary>
    public static void New()
    {
        Engine.Reset();
        BabyChooser.BabyIsMale = true;
        BabyChooser.GameHome = "City";
        KeepThisValue.BookName = "Book1";
        KeepThisValue.CapImg = "cap-001";
        KeepThisValue.DressImg = "Onesie-003";
        KeepThisValue.WhichRoom = "Eat";
        KeepThisValue._PlayRoomStarted = KeepThisValue._BathRoomStarted = KeepThisValue._BedRoomStarted = false;
        KeepThisValue._CurrentStatPlay = 0;
        KeepThisValue._CurrWantIndex = 0;
        KeepThisValue._CurrentStatBath = KeepThisValue._CurrentStatBed = null;
        KeepThisValue.SelectedIndex = 0;
        KeepThisValue.Played_Eat = KeepThisValue.Played_Bath = KeepThisValue.Played_Dress = false;
        MainCamera();
    }

    /// <summary>
    /// The main camera each scene holds.
    /// </summary>
    public static Camera MainCamera()
    {
        GameObject cam = Obj("Main Camera", 0, 0, -10);
        cam.tag = "MainCamera";
        return cam.AddComponent<Camera>();
    }

    public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
        where T : Component, new()
    {
        return Obj(name, x, y, z, parent).AddComponent<T>();
    }

    public static tk2dSprite Sprite(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        return Add<tk2dSprite>(name, x, y, z, parent);
    }

    /// <summary>
    /// A sprite with a collider named as its object, the script and an animator with the clips.
    /// </summary>
    public static T Part<T>(string name, float x, float y, params string[] clips) where T : Component, new()
    {
        GameObject go = Sprite(name, x, y).gameObject.Box();
        if (clips.Length > 0)
        {
            go.Anim(clips);
        }
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The sprite on the object carrying the script, as the scenes' sprite fields point at it.
    /// </summary>
    public static tk2dSprite Of(Component script)
    {
        return script.GetComponent<tk2dSprite>();
    }

    public static T With<T>(this GameObject go) where T : Component, new()
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static GameObject Box(this GameObject go, float w = 1, float h = 1, float d = 1, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, d);
        box.isTrigger = trigger;
        return go;
    }

    public static AudioClip[] Clips(string name, int count, float length = 0.5f)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = new AudioClip(name + i, length);
        }
        return clips;
    }

    public static tk2dSpriteAnimator Anim(this GameObject go, params string[] onceClips)
    {
        tk2dSpriteAnimator anim = go.With<tk2dSpriteAnimator>();
        foreach (string clip in onceClips)
        {
            anim.Library.Add(new tk2dSpriteAnimationClip(clip, 5, 10, false));
        }
        return anim;
    }

    /// <summary>
    /// Gives every AudioClip field of the script a clip named as the field.
    /// </summary>
    public static T Voiced<T>(this T script, float length = 0.5f) where T : Component
    {
        foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(AudioClip))
            {
                f.SetValue(script, new AudioClip(f.Name, length));
            }
        }
        return script;
    }

    public static tk2dUIItem Button(string name)
    {
        return Add<tk2dUIItem>(name, 0, 100);
    }

    /// <summary>
    /// What the UI does when the button is pressed: the handler gets the button.
    /// </summary>
    public static void Press(this Component target, string handler, string button = "Button")
    {
        target.SendMessage(handler, Button(button));
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Runs the frames up to and including the one at the given time since the scene's start.
    /// </summary>
    public static void Until(float time)
    {
        while (Time.time < time + Engine.FrameTime / 2)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// A progress bar with its glow, as the rooms hold it.
    /// </summary>
    public static BarBehaviour Bar()
    {
        BarBehaviour bar = Add<BarBehaviour>("CurrBar", 0, 4);
        bar.CurrBar = bar.gameObject.AddComponent<tk2dUIProgressBar>();
        bar.CurrBar.Value = 1;
        bar.BarGlow = Obj("BarGlow", 0, 4, 0, bar.gameObject);
        bar.BarGlow.Anim("BarGlow");
        return bar;
    }

    public static void Point(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        Input.mousePosition = new Vector3(p.x, p.y, 0);
    }

    public static void Down(Vector3 world, int frames = 2)
    {
        Point(world);
        Input.MouseHeld = true;
        Frames(frames);
    }

    /// <summary>
    /// Moves the pointer in even steps, one a frame.
    /// </summary>
    public static void Move(Vector3 world, int frames = 10)
    {
        Vector3 from = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        for (int i = 1; i <= frames; i++)
        {
            Point(Vector3.Lerp(from, world, i / (float)frames));
            Engine.Frame();
        }
    }

    /// <summary>
    /// Moves the pointer back and forth by 0.1 across the point, a step a frame.
    /// </summary>
    public static void Wiggle(Vector3 at, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Point(at + new Vector3(i % 2 == 0 ? 0.1f : -0.1f, 0));
            Engine.Frame();
        }
    }

    /// <summary>
    /// Tilts the device for one frame, then holds it level for one.
    /// </summary>
    public static void Tilt(float x, float z = 0)
    {
        Input.acceleration = new Vector3(x, 0, z);
        Frames(1);
        Input.acceleration = Vector3.zero;
        Frames(1);
    }

    public static void Up(int frames = 2)
    {
        Input.MouseHeld = false;
        Frames(frames);
    }

    public static void Tap(Vector3 world)
    {
        Down(world, 3);
        Up();
    }

    public static void Drag(Vector3 from, Vector3 to)
    {
        Down(from);
        Move(to);
        Up();
    }
}
