/*
 * Drives the battle scene end to end through typed commands. The Battle helper starts a new run
 * and writes zombies, the day number, today's single enemy and the enraged flag into the current
 * PlayerData. It then ends the town and work phases, so each test begins in the battle area. Tests
 * click, press keys and wait, then check PlayerData, the rendered screen text and the engine log.
 * Each test disposes its Game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class BattleTests
    {
        /// <summary>A new run given strong zombies and today's enemies, taken through the work phase to the battle.</summary>
        static Game Battle(int zombies, int day, string enemy, bool enraged = false)
        {
            var g = new Game().NewRun();
            var d = DataManager.Instance.PlayerData;
            for (int i = 0; i < zombies; i++)
                d.AllAnimatedMosters.Add(new Monster(new Body()) { MonsterName = "Zombie" + i, ModifedMonsterStats = new Stats(30, 2, 80, 3, 2, 0, 0, 0, 0, 0) });
            (d.DayNumber, d.TodaysEncounter, d.DemonsAreEnraged) = (day, new() { enemy }, enraged);
            // The first end leaves the town for the work scene and the second reaches the battle
            // area. Each is followed by a two-second wait so the scene load finishes before the
            // next command runs.
            GameManager.Instance.EndCurrentPhase();
            g.Run("wait 2");
            GameManager.Instance.EndCurrentPhase();
            g.Run("wait 2");
            return g;
        }

        [Fact]
        public void ABossFoughtEnragedIsLootedAndTheDayGoesOn()
        {
            using var g = Battle(3, 7, "Boss1", enraged: true);
            var d = DataManager.Instance.PlayerData;
            g.Run("click StartBattle", "wait 20");
            var screen = g.Screen();
            Assert.Equal(1, d.StatDemonsKilled);
            int gold = BattleAreaController.Instance.GoldEarned;
            Assert.InRange(gold, 13, 19);
            Assert.Contains($"GoldRewards/GoldTextRow/GoldText: {gold} Gold", screen);
            Assert.Contains("RelicRewards/LootNameRow/LootName", screen);

            // Claiming the gold reward adds GoldEarned to the starting 100 gold, and claiming the
            // relic reward brings CollectedRelics to three.
            g.Run("click GoldRewards", "click RelicRewards");
            Assert.Equal(100 + gold, d.Gold);
            Assert.Equal(3, d.CollectedRelics.Count);
            // A part reward is not always offered, so it is claimed only when its object exists;
            // Continue is expected to appear in either case.
            if (GameObject.Find("PartRewards") != null) g.Run("click PartRewards");
            Assert.Contains("Continue/Text: Continue", g.Screen());
            g.Run("click Continue");
            Assert.Contains("BossRelicReward3", g.Screen());
            // Picking the second boss relic appends an Epic relic, and the day moves from 7 to 8
            // with the game back in town.
            g.Run("click BossRelicReward2", "wait 3");
            Assert.Equal(Rarity.Epic, d.CollectedRelics.Last().RelicRarity);
            Assert.Equal(8, d.DayNumber);
            Assert.Contains("scene Town", g.Screen());
            Assert.True(g.Logged("Unable to give achievement"));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void TheCameraShakenByDeathsOneOnAnotherAndTheVignetteComesBackToItsPlace()
        {
            using var g = Battle(1, 1, "M1");
            var camera = Camera.main.GetComponent<CameraController>();
            var place = camera.transform.localPosition;
            // Two shakes 0.1 seconds apart overlap, with a vignette on top; after one second the
            // camera must be back at the local position recorded before the first shake.
            camera.TriggerShake();
            g.Run("wait 0.1");
            camera.TriggerShake();
            camera.TriggerVignetteEffect();
            g.Run("wait 1");
            Assert.Equal(place, camera.transform.localPosition);
        }

        [Fact]
        public void SpeedKeysAndSpellsCostWhatTheySayAndAreRefusedWithout()
        {
            using var g = Battle(1, 1, "M1");
            var d = DataManager.Instance.PlayerData;
            var zombie = d.AllAnimatedMosters[0];
            // Alpha2 sets combat speed to 2 and writes it to PlayerSettings.json at once. Space
            // toggles the time scale to 0 and back to the chosen 2, not to 1.
            g.Run("key Alpha2");
            Assert.Equal(2, Time.timeScale);
            Assert.Contains("\"CombatSpeed\":2.0", File.ReadAllText(Path.Combine(g.Folder, "PlayerSettings.json")));
            g.Run("key Space");
            Assert.Equal(0, Time.timeScale);
            Assert.Contains("CombatPaused: Paused", g.Screen());
            g.Run("key Space");
            Assert.Equal(2, Time.timeScale);

            // Spell1 is cast on the zombie's unit. The tuple checks energy, remaining charges and
            // the zombie's raised maximum health together.
            g.Run("click Spell1", "hover BasicPlayerUnit(Clone)", "click BasicPlayerUnit(Clone)");
            Assert.Equal((10, 2, 170f), (d.Energy, d.SpellCharges, zombie.MonsterHealthMax));
            // Neither the click with 5 energy nor the later one with 20 changes energy, charges or
            // maximum health, as the next assert shows.
            d.Energy = 5;
            g.Run("click BasicPlayerUnit(Clone)");
            d.Energy = 20;
            g.Run("click BasicPlayerUnit(Clone)");
            Assert.Equal((20, 2, 170f), (d.Energy, d.SpellCharges, zombie.MonsterHealthMax));
            // With no charges left, Spell4 is aimed at the demon, whose health is then read from
            // its UnitAI. Exactly two error-noise log lines must exist over the whole test.
            d.SpellCharges = 0;
            g.Run("click Spell4", "click M1(Clone)");
            Assert.Equal(8f, GameObject.Find("M1(Clone)").GetComponent<UnitAI>().ThisMonster.MonsterHealth);
            Assert.Equal(2, UnityEngine.StandIn.Engine.Log.Count(l => l.Contains("ErrorNoise")));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void SurvivingDemonsEndTheRunInDefeatOrOnDay21InVictory()
        {
            using (var g = Battle(0, 3, "M2"))
            {
                // With no zombies and one barricade left, the demons break through, the run is
                // lost and PlayerSave.json is removed.
                DataManager.Instance.PlayerData.Barricades = 1;
                g.Run("click StartBattle", "wait 4");
                Assert.Contains("LoseScreenText: The demons broke through", g.Screen());
                Assert.False(File.Exists(Path.Combine(g.Folder, "PlayerSave.json")));
                Assert.True(g.Logged("GameOver"));
            }
            // Ending the battle on day 21 marks Won, leaves 37 villagers and sets MaxRitualLevel
            // to 1 in the game settings.
            using (var g = Battle(0, 21, "M1"))
            {
                g.Run("click StartBattle", "wait 4");
                Assert.True(DataManager.Instance.PlayerData.Won);
                Assert.Equal(37, DataManager.Instance.PlayerData.NumberOfVillagers);
                Assert.Contains("WinScreen", g.Screen());
                Assert.Equal(1, OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel);
                Assert.True(g.Logged("GameWin") && g.Logged("Unable to give achievement"));
                Assert.Empty(g.Errors);
            }
        }
    }
}
