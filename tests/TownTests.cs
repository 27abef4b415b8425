/*
 * Checks the town: which buildings open on which day, the gate preview, the event panels, and what
 * each event option does to the player's resources. NextDayWith forces one event onto the next
 * day. It sets RepeatThisEvent on that event alone, ends the combat phase with End Turn, then
 * clears the flag. State packs the resources in the same order as the InlineData columns of the
 * theory, so a row's deltas add straight onto a snapshot.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class TownTests
    {
        static PlayerData Data => DataManager.Instance.PlayerData;
        /// <summary>
        /// True while an object of that name can be found.
        /// </summary>
        static bool Shown(string name) => GameObject.Find(name) != null;

        /// <summary>The next day starts (as after a battle) and opens the given event, as a repeating event does.</summary>
        static void NextDayWith(Game g, Type evt)
        {
            // Only the wanted event may repeat, so it is the one the next day opens.
            foreach (var e in GameManager.Instance.AllEvents) e.RepeatThisEvent = e.GetType() == evt;
            // End Turn in the combat phase ends the day, as after a battle.
            Data._GamePhase = GamePhase.Combat;
            g.Run("click EndTurnButton", "wait 1");
            // Clears the flag so later days do not open this event again on its account.
            GameManager.Instance.AllEvents.First(e => e.GetType() == evt).RepeatThisEvent = false;
        }

        static (int, int, int, int, int, int, int, int) State()
            => (Data.Gold, Data.NumberOfVillagers, Data.Food, Data.Energy, Data.Iron, Data.SpellCharges, Data.PlayerInventoryItems.Count, Data.CollectedRelics.Count);

        [Fact]
        public void AnOpenBuildingIsEnteredAClosedOneIsNot()
        {
            using var g = new Game().NewRun();
            g.Run("hover Bear");
            // On day one the Bear is closed: its tooltip says so, and clicking it below keeps the
            // town scene.
            Assert.Contains("tooltipText: Closed.", g.Screen());
            Assert.True(Shown("WitchRollover") && Shown("WitchClosed"));
            g.Run("click Bear", "wait 1");
            Assert.Contains("scene Town", g.Screen());
            g.Run("hover Church");
            Assert.Contains("tooltipText: The Church", g.Screen());
            // Hovering another building hides the Witch rollover shown earlier.
            Assert.False(Shown("WitchRollover"));
            g.Run("click Church", "wait 1");
            Assert.Contains("scene Church", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void ShopsOpenByDay()
        {
            using var g = new Game().NewRun();
            Data.DayNumber = 3;
            // Visiting the Church and returning rebuilds the town for day 3, when the Witch and
            // the Blacksmith are open and the Demonologist is still closed.
            g.Run("click Church", "wait 1", "click ReturnToTownButton", "wait 1");
            Assert.True(!Shown("WitchClosed") && !Shown("BlacksmithClosed") && Shown("DemonologistClosed"));
            g.Run("click Demonologist", "wait 1");
            Assert.Contains("scene Town", g.Screen());
            g.Run("hover BlackSmith");
            Assert.Contains("tooltipText: The Blacksmith", g.Screen());
            g.Run("click BlackSmith", "wait 1");
            Assert.Contains("scene BlackSmith", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void TheGateShowsTodaysAttackersAndTheDemonsCanBeEnragedAndCalmed()
        {
            using var g = new Game().NewRun();
            // Finds every object carrying a UnitAI, here the demons placed by the gate preview.
            UnitAI[] Preview() => Engine.AllObjects().Select(o => o.GetComponent<UnitAI>()).Where(u => u != null).ToArray();
            // Hovers away and back: if the second hover added copies, the ordered name check below
            // would fail.
            g.Run("hover Gate", "hover Church", "hover Gate");
            Assert.Contains("tooltipText: The Gate", g.Screen());
            Assert.Equal(Data.TodaysEncounter, Preview().Select(u => u.ThisMonster.MonsterName));
            // Preview demons stand still because their AI is disabled.
            Assert.All(Preview(), u => Assert.False(u.enabled));

            g.Run("click Gate", "click Enrage");
            var gate = GUIController.Instance.GatePreview.GetComponent<Image>();
            Assert.True(Data.DemonsAreEnraged);
            Assert.Contains("Enrage/Text: Calm Demons", g.Screen());
            Assert.Equal(Color.red, gate.color);
            // Hovering elsewhere and back refreshes the tooltip for the enraged state.
            g.Run("hover GoldText", "hover Enrage");
            Assert.Contains("tooltipText: The demons are enraged.", g.Screen());
            g.Run("click Enrage");
            Assert.False(Data.DemonsAreEnraged);
            Assert.Equal(Color.white, gate.color);
            g.Run("click Gate");
            Assert.False(Shown("GatePreview"));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void AnEventOptionIsAppliedThroughThePanel()
        {
            using var g = new Game().NewRun();
            NextDayWith(g, typeof(DayEvent_Mutiny));
            Assert.Contains("TitleOfEvent: Mutiny", g.Screen());
            Assert.Contains("Option2: Sacrifice the ringleaders.", g.Screen());
            var (villagers, energy) = (Data.NumberOfVillagers, Data.Energy);
            g.Run("click Option2");
            // Option 2 of Mutiny costs 25 villagers, adds 15 energy and counts the 25 as died.
            Assert.Equal((villagers - 25, energy + 15, 25), (Data.NumberOfVillagers, Data.Energy, Data.StatVillagersDied));
            Assert.Contains("EventResultsPannelResultsOfEvent: 25 villagers are sacrificed.", g.Screen());
            // The event is finished in the data and in the save before OK is clicked.
            Assert.Equal("", Data.CurrentEventName);
            Assert.Contains("Event_Mutiny", Data.CompletedEvents);
            Assert.Contains("\"CurrentEventName\":\"\"", g.Save());
            g.Run("click OK");
            Assert.False(Shown("EventPanel") || Shown("LoseScreen"));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void NothingInTownReactsWhileTheEventPanelOrTheHelpIsOpen()
        {
            using var g = new Game().NewRun();
            NextDayWith(g, typeof(DayEvent_Mutiny));
            // While the panel is open, the hover, the building click, the gate and End Turn do
            // nothing: the scene, the phase and the tooltip stay as they were.
            g.Run("hover Church", "click Church", "click Gate", "click EndTurnButton", "wait 1");
            Assert.Contains("scene Town", g.Screen());
            Assert.DoesNotContain("The Church", g.Screen());
            Assert.False(Shown("GatePreview"));
            Assert.Equal(GamePhase.Town, Data._GamePhase);
            g.Run("click Option1", "click OK", "click HelpButton", "hover Lab");
            // The help panel replaces its button and blocks hovers until it is closed.
            Assert.True(Shown("HelpPanel") && !Shown("HelpButton"));
            Assert.DoesNotContain("The Lab", g.Screen());
            g.Run("click CloseHelp", "hover Lab");
            Assert.Contains("tooltipText: The Lab", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void LosingTheLastVillagersInAnEventLosesTheRunOnOK()
        {
            using var g = new Game().NewRun();
            Data.NumberOfVillagers = 10;
            NextDayWith(g, typeof(DayEvent_Mutiny));
            g.Run("click Option1", "click OK");
            // Mutiny option 1 with 10 villagers kills them all. OK then shows the lose screen, and
            // no run save exists afterwards.
            Assert.Contains("LoseScreenText: All of your villagers have died.", g.Screen());
            Assert.False(File.Exists(Path.Combine(g.Folder, "PlayerSave.json")));
        }

        [Fact]
        public void ADisabledOptionIsGreyAndIgnored()
        {
            using var g = new Game().NewRun();
            NextDayWith(g, typeof(DayEvent_EmpoweredZombies));
            // With the default 20 energy, option 1 of Empowered Zombies, which costs 100 energy in
            // the theory row, is grey. Clicking it leaves the panel open and the energy unchanged.
            Assert.Equal(Color.gray, GameObject.Find("Option1").GetComponent<TMPro.TextMeshProUGUI>().color);
            g.Run("click Option1");
            Assert.True(Shown("EventOptionPanel") && Data.Energy == 20);
            g.Run("click Option2");
            Assert.True(Shown("EventPanelResults"));

            g.Run("click OK");
            Data.NumberOfVillagers = 10;
            // With 10 villagers, Enraged Demons greys option 2, which costs 10 villagers in the
            // theory row, and keeps option 1 white.
            NextDayWith(g, typeof(DayEvent_EnragedDemons));
            Assert.Equal((Color.white, Color.gray), (GameObject.Find("Option1").GetComponent<TMPro.TextMeshProUGUI>().color, GameObject.Find("Option2").GetComponent<TMPro.TextMeshProUGUI>().color));
        }

        [Fact]
        public void TheBearsGiftWithEveryRelicCollectedStillEndsTheEventAndTheGoldenAcornPaysForAllItsGoldCovers()
        {
            using var g = new Game().NewRun();
            // Collects all relics except Epic and EventOnly ones, so the gift has none left to
            // give.
            Data.CollectedRelics.AddRange(GameManager.Instance.AllRelics.Where(r => r.RelicRarity != Rarity.Epic && r.RelicRarity != Rarity.EventOnly));
            int relics = Data.CollectedRelics.Count;
            NextDayWith(g, typeof(DayEvent_BearFriendship));
            g.Run("click Option1");
            // No relic is added, yet the event still counts as completed.
            Assert.Equal(relics, Data.CollectedRelics.Count);
            Assert.Contains("Event_BearFriendship", Data.CompletedEvents);

            g.Run("click OK");
            DataManager.Instance.AddRelicToCollection(new GoldenAcornRelic());
            NextDayWith(g, typeof(DayEvent_Mutiny));
            (Data.Gold, Data.NumberOfVillagers) = (25, 60);
            g.Run("click Option2");
            // With the Golden Acorn, Mutiny option 2 takes all 25 gold and leaves the 60 villagers
            // untouched.
            Assert.Equal((0, 60), (Data.Gold, Data.NumberOfVillagers));
            Assert.Empty(g.Errors);
        }

        [Theory]
        [InlineData(typeof(DayEvent_Migrantss), "Option1", 0, 50, -25, 0, 0, 0, 0, 0, null)]
        [InlineData(typeof(DayEvent_Tradesmen), "Option2", -25, 0, 0, 0, 0, 0, 1, 0, typeof(Dagger))]
        [InlineData(typeof(DayEvent_EnergizedAir), "Option1", 0, -15, 0, 20, 0, 1, 0, 0, null)]
        [InlineData(typeof(DayEvent_EmpoweredZombies), "Option1", 0, 0, 0, -100, 0, 0, 0, 1, typeof(EmpoweredRelic))]
        [InlineData(typeof(DayEvent_OrganDelivery), "Option3", 0, 0, 0, 0, 0, 0, 1, 0, typeof(Part))]
        [InlineData(typeof(DayEvent_BearFriendship), "Option1", 0, 0, 0, 0, 0, 0, 0, 1, null)]
        [InlineData(typeof(DayEvent_EnragedDemons), "Option2", 0, -10, 0, 0, 0, 0, 0, 0, null)]
        public void EachEventOptionGivesItsResult(Type evt, string option, int gold, int villagers, int food, int energy, int iron, int charges, int items, int relics, Type gained)
        {
            using var g = new Game().NewRun();
            // Energy of 100 lets the costliest options, such as Empowered Zombies at -100, be
            // chosen.
            Data.Energy = 100;
            NextDayWith(g, evt);
            var (g0, v0, f0, e0, i0, c0, n0, r0) = State();
            g.Run("click " + option);
            // Each column of the row is added to the snapshot; e.g. Migrants adds 50 villagers and
            // takes 25 food.
            Assert.Equal((g0 + gold, v0 + villagers, f0 + food, e0 + energy, i0 + iron, c0 + charges, n0 + items, r0 + relics), State());
            // The Organ Delivery part must be an Epic brain; the check uses the last part in the
            // inventory.
            if (gained == typeof(Part)) Assert.Equal((Rarity.Epic, PartLocation.Brain), Data.PlayerInventoryItems.Cast<Part>().Select(p => (p.Rarity, p.Location)).Last());
            else if (gained != null) Assert.IsType(gained, items > 0 ? Data.PlayerInventoryItems.Last() : Data.CollectedRelics.Last());
            // Every collected relic, new ones included, must have its icon.
            Assert.Equal(Data.CollectedRelics.Count, GUIController.Instance.RelicHolder.transform.childCount);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void ChanceEventsGiveOneOfTheirOutcomes()
        {
            using var g = new Game().NewRun();
            // Gives Expert Craftsmen 50 iron to spend.
            Data.Iron = 50;
            NextDayWith(g, typeof(DayEvent_GiftOfFood));
            int food = Data.Food;
            g.Run("click Option1", "click OK");
            // A chance outcome: food rises by either 0 or 25.
            Assert.Contains(Data.Food - food, new[] { 0, 25 });

            NextDayWith(g, typeof(DayEvent_Ghosts));
            int villagers = Data.NumberOfVillagers;
            g.Run("click Option1", "click OK");
            var ghosts = GameManager.Instance.AllEvents.OfType<DayEvent_Ghosts>().Single();
            // The villager change depends on the outcome, read from RepeatThisEvent after the
            // choice: 10 villagers are lost when it is set and none otherwise.
            Assert.Equal(ghosts.RepeatThisEvent ? -10 : 0, Data.NumberOfVillagers - villagers);

            NextDayWith(g, typeof(DayEvent_ExpertCraftsmen));
            g.Run("click Option1", "click OK");
            Assert.Equal(0, Data.Iron);
            // All the iron is spent, and every item the player holds is a SwordRare.
            Assert.All(Data.PlayerInventoryItems, i => Assert.IsType<SwordRare>(i));

            NextDayWith(g, typeof(DayEvent_EnragedDemons));
            g.Run("click Option1", "click OK");
            // Option 1 forces the demons to be enraged.
            Assert.True(Data.DemonsForcedEnraged);
            Assert.Empty(g.Errors);
        }
    }
}
