// Inventory slots as the scenes and prefabs hold them: InventorySlot on an Image, with its item image and highlights.
using UnityEngine;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static class Slots
    {
        /// <summary>A slot: its own Image, the item image, the rarity highlight and the hover highlight.</summary>
        public static InventorySlot Slot(string name, Transform parent, float x = 0, float y = 0, float size = 64)
            => Fill(Kit.Image(name, parent, x, y, size, size).gameObject.AddComponent<InventorySlot>(), size);

        static InventorySlot Fill(InventorySlot s, float size)
        {
            s.RarityHighlight = Kit.Image("RarityHighlight", s.transform, 0, 0, size, size);
            s.ItemImageObject = Kit.Image("ItemImage", s.transform, 0, 0, size, size);
            s.highlightImage = Kit.Image("Highlight", s.transform, 0, 0, size, size);
            return s;
        }

        /// <summary>An inventory's rect of cols x rows cells of size + 8 pixels.</summary>
        static Inventory Empty(string name, Transform parent, float x, float y, int cols, int rows, float size)
            => Kit.Image(name, parent, x, y, cols * (size + 8), rows * (size + 8)).gameObject.AddComponent<Inventory>();

        /// <summary>The inventory's drag ghost, after its slots.</summary>
        static Inventory WithGhost(Inventory inv, float size)
        {
            inv.SelectedSlotGhost = Kit.Image("Ghost", inv.transform, 0, 0, size, size);
            inv.SelectedSlotGhost.enabled = false;
            return inv;
        }

        /// <summary>An inventory with a grid of cols x rows slots built in the scene (named Slot1, Slot2, ...).</summary>
        public static Inventory Inventory(string name, Transform parent, float x, float y, int cols, int rows = 1, float size = 64)
        {
            float step = size + 8;
            var inv = Empty(name, parent, x, y, cols, rows, size);
            for (int i = 0; i < cols * rows; i++)
            {
                var s = Slot("Slot" + (i + 1), inv.transform, (i % cols - (cols - 1) / 2f) * step, ((rows - 1) / 2f - i / cols) * step, size);
                s.ParentInventory = inv;
                inv.AllInventorySlots.Add(s.gameObject);
            }
            return WithGhost(inv, size);
        }

        /// <summary>The slot prefab an Inventory instantiates (CreateInventorySlots, CreateInventorySlotAtLocation).</summary>
        public static GameObject Prefab(float size = 64) => Kit.Prefab("Slot", g =>
        {
            ((RectTransform)g.transform).sizeDelta = new Vector2(size, size);
            g.AddComponent<Image>();
            Fill(g.AddComponent<InventorySlot>(), size);
        }, ui: true);

        /// <summary>An inventory whose code makes its slots from the prefab.</summary>
        public static Inventory Grid(string name, Transform parent, float x, float y, int cols, int rows = 1, float size = 64)
        {
            var inv = Empty(name, parent, x, y, cols, rows, size);
            inv.BaseObjectSizeInPixels = (int)size + 8;
            inv.InventorySlotPrefab = Prefab(size);
            return WithGhost(inv, size);
        }

        /// <summary>A shop's price label: GoldText on the root, its background and text as children.</summary>
        public static GameObject PriceLabelPrefab() => Kit.Prefab("GoldText", g =>
        {
            ((RectTransform)g.transform).anchoredPosition = new Vector2(0, -40);
            var t = g.AddComponent<GoldText>();
            t.background = Kit.Image("Background", g.transform, 0, 0, 60, 24);
            t.tooltipText = Kit.Text("Text", g.transform, "", 0, 0, 60, 24);
        }, ui: true);
    }
}
