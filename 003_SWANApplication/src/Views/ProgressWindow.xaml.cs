/*
 * Shows a progress window that centers itself on the primary monitor's working area and cannot be
 * dismissed by the user. Once the native window exists, the WS_SYSMENU bit is cleared from its
 * style so the title-bar close button disappears, and Window_KeyDown marks every key event
 * handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;

namespace SWANApplication.Views
{
    /// <summary>
    /// ProgressWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ProgressWindow : Window
    {
        public ProgressWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面中央に表示する
        /// </summary>
        public void ShowCenter()
        {
            //プライマリモニタの作業領域のサイズを取得する
            System.Drawing.Size scrSize
                = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
            //画面中央に表示する
            double winLeft = scrSize.Width / 2 - this.Width / 2;
            // Example: a 1920x1040 working area and a 400x200 window give Left 760 and Top 420;
            // the screen halves are integer-divided before the window halves are subtracted.
            double winTop = scrSize.Height / 2 - this.Height / 2;
            this.Left = winLeft;
            this.Top = winTop;

            // Show is modeless, so this returns at once and the caller keeps running while the
            // window stays up.
            this.Show();
        }
        
        /// <summary>
        /// Window表示前のイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The native handle exists once OnSourceInitialized fires, so the style can be read
            // and changed here before the window is first shown.
            IntPtr hWnd = new WindowInteropHelper(this).Handle;

            //ウィンドウスタイルを読み取る
            int styles = Win32API.GetWindowLong(hWnd, Win32API.GWL_STYLE);
            //「閉じるボタンを無効」にする
            //WS_SYSMENUを消さないと閉じるボタンは無効にならない。
            styles &= ~Win32API.WS_SYSMENU;
            //閉じるボタンを無効にしたスタイルにする
            Win32API.SetWindowLong(hWnd, Win32API.GWL_STYLE, styles);
        }

        /// <summary>
        /// キー押下が発生したとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            //無効がきかないキーがあるのでイベントを無効にする
            e.Handled = true;
        }
    }
}
