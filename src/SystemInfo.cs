/*
 * Queries WMI for facts about the local machine: the operating system caption, the processor
 * address width that RegistryCls uses to choose between SOFTWARE and SOFTWARE\Wow6432Node, and a
 * drive's free space. Each query disposes its searcher and results before returning.
 */
using System;
using System.Linq;
using System.Management;
using Microsoft.Win32;

namespace TheSims3RegistryTool
{
    class SystemInfo
    {
        /// <summary>
        /// 获取操作系统名称
        /// </summary>
        /// <returns>返回操作系统名称</returns>
        public static String MySystem()
        {
            SelectQuery wql = new SelectQuery("Win32_OperatingSystem");
            ManagementObjectSearcher info = new ManagementObjectSearcher(wql);
            ManagementObjectCollection moc = info.Get();
            string sysds = "";
            // With several instances, the last one's Caption is kept; with none, the empty string
            // is returned.
            foreach (ManagementObject mo in moc)
            {
                sysds = mo.GetPropertyValue("Caption").ToString();
            }
            moc.Dispose();
            info.Dispose();
            return sysds;
        }
        public static string DetectSys()
        {
            ConnectionOptions oConn = new ConnectionOptions();
            ManagementScope msMsg = new ManagementScope(@"\\localhost", oConn);
            ObjectQuery owQuery = new ObjectQuery(@"select AddressWidth from Win32_Processor");
            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(msMsg, owQuery);
            ManagementObjectCollection oReturnCollection = oSearcher.Get();
            string address = null;
            // Each processor is visited and the last AddressWidth is kept as text, for example 64
            // becomes "64". The result is null if the query returns nothing.
            foreach (ManagementObject oReturn in oReturnCollection)
            {
                address = oReturn["AddressWidth"].ToString();
            }
            oReturnCollection.Dispose();
            oSearcher.Dispose();
            return address;
        }
        /// <summary>
        /// 返回磁盘可用空间大小
        /// </summary>
        /// <param name="DriveID"></param>
        /// <returns></returns>
        public static Int64 DriveSize(string DriveID)
        {
            // Only the first character of DriveID is used, so "D:\\Games" gives deviceid='D:'.
            using (ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid='" + DriveID.Substring(0, 1) + ":'"))
            {
                disk.Get();
                // Freespace is the drive's free space in bytes, not its total size.
                return Convert.ToInt64(disk["Freespace"].ToString());
            }
        }
    }
}
