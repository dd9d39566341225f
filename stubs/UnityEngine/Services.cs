// Stands in for the game engine: time, stored values, the log, scenes, coroutine waits, curves,
// sound and the attributes the scripts carry. No sound device, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
    }

    /// <summary>One typed value per key, kept for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    /// <summary>Linear between the keys the host adds, clamped at the ends.</summary>
    public class AnimationCurve
    {
        readonly List<(float time, float value)> keys = new List<(float, float)>();

        public void AddKey(float time, float value)
        {
            keys.Add((time, value));
            keys.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float time)
        {
            if (keys.Count == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            int i = keys.FindIndex(k => k.time >= time);
            if (i < 0) return keys[keys.Count - 1].value;
            var (t0, v0) = keys[i - 1];
            var (t1, v1) = keys[i];
            return v0 + (v1 - v0) * (time - t0) / (t1 - t0);
        }
    }

    public class Gradient
    {
        readonly AnimationCurve r = new AnimationCurve(), g = new AnimationCurve(), b = new AnimationCurve(), a = new AnimationCurve();

        public void AddKey(float time, Color color)
        {
            r.AddKey(time, color.r); g.AddKey(time, color.g); b.AddKey(time, color.b); a.AddKey(time, color.a);
        }

        public Color Evaluate(float time) => new Color(r.Evaluate(time), g.Evaluate(time), b.Evaluate(time), a.Evaluate(time));
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool paused;
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying becomes true even with no clip and stays true until Stop or Pause. In Unity it
        /// stays false without a clip and turns false when a clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
    }

    public static class AudioListener
    {
        /// <summary>
        /// Only a flag here that the AudioSource stub never reads, while in Unity it pauses all
        /// audio output.
        /// </summary>
        public static bool pause { get; set; }
    }

    public class Sprite : Object { }
    public class ParticleSystem : Component { }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1f;
        /// <summary>
        /// Clamps to 0..maxValue since there is no minValue. Unity's Slider clamps between its
        /// minValue and maxValue.
        /// </summary>
        public float value { get => current; set => current = Math.Clamp(value, 0f, maxValue); }
        public float normalizedValue => maxValue == 0f ? 0f : current / maxValue;
    }
}

namespace UnityEngine.Audio { /// <summary>Placeholder: the scripts open this namespace and use nothing in it.</summary>
    public class AudioMixer { } }

namespace UnityEngine.Rendering { /// <summary>Placeholder: Accelerometer opens this namespace and uses nothing in it.</summary>
    public class GraphicsSettings { } }
