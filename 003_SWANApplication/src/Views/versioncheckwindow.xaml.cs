/*
 * About window that shows the product version from the settings and runs a version check on
 * request. The handler for the checker's completion event is attached on Loaded and detached on
 * Unloaded. The check and OK buttons are disabled when a check starts and enabled again only when
 * that event arrives. A modal message box reports the latest or a newer version, and any other
 * status goes to the model's message display.
 */
using System.Windows;
using System.Windows.Controls;

namespace SWANApplication.Views
{
    /// <summary>
    /// VersionCheckWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionCheckWindow : Window
    {
        #region 各系取得

        private MainWindow MainWindow
        {
            get { return mainWindow_; }
            set { mainWindow_ = value; }
        }
        private MainWindow mainWindow_;

        private Model Model
        {
            get { return model_; }
            set { model_ = value; }
        }
        private Model model_ = null;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Throws unless the application's main window is a MainWindow. The label text is built
        /// once here, so later changes to the version settings appear only in a new window.
        /// </summary>
        public VersionCheckWindow()
        {            
            InitializeComponent();

            SWANApplication.Views.MainWindow mainWindow = (System.Windows.Application.Current.MainWindow as MainWindow);
            if (mainWindow == null)
            {
                throw new System.Exception();
            }

            this.MainWindow = mainWindow;
            this.Model = mainWindow.Model;

            //ラベル情報
            PART_VersionLabel.Text = "Ver." + Properties.Settings.Default.ProductVersion
                                            + " "
                                            + Properties.Settings.Default.ProductVersionDate ;

         }

        #endregion

        #region ウィンドウ表示

        public void ShowCenter()
        {
            //
            // 画面の中央に表示
            //

            System.Drawing.Size screenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

            double posLeft = screenSize.Width / 2 - this.Width / 2;
            double posTop = screenSize.Height / 2 - this.Height / 2;

            this.Left = posLeft;
            this.Top = posTop;

            this.Show();
        }

        /// <summary>
        /// Same centring as ShowCenter, but shown modally.
        /// </summary>
        public void DoModalCenter()
        {
            //
            // 画面の中央に表示
            //

            System.Drawing.Size screenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

            double posLeft = screenSize.Width / 2 - this.Width / 2;
            double posTop = screenSize.Height / 2 - this.Height / 2;

            this.Left = posLeft;
            this.Top = posTop;

            this.ShowDialog();
        }

        #endregion

        #region バージョンチェック完了

        /// <summary>
        /// e must be a VersionCheckEventArgs, or the cast throws. Both message boxes are modal and
        /// owned by the main window, so the buttons come back only after the user closes them. Any
        /// status other than the two handled cases shows the network-error message key.
        /// </summary>
        private void OnVersionCheckCompleted(object sender, RoutedEventArgs e)
        {
            VersionCheckEventArgs ee = (VersionCheckEventArgs)e;

            VersionChecker.VersionCheckStatus status = ee.Status;
            switch (status)
            {
                case VersionChecker.VersionCheckStatus.S_LatestVersion:
                    new VersionCheckMessageBox
                    {
                        Owner = MainWindow

                    }.DoModalCenter();
                    break;

                case VersionChecker.VersionCheckStatus.S_NewVersionFound:
                    new VersionCheckMessageBox
                    {
                        Owner = MainWindow,
                        IsFoundNewVersion = true                    
                    }.DoModalCenter();
                    break;

                default:
                    Model.Messages.Show("バージョン確認画面.通知.ネットワークエラー");
                    break;
            }

            PART_VersionCheckButton.IsEnabled = true;
            PART_OkButton.IsEnabled = true;
        }

        #endregion

        #region ウィンドウ動作

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Adding here and removing in Window_Unloaded keeps the checker from calling this
            // window after it unloads.
            Model.VersionChecker.Event += OnVersionCheckCompleted;
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            Model.VersionChecker.Event -= OnVersionCheckCompleted;
        }

        /// <summary>
        /// Disables both buttons so that no second check starts and OK cannot hide the window
        /// mid-check; OnVersionCheckCompleted enables them again.
        /// </summary>
        private void PART_VersionCheckButton_Click(object sender, RoutedEventArgs e)
        {
            PART_VersionCheckButton.IsEnabled = false;
            PART_OkButton.IsEnabled = false;
            Model.VersionChecker.Check();
        }

        private void PART_OkButton_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        #endregion

    }
}
