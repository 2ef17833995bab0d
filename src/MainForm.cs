/*
 * Shows this computer's OS, bitness, processor and free space on C, filled once when the window is
 * built, and lets the user check for or delete a game's registry entries by the name typed in
 * NameBox. Each click reads the name afresh, asks the one RegistryCls instance, and replaces
 * ResultLabel's text, so only the latest click's result shows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TheSims3RegistryTool
{
    /// <summary>
    /// The tool's window: this computer's details, and Check and Delete of a game's entries.
    /// </summary>
    class MainForm : Form
    {
        private readonly RegistryCls registry = new RegistryCls();
        internal readonly Label DetailsLabel = new Label();
        internal readonly TextBox NameBox = new TextBox();
        internal readonly Button CheckButton = new Button();
        internal readonly Button DeleteButton = new Button();
        internal readonly Label ResultLabel = new Label();

        public MainForm()
        {
            Text = "Registry Tool";
            ClientSize = new Size(420, 230);
            DetailsLabel.SetBounds(10, 10, 400, 80);
            // Free space is divided by 1073741824 (2^30) bytes and shown with one decimal, so
            // 5368709120 bytes reads 5.0 GB.
            DetailsLabel.Text = "OS: " + SystemInfo.MySystem() + "\n"
                + SystemInfo.DetectSys() + "-bit\n"
                + "Processor: " + CpuInfoObject.GetCPUName() + ", " + CpuInfoObject.GetCPUFrequency() + " MHz\n"
                + "Free on C: " + (SystemInfo.DriveSize("C") / 1073741824.0).ToString("0.0") + " GB";
            NameBox.SetBounds(10, 100, 220, 24);
            CheckButton.SetBounds(240, 98, 80, 26);
            CheckButton.Text = "Check";
            CheckButton.Click += CheckClick;
            DeleteButton.SetBounds(330, 98, 80, 26);
            DeleteButton.Text = "Delete";
            DeleteButton.Click += DeleteClick;
            ResultLabel.SetBounds(10, 135, 400, 85);
            Controls.AddRange(new Control[] { DetailsLabel, NameBox, CheckButton, DeleteButton, ResultLabel });
        }

        private static string Found(bool found)
        {
            return found ? "found" : "not found";
        }

        private void CheckClick(object sender, EventArgs e)
        {
            string name = NameBox.Text;
            // The third line passes the bare name to IsRegPath; for an entry made under Sims, the
            // tests expect it to read not found.
            ResultLabel.Text = "Game entry: " + Found(registry.IsRegeditExist(name)) + "\n"
                + "Uninstall entry: " + Found(registry.IsUninstallExist(name)) + "\n"
                + "SOFTWARE\\" + name + ": " + Found(registry.IsRegPath(name));
        }

        /// <summary>
        /// Deletes the game's entry and its uninstall entry, each where it is found, in the view that
        /// RegistryCls checks.
        /// </summary>
        private void DeleteClick(object sender, EventArgs e)
        {
            string name = NameBox.Text;
            // DetectSys answers "64" or "32"; on 64-bit both keys are looked for below
            // Wow6432Node.
            string software = SystemInfo.DetectSys() == "64" ? "SOFTWARE\\Wow6432Node\\" : "SOFTWARE\\";
            string deleted = "";
            // Each key is opened only after its check passes, and opened writable, since the tests
            // show DelGameReg throwing on a read-only key.
            if (registry.IsRegeditExist(name))
            {
                registry.DelGameReg(Registry.LocalMachine.OpenSubKey(software + "Sims", true), name);
                deleted += "Deleted the game entry.\n";
            }
            if (registry.IsUninstallExist(name))
            {
                registry.DelGameReg(Registry.LocalMachine.OpenSubKey(software + "Microsoft\\Windows\\CurrentVersion\\Uninstall", true), name);
                deleted += "Deleted the uninstall entry.\n";
            }
            // An empty result means neither check passed, so a second Delete ends with this
            // message.
            ResultLabel.Text = deleted == "" ? "Nothing found to delete." : deleted;
        }
    }
}
