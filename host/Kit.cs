// Builders for what a Unity scene would hold: UI objects under a canvas, world objects, prefabs (assets outside
// every scene), and the inspector's field values.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static class Kit
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Sets an inspector field or property, private ones included, as the scene file would.</summary>
        public static T Set<T>(this T target, string member, object value)
        {
            // Walks down the class chain one level at a time, because lookups with NonPublic do
            // not return private members declared on a base class.
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, Any | BindingFlags.DeclaredOnly);
                // At each level a field is tried before a property, so a field wins over a
                // property of the same name.
                if (f != null) { f.SetValue(target, value); return target; }
                var p = t.GetProperty(member, Any | BindingFlags.DeclaredOnly);
                // A property with no setter is passed over, and the search goes on to the base
                // class.
                if (p != null && p.CanWrite) { p.SetValue(target, value); return target; }
            }
            // Throws when no class in the chain has the member, so a misspelled name fails while
            // the scene is being built.
            throw new MissingMemberException(target.GetType().Name, member);
        }

        public static GameObject Canvas(string name)
        {
            var g = new GameObject(name, typeof(RectTransform));
            g.AddComponent<Canvas>();
            g.AddComponent<CanvasScaler>();
            // The canvas sits at the centre of the screen and is as big as the screen. For a
            // 1920x1080 screen, that is position (960, 540) and size 1920x1080.
            g.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f);
            ((RectTransform)g.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            return g;
        }

        /// <summary>A UI object at a position relative to its parent (screen pixels under an overlay canvas).</summary>
        public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 40, bool active = true)
        {
            var g = new GameObject(name, typeof(RectTransform));
            // The parent is set without keeping the world position, so the anchoredPosition below
            // counts from the parent.
            if (parent != null) g.transform.SetParent(parent, false);
            var rt = (RectTransform)g.transform;
            rt.anchoredPosition = new Vector2(x, y);
            rt.sizeDelta = new Vector2(w, h);
            // This is done last. Components added to the object after this point are not awakened
            // until it is activated.
            if (!active) g.SetActive(false);
            return g;
        }

        /// <summary>The scene's main camera (tagged MainCamera), orthographic, looking at the origin.</summary>
        public static Camera Camera(float x = 0, float y = 0, float size = 5f)
        {
            // The MainCamera tag is what Camera.main looks for.
            var g = new GameObject("Main Camera") { tag = "MainCamera" };
            // The camera is at z = -10, so objects on the z = 0 plane are in front of it.
            g.transform.position = new Vector3(x, y, -10);
            var cam = g.AddComponent<Camera>();
            cam.orthographicSize = size;
            return cam;
        }

        public static GameObject World(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = new Vector3(x, y, 0);
            return g;
        }

        public static TextMeshProUGUI Text(string name, Transform parent, string text = "", float x = 0, float y = 0, float w = 200, float h = 40)
        {
            var t = Ui(name, parent, x, y, w, h).AddComponent<TextMeshProUGUI>();
            t.text = text;
            return t;
        }

        public static Image Image(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
            => Ui(name, parent, x, y, w, h).AddComponent<Image>();

        /// <summary>A button with its label as a child text, wired to its handler as the scene wires it.</summary>
        public static Button Button(string name, Transform parent, UnityAction onClick, string label = null, float x = 0, float y = 0, float w = 160, float h = 40)
        {
            var g = Ui(name, parent, x, y, w, h);
            g.AddComponent<Image>();
            // Below, a handler whose target is not a Unity object, or whose method name holds '<',
            // cannot be named by a persistent call. Such a handler becomes a runtime listener
            // instead.
            var b = g.AddComponent<Button>();
            // A handler on a scene object is a persistent call, which Instantiate keeps pointing at the copy.
            if (onClick?.Target is UnityEngine.Object o && !onClick.Method.Name.Contains('<')) b.onClick.AddPersistentListener(o, onClick.Method.Name);
            else if (onClick != null) b.onClick.AddListener(onClick);
            // The label defaults to the button's name and fills the whole button.
            Text("Text", g.transform, label ?? name, 0, 0, w, h);
            return b;
        }

        /// <summary>A prefab: built outside every scene, never awakened; Instantiate makes live copies.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build, bool ui = false)
        {
            // The previous flag is restored rather than cleared, so a prefab built inside another
            // prefab's build keeps the outer one in asset mode. The finally block restores it even
            // if build throws.
            bool was = Engine.BuildingAssets;
            Engine.BuildingAssets = true;
            try
            {
                var g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
                build(g);
                return g;
            }
            finally { Engine.BuildingAssets = was; }
        }


        /// <summary>
        /// Only fields of exactly these types are filled. Fields of other types stay as they are.
        /// </summary>
        static readonly Type[] Wired = { typeof(GameObject), typeof(TMP_Text), typeof(TextMeshProUGUI), typeof(TextMeshPro), typeof(Image),
            typeof(Transform), typeof(RectTransform), typeof(Button), typeof(Slider), typeof(Toggle), typeof(TMP_Dropdown), typeof(TMP_InputField),
            typeof(ScrollRect), typeof(CanvasGroup), typeof(SpriteRenderer), typeof(Sprite) };

        /// <summary>
        /// Fills each unset inspector field of a UI or object type with a child object named after the field, as the
        /// scene holds them (a text sits in a row of its own, so code that hides a text's parent hides that row).
        /// Fields named *Prefab and those already set are left alone. Children go under the object named by 'into'.
        /// </summary>
        public static T AutoWire<T>(this T c, string into = null, params string[] skip) where T : Component
        {
            Transform parent = c.transform;
            var fields = Enumerable.Empty<FieldInfo>();
            // Base classes are searched too, up to MonoBehaviour. Only public or [SerializeField]
            // fields count, as in the inspector.
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                fields = fields.Concat(t.GetFields(Any | BindingFlags.DeclaredOnly).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))));
            var list = fields.Where(f => Wired.Contains(f.FieldType) && !f.Name.EndsWith("Prefab") && !skip.Contains(f.Name)).ToList();
            // OrderBy is stable and false sorts first, so the 'into' field is built first and the
            // other fields keep their order. The children only move under it when it takes the
            // last branch below (not a text or sprite) and was unset.
            if (into != null) list = list.OrderBy(f => f.Name != into).ToList();
            int i = 0;
            foreach (var f in list)
            {
                var cur = f.GetValue(c);
                // Unity objects are compared with Unity's null, so a destroyed object counts as
                // unset.
                if (cur is UnityEngine.Object o ? o != null : cur != null) continue;
                // i counts only the children built here: the first is at y = -50, the third at
                // -150. The count does not restart under 'into'.
                float y = -50 * (++i);
                object v;
                if (f.FieldType == typeof(Sprite)) v = Sprite(f.Name);
                else if (typeof(TMP_Text).IsAssignableFrom(f.FieldType))
                {
                    var row = Ui(f.Name + "Row", parent, 0, y, 300, 40);
                    // TMP_Text cannot be added itself, so a TMP_Text field gets a TextMeshProUGUI.
                    v = Ui(f.Name, row.transform, 0, 0, 300, 40).AddComponent(f.FieldType == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : f.FieldType);
                }
                else
                {
                    var g = Ui(f.Name, parent, 0, y, 200, 40);
                    if (f.FieldType == typeof(GameObject)) v = g;
                    else if (f.FieldType == typeof(Transform) || f.FieldType == typeof(RectTransform)) v = g.transform;
                    else
                    {
                        if (f.FieldType == typeof(Button) || f.FieldType == typeof(Toggle) || f.FieldType == typeof(Slider)) g.AddComponent<Image>();
                        v = g.AddComponent(f.FieldType);
                        // A dropdown and an input field each get a child text, so code that reads
                        // captionText or textComponent finds one.
                        if (v is TMP_Dropdown d) d.captionText = Text("Label", g.transform);
                        if (v is TMP_InputField inp) inp.textComponent = Text("Text", g.transform);
                    }
                    if (f.Name == into) parent = g.transform;
                }
                f.SetValue(c, v);
            }
            return c;
        }

        /// <summary>
        /// When no resource of that name exists, this gives an empty sprite that carries the name.
        /// </summary>
        public static Sprite Sprite(string name) => Resources.Load<Sprite>(name) ?? new Sprite { name = name };

        /// <summary>
        /// Inactive children are searched too. First throws when no child has that name.
        /// </summary>
        public static T Child<T>(this GameObject g, string name) where T : Component
            => g.GetComponentsInChildren<T>(true).First(c => c.name == name);
    }
}
