// Stand-in for the Unity engine's player loop: the world of objects, lifecycle messages, Instantiate's deep
// copy, deferred Destroy, coroutines and their yield instructions, Time, Resources, and UnityEvent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class World
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject r in roots.ToArray())
            {
                if (r.asset || r.destroyed) continue;
                foreach (GameObject g in Tree(r)) yield return g;
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
            {
                foreach (GameObject d in Tree(c.gameObject)) yield return d;
            }
        }

        internal static bool InWorld(GameObject g) { return g != null && g.InWorld; }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            (Type, string) key = (type, name);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(Component); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            return methods[key] = m;
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(target, args);
                // Any message method that returns an IEnumerator runs as a coroutine here, Awake
                // and Update included; Unity does this only for Start and some event messages,
                // such as the collision callbacks.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception ex)
            {
                Host.Error(ex is TargetInvocationException ? ex.InnerException : ex);
            }
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m != null) Call(c, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        internal static bool Live(GameObject g) { return g.InWorld && g.activeInHierarchy; }

        internal static void Refresh(GameObject g, Component only = null)
        {
            foreach (GameObject o in only != null ? new[] { g } : Tree(g).ToArray())
            {
                foreach (Component c in only != null ? new[] { only } : o.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (Live(o) && !c.awoken)
                    {
                        c.awoken = true;
                        Send(c, "Awake");
                    }
                    bool on = Live(o) && !(c is Behaviour b && !b.enabled);
                    if (on && !c.enabledSent)
                    {
                        c.enabledSent = true;
                        Send(c, "OnEnable");
                    }
                    else if (!on && c.enabledSent)
                    {
                        c.enabledSent = false;
                        Send(c, "OnDisable");
                    }
                }
                if (!Live(o))
                {
                    foreach (Coroutine co in coroutines.Where(co => co.owner.gameObject == o)) co.done = true;
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                GameObject[] tree = Tree(g).ToArray();
                g.SetActive(false);
                foreach (GameObject o in tree)
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        if (c.awoken) Send(c, "OnDestroy");
                        c.destroyed = true;
                    }
                    o.destroyed = true;
                }
                if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
                else roots.Remove(g);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform returns silently here; Unity logs an error telling the
                // caller to destroy the GameObject instead.
                if (c is Transform) return;
                if (c.enabledSent) Send(c, "OnDisable");
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                foreach (Coroutine co in coroutines.Where(co => co.owner == c)) co.done = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // Instantiate: copies the hierarchy of a GameObject (or a component's GameObject) with new component
        // instances, copying serialized fields and pointing references into the copied hierarchy at the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("Instantiate was given no object.");
            // Anything that is neither a GameObject nor a Component fails this cast with an
            // InvalidCastException; Unity's Instantiate also copies other objects, such as assets.
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, map);
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                CopyFields(from, pair.Value, map);
                if (from is Behaviour b) ((Behaviour)pair.Value)._enabled = b._enabled;
            }
            copy.name = src.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.asset = false;
            Refresh(copy);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.asset = true;
            g.tag = src.tag;
            g.layer = src.layer;
            g.SetActive(src.activeSelf);
            Transform t = g.transform, s = src.transform;
            t._localPosition = s._localPosition;
            t._localRotation = s._localRotation;
            t._localScale = s._localScale;
            if (s is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
            map[src] = g;
            map[s] = t;
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in s.children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.asset = false;
                cg.transform.SetParent(t, false);
            }
            return g;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(World).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
                }
            }
        }

        private static bool Serializable(Type type)
        {
            if (type.IsArray) return Serializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(type.GetGenericArguments()[0]);
            // Any struct passes here, so a struct field without [Serializable] is still copied;
            // Unity only serializes custom structs marked [Serializable] and leaves such a field
            // at its default in the copy.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType || typeof(Object).IsAssignableFrom(type)
                || typeof(UnityEventBase).IsAssignableFrom(type) || type.IsSerializable && !type.IsGenericType;
        }

        private static object CopyValue(object value, Dictionary<object, object> map, bool engine)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object m) ? m : o;
                case string _:
                    return value;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, engine), i);
                    return na;
                case IList l when value.GetType().IsGenericType:
                    IList nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object e in l) nl.Add(CopyValue(e, map, engine));
                    return nl;
                case UnityEventBase ev:
                    return ev.CloneRemapped(map);
            }
            Type type = value.GetType();
            // A [Serializable] struct of the scripts is copied field by field, as a class is: its references are remapped too.
            if (type.IsEnum || type.IsValueType && type.Assembly == typeof(int).Assembly || !type.IsSerializable || type.IsGenericType) return value;
            object copy = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map);
            return copy;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool done;
        private object _wait;
        private float _resumeAt;
        private int _lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            _stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame { get { return _wait is WaitForEndOfFrame; } }

        internal bool Ready(bool endOfFrame)
        {
            if (done || _lastFrame == Time.frameCount && !(endOfFrame && WaitsForEndOfFrame)) return false;
            if (endOfFrame != WaitsForEndOfFrame) return false;
            // A yielded Coroutine matches no case, so the step resumes on the next frame whether
            // or not that coroutine has finished; Unity waits until it ends.
            switch (_wait)
            {
                case WaitForSeconds _:
                    return Time.time >= _resumeAt - 1e-4f;
                case AsyncOperation op:
                    return op.isDone;
            }
            return true;
        }

        internal void Step()
        {
            _lastFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    done = true;
                    Host.Error(ex);
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    if (_stack.Count == 0) done = true;
                    continue;
                }
                _wait = top.Current;
                if (_wait is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                if (_wait is WaitForSeconds w) _resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object result;
        internal int readyFrame;
        public Object asset { get { return result; } }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step: 1/targetFrameRate, or 1/30 s when no positive rate is set (at 60 that is
        /// about 0.0167 s); in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    // The assets the host registers under a Resources path, and the files of the game's Resources folder.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<ResourceRequest> requests = new List<ResourceRequest>();
        private static readonly string Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object a)) return a;
            string file = System.IO.Path.Combine(Folder, path);
            // Only .txt files become TextAssets and .wav files AudioClips; Unity also loads other
            // kinds, such as .bytes and .json text, images and prefabs.
            if (System.IO.File.Exists(file + ".txt"))
            {
                a = new TextAsset { name = System.IO.Path.GetFileName(path), text = System.IO.File.ReadAllText(file + ".txt") };
            }
            else if (System.IO.File.Exists(file + ".wav"))
            {
                a = new AudioClip(System.IO.Path.GetFileName(path), WavLength(file + ".wav"));
            }
            if (a != null) assets[path] = a;
            return a;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest r = new ResourceRequest { result = Load(path), readyFrame = Time.frameCount + 1 };
            requests.Add(r);
            return r;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> all = assets.Where(p => p.Key.StartsWith(path + "/")).Select(p => p.Value).ToList();
            string dir = System.IO.Path.Combine(Folder, path);
            if (System.IO.Directory.Exists(dir))
            {
                foreach (string f in System.IO.Directory.GetFiles(dir))
                {
                    Object a = Load(path + "/" + System.IO.Path.GetFileNameWithoutExtension(f));
                    if (a != null && !all.Contains(a)) all.Add(a);
                }
            }
            return all.Where(type.IsInstanceOfType).ToArray();
        }

        /// <summary>
        /// Finishes at once and frees nothing; Unity unloads unused assets asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        private static float WavLength(string file)
        {
            byte[] b = System.IO.File.ReadAllBytes(file);
            int byteRate = b.Length >= 44 ? BitConverter.ToInt32(b, 28) : 0;
            return byteRate > 0 ? (b.Length - 44) / (float)byteRate : 1f;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneRemapped(Dictionary<object, object> map);

        internal static Delegate Remap(Delegate d, Dictionary<object, object> map)
        {
            return d.Target != null && map.TryGetValue(d.Target, out object t) ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction a in _listeners.ToArray()) a();
        }

        internal override UnityEventBase CloneRemapped(Dictionary<object, object> map)
        {
            UnityEvent e = (UnityEvent)MemberwiseClone();
            // Listeners added through AddListener are copied to the clone here, with their targets
            // remapped; in Unity they are not serialized, so an instantiated copy keeps only its
            // persistent listeners.
            e._listeners = _listeners.Select(l => (UnityAction)Remap(l, map)).ToList();
            return e;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Stand-in for Unity's scene manager: the scripts only import the namespace; the host loads the one scene.
    public static class SceneManager { }
}
