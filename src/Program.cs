using System;
using System.Windows.Forms;

namespace TheSims3RegistryTool
{
    static class Program
    {
        /// <summary>
        /// Opens the tool's window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
