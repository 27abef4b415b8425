using System.IO;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class StartTests
    {
        [Fact]
        public void AnyKeyFadesFromTheIntroToTheMainMenu()
        {
            using var g = new Game();
            Assert.Contains("scene Intro", g.Screen());
            g.Run("key Space", "wait 1");
            var screen = g.Screen();
            Assert.Contains("scene MainMenu", screen);
            Assert.Contains("New Game", screen);
            Assert.DoesNotContain("Continue", screen);
            Assert.True(g.Logged("MetalHit1"));
            Assert.Empty(g.Errors);
        }

        [Fact]
        public void UnknownNamesAndCommandsAreReported()
        {
            using var g = new Game();
            var output = g.Run("click Nowhere", "jump");
            Assert.Contains("Unknown name: Nowhere", output);
            Assert.Contains("Unknown command: jump", output);
        }
    }
}
