/*
 * Checks that relics react to villager deaths, the new day, combat hooks, a spell, a death, loot
 * and the Lab. Battle takes a new run through the work phase into a fight. It adds the relics and
 * an optional zombie with the given stats, sets today's encounter, then clicks End Turn twice and
 * waits after each click. Icons reads every relic icon under the relic holder; a punched icon is
 * one whose scale differs from one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class RelicTests
    {
        static PlayerData Data => DataManager.Instance.PlayerData;
        static RelicReward[] Icons => GUIController.Instance.RelicHolder.GetComponentsInChildren<RelicReward>();

        /// <summary>A new run given the relics and a zombie of the stats, through the work phase into a battle with the enemies.</summary>
        static Game Battle(Stats zombie, Relic[] relics, params string[] enemies)
        {
            var g = new Game().NewRun();
            foreach (var r in relics) DataManager.Instance.AddRelicToCollection(r);
            // With null, no zombie fights; the villager-death test relies on this.
            if (zombie != null) DataManager.Instance.AddMonsterToPlayerRoster(new Monster(new Body()) { MonsterName = "Z", ModifedMonsterStats = zombie });
            Data.TodaysEncounter = enemies.ToList();
            g.Run("click EndTurnButton", "wait 2", "click EndTurnButton", "wait 2");
            return g;
        }

        [Fact]
        public void DeadVillagersAndTheNewDayCallTheirRelics()
        {
            var piggy = new PiggyBankRelic();
            using var g = Battle(null, [piggy, new VelvetCushionRelic(), new DiamondWandRelic()], "M1");
            Data.Food = 0;
            g.Run("click StartBattle", "wait 8");
            int killed = Data.VillagersKilledInLastBattle, died = Data.StatVillagersDied;
            Assert.Equal(2, Data.DayNumber);
            Assert.True(killed > 0 && died > killed);
            // Each expected total is a base plus a per-villager term; e.g. 9 villagers dead gives
            // energy 20 + 18 = 38 and the piggy bank 9 souls.
            Assert.Equal(20 + 2 * died, Data.Energy);
            Assert.Equal(died, piggy.StoredSouls);
            // Gold is 100 plus the villagers killed in the last battle plus those still alive.
            Assert.Equal(100 + killed + Data.NumberOfVillagers, Data.Gold);
            Assert.Equal(3 + 2 + 2 + 3, Data.SpellCharges);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void EachCombatHookReachesItsRelicWhoseIconIsPunched()
        {
            Relic[] relics = [new CrystalHeartRelic(), new StrangeIdolRelic(), new BandageRelic(), new LeadWeightsRelic(),
                new TinyDaggerRelic(), new ParrySwordRelic(), new ShinnyPennyRelic(), new GoldenPurseRelic()];
            using var g = Battle(new Stats(2, 20, 400, 10000, 0, 0, 0, 0, 0, 0), relics, "Boss1");
            var boss = GameObject.Find("Boss1(Clone)").GetComponent<UnitAI>().ThisMonster;
            g.Run("key Alpha3", "click StartBattle");
            Assert.Equal((810f, -0.2f), (Data.AllAnimatedMosters[0].MonsterHealthMax, boss.MonsterAttackSpeedBuffEffect));

            var punched = new HashSet<Type>();
            // Runs steps of 0.03 seconds, at most 3000 of them. after adds the demons killed at
            // each step, so once the boss dies the loop runs until after reaches 2 and then stops.
            for (int i = 0, after = 0; i < 3000 && after < 2; i++, after += Data.StatDemonsKilled)
            {
                g.Run("wait 0.03");
                punched.UnionWith(Icons.Where(r => r.transform.localScale != Vector3.one).Select(r => r.Relic.GetType()));
            }
            // The first two relics must not punch: the set of punched types must equal the other
            // six, compared after sorting by name.
            Assert.Equal(relics.Skip(2).Select(r => r.GetType()).OrderBy(t => t.Name), punched.OrderBy(t => t.Name));
            g.Run("wait 0.5");
            // Half a second later, every icon is back at scale one.
            Assert.All(Icons, r => Assert.Equal(Vector3.one, r.transform.localScale));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void ASpellADeathAndTheLootCallTheirRelics()
        {
            using var g = Battle(new Stats(0, 0, 1, 0, 0, 0, 0, 0, 0, 0),
                [new NecromanticCrownRelic(), new DistilledGriefRelic(), new RitualBellRelic(), new ArtistWax(), new FlayingKnife()], "M1", "M2");
            var zombie = Data.AllAnimatedMosters[0].ModifedMonsterStats;
            // Spell2 cast on M1 kills it before the fight and leaves the zombie's strength, luck
            // and endurance at 1 each.
            g.Run("click Spell2", "hover M1(Clone)", "click M1(Clone)");
            Assert.Equal(1, Data.StatDemonsKilled);
            Assert.Equal((1f, 1f, 1f), (zombie.Strength, zombie.Luck, zombie.Endurance));
            Assert.Contains("SpellCast(Clone): Grief empowers!", g.Screen());

            g.Run("click StartBattle", "wait 10");
            // After the fight with M2, energy lies between 11 and 15 inclusive and the loot is a
            // single part.
            Assert.InRange(Data.Energy, 11, 15);
            Assert.IsType<Part>(Assert.Single(Data.PlayerInventoryItems));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void TheLabAsksTheRelicsForPartSlotsAndTheCardForCritMultiplier()
        {
            using var g = new Game().NewRun();
            DataManager.Instance.AddRelicToCollection(new DoctorsBagRelic());
            DataManager.Instance.AddRelicToCollection(new TinyDaggerRelic());
            for (int i = 0; i < 5; i++) DataManager.Instance.AddItemToPlayerInventory(new RandomPartGenerator().GenerateRandomPart(Rarity.Uncommon));
            g.Run("click Lab", "wait 2");
            for (int i = 1; i <= 5; i++) g.Run($"drag PlayerInventory/Slot{i} Pentagram");
            // With DoctorsBag collected, all five parts reach the pentagram and slot 5 ends empty,
            // unlike the Lab test, where the fifth part stays.
            Assert.Null(GameObject.Find("PlayerInventory/Slot5").GetComponent<InventorySlot>().Item);
            Assert.Contains("Crit multiplier: 3x", g.Screen());
            Assert.Empty(g.Errors);
        }
    }
}
