// Stand-in for the third-party USB Class Library (USBClassLibrary.USBClass), which no registry
// serves: only the members the program calls, reading the plugged-in devices from Linux's sysfs.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace USBClassLibrary
{
    public class USBClass
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;

        /// <summary>
        /// Where the plugged-in USB devices are listed, one folder a device with idVendor and idProduct.
        /// </summary>
        internal static string DevicesPath = "/sys/bus/usb/devices";

        public struct DeviceProperties
        {
        }

        public class USBDeviceEventArgs : EventArgs
        {
        }

        public delegate void USBDeviceEventHandler(object sender, USBDeviceEventArgs e);

        public event USBDeviceEventHandler USBDeviceAttached;
        public event USBDeviceEventHandler USBDeviceRemoved;

        /// <summary>
        /// Whether a device with this vendor and product id is plugged in.
        /// </summary>
        public static bool GetUSBDevice(uint VID, uint PID, ref DeviceProperties DP, bool GetCOMPort)
        {
            if (!Directory.Exists(DevicesPath))
            {
                return false;
            }
            foreach (string device in Directory.GetDirectories(DevicesPath))
            {
                if (ReadId(device, "idVendor") == VID && ReadId(device, "idProduct") == PID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Device-change messages reach ProcessWindowsMessage through the window's message hook;
        /// there is nothing to register with on Linux.
        /// </summary>
        public bool RegisterForDeviceChange(bool Register, IntPtr WindowsHandle)
        {
            return true;
        }

        /// <summary>
        /// Raises USBDeviceAttached or USBDeviceRemoved for a WM_DEVICECHANGE arrival or removal of a
        /// device interface. lParam points to the DEV_BROADCAST_HDR of the message.
        /// </summary>
        public void ProcessWindowsMessage(IntPtr hwnd, int Msg, IntPtr lParam, IntPtr wParam)
        {
            if (Msg != WM_DEVICECHANGE || lParam == IntPtr.Zero || Marshal.ReadInt32(lParam, 4) != DBT_DEVTYP_DEVICEINTERFACE)
            {
                return;
            }
            USBDeviceEventHandler handler = null;
            switch (wParam.ToInt32())
            {
                case DBT_DEVICEARRIVAL:
                    handler = USBDeviceAttached;
                    break;
                case DBT_DEVICEREMOVECOMPLETE:
                    handler = USBDeviceRemoved;
                    break;
            }
            if (handler != null)
            {
                handler(this, new USBDeviceEventArgs());
            }
        }

        private static uint ReadId(string device, string name)
        {
            uint id;
            string path = Path.Combine(device, name);
            if (File.Exists(path) && uint.TryParse(File.ReadAllText(path).Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id))
            {
                return id;
            }
            return uint.MaxValue;
        }
    }
}
