// Stand-in for the Unity engine (not Unity itself): the host loop that the engine runs, with the
// scripts' lifecycle, copies of objects, coroutines, time, input and scene requests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: entering play, running frames, clearing the scene.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool isPlaying { get; private set; }
        internal static int frame;

        internal static IEnumerable<GameObject> Live() { return scene.Where(g => !g.destroyed && !g.asset).ToList(); }

        /// <summary>Leaves play and empties the scene; registered assets stay.</summary>
        public static void Clear()
        {
            isPlaying = false;
            foreach (GameObject g in Live()) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            scene.RemoveAll(g => !g.asset);
            routines.Clear();
            doomed.Clear();
            Application.requested = null;
            Application.pending = null;
        }

        /// <summary>Enters play: Awake and OnEnable on what the scene holds.</summary>
        public static void Play()
        {
            isPlaying = true;
            foreach (GameObject g in Live().Where(g => g.transform.parent == null)) Activate(g);
            Flush();
        }

        /// <summary>Runs one frame of the given length in seconds (before Time.timeScale).</summary>
        public static void Frame(float seconds)
        {
            frame++;
            // Time.deltaTime follows the host's seconds with no cap here, while Unity limits it by
            // Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;
            List<Behaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (Behaviour b in fresh) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Behaviours()) if (b.started && Running(b)) Call(b, "Update");
            foreach (Routine r in routines.ToList())
                if (r.frame != frame && (r.wait == null || Time.time >= r.wait.Value)) Step(r);
            Flush();
            Input.touches = new Touch[0];
            Input.keys.Clear();
        }

        static List<Behaviour> Behaviours() { return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().Where(Running).ToList(); }
        static bool Running(Behaviour b) { return !b.destroyed && b.awoken && b.isEnabled && b.gameObject.activeInHierarchy; }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static void Call(Component c, string message)
        {
            if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(c.GetType(), message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static IEnumerable<GameObject> Hierarchy(GameObject g) { return new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Hierarchy(t.gameObject))); }

        static void Activate(GameObject root)
        {
            if (!isPlaying || root.asset || !root.activeInHierarchy) return;
            foreach (GameObject g in Hierarchy(root).Where(g => g.activeInHierarchy).ToList())
                foreach (Component c in g.components.ToList()) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.isEnabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (!isPlaying || g.asset || was == g.activeInHierarchy) return;
            if (!was) { Activate(g); return; }
            foreach (GameObject child in Hierarchy(g))
                foreach (Behaviour b in child.components.OfType<Behaviour>())
                {
                    StopCoroutines(b);
                    if (b.awoken && b.isEnabled) Call(b, "OnDisable");
                }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.isEnabled == value) return;
            b.isEnabled = value;
            if (!isPlaying || !b.awoken || b.gameObject.asset || !b.gameObject.activeInHierarchy) return;
            Call(b, value ? "OnEnable" : "OnDisable");
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = g;
            g.components.Add(c);
            foreach (FieldInfo f in Fields(type).Where(f => f.GetValue(c) == null))
            {
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (IsList(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            if (isPlaying && !g.asset) Wake(c);
            return c;
        }

        internal static void Destroy(Object o)
        {
            if (o == null) return;
            if (isPlaying) doomed.Add(o); else Remove(o);
        }

        static void Flush()
        {
            foreach (Object o in doomed.ToList()) Remove(o);
            doomed.Clear();
        }

        internal static void Remove(Object o)
        {
            if (o.destroyed) return;
            // A Transform passed to Destroy takes its whole GameObject with it here, whereas Unity
            // refuses to destroy a Transform and logs an error.
            if (o is Component c && !(o is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            else if (o is GameObject || o is Transform)
            {
                GameObject g = o is Transform t ? t.gameObject : (GameObject)o;
                g.transform.SetParent(null, false);
                foreach (GameObject part in Hierarchy(g).ToList())
                {
                    foreach (Component pc in part.components) { pc.destroyed = true; if (pc is MonoBehaviour m) StopCoroutines(m); }
                    part.destroyed = true;
                    scene.Remove(part);
                }
            }
            else o.destroyed = true;
        }

        internal static void MarkAsset(GameObject g)
        {
            foreach (GameObject part in Hierarchy(g)) { part.asset = true; scene.Remove(part); }
        }

        // Copies: serialized fields are copied, references inside the copied hierarchy point at the copies.
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            // Anything that is neither a GameObject nor a Component, such as a Material, comes
            // back as the original itself in this stub, while Unity returns a new copy.
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                {
                    foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
                    if (from is Behaviour fb) ((Behaviour)pair.Value).isEnabled = fb.isEnabled;
                }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag };
            g.SetActive(source.activeSelf);
            map[source] = g;
            map[source.transform] = g.transform;
            Transform t = g.transform;
            if (parent != null) { t.SetParent(parent, false); }
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.owner = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, t, map);
            return g;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (IsList(t))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) n.Add(CopyValue(item, map));
                return n;
            }
            if (t.IsClass && t != typeof(string))
            {
                object n = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in Fields(t)) f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || (t.IsClass && t.IsSerializable && !t.IsAbstract && !t.IsGenericType);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType))
                        yield return f;
        }

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float? wait; public int frame; }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            // Only WaitForSeconds delays a routine in this stub. Any other yielded value, a
            // Coroutine included, resumes it on the next frame, whereas Unity waits for a yielded
            // Coroutine to finish.
            r.wait = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : (float?)null;
        }

        internal static void StopCoroutines(Behaviour owner) { routines.RemoveAll(r => r.owner == (object)owner); }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, E }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>Input for the current frame; the host sets it, and it is cleared after the frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static void PressKey(KeyCode key) { keys.Add(key); }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
    }

    /// <summary>Scene loading is recorded for the host, which lays the scene out; no scene file is read.</summary>
    public static class Application
    {
        internal static string requested;
        internal static AsyncOperation pending;

        public static void LoadLevel(string name) { requested = name; pending = null; }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            requested = name;
            pending = new AsyncOperation();
            return pending;
        }

        /// <summary>The host's call: the scene asked for once it may be shown, or null.</summary>
        public static string TakeRequestedScene()
        {
            if (requested == null || (pending != null && !pending.allowSceneActivation)) return null;
            string name = requested;
            requested = null;
            pending = null;
            return name;
        }
    }

    public static class Debug
    {
        /// <summary>Where the log goes; nowhere unless the host sets it.</summary>
        public static System.IO.TextWriter output = System.IO.TextWriter.Null;
        public static void Log(object message) { output.WriteLine(message); }
        /// <summary>
        /// Every logged exception is also kept in Engine.Errors for the host, which Unity does not
        /// do.
        /// </summary>
        public static void LogException(Exception e) { Engine.Errors.Add(e); output.WriteLine(e); }
    }
}
