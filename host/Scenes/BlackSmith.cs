// The BlackSmith scene: the forge's stock, the player's gear, the scrap bin, reroll and upgrade.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void BlackSmith()
        {
            var c = Kit.Canvas("Canvas").transform;
            var shop = Kit.Ui("BlackSmithController", c).AddComponent<BlackSmithController>();
            shop.BlacksmithInventory = Slots.Inventory("BlacksmithInventory", c, 0, 250, 5);
            shop.PlayerInventory = Slots.Inventory("PlayerInventory", c, 0, -150, 6, 2);
            shop.GoldTextPrefab = Slots.PriceLabelPrefab();
            // The scrap bin reuses the Compost component that the Church uses for its compost bin.
            shop.ScrapBucket = Kit.Image("ScrapBucket", c, 600, -150, 150, 150).gameObject.AddComponent<Compost>();
            // The "+5 Iron" and "10 Iron" texts are labels only; nothing here passes those amounts
            // to the controller.
            Kit.Text("ScrapLabel", shop.ScrapBucket.transform, "Scrap (+5 Iron)", 0, -100);
            Kit.Button("Reroll", c, () => shop.RefreshShop(false), "Reroll (10 Iron)", -200, 420);
            // Upgrade is kept on the controller as UpgradeButton and gets its own tooltip, while
            // the Reroll button is not stored anywhere.
            shop.UpgradeButton = Kit.Button("Upgrade", c, shop.UpgradeShop, "Upgrade", 200, 420).gameObject;
            shop.UpgradeButton.AddComponent<BlacksmithUpgradeTooltip>();
        }
    }
}
