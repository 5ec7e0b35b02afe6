// Stand-in for the Unity engine's objects and frame loop: the engine is not on this machine, so a
// host (the example, the tests) registers a builder for each scene and plays frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// One frame is one fixed step of game time.
        /// </summary>
        public const float FixedStep = 0.02f;

        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, int due)> routines =
            new List<(MonoBehaviour, IEnumerator, int)>();

        internal static int? pendingScene;
        private static int frame;

        public static int ActiveScene { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        /// <summary>
        /// Replaces the running scene's objects by those the scene's builder makes, then sends Awake
        /// to them all, then OnApplicationPause(false) as the app is running; statics stay.
        /// </summary>
        public static void Load(int buildIndex)
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            pendingScene = null;
            ActiveScene = buildIndex;
            builders[buildIndex]();
            Behaviours().ForEach(b => Send(b, "Awake"));
            Broadcast("OnApplicationPause", false);
        }

        /// <summary>
        /// One frame with these touches: Start where due, FixedUpdate, Update, the coroutines that are
        /// due, then the scene load asked for during the frame.
        /// </summary>
        public static void Frame(params Touch[] touches)
        {
            frame++;
            Input.touches = touches;
            List<MonoBehaviour> unstarted;
            while ((unstarted = Behaviours().FindAll(b => !b.started)).Count > 0)
            {
                unstarted.ForEach(b =>
                {
                    b.started = true;
                    Send(b, "Start");
                });
            }

            Behaviours().FindAll(b => b.started).ForEach(b => Send(b, "FixedUpdate"));
            Behaviours().FindAll(b => b.started).ForEach(b => Send(b, "Update"));
            routines.FindAll(r => r.due <= frame).ForEach(r =>
            {
                routines.Remove(r);
                Step(r.owner, r.routine);
            });
            Input.touches = new Touch[0];

            if (pendingScene.HasValue) Load(pendingScene.Value);
        }

        /// <summary>
        /// Sends an application message, such as OnApplicationPause, to every script in the scene.
        /// </summary>
        public static void Broadcast(string message, params object[] args)
        {
            Behaviours().ForEach(b => Send(b, message, args));
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            if (!target) return;

            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Runs a coroutine to its next yield and books its next step: after a WaitForSeconds in game
        /// time, else the next frame.
        /// </summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner || !routine.MoveNext()) return;

            var wait = routine.Current as WaitForSeconds;
            routines.Add((owner, routine, frame + (wait == null ? 1 : (int)Math.Round(wait.seconds / FixedStep))));
        }

        internal static void Add(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        internal static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }
    }

    public class Object
    {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// A GameObject leaves the scene with its components; a component is marked destroyed.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
                Engine.Remove(gameObject);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var transform = (original as GameObject).transform;
            return Instantiate(original, transform.position, transform.rotation, null);
        }

        /// <summary>
        /// Places a copy of a prefab GameObject, with copies of its components, in the running scene,
        /// and sends Awake to it; its Start comes before its first update.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent)
            where T : Object
        {
            var prefab = original as GameObject;
            var copy = new GameObject(prefab.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = parent;
            foreach (var component in prefab.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.started = false;
                copy.components.Add(clone);
            }

            copy.components.ForEach(c => Engine.Send(c, "Awake"));
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault(c => c);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// A prefab stays out of the scene; any other GameObject joins the scene being built or run.
        /// </summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab) Engine.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value)
        {
            components.ForEach(c => Engine.Send(c, methodName, value));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }
    }

    public sealed class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
        public Transform parent { get; internal set; }

        /// <summary>
        /// Turns about its own axes by these degrees.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class Camera : Component
    {
        public Color backgroundColor;
    }
}
