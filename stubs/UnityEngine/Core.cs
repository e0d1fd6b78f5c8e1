// Part of the stand-in for the Unity engine (not rebuilt): objects, game objects, components, transforms, behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = System.Threading.Interlocked.Increment(ref nextId);
        string mName = "";
        internal bool destroyed;

        public virtual string name { get { return mName; } set { mName = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { if ((object)obj != null) PlayerLoop.ScheduleDestroy(obj, 0f); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its root here, so the whole tree is kept, whereas Unity applies
            // DontDestroyOnLoad only to root objects and logs a warning for a child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

        internal Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = System.Threading.Interlocked.Increment(ref nextId);
            return copy;
        }

        static Object Clone(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
            foreach (Object o in map.Values) if (o is MonoBehaviour mb) PlayerLoop.Track(mb);
            PlayerLoop.Activate(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            go.layer = src.layer;
            go.tag = src.tag;
            go.activeFlag = src.activeFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParentSilently(go.transform);
            }
            return go;
        }

        // Copies the serialized fields (public or [SerializeField]), remapping references into the cloned hierarchy.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is GameObject) return;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // Each UnityEvent field comes out as a fresh, empty event, so the clone loses the
            // listeners set on the original, whereas Unity's Instantiate copies an event's
            // persistent listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType(), true);
            if (value is Array a && !a.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values pass through unchanged, so an instance of a [Serializable] class held
            // in a field or a list is shared by original and clone, whereas Unity copies its
            // contents into a new instance.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool keepOnLoad;

        public Transform transform { get; private set; }
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when the tag is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            PlayerLoop.Register(this);
            if (components != null)
                foreach (Type t in components)
                    if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return !destroyed && activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeFlag = value;
            if (parentActive)
            {
                if (value) PlayerLoop.Activate(this);
                else PlayerLoop.Deactivate(this);
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = transform;
            t.gameObject = this;
            t.TakeOver(old);
            components[components.IndexOf(old)] = t;
            transform = t;
            old.destroyed = true;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && !req.m_Type0.IsAbstract && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb) PlayerLoop.Added(mb);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T x && !c.destroyed) list.Add(x);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        // Calls the named method with the value on each script of this object, as a message from the Android side
        // (UnityPlayer.UnitySendMessage) reaches it; an exception in it is logged, as in Unity.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = PlayerLoop.FindMethod(b.GetType(), methodName);
                // When no script has the method, nothing is logged, whereas Unity's SendMessage by
                // default logs an error that the message had no receiver.
                if (m == null || m.GetParameters().Length != 1) continue;
                try { m.Invoke(b, new[] { value }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        internal void TakeOver(Transform old)
        {
            m_LocalPosition = old.m_LocalPosition; m_LocalRotation = old.m_LocalRotation; m_LocalScale = old.m_LocalScale;
            parentT = old.parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform c in children) c.parentT = this;
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 position
        {
            get { return parentT == null ? m_LocalPosition : parentT.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? m_LocalRotation : parentT.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentT == null ? m_LocalScale : Vector3.Scale(parentT.lossyScale, m_LocalScale); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
        }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        internal void SetParentSilently(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // Nothing stops p from being this transform or one of its descendants, whereas Unity
            // refuses a parent that would make a loop in the hierarchy.
            if (p == parentT) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            SetParentSilently(p);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(ps.x != 0 ? scale.x / ps.x : 0, ps.y != 0 ? scale.y / ps.y : 0, ps.z != 0 ? scale.z / ps.z : 0);
            }
            bool isActive = gameObject.activeInHierarchy;
            if (isActive && !wasActive) PlayerLoop.Activate(gameObject);
            else if (wasActive && !isActive) PlayerLoop.Deactivate(gameObject);
        }

        List<Transform> Siblings() { return parentT != null ? parentT.children : null; }
        public void SetSiblingIndex(int index)
        {
            var s = Siblings();
            // A transform without a parent keeps its place, since root objects sit in no list
            // here, whereas Unity reorders the root objects of the scene.
            if (s == null) return;
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // Finds a child by name or by a slash-separated path below this transform.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part == "") continue;
                if (part == "..") { t = t.parentT; if (t == null) return null; continue; }
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // Anchors and pivot are not kept, so this is simply localPosition's x and y, whereas
            // in Unity the two differ whenever the anchors sit away from the parent's pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) PlayerLoop.EnabledChanged(mb);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvoke(this); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            PlayerLoop.CallMessage(so, "Awake");
            PlayerLoop.CallMessage(so, "OnEnable");
            return so;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only one required type is held, whereas Unity's RequireComponent also takes two or three
        /// types, kept in m_Type1 and m_Type2.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
