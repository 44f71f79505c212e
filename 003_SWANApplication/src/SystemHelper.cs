/*
 * Static checks for free disk space and free virtual memory. Each returns true when at least the
 * given number of megabytes is free, and false otherwise or whenever the query throws.
 */
using System;
using System.Management;
using System.IO;
using Microsoft.Win32;

namespace SWANApplication
{
    public static class SystemHelper
    {
        /// <summary>
        /// 指定ドライブが指定サイズ以下になったらエラー
        /// </summary>
        /// <param name="rootDrive"></param>
        /// <param name="limitCapacityMB"></param>
        public static bool checkHDDLowerLimitCapacity(string rootDrive, long limitCapacityMB)
        {
            // Megabytes become bytes by 1024 × 1024, so 500 gives 524,288,000. Any exception, such
            // as an unknown or unready drive, also yields false.
            bool rRet = true;

            try
            {
                DriveInfo drvInfo = new DriveInfo(rootDrive);
                long CapacityBytes = limitCapacityMB * 1024 * 1024;
                if (drvInfo.AvailableFreeSpace < CapacityBytes)
                {
                    rRet = false;
                }
            }
            catch (System.Exception)
            {
                rRet = false;
            }

            return rRet;
        }

        /// <summary>
        /// 仮想メモリの残り容量が指定サイズ以下になったらエラー
        /// </summary>
        /// <param name="limitCapacityMB"></param>
        public static bool checkMemoryLowerLimitCapacity(long limitCapacityMB)
        {
            bool rRet = true;
            ManagementClass mgmtClass = null;
            ManagementObjectCollection mc = null;

            try
            {
                // Reads FreeVirtualMemory from WMI's Win32_OperatingSystem; if several instances
                // come back, the last one read wins.
                mgmtClass = new ManagementClass("Win32_OperatingSystem");
                ulong MemoryFreeBytes = 0;

                // ManagementObjectのインスタンスを取得
                mc = mgmtClass.GetInstances();
                foreach (ManagementObject mo in mc)
                {
                    // 仮想メモリの空きメモリサイズ(バイト)取得
                    MemoryFreeBytes = System.Convert.ToUInt64(mo["FreeVirtualMemory"]);
                    mo.Dispose();
                }

                // FreeVirtualMemory is reported in kilobytes, so the limit is converted to match:
                // 256 MB becomes 262,144.
                ulong limitCapacityKB = (ulong)limitCapacityMB * 1024;  // kBに変換
                if (MemoryFreeBytes < limitCapacityKB)
                {
                    rRet = false;
                }
            }
            catch (System.Exception)
            {
                rRet = false;
            }
            finally
            {
                // 不要になったらDisposeする
                if (null != mc)
                {
                    mc.Dispose();
                }
                if (null != mgmtClass)
                {
                    mgmtClass.Dispose();
                }
            }

            return rRet;
        }


    }
}
