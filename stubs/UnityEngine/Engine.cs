// A stand-in for the Unity engine, not Unity: time, input, screen, settings, resources, camera,
// sound, animation and rendering. It prints what a player would see or hear, one line each.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        internal static string key;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(string name)
        {
            return key == name;
        }
    }

    public static class Cursor
    {
        static bool shown = true;

        public static bool visible
        {
            get { return shown; }
            set
            {
                if (shown != value)
                {
                    Host.Print(value ? "cursor: shown" : "cursor: hidden");
                }
                shown = value;
            }
        }
    }

    public static class Screen
    {
        internal static int width = 1024;
        internal static int height = 768;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Host.Print($"window: {width}x{height}");
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    /// <summary>Ints by key, in memory for the run; they survive scene loads.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Host.Print($"saved: {key} = {value}");
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>The text of Resources/PATH.txt beside the running program, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print("log: " + message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A perspective camera looking along +z with a 60 degree vertical field of view.</summary>
    public class Camera : Behaviour
    {
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // World units per pixel at a depth in front of the camera.
        float Scale(float depth)
        {
            return 2 * (float)Math.Tan(Math.PI / 6) * depth / pixelHeight;
        }

        /// <summary>
        /// The camera's rotation is ignored here, unlike Unity, which turns the point by it.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = Scale(position.z);
            return transform.position + new Vector3((position.x - pixelWidth / 2f) * k, (position.y - pixelHeight / 2f) * k, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float depth = position.z - transform.position.z;
            float k = Scale(depth);
            return new Vector3((position.x - transform.position.x) / k + pixelWidth / 2f, (position.y - transform.position.y) / k + pixelHeight / 2f, depth);
        }
    }

    public class Collider : Component
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public float time;
        public bool isPlaying;

        /// <summary>Stays within 0..1.</summary>
        public float volume
        {
            get { return level; }
            set { level = Math.Clamp(value, 0, 1); }
        }

        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            isPlaying = true;
            Host.Print($"sound: {name} plays from {time} s after {delay} s");
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// fadeLength is ignored and nothing blends; Unity fades between clips over that many
        /// seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Host.Print($"animation: {name} plays {animation}");
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        Color tint = Color.white;

        public Color color
        {
            get { return tint; }
            set
            {
                tint = value;
                Host.Print($"colour: {name} {value}");
            }
        }
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;

        public Material material
        {
            get { return own ?? (own = new Material { name = gameObject.name }); }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;

        public string text
        {
            get { return shown; }
            set
            {
                if (shown != value)
                {
                    Host.Print($"text: {name} \"{value}\"");
                }
                shown = value;
            }
        }

        public override bool enabled
        {
            get { return base.enabled; }
            set
            {
                if (base.enabled != value)
                {
                    Host.Print($"text: {name} {(value ? "shown" : "hidden")}");
                }
                base.enabled = value;
            }
        }
    }

    public class Image : Behaviour
    {
        Sprite shown;
        public Color color = Color.white;

        public Sprite sprite
        {
            get { return shown; }
            set
            {
                shown = value;
                Host.Print($"image: {name} shows {value?.name}");
            }
        }
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Image image { get { return GetComponent<Image>(); } }

        public class ButtonClickedEvent
        {
            List<Action> calls = new List<Action>();

            public void AddListener(Action call)
            {
                calls.Add(call);
            }

            internal void Invoke()
            {
                calls.ForEach(c => c.Invoke());
            }
        }
    }
}
