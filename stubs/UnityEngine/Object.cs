// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// Destroyed objects compare equal to null; activation sends Awake/OnEnable/OnDisable; Instantiate copies a
// hierarchy and re-points the references that lie inside it. The frame loop lives in PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] string m_name = "";

        public string name { get { return m_name; } set { m_name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { if (obj) PlayerLoop.s_toDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(); }
        /// <summary>
        /// Does nothing here because there is no scene loading. In Unity it keeps the object alive
        /// when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }
        internal virtual void DestroyNow() { m_destroyed = true; }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in PlayerLoop.s_objects)
            {
                T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found != null) return found;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // The original is cast to GameObject, so passing a component throws
            // InvalidCastException here. Unity clones the component's whole GameObject and returns
            // the matching component.
            return (T)(Object)Cloner.Clone((GameObject)(Object)original, null, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Cloner.Clone((GameObject)(Object)original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_activeSelf = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            PlayerLoop.s_objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf) return false;
                Transform p = transform.m_parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            PlayerLoop.ActivityChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                // A UI object's transform is its RectTransform: swap it in place.
                Transform old = transform;
                RectTransform rt = new RectTransform();
                rt.m_gameObject = this;
                rt.CopyFrom(old);
                m_components[0] = rt;
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                PlayerLoop.s_behaviours.Add(mb);
                if (activeInHierarchy) mb.Activate();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components) if (c is T t && c) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components) if (type.IsInstanceOfType(c) && c) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components) if (c is T t && c) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Names are compared exactly, so a path with slashes matches nothing here, whereas
            // Unity walks the hierarchy along such a path.
            foreach (GameObject go in PlayerLoop.s_objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb) continue;
                MethodInfo m = Messages.Find(mb.GetType(), methodName, value != null);
                if (m == null) continue;
                received = true;
                Messages.Call(mb, m, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            if (activeInHierarchy) PlayerLoop.Deactivate(this);
            foreach (Transform child in transform) child.gameObject.DestroyNow();
            foreach (Component c in m_components) c.m_destroyed = true;
            transform.Detach();
            m_destroyed = true;
            PlayerLoop.s_objects.Remove(this);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public new string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }

        internal override void DestroyNow()
        {
            if (this is Transform) { m_gameObject.DestroyNow(); return; }
            if (this is MonoBehaviour mb && m_gameObject.activeInHierarchy) mb.Deactivate();
            m_gameObject.m_components.Remove(this);
            m_destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
                {
                    if (value) mb.Activate(); else mb.Deactivate();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken, m_onEnabled, m_started;

        internal void Activate()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Messages.Send(this, "Awake");
            }
            if (enabled && !m_onEnabled && !m_destroyed && gameObject.activeInHierarchy)
            {
                m_onEnabled = true;
                Messages.Send(this, "OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (m_onEnabled)
            {
                m_onEnabled = false;
                Messages.Send(this, "OnDisable");
            }
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.s_invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, at = Time.time + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            PlayerLoop.s_coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value != null);
            return StartCoroutine((IEnumerator)Messages.Call(this, m, value));
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in PlayerLoop.s_coroutines) if (c.owner == this) c.done = true;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done, endOfFrame;
        internal int frame;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Step()
        {
            if (done) return;
            if (!routine.MoveNext()) { done = true; return; }
            object wait = routine.Current;
            frame = PlayerLoop.frameCount;
            endOfFrame = wait is WaitForEndOfFrame;
            resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_localPosition;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        public Transform transform { get { return this; } }
        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 position
        {
            // World position is the parent's position plus the local one; the parent's rotation
            // and scale are ignored. Unity applies both, so a rotated or scaled parent gives
            // different results. For example, a child at local (1, 0, 0) under a parent at (5, 0,
            // 0) scaled by 2 is at (6, 0, 0) here and at (7, 0, 0) in Unity.
            get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
            set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
        }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        /// <summary>
        /// World rotation is the local rotation unchanged. Unity composes it with every parent's
        /// rotation, so the two differ under any rotated parent.
        /// </summary>
        public Quaternion rotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public Transform GetChild(int index) { return m_children[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            Detach();
            m_parent = newParent;
            if (newParent != null) newParent.m_children.Add(this);
            // Only position is kept when worldPositionStays is true. Unity also preserves the
            // world rotation and scale.
            if (worldPositionStays) position = world;
            PlayerLoop.ActivityChanged(gameObject, was);
        }

        internal void Detach()
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = null;
        }

        internal void CopyFrom(Transform other)
        {
            m_localPosition = other.m_localPosition;
            m_localRotation = other.m_localRotation;
            m_localScale = other.m_localScale;
            m_parent = other.m_parent;
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(other)] = this;
            m_children.AddRange(other.m_children);
            foreach (Transform c in m_children) c.m_parent = this;
        }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;

        public Vector2 anchoredPosition
        {
            get { return (offsetMin + offsetMax) * 0.5f; }
            set
            {
                Vector2 delta = value - anchoredPosition;
                offsetMin += delta;
                offsetMax += delta;
            }
        }
    }

    /// <summary>Finds and calls the engine's messages by name, public or not, as Unity does.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The method of that name, the overload without a parameter first unless an argument is given.</summary>
        internal static MethodInfo Find(Type type, string name, bool withArgument = false)
        {
            if (s_cache.TryGetValue((type, name + withArgument), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name != name || count > 1) continue;
                    if (found == null || count == (withArgument ? 1 : 0)) found = m;
                }
            }
            s_cache[(type, name + withArgument)] = found;
            return found;
        }

        internal static object Call(MonoBehaviour target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static bool Send(MonoBehaviour target, string name, object value = null)
        {
            MethodInfo m = Find(target.GetType(), name, value != null);
            if (m == null) return false;
            Call(target, m, value);
            return true;
        }
    }

    /// <summary>Instantiate's copy: objects, children and components, with serialized fields copied.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (original.m_activeSelf)
            {
                copy.m_activeSelf = true;
                PlayerLoop.ActivityChanged(copy, false);
            }
            return copy;
        }

        static GameObject CopyObjects(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.m_activeSelf = false;
            map[original] = copy;
            Transform t = original.transform;
            if (t is RectTransform rt)
            {
                RectTransform crt = (RectTransform)copy.AddComponent(typeof(RectTransform));
                crt.offsetMin = rt.offsetMin;
                crt.offsetMax = rt.offsetMax;
            }
            copy.transform.localPosition = t.localPosition;
            copy.transform.localRotation = t.localRotation;
            copy.transform.localScale = t.localScale;
            map[t] = copy.transform;
            foreach (Component c in original.m_components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                if (cc is MonoBehaviour mb) PlayerLoop.s_behaviours.Add(mb);
                map[c] = cc;
            }
            foreach (Transform child in t)
            {
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.m_activeSelf = child.gameObject.m_activeSelf;
                childCopy.transform.m_parent = copy.transform;
                copy.transform.m_children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            // Plain objects that are not engine Objects, arrays or generic lists are shared by
            // reference between original and clone. Unity's Instantiate gives a clone its own copy
            // of each [Serializable] class field.
            return value;
        }
    }
}
