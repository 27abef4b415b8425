// Stand-in for UnityEngine's object model: Object (destroyed objects equal null), GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform, ScriptableObject and the serialization attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class SerializeReference : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName; public string menuName; public int order; }

    public class Object
    {
        internal bool destroyed;
        string objName;
        public virtual string name { get => objName; set => objName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && destroyed);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t > 0f) { Engine.DestroyLater(obj, t); return; }
            Engine.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) { if (!(obj is null)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => (T)Cloner.Clone(original, parent, worldPositionStays, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloner.Clone(original, null, false, position, rotation, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Cloner.Clone(original, parent, false, position, rotation, true);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
            => Engine.AllSceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToArray();
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This builds the object with new T() and sends it no Awake or OnEnable, which Unity sends
        /// to a new ScriptableObject. The new() constraint is also not part of Unity's method.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroy;
        internal bool isAsset;
        internal Transform transformValue;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            transformValue = rect ? new RectTransform() : new Transform();
            transformValue.gameObjectValue = this;
            this.components.Add(transformValue);
            isAsset = Engine.BuildingAssets;
            if (!isAsset) Engine.RegisterRoot(this);
            foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => transformValue;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This is always the active scene; Unity gives the scene the object belongs to, such as
        /// the one DontDestroyOnLoad moves it into.
        /// </summary>
        public UnityEngine.SceneManagement.Scene scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        /// <summary>
        /// Any string is compared as it is; Unity reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == typeof(RectTransform))
            {
                if (transformValue is RectTransform r) return r;
                var rt = new RectTransform();
                rt.CopyFrom(transformValue);
                components[components.IndexOf(transformValue)] = rt;
                transformValue = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObjectValue = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public Component GetComponent(string typeName) => components.FirstOrDefault(c => c.GetType().Name == typeName && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => transformValue.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transformValue.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transformValue.GetComponentInParent<T>();
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null; }

        public static GameObject Find(string name)
        {
            // A leading slash is trimmed away, so "/A/B" finds B under A anywhere in the
            // hierarchy; in Unity a leading slash limits the search to root objects.
            string[] parts = name.Trim('/').Split('/');
            foreach (var root in Engine.AllSceneObjects().ToList())
                foreach (var t in root.transform.SelfAndDescendants())
                {
                    if (!t.gameObject.activeInHierarchy || t.name != parts[parts.Length - 1]) continue;
                    var p = t; bool ok = true;
                    for (int i = parts.Length - 2; i >= 0 && ok; i--) { p = p.parent; ok = p != null && p.name == parts[i]; }
                    if (ok) return t.gameObject;
                }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => Engine.AllSceneObjects().SelectMany(r => r.transform.SelfAndDescendants()).Select(t => t.gameObject)
                .Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;
        public GameObject gameObject => gameObjectValue;
        public Transform transform => gameObjectValue?.transformValue;
        public override string name { get => gameObjectValue?.name; set { if (gameObjectValue != null) gameObjectValue.name = value; } }
        public string tag { get => gameObjectValue.tag; set => gameObjectValue.tag = value; }
        public bool CompareTag(string t) => gameObjectValue.tag == t;
        public T GetComponent<T>() => gameObjectValue.GetComponent<T>();
        public Component GetComponent(Type t) => gameObjectValue.GetComponent(t);
        public T[] GetComponents<T>() => gameObjectValue.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null; }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (gameObjectValue != null && gameObjectValue.activeInHierarchy) Engine.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObjectValue != null && gameObjectValue.activeInHierarchy;
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal bool done;
        internal MonoBehaviour owner;
    }
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitUntil : YieldInstruction { internal Func<bool> pred; public WaitUntil(Func<bool> pred) { this.pred = pred; } }
    public class WaitWhile : YieldInstruction { internal Func<bool> pred; public WaitWhile(Func<bool> pred) { this.pred = pred; } }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }
        public void StopCoroutine(Coroutine routine) { routine.done = true; coroutines.Remove(routine); }
        /// <summary>
        /// Invoke runs as a coroutine on this behaviour here, so StopAllCoroutines ends it. Unity
        /// keeps Invoke calls apart from coroutines and cancels them with CancelInvoke.
        /// </summary>
        public void Invoke(string method, float time) => Engine.StartCoroutine(this, InvokeLater(method, time));
        IEnumerator InvokeLater(string method, float time)
        {
            yield return new WaitForSeconds(time);
            GetType().GetMethod(method, Engine.AnyInstance)?.Invoke(this, null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] internal Vector3 localPositionValue;
        [SerializeField] internal Vector3 localScaleValue = Vector3.one;
        [SerializeField] internal Quaternion localRotationValue = Quaternion.identity;

        internal void CopyFrom(Transform t)
        {
            gameObjectValue = t.gameObjectValue; parentValue = t.parentValue; children.AddRange(t.children);
            localPositionValue = t.localPositionValue; localScaleValue = t.localScaleValue; localRotationValue = t.localRotationValue;
            foreach (var c in children) c.parentValue = this;
            if (parentValue != null) parentValue.children[parentValue.children.IndexOf(t)] = this;
        }

        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public void SetSiblingIndex(int i) { if (parentValue == null) return; var l = parentValue.children; l.Remove(this); l.Insert(Math.Min(Math.Max(i, 0), l.Count), this); }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is null && parentValue is null) return;
            // worldPositionStays keeps only the world position here; Unity also keeps the world
            // rotation and scale.
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.UnregisterRoot(gameObject);
            parentValue = p;
            if (p != null) p.children.Add(this); else Engine.RegisterRoot(gameObject);
            if (worldPositionStays) position = world;
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Engine.ActiveChanged(gameObject, nowActive);
        }

        // Positions compose by translation only (rotation and scale are kept, not applied to children).
        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Vector3 position
        {
            get => parentValue == null ? localPositionValue : parentValue.position + localPositionValue;
            set => localPositionValue = parentValue == null ? value : value - parentValue.position;
        }
        public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }
        public Vector3 lossyScale => parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);
        /// <summary>
        /// This is the local rotation; Unity's rotation is in world space, so the two differ under
        /// a rotated parent.
        /// </summary>
        public Quaternion rotation { get => localRotationValue; set => localRotationValue = value; }
        public void Translate(Vector3 d) => position += d;
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var c in children.ToList()) foreach (var d in c.SelfAndDescendants()) yield return d;
        }
        internal new T GetComponentInChildren<T>(bool includeInactive)
            => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        internal new T[] GetComponentsInChildren<T>(bool includeInactive)
            => SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        internal new T GetComponentInParent<T>()
        {
            for (var t = this; t != null; t = t.parentValue) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        /// <summary>
        /// This is just the x and y of localPosition, with no anchors; in Unity it is measured from
        /// the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect; Vector3 p = position;
            corners[0] = p + new Vector3(r.x, r.y); corners[1] = p + new Vector3(r.x, r.yMax);
            corners[2] = p + new Vector3(r.xMax, r.yMax); corners[3] = p + new Vector3(r.xMax, r.y);
        }
    }
}
