// The WorkSceneNew scene: the job headers, a row of slots for each job, the zombie roster below.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void WorkSceneNew()
        {
            Kit.Camera();
            var canvas = Kit.Canvas("Canvas");
            var c = canvas.transform;
            // All six inventories below share one ghost image, which starts hidden.
            var work = Kit.World("WorkManager").AddComponent<WorkManagerNew>();
            work.GUIControllerPrefab = Hud.Prefab();
            work.MultiplierPrefab = Kit.Prefab("Multiplier", g => g.AddComponent<TextMeshProUGUI>(), ui: true);
            var ghost = Kit.Image("SelectedSlotGhost", c, 0, 0, 80, 80);
            ghost.enabled = false;

            (work.Mining, work.MineInventory) = WorkRow("Mining", "Mine", 0, c, ghost);
            (work.Farming, work.FarmInventory) = WorkRow("Farming", "Farm", 1, c, ghost);
            (work.Recruiting, work.RecruitInventory) = WorkRow("Recruiting", "Recruit", 2, c, ghost);
            (work.Worshiping, work.WorshipInventory) = WorkRow("Worshiping", "Worship", 3, c, ghost);
            (work.Constructing, work.ConstructionInventory) = WorkRow("Constructing", "Construction", 4, c, ghost);
            // The roster's 12 slots span x from -495 to 495 at y -420, below the five job rows.
            work.ZombieWorkerInventory = WorkInventory("ZombieWorkerInventory", "Roster", 12, c, -420, ghost);
            // Moving the ghost to the last sibling makes it draw above every row built after it.
            ghost.transform.SetSiblingIndex(c.childCount);
        }

        static (WorkOption, Inventory) WorkRow(string header, string slots, int row, Transform c, Image ghost)
        {
            // Rows step down 140 pixels: row 0 sits at y 320, row 4 (Constructing) at -240.
            float y = 320 - 140 * row;
            var option = Kit.Image(header, c, -700, y, 240, 110).gameObject.AddComponent<WorkOption>();
            Kit.Text("Label", option.transform, slots, 0, 0, 220);
            return (option, WorkInventory(slots + "Inventory", slots, 6, c, y, ghost));
        }

        static Inventory WorkInventory(string name, string slots, int count, Transform c, float y, Image ghost)
        {
            var inv = Kit.Ui(name, c, 0, y, 90 * count, 90).AddComponent<Inventory>();
            inv.SelectedSlotGhost = ghost;
            for (int i = 0; i < count; i++)
            {
                // Centres the slots on the inventory: with count 6, x runs -225, -135, -45, 45,
                // 135, 225; names run Mine1 to Mine6.
                var slot = Slots.Slot(slots + (i + 1), inv.transform, 90 * i - 45 * (count - 1), 0, 80);
                slot.ParentInventory = inv;
                inv.AllInventorySlots.Add(slot.gameObject);
            }
            return inv;
        }
    }
}
