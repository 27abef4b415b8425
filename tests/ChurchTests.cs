/*
 * Tests the church shop, entered from a fresh run's town. The Church helper clears the collected
 * relics, applies an optional setup to the live PlayerData and clicks into the church. Stock
 * snapshots the shop's item IDs as an array, so whole inventories compare by value and order.
 * Tests cover the day's rolled and restored stock, buying, locks across rerolls, purchases and
 * sorting, composting and paid shop upgrades. They check PlayerData, the rendered screen and the
 * save file.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class ChurchTests
    {
        /// <summary>
        /// Evaluated on each use, so it reads whatever PlayerData the DataManager holds at that
        /// moment.
        /// </summary>
        static PlayerData Data => DataManager.Instance.PlayerData;

        /// <summary>A new run, set up as given, then into the church through the town's building.</summary>
        static Game Church(Action<PlayerData> setup = null)
        {
            var g = new Game().NewRun();
            // Cleared before setup, so the Shovel button and relic effects appear only when a test
            // adds the relic itself.
            Data.CollectedRelics.Clear();
            setup?.Invoke(Data);
            g.Run("click Church", "wait 2");
            return g;
        }

        /// <summary>
        /// Rebuilt on every read; keep a copy in a local to compare stock before and after an
        /// action.
        /// </summary>
        static Guid[] Stock => Data.ChurchShopInventoryitems.Select(i => i.ItemID).ToArray();
        static Part Rolled() => new RandomPartGenerator().GenerateRandomPart(Rarity.Rare);

        [Fact]
        public void TheDaysFirstVisitRollsThirteenTierWeightedPartsThatLaterVisitsRestore()
        {
            using var g = Church();
            Assert.Contains("scene Church", g.Screen());
            Assert.Equal(13, Stock.Length);
            // At upgrade level 0, no rolled part is above Uncommon.
            Assert.All(Data.ChurchShopInventoryitems, p => Assert.True(p.GetRarity() <= Rarity.Uncommon));
            Assert.Contains("Slot13/GoldText(Clone)/Text: " + Data.ChurchShopInventoryitems[12].GetItemCost() + "G", g.Screen());
            Assert.Null(GameObject.Find("Shovel"));
            var first = Stock;
            // Leaving and re-entering on the same day must restore the identical stock rather than
            // roll again. Restored slots render as Slot(Clone), so the count below matches that
            // path.
            g.Run("click ReturnToTownButton", "wait 2", "click Church", "wait 2");
            Assert.Equal(first, Stock);
            Assert.Equal(13, g.Screen().Split('\n').Count(l => l.Contains("ShopInventory/Slot(Clone)/GoldText")));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void APartIsBoughtForItsCostOnlyWithEnoughGold()
        {
            using var g = Church(d => d.Gold = 0);
            var part = Data.ChurchShopInventoryitems[0];
            g.Run("hover Slot1");
            Assert.Contains("PartTooltip/ToolTip/NameTextRow/NameText: " + part.GetItemName(), g.Screen());
            g.Run("click Slot1");
            // With 0 gold the click only logs the error noise and leaves the gold text a different
            // colour from the energy text; the stock keeps all 13 parts.
            Assert.True(g.Logged("ErrorNoise"));
            Assert.NotEqual(GUIController.Instance.EnergyText.color, GUIController.Instance.GoldText.color);
            Assert.Equal(13, Stock.Length);

            Data.Gold = 50;
            g.Run("click Slot1");
            // Gold falls by exactly the part's cost, and the part moves from the shop list into
            // the player inventory. Its slot's price disappears and its ID appears in the save.
            Assert.Equal(50 - part.GetItemCost(), Data.Gold);
            Assert.Contains(part, Data.PlayerInventoryItems);
            Assert.DoesNotContain(part, Data.ChurchShopInventoryitems);
            Assert.DoesNotContain("Slot1/GoldText", g.Screen());
            Assert.Contains(part.ItemID.ToString(), g.Save());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void ALockedPartStaysThroughAPaidRerollUntilUnlocked()
        {
            using var g = Church(d => d.Energy = 15);
            var before = Stock;
            // Right-click locks slot 2. A reroll then costs 10 energy (15 to 5), replaces the part
            // at index 0 and keeps the locked part at index 1.
            g.Run("click Slot2 right", "click Reroll");
            Assert.Equal(5, Data.Energy);
            Assert.Equal(before[1], Stock[1]);
            Assert.NotEqual(before[0], Stock[0]);
            Assert.Contains("Slot2/Lock(Clone)/Text: Locked", g.Screen());

            var stock = Stock;
            // With only 5 energy left the reroll is refused: the stock is unchanged and the error
            // noise is logged.
            g.Run("click Reroll");
            Assert.Equal(stock, Stock);
            Assert.True(g.Logged("ErrorNoise"));
            g.Run("click Slot2 right");
            Assert.Empty(Data.LockedSlots);
            Assert.DoesNotContain("Locked", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void ALockRestoredAfterAPurchaseFollowsItsPart()
        {
            using var g = Church();
            var kept = Stock[1];
            // Slot 2's part is locked, slot 1's part is bought, and the church is re-entered. The
            // locked part now sits at index 0, and its lock moved with it rather than staying on
            // index 1.
            g.Run("click Slot2 right", "hover Slot1", "click Slot1", "click ReturnToTownButton", "wait 2", "click Church", "wait 2");
            Assert.Equal(kept, Stock[0]);
            Assert.Contains("ShopInventory/Slot(Clone)/Lock(Clone)/Text: Locked", g.Screen());
            g.Run("click ShopInventory/Slot(Clone) right");
            Assert.Empty(Data.LockedSlots);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void CompostingRemovesThePartAndCallsTheRelics()
        {
            using var g = Church(d =>
            {
                d.PlayerInventoryItems.AddRange(new[] { Rolled(), Rolled() });
                d.CollectedRelics.Add(new StrangeMeatRelic());
            });
            int food = Data.Food;
            var part = Data.PlayerInventoryItems[0];
            // Dragging onto the compost bin removes one part and raises food by 1 while
            // StrangeMeatRelic is held. It also drops the part's ID from the save.
            g.Run("drag PlayerInventory/Slot(Clone) CompostBin");
            Assert.Single(Data.PlayerInventoryItems);
            Assert.Equal(food + 1, Data.Food);
            Assert.DoesNotContain(part.ItemID.ToString(), g.Save());

            // Right-click composts nothing while QuickCompostEnabled is off. Once it is on, the
            // same right-click composts the last part for another food.
            g.Run("click PlayerSortLuck", "click PlayerInventory/Slot(Clone) right");
            Assert.Single(Data.PlayerInventoryItems);
            OptionsMenuController.Instance.PlayerGameSettings.QuickCompostEnabled = true;
            g.Run("click PlayerInventory/Slot(Clone) right");
            Assert.Empty(Data.PlayerInventoryItems);
            Assert.Equal(food + 2, Data.Food);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void SortingOrdersByTheStatThenCostAndKeepsLocks()
        {
            using var g = Church();
            var locked = Stock[4];
            g.Run("click Slot5 right", "click ShopSortStrength");
            var parts = Data.ChurchShopInventoryitems.Cast<Part>().ToList();
            // Order is strength descending, with ties broken by cost descending.
            Assert.Equal(parts.OrderByDescending(p => p.TotalAttributeStats.Strength).ThenByDescending(p => p.GetItemCost()), parts);
            var slots = GameObject.Find("ShopInventory").GetComponent<Inventory>().AllInventorySlots;
            // The lock's stored index follows the part to its sorted position, and the lock marker
            // is drawn on the slot at that index.
            int at = Array.IndexOf(Stock, locked);
            Assert.Equal(at, Data.LockedSlots.Single().index);
            Assert.NotNull(slots[at].transform.Find("Lock(Clone)"));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void UpgradesCostRisingEnergyRerollFreeAtTheRelicRaisedTierAndStopAtFive()
        {
            using var g = Church(d => { d.Energy = 400; d.CollectedRelics.Add(new GraveShovelRelic()); });
            Assert.NotNull(GameObject.Find("Shovel"));
            g.Run("hover Upgrade");
            // The upgrade costs 25 at level 0 and 50 at level 1. Three more clicks take energy
            // from 375 to 150, and level 4 costs 125, so 124 is refused and 125 leaves 0.
            Assert.Contains("for 25 energy", g.Screen());
            var stock = Stock;
            g.Run("click Upgrade");
            Assert.Equal((1, 375), (Data.ShopUpgradeLevel, Data.Energy));
            // The upgrade rerolls the stock, but energy fell by only the upgrade's 25, so that
            // reroll cost nothing.
            Assert.NotEqual(stock, Stock);
            Assert.Contains("for 50 energy", g.Screen());
            g.Run("click Upgrade", "click Upgrade", "click Upgrade");
            Assert.Equal((4, 150), (Data.ShopUpgradeLevel, Data.Energy));
            Data.Energy = 124;
            g.Run("click Upgrade");
            Assert.Equal((4, 124), (Data.ShopUpgradeLevel, Data.Energy));
            Data.Energy = 125;
            g.Run("click Upgrade");
            Assert.Equal((5, 0), (Data.ShopUpgradeLevel, Data.Energy));
            // At level 5 the Upgrade button is gone, and with the shovel relic held no Common part
            // remains in stock.
            Assert.Null(GameObject.Find("Upgrade"));
            Assert.All(Data.ChurchShopInventoryitems, p => Assert.NotEqual(Rarity.Common, p.GetRarity()));
            Assert.Empty(g.Errors);
        }
    }
}
