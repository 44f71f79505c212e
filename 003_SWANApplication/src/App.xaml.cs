/*
 * Keeps the application to a single running instance through a named system-wide mutex, then
 * builds the shared Model and the main window and shows a splash screen. It checks free disk space
 * on the drive of the model's temp path and available memory against limits read from settings. If
 * a check fails, it marks the app as not ready, shows an error message and exits with code 1. The
 * main window is shown only when the splash closes and startup succeeded. On exit the model is
 * disposed and the mutex released, so another instance can start.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Threading;
using SWANApplication.Properties;

namespace SWANApplication {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// Name of the system-wide mutex; every instance opens the same name, which is how a second
        /// launch is detected.
        /// </summary>
        private const string APP_GUID = "DESKSHOT_C7C667D9-C390-4bfa-85DC-A1A88B6B086A";
        /// <summary>
        /// Static for the process lifetime; it is non-null only while this instance holds the
        /// mutex, and Application_Exit releases it.
        /// </summary>
        private static Mutex mutex_ = null;
        /// <summary>
        /// Starts true and is cleared by a failed capacity check, so that SplashWindow_Closed does
        /// not show the main window.
        /// </summary>
        private bool isAppReady_ = true;

        // アプリケーション全体で使用するデータを保持します.
        public Model Model {
            get;
            set;
        }
        // スプラッシュウィンドウ
        // スプラッシュウィンドウの参照を保持し、閉じたことをキャッチできるようにします
        public SWANApplication.Views.SplashWindow Splash {
            get;
            set;
        }
        /// <summary>
        /// アプリケーションの開始時に実行されるイベントハンドラ
        /// 
        /// 【処理の流れ】
        ///   ・第二起動チェック
        ///   ・モデルの生成
        ///   ・スプラッシュウィンドウの表示
        ///   ・HDD容量のチェック
        ///   ・メモリ容量のチェック
        ///   
        /// </summary>
        /// <param name="sender">イベントの発生オブジェクト</param>
        /// <param name="e">イベントの発生オブジェクトの情報</param>
        private void Application_Startup(object sender, StartupEventArgs e) {
            bool createdNew = false;

            // With initiallyOwned true, this process owns the mutex only when it created it. If
            // createdNew is false, another instance already holds it and this one did not gain
            // ownership.
            mutex_ = new Mutex(true, APP_GUID, out createdNew); 
            if (createdNew == false) {
                // 第二起動チェックNG
                // アプリケーションの自動終了を行う
                if (mutex_ != null) {
                    // The handle is closed rather than released, because this process never owned
                    // the mutex.
                    mutex_.Close();
                    mutex_ = null;
                }
                // Environment.Exit ends the process at once with code 1, so the return after it
                // never runs.
                Environment.Exit(1);
                return;
            }

            // ハンドルされない例外発生時に呼び出すイベントハンドラを登録する．
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);

            // アプリケーションのモデルを作る
            this.Model = new Model();

            // MainWindowのインスタンスを生成
            new SWANApplication.Views.MainWindow();

            // スプラッシュ画面を表示する
            this.Splash = new SWANApplication.Views.SplashWindow();
            // Subscribing before ShowCenter ensures the close of the splash is always seen, which
            // is what triggers showing the main window.
            this.Splash.Closed += SplashWindow_Closed;
            this.Splash.ShowCenter();

            // HDD容量の警告チェック
            string Makerpart = Path.GetPathRoot(this.Model.AppTempPath);
            // The limit is stored in settings as a string of megabytes; long.Parse throws here if
            // it is not a whole number.
            long LowerLimitMB = long.Parse(Settings.Default.HDDLowerLimitCapacityMB);
            // A false result is treated as too little free space on the root of the temp path, for
            // example "C:\" for a temp folder under C:.
            if (SystemHelper.checkHDDLowerLimitCapacity(Makerpart, LowerLimitMB) == false) {
                // Both flags are set before the message is shown, so if the splash closes
                // meanwhile, the main window stays hidden.
                this.Splash.IsAutoClose = false;
                this.isAppReady_ = false; // アプリケーションを開始しない
                this.Model.Messages.Show("全般.エラー.HDD容量不足");
                Environment.Exit(1);
                return;
            }

            // メモリ容量の警告チェック
            LowerLimitMB = long.Parse(Settings.Default.MemoryLowerLimitCapacityMB);
            if (SystemHelper.checkMemoryLowerLimitCapacity(LowerLimitMB) == false) {
                this.Splash.IsAutoClose = false;
                this.isAppReady_ = false; // アプリケーションを開始しない
                this.Model.Messages.Show("全般.エラー.メモリ容量不足");
                Environment.Exit(1);
                return;
            }
        }

        /// <summary>
        /// スプラッシュを閉じた際に実行する。
        /// 
        /// 【処理の流れ】
        ///   ・isAppReady_ がtrueならば、メインウィンドウを表示する。
        /// </summary>
        /// <param name="sender">イベントの発生オブジェクト</param>
        /// <param name="e">イベントの発生オブジェクトの情報</param>
        private void SplashWindow_Closed(object sender, EventArgs e)
        {
            // MainWindow here is the window created in Application_Startup; WPF assigns the first
            // window created to Application.MainWindow, and the splash is created after it.
            if (this.isAppReady_)
            {
                // 起動成功ならば、メインウィンドウを表示する。
                MainWindow.Show();
            }
        }

        /// <summary>
        /// アプリケーションの終了時に実行されるイベントハンドラ
        /// 
        /// 【処理の流れ】
        ///   ・モデルの破棄
        ///   ・第二起動防止の解除 
        /// </summary>
        /// <param name="sender">イベントの発生オブジェクト</param>
        /// <param name="e">イベントの発生オブジェクトの情報</param>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // モデルを破棄する
            this.Model.Dispose();

            // The mutex was acquired in Application_Startup on the UI thread, and ReleaseMutex
            // must run on the owning thread; Exit is raised on that same thread.
            if (mutex_ != null) {
                mutex_.ReleaseMutex();
                mutex_ = null;
            }
        }

        /// <summary>
        /// ハンドルされない例外が発生したときに呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            // アプリケーションを終了させる
            Environment.Exit(1);
        }

        /// <summary>
        /// Converts the megabyte setting to bytes and compares it with the free space on the drive;
        /// for example, 500 MB gives 524,288,000 bytes. Any exception, such as a malformed setting
        /// or an unreadable drive, also yields false.
        /// </summary>
        private bool CheckHDDLowerLimitCapacity()
        {
            bool result = true;
            try
            {
                // HDD容量の警告チェック
                string Makerpart = Path.GetPathRoot(this.Model.AppTempPath);
                var drive = new DriveInfo(Makerpart);
                long LowerLimit = long.Parse(Settings.Default.HDDLowerLimitCapacityMB) * 1024 * 1024;
                if (drive.AvailableFreeSpace < LowerLimit)
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

    }
}
