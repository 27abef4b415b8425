// The Bear scene (GameLocation.Witch): the bear's shelf of relics for gold.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void Bear()
        {
            var c = Kit.Canvas("Canvas").transform;
            // The bear shop's shelf, price label prefab and witch panel are built through the same
            // Slots and Kit helpers as the other shops, and the bear image carries its own
            // tooltip.
            var shop = Kit.Ui("BearShopManager", c).AddComponent<BearShopManager>();
            shop.MainInventory = Slots.Inventory("RelicShelf", c, 0, 0, 5, 1, 80);
            shop.GoldTextPrefab = Slots.PriceLabelPrefab();
            Kit.Image("Bear", c, 0, 300, 300, 250).gameObject.AddComponent<RelicBearToolTip>();
            Kit.Ui("WitchController", c, 0, -300, 600, 200).AddComponent<WitchController>().AutoWire();
        }
    }
}
