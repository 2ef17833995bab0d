/*
 * Drives MainForm and RegistryCls against a private registry set up once by the static
 * constructor, which also writes the processor values the details line reads back. Helpers open a
 * shown form with a name typed in and create a game's Sims and Uninstall keys; each test then
 * clicks buttons and compares ResultLabel or the registry. The tests share that registry, so each
 * uses its own game name and clears what it needs absent.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// The tests share one registry folder and one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TheSims3RegistryTool.Tests
{
    /// <summary>
    /// The window's jobs and the registry rules they rest on, in a registry of a fresh temporary
    /// folder: Mono reads MONO_REGISTRY_PATH at the first registry call.
    /// </summary>
    public class MainFormTests
    {
        private static readonly string Software;

        static MainFormTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            // This must follow the environment change, as it is the first registry call and fixes
            // the folder; the leading spaces in the name test that they are dropped.
            using (RegistryKey cpu = Registry.LocalMachine.CreateSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0"))
            {
                cpu.SetValue("ProcessorNameString", "   Test CPU 9000");
                cpu.SetValue("~MHz", 2700);
            }
            // The same view choice as DeleteClick, so keys are made where the form looks.
            Software = SystemInfo.DetectSys() == "64" ? @"SOFTWARE\Wow6432Node\" : @"SOFTWARE\";
        }

        private static MainForm Open(string name)
        {
            var form = new MainForm();
            // Showing makes the buttons visible; PerformClick raises Click only on a control that
            // can be selected.
            form.Show();
            form.NameBox.Text = name;
            return form;
        }

        private static void MakeEntry(string name, string below)
        {
            // CreateSubKey builds any missing parents; below adds a child such as \Saves under the
            // game key, and Close releases each handle at once.
            Registry.LocalMachine.CreateSubKey(Software + @"Sims\" + name + below).Close();
            Registry.LocalMachine.CreateSubKey(Software + @"Microsoft\Windows\CurrentVersion\Uninstall\" + name).Close();
        }

        [Fact]
        public void ShowsDetailsWhenOpened()
        {
            using (MainForm form = Open(""))
            {
                string[] lines = form.DetailsLabel.Text.Split('\n');
                // One line per detail; the OS line must hold more than its prefix.
                Assert.Equal(4, lines.Length);
                Assert.NotEqual("OS: ", lines[0]);
                Assert.Equal((Environment.Is64BitOperatingSystem ? "64" : "32") + "-bit", lines[1]);
                // The name comes back without its leading spaces, and 2700 is printed as written.
                Assert.Equal("Processor: Test CPU 9000, 2700 MHz", lines[2]);
                Assert.EndsWith(" GB", lines[3]);
            }
        }

        [Fact]
        public void CheckFindsAnEntryInMixedCaseAndNotAMissingOne()
        {
            MakeEntry("Game A", "");
            using (MainForm form = Open("Game A"))
            {
                form.CheckButton.PerformClick();
                // The SOFTWARE line stays not found even though the Sims and Uninstall keys exist.
                Assert.Equal("Game entry: found\nUninstall entry: found\nSOFTWARE\\Game A: not found", form.ResultLabel.Text);
                form.NameBox.Text = "No Such Game";
                form.CheckButton.PerformClick();
                Assert.Equal("Game entry: not found\nUninstall entry: not found\nSOFTWARE\\No Such Game: not found", form.ResultLabel.Text);
            }
        }

        [Fact]
        public void DeleteRemovesAnEntryWithItsSubkeys()
        {
            MakeEntry("Game B", @"\Saves");
            using (MainForm form = Open("Game B"))
            {
                form.DeleteButton.PerformClick();
                Assert.Equal("Deleted the game entry.\nDeleted the uninstall entry.\n", form.ResultLabel.Text);
                form.CheckButton.PerformClick();
                Assert.StartsWith("Game entry: not found\nUninstall entry: not found", form.ResultLabel.Text);
                // The game key is gone along with its Saves child.
                Assert.Null(Registry.LocalMachine.OpenSubKey(Software + @"Sims\Game B"));
                form.DeleteButton.PerformClick();
                Assert.Equal("Nothing found to delete.", form.ResultLabel.Text);
            }
        }

        [Fact]
        public void RegistryRulesForMissingKeysAndReadOnlyDelete()
        {
            var registry = new RegistryCls();
            // Removes any Sims entries left by other tests, so the first checks start with no game
            // key.
            if (Registry.LocalMachine.OpenSubKey(Software + "Sims") != null)
            {
                Registry.LocalMachine.DeleteSubKeyTree(Software + "Sims");
            }
            Assert.False(registry.IsRegeditExist("Game C"));
            Assert.False(registry.IsRegPath(@"No\Such\Path"));

            MakeEntry("Game C", "");
            Assert.True(registry.IsRegPath(@"Sims\Game C"));
            // A key opened without write access makes DelGameReg throw, and the entry survives.
            Assert.ThrowsAny<Exception>(() => registry.DelGameReg(Registry.LocalMachine.OpenSubKey(Software + "Sims"), "Game C"));
            Assert.True(registry.IsRegeditExist("Game C"));
        }
    }
}
