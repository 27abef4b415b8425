/*
 * Checks the Meta Progression menu and the souls it spends, across a restart, a reset, the Lab
 * damage text and the souls a lost run adds. Progress reads the MetaProgressionManager's live save
 * data. Ranks looks up an upgrade by name and throws if no upgrade has that name. Tests set souls
 * or ranks directly, then assert on the data, the screen text and the saved
 * PlayerProgression.json.
 */
using System.Linq;
using PraiseTheDead.Host;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class MetaProgressionTests
    {
        static MetaProgSaveData Progress => MetaProgressionManager.Instance.PlayerProgress;
        static int Ranks(string name) => Progress.metaProgressions.First(m => m.UpgradeName == name).NumberOfUpgrades;

        [Fact]
        public void RanksAreBoughtWithinSoulsMaxAndRankRequirementRefundedAndReset()
        {
            using var g = new Game();
            Progress.SoulsAvailable = 1000;
            g.Run("key Space", "click Meta Progression", "hover MetaProg_10MoreDamage");
            Assert.Contains("UpgradeCost: Cost in souls: 250", g.Screen());
            // With no Strength ranks, the 10MoreDamage click buys nothing. The right-click on Dex,
            // which has no ranks, refunds nothing, so souls stay at 1000.
            g.Run("click MetaProg_10MoreDamage", "click MetaProg_Dex right");
            Assert.Equal((0, 1000), (Ranks("MetaProg_10MoreDamage"), Progress.SoulsAvailable));
            // Six clicks on Strength. The count of 4/5 after one refund shows that the sixth click
            // was refused at the maximum of five.
            for (int i = 0; i < 6; i++) g.Run("click MetaProg_Strength");
            g.Run("click MetaProg_10MoreDamage", "click MetaProg_Strength right", "click MetaProg_10MoreDamage", "click MetaProg_10MoreDamage");
            // Of the three 10MoreDamage clicks, only two take effect, and souls end at 100.
            Assert.Equal((4, 2, 100), (Ranks("MetaProg_Strength"), Ranks("MetaProg_10MoreDamage"), Progress.SoulsAvailable));
            var screen = g.Screen();
            Assert.Contains("MetaProg_Strength/Count: 4/5", screen);
            Assert.Contains("SoulsAvailableText: 100", screen);
            Assert.True(g.Logged("PlaySoundAndForget AllocateMetaProg") && g.Logged("PlaySoundAndForget RemoveMetaProg"));

            // A new Player on the same output stands for a restart: ranks and souls must come back
            // unchanged from the save.
            g.Player = new Player { Out = g.Out };
            Assert.Equal((4, 2, 100), (Ranks("MetaProg_Strength"), Ranks("MetaProg_10MoreDamage"), Progress.SoulsAvailable));
            g.Run("key Space", "click Meta Progression", "click ResetMetaProg");
            Assert.Equal((0, 1000), (Progress.metaProgressions.Sum(m => m.NumberOfUpgrades), Progress.SoulsAvailable));
            Assert.Contains("\"SoulsAvailable\":1000", g.Save("PlayerProgression.json"));
            Assert.Contains("SoulsAvailableText: 1000", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void TheWiderDamageRangeKeepsTheDemonologistsDamageOfAnUnarmedZombie()
        {
            using var g = new Game().NewRun();
            Progress.metaProgressions.First(m => m.UpgradeName == "MetaProg_DamageRange").NumberOfUpgrades = 1;
            DataManager.Instance.PlayerData.DemonologistTrade_Dmg = 4;
            var parts = Enumerable.Range(0, 4).Select(_ => new RandomPartGenerator().GenerateRandomPart(Rarity.Common)).ToList();
            parts.ForEach(DataManager.Instance.AddItemToPlayerInventory);
            g.Run("click Lab", "wait 2");
            for (int i = 1; i <= 4; i++) g.Run($"drag PlayerInventory/Slot{i} Pentagram");
            // The expected low damage is 3 plus the parts' strength plus the trade's 4, and the
            // high end adds a quarter of that: a strength of 12 shows 12.0-15.0.
            float strength = 3 + parts.Sum(p => p.TotalAttributeStats.Strength) + 4;
            Assert.Contains($"Damage: {strength:F1}-{strength + strength / 4:F1}", g.Screen());
        }

        [Fact]
        public void ALostRunShowsItsStatsAndAddsTheSoulsOfTheFormula()
        {
            using var g = new Game().NewRun();
            var d = DataManager.Instance.PlayerData;
            // With no relics, only the stats set here feed the soul formula. Zero villagers in the
            // combat phase makes End Turn lose the run.
            d.CollectedRelics.Clear();
            (d.RitualLevel, d.StatDemonsKilled, d.StatVillagersDied, d.StatGoldEarned) = (1, 11, 29, 149);
            (d.NumberOfVillagers, d._GamePhase) = (0, GamePhase.Combat);
            Progress.SoulsAvailable = 5;
            g.Run("click EndTurnButton", "wait 2");
            var screen = g.Screen();
            Assert.Contains("Demons killed: 11", screen);
            Assert.Contains("Villagers lost: 29", screen);
            Assert.Contains("Souls collected: 20.5", screen);
            // The screen shows 20.5 souls, but the total rises from 5 to 25, so only the whole 20
            // is stored.
            Assert.Equal(25, Progress.SoulsAvailable);
            Assert.Contains("\"SoulsAvailable\":25", g.Save("PlayerProgression.json"));
        }
    }
}
