// Stand-in for the Unity player loop, which the host drives: object registry, Awake/OnEnable/Start/Update/
// LateUpdate/OnDisable/OnDestroy, coroutines, end-of-frame Destroy, scene loading and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(Object obj, float at)> delayedDestroy = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int loading;
        static readonly Queue<(string name, AsyncOperation op)> sceneRequests = new Queue<(string, AsyncOperation)>();

        /// <summary>The scenes the host can build, by name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string ActiveScene { get; private set; } = "";
        /// <summary>While true, new GameObjects are prefab assets: outside every scene, never awakened.</summary>
        public static bool BuildingAssets;
        public static bool QuitRequested;
        public static Action<string> LogSink = Console.WriteLine;
        public static readonly List<string> Log = new List<string>();
        /// <summary>Runs at the start of the next frame, before Update (the host's pointer events).</summary>
        public static readonly List<Action> BeforeUpdate = new List<Action>();
        public static event Action UpdateTick, LateTick;

        public static void Write(string line) { Log.Add(line); LogSink?.Invoke(line); }

        /// <summary>Forgets every object and scene: a new start of the player (tests begin here).</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToList()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); awoken.Clear(); started.Clear(); pendingAwake.Clear(); pendingDestroy.Clear();
            delayedDestroy.Clear(); coroutines.Clear(); sceneRequests.Clear(); BeforeUpdate.Clear(); Log.Clear();
            loading = 0; ActiveScene = ""; QuitRequested = false; BuildingAssets = false;
            Time.Reset(); Input.Reset(); Screen.Reset();
            Application.targetFrameRate = -1; QualitySettings.vSyncCount = 1;
            UnityEngine.Localization.Settings.LocalizationSettings.Reset(); DarkTonic.MasterAudio.MasterAudio.Reset();
            ResetHooks?.Invoke();
        }
        public static event Action ResetHooks;

        internal static void RegisterRoot(GameObject g) { if (!g.isAsset && !roots.Contains(g)) roots.Add(g); }
        internal static void UnregisterRoot(GameObject g) => roots.Remove(g);
        public static IEnumerable<GameObject> AllSceneObjects() => roots.Where(r => !r.destroyed);
        public static IEnumerable<GameObject> AllObjects() => AllSceneObjects().SelectMany(r => r.transform.SelfAndDescendants()).Select(t => t.gameObject);

        // ---- messages ----
        static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && k != typeof(MonoBehaviour) && m == null; k = k.BaseType)
                m = k.GetMethod(name, AnyInstance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(t, name)] = m;
        }
        public static void Send(Component c, string name)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return;
            try
            {
                var r = m.Invoke(c, null);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }
        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception ex) { Debug.LogException(ex); }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.gameObject.isAsset) return;
            behaviours.Add(mb);
            if (loading > 0) { pendingAwake.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !awoken.Add(mb)) return;
            Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }
        public static void BeginLoad() => loading++;
        public static void EndLoad()
        {
            if (--loading > 0) return;
            var list = pendingAwake.ToList(); pendingAwake.Clear();
            foreach (var c in list) if (c is MonoBehaviour mb && !mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            var list = g.transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy == active)
                .SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in list)
            {
                if (mb.destroyed) continue;
                if (active)
                {
                    if (loading > 0 && pendingAwake.Contains(mb)) continue;
                    if (!awoken.Contains(mb)) Wake(mb);
                    else if (mb.enabled) Send(mb, "OnEnable");
                }
                else if (awoken.Contains(mb))
                {
                    if (mb.enabled) Send(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
        }
        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour mb) || !awoken.Contains(mb)) return;
            Send(mb, value ? "OnEnable" : "OnDisable");
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o) { if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o); }
        internal static void DestroyLater(Object o, float t) => delayedDestroy.Add((o, Time.time + t));
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                bool wasActive = g.activeInHierarchy;
                foreach (var t in g.transform.SelfAndDescendants().Reverse().ToList())
                    foreach (var c in t.gameObject.components.ToList()) DestroyComponent(c, wasActive && t.gameObject.activeInHierarchy);
                foreach (var t in g.transform.SelfAndDescendants().ToList()) t.gameObject.destroyed = true;
                if (g.transform.parentValue != null) g.transform.parentValue.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (o is Transform tr) DestroyNow(tr.gameObject);
            else if (o is Component c)
            {
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
                c.gameObject?.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (awoken.Contains(mb))
                {
                    if (active && mb.enabled) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                mb.StopAllCoroutines();
                behaviours.Remove(mb); awoken.Remove(mb); started.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            if (routine == null) { co.done = true; return co; }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                co.done = true; return co;
            }
            co.stack.Push(routine);
            owner.coroutines.Add(co); coroutines.Add(co);
            Advance(co);
            return co;
        }
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; break; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; break; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                int frame = Time.frameCount;
                float at = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
                float rt = y is WaitForSecondsRealtime wr ? Time.unscaledTime + wr.seconds : 0f;
                // WaitForEndOfFrame falls to the last case here, so it resumes on the next frame;
                // Unity resumes it at the end of the same frame, after rendering.
                Func<bool> ready = y switch
                {
                    WaitForSeconds _ => () => Time.time >= at,
                    WaitForSecondsRealtime _ => () => Time.unscaledTime >= rt,
                    Coroutine c => () => c.done,
                    WaitUntil u => u.pred,
                    WaitWhile ww => () => !ww.pred(),
                    AsyncOperation op => () => op.isDone,
                    _ => () => Time.frameCount > frame,
                };
                co.waiting = ready;
                break;
            }
            if (co.done) { co.owner.coroutines.Remove(co); coroutines.Remove(co); }
        }
        static void TickCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed) { coroutines.Remove(co); continue; }
                if (co.waiting is Func<bool> ready && ready()) { co.waiting = null; Advance(co); }
            }
        }

        // ---- scenes ----
        internal static void RequestScene(string name, AsyncOperation op) => sceneRequests.Enqueue((name, op));
        public static void LoadSceneNow(string name)
        {
            if (!Scenes.TryGetValue(name, out var build)) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (var r in roots.ToList()) if (!r.dontDestroy) DestroyNow(r);
            ActiveScene = name;
            Write($"[Scene] {name}");
            BeginLoad();
            try { build(); }
            catch (Exception ex) { Debug.LogException(ex); }
            finally { EndLoad(); }
        }

        // ---- the frame ----
        public static void Step(float dt)
        {
            Time.Advance(dt);
            foreach (var a in BeforeUpdate.ToList()) Guard(a);
            BeforeUpdate.Clear();
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.isActiveAndEnabled && awoken.Contains(mb) && started.Add(mb)) Send(mb, "Start");
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.isActiveAndEnabled && started.Contains(mb)) Send(mb, "Update");
            TickCoroutines();
            Guard(() => UpdateTick?.Invoke());
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.isActiveAndEnabled && started.Contains(mb)) Send(mb, "LateUpdate");
            Guard(() => LateTick?.Invoke());
            foreach (var d in delayedDestroy.Where(d => Time.time >= d.at).ToList()) { delayedDestroy.Remove(d); QueueDestroy(d.obj); }
            while (pendingDestroy.Count > 0) { var o = pendingDestroy[0]; pendingDestroy.RemoveAt(0); DestroyNow(o); }
            while (sceneRequests.Count > 0)
            {
                var (name, op) = sceneRequests.Dequeue();
                LoadSceneNow(name);
                if (op != null) op.Finish();
            }
            Input.EndFrame();
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent here, and every object stays alive; Unity goes on to
            // send OnDisable and OnDestroy as it tears the scene down.
            foreach (var mb in behaviours.ToList()) if (awoken.Contains(mb)) Send(mb, "OnApplicationQuit");
            QuitRequested = true;
        }
    }

    /// <summary>Instantiate: clones a GameObject and its children with their serialized fields.</summary>
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldStays, Vector3 pos, Quaternion rot, bool setPos = false)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                // A non-GameObject, such as a ScriptableObject, is copied field by field. Its name
                // sits in a private field that is not marked SerializeField, so Serialized skips
                // it and the clone's name is null; Unity names the clone after the original with
                // "(Clone)" added.
                return (Object)CopyValue(original, new Dictionary<object, object>(), true);
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool assets = Engine.BuildingAssets; Engine.BuildingAssets = false;
            Engine.BeginLoad();
            try
            {
                var root = Structure(src, null, map);
                root.name = src.name + "(Clone)";
                foreach (var kv in map.ToList())
                    if (kv.Key is Component c) CopyFields(c, (Component)kv.Value, map);
                if (parent != null) root.transform.SetParent(parent, worldStays);
                if (setPos) { root.transform.position = pos; root.transform.rotation = rot; }
                return original is GameObject ? root : (Object)map[original];
            }
            finally { Engine.EndLoad(); Engine.BuildingAssets = assets; }
        }

        static GameObject Structure(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.tag = src.tag; g.layer = src.layer; g.activeSelfValue = src.activeSelfValue;
            map[src] = g; map[src.transform] = g.transform;
            if (parent != null)
            {
                Engine.UnregisterRoot(g);
                g.transform.parentValue = parent; parent.children.Add(g.transform);
            }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObjectValue = g; g.components.Add(n);
                map[c] = n;
                Engine.ComponentAdded(n);
            }
            foreach (var child in src.transform.children) Structure(child.gameObject, g.transform, map);
            return g;
        }

        static IEnumerable<FieldInfo> Serialized(Type t)
        {
            for (var k = t; k != null && k != typeof(Object) && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference))))
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Serialized(from.GetType()))
            {
                var v = f.GetValue(from);
                if (v is Delegate || (v != null && IsUncopied(v.GetType()))) continue;
                f.SetValue(to, CopyValue(v, map, false));
            }
        }

        static bool IsUncopied(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>);

        static object CopyValue(object v, Dictionary<object, object> map, bool top)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (v is Object u && !top) return map.TryGetValue(u, out var m) ? m : u;
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, false), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, false));
                return nl;
            }
            // An object of a class without [Serializable] is shared by reference with the clone
            // here. Unity does not serialize such a field, so the clone's field keeps whatever its
            // initializer gave it.
            if (!t.IsDefined(typeof(SerializableAttribute), false) && !top) return v;
            object n = t.GetConstructor(Engine.AnyInstance, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            CopyFields(v, n, map);
            return n;
        }
    }
}
