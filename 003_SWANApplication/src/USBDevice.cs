/*
 * Detects whether a supported USB camera is attached and relays device arrival and removal events
 * from the wrapped USBClass. A list of supported vendor and product ID pairs is built in the
 * constructor. TryConnect probes the entries in list order and records the first one found in
 * CurrentDeviceInfo and IsDeviceConnected. To receive events, a caller attaches handlers,
 * registers a window handle with RegisterForDeviceChange, and forwards that window's messages to
 * ProcessWindowsMessage, which hands them to USBClass to raise the events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using USBClassLibrary;

namespace SWANApplication
{
    public class USBDevice
    {
        // サポートしているデバイスはここに追加定義する
        // USBCamera deskshot DK800
        public const string USB_CAM_DESKSHOT_DK800_NAME = "desk shot DK800";
        /// <summary>
        /// Vendor ID compared by TryConnect together with the product ID below.
        /// </summary>
        public const uint USBCAM_DESKSHOT_DK800_VID = 0xd8a; //3466;
        public const uint USBCAM_DESKSHOT_DK800_PID = 0x1831; //6145;

        /// <summary>
        /// The default value has a null name and zero IDs, which is what CurrentDeviceInfo holds
        /// when no device was found.
        /// </summary>
        public struct USBDeviceInfo
        {
            public string deviceName_;
            public uint deviceVID_;
            public uint devicePID_;
        };
        private USBClass usbPort;
        /// <summary>
        /// Passed by ref to GetUSBDevice on each probe in TryConnect.
        /// </summary>
        USBClass.DeviceProperties usbDeviceProperties_;
        // サポートUSBデバイスリスト
        private List<USBDeviceInfo> usbSupportedDeviceList_;

        /// <summary>
        /// Written by every TryConnect call, so it reflects the last scan, not live state; event
        /// handlers should rescan to update it.
        /// </summary>
        public bool IsDeviceConnected { get; set; }
        public USBDeviceInfo CurrentDeviceInfo { get; set; }

        /// <summary>
        /// コンストラクタ
        /// USBAccessServiceリソースと
        /// USBデバイス用リソースを初期化する
        /// </summary>
        public USBDevice()
        {
            try
            {
                // USBAccess用リソースの初期化
                usbPort = new USBClass();
                // USBデバイス用リソースの初期化
                usbDeviceProperties_ = new USBClass.DeviceProperties();
                // サポートデバイスリストの初期化
                usbSupportedDeviceList_ = new List<USBDeviceInfo>();
                // サポートデバイスリストの作成
                initializeSupportedDeviceList();
            }
            catch (Exception e)
            {
                // Any failure while creating the USB resources is passed on to the caller, so a
                // constructed object always has its list populated.
                throw e;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// デバイス通知の登録を行う
        /// 登録が完了すると、デバイスの差込・取外し情報が
        /// OS側からアプリケーションへ通知される
        /// </summary>
        /// <param name="register">登録する場合はtrue</param>
        /// <param name="handle">アプリケーションウィンドウハンドル</param>
        /// <returns>登録に成功するとTrueを返す</returns>
        public bool RegisterForDeviceChange(bool register, IntPtr handle)
        {
            // The same window handle must then receive the messages forwarded to
            // ProcessWindowsMessage, or no attach or remove events are raised.
            return this.usbPort.RegisterForDeviceChange(register, handle);
        }

        /// <summary>
        /// デバイス差込通知時のハンドラを設定する
        /// </summary>
        /// <param name="handler">デバイス差込通知時のハンドラ</param>
        public void SetDeviceAttachedEventHandler(USBClass.USBDeviceEventHandler handler)
        {
            // USBAccess用リソースにデバイス差込通知時のハンドラを設定
            this.usbPort.USBDeviceAttached += handler;
        }

        /// <summary>
        /// デバイス取外し通知時のハンドラを設定する
        /// </summary>
        /// <param name="handler">デバイス取外し通知時のハンドラ</param>
        public void SetDeviceRemovedEventHandler(USBClass.USBDeviceEventHandler handler)
        {
            // USBAccess用リソースにデバイス取外し通知時のハンドラを設定
            this.usbPort.USBDeviceRemoved += handler;
        }

        /// <summary>
        /// サポートリストに記述されているUSBデバイスが
        /// 本体に接続されているか調査する
        /// </summary>
        /// <returns>接続されているとTrueを返す</returns>
        public bool TryConnect()
        {
            bool isHit = false;

            // ------ USBデバイスが接続されているか検出する ------
            clearCurrentDeviceInfo();
            // CurrentDeviceInfo is reset first, so a scan that finds nothing leaves the default
            // value rather than the previous device.
            for (int index = 0; index < usbSupportedDeviceList_.Count; ++index)
            {
                USBDeviceInfo info = usbSupportedDeviceList_[index];
                // 指定したVID/PIDと一致するデバイスを探す
                if (USBClass.GetUSBDevice(
                    info.deviceVID_,
                    info.devicePID_,
                    ref usbDeviceProperties_,
                    false))
                {
                    // サポートデバイスリストに記載のデバイスが本体に接続された
                    isHit = true;
                    this.CurrentDeviceInfo = info;
                    // The first match wins, so the order of entries in the supported list sets
                    // their priority when several are plugged in.
                    break;
                }
            }
            this.IsDeviceConnected = isHit;

            return this.IsDeviceConnected;
        }

        /// <summary>
        /// アプリケーションに通知されるWindowsメッセージを処理する
        /// </summary>
        /// <param name="hwnd">通知先(アプリケーション)</param>
        /// <param name="msg">Windowsメッセージ</param>
        /// <param name="wParam">付加情報</param>
        /// <param name="lParam">付加情報</param>
        public void ProcessWindowsMessage(IntPtr hwnd, Int32 msg, IntPtr lParam, IntPtr wParam)
        {
            // Messages are handed on unchanged, in the order received; the wrapped class decides
            // which ones are device notifications.
            this.usbPort.ProcessWindowsMessage(hwnd, msg, lParam, wParam);
        }


        /// <summary>
        /// サポート可能なデバイスリストを初期化する
        /// </summary>
        private void initializeSupportedDeviceList()
        {
            // Clearing first keeps the list free of duplicates if it is ever rebuilt.
            usbSupportedDeviceList_.Clear();
            usbSupportedDeviceList_.Add( new USBDeviceInfo()
            {
                deviceName_ = USB_CAM_DESKSHOT_DK800_NAME,
                deviceVID_ = USBCAM_DESKSHOT_DK800_VID,
                devicePID_ = USBCAM_DESKSHOT_DK800_PID,
            });
        }

        /// <summary>
        /// 現在のデバイス情報をクリアする
        /// </summary>
        private void clearCurrentDeviceInfo()
        {
            // Assigns the default struct: a null name and zero IDs.
            CurrentDeviceInfo = new USBDeviceInfo();
        }
    }
}
