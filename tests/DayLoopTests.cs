/*
 * Follows a run's day cycle through typed commands: start values, the town-work-battle loop, daily
 * upkeep, loss on no barricades, and saving and continuing. EndTheDay sets the phase to Combat so
 * the end-turn button ends the day as a finished battle would, skipping work and battle. Restart
 * replaces the Player but keeps the same Out writer and save folder. As a result, Game.Run keeps
 * slicing new output, and Continue loads the earlier save.
 */
using System.IO;
using System.Linq;
using PraiseTheDead.Host;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class DayLoopTests
    {
        static PlayerData Data => DataManager.Instance.PlayerData;

        /// <summary>Ends the town phase as the end of a battle does, straight into the next day.</summary>
        static void EndTheDay(Game g)
        {
            // Setting the phase first makes the button run end-of-day upkeep instead of moving to
            // the work scene.
            Data._GamePhase = GamePhase.Combat;
            g.Run("click EndTurnButton", "wait 1");
        }

        /// <summary>Quits and starts the program again on the same save folder.</summary>
        static void Restart(Game g) => g.Player = new Player { Out = g.Out };

        [Fact]
        public void BeginShowsTheTownWithTheResourceBarTheStartingRelicsAndASave()
        {
            using var g = new Game().NewRun();
            var screen = g.Screen();
            Assert.Contains("scene Town", screen);
            foreach (var t in new[] { "DayText: 1", "GoldText: 100", "VillagersText: 40", "FoodText: 120", "BarricadeText: 6", "ZombiesAvailableText: 0/6", "End Town Phase" })
                Assert.Contains(t, screen);
            // The relic icons shown must be the collected relics, in the same order.
            var relics = GUIController.Instance.RelicHolder.GetComponentsInChildren<RelicReward>().Select(r => r.Relic);
            Assert.Equal(Data.CollectedRelics, relics);
            g.Run("hover Relic1");
            Assert.Contains("RelicNameText: Eye of Control", g.Screen());
            g.Run("hover GoldText");
            Assert.Contains("tooltipText: Gold:", g.Screen());
            // The save already exists after Begin, before any day has ended.
            Assert.Contains("\"DayNumber\":1", g.Save());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void ADaysLoopGoesThroughWorkAndBattleBackToTownOnDayTwo()
        {
            using var g = new Game().NewRun();
            g.Run("click EndTurnButton", "wait 2");
            Assert.Contains("scene WorkSceneNew", g.Screen());
            Assert.Contains("EndTurnButton/Text: End Work Phase", g.Screen());
            g.Run("click EndTurnButton", "wait 2");
            Assert.Contains("scene BattleArea", g.Screen());
            // Reaching the battle area saves the Combat phase as 2.
            Assert.Contains("\"_GamePhase\":2", g.Save());
            g.Run("click StartBattle", "wait 30");
            Assert.Contains("scene Town", g.Screen());
            Assert.Equal(2, Data.DayNumber);
            // Food falls by half the villager count and gold rises by the full count; for example,
            // 40 villagers would leave 100 food and 140 gold.
            Assert.Equal(120 - Data.NumberOfVillagers / 2, Data.Food);
            Assert.Equal(100 + Data.NumberOfVillagers, Data.Gold);
            Assert.Contains("EndTurnButton/Text: End Town Phase", g.Screen());
            Assert.Contains("\"DayNumber\":2", g.Save());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void UpkeepFeedsThePaysAndStarvesThenResetsTheDay()
        {
            using var g = new Game().NewRun();
            // 10 food is set against the 20 that 40 villagers eat. Upkeep leaves 0 food, 35
            // villagers and 5 recorded deaths, and pay counts the 35 survivors, taking gold from
            // 100 to 135, shown as +35.
            Data.Food = 10;
            Data.DemonsAreEnraged = true;
            EndTheDay(g);
            Assert.Equal((2, 0, 35, 135, 5, 6), (Data.DayNumber, Data.Food, Data.NumberOfVillagers, Data.Gold, Data.StatVillagersDied, Data.SpellCharges));
            // The enraged flag is cleared for the new day, and spell charges stand at 6.
            Assert.False(Data.DemonsAreEnraged);
            Assert.Contains("DayNumberText: Day 2", g.Screen());
            Assert.Contains("GoldNumberText: Gold: +35", g.Screen());
            Assert.Contains("EndTurnButton/Text: End Town Phase", g.Screen());
            // The day banner is gone after three seconds.
            g.Run("wait 3");
            Assert.DoesNotContain("DayNumberText", g.Screen());
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void NoBarricadesLeftLosesTheRunAndDeletesTheSave()
        {
            using var g = new Game().NewRun();
            // Zero barricades loses the run at upkeep and deletes PlayerSave.json. After Continue,
            // the game returns to the main menu with the town GUI destroyed.
            Data.Barricades = 0;
            EndTheDay(g);
            Assert.Contains("LoseScreenText: Your barricades are gone", g.Screen());
            Assert.True(g.Logged("GameOver"));
            Assert.False(File.Exists(Path.Combine(g.Folder, "PlayerSave.json")));
            g.Run("click LoseScreen/Continue", "wait 2");
            Assert.Contains("scene MainMenu", g.Screen());
            Assert.True(GUIController.Instance == null);
        }

        [Fact]
        public void ContinueRestoresTheRunWithItsOpenEvent()
        {
            using var g = new Game().NewRun();
            Data.Gold = 77;
            Data.CurrentEventName = "Event_Mutiny";
            // Saved explicitly, so the restarted program continues with 77 gold and the Mutiny
            // event open.
            DataManager.Instance.Save();
            Restart(g);
            // Space passes the intro before Continue is clicked.
            g.Run("key Space", "click Continue", "wait 2");
            var screen = g.Screen();
            Assert.Contains("scene Town", screen);
            Assert.Contains("GoldText: 77", screen);
            Assert.Contains("TitleOfEvent: Mutiny", screen);
            Assert.Equal(2, GUIController.Instance.RelicHolder.GetComponentsInChildren<RelicReward>().Length);
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void ASaveNamingAForeignTypeIsRefused()
        {
            using var g = new Game().NewRun();
            var file = Path.Combine(g.Folder, "PlayerSave.json");
            // The save records its root type's name. Swapping in another type name must make
            // loading fail with a logged error and leave the game on the main menu.
            File.WriteAllText(file, g.Save().Replace("\"PlayerData, Assembly-CSharp\"", "\"System.IO.FileInfo, System.IO.FileSystem\""));
            Restart(g);
            g.Run("key Space", "click Continue", "wait 2");
            Assert.Contains("Unexpected type in save file: System.IO.FileInfo", string.Join("\n", g.Errors));
            Assert.Contains("scene MainMenu", g.Screen());
        }
    }
}
