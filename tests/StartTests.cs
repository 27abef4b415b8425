/*
 * Walks from the intro to the main menu with one key press. Checks that an unknown name or command
 * is reported on the output rather than raised as an error, and that Exit asks the engine to quit.
 */
using UnityEngine.StandIn;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class StartTests
    {
        [Fact]
        public void AnyKeyFadesFromTheIntroToTheMainMenuWhoseExitEndsTheProgram()
        {
            using var g = new Game();
            Assert.Contains("scene Intro", g.Screen());
            g.Run("key Space", "wait 1");
            g.Player.Run("click Nowhere"); g.Player.Run("jump");
            var output = g.Out.ToString();
            var screen = g.Screen();
            Assert.Contains("scene MainMenu", screen);
            Assert.Contains("New Game", screen);
            Assert.DoesNotContain("Continue", screen);
            Assert.True(g.Logged("MetalHit1"));
            Assert.Contains("Unknown name: Nowhere", output);
            Assert.Contains("Unknown command: jump", output);
            // Run returns false once Exit has been clicked.
            Assert.False(g.Player.Run("click Exit"));
            Assert.True(Engine.QuitRequested);
            Assert.Empty(g.Errors);
        }
    }
}
