// Stand-in for the Unity engine (no Unity here): the object tree, components, the MonoBehaviour
// lifecycle and the frame loop that the host (the example, a test) drives with EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string mName = "";

        public virtual string name { get { return mName; } set { mName = value; } }

        private static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)EngineHost.Clone(original, parent);
        public static void DestroyImmediate(Object obj) => EngineHost.DestroyObject(obj);
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        private bool mActive = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool isRoot)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (isRoot)
                EngineHost.roots.Add(this);
        }

        public GameObject gameObject => this;

        /// <summary>The first active object of that name in the scene.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in EngineHost.roots.ToList())
            {
                Transform found = root.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == name);
                if (found)
                    return found.gameObject;
            }
            return null;
        }
        public bool activeSelf => mActive;
        public bool activeInHierarchy => mActive && !destroyed && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !isAsset);

        public void SetActive(bool value)
        {
            if (mActive == value)
                return;
            mActive = value;
            if (activeInHierarchy)
                EngineHost.Awaken(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour mb)
                mb.RunAwake();
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c)
                    return (T)(object)c;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>()
        {
            var result = new List<T>();
            if (activeInHierarchy)
                Collect(this, result);
            return result.ToArray();
        }
        internal List<Component> GetComponentsInChildrenAll()
        {
            var result = new List<Component>(components);
            foreach (Transform child in transform.children)
                result.AddRange(child.gameObject.GetComponentsInChildrenAll());
            return result;
        }

        private static void Collect<T>(GameObject go, List<T> result)
        {
            result.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Collect(child.gameObject, result);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject mGameObject;
        public GameObject gameObject { get { return mGameObject; } internal set { mGameObject = value; } }
        public Transform transform => mGameObject.transform;
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => mGameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => mGameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        internal void Call(string method)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, null);
                    return;
                }
            }
        }

        internal void RunAwake()
        {
            if (awoken)
                return;
            awoken = true;
            Call("Awake");
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] private Transform mParent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent => mParent;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (mParent)
                mParent.children.Remove(this);
            else
                EngineHost.roots.Remove(gameObject);
            mParent = newParent;
            if (newParent)
                newParent.children.Add(this);
            else
                EngineHost.roots.Add(gameObject);
            if (worldPositionStays)
                position = world;
            if (gameObject.activeInHierarchy)
                EngineHost.Awaken(gameObject);
        }

        internal void AttachTo(Transform newParent)
        {
            mParent = newParent;
            newParent.children.Add(this);
        }

        public Vector3 lossyScale => mParent ? Vector3.Scale(mParent.lossyScale, localScale) : localScale;

        public Vector3 position
        {
            get { return mParent ? mParent.position + Vector3.Scale(mParent.lossyScale, localPosition) : localPosition; }
            set
            {
                if (!mParent)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = mParent.lossyScale, offset = value - mParent.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, scale.z == 0 ? 0 : offset.z / scale.z);
            }
        }

        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        /// <summary>The pivot's place measured from the anchors' reference point in the parent's rect.</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y) - AnchorReference(); }
            set { Vector2 at = value + AnchorReference(); localPosition = new Vector3(at.x, at.y, localPosition.z); }
        }

        private Vector2 AnchorReference()
        {
            if (!(parent is RectTransform p))
                return Vector2.zero;
            Rect r = p.rect;
            float ax = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x, ay = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
            return new Vector2(r.x + r.width * ax, r.y + r.height * ay);
        }

        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }

    /// <summary>
    /// The engine's part, played by the host: runs frames, builds copies, destroys, and keeps the scene.
    /// </summary>
    public static class EngineHost
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static event Action BeforeReset;

        /// <summary>Runs one frame: Start for scripts that have not started, then every Update.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    mb.Call("Start");
                }
            foreach (MonoBehaviour mb in live)
                if (Runs(mb) && mb.started)
                    mb.Call("Update");
            Input.EndFrame();
        }

        public static void RunFrames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++)
                RunFrame(deltaTime);
        }

        /// <summary>Clears the scene, the clock and the input, for a new scene.</summary>
        public static void Reset()
        {
            BeforeReset?.Invoke();
            foreach (GameObject go in roots.ToList())
                DestroyObject(go);
            roots.Clear();
            Time.frameCount = 0;
            Input.Reset();
        }

        private static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToList())
                result.AddRange(root.GetComponentsInChildren<MonoBehaviour>());
            return result;
        }

        internal static void Awaken(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                    mb.RunAwake();
        }

        internal static void DestroyObject(Object obj)
        {
            if (!obj)
                return;
            if (obj is Component component && !(obj is Transform))
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour mb && mb.awoken)
                    mb.Call("OnDestroy");
                return;
            }
            GameObject go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null)
            {
                obj.destroyed = true;
                return;
            }
            // OnDestroy runs, parent first, while the whole tree is still there; then it goes.
            List<Component> all = go.GetComponentsInChildrenAll();
            foreach (MonoBehaviour mb in all.OfType<MonoBehaviour>())
                if (mb.awoken && !mb.destroyed)
                    mb.Call("OnDestroy");
            foreach (Component c in all)
            {
                c.destroyed = true;
                c.gameObject.destroyed = true;
            }
            if (go.transform.parent)
                go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject || original is Component)
            {
                GameObject source = original as GameObject ?? ((Component)original).gameObject;
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                GameObject copy = CopyTree(source, map);
                foreach (KeyValuePair<object, object> pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform))
                        CopyFields(c, (Component)pair.Value, map);
                foreach (KeyValuePair<object, object> pair in map.ToList())
                    if (pair.Key is Transform t)
                        CopyFields(t, (Component)pair.Value, map);
                copy.transform.SetParent(parent, false);
                return (Object)map[original];
            }
            return (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false);
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    var clone = (Component)Activator.CreateInstance(c.GetType());
                    clone.gameObject = copy;
                    copy.components.Add(clone);
                    map[c] = clone;
                }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.AttachTo(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
