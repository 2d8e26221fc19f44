// Stand-in for the Unity engine (not the engine itself): the world that the engine keeps, and its
// host side, which example/ and tests/ use to register and load scenes, run frames and start anew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

[assembly: InternalsVisibleTo("example")]
[assembly: InternalsVisibleTo("tests")]

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly 0.02 s times timeScale in this stub, unlike Unity,
        /// whose deltaTime follows real elapsed time.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static int? pendingScene;
        static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
            public bool done;
        }

        // No objects, no stored preferences, time at zero.
        public static void Fresh()
        {
            roots.ToList().ForEach(g => Object.Destroy(g));
            routines.Clear();
            pendingScene = null;
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        public static void Load(int buildIndex)
        {
            SceneManager.LoadScene(buildIndex);
            Frame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            if (pendingScene is int index)
            {
                pendingScene = null;
                roots.Where(g => !g.kept).ToList().ForEach(g => Object.Destroy(g));
                var before = roots.ToList();
                // Objects are built with their fields set; they wake once the whole scene stands.
                building = true;
                scenes[index]();
                building = false;
                roots.Except(before).ToList().ForEach(Wake);
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (var c in live.Where(c => c.awoken && !c.started))
            {
                c.started = true;
                if (c && c.gameObject.activeInHierarchy)
                    Call(c, "Start");
            }
            // A disabled behaviour gets no Update; its coroutines go on, as in the engine.
            foreach (var c in live.Where(c => c && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled)))
                Call(c, "Update");
            foreach (var r in routines.ToList().Where(r => !r.done && Time.time > r.until))
                Step(r);
            routines.RemoveAll(r => r.done);
        }

        // Takes an object out of the world, as a prefab that Instantiate copies.
        public static GameObject Prefab(GameObject original)
        {
            roots.Remove(original);
            return original;
        }

        internal static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(g => g.Tree());
        internal static IEnumerable<T> All<T>() => Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

        internal static void Wake(GameObject g)
        {
            foreach (var c in g.components.ToList().Where(c => g.activeInHierarchy))
                Wake(c);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.activeInHierarchy)
                    Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (building)
                return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c && c.gameObject.activeInHierarchy)
                Call(c, "OnEnable");
        }

        // Lifecycle and Invoke methods are found by name at any access level, base classes included.
        internal static void Call(Component c, string name)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Start(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            // A routine ends with its object, as in the engine.
            if (!ReferenceEquals(r.owner, null) && !(r.owner && r.owner.gameObject.activeInHierarchy))
                r.done = true;
            else if (!r.steps.MoveNext())
                r.done = true;
            else
                r.until = Time.time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static IEnumerator Later(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        // A copy with its children and components; fields that the engine keeps (public or
        // [SerializeField]) are copied, and references inside the copied tree point at the copies.
        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Copy(original, null, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            var value = f.GetValue(pair.Key);
                            // Values are assigned as they stand, so arrays, lists and serializable
                            // class objects stay shared with the original unless they are objects
                            // of the copied tree. Unity's Instantiate gives the copy its own.
                            // Public fields marked NonSerialized are copied here too, which Unity
                            // skips.
                            f.SetValue(pair.Value, value != null && copies.TryGetValue(value, out var mapped) ? mapped : value);
                        }
            Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> copies)
        {
            var n = new GameObject(parent == null ? g.name + "(Clone)" : g.name) { active = g.active };
            copies[g] = n;
            copies[g.transform] = n.transform;
            if (parent != null)
                n.transform.parent = parent;
            // Only the local position is carried over; Unity's Instantiate also copies rotation
            // and scale.
            n.transform.localPosition = g.transform.localPosition;
            foreach (var c in g.components)
            {
                var k = (Component)Activator.CreateInstance(c.GetType());
                k.gameObject = n;
                n.components.Add(k);
                copies[c] = k;
            }
            foreach (Transform child in g.transform.children)
                Copy(child.gameObject, n.transform, copies);
            return n;
        }
    }
}
