// The Town scene: the buildings (highlight, tooltip, entry), the gate and its preview of today's attackers, the day
// event panel, and the HUD when none is alive yet.
using TMPro;
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the town: a TownManager with six clickable buildings in world space, the gate's
        /// preview spawn point, and a canvas holding the event panel.
        /// </summary>
        static void Town()
        {
            Kit.Camera();
            // Each Building call returns rollover, mouse-over and closed objects for the manager's
            // fields. Church, Lab and Gate have no closed sign, so their third value is null and
            // discarded.
            var town = new GameObject("TownManager").AddComponent<TownManager>();
            (town.ChurchRollover, town.ChurchMouseOver, _) = Building("Church", GameLocation.Church, -6, 1.5f);
            (town.WorkshopRollover, town.WorkshopMouseOver, _) = Building("Lab", GameLocation.Lab, -2, 1.5f);
            (town.WitchRollover, town.WitchMouseOver, town.WitchClosed) = Building("Bear", GameLocation.Witch, 2, 1.5f);
            (town.BlacksmithRollover, town.BlacksmithMouseOver, town.BlacksmithClosed) = Building("BlackSmith", GameLocation.BlackSmith, 6, 1.5f);
            (town.DemonologistRollover, town.DemonologistMouseOver, town.DemonologistClosed) = Building("Demonologist", GameLocation.Demonologist, -4, -2);
            (town.GateRollover, town.GateMouseOver, _) = Building("Gate", GameLocation.Gate, 4, -2);
            // The preview group's spawn point is at (4,-4), two units below the gate at (4,-2).
            town.BattlePreviewGroupSpawnLocation = Kit.World("BattlePreviewGroupSpawnLocation", null, 4, -4);
            Kit.World("EndTownPhase", null, 0, -3.5f).AddComponent<EndTownPhase>();

            var canvas = Kit.Canvas("Canvas");
            town.TheEventController = EventPanel(canvas.transform);
            // The HUD prefab is instantiated only when no GUIController instance exists, so an
            // existing HUD is not duplicated.
            if (GUIController.Instance == null) Object.Instantiate(Hud.Prefab());
        }

        /// <summary>A building: its hover highlight, its rollover art, the tooltip's anchor and its "closed" sign.</summary>
        static (GameObject rollover, GameObject mouseOver, GameObject closed) Building(string name, GameLocation location, float x, float y)
        {
            // The 3x2 collider is what Highlight and the location components need for mouse hover
            // and clicks on a world sprite.
            var b = Kit.World(name, null, x, y);
            b.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
            b.AddComponent<BoxCollider2D>().size = new Vector2(3, 2);
            b.AddComponent<Highlight>().ThisLocation = location;
            // The gate gets LookOutTheGates instead of TownLocation, so no Location is set on it.
            if (location == GameLocation.Gate) b.AddComponent<LookOutTheGates>();
            else b.AddComponent<TownLocation>().Location = location;
            // Child names use this field instead of the building name. For example,
            // Building("Bear", Witch, ...) loads the "Bear" sprite for the root but makes
            // WitchRollover, WitchClosed and WitchMouseOver.
            var field = location switch
            {
                GameLocation.Lab => "Workshop", GameLocation.Witch => "Witch", GameLocation.BlackSmith => "Blacksmith", _ => name
            };
            var rollover = Kit.World(field + "Rollover", b.transform);
            rollover.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(field + "Rollover");
            GameObject closed = null;
            // Only the Witch, BlackSmith and Demonologist get a closed sign, and it starts
            // inactive.
            if (location == GameLocation.Witch || location == GameLocation.BlackSmith || location == GameLocation.Demonologist)
            {
                closed = Kit.World(field + "Closed", b.transform);
                closed.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(field + "Closed");
                closed.SetActive(false);
            }
            // MouseOver is an empty anchor with no renderer, placed 1.2 units above the building.
            return (rollover, Kit.World(field + "MouseOver", b.transform, 0, 1.2f), closed);
        }

        static EventController EventPanel(Transform c)
        {
            // The controller sits on its own object, a sibling of EventPanel, so hiding the panel
            // does not deactivate the controller.
            var ec = Kit.Ui("EventController", c).AddComponent<EventController>();
            ec.EventPanel = Kit.Image("EventPanel", c, 0, 0, 1000, 700).gameObject;
            var e = ec.EventPanel.transform;
            // The options and results panels share the same 1000x700 rect inside EventPanel, and
            // only one of them is meant to be active at a time.
            ec.EventOptionPanel = Kit.Ui("EventOptionPanel", e, 0, 0, 1000, 700);
            var o = ec.EventOptionPanel.transform;
            ec.TitleOfEvent = Kit.Text("TitleOfEvent", o, "", 0, 300, 800);
            ec.DescriptionOfEvent = Kit.Text("DescriptionOfEvent", o, "", 0, 180, 900, 160);
            ec.EventOptionHolder = Kit.Ui("EventOptionHolder", o, 0, 0, 900, 300);
            // Rows is configured through string-named Set calls. The option prefab is 40 pixels
            // high against the 50-pixel Step given here.
            ec.EventOptionHolder.AddComponent<Rows>().Set("Name", "Option").Set("Step", new Vector2(0, -50));
            ec.EventOptionsPrefab = Kit.Prefab("EventOption", g =>
            {
                ((RectTransform)g.transform).sizeDelta = new Vector2(900, 40);
                g.AddComponent<TextMeshProUGUI>();
                g.AddComponent<EventSelection>();
            }, ui: true);
            ec.EventPanelResults = Kit.Ui("EventPanelResults", e, 0, 0, 1000, 700);
            var r = ec.EventPanelResults.transform;
            ec.EventResultsPanelTitleOfEvent = Kit.Text("EventResultsPanelTitleOfEvent", r, "", 0, 300, 800);
            ec.EventResultsPannelDescriptionOfEvent = Kit.Text("EventResultsPannelDescriptionOfEvent", r, "", 0, 180, 900, 160);
            ec.EventResultsPannelResultsOfEvent = Kit.Text("EventResultsPannelResultsOfEvent", r, "", 0, 0, 900, 160);
            Kit.Button("OK", r, ec.PressedOK, "OK", 0, -300);
            // Results is hidden while EventOptionPanel stays active, so when EventPanel is
            // switched on it shows the options first.
            ec.EventPanelResults.SetActive(false);
            ec.EventPanel.SetActive(false);
            return ec;
        }
    }
}
