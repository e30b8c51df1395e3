// Part of the stand-in for the Unity engine (a plain stand-in: renders nothing, plays no sound).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    public class Object
    {
        string m_name = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => m_name; set => m_name = value; }

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.CloneRoot(go, out _);
            if (original is Component c)
            {
                Cloner.CloneRoot(c.gameObject, out var map);
                return (Object)map[c];
            }
            var copy = (Object)original.MemberwiseClone();
            Cloner.CopyFields(original, copy, new Dictionary<object, object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (!Host.pendingDestroy.Contains(obj)) Host.pendingDestroy.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal bool m_active = true;
        string m_tag = "Untagged";
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isPrefab;

        public GameObject(string name, params Type[] components)
            : this(name, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0, true)
        {
            if (components == null) return;
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal GameObject(string name, bool rect, bool addToScene)
        {
            this.name = name;
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            this.components.Add(m_transform);
            if (addToScene) Host.roots.Add(this);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag is not defined in
        /// its Tag Manager.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value; }
        public bool activeSelf => m_active;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !m_active) return false;
                var p = m_transform.m_parent;
                return p == null ? !isPrefab : p.m_gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            Host.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return null;
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Host.SyncScript(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = Reflect.Message(mb.GetType(), methodName);
                if (m == null) continue;
                received = true;
                var ps = m.GetParameters();
                object arg = value;
                if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                Reflect.Invoke(m, mb, ps.Length == 0 ? null : new[] { arg });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only an exact name match on an active object counts. Unity also treats a name containing
        /// '/' as a path through the hierarchy, which this search does not.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Host.AllObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A tag that no object carries gives null here, unlike Unity, which throws for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Host.AllObjects())
                if (go.m_tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.m_transform;
        public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }
        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName, null);
        public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) Host.SyncScript(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Reflect.Method(GetType(), methodName);
            if (m == null) throw new MissingMethodException(GetType().Name, methodName);
            return Begin((IEnumerator)Reflect.Invoke(m, this, null), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            return Begin(routine, null);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, methodName = methodName };
            co.stack.Push(routine);
            Host.coroutines.Add(co);
            Host.Step(co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var co in Host.coroutines.ToArray())
                if (co.owner == (object)this && co.methodName == methodName) Host.StopRoutine(co);
        }

        public void StopAllCoroutines()
        {
            foreach (var co in Host.coroutines.ToArray())
                if (co.owner == (object)this) Host.StopRoutine(co);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int lastFrame;
        internal double waitUntil;
        internal Coroutine waitFor;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Reflection lookups (cached per type): life-cycle methods and SendMessage receivers, any visibility, base types too.
    static class Reflect
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Find(Type type, string name, bool allowOneParam)
        {
            if (cache.TryGetValue((type, name, allowOneParam), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= (allowOneParam ? 1 : 0)) { found = m; break; }
            cache[(type, name, allowOneParam)] = found;
            return found;
        }

        internal static MethodInfo Method(Type type, string name) => Find(type, name, false);
        internal static MethodInfo Message(Type type, string name) => Find(type, name, true);

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            var result = Invoke(m, mb, null);
            if (result is IEnumerator routine && name == "Start") mb.StartCoroutine(routine);
        }
    }

    // Object.Instantiate: deep copy of a hierarchy, references inside it pointed at the copies.
    static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject CloneRoot(GameObject original, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var copy = CloneTree(original, map, pairs);
            copy.name = original.name + "(Clone)";
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            Host.roots.Add(copy);
            Host.Sync(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, false);
            go.tag = src.tag;
            go.m_active = src.m_active;
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                Component d;
                if (c is Transform) d = go.transform;
                else
                {
                    d = (Component)Activator.CreateInstance(c.GetType(), true);
                    d.m_gameObject = go;
                    go.components.Add(d);
                }
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var child in src.transform.children)
            {
                if (child.destroyed) continue;
                var cc = CloneTree(child.gameObject, map, pairs);
                cc.transform.m_parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>
        /// Unity copies only serialized fields. Here every instance field of any visibility is
        /// copied unless it is [NonSerialized] or readonly. Plain class instances, and collections
        /// other than arrays and List&lt;T&gt;, are shared with the original rather than copied.
        /// </summary>
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
#pragma warning disable SYSLIB0050 // [NonSerialized] marks the stand-in's own bookkeeping links
                    if ((f.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) == 0) f.SetValue(dst, Remap(f.GetValue(src), map));
#pragma warning restore SYSLIB0050
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object && map.TryGetValue(value, out var copy)) return copy;
            if (value is Array arr)
            {
                var a = (Array)arr.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            var vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)value) list.Add(Remap(e, map));
                return list;
            }
            return value;
        }
    }
}
