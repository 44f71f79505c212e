/*
 * Drives USBDevice through USBClass's folder scan by pointing USBClass.DevicesPath at a temp
 * folder of made-up device folders, then feeds it hand-built WM_DEVICECHANGE messages. TryConnect
 * must see only the supported vendor and product, and must update IsDeviceConnected and
 * CurrentDeviceInfo. The device-change handlers must fire only for a device-interface arrival or
 * removal.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using USBClassLibrary;
using Xunit;

namespace SWANApplication.Tests
{
	public class USBDeviceTests : IDisposable
	{
		private readonly string devices_ = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// DevicesPath is static and shared, so the old value is saved here and restored in
		/// Dispose.
		/// </summary>
		private readonly string oldDevicesPath_ = USBClass.DevicesPath;

		public USBDeviceTests()
		{
			Directory.CreateDirectory(devices_);
			// Off Windows, GetUSBDevice reads this folder; on Windows it queries WMI and ignores
			// it.
			USBClass.DevicesPath = devices_;
		}

		public void Dispose()
		{
			USBClass.DevicesPath = oldDevicesPath_;
			Directory.Delete(devices_, true);
		}

		private void PlugIn(string name, string vendor, string product)
		{
			string device = Directory.CreateDirectory(Path.Combine(devices_, name)).FullName;
			// sysfs-style files end with a newline, which ReadId trims before parsing the id as
			// hex.
			File.WriteAllText(Path.Combine(device, "idVendor"), vendor + "\n");
			File.WriteAllText(Path.Combine(device, "idProduct"), product + "\n");
		}

		[Fact]
		public void TryConnectFindsTheSupportedCameraOnlyWhenItIsPluggedIn()
		{
			var usb = new USBDevice();
			PlugIn("1-1", "046d", "1831");
			// 046d with 1831 is not a supported camera, so nothing connects and no name is set.
			Assert.False(usb.TryConnect());
			Assert.Null(usb.CurrentDeviceInfo.deviceName_);

			PlugIn("1-2", "0d8a", "1831");
			// The test expects 0d8a with 1831 to map to USB_CAM_DESKSHOT_DK800_NAME.
			Assert.True(usb.TryConnect());
			Assert.True(usb.IsDeviceConnected);
			Assert.Equal(USBDevice.USB_CAM_DESKSHOT_DK800_NAME, usb.CurrentDeviceInfo.deviceName_);

			Directory.Delete(Path.Combine(devices_, "1-2"), true);
			// Removing the device folder makes the next TryConnect fail and clears
			// IsDeviceConnected.
			Assert.False(usb.TryConnect());
			Assert.False(usb.IsDeviceConnected);
		}

		[Fact]
		public void DeviceChangeMessagesReachTheAttachedAndRemovedHandlers()
		{
			var usb = new USBDevice();
			string seen = "";
			usb.SetDeviceAttachedEventHandler((s, e) => seen += "attached ");
			usb.SetDeviceRemovedEventHandler((s, e) => seen += "removed ");
			// Off Windows, registering returns true without using the handle.
			Assert.True(usb.RegisterForDeviceChange(true, IntPtr.Zero));

			// A 12-byte header: the size at offset 0, the device type at offset 4 (which
			// ProcessWindowsMessage reads), and a reserved field at offset 8.
			IntPtr header = Marshal.AllocHGlobal(12);
			try
			{
				Marshal.WriteInt32(header, 0, 12);
				// 5 is DBT_DEVTYP_DEVICEINTERFACE in USBClass.
				Marshal.WriteInt32(header, 4, 5);
				Marshal.WriteInt32(header, 8, 0);
				// 0x0219 is WM_DEVICECHANGE; 0x8000 means arrival and 0x8004 removal complete.
				usb.ProcessWindowsMessage(IntPtr.Zero, 0x0219, header, (IntPtr)0x8000);
				usb.ProcessWindowsMessage(IntPtr.Zero, 0x0219, header, (IntPtr)0x8004);
				// Any other message is ignored.
				usb.ProcessWindowsMessage(IntPtr.Zero, 0x0201, header, (IntPtr)0x8000);
				// A different device type is ignored too, so only the first two calls append to
				// seen.
				Marshal.WriteInt32(header, 4, 2);
				usb.ProcessWindowsMessage(IntPtr.Zero, 0x0219, header, (IntPtr)0x8000);
			}
			finally
			{
				Marshal.FreeHGlobal(header);
			}
			Assert.Equal("attached removed ", seen);
		}
	}
}
