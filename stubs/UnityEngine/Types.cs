// Stand-in for the Unity engine (not the engine itself): values, time, stored preferences, sound,
// physics and the other engine services, with only the members that the project's code calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public enum CursorLockMode
    {
        None
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public enum KeyCode
    {
        Q
    }

    // There is no keyboard: no key is ever down.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => false;
    }

    public enum LogType
    {
        Log
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Application.Raise(message?.ToString());
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static string identifier = "com.studio.zombieshooter";

        internal static void Raise(string message) => logMessageReceived?.Invoke(message, "", LogType.Log);
        public static void OpenURL(string url) => Debug.Log("Open link: " + url);
        public static void Quit() => Debug.Log("The game quits");
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // A sound is a log line naming its clip; none while the volume is 0.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Nothing is checked about the source itself: it sounds while disabled or on an inactive
        /// object, where Unity refuses to play a disabled source and warns.
        /// </summary>
        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip clip) => PlayClipAtPoint(clip, transform.position);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null && AudioListener.volume > 0)
                Debug.Log("Sound: " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        /// <summary>
        /// Any name is stored and read back, where Unity warns about a parameter that its
        /// controller does not define.
        /// </summary>
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var v) ? v : 0;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class Collider : Component
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
        /// <summary>
        /// The box is the local centre shifted by the position and keeps its size; unlike Unity's
        /// world bounds, rotation and scale of the object never enlarge or turn it.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position + center, size = size };
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    // Grounded while its feet rest on the ground plane y = 0.
    public class CharacterController : Collider
    {
        public bool isGrounded => Math.Abs(bounds.min.y) < 0.01f;
    }

    public static class Physics
    {
        // Against the bounds of active colliders, leaving out any that holds the ray's start.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            float? nearest = null;
            foreach (var c in Engine.All<Collider>())
            {
                float near = 0, far = float.MaxValue;
                var b = c.bounds;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (direction[i] == 0)
                    {
                        if (origin[i] < b.min[i] || origin[i] > b.max[i])
                            near = float.MaxValue;
                        continue;
                    }
                    float t1 = (b.min[i] - origin[i]) / direction[i], t2 = (b.max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                bool holdsStart = Enumerable.Range(0, 3).All(i => origin[i] >= b.min[i] && origin[i] <= b.max[i]);
                if (near <= far && near <= maxDistance && !holdsStart && (nearest == null || near < nearest))
                    nearest = near;
            }
            hit = new RaycastHit { point = origin + direction * (nearest ?? 0) };
            return nearest != null;
        }
    }
}
