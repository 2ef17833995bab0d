/*
 * Reads the first processor's clock speed in MHz and its name string from the local machine's
 * hardware description in the registry, opening and closing the key separately in each call.
 */
namespace TheSims3RegistryTool
{
    using Microsoft.Win32;
    using System;
    using System.Windows.Forms;

    public class CpuInfoObject
    {
        public static int GetCPUFrequency()
        {
            RegistryKey uKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
            object retFrequency = uKey.GetValue("~MHz");
            uKey.Close();
            // ~MHz is stored as a DWORD, so the boxed value unboxes directly to int; if the value
            // is missing, the object is null and this cast throws.
            int Frequency = (int)retFrequency;
            return Frequency;
        }

        public static string GetCPUName()
        {
            RegistryKey uKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0");
            object objCPUName = uKey.GetValue("ProcessorNameString");
            uKey.Close();
            string strCPUName = "";
            strCPUName = (string)objCPUName;
            // TrimStart() trims whitespace, removing the leading spaces some
            // processor name strings carry.
            return strCPUName.TrimStart();
        }
    }
}
