/*
 * Save-complete dialog with the system information icon and two buttons. Both buttons close it,
 * but only one sets IsPressedRePhotoButton, so the caller can tell them apart afterwards.
 * ShowCenter opens it modeless and DoModalCenter modally, both centred on the primary screen.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Forms = System.Windows.Forms;
using System.Windows.Media.Imaging;

namespace SWANApplication.Views
{
    /// <summary>
    /// SaveCompleteMessageBox.xaml の相互作用ロジック
    /// </summary>
    public partial class SaveCompleteMessageBox : Window
    {
        #region --- 宣言 ---

        private MainWindow mainWindow_;
        private Model model_;
        private bool isPressedRePhotoButton_;

        #endregion //--- 宣言 ---

        #region --- プロパティ ---

        private MainWindow MainWindow
        {
            get { return mainWindow_; }
            set { mainWindow_ = value; }
        }
        private Model Model
        {
            get { return model_; }
            set { model_ = value; }
        }
        public bool IsPressedRePhotoButton
        {
            get { return isPressedRePhotoButton_; }
            set { isPressedRePhotoButton_ = value; }
        }

        #endregion //--- プロパティ ---

        #region --- メソッド ---

        public SaveCompleteMessageBox() {
            this.InitializeComponent();
            // Turns the icon handle into a WPF BitmapSource, with no cropping or resizing.
            PART_Image.Source = Imaging.CreateBitmapSourceFromHIcon(
                                 SystemIcons.Information.Handle, Int32Rect.Empty, 
                                 BitmapSizeOptions.FromEmptyOptions()); 
        }
        /// <summary>
        /// Uses only the working area's size, halved with integer division, and the window's Width
        /// and Height as set. A 1920 × 1040 area and a 400 × 200 window give Left 760 and Top 420.
        /// </summary>
        public void ShowCenter()
        {
            // メインスクリーンのワーキングエリアの取得
            System.Drawing.Size scSize = Forms.Screen.PrimaryScreen.WorkingArea.Size;

            // メインスクリーンの真ん中に表示
            double left = scSize.Width / 2 - this.Width / 2;
            double top = scSize.Height / 2 - this.Height / 2;

            // メインスクリーンの真ん中に表示
            this.Left = left;
            this.Top = top;
            this.Show();
        }
        /// <summary>
        /// Same placement as ShowCenter, but blocks until the window closes, so the flag can be
        /// read right after.
        /// </summary>
        public void DoModalCenter()
        {
            // メインスクリーンのワーキングエリアの取得
            System.Drawing.Size scSize = Forms.Screen.PrimaryScreen.WorkingArea.Size;

            // メインスクリーンの真ん中に表示
            double left = scSize.Width / 2 - this.Width / 2;
            double top = scSize.Height / 2 - this.Height / 2;

            // メインスクリーンの真ん中に表示
            this.Left = left;
            this.Top = top;
            this.ShowDialog();
        }
        private void PART_RePhotoButton_Click( object sender, RoutedEventArgs e ) {
            // Set before Close so the flag is ready when the modal call returns; closing any other
            // way leaves it false.
            this.IsPressedRePhotoButton = true;
            this.Close();
        }
        private void PART_ReturnButton_Click( object sender, RoutedEventArgs e ) {
            this.Close();
        }

        #endregion //--- メソッド ---
    }
}
