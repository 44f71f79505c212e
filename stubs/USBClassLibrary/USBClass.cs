// Stand-in for the third-party USB Class Library (USBClassLibrary.USBClass), which no registry
// serves: only the members the program calls. On Windows it finds the plugged-in devices through
// WMI and registers the window for USB device notifications; elsewhere it reads Linux's sysfs.
using System;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;

namespace USBClassLibrary
{
    public class USBClass
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        private static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public short dbcc_name;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, ref DEV_BROADCAST_DEVICEINTERFACE NotificationFilter, int Flags);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterDeviceNotification(IntPtr Handle);

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// The handle RegisterDeviceNotification returned, while the window is registered.
        /// </summary>
        private IntPtr notificationHandle_ = IntPtr.Zero;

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
            if (IsWindows)
            {
                return IsPlugInOnWindows(VID, PID);
            }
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
        /// On Windows, registers the window for (or, with false, unregisters it from) the arrival and
        /// removal of USB device interfaces, which then reach ProcessWindowsMessage through the
        /// window's message hook; returns whether that worked. There is nothing to register with
        /// elsewhere.
        /// </summary>
        public bool RegisterForDeviceChange(bool Register, IntPtr WindowsHandle)
        {
            if (!IsWindows)
            {
                return true;
            }
            if (!Register)
            {
                bool isUnregistered = UnregisterDeviceNotification(notificationHandle_);
                notificationHandle_ = IntPtr.Zero;
                return isUnregistered;
            }
            DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();
            filter.dbcc_size = Marshal.SizeOf(filter);
            filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            filter.dbcc_classguid = GUID_DEVINTERFACE_USB_DEVICE;
            notificationHandle_ = RegisterDeviceNotification(WindowsHandle, ref filter, DEVICE_NOTIFY_WINDOW_HANDLE);
            return notificationHandle_ != IntPtr.Zero;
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

        /// <summary>
        /// Whether a present Plug and Play device has an id that starts USB\VID_xxxx&amp;PID_xxxx.
        /// WMI is a COM call, which can't be made while the window handles a sent WM_DEVICECHANGE,
        /// so the query runs on a thread of its own.
        /// </summary>
        private static bool IsPlugInOnWindows(uint VID, uint PID)
        {
            string prefix = string.Format(CultureInfo.InvariantCulture, @"USB\VID_{0:X4}&PID_{1:X4}", VID, PID);
            bool isPlugIn = false;
            Thread query = new Thread(() =>
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT DeviceID FROM Win32_PnPEntity"))
                using (ManagementObjectCollection entities = searcher.Get())
                {
                    foreach (ManagementBaseObject entity in entities)
                    {
                        string id = entity["DeviceID"] as string;
                        if (id != null && id.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                        {
                            isPlugIn = true;
                        }
                    }
                }
            });
            query.Start();
            query.Join();
            return isPlugIn;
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
