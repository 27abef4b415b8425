// The Lab scene: the parts and items tabs, the pentagram, the workshop monster card, the roster, Raise/Break Apart.
using UnityEngine;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the Lab scene in code and hands each object it creates to a field of the
        /// LabController that sits on the canvas.
        /// </summary>
        static void Lab()
        {
            Kit.Camera();
            var canvas = Kit.Canvas("Canvas");
            var c = canvas.transform;
            var lab = canvas.AddComponent<LabController>();
            // The background is a SpriteRenderer on a world object outside the canvas, not a UI
            // Image like the rest of this scene.
            lab.BGSprite = Kit.World("BG").AddComponent<SpriteRenderer>();
            lab.RhalNecro = Kit.Sprite("Lab_Rhal");
            lab.TelTalNecro = Kit.Sprite("Lab_TelTal");
            lab.AdjovNecro = Kit.Sprite("Lab_Adjov");
            lab.SpringstepNecro = Kit.Sprite("Lab_Springstep");
            // The empty setup callback adds no components to the drop effect prefab.
            lab.PartDropFX = Kit.Prefab("PartDropFX", g => { });

            // Both tabs below get the same position and size, -650,0 at 440x840, so they sit on
            // top of each other.
            lab.PartsButton = Kit.Button("PartsButton", c, lab.LoadPartsTab, "Parts", -760, 460);
            lab.ItemButton = Kit.Button("ItemButton", c, lab.LoadItemTab, "Items", -580, 460);
            lab.PartsTab = Kit.Ui("PartsTab", c, -650, 0, 440, 840);
            lab.PartsTab.AddComponent<ScrollRect>();
            // A 6x8 grid of 48 slots: each cell is 64+8 = 72 pixels, so the rect is 432x576 and
            // fits inside the 440-wide tab.
            lab.PlayerInventory = Slots.Inventory("PlayerInventory", lab.PartsTab.transform, 0, 60, 6, 8);
            // The sort buttons act on PlayerInventory only, and the items tab gets none.
            SortButtons("Sort", lab.PartsTab.transform, -300, lab.PlayerInventory, 80);
            lab.ItemTab = Kit.Ui("ItemTab", c, -650, 0, 440, 840);
            // 6x4 gives 24 slots in a 432x288 rect.
            lab.ItemInventory = Slots.Inventory("ItemInventory", lab.ItemTab.transform, 0, 60, 6, 4);

            var pentagram = Kit.Image("Pentagram", c, 0, 100, 500, 500).gameObject;
            // The pentagram Image is itself the Inventory, but no slots are built for it here; it
            // only gets the slot prefab and a ghost, so its slots have to come from that prefab.
            lab.PentagramInventory = pentagram.AddComponent<Inventory>();
            lab.PentagramInventory.InventorySlotPrefab = Slots.Prefab();
            lab.PentagramInventory.SelectedSlotGhost = Kit.Image("Ghost", pentagram.transform, 0, 0, 64, 64);
            lab.PentagramInventory.SelectedSlotGhost.enabled = false;
            pentagram.AddComponent<PentagramTooltip>();

            // Raise is an Image with AnimateButton rather than a Kit.Button, so no click listener
            // is attached here.
            var raise = Kit.Image("Raise", c, 0, -250, 200, 60).gameObject;
            raise.AddComponent<AnimateButton>();
            lab.RaiseDestroyButtonText = Kit.Text("Text", raise.transform, "Raise", 0, 0, 200, 60);
            // The three warnings are stacked 40 pixels apart at -320, -360 and -400, and only the
            // inventory-space one starts hidden.
            lab.MinPartsWarning = Kit.Text("MinPartsWarning", c, "Place at least four parts on the pentagram", 0, -320, 600).gameObject;
            lab.MaxZombieWarning = Kit.Text("MaxZombieWarning", c, "You control as many zombies as you can", 0, -360, 600).gameObject;
            lab.InventorySpaceWarning = Kit.Text("InventorySpaceWarning", c, "Not enough space in the inventory", 0, -400, 600).gameObject;
            lab.InventorySpaceWarning.SetActive(false);

            lab.MonsterCardMain = Kit.Ui("MonsterCardMain", c, 450, 60, 500, 900);
            // The card's header sits near the top of the 900-high MonsterCardMain, and the slot
            // rows below are children of that panel, not of the card.
            var card = lab.WorkshopMonsterCard = Kit.Ui("WorkshopMonsterCard", lab.MonsterCardMain.transform, 0, 400, 500, 60).AddComponent<MonsterCard>();
            card.PartsHolder = Kit.Ui("PartsHolder", lab.MonsterCardMain.transform, 0, -340, 400, 80);
            card.CardPartsInventory = Slots.Inventory("CardPartsInventory", card.PartsHolder.transform, 0, 0, 5);
            // Index 4 is the fifth slot, so the row above must keep at least five columns or this
            // lookup fails.
            card.ExtraPartSlot = card.CardPartsInventory.AllInventorySlots[4];
            card.ExtraPartSlot.SetActive(false);
            card.WeaponInventory = Slots.Inventory("WeaponInventory", lab.MonsterCardMain.transform, -60, -420, 1);
            card.ArmorInventory = Slots.Inventory("ArmorInventory", lab.MonsterCardMain.transform, 60, -420, 1);
            // AutoWire has to run before the next line reads NameField, because nothing in this
            // method sets that field.
            card.AutoWire();
            card.NameField.onEndEdit.AddListener(lab.ChangeZombieName);

            lab.RosterContent = Kit.Ui("RosterContent", c, 830, 0, 200, 900);
            // Roster rows are 200x60 UI prefabs, the same width as RosterContent.
            lab.RosterPrefab = Kit.Prefab("ZombieRow", g =>
            {
                g.AddComponent<Image>();
                ((RectTransform)g.transform).sizeDelta = new Vector2(200, 60);
                var row = g.AddComponent<ZombieRosterItem>().AutoWire();
                row.Highight.SetActive(false);
            }, ui: true);
        }
    }
}
