// The MainMenu scene: menu buttons, necromancer selection, the meta progression panel, the demo welcome.
using System;
using System.Linq;
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the main menu. Unlike Lab and Town, it calls Boot.Options first and creates no
        /// camera.
        /// </summary>
        static void MainMenu()
        {
            Boot.Options();
            var canvas = Kit.Canvas("Canvas");
            var c = canvas.transform;
            var menu = canvas.AddComponent<MainMenuController>();
            // Background and foregroundCharacter are set by string name through Set, not assigned
            // as fields. Only the foreground gets a SpriteRenderer here.
            menu.Set("background", Kit.World("Background").transform);
            var fg = Kit.World("ForegroundCharacter");
            fg.AddComponent<SpriteRenderer>();
            menu.Set("foregroundCharacter", fg.transform);

            // The five buttons sit at 50-pixel steps from 100 down to -100 inside the 300x400
            // panel, and only Continue is kept in a field.
            menu.MainMenuText = Kit.Ui("MainMenuText", c, -600, 0, 300, 400);
            var m = menu.MainMenuText.transform;
            Kit.Button("New Game", m, menu.NewGame, "New Game", 0, 100);
            menu.ContinueButton = Kit.Button("Continue", m, menu.ContinueGame, "Continue", 0, 50).gameObject;
            Kit.Button("Settings", m, menu.Settings, "Settings", 0, 0);
            Kit.Button("Meta Progression", m, menu.MetaProg, "Meta Progression", 0, -50);
            Kit.Button("Exit", m, menu.ExitGame, "Exit", 0, -100);

            // The selection background covers the full 1600x900 area. It is created first, so the
            // panels made after it draw on top of it in sibling order.
            menu.NecroSelectionBG = Kit.Image("NecroSelectionBG", c, 0, 0, 1600, 900).gameObject;
            menu.NecromancerSelection = NecromancerSelection(c, menu);
            menu.MetaProgPanel = MetaProgressionPanel(c);
            menu.DemoWarning = Kit.Text("DemoWarning", c, "Demo", 0, 450).gameObject;
            menu.DemoWarning.SetActive(false);
            // The welcome panel is created inactive through active: false, and its OK button calls
            // the DemoWelcome's own OKButton.
            var welcome = Kit.Ui("DemoWelcome", c, 0, 0, 600, 300, active: false).AddComponent<DemoWelcome>();
            menu.DemoWelcome = welcome.gameObject;
            Kit.Text("WelcomeText", welcome.transform, "Welcome to the Praise the Dead demo!", 0, 50, 500);
            Kit.Button("OK", welcome.transform, welcome.OKButton, "OK", 0, -100);
        }

        /// <summary>
        /// Builds the necromancer and ritual picker under one 1400x800 root and returns that root
        /// for the menu's field.
        /// </summary>
        static GameObject NecromancerSelection(Transform c, MainMenuController menu)
        {
            var g = Kit.Ui("NecromancerSelection", c, 0, 0, 1400, 800);
            var s = g.AddComponent<NecromancerSelection>();
            var panel = Kit.Ui("NecromancerPanel", g.transform, 0, 100, 800, 500).AddComponent<NecromancerPanel>().AutoWire();
            s.NecroPanel = panel;
            s.LeftSelectNecroButton = Kit.Ui("LeftSelectNecroButton", g.transform, -500, 100, 60, 60);
            // The necromancer arrows are plain Ui objects that carry NecroSelectionArrowButton
            // with a ChangeAmount of -1 or +1, while the ritual arrows below are Kit.Buttons whose
            // lambdas pass -1 or +1 to RitualSelectionButton.
            s.LeftSelectNecroButton.AddComponent<NecroSelectionArrowButton>().ChangeAmount = -1;
            s.RightSelectNecroButton = Kit.Ui("RightSelectNecroButton", g.transform, 500, 100, 60, 60);
            s.RightSelectNecroButton.AddComponent<NecroSelectionArrowButton>().ChangeAmount = 1;
            s.LeftSelectRitualButton = Kit.Button("LeftSelectRitualButton", g.transform, () => s.RitualSelectionButton(-1), "<", -200, -250, 60).gameObject;
            s.RightSelectRitualButton = Kit.Button("RightSelectRitualButton", g.transform, () => s.RitualSelectionButton(1), ">", 200, -250, 60).gameObject;
            s.RitualLevelText = Kit.Text("RitualLevelText", g.transform, "", 0, -250);
            s.RitualLevelDescription = Kit.Text("RitualLevelDescription", g.transform, "", 0, -300, 600);
            Kit.Ui("RitualLevelExplainer", g.transform, 0, -200, 300, 40).AddComponent<RitualLevelExplainer>();
            // LockedBG has the NecromancerPanel's exact rect, 0,100 at 800x500, and is created
            // after it, so it covers the panel whenever it is shown.
            s.LockedBG = Kit.Image("LockedBG", g.transform, 0, 100, 800, 500);
            s.LockedMessageText = Kit.Text("LockedMessageText", s.LockedBG.transform, "", 0, 0, 600);
            s.BeginButtonGO = Kit.Button("Begin", g.transform, s.BeginButton, "Begin", 300, -350).gameObject;
            // Back is wired to the selection's BackButton, and menu.BackToMainMenu is then added
            // as a second listener on the same onClick.
            Kit.Button("Back", g.transform, s.BackButton, "Back", -300, -350).onClick.AddListener(menu.BackToMainMenu);
            return g;
        }

        /// <summary>The meta progression panel: a node per upgrade, in tiers of five by cost, each tier needing five more ranks.</summary>
        static GameObject MetaProgressionPanel(Transform c)
        {
            var g = Kit.Ui("MetaProgPanel", c, 0, 0, 1600, 900);
            var p = g.AddComponent<MetaprogressionPanel>();
            p.SoulsAvailableText = Kit.Text("SoulsAvailableText", g.transform, "", 0, 400);
            p.UpgradeName = Kit.Text("UpgradeName", g.transform, "", -400, -300, 600);
            p.UpgradeDescription = Kit.Text("UpgradeDescription", g.transform, "", -400, -350, 600, 60);
            p.UpgradeCost = Kit.Text("UpgradeCost", g.transform, "", -400, -400, 600);
            // Uses reflection to find every non-abstract subclass of MetaProgression in that
            // type's assembly and creates one instance of each with Activator, which needs a
            // parameterless constructor. Ties in cost are ordered by name, so the layout stays the
            // same between runs.
            var upgrades = typeof(MetaProgression).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(MetaProgression)) && !t.IsAbstract)
                .Select(t => (MetaProgression)Activator.CreateInstance(t)).OrderBy(u => u.UpgradeCost).ThenBy(u => u.UpgradeName).ToList();
            for (int i = 0; i < upgrades.Count; i++)
            {
                // x is -600 + 240 * (i % 5), which puts the five columns at -600, -360, -120, 120
                // and 360. y drops 120 per row of five. For example, i = 7 lands at column 2, row
                // 1, which is (-120, 180).
                var node = Kit.Ui(upgrades[i].UpgradeName, g.transform, -600 + 120 * (i % 5) * 2, 300 - 120 * (i / 5), 100, 100).AddComponent<MetaProgUpgrade>();
                node.ThisUpgradeName = upgrades[i].UpgradeName;
                // The requirement is 5 times the row index, so rows need 0, 5, 10 and so on; i = 7
                // is in row 1 and needs 5.
                node.RankRequirement = 5 * (i / 5);
                // Title and count labels sit 30 pixels above and below the centre of each 100x100
                // node.
                node.UpgradeTitle = Kit.Text("Title", node.transform, "", 0, 30);
                node.UpgradeCount = Kit.Text("Count", node.transform, "", 0, -30);
                p.AllUpgradeGUI.Add(node);
            }
            Kit.Button("ResetMetaProg", g.transform, p.ResetAllMetaProg, "Reset", 500, -400);
            Kit.Button("CloseMetaProg", g.transform, p.CloseMetaProgPanel, "Close", 700, -400);
            return g;
        }
    }
}
