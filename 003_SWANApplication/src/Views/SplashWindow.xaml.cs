/*
 * Shows a splash window with the product version from the application settings, centred on the
 * primary screen's working area by ShowCenter. A DispatcherTimer is started when the window loads
 * and fires once after three seconds. The window then closes unless IsAutoClose has been set to
 * false, in which case some other code has to close it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace SWANApplication.Views
{
    // スプラッシュウインドウ
    public partial class SplashWindow : Window
    {
        private const int SPLASH_TIME = 3;

        private readonly DispatcherTimer eventTimer_;

        public bool IsAutoClose
        {
            get { return isAutoClose_; }
            set { isAutoClose_ = value; }
        }
        private bool isAutoClose_ = true;

        // コンストラクタ
        public SplashWindow()
        {
            InitializeComponent();

            eventTimer_ = new DispatcherTimer(DispatcherPriority.Normal, this.Dispatcher);
            eventTimer_.Interval = new TimeSpan(0, 0, 0, SPLASH_TIME, 0);

            PART_VersionLabel.Text = "Ver." + SWANApplication.Properties.Settings.Default.ProductVersion;
        }

        // ウィンドウを中心に表示する
        public void ShowCenter()
        {
            System.Drawing.Size primaryScreenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

            // Centring uses the working area, which leaves out the taskbar; for example, a
            // 1920-wide area and a 600-wide window give Left = 960 - 300 = 660.
            double posX = (primaryScreenSize.Width / 2) - (this.Width / 2);
            double posY = (primaryScreenSize.Height / 2) - (this.Height / 2);

            Left = posX;
            Top = posY;
            Show();

        }

        // ロード
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
             eventTimer_.Tick += new EventHandler(OnTimerTick);
             eventTimer_.Start();
        }

        // スプラッシュ画面の終了
        private void OnTimerTick(object sender, EventArgs e)
        {
            // The timer is stopped first so the tick is handled only once, even when the window
            // stays open.
            eventTimer_.Stop();

            if (isAutoClose_)
            {
                this.Close();
            }      
        }
    }
}
