/*
 * Drives the work phase through UI commands and checks the projected and paid resource bonuses.
 * WorkPhase starts a run, adds one roster monster, replaces the relics and ends the turn into the
 * work scene. Tests drag roster slots onto jobs, compare the HUD bonus text with values computed
 * from stats, multipliers and relics, and end or reload the phase.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class WorkTests
    {
        /// <summary>A new run with one zombie (as the Lab makes it) and the given relics, in the work phase.</summary>
        static Game WorkPhase(params Relic[] relics)
        {
            var g = new Game().NewRun();
            DataManager.Instance.AddMonsterToPlayerRoster(new Monster(new Body()) { MonsterName = "Bert" });
            DataManager.Instance.PlayerData.CollectedRelics.Clear();
            // The relics are cleared first, so only the given ones are active.
            foreach (var r in relics) DataManager.Instance.AddRelicToCollection(r);
            g.Run("click EndTurnButton", "wait 3");
            return g;
        }

        static GUIController Hud => GUIController.Instance;

        [Fact]
        public void AssignedWorkersAreProjectedThenPaidWhenThePhaseEnds()
        {
            using var g = WorkPhase();
            var p = DataManager.Instance.PlayerData;
            var stats = p.AllAnimatedMosters[0].ModifedMonsterStats;
            Assert.Contains("scene WorkSceneNew", g.Screen());
            Assert.Contains($"Mine1/Multiplier(Clone): {p.MineMultipliers[0]}x", g.Screen());

            g.Run("hover Roster1");
            Assert.Contains("Bert", g.Screen());
            g.Run("drag Roster1 Mine1");
            // The projection is ceil(luck × mine multiplier).
            Assert.Equal("+" + Mathf.CeilToInt(stats.Luck * p.MineMultipliers[0]), Hud.IronBonusText.text);
            // Right-clicking the mine unassigns the worker, so the projection drops back to zero.
            g.Run("click Mine1 right");
            Assert.Equal("+0", Hud.IronBonusText.text);

            g.Run("drag Roster1 Farming");
            // Food is captured before ending the phase, so the payment can be checked as a
            // difference.
            int food = Mathf.CeilToInt(stats.Endurance * p.FarmMultipliers[0]), before = p.Food;
            Assert.Equal("+" + food, Hud.FoodBonusText.text);
            g.Run("click EndTurnButton", "wait 3");
            Assert.Equal(before + food, p.Food);
            Assert.Contains("scene BattleArea", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void RelicsAddToEachWorkerAndToTheWholeJob()
        {
            using var g = WorkPhase(new MiningPickRelic(), new RabbitSnareRelic());
            var p = DataManager.Instance.PlayerData;
            // This bonus shows before any worker is assigned, so it comes from a relic applied to
            // the job as a whole.
            Assert.Equal("+15", Hud.FoodBonusText.text);
            g.Run("drag Roster1 Mine1");
            float luck = p.AllAnimatedMosters[0].ModifedMonsterStats.Luck;
            // Rounding happens twice, once per worker and once after the relic factor: luck 3 at
            // 1.5x gives ceil(4.5) = 5, and ceil(5 × 1.2) = 6.
            Assert.Equal("+" + Mathf.CeilToInt(Mathf.CeilToInt(luck * p.MineMultipliers[0]) * 1.2f), Hud.IronBonusText.text);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void TheDaysMultipliersAreRolledOnceAndComeBackOnContinue()
        {
            using var g = WorkPhase();
            string Multipliers() => string.Join("\n", g.Screen().Split('\n').Where(l => l.Contains("Multiplier")));
            var rolled = Multipliers();
            // Returning to the menu and pressing Continue reloads the saved day instead of rolling
            // new multipliers.
            g.Run("key Escape", "click Main Menu", "wait 2", "click Continue", "wait 4");
            Assert.Contains("scene WorkSceneNew", g.Screen());
            Assert.Contains("EndTurnButton/Text: End Work Phase", g.Screen());
            Assert.Equal(rolled, Multipliers());
            Assert.Equal(24, rolled.Split('\n').Length);
        }
    }
}
