/*
 * Checks for and removes registry entries under HKEY_LOCAL_MACHINE\SOFTWARE, taking the
 * Wow6432Node branch when SystemInfo.DetectSys reports a 64-bit address width. The existence
 * checks either list the subkeys of the Sims key or the Windows Uninstall key and look for a
 * matching name, or try to open a path under SOFTWARE. Every check turns any exception into false.
 * DelGameReg deletes a subkey tree from a key the caller has already opened, then closes that key.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
namespace TheSims3RegistryTool
{
    class RegistryCls
    {
        //声明MessageBox,用于调用时窗口显示
        [DllImport("User32.dll", EntryPoint = "MessageBox", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int MessageBox(IntPtr hwnd, string text, string caption, uint type);

        public RegistryCls() { }

        #region   检测相应注册表项是否存在
        /// <summary>
        /// 检测指定注册表项是否存在
        /// </summary>
        /// <param name="name">sims指定注册表项名称</param>
        /// <returns>true存在,false不存在</returns>
        public bool IsRegeditExist(string name)
        {
            // exist stays false until a match is found, so any failure that reaches the catch
            // returns false.
            bool exist = false;
            try
            {
                RegistryKey pnreg;
           
                RegistryKey hklm = Registry.LocalMachine;
                RegistryKey software = null;
                // DetectSys returns the width as text, for example "64". Any other value, or null,
                // leaves software null, so OpenSubKey below throws and the catch returns false.
                switch (SystemInfo.DetectSys())
                {
                    case "32":
                        software = hklm.OpenSubKey("SOFTWARE");
                        break;
                    case "64":
                        software = hklm.OpenSubKey("SOFTWARE\\Wow6432Node");
                        break;
                }
                // If there is no Sims key, OpenSubKey gives null, GetSubKeyNames throws, and the
                // method returns false.
                pnreg = software.OpenSubKey("Sims");
                software.Close();
                String[] subkeyNames;
                subkeyNames = pnreg.GetSubKeyNames();
                pnreg.Close();
                foreach (String keyName in subkeyNames)
                {
                    // Case-insensitive, as registry key names are.
                    if (string.Equals(keyName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        exist = true;
                        return exist;
                    }
                }
                return exist;
            }
            catch
            {
                return exist;
            }
        }
        /// <summary>
        /// 检测指定注册表项是否存在
        /// </summary>
        /// <param name="name">windows10/8/7下的卸载指定注册表项名称</param>
        /// <returns>true存在,false不存在</returns>
        public bool IsUninstallExist(string name)
        {
            bool exist = false;
            try
            {
                RegistryKey pnreg;
                RegistryKey hklm = Registry.LocalMachine;
                RegistryKey software = null;
                // Same width switch as IsRegeditExist; an unrecognised width ends in the catch and
                // returns false.
                switch (SystemInfo.DetectSys())
                {
                    case "32":
                        software = hklm.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\");
                        break;
                    case "64":
                        software = hklm.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\");
                        break;
                }
                // Subkey names here are uninstall entry names, matched against name without regard to case.
                pnreg = software.OpenSubKey("Uninstall");
                software.Close();
                String[] subkeyNames;
                //取得该项下所有子项的名称的序列
                subkeyNames = pnreg.GetSubKeyNames();
                pnreg.Close();
                foreach (String keyName in subkeyNames)
                {
                    if (string.Equals(keyName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        exist = true;
                        return exist;
                    }
                }
                return exist;
            }
            catch
            {
                return exist;
            }
        }

        /// <summary>
        /// 判断指定路径注册表是否存在
        /// </summary>
        /// <param name="name">指定注册表路径</param>
        /// <returns></returns>
        public bool IsRegPath(String name)
        {
            try
            {
                RegistryKey hklm = Registry.LocalMachine;
                RegistryKey software = null;
                switch (SystemInfo.DetectSys())
                {
                    case "32":
                        software = hklm.OpenSubKey("SOFTWARE");
                        break;
                    case "64":
                        software = hklm.OpenSubKey("SOFTWARE\\Wow6432Node");
                        break;
                }
                // name may be a nested path such as "a\\b", taken relative to SOFTWARE or
                // Wow6432Node. OpenSubKey returns null when the path is absent, so pnreg.Close()
                // throws and the catch yields false. Reaching the return means the key opened.
                RegistryKey pnreg = software.OpenSubKey(name);
                software.Close();
                pnreg.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region   删除指定的注册表相应子项
        /// <summary>
        /// 删除指定的注册表相应子项
        /// </summary>
        /// <param name="RegBoot">要删除的相应注册表项</param>
        /// <param name="ItemName">注册表项名称</param>
        public void DelGameReg(RegistryKey RegBoot, string ItemName)
        {
            // DeleteSubKeyTree needs RegBoot to be opened for writing and throws if ItemName is
            // absent. Unlike the checks above, these exceptions reach the caller.
            RegBoot.DeleteSubKeyTree(ItemName);   //会删除全部子项
            // RegBoot is closed here, so the caller must not use it after this call.
            RegBoot.Close();
        }
        #endregion
    }
}
