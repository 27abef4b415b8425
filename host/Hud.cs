// The GUIController prefab: the HUD that stays across the game scenes (resource bar, relic bar, phase buttons, day
// popup, gate preview, help, win and lose screens).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static class Hud
    {
        /// <summary>
        /// The HUD is built as a prefab rather than placed in a scene; BattleArea hands it to its
        /// controller as GUIControllerPrefab.
        /// </summary>
        public static GameObject Prefab() => Kit.Prefab("GUIController", g =>
        {
            g.AddComponent<Canvas>();
            g.AddComponent<CanvasScaler>();
            // The root is centred on the screen and sized to it, using the screen size as read
            // when the prefab is built.
            g.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f);
            ((RectTransform)g.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            var gui = g.AddComponent<GUIController>();
            var t = g.transform;
            gui.ErrorColor = Color.red;

            // The resource bar is 1920 wide at y 500, and its eight counters sit 200 apart from x
            // -800 to 600, each with its own tooltip key.
            var bar = Kit.Ui("Toolbar", t, 0, 500, 1920, 60).transform;
            gui.DayText = Resource("DayText", bar, -800, "Tooltip_Day");
            gui.GoldText = Resource("GoldText", bar, -600, "Tooltip_Gold");
            gui.VillagersText = Resource("VillagersText", bar, -400, "Tooltip_Villagers");
            gui.FoodText = Resource("FoodText", bar, -200, "Tooltip_Food");
            gui.IronText = Resource("IronText", bar, 0, "Tooltip_Iron");
            gui.EnergyText = Resource("EnergyText", bar, 200, "Tooltip_Energy");
            gui.BarricadeText = Resource("BarricadeText", bar, 400, "Tooltip_Barricades");
            gui.ZombiesAvailableText = Resource("ZombiesAvailableText", bar, 600, "Tooltip_Zombies");
            // Only five counters get a bonus text: villagers, food, iron, energy and barricades.
            // Day, gold and zombies have none.
            gui.VillagerBonusText = Bonus("VillagerBonusText", bar, -400);
            gui.FoodBonusText = Bonus("FoodBonusText", bar, -200);
            gui.IronBonusText = Bonus("IronBonusText", bar, 0);
            gui.EnergyBonusText = Bonus("EnergyBonusText", bar, 200);
            gui.BarricadeBonusText = Bonus("BarricadeBonusText", bar, 400);

            gui.RelicHolder = Kit.Ui("RelicHolder", t, -600, 420, 700, 60);
            // With Name "Relic" and Step (70, 0), Rows lays the relic icons 70 apart and names
            // them Relic1, Relic2 and so on.
            gui.RelicHolder.AddComponent<Rows>().Set("Name", "Relic").Set("Step", new Vector2(70, 0));
            gui.RelicPrefab = Kit.Prefab("Relic", r =>
            {
                ((RectTransform)r.transform).sizeDelta = new Vector2(60, 60);
                // The same Image is both the prefab's graphic and the RelicReward's Icon.
                r.AddComponent<RelicReward>().Icon = r.AddComponent<Image>();
            }, ui: true);

            gui.EndTurnButton = Kit.Button("EndTurnButton", t, gui.EndPhaseButton, "", 800, -480, 220).gameObject;
            // End Turn and Return to Town share x 800, 60 apart, and Return to Town starts hidden.
            gui.ReturnToTownButton = Kit.Button("ReturnToTownButton", t, gui.BackToTownButton, "Return to Town", 800, -420, 220).gameObject;
            gui.ReturnToTownButton.SetActive(false);
            gui.HelpButton = Kit.Button("HelpButton", t, gui.OpenHelpPanel, "?", -900, -480, 60).gameObject;
            // The help button's tooltip comes from the localization key Tooltip_Help, in the same
            // way as the toolbar counters.
            gui.HelpButton.AddComponent<DisplayTooltip>().LocalizationID = "Tooltip_Help";
            gui.HelpPanel = Kit.Image("HelpPanel", t, 0, 0, 1400, 800).gameObject;
            Kit.Button("CloseHelp", gui.HelpPanel.transform, gui.CloseHelpPanel, "Close", 600, -350);
            gui.HelpPanel.SetActive(false);

            gui.GatePreview = Kit.Image("GatePreview", t, 0, 0, 1000, 500).gameObject;
            // The Enrage button is made with no click handler; the next line adds
            // EnrageOrCalmDemons as a persistent listener with the fixed argument false.
            var enrage = Kit.Button("Enrage", gui.GatePreview.transform, null, "", 0, -200, 240);
            enrage.onClick.AddPersistentListener(gui, nameof(GUIController.EnrageOrCalmDemons), false);
            enrage.gameObject.AddComponent<EnrageDemonsTooltip>();
            // Passing true lets GetComponentInChildren find the label even on an inactive object,
            // which matters because the gate preview is switched off just below.
            gui.EnrageText = enrage.GetComponentInChildren<TextMeshProUGUI>(true);
            gui.GatePreview.SetActive(false);

            gui.DayPopup = Kit.Ui("DayPopup", t, 0, 100, 500, 300);
            gui.DayPopup.AddComponent<CanvasGroup>();
            var p = gui.DayPopup.transform;
            // The day popup's five texts stack 50 apart, from y 100 down to -100.
            gui.DayNumberText = Kit.Text("DayNumberText", p, "", 0, 100, 400);
            gui.VillagerNumberText = Kit.Text("VillagerNumberText", p, "", 0, 50, 400);
            gui.BarricadeNumberText = Kit.Text("BarricadeNumberText", p, "", 0, 0, 400);
            gui.GoldNumberText = Kit.Text("GoldNumberText", p, "", 0, -50, 400);
            gui.FoodNumberText = Kit.Text("FoodNumberText", p, "", 0, -100, 400);

            gui.ToolTipObject = Kit.Ui("ToolTipObject", t, active: false);
            gui.WinScreen = EndScreen("WinScreen", t, gui);
            gui.LoseScreen = EndScreen("LoseScreen", t, gui);
            // Only the lose screen gets a text of its own; otherwise EndScreen builds both end
            // screens the same way.
            gui.LoseScreenText = Kit.Text("LoseScreenText", gui.LoseScreen.transform, "", 0, 300, 1000);
            // This is a UI prefab pairing TextMeshProUGUI with FloatingText, the canvas
            // counterpart of the world-space popups that BattleArea builds with TextMeshPro.
            gui.ToolBarTextPop = Kit.Prefab("ToolBarTextPop", f =>
            {
                f.AddComponent<TextMeshProUGUI>();
                f.AddComponent<FloatingText>();
            }, ui: true);
        }, ui: true);

        static TextMeshProUGUI Resource(string name, Transform bar, float x, string tooltip)
        {
            // Each counter starts empty and gets a DisplayTooltip whose text comes from the given
            // localization key.
            var text = Kit.Text(name, bar, "", x, 0, 180);
            text.gameObject.AddComponent<DisplayTooltip>().LocalizationID = tooltip;
            return text;
        }

        static TextMeshProUGUI Bonus(string name, Transform bar, float x)
        {
            // The bonus sits 60 to the right of and 40 below its counter, starting hidden;
            // VillagerBonusText, for example, ends at (-340, -40) under VillagersText at -400.
            var text = Kit.Text(name, bar, "", x + 60, -40, 80);
            text.gameObject.SetActive(false);
            return text;
        }

        /// <summary>The end of a run: its stats and souls (VictoryScreenStatsManager), and the way back to the menu.</summary>
        static GameObject EndScreen(string name, Transform t, GUIController gui)
        {
            // The stats manager and Continue button are added before the screen is hidden, so the
            // screen is complete while inactive.
            var s = Kit.Image(name, t, 0, 0, 1600, 900).gameObject;
            s.AddComponent<VictoryScreenStatsManager>().AutoWire();
            Kit.Button("Continue", s.transform, gui.ContinueButtonEndWinCon, "Continue", 0, -400);
            s.SetActive(false);
            return s;
        }
    }

    /// <summary>
    /// Stands in for a layout group: lines the children up (Step apart) and numbers their names (Name1, Name2, ...)
    /// so that the typed commands can tell the copies of one prefab apart.
    /// </summary>
    public class Rows : MonoBehaviour
    {
        public string Name;
        public Vector2 Step;

        /// <summary>
        /// Positions and names are reapplied every frame after Update, so children that were added,
        /// removed or reordered get renumbered; with Step (70, 0), three children end at x 0, 70
        /// and 140, named Relic1, Relic2 and Relic3.
        /// </summary>
        void LateUpdate()
        {
            int i = 0;
            foreach (Transform c in transform)
            {
                ((RectTransform)c).anchoredPosition = Step * i;
                // The pre-increment makes names start at 1, while the position above used the old
                // i, so the first child sits at zero offset.
                c.name = Name + ++i;
            }
        }
    }
}
