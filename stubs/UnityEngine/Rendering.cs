// Stand-in for the Unity engine (UnityEngine): camera, renderers, animation players and audio. Nothing
// is drawn or heard; each records what it was asked to do, and sound lasts its clip's length on the
// frame loop's clock.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera; screen pixels map to world units around the screen's centre.
    /// </summary>
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 100;

        /// <summary>
        /// The enabled camera on an active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                return (Camera)Engine.components.Find(c => c is Camera && ((Camera)c).enabled
                    && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
            }
        }

        /// <summary>
        /// The point's z is its distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) * PixelsPerUnit + Screen.width / 2f,
                (position.y - c.y) * PixelsPerUnit + Screen.height / 2f, position.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>
        /// Host side: the size in world units of the blank placeholder drawn, before scaling.
        /// </summary>
        public Vector3 size = Vector3.one;

        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public Vector3 GetPosition(int index)
        {
            Vector3 p;
            positions.TryGetValue(index, out p);
            return p;
        }
    }

    /// <summary>
    /// Plays states by name or hash; the host reads the state last played.
    /// </summary>
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public string State { get; private set; }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char ch in name)
            {
                h = (h ^ ch) * 16777619;
            }
            names[(int)h] = name;
            return (int)h;
        }

        public void Play(int stateNameHash)
        {
            string name;
            State = names.TryGetValue(stateNameHash, out name) ? name : stateNameHash.ToString();
        }

        public void Play(string stateName) { Play(StringToHash(stateName)); }
    }

    public class Animation : Behaviour
    {
        public int PlayCount { get; private set; }

        public bool Play()
        {
            PlayCount++;
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        public int PlayCount { get; private set; }

        public void Play() { PlayCount++; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Host side: a blank placeholder clip of the given length in seconds.
        /// </summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// Plays from Play until the clip's length has run, or until Stop when looping; setting
    /// another clip stops it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        AudioClip current;
        float startedAt;
        bool playing;

        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public int PlayCount { get; private set; }

        public AudioClip clip
        {
            get { return current; }
            set
            {
                playing &= value == current;
                current = value;
            }
        }

        public bool isPlaying
        {
            get { return playing && current != null && (loop || Time.time < startedAt + current.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            PlayCount++;
        }

        public void Stop() { playing = false; }
    }
}
