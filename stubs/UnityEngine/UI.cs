// Stand-in for the Unity engine (not the engine itself): UI, events, the navigation agent and scene
// loading, with only the members that the project's code calls.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        readonly List<Action<T>> calls = new List<Action<T>>();

        public void AddListener(Action<T> call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();

        public void Invoke(T arg)
        {
            foreach (var call in calls.ToArray())
                call(arg);
        }
    }

    public class UnityEvent : UnityEvent<object>
    {
        public void AddListener(Action call) => AddListener(_ => call());
        public void Invoke() => Invoke(null);
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        float min, max = 1, current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // The value stays within the limits, and is clamped again when a limit changes.
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }

        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Max(min, Math.Min(max, value));
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    // No navigation mesh: each frame the agent moves its object straight toward its destination.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool moving;

        public Vector3 destination
        {
            get => moving ? target : transform.position;
            set { target = value; moving = true; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            var way = target - transform.position;
            float step = speed * Time.deltaTime;
            if (moving)
                transform.position = way.magnitude <= step ? target : transform.position + way * (step / way.magnitude);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene registered for that index is built at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
