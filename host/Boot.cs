// The boot objects the built game starts with; they persist across scenes (their own Awake marks them).
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static class Boot
    {
        public static void Create()
        {
            // AddComponent runs each component's Awake at once in Unity, so these boot objects are
            // set up in the order of these lines: Steam first, then data, game, meta progression
            // and the fade canvas.
            new GameObject("SteamManager").AddComponent<SteamManager>();
            Data();
            Game();
            new GameObject("MetaProgressionManager").AddComponent<MetaProgressionManager>();
            var fade = Kit.Canvas("FadeCanvas").AddComponent<FadeCanvas>();
            // The fade image is sized to Screen.width by Screen.height as read at boot; a later
            // change of resolution does not resize it here.
            fade.FadeImage = Kit.Image("FadeImage", fade.transform, 0, 0, Screen.width, Screen.height);
            // Color.black has alpha 1, so the fade image starts fully opaque.
            fade.FadeImage.color = Color.black;
        }

        static void Data()
        {
            // The DataManager gets freshly made PlayerData and GameData objects at boot rather
            // than any earlier in-memory state.
            var data = new GameObject("DataManager").AddComponent<DataManager>();
            data.PlayerData = new PlayerData();
            data.GameData = new GameData();
            // Resources.Load looks the asset up by name in a Resources folder and returns null
            // when no TextAsset of that name exists.
            data.GameData.PraiseDeadGameData = Resources.Load<TextAsset>("PraiseDeadGameData");
        }

        /// <summary>The GameManager's inspector data: days, rarity colours, the enemy prefabs.</summary>
        static void Game()
        {
            var gm = new GameObject("GameManager").AddComponent<GameManager>();
            // Challenge budget for each of the 21 days; -1, -2, -3 are the boss days 7, 14 and 21.
            gm.ChallengeRating = new List<int> { 3, 4, 5, 6, 7, 8, -1, 9, 10, 11, 12, 13, 14, -2, 15, 16, 17, 18, 19, 20, -3 };
            // Rarity colours are RGB in the 0 to 1 range: Uncommon (0.2, 0.8, 0.2) is green, Rare
            // (0.2, 0.4, 1) blue, Legendary (1, 0.6, 0) orange and Epic (0.7, 0.2, 0.9) purple.
            gm.CommonColor = new Color(0.8f, 0.8f, 0.8f);
            gm.UncommonColor = new Color(0.2f, 0.8f, 0.2f);
            gm.RareColor = new Color(0.2f, 0.4f, 1f);
            gm.LegendaryColor = new Color(1f, 0.6f, 0f);
            gm.EpicColor = new Color(0.7f, 0.2f, 0.9f);
            gm.Demo = false;
            // The enemy prefabs are built once the GameManager exists, since Prefabs.Enemies fills
            // gm.AllMonsters and sets its three boss fields.
            Prefabs.Enemies(gm);
        }

        /// <summary>The settings panel and the escape menu, their widgets wired to the controller's handlers: a MainMenu
        /// scene object that persists from the first load (its Awake keeps the first copy).</summary>
        public static void Options()
        {
            // Both menus hang under one canvas whose OptionsMenuController owns them, and every
            // widget below is wired to one of that controller's handlers.
            var canvas = Kit.Canvas("OptionsCanvas");
            var o = canvas.AddComponent<OptionsMenuController>();
            // Both panels start inactive, so neither shows until something activates it.
            o.Menu = Kit.Ui("SettingsMenu", canvas.transform, 0, 0, 800, 600, active: false);
            o.Escape = Kit.Ui("EscapeMenu", canvas.transform, 0, 0, 400, 400, active: false);
            var m = o.Menu.transform;
            // The settings column steps down 50 per row: dropdowns at y 200, 150, 100 and 50,
            // toggles at 0 and -50, sliders at -100, -150 and -200, and the Return button at -260.
            o.ResolutionDropDown = Dropdown("Resolution", m, 200, o.ResolutionsDropdownChange, "1920x1080", "1280x720", "640x360");
            o.FrameRateDropDown = Dropdown("FrameRate", m, 150, o.FramerateDropdownChange, "30", "60", "120", "144", "240");
            o.WindowDropDown = Dropdown("WindowMode", m, 100, o.WindowModeDropdownChange, "Full Screen", "Window", "Borderless");
            // TMP_Dropdown passes the chosen option's index to the handler, so the handler sees 0
            // for English, 1 for Chinese and so on; reordering these strings changes which index
            // each language gets.
            o.LanguageDropDown = Dropdown("Language", m, 50, o.LanguageDropdownChange, "English", "Chinese", "Spanish", "French", "Czech", "German", "TradChinese");
            o.VSyncToggle = Widget<Toggle>("VSync", m, 0, "VSync");
            o.VSyncToggle.onValueChanged.AddListener(o.VSYNCToggleChange);
            o.QuickCompost = Widget<Toggle>("QuickCompost", m, -50, "Quick Compost");
            o.QuickCompost.onValueChanged.AddListener(o.QuickCompostToggleChange);
            o.MasterVolumeSlider = Widget<Slider>("MasterVolume", m, -100, "Master Volume");
            o.MasterVolumeSlider.onValueChanged.AddListener(o.MasterVolumeSliderChange);
            // Each volume readout starts empty and sits at x 200 on the same row as its slider.
            o.MasterVolumeText = Kit.Text("MasterVolumeText", m, "", 200, -100);
            o.MusicVolumeSlider = Widget<Slider>("MusicVolume", m, -150, "Music Volume");
            o.MusicVolumeSlider.onValueChanged.AddListener(o.MusicVolumeSliderChange);
            o.MusicVolumeText = Kit.Text("MusicVolumeText", m, "", 200, -150);
            o.EffectVolumeSlider = Widget<Slider>("EffectVolume", m, -200, "Effects Volume");
            o.EffectVolumeSlider.onValueChanged.AddListener(o.EffectVolumeSliderChange);
            o.EffectVolumeText = Kit.Text("EffectVolumeText", m, "", 200, -200);
            Kit.Button("Return", m, o.ReturnButton, "Return", 0, -260);
            var e = o.Escape.transform;
            // The escape menu's four buttons stack 50 apart, from Resume at y 100 down to Exit at
            // -50.
            Kit.Button("Resume", e, o.ReturnEscapeMenu, "Resume", 0, 100);
            Kit.Button("Settings", e, o.SettingsMenuEscape, "Settings", 0, 50);
            Kit.Button("Main Menu", e, o.MainMenuEscape, "Main Menu", 0, 0);
            Kit.Button("Exit", e, o.EscapeExit, "Exit", 0, -50);
        }

        /// <summary>A settings widget (toggle, slider, dropdown) with its label on the left.</summary>
        static T Widget<T>(string name, Transform parent, float y, string label) where T : Component
        {
            // Every widget gets its own 160 by 40 holder; T is added to that holder, so the
            // returned component and its label share one object.
            var g = Kit.Ui(name, parent, 0, y, 160, 40);
            // The label is a child placed 250 to the left of the widget, so it moves with it.
            Kit.Text("Label", g.transform, label, -250, 0);
            return g.AddComponent<T>();
        }

        static TMP_Dropdown Dropdown(string name, Transform parent, float y, UnityEngine.Events.UnityAction<int> onChange, params string[] options)
        {
            // A dropdown's label text is its object name, so "FrameRate" and "WindowMode" are
            // shown exactly as written.
            var d = Widget<TMP_Dropdown>(name, parent, y, name);
            // Options are appended in argument order; at least one is needed, because options[0]
            // below throws IndexOutOfRangeException on an empty list.
            foreach (var s in options) d.options.Add(new TMP_Dropdown.OptionData(s));
            // The caption starts as the first option's text, matching the dropdown's default value
            // of 0.
            d.captionText = Kit.Text("Caption", d.transform, options[0]);
            d.onValueChanged.AddListener(onChange);
            return d;
        }

        /// <summary>The tooltips the code finds by name, which every scene holds on a canvas of its own.</summary>
        public static void Tooltips()
        {
            // Scenes.Register wraps every scene builder so that this runs after each build, which
            // is why each scene gets its own TooltipCanvas with these seven tooltips.
            var canvas = Kit.Canvas("TooltipCanvas");
            var c = canvas.transform;
            // The AutoWire argument is not the same for all seven: "background" for four of them,
            // "ToolTip" for the part and zombie tooltips, and "Tooltip" for the monster card.
            Kit.Ui("TextToolTip", c).AddComponent<TextToolTip>().AutoWire("background");
            Kit.Ui("PartTooltip", c).AddComponent<PartToolTip>().AutoWire("ToolTip");
            Kit.Ui("WeaponToolTIp", c).AddComponent<WeaponToolTip>().AutoWire("background");
            Kit.Ui("ArmorToolTip", c).AddComponent<ArmorToolTip>().AutoWire("background");
            Kit.Ui("ZombieTooltip", c).AddComponent<ZombieToolTip>().AutoWire("ToolTip");
            Kit.Ui("RelicToolTip_New", c).AddComponent<RelicToolTip_New>().AutoWire("background");
            Kit.Ui("MonsterCardToolTip", c).AddComponent<MonsterCardTooltip>().AutoWire("Tooltip");
        }
    }
}
