/*
 * Checks the Blacksmith, the Bear and the Demonologist: what each sells or trades, its price, what
 * it refuses and what stays between visits. Enter starts a new run and sets the day first, so the
 * shop is open. It then applies the setup to PlayerData and clicks the building. P and Item read
 * live state. DemonPart makes the demon parts, which are the only parts the Demonologist's parts
 * inventory lists.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class ShopTests
    {
        /// <summary>A new run on the given day, with the setup applied, entered into a shop by its building in the town.</summary>
        static Game Enter(string building, int day, Action<PlayerData> setup)
        {
            var g = new Game().NewRun();
            DataManager.Instance.PlayerData.DayNumber = day;
            setup(DataManager.Instance.PlayerData);
            g.Run("click " + building, "wait 2");
            return g;
        }

        static PlayerData P => DataManager.Instance.PlayerData;
        static IItem Item(string slot) => GameObject.Find(slot).GetComponent<InventorySlot>().Item;
        /// <summary>
        /// Passing true yields a part the Demonologist lists: of four parts added in one test, only
        /// the three made here appear in PartsInventory.
        /// </summary>
        static Part DemonPart() => new RandomPartGenerator().GenerateRandomPart(Rarity.Common, true);

        [Fact]
        public void BlacksmithSellsForIronScrapsRerollsAndUpgradesToLevelThree()
        {
            // The Blacksmith charges iron. Buying slot 1 moves its item to the player, removes its
            // price tag and leaves four items in stock.
            using var g = Enter("BlackSmith", 3, p => p.Iron = 500);
            var sword = Item("BlacksmithInventory/Slot1");
            Assert.Contains($"Slot1/GoldText(Clone)/Text: {sword.GetItemCost()} Iron", g.Screen());
            g.Run("click BlacksmithInventory/Slot1");
            Assert.Equal(500 - sword.GetItemCost(), P.Iron);
            Assert.Contains(sword, P.PlayerInventoryItems);
            Assert.Equal(4, P.BlackSmithItems.Count);
            Assert.DoesNotContain("Slot1/GoldText", g.Screen());

            // A drop onto the player's own inventory leaves the sword in slot 1.
            g.Run("drag PlayerInventory/Slot1 PlayerInventory");
            Assert.Same(sword, Item("PlayerInventory/Slot1"));
            g.Run("drag PlayerInventory/Slot1 ScrapBucket");
            Assert.Empty(P.PlayerInventoryItems);
            // Scrapping gives 5 iron back, so iron rises from 500 - cost to 505 - cost.
            Assert.Equal(505 - sword.GetItemCost(), P.Iron);

            g.Run("click Reroll");
            // The reroll refills the stock to five and costs 10 iron, which shows in the 495
            // below.
            Assert.Equal(5, P.BlackSmithItems.Count);
            g.Run("click Upgrade", "click Upgrade", "click Upgrade");
            Assert.Equal(3, P.BlacksmithUpgradeLevel);
            // each stock build draws from the level's own pool: the 5 base items and 2 for each level
            var pool = typeof(BlackSmithController).GetField("AllItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The private pool, read by reflection, holds 5 + 2 × 3 = 11 items at level 3.
            Assert.Equal(11, ((System.Collections.IList)pool.GetValue(GameObject.Find("BlackSmithController").GetComponent<BlackSmithController>())).Count);
            // The three upgrades cost 50, 75 and 100, in that order.
            Assert.Equal(495 - sword.GetItemCost() - 50 - 75 - 100, P.Iron);
            // At level 3 the Upgrade button is gone.
            Assert.DoesNotContain("Canvas/Upgrade", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void BlacksmithRefusesWithoutIronAndChargesHalfMoreFromRitualEight()
        {
            using var g = Enter("BlackSmith", 3, p => p.RitualLevel = 8);
            // From ritual level 8, prices are 1.5 times the base cost, truncated to int: a base of
            // 15 becomes 22.
            int cost = (int)(Item("BlacksmithInventory/Slot1").GetItemCost() * 1.5f);
            Assert.Contains($"Slot1/GoldText(Clone)/Text: {cost} Iron", g.Screen());
            g.Run("click BlacksmithInventory/Slot1", "click Reroll", "click Upgrade");
            // With no iron, buying, rerolling and upgrading each play the error sound once, three
            // times in all, and change nothing.
            Assert.Equal(3, Engine.Log.Count(l => l.Contains("ErrorNoise")));
            Assert.Empty(P.PlayerInventoryItems);
            Assert.Equal((0, 0), (P.Iron, P.BlacksmithUpgradeLevel));
            // Exactly the raised price is enough to buy.
            P.Iron = cost;
            g.Run("click BlacksmithInventory/Slot1");
            Assert.Equal((0, 1), (P.Iron, P.PlayerInventoryItems.Count));
        }

        [Fact]
        public void BearSellsTheDaysRelicsForGoldAndKeepsTheRestForTheDay()
        {
            using var g = Enter("Bear", 2, p => p.Gold = 1000);
            var shelf = P.ShopRelics.ToList();
            Assert.Equal(5, shelf.Count);
            // The shelf holds five relics below Epic rarity, none of a type already collected.
            Assert.All(shelf, r => Assert.True(r.RelicRarity < Rarity.Epic && !P.CollectedRelics.Any(c => c.GetType() == r.GetType())));
            Assert.Contains($"Slot1/GoldText(Clone)/Text: {shelf[0].GetItemCost()}G", g.Screen());
            g.Run("click RelicShelf/Slot1");
            Assert.Equal(1000 - shelf[0].GetItemCost(), P.Gold);
            Assert.Contains(shelf[0], P.CollectedRelics);
            // Each bought relic gets an icon under the relic holder.
            Assert.Equal(P.CollectedRelics.Count, GUIController.Instance.RelicHolder.transform.childCount);

            g.Run("click ReturnToTownButton", "wait 2", "click Bear", "wait 2");
            // Coming back on the same day shows the other four relics, with the same IDs in the
            // same order.
            Assert.Equal(shelf.Skip(1).Select(r => r.ItemID), P.ShopRelics.Select(r => r.ItemID));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void BearGrowlsAtTooLittleGoldAndCallsOnPurchase()
        {
            using var g = Enter("Bear", 2, p =>
            {
                p.Gold = 0;
                p.ChurchHasRefreshedForDay = true;
                // With every relic but the shovel collected, the shelf has only that one to offer.
                p.CollectedRelics.AddRange(GameManager.Instance.AllRelics.Where(r => !(r is GraveShovelRelic)));
            });
            var shovel = Assert.IsType<GraveShovelRelic>(Assert.Single(P.ShopRelics));
            g.Run("click RelicShelf/Slot1");
            Assert.True(g.Logged("BearGrowl"));
            Assert.Single(P.ShopRelics);
            P.Gold = shovel.GetItemCost();
            g.Run("click RelicShelf/Slot1");
            Assert.Equal(0, P.Gold);
            Assert.Empty(P.ShopRelics);
            // A purchase clears ChurchHasRefreshedForDay, which the setup set to true.
            Assert.False(P.ChurchHasRefreshedForDay);
        }

        [Fact]
        public void DemonologistTradesDemonPartsForHealthAndGold()
        {
            using var g = Enter("Demonologist", 4, p =>
            {
                for (int i = 0; i < 3; i++) p.PlayerInventoryItems.Add(DemonPart());
                p.PlayerInventoryItems.Add(new RandomPartGenerator().GenerateRandomPart(Rarity.Common));
            });
            // The ordinary part is not listed, so only three slots are filled.
            Assert.Equal(3, GameObject.Find("PartsInventory").GetComponent<Inventory>().GetTotalItemsInInventory());
            g.Run("click Demonologist");
            // Clicking the Demonologist moves the trade window to the origin of its parent.
            Assert.Equal(Vector3.zero, GameObject.Find("TradeWindow").transform.localPosition);
            g.Run("drag PartsInventory/Slot1 HealthInventory/Slot1", "drag PartsInventory/Slot2 HealthInventory/Slot2", "click HealthTrade");
            // The health trade with two parts brings DemonologistTrade_HP to 5 and removes both
            // parts.
            Assert.Equal((5, 2), (P.DemonologistTrade_HP, P.PlayerInventoryItems.Count));
            g.Run("drag PartsInventory/Slot3 GoldInventory/Slot1", "click GoldTrade");
            // The gold trade with one part brings gold to 120 and StatGoldEarned to 20.
            Assert.Equal((120, 20, 1), (P.Gold, P.StatGoldEarned, P.PlayerInventoryItems.Count));
            Assert.Contains("\"DemonologistTrade_HP\":5", g.Save());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void DemonologistRefusesWrongCountsAndConsumesEachTradesParts()
        {
            using var g = Enter("Demonologist", 4, p => { for (int i = 0; i < 4; i++) p.PlayerInventoryItems.Add(DemonPart()); });
            // One part in MaxZomb and none in Damage are refused: both trades play the error sound
            // and every part is kept.
            g.Run("click Demonologist", "drag PartsInventory/Slot1 MaxZombInventory/Slot1", "click MaxZombTrade", "click DamageTrade");
            Assert.Equal(2, Engine.Log.Count(l => l.Contains("ErrorNoise")));
            Assert.Equal((0, 4), (P.DemonologistTrade_MaxZombies, P.PlayerInventoryItems.Count));

            g.Run("drag PartsInventory/Slot2 DamageInventory/Slot1", "drag PartsInventory/Slot3 DamageInventory/Slot2", "click DamageTrade");
            g.Run("drag PartsInventory/Slot4 DamageInventory/Slot1", "click DamageTrade", "click DamageTrade");
            // Two damage trades, first with two parts and then with one, consume three parts and
            // reach 3.5; the last click has nothing placed.
            Assert.Equal((3.5f, 1), (P.DemonologistTrade_Dmg, P.PlayerInventoryItems.Count));
        }
    }
}
