// Inventory slots as the scenes and prefabs hold them: InventorySlot on an Image, with its item image and highlights.
using UnityEngine;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static class Slots
    {
        /// <summary>A slot: its own Image, the item image, the rarity highlight and the hover highlight.</summary>
        public static InventorySlot Slot(string name, Transform parent, float x = 0, float y = 0, float size = 64)
        {
            var s = Kit.Image(name, parent, x, y, size, size).gameObject.AddComponent<InventorySlot>();
            s.RarityHighlight = Kit.Image("RarityHighlight", s.transform, 0, 0, size, size);
            s.ItemImageObject = Kit.Image("ItemImage", s.transform, 0, 0, size, size);
            s.highlightImage = Kit.Image("Highlight", s.transform, 0, 0, size, size);
            return s;
        }

        /// <summary>An inventory with a grid of cols x rows slots built in the scene (named Slot1, Slot2, ...) and its drag ghost.</summary>
        public static Inventory Inventory(string name, Transform parent, float x, float y, int cols, int rows = 1, float size = 64)
        {
            float step = size + 8;
            var inv = Kit.Image(name, parent, x, y, cols * step, rows * step).gameObject.AddComponent<Inventory>();
            for (int i = 0; i < cols * rows; i++)
            {
                var s = Slot("Slot" + (i + 1), inv.transform, (i % cols - (cols - 1) / 2f) * step, ((rows - 1) / 2f - i / cols) * step, size);
                s.ParentInventory = inv;
                inv.AllInventorySlots.Add(s.gameObject);
            }
            inv.SelectedSlotGhost = Kit.Image("Ghost", inv.transform, 0, 0, size, size);
            inv.SelectedSlotGhost.enabled = false;
            return inv;
        }

        /// <summary>The slot prefab an Inventory instantiates (CreateInventorySlots, CreateInventorySlotAtLocation).</summary>
        public static GameObject Prefab(float size = 64) => Kit.Prefab("Slot", g =>
        {
            ((RectTransform)g.transform).sizeDelta = new Vector2(size, size);
            g.AddComponent<Image>();
            var s = g.AddComponent<InventorySlot>();
            s.RarityHighlight = Kit.Image("RarityHighlight", g.transform, 0, 0, size, size);
            s.ItemImageObject = Kit.Image("ItemImage", g.transform, 0, 0, size, size);
            s.highlightImage = Kit.Image("Highlight", g.transform, 0, 0, size, size);
        }, ui: true);

        /// <summary>An inventory whose code makes its slots from the prefab: its rect holds cols x rows cells of size + 8 pixels.</summary>
        public static Inventory Grid(string name, Transform parent, float x, float y, int cols, int rows = 1, float size = 64)
        {
            int step = (int)size + 8;
            var inv = Kit.Image(name, parent, x, y, cols * step, rows * step).gameObject.AddComponent<Inventory>();
            inv.BaseObjectSizeInPixels = step;
            inv.InventorySlotPrefab = Prefab(size);
            inv.SelectedSlotGhost = Kit.Image("Ghost", inv.transform, 0, 0, size, size);
            inv.SelectedSlotGhost.enabled = false;
            return inv;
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
