// Stand-in for the Unity engine: game objects, their components and the engine's own frame loop,
// which calls the scripts' Start, FixedUpdate and Update and moves the Rigidbody2D bodies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The objects with this tag, in the order they were made.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // The messages the engine sends, found by name once, when the behaviour is made.
        internal readonly Action start;
        internal readonly Action fixedUpdate;
        internal readonly Action update;

        public MonoBehaviour()
        {
            start = Message("Start");
            fixedUpdate = Message("FixedUpdate");
            update = Message("Update");
        }

        private Action Message(string name)
        {
            MethodInfo method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.CreateDelegate<Action>(this);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// A point in this transform's local space, scaled, rotated and moved into world space.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            return position + rotation.Rotate(scaled);
        }
    }

    /// <summary>
    /// The engine's own part: one fixed step of the scene at a time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// Empties the scene and the engine's state, for a new scene.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            Time.time = 0;
            Input.held.Clear();
            Input.acceleration = Vector3.zero;
            Application.quitCalled = false;
            Analytics.Analytics.events.Clear();
        }

        /// <summary>
        /// Start of each behaviour not yet started, in the order they were added; then FixedUpdate
        /// of every behaviour, the physics step and Update of every behaviour.
        /// </summary>
        public static void Step()
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToArray())
            {
                behaviour.started = true;
                behaviour.start?.Invoke();
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                behaviour.fixedUpdate?.Invoke();
            }
            foreach (GameObject gameObject in objects)
            {
                gameObject.GetComponent<Rigidbody2D>()?.Simulate();
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                behaviour.update?.Invoke();
            }
            Time.time += Time.deltaTime;
        }
    }
}
