// The Church scene: the part shop with its stock and the player's parts, the compost bin, sort, reroll and upgrade.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void Church()
        {
            Kit.Camera();
            var canvas = Kit.Canvas("Canvas");
            var shop = Kit.Image("MonsterPartShop", canvas.transform, 0, 0, 1920, 1080).gameObject.AddComponent<MonsterPartShop>();
            var c = shop.transform;

            // The shop stock is given a slot prefab and a 72-pixel base size after it is created,
            // which no other shop inventory here gets.
            shop.MonsterShopInventory = Slots.Inventory("ShopInventory", c, 0, 300, 13);
            shop.MonsterShopInventory.InventorySlotPrefab = Slots.Prefab();
            shop.MonsterShopInventory.BaseObjectSizeInPixels = 72;
            // The player's parts live in a grid inside a scroll view; setting the grid's
            // RectTransform as content is what lets ScrollRect move it.
            var scroll = Kit.Ui("PlayerInventoryScroll", c, 0, -150, 576, 288).AddComponent<ScrollRect>();
            shop.PlayerInventoryScrollRect = scroll;
            shop.PlayerInventory = Slots.Grid("PlayerInventory", scroll.transform, 0, 0, 8, 4);
            scroll.content = (RectTransform)shop.PlayerInventory.transform;
            // Both inventories get a sort row, the shop's above at y 380 and the player's below at
            // -350.
            SortButtons("ShopSort", c, 380, shop.MonsterShopInventory);
            SortButtons("PlayerSort", c, -350, shop.PlayerInventory);

            // One ItemRarity is made per rarity, in the order Common to Epic, with only
            // RarityLevel set.
            shop.ItemRarities = new[] { Rarity.Common, Rarity.Uncommon, Rarity.Rare, Rarity.Legendary, Rarity.Epic }
                .Select(r => new ItemRarity { RarityLevel = r }).ToList();
            shop.GoldTextPrefab = Slots.PriceLabelPrefab();
            shop.LockPrefab = Kit.Prefab("Lock", g =>
            {
                g.AddComponent<Image>().sprite = Kit.Sprite("Lock");
                Kit.Text("Text", g.transform, "Locked", 0, 20, 64, 20);
            }, ui: true);
            // PartDropFX is a prefab with no components of its own.
            shop.PartDropFX = Kit.Prefab("PartDropFX", g => { });
            shop.CompostBucket = Kit.Image("CompostBin", c, 500, -150, 150, 150).gameObject.AddComponent<Compost>();
            shop.UpgradeButton = Kit.Button("Upgrade", c, shop.UpgradeShop, "Upgrade", 500, 100).gameObject;
            shop.UpgradeButton.AddComponent<ChurchUpgradeTooltip>();
            Kit.Button("Reroll", c, () => shop.RefreshShop(false), "Reroll (10 energy)", -500, 100);
            shop.Shovel = Kit.Image("Shovel", c, -700, -300).gameObject;
            shop.AutoWire(null, "LockGUI", "PlayerGoldText");
        }

        /// <summary>A row of SortPartsByStat buttons (PrefixStrength ... PrefixLuck) for an inventory; the Lab's too.</summary>
        static void SortButtons(string prefix, Transform parent, float y, Inventory inventory, float w = 160)
        {
            // With five stats, i - 2 runs from -2 to 2; at the default w of 160 the offsets are
            // -340, -170, 0, 170 and 340, a centred row with 10 between the buttons.
            var stats = new[] { AttributeStat.Strength, AttributeStat.Dexterity, AttributeStat.Constitution, AttributeStat.Endurance, AttributeStat.Luck };
            for (int i = 0; i < stats.Length; i++)
            {
                // Each name joins the prefix and the stat, for example ShopSortStrength or
                // PlayerSortLuck.
                var b = Kit.Image(prefix + stats[i], parent, (i - 2) * (w + 10), y, w, 40).gameObject.AddComponent<SortPartsByStat>();
                Kit.Text("Text", b.transform, stats[i].ToString(), 0, 0, w, 40);
                b.ThisStat = stats[i];
                b.InventoryToSort = inventory;
            }
        }
    }
}
