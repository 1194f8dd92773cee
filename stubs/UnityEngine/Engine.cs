// Stand-in for the Unity engine's services and plain components, which can't run here: the log,
// time and screen (set by the host), saved settings (kept in memory), resources (text files shipped
// beside the build), and sound and particles, which only write what they would do to the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>
        /// These are public fields that Host writes each frame, where Unity's Time values are
        /// read-only properties the engine updates; time starts at 0.
        /// </summary>
        public static float timeScale = 1, deltaTime, unscaledDeltaTime, time;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("open url: " + url);
        public static void Quit() => Debug.Log("quit");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        /// <summary>
        /// Only text files load: a T that TextAsset does not derive from comes back null, where
        /// Unity would load that asset type. A missing file gives null, as in Unity.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { }
    public class Collider : Component { }

    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log("play " + gameObject.name);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("play " + clip.name + " at volume " + volumeScale);
    }

    public class ParticleSystem : Component
    {
        float gravity = 1;
        bool emitting = true;

        public MainModule main => new MainModule { system = this };
        public EmissionModule emission => new EmissionModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;
            public float gravityModifierMultiplier { get => system.gravity; set => system.gravity = value; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }
}
