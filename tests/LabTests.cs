/*
 * Drives the Lab through text commands on a Game and checks the roster, the inventory and the
 * screen text that follow. Lab builds each starting state: a new run, then items and four-part
 * zombies added through DataManager before the Lab is clicked, so the scene opens with them. Each
 * test then reads the live PlayerData through Data. Because parts are random, expected stats are
 * computed from the parts themselves. The cases raise a zombie, refuse a raise, repair and break
 * apart a roster zombie, ignore drops that place nothing, and sort parts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class LabTests
    {
        static readonly RandomPartGenerator Generator = new RandomPartGenerator();
        /// <summary>
        /// A property rather than a stored value, so each read returns the PlayerData of the
        /// current run after NewRun has replaced it.
        /// </summary>
        static PlayerData Data => DataManager.Instance.PlayerData;

        /// <summary>
        /// Parts(4) gives four fresh Uncommon parts typed as IItem, so they can fill the params
        /// IItem[] of Lab or a collection expression.
        /// </summary>
        static IItem[] Parts(int n) => Enumerable.Range(0, n).Select(_ => (IItem)Generator.GenerateRandomPart(Rarity.Uncommon)).ToArray();

        /// <summary>A new run whose player holds zombies of four parts and the items (parts as the church sells them), then the Lab.</summary>
        static Game Lab(int zombies, params IItem[] items)
        {
            var g = new Game().NewRun();
            foreach (var item in items) DataManager.Instance.AddItemToPlayerInventory(item);
            // Each zombie gets a body of four random parts and the name Z0, Z1 and so on; the
            // roster tests find it by its row.
            for (int i = 0; i < zombies; i++)
                DataManager.Instance.AddMonsterToPlayerRoster(new Monster(new Body(Parts(4).Cast<Part>().ToList())) { MonsterName = "Z" + i });
            // The wait lets the scene change finish before a test sends its first Lab command.
            g.Run("click Lab", "wait 2");
            return g;
        }

        [Fact]
        public void FourPartsOnThePentagramRaiseANamedZombieWithTheCardsGear()
        {
            using var g = Lab(0, [Generator.GeneratePartForLocation(Rarity.Uncommon, PartLocation.Intestine, false), .. Parts(4), new Sword(), new MetalArmor()]);
            // These are the first four parts in inventory order, with the Intestine part first,
            // and they are the ones that slots 1 to 4 put on the pentagram below.
            var parts = Data.PlayerInventoryItems.OfType<Part>().Take(4).ToList();
            // Three drags and one right-click: the body check below expects the right-click on
            // slot 4 to place its part just as a drag does.
            g.Run("drag PlayerInventory/Slot1 Pentagram", "drag PlayerInventory/Slot2 Pentagram", "drag PlayerInventory/Slot3 Pentagram", "click PlayerInventory/Slot4 right");
            // Sword and armor are equipped by right-click. The armor is then dragged back to the
            // item inventory and equipped again, so the final gear must survive that round trip.
            g.Run("click ItemButton", "click ItemInventory/Slot1 right", "click ItemInventory/Slot2 right",
                "drag ArmorInventory/Slot1 ItemInventory/Slot3", "click ItemInventory/Slot3 right", "type NameField Bob", "click Raise");

            var zombie = Assert.Single(Data.AllAnimatedMosters);
            Assert.Equal("Bob", zombie.MonsterName);
            Assert.Equal(parts, zombie.MonsterBody.BodyParts);
            // Each base stat is 3 plus the parts' sum, e.g. strengths 1, 2, 0 and 4 give 10.
            // Health max doubles the same sum for constitution, so a constitution sum of 5 gives
            // 16.
            Assert.Equal(3 + parts.Sum(p => p.TotalAttributeStats.Strength), zombie.BaseMonsterStats.Strength);
            Assert.Equal(3 + parts.Sum(p => p.TotalAttributeStats.Luck), zombie.BaseMonsterStats.Luck);
            Assert.Equal(2 * (3 + parts.Sum(p => p.TotalAttributeStats.Constitution)), zombie.MonsterHealthMax);
            Assert.IsType<Sword>(zombie.HeldWeapon);
            Assert.IsType<MetalArmor>(zombie.HeldArmor);
            // Only the fifth random part is left: the four placed parts and both pieces of gear
            // leave the inventory with the raise.
            Assert.Single(Data.PlayerInventoryItems);
            var screen = g.Screen();
            Assert.Contains("ZombieRow(Clone)/NameTextRow/NameText: Bob", screen);
            Assert.Contains("ZombiesAvailableText: 1/", screen);
            Assert.True(g.Logged("ZombieMoan1"));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void RaiseIsRefusedWithFewerThanFourPartsAndAtTheZombieLimit()
        {
            using var g = Lab(0, Parts(5));
            g.Run("drag PlayerInventory/Slot1 Pentagram", "drag PlayerInventory/Slot2 Pentagram", "drag PlayerInventory/Slot3 Pentagram", "click Raise");
            Assert.Empty(Data.AllAnimatedMosters);
            Assert.Contains("MinPartsWarning: Place at least four", g.Screen());

            // With four parts placed, dragging a fifth leaves it in slot 5, so the pentagram takes
            // no more than four here.
            g.Run("click PlayerInventory/Slot4 right", "drag PlayerInventory/Slot5 Pentagram");
            Assert.NotNull(GameObject.Find("PlayerInventory/Slot5").GetComponent<InventorySlot>().Item);
            // The roster starts empty, so adding one bodiless monster per allowed zombie fills it
            // exactly to the limit.
            for (int i = DataManager.Instance.GetTotalZombiesPlayerCanControl(); i > 0; i--) DataManager.Instance.AddMonsterToPlayerRoster(new Monster(new Body()));
            g.Run("click Raise");
            Assert.Equal(DataManager.Instance.GetTotalZombiesPlayerCanControl(), Data.AllAnimatedMosters.Count);
            // A refused raise consumes nothing: all five parts, the placed ones included, still
            // count as inventory items.
            Assert.Equal(5, Data.PlayerInventoryItems.Count);
            Assert.Contains("MaxZombieWarning: You control as many zombies", g.Screen());
        }

        [Fact]
        public void ARosterZombieIsPreviewedRepairedAndBrokenApart()
        {
            using var g = Lab(1, [.. Parts(1), new Sword()]);
            var zombie = Data.AllAnimatedMosters[0];
            // spare is the single inventory part and old is the zombie's first body part; the drag
            // below swaps them.
            var (spare, old) = ((Part)Data.PlayerInventoryItems[0], zombie.MonsterBody.BodyParts[0]);
            g.Run("hover ZombieRow(Clone)");
            Assert.Contains("NameField/Text: Z0", g.Screen());

            // Selecting the row loads the zombie onto the card. Dragging its first part onto the
            // inventory slot that holds spare exchanges the two, and the button turns to Break
            // Apart.
            g.Run("click ZombieRow(Clone)", "drag CardPartsInventory/Slot1 PlayerInventory/Slot1");
            Assert.Contains("Raise/Text: Break Apart", g.Screen());
            Assert.Same(spare, zombie.MonsterBody.BodyParts[0]);
            var screen = g.Screen();
            foreach (var (label, stat) in new (string, Func<Stats, float>)[] { ("Strength", s => s.Strength), ("Dexterity", s => s.Dexterity),
                ("Constitution", s => s.Constitution), ("Endurance", s => s.Endurance), ("Luck", s => s.Luck) })
                Assert.Contains($"{label}: {3 + zombie.MonsterBody.BodyParts.Sum(p => stat(p.TotalAttributeStats))}", screen);
            g.Run("click ItemButton", "click ItemInventory/Slot1 right");
            Assert.IsType<Sword>(zombie.HeldWeapon);
            // After the sword is equipped, only the swapped-out old part remains in the inventory.
            Assert.Equal(new IItem[] { old }, Data.PlayerInventoryItems);

            g.Run("click Raise");
            Assert.Empty(Data.AllAnimatedMosters);
            // Six items come back: the four body parts, old, and the equipped sword.
            Assert.Equal(6, Data.PlayerInventoryItems.Count);
            Assert.Contains(zombie.HeldWeapon, Data.PlayerInventoryItems);
            Assert.Contains("Raise/Text: Raise", g.Screen());
            Assert.True(g.Logged("BreakApart"));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void DropsThatPlaceNothingKeepTheRepairAndItsGear()
        {
            using var g = Lab(1, [.. Parts(1), new Sword(), new MetalArmor()]);
            var zombie = Data.AllAnimatedMosters[0];
            var spare = (Part)Data.PlayerInventoryItems[0];
            // Dropping a card part on the pentagram places nothing and leaves the repair mode
            // active.
            g.Run("click ZombieRow(Clone)", "drag CardPartsInventory/Slot1 Pentagram");
            Assert.Contains("Raise/Text: Break Apart", g.Screen());
            g.Run("drag PlayerInventory/Slot1 CardPartsInventory/Slot1");
            Assert.Same(spare, zombie.MonsterBody.BodyParts[0]);

            // The equipped sword is dragged onto the item slot that holds the armor. The drop is
            // expected to do nothing, so both stay where they were.
            g.Run("click ItemButton", "click ItemInventory/Slot1 right", "drag WeaponInventory/Slot1 ItemInventory/Slot2");
            Assert.IsType<Sword>(zombie.HeldWeapon);
            Assert.IsType<MetalArmor>(GameObject.Find("ItemInventory/Slot2").GetComponent<InventorySlot>().Item);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void SortButtonsOrderThePartsByTheirStat()
        {
            IItem[] parts;
            // Draws again until the weakest and strongest strengths differ, so the sort has a
            // visible effect. The parts enter the inventory in ascending order, the opposite of
            // the expected result.
            do parts = Parts(6).OrderBy(p => ((Part)p).TotalAttributeStats.Strength).ToArray();
            while (((Part)parts[0]).TotalAttributeStats.Strength == ((Part)parts[5]).TotalAttributeStats.Strength);
            using var g = Lab(0, parts);
            g.Run("click SortStrength");
            var strength = Enumerable.Range(1, 6).Select(i => ((Part)GameObject.Find("PlayerInventory/Slot" + i).GetComponent<InventorySlot>().Item).TotalAttributeStats.Strength).ToList();
            // After the sort, slots 1 to 6 must read in descending strength.
            Assert.Equal(strength.OrderByDescending(s => s), strength);
            Assert.Empty(g.Errors);
        }
    }
}
