// Unity's part of the game: creates the boot objects, knows the scenes, runs the frames and turns typed
// commands into keys, mouse and pointer events; `screen` prints the texts that show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace PraiseTheDead.Host
{
    public class Player
    {
        /// <summary>
        /// Wait rounds the frame count up, so a wait never runs fewer frames than the seconds asked
        /// for.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public TextWriter Out = Console.Out;
        /// <summary>
        /// The object the mouse was last moved onto; Hover compares against it to decide whether to
        /// send exit and enter events, and Click and Drag hover first only when it differs.
        /// </summary>
        GameObject hovered;

        /// <summary>Boots the game as the built player does: the boot objects, then the first scene.</summary>
        public Player()
        {
            // Order matters here: the engine is reset and the scenes registered before anything
            // loads, and EndLoad sits in a finally so the load bracket closes even if Boot.Create
            // throws.
            Engine.Reset();
            Scenes.Register();
            Engine.BeginLoad();
            try { Boot.Create(); }
            finally { Engine.EndLoad(); }
            SceneManager.LoadScene(Scenes.First);
            // Two frames are stepped so the first scene is running before the first command is
            // read.
            Frames(2);
        }

        /// <summary>
        /// Stops stepping early once the game has asked to quit.
        /// </summary>
        public void Frames(int n) { for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step(FrameTime); }
        public void Wait(float seconds) => Frames(Mathf.CeilToInt(seconds / FrameTime));

        /// <summary>Runs one typed command; false once the game has quit.</summary>
        public bool Run(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # do nothing; the return value still reports
            // whether the game is running.
            if (words.Length == 0 || words[0].StartsWith("#")) return !Engine.QuitRequested;
            try
            {
                switch (words[0])
                {
                    case "key": Key(Parse<KeyCode>(Arg(words, 1))); break;
                    // Every word after the command forms one name, so names may hold spaces.
                    case "hover": Hover(Find(Rest(words, 1, words.Length))); Frames(3); break;
                    case "click":
                        // "right" counts as the button only when a name precedes it: "click Save
                        // Game right" right-clicks "Save Game", while "click right" left-clicks an
                        // object named right.
                        bool right = words.Length > 2 && words[^1] == "right";
                        Click(Find(Rest(words, 1, words.Length - (right ? 1 : 0))), right ? 1 : 0); break;
                    case "drag": Drag(words); break;
                    case "type": Type(Find(Arg(words, 1)), string.Join(" ", words.Skip(2))); break;
                    case "choose":
                        // Finds the shortest run of words after "choose" that names an object: for
                        // "choose Difficulty Box Hard", i=2 tries "Difficulty", i=3 finds
                        // "Difficulty Box", so at=3 and the value is "Hard". When nothing matches,
                        // at is 0 and the first word is used as the name, which then fails in
                        // Find.
                        int at = Enumerable.Range(2, Math.Max(0, words.Length - 2)).FirstOrDefault(i => TryFind(Rest(words, 1, i)) != null);
                        Choose(Find(Rest(words, 1, at > 0 ? at : 2)), Rest(words, at > 0 ? at : 2, words.Length)); break;
                    case "wait": Wait(Number(Arg(words, 1))); break;
                    case "screen": Out.Write(Screen()); break;
                    case "quit": Engine.Quit(); break;
                    default: Out.WriteLine($"Unknown command: {words[0]}"); break;
                }
            }
            catch (CommandError e) { Out.WriteLine(e.Message); }
            return !Engine.QuitRequested;
        }

        class CommandError : Exception { public CommandError(string m) : base(m) { } }
        static string Arg(string[] w, int i) => i < w.Length ? w[i] : throw new CommandError($"Missing argument {i} for {w[0]}");
        /// <summary>
        /// Joins words from..to-1; on an empty range it falls back to the single word at from,
        /// which throws when from is past the end: Rest(["choose","X"], 2, 2) reports missing
        /// argument 2.
        /// </summary>
        static string Rest(string[] w, int from, int to) => from < to ? string.Join(" ", w[from..to]) : Arg(w, from);
        /// <summary>
        /// Case-insensitive, so "key space" parses to KeyCode.Space.
        /// </summary>
        static T Parse<T>(string s) where T : struct => Enum.TryParse<T>(s, true, out var v) ? v : throw new CommandError($"Unknown {typeof(T).Name}: {s}");
        /// <summary>
        /// Invariant culture, so "0.5" parses the same on every machine locale.
        /// </summary>
        static float Number(string s) => float.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : throw new CommandError($"Not a number: {s}");

        /// <summary>An active object by name, or by a path Parent/Child; NAME#n is the n-th of that name.</summary>
        public static GameObject Find(string name) => TryFind(name) ?? throw new CommandError($"Unknown name: {name}");

        static GameObject TryFind(string name)
        {
            int hash = name.LastIndexOf('#'), n = 1;
            // "Slot#2" becomes name "Slot" with n=2; a leading # or a non-numeric suffix keeps the
            // whole text as the name, and n is reset to 1 because a failed TryParse leaves it 0.
            if (hash > 0 && int.TryParse(name[(hash + 1)..], out n)) name = name[..hash]; else n = 1;
            var parts = name.Split('/');
            // The n-th match in AllObjects order wins, counting only active objects.
            return Engine.AllObjects().Where(g => g.activeInHierarchy && PathMatches(g.transform, parts))
                .Skip(n - 1).FirstOrDefault();
        }
        static bool PathMatches(Transform t, string[] parts)
        {
            // Checks the path from its last part upward through consecutive parents; the first
            // part need not be a root, and a hierarchy shorter than the path fails.
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent) if (t == null || t.name != parts[i]) return false;
            return true;
        }

        public void Key(KeyCode k)
        {
            // The key is held for exactly one frame, then fifteen frames let the game react to it.
            Input.PressKey(k); Frames(1);
            Input.ReleaseKey(k); Frames(15);
        }

        static Vector3 ScreenPoint(GameObject g)
        {
            // Screen-space UI positions are already screen pixels; world objects are projected
            // through the main camera, or used as they are when there is none.
            if (RectTransformUtility.ScreenSpace(g.transform) || Camera.main == null) return g.transform.position;
            return Camera.main.WorldToScreenPoint(g.transform.position);
        }

        static List<GameObject> Chain(GameObject g)
        {
            var l = new List<GameObject>();
            // The object first, then each parent up to the root; a null object gives an empty
            // list.
            for (var t = g?.transform; t != null; t = t.parent) l.Add(t.gameObject);
            return l;
        }

        static PointerEventData Data(int button, GameObject g) => new PointerEventData
        { button = (PointerEventData.InputButton)button, position = Input.mousePosition, pointerEnter = g, pointerPress = g, fullyExited = true };

        /// <summary>Runs the handlers of the first object up the hierarchy that has any, as Unity's event system does.</summary>
        static void Execute<T>(GameObject g, Action<T> call)
        {
            foreach (var o in Chain(g))
            {
                // Disabled behaviours are skipped, while components that are not Behaviours always
                // count; the first object with any live handler gets all of them and bubbling
                // stops, so a child's handler hides its parent's.
                var hs = o.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
                if (hs.Count == 0) continue;
                foreach (var h in hs) call(h);
                return;
            }
        }
        static void Message(GameObject g, string name)
        {
            if (g == null) return;
            // The list is copied first, so a message that adds or removes components does not
            // disturb the loop; only active, enabled scripts receive it.
            foreach (var mb in g.GetComponents<MonoBehaviour>().ToList()) if (mb.isActiveAndEnabled) Engine.Send(mb, name);
        }

        /// <summary>Moves the mouse onto an object: exit events on what it leaves, enter events on what it reaches.</summary>
        public void Hover(GameObject g)
        {
            Input.mousePosition = ScreenPoint(g);
            var old = hovered; hovered = g;
            // The mouse position is always updated, but events fire only when the hovered object
            // changes.
            if (old == g) return;
            // Queued on Engine.BeforeUpdate instead of running now, so they fire during a stepped
            // frame; Hover steps no frame itself, and its callers do.
            Engine.BeforeUpdate.Add(() =>
            {
                // "old == null ? null : old" turns an object that compares equal to null, such as
                // a destroyed one, into a real null, so Chain yields nothing for it.
                var oldChain = Chain(old == null ? null : old); var newChain = Chain(g);
                // Only objects the pointer truly leaves get exit and only new ones get enter, root
                // first: moving from Canvas/Panel/A to Canvas/Panel/B exits A and enters B, while
                // Panel and Canvas stay hovered.
                foreach (var o in oldChain.Where(o => o != null && !newChain.Contains(o)))
                    foreach (var h in o.GetComponents<IPointerExitHandler>()) h.OnPointerExit(Data(0, o));
                Message(old == null ? null : old, "OnMouseExit");
                foreach (var o in Enumerable.Reverse(newChain).Where(o => !oldChain.Contains(o)))
                    foreach (var h in o.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(Data(0, o));
                Message(g, "OnMouseEnter");
            });
        }

        public void Click(GameObject g, int button)
        {
            // Hovering a frame ahead lets enter events fire before the press, as a real pointer
            // would.
            if (hovered != g) { Hover(g); Frames(1); }
            Input.PressMouse(button);
            Engine.BeforeUpdate.Add(() =>
            {
                Execute<IPointerDownHandler>(g, h => h.OnPointerDown(Data(button, g)));
                // OnMouseDown and OnMouseUp messages go out for the left button only.
                if (button == 0) Message(g, "OnMouseDown");
            });
            Frames(1);
            Input.ReleaseMouse(button);
            Engine.BeforeUpdate.Add(() =>
            {
                Execute<IPointerUpHandler>(g, h => h.OnPointerUp(Data(button, g)));
                Execute<IPointerClickHandler>(g, h => h.OnPointerClick(Data(button, g)));
                if (button == 0) Message(g, "OnMouseUp");
            });
            // Twenty frames let animations and scene changes started by the click settle before
            // the next command.
            Frames(20);
        }

        /// <summary>drag FROM TO, where names may hold spaces: the first split at which both names are found.</summary>
        void Drag(string[] w)
        {
            // Tries each split of the words: for "drag Red Slot Blue Slot", i=2 tries "Red" and
            // "Slot Blue Slot", then i=3 tries "Red Slot" and "Blue Slot"; the first split where
            // both exist wins.
            for (int i = 2; i < w.Length; i++)
            {
                GameObject a = TryFind(Rest(w, 1, i)), b = TryFind(Rest(w, i, w.Length));
                if (a != null && b != null) { Drag(a, b); return; }
            }
            // Throws "Unknown name" when the whole text names nothing; otherwise the whole text is
            // one object and the second is missing.
            Find(Rest(w, 1, w.Length));
            throw new CommandError($"Missing the second name for drag: {Rest(w, 1, w.Length)}");
        }

        /// <summary>Presses on one object, moves the held mouse onto another over a few frames, releases there.</summary>
        public void Drag(GameObject from, GameObject to)
        {
            if (hovered != from) { Hover(from); Frames(1); }
            Input.PressMouse(0);
            Engine.BeforeUpdate.Add(() => { Execute<IPointerDownHandler>(from, h => h.OnPointerDown(Data(0, from))); Message(from, "OnMouseDown"); });
            Frames(1);
            Vector3 a = ScreenPoint(from), b = ScreenPoint(to);
            // Four steps at 0.25, 0.5, 0.75 and 1 of the way, one frame each, so the last lands
            // exactly on the target.
            for (int i = 1; i <= 4; i++) { Input.mousePosition = Vector3.Lerp(a, b, i / 4f); Frames(1); }
            Hover(to); Frames(1);
            Input.ReleaseMouse(0);
            // Up goes to the pressed object's chain, with the target as the event's object; a drag
            // sends no click.
            Engine.BeforeUpdate.Add(() => { Execute<IPointerUpHandler>(from, h => h.OnPointerUp(Data(0, to))); Message(from, "OnMouseUp"); });
            Frames(20);
        }

        public void Type(GameObject g, string text)
        {
            var field = g.GetComponent<TMP_InputField>() ?? throw new CommandError($"{g.name} is no input field");
            // Setting text alone does not confirm it, so onEndEdit is invoked as if the user had
            // finished typing.
            field.text = text; field.onEndEdit.Invoke(text); Frames(2);
        }

        /// <summary>Sets a dropdown (by option text or index), a slider (a number) or a toggle (on/off).</summary>
        public void Choose(GameObject g, string value)
        {
            if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown d)
            {
                int i = d.options.FindIndex(o => string.Equals(o.text, value, StringComparison.OrdinalIgnoreCase));
                // An option's text, matched case-insensitively, wins; otherwise the value must be
                // an index inside the options, so "Hard" and "2" both work.
                d.value = i >= 0 ? i : int.TryParse(value, out var n) && n >= 0 && n < d.options.Count ? n : throw new CommandError($"No option {value} in {g.name}");
            }
            else if (g.GetComponent<UnityEngine.UI.Slider>() is UnityEngine.UI.Slider s) s.value = Number(value);
            else if (g.GetComponent<UnityEngine.UI.Toggle>() is UnityEngine.UI.Toggle t) t.isOn = value == "on" || value == "true" || value == "1";
            else throw new CommandError($"{g.name} is no dropdown, slider or toggle");
            Frames(3);
        }

        static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

        /// <summary>The scene, the resource bar and every active text that shows, in hierarchy order.</summary>
        public string Screen()
        {
            var w = new StringWriter();
            w.WriteLine($"== scene {Engine.ActiveScene}");
            var data = DataManager.Instance?.PlayerData;
            if (data != null && Engine.ActiveScene != Scenes.First && Engine.ActiveScene != "MainMenu")
                w.WriteLine($"== day {data.DayNumber}  gold {data.Gold}  villagers {data.NumberOfVillagers}  food {data.Food}  iron {data.Iron}  energy {data.Energy}  barricades {data.Barricades}");
            // Texts come in AllObjects order from active objects; disabled text components and
            // blank texts are skipped.
            foreach (var t in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<TMP_Text>()))
                if (t.enabled && !string.IsNullOrWhiteSpace(t.text)) w.WriteLine($"{Path(t.transform)}: {t.text.Replace("\n", " / ")}");
            return w.ToString();
        }
    }
}
