/*
 * Checks that settings apply at once, are written to PlayerSettings.json and are read back on the
 * next start. Also checks that the escape menu saves a run that is still alive but not one that is
 * lost. Screen, Application, QualitySettings, MasterAudio and LocalizationSettings are static, so
 * the first test sets resolution and language back before it ends.
 */
using System.IO;
using DarkTonic.MasterAudio;
using PraiseTheDead.Host;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.StandIn;
using Xunit;

namespace PraiseTheDead.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void SettingsApplyOnChangeAreSavedOnReturnAndReadAtTheNextStart()
        {
            using var g = new Game();
            g.Run("key Space");
            // The first key press past the intro writes the settings file.
            Assert.True(File.Exists(Path.Combine(g.Folder, "PlayerSettings.json")));
            g.Run("click Settings", "choose Resolution 1280x720", "choose WindowMode Borderless", "choose FrameRate 144",
                "choose VSync off", "choose QuickCompost on", "choose MasterVolume 0.5", "choose MusicVolume 0.5", "choose EffectVolume 0.2",
                "choose Language German");
            // Borderless maps to FullScreenMode.FullScreenWindow.
            Assert.Equal((1280, FullScreenMode.FullScreenWindow), (Screen.width, Screen.fullScreenMode));
            Assert.Equal((144, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
            // Music volume is scaled by the master volume, so 0.5 times 0.5 gives 0.25. The
            // effects bus likewise gets 0.2 times 0.5, which is 0.1.
            Assert.Equal((0.5f, 0.25f), (MasterAudio.MasterVolumeLevel, MasterAudio.PlaylistMasterVolume));
            Assert.True(g.Logged("SetBusVolumeByName UI Elements 0.1"));
            Assert.Equal("de", LocalizationSettings.SelectedLocale.Identifier.Code);
            Assert.Contains("MasterVolumeText: 50%", g.Screen());
            // Before Return, the file does not contain the text German, while the screen already
            // reflects each change.
            Assert.DoesNotContain("German", g.Save("PlayerSettings.json"));
            g.Run("click Return");
            Assert.DoesNotContain("SettingsMenu", g.Screen());

            // Screen and locale are set to other values, so only loading the file can bring back
            // 1280 and de.
            Screen.SetResolution(1920, 1080, FullScreenMode.ExclusiveFullScreen);
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("en");
            g.Player = new Player { Out = g.Out };
            g.Run("key Space");
            Assert.True(g.Logged("Settings exists, load file!"));
            var s = OptionsMenuController.Instance.PlayerGameSettings;
            Assert.Equal((1280, "de"), (Screen.width, LocalizationSettings.SelectedLocale.Identifier.Code));
            Assert.True(s.QuickCompostEnabled && !s.VSync && s.EffectsVolume == 0.2f && s.MaxFramerate == "144");
            g.Run("click Settings");
            var screen = g.Screen();
            Assert.Contains("Resolution/Caption: 1280x720", screen);
            Assert.Contains("WindowMode/Caption: Borderless", screen);
            Assert.Contains("Language/Caption: German", screen);
            Assert.Empty(g.Errors);
            // Puts back the defaults, since these statics outlive the test.
            g.Run("choose Resolution 1920x1080", "choose Language English");
        }

        [Fact]
        public void EscapeMenuOpensSettingsAndLeavesToTheMainMenuSavingOnlyALivingRun()
        {
            using var g = new Game();
            // At the intro Escape is any key: the options (and their escape menu) come with the main menu
            g.Run("key Escape");
            Assert.DoesNotContain("EscapeMenu", g.Screen());
            // At the main menu, Escape still opens no escape menu; that needs a run.
            g.Run("key Escape");
            Assert.DoesNotContain("EscapeMenu", g.Screen());
            g.NewRun().Run("key Escape", "click Settings");
            Assert.Contains("SettingsMenu/Return", g.Screen());
            // Escape from the settings closes them, writes MasterVolume 0.3 to the file and leaves
            // the escape menu open.
            g.Run("choose MasterVolume 0.3", "key Escape");
            Assert.DoesNotContain("SettingsMenu", g.Screen());
            Assert.Contains("\"MasterVolume\":0.3", g.Save("PlayerSettings.json"));
            Assert.Contains("EscapeMenu/Main Menu", g.Screen());
            g.Run("click Resume");
            Assert.DoesNotContain("EscapeMenu", g.Screen());

            var data = DataManager.Instance.PlayerData;
            data.Gold = 777;
            g.Run("key Escape", "click Main Menu", "wait 1");
            Assert.Contains("scene MainMenu", g.Screen());
            Assert.Contains("\"Gold\":777", g.Save());

            g.Run("click Continue", "wait 2");
            data = DataManager.Instance.PlayerData;
            data.Gold = 555;
            // With no villagers the run is lost, so leaving by Exit writes no save and the file
            // keeps the earlier 777 rather than 555.
            data.NumberOfVillagers = 0;
            g.Run("key Escape", "click Exit");
            Assert.True(Engine.QuitRequested);
            Assert.Contains("\"Gold\":777", g.Save());
        }
    }
}
