// Stand-in for the Unity engine's object model: objects, components, messages, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// The first component of type T on an active object.
        /// </summary>
        public static T FindObjectOfType<T>() where T : class
        {
            return GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>
    /// An object of the scene, holding components; messages reach them by name.
    /// </summary>
    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                component.Enable(true);
            }
            return component;
        }

        /// <summary>
        /// Sends Awake, OnEnable or OnDisable to this object and its children whose active state in the hierarchy changes.
        /// </summary>
        public void SetActive(bool value)
        {
            List<GameObject> tree = Tree().ToList();
            List<bool> before = tree.Select(o => o.activeInHierarchy).ToList();
            active = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy != before[i])
                {
                    tree[i].components.ToList().ForEach(c => c.Enable(!before[i]));
                }
            }
        }

        IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        /// <summary>
        /// This stub also calls methods on components of an inactive object, where Unity sends no
        /// message to an inactive object.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in components.ToList())
            {
                received |= component.Receive(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        bool awoken;
        internal bool started;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal void Enable(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Receive("Awake", null);
            }
            Receive(on ? "OnEnable" : "OnDisable", null);
            if (!on)
            {
                PlayerLoop.coroutines.RemoveAll(c => c.owner == this);
            }
        }

        /// <summary>
        /// Calls the named method, public or private, converting the value to its parameter's type; an IEnumerator result runs as a coroutine.
        /// </summary>
        internal bool Receive(string methodName, object value)
        {
            MethodInfo method = null;
            for (Type type = GetType(); method == null && type != null; type = type.BaseType)
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            }
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            if (args.Length == 1 && value != null && !parameters[0].ParameterType.IsInstanceOfType(value))
            {
                Type target = parameters[0].ParameterType;
                value = target.IsEnum ? Enum.Parse(target, value.ToString()) : Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (args.Length == 1)
            {
                args[0] = value;
            }
            try
            {
                IEnumerator routine = method.Invoke(this, args) as IEnumerator;
                if (routine != null && this is MonoBehaviour)
                {
                    ((MonoBehaviour)this).StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the first step at once; null waits a frame, WaitForSeconds that much game time.
        /// </summary>
        public object StartCoroutine(IEnumerator routine)
        {
            // This stub returns null, where Unity returns a Coroutine that can be yielded on or
            // passed to StopCoroutine.
            PlayerLoop.Step(new PlayerLoop.Coroutine { owner = this, routine = routine });
            return null;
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

    /// <summary>
    /// Position, rotation and scale relative to the parent.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public Transform Find(string childName)
        {
            // This stub matches only a direct child's exact name, where Unity also accepts a
            // slash-separated path to deeper children.
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        /// <summary>
        /// For the player, which builds the scene's hierarchy.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            // This stub leaves the local values untouched, where Unity's one-argument SetParent
            // keeps the world position and so changes them under a moved parent.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public static class Time
    {
        /// <summary>
        /// This stub has a fixed frame of 0.02 seconds, where Unity's deltaTime is the measured
        /// time of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        internal static float time;
    }

    /// <summary>
    /// The host's part, for the player and tests: runs frames and forgets the scene.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Coroutine
        {
            public Component owner;
            public IEnumerator routine;
            public float resumeAt;
        }

        internal static List<Coroutine> coroutines = new List<Coroutine>();

        internal static void Step(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            if (coroutine.routine.MoveNext())
            {
                // Any yielded value other than WaitForSeconds resumes on the next frame, a WWW
                // included, where Unity waits for a WWW to finish.
                WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
                coroutine.resumeAt = Time.time + (wait == null ? Time.deltaTime / 2 : wait.seconds);
                coroutines.Add(coroutine);
            }
        }

        /// <summary>
        /// Runs frames for this much game time, at least one: Start, Update, then the coroutines that are due.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); frame++)
            {
                Time.time += Time.deltaTime;
                foreach (MonoBehaviour behaviour in GameObject.all.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                {
                    if (!behaviour.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Receive("Start", null);
                    }
                    behaviour.Receive("Update", null);
                }
                foreach (Coroutine coroutine in coroutines.Where(c => c.resumeAt <= Time.time).ToList())
                {
                    if (coroutines.Contains(coroutine))
                    {
                        Step(coroutine);
                    }
                }
            }
        }

        /// <summary>
        /// Forgets every object, coroutine, preference and recorded request, between tests.
        /// </summary>
        public static void Clear()
        {
            GameObject.all.Clear();
            coroutines.Clear();
            Time.time = 0;
            PlayerPrefs.values.Clear();
            AndroidJavaObject.Calls.Clear();
            Application.Reset();
        }
    }
}
