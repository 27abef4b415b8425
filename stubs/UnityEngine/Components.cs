// Stand-in for UnityEngine's built-in components and services: Time, Input, Screen, Application, Debug,
// Resources (reads Resources/ beside the program), Camera (a plain orthographic mapping), Canvas, 2D physics
// (box colliders hit by a point), renderers, Animator; and UnityEngine.SceneManagement, .U2D.Animation,
// .Rendering.PostProcessing. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Static services hold state that the host moves on through the internal Advance, EndFrame and
    /// Reset methods; EndFrame clears the down and up flags, while held keys and buttons stay set
    /// until they are released. Resources reads files in a Resources folder beside the program and
    /// caches each result, null included, under its path and type; cameras, rectangle tests and 2D
    /// hits use plain arithmetic on positions.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++; unscaledDeltaTime = dt; deltaTime = dt * timeScale;
            time += deltaTime; unscaledTime += dt;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1; frameCount = 0; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, Delete, KeypadEnter,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mHeld = new bool[3], mDown = new bool[3], mUp = new bool[3];
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetMouseButton(int b) => mHeld[b];
        public static bool GetMouseButtonDown(int b) => mDown[b];
        public static bool GetMouseButtonUp(int b) => mUp[b];
        public static bool anyKeyDown => down.Count > 0 || mDown.Any(x => x);
        // The host's side: a press or release takes effect for the next frame.
        public static void PressKey(KeyCode k) { if (held.Add(k)) down.Add(k); }
        public static void ReleaseKey(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        public static void PressMouse(int b) { if (!mHeld[b]) { mHeld[b] = true; mDown[b] = true; } }
        public static void ReleaseMouse(int b) { if (mHeld[b]) { mHeld[b] = false; mUp[b] = true; } }
        internal static void EndFrame() { down.Clear(); up.Clear(); Array.Clear(mDown, 0, 3); Array.Clear(mUp, 0, 3); }
        internal static void Reset() { held.Clear(); EndFrame(); Array.Clear(mHeld, 0, 3); mousePosition = Vector3.zero; }
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.ExclusiveFullScreen;
        public static void SetResolution(int w, int h, FullScreenMode mode)
        {
            width = w; height = h; fullScreenMode = mode;
            Debug.Log($"[Screen] {w}x{h} {mode}");
        }
        internal static void Reset() { width = 1920; height = 1080; fullScreenMode = FullScreenMode.ExclusiveFullScreen; }
    }

    public static class Cursor { public static bool visible { get; set; } = true; }
    public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }

    public static class Application
    {
        /// <summary>From the PRAISEDEAD_DATA environment variable, else a per-user folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PRAISEDEAD_DATA");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PraiseTheDead");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor => false;
        public static void Quit() => Engine.Quit();
        /// <summary>
        /// Only logs the address; Unity's OpenURL opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Write("Warning: " + message);
        public static void LogError(object message) => Engine.Write("Error: " + message);
        public static void LogException(Exception ex) => Engine.Write("Exception: " + ex);
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public FilterMode filterMode { get; set; }
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = "Sprite" };
    }

    public class Material : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] images = { ".png", ".jpg" };

        public static T Load<T>(string path) where T : Object
        {
            path = path.TrimEnd('/');
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : Make<T>(file, path);
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path.TrimEnd('/'));
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Make<T>(f, Path.Combine(path.TrimEnd('/'), Path.GetFileNameWithoutExtension(f)))).Where(o => o != null).ToArray();
        }
        static T Make<T>(string file, string key) where T : Object
        {
            if (cache.TryGetValue(key + "|" + typeof(T), out var o)) return o as T;
            bool image = images.Contains(Path.GetExtension(file).ToLowerInvariant());
            // A Sprite made here has no texture and a zero rect, unlike one Unity imports; a file
            // that fits no branch gives null, and that null is cached.
            if (typeof(T) == typeof(Sprite) || (typeof(T) == typeof(Object) && image))
                o = image ? new Sprite { name = Path.GetFileNameWithoutExtension(file) } : null;
            else if (typeof(T) == typeof(TextAsset) && !image)
                o = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            cache[key + "|" + typeof(T)] = o;
            return o as T;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        /// <summary>
        /// Progress is 0 until the finish and then 1; Unity reports values in between while
        /// loading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public event Action<AsyncOperation> completed;
        internal void Finish() { isDone = true; completed?.Invoke(this); }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public int sortingOrder;
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float nearClipPlane = 0.3f;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        /// <summary>
        /// The mapping is always orthographic and centred on the camera, ignoring the orthographic
        /// flag and rotation: with size 5 on a 1080-pixel screen, each pixel is 10/1080 units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 world) => cam == null ? (Vector2)world : (Vector2)cam.WorldToScreenPoint(world);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        /// <summary>
        /// An inactive rect never contains the point here, while Unity tests only geometry; the box
        /// from corners 0 and 2 ignores rotation.
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy) return false;
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            Vector2 a = WorldToScreenPoint(ScreenSpace(rect) ? null : cam, corners[0]), b = WorldToScreenPoint(ScreenSpace(rect) ? null : cam, corners[2]);
            return screenPoint.x >= Math.Min(a.x, b.x) && screenPoint.x <= Math.Max(a.x, b.x) && screenPoint.y >= Math.Min(a.y, b.y) && screenPoint.y <= Math.Max(a.y, b.y);
        }
        /// <summary>Whether a UI element lies under an overlay canvas, where positions are screen pixels.</summary>
        public static bool ScreenSpace(Transform t)
        {
            var canvas = t.GetComponentInParent<Canvas>();
            return canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public int sortingOrder;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RuntimeAnimatorController : Object { }
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
    }

    public class ParticleSystem : Component
    {
        public TextureSheetAnimationModule textureSheetAnimation { get; } = new TextureSheetAnimationModule();
        public class TextureSheetAnimationModule
        {
            readonly Dictionary<int, Sprite> sprites = new Dictionary<int, Sprite>();
            public void SetSprite(int index, Sprite sprite) => sprites[index] = sprite;
        }
        public void Play() { }
    }

    public enum ForceMode2D { Force, Impulse }
    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public Vector2 velocity;
        /// <summary>
        /// The force goes straight into velocity whatever the mode and with no mass; Unity divides
        /// by mass and, in Force mode, applies it over the physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public virtual bool OverlapPoint(Vector2 p) => false;
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override bool OverlapPoint(Vector2 p)
        {
            // Rotation is ignored; only position, offset and scale place the box.
            Vector2 c = (Vector2)transform.position + offset, s = Vector3.Scale(size, transform.lossyScale);
            return Math.Abs(p.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(s.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Finds the enabled collider whose box contains the origin (the point under the mouse).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is never used, and of several colliders under the point, the last in
            // object order wins; Unity casts along the direction and returns the nearest hit.
            var hit = Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>())
                .LastOrDefault(c => c.enabled && c.OverlapPoint(origin));
            return new RaycastHit2D { collider = hit, point = origin };
        }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// An unknown name is added and given the next index; Unity returns -1 for it.
        /// </summary>
        public static int NameToLayer(string name) { int i = names.IndexOf(name); if (i < 0) { names.Add(name); i = names.Count - 1; } return i; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>
        /// Only the active scene counts as valid here, whereas Unity also accepts any other loaded
        /// scene.
        /// </summary>
        public bool IsValid() => !string.IsNullOrEmpty(name) && name == Engine.ActiveScene;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.RequestScene(name, null);
        public static AsyncOperation LoadSceneAsync(string name) { var op = new AsyncOperation(); Engine.RequestScene(name, op); return op; }
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
        public static Scene GetSceneByName(string name) => new Scene { name = name == Engine.ActiveScene ? name : null };
        [Obsolete] public static Scene[] GetAllScenes() => new[] { GetActiveScene() };
    }
}

namespace UnityEngine.U2D.Animation
{
    public class SpriteResolver : Behaviour
    {
        public string category, label;
        public void SetCategoryAndLabel(string category, string label) { this.category = category; this.label = label; }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class ParameterOverride<T> { public T value; }
    public class PostProcessEffectSettings { }
    public class Vignette : PostProcessEffectSettings { public ParameterOverride<float> smoothness = new ParameterOverride<float> { value = 0.2f }; public ParameterOverride<float> intensity = new ParameterOverride<float>(); }
    public class PostProcessProfile
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings> { new Vignette() };
        public bool TryGetSettings<T>(out T s) where T : PostProcessEffectSettings { s = settings.OfType<T>().FirstOrDefault(); return s != null; }
    }
    public class PostProcessVolume : Behaviour { public PostProcessProfile profile = new PostProcessProfile(); }
}

// Namespaces the scripts import without using anything from them (a namespace exists only with a type in it).
namespace UnityEngine.Rendering { internal static class Imported { } }
namespace UnityEngine.ResourceManagement { internal static class Imported { } }
namespace UnityEngine.Windows { internal static class Imported { } }
namespace UnityEngine.SocialPlatforms { internal static class Imported { } }
namespace Unity.Profiling { internal static class Imported { } }
