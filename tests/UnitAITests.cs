/*
 * Builds a battle without user input and checks how hits are resolved: crits, armour, spikes,
 * lifesteal, dodges and the relics and meta ranks that feed them. Battle does the shared setup in
 * a fixed order. It starts a run, sets meta ranks, adds the zombie, replaces the relics, and
 * prepares the first template monster as the demon. It then queues the encounter and ends two
 * phases to reach the battle. Each test then sets the zombie's health, clicks StartBattle and
 * waits. It asserts on health, gold or screen text, and checks that the game logged no errors.
 */
using System;
using System.Linq;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class UnitAITests
    {
        /// <summary>A new run with the meta ranks, one zombie made as the Lab makes it, the relics and M1 demons, ended to the battle.</summary>
        static Game Battle(Stats zombie, Action<Monster> demon, int demons, float attacksPerSecond, Relic[] relics, params (string Name, int Ranks)[] meta)
        {
            var g = new Game().NewRun();
            // Each rank name must match an existing upgrade, because First throws when no element
            // matches.
            foreach (var (name, ranks) in meta)
                MetaProgressionManager.Instance.PlayerProgress.metaProgressions.First(m => m.UpgradeName == name).NumberOfUpgrades = ranks;
            var d = DataManager.Instance.PlayerData;
            d.AllAnimatedMosters.Add(new Monster(new Body()) { MonsterName = "Zombie", ModifedMonsterStats = zombie, MonsterBaseAttacksPerSecond = attacksPerSecond });
            d.CollectedRelics.Clear();
            d.CollectedRelics.AddRange(relics);
            // The first template monster becomes the demon. Zeroing its strength and giving it the
            // zombie's attack rate happens before the callback, so a test can still override
            // either.
            var m1 = GameManager.Instance.AllMonsters[0].GetComponent<UnitAI>().ThisMonster;
            (m1.ModifedMonsterStats.Strength, m1.MonsterBaseAttacksPerSecond) = (0, attacksPerSecond);
            demon(m1);
            (d.DayNumber, d.TodaysEncounter) = (1, Enumerable.Repeat("M1", demons).ToList());
            // The two phase ends must run in this order, each followed by a wait, to bring the run
            // from setup to the battle scene.
            GameManager.Instance.EndCurrentPhase();
            g.Run("wait 2");
            GameManager.Instance.EndCurrentPhase();
            g.Run("wait 2");
            return g;
        }

        /// <summary>
        /// Reads the first roster entry, which these tests treat as the zombie that Battle added.
        /// </summary>
        static Monster Zombie => DataManager.Instance.PlayerData.AllAnimatedMosters[0];
        /// <summary>
        /// Read live from the battle's enemy units, so the order follows that list and not the
        /// spawn request.
        /// </summary>
        static Monster[] Demons => BattleAreaController.Instance.AllEnemyUnits.Select(u => u.GetComponent<UnitAI>().ThisMonster).ToArray();

        [Fact]
        public void ACritMultipliesTheHitByEveryCritMultiplierAndFeedsLifestealExplodingAndGoldenCrits()
        {
            using var g = Battle(new Stats(0, 0, 50, 1e9f, 0, 0, 0, 0, 0.5f, 0.5f), m => (m.MonsterHealth, m.MonsterHealthMax) = (100, 100), 2, 0.01f,
                new Relic[] { new SpikedGlovesRelic(), new TinyDaggerRelic() }, ("MetaProg_CritMulti", 2), ("MetaProg_ExplodingCrits", 1), ("MetaProg_GoldOnCrit", 2));
            // Gold is read before the battle, so only crit rewards count toward the expected +6.
            int gold = DataManager.Instance.PlayerData.Gold;
            // Starting below full health lets the lifesteal show: 50 + 12 stolen = 62.
            Zombie.MonsterHealth = 50;
            g.Run("click StartBattle", "wait 2");
            // 5 (gloves) x (2 + 0.5 ranks + 0.5 parts + 1 dagger) = 20, and 2 explodes on each demon; half of 24 stolen back
            Assert.Equal(new[] { 78f, 98f }, Demons.Select(m => m.MonsterHealth).OrderBy(h => h));
            Assert.Equal(62f, Zombie.MonsterHealth);
            Assert.Equal(gold + 6, DataManager.Instance.PlayerData.Gold);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void ArmourThresholdAndReductionLowerAHitSpikesHurtTheAttackerAndRegenerationHealsToTheMax()
        {
            using var g = Battle(new Stats(0, 0, 50, 0, 0, 0, 1, 0, 0, 0), m => (m.MonsterHealth, m.MonsterHealthMax, m.ModifedMonsterStats.Armor, m.MonsterDamageThreshold, m.MoreDR) = (100, 100, 1, 1, 0.5f), 1, 0.01f,
                new Relic[] { new SpikedGlovesRelic(), new HedgeHogRelic(), new CatfishMaskRelic() });
            // Starting at 95 shows that regeneration stops at the 100 maximum instead of
            // overshooting.
            Zombie.MonsterHealth = 95;
            g.Run("click StartBattle", "wait 2");
            // (5 - 1 armour - 1 threshold) x 50%, and 1 + 8 (HedgeHog) spikes for the demon's hit
            Assert.Equal(100 - 1.5f - 9, Demons[0].MonsterHealth);
            Assert.Equal(100f, Zombie.MonsterHealth);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void AUnitKilledByTheHitReflectsNoSpikesSoNoZombieDiesAfterTheLastDemon()
        {
            using var g = Battle(new Stats(100, 0, 50, 0, 0, 0, 0, 0, 0, 0), m => (m.MonsterHealth, m.MonsterHealthMax, m.ModifedMonsterStats.SpikeDamage) = (10, 10, 5), 1, 1,
                new Relic[] { new StrangePillsRelic() });
            Zombie.MonsterHealth = 2;
            // Eight seconds at one attack per second gives the zombie time to kill the 10-health
            // demon.
            g.Run("click StartBattle", "wait 8");
            // Health unchanged at 2 means the killing blow reflected none of the demon's 5 spike
            // damage.
            Assert.Equal(2f, Zombie.MonsterHealth);
            Assert.Contains("LootPanel", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void TravelersCloakLetsOnlyZombiesDodgeAndDodgesFeedThrowingStarAndHealOnDodge()
        {
            using var g = Battle(new Stats(0, 0, 500, 0, 0, 0, 0, 0, 0, 0), m => (m.MonsterHealth, m.MonsterHealthMax, m.ModifedMonsterStats.Dexterity) = (300, 300, 3), 1, 100,
                new Relic[] { new TravelersCloakRelic(), new ThrowingStarRelic() }, ("MetaProg_HealOnDodge", 2));
            Zombie.MonsterHealth = 1;
            g.Run("click StartBattle", "wait 5");
            // Zero on the demon shows the cloak's dodge went only to zombies.
            Assert.Equal(0f, Demons[0].MoreDodgeChance);
            // ~150 harmless hits each way, ~10% dodged (the demon by its dexterity, the zombie by the cloak): 5 damage per demon dodge, 10 health per zombie dodge
            float starred = 300 - Demons[0].MonsterHealth, healed = Zombie.MonsterHealth - 1;
            // Whole multiples show that each dodge paid out in full units and never as a fraction.
            Assert.True(starred % 5 == 0 && healed % 10 == 0, $"{starred} {healed}");
            // The wide ranges allow for random dodge counts, while the lower bounds require at
            // least one dodge on each side.
            Assert.InRange(starred, 5, 250);
            Assert.InRange(healed, 10, 500);
            Assert.Empty(g.Errors);
        }
    }
}
