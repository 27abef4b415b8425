// Drives the game through the host's own boot, scenes and typed commands, in a temporary save folder.
using System;
using System.IO;
using System.Linq;
using PraiseTheDead.Host;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PraiseTheDead.Tests
{
    /// <summary>
    /// Each instance owns a fresh temporary save folder, and Dispose resets the engine. The engine,
    /// the singletons and the folder variable are shared static state, so tests never run in
    /// parallel.
    /// </summary>
    public class Game : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ptd-" + Guid.NewGuid().ToString("N"));
        public Player Player;
        public readonly StringWriter Out = new StringWriter();

        public Game()
        {
            Directory.CreateDirectory(Folder);
            // Set before the Player is made, so the host reads and writes this folder.
            Environment.SetEnvironmentVariable("PRAISEDEAD_DATA", Folder);
            Engine.LogSink = null;
            Player = new Player { Out = Out };
            // Log entries from the boot are left out of Errors.
            booted = Engine.Log.Count;
        }
        readonly int booted;

        /// <summary>Runs typed commands; a command the host reports as unknown fails the test.</summary>
        public string Run(params string[] commands)
        {
            foreach (var c in commands)
            {
                // Only what this command printed is checked, not earlier output.
                int before = Out.GetStringBuilder().Length;
                Player.Run(c);
                var said = Out.ToString().Substring(before);
                if (said.Contains("Unknown ") || said.Contains("Missing argument")) throw new Xunit.Sdk.XunitException($"{c}: {said}");
            }
            return Out.ToString();
        }
        public string Screen() => Player.Screen();
        public string Save(string file = "PlayerSave.json") => File.ReadAllText(Path.Combine(Folder, file));
        public bool Logged(string text) => Engine.Log.Any(l => l.Contains(text));
        /// <summary>Errors and exceptions logged since the boot (where the Steam stand-in's refusal is logged).</summary>
        public string[] Errors => Engine.Log.Skip(booted).Where(l => l.StartsWith("Exception") || l.StartsWith("Error")).ToArray();

        /// <summary>From the intro through New Game and Begin to the town of a new run.</summary>
        public Game NewRun()
        {
            Run("key Space", "click New Game", "click Begin", "wait 2");
            return this;
        }

        public void Dispose()
        {
            Engine.Reset();
            Environment.SetEnvironmentVariable("PRAISEDEAD_DATA", null);
            // A folder that can't be deleted is left behind instead of failing the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
