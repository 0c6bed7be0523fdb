// Stand-in for the Unity engine's core (UnityEngine): objects, components, the scene and the frame.
// Only what the scripts in src/ call, plus Engine, the host side that builds a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, this class has no overloaded equality, so a destroyed object does not
    /// compare equal to null; only the destroyed flag marks it.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.doomed.Add(obj);
        }

        // A copy of a GameObject with its components and children, placed by the original's local
        // offset under parent.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Engine.Copy(original as GameObject, map);
            foreach (var k in map.Values.OfType<Component>()) Engine.Remap(k, map);
            copy.name += "(Clone)";
            copy.transform.SetParent(parent, false);
            Engine.Wake(copy);
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.All<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        // Awake runs at once on an active scene object, else when it first becomes active.
        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            var k = (Component)MemberwiseClone();
            if (k is Behaviour b) b.awake = b.started = false;
            return k;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        /// <summary>
        /// Only parent positions are summed here; Unity also applies the parent's rotation and
        /// scale, which this stub ignores.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake, started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, so a coroutine cannot be stopped or waited on, and any yield other
        /// than WaitForSeconds resumes in the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Timer { owner = this, routine = routine });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == this && t.method != null);
        public bool IsInvoking() => Engine.timers.Any(t => t.owner == this && t.method != null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The host side: what the engine does around the scripts.
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float due, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Active scene objects; prefabs and destroyed objects are left out.
        public static IEnumerable<GameObject> Scene() => objects.Where(g => !g.prefab && g.activeInHierarchy).ToList();
        internal static List<T> All<T>() => Scene().SelectMany(g => g.components).OfType<T>().ToList();

        // Keeps an object that the host made, with its children, out of the scene, to be copied
        // by Instantiate.
        public static void Prefab(GameObject g)
        {
            g.prefab = true;
            foreach (var c in g.transform.children) Prefab(c.gameObject);
        }

        // Sets a field as the inspector would, private ones too.
        public static void SetField(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        public static void Clear()
        {
            objects.Clear();
            doomed.Clear();
            timers.Clear();
            Physics2D.contacts.Clear();
            Input.Next(new KeyCode[0]);
            Input.Next(new KeyCode[0]);
            Time.time = 0;
        }

        // One frame with the given keys held.
        public static void Frame(params KeyCode[] held)
        {
            Input.Next(held);
            Time.time += Time.deltaTime;
            foreach (var b in All<Behaviour>())
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // Physics moves once per frame here by deltaTime, not in Unity's fixed steps, and
            // FixedUpdate, LateUpdate, OnEnable and OnDisable are never sent.
            Physics2D.Step();
            foreach (var b in All<Behaviour>())
                if (b.enabled && b.started) Call(b, "Update");
            foreach (var t in timers.ToList())
                if (timers.Contains(t) && t.due <= Time.time + 1e-4f && t.owner.gameObject.activeInHierarchy)
                {
                    if (t.routine != null)
                    {
                        timers.Remove(t);
                        Step(t);
                    }
                    else
                    {
                        t.due += t.rate;
                        Call(t.owner, t.method);
                    }
                }
            foreach (var o in doomed.ToList()) Remove(o);
            doomed.Clear();
            timers.RemoveAll(t => t.owner.destroyed);
        }

        // Calls a script's message by name; an exception is printed and the frame goes on.
        internal static void Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) Call(m, message, arg);
        }

        internal static void Step(Timer t)
        {
            try
            {
                if (!t.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return;
            }
            t.due = Time.time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
            timers.Add(t);
        }

        internal static void Wake(GameObject g)
        {
            if (g.prefab || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awake)
                {
                    b.awake = true;
                    Call(b, "Awake");
                }
            foreach (var c in g.transform.children.ToList()) Wake(c.gameObject);
        }

        internal static GameObject Copy(GameObject o, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localScale = o.transform.localScale;
            foreach (var c in o.components.Where(c => !(c is Transform)))
            {
                var k = c.Copy();
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var c in o.transform.children) Copy(c.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        // Points the copy's references into the original's hierarchy at their copies.
        internal static void Remap(Component k, Dictionary<Object, Object> map)
        {
            for (var t = k.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(k) is Object v && map.TryGetValue(v, out var n)) f.SetValue(k, n);
        }

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var k in g.components) k.destroyed = true;
            objects.Remove(g);
        }
    }
}
