/*
 * A popup menu control: a button toggles the menu body, which fades in or out through a 100 ms
 * opacity animation. Each menu entry hides the body first and then calls into the application's
 * MainWindow to open settings, version information or help, or to close the window. The MainWindow
 * reference is taken once in the constructor and is skipped in designer mode.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SWANApplication.Views
{
    /// <summary>
    /// MainPopupMenu.xaml の相互作用ロジック
    /// </summary>
    public partial class MainPopupMenu : UserControl
    {
        /// <summary>
        /// Set once in the constructor. It is null in designer mode or when the application's main
        /// window is not a MainWindow, and the click handlers below would then throw on use.
        /// </summary>
        private MainWindow MainWindow { get; set; }

        public MainPopupMenu()
        {
            InitializeComponent();

            // Reading the design-mode property's default metadata is the usual way to detect the
            // XAML designer, where no running application or main window exists.
            if (((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue) == true)
            {
                return;
            }

            // The main window must already exist when this control is constructed; App creates it
            // before the splash screen.
            MainWindow window = Application.Current.MainWindow as MainWindow;
            this.MainWindow = window;
        }

        public void Show(bool isShow)
        {
            this.ShowPopupMenuBody(isShow);
        }

        /// <summary>
        /// ポップアップメニューボタンのイベントハンドラ
        /// クリック時にポップアップメニューを表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PopupButton_Click(object sender, RoutedEventArgs e)
        {
            // ポップアップメニューの表示切換え
            bool tmp_isVisible = !this.PART_PopupMenuBody.IsVisible;
            // IsVisible stays true during the 100 ms fade-out, so a click in that window starts
            // another hide rather than a show.
            ShowPopupMenuBody(tmp_isVisible);
        }

        /// <summary>
        /// ポップアップメニューの表示・非表示を設定する
        /// </summary>
        /// <param name="visible">ポップアップメニューの表示・非表示</param>
        private void ShowPopupMenuBody(bool visible)
        {
            // No From value is set, so the fade starts from the current opacity; after a hide the
            // held value is 0, and the next show fades up from 0.
            DoubleAnimation animation = new DoubleAnimation(//アニメーションを作る
               visible ? 1.0 : 0.0,
               new Duration(TimeSpan.FromMilliseconds(100)));

            Storyboard storyboard = new Storyboard();//ストーリーボードを作る
            storyboard.Children.Add(animation);

            //アニメーションの設定を行う
            Storyboard.SetTarget(animation, this.PART_PopupMenuBody);
            Storyboard.SetTargetProperty(animation, new PropertyPath(OpacityProperty));

            // The body is made visible before a fade-in so the animation can be seen, while a
            // fade-out collapses it only in Completed, after the opacity reaches 0. A collapsed
            // body also stops taking clicks and layout space.
            if (visible)
            {
                // 表示
                 PART_PopupMenuBody.Visibility = Visibility.Visible;
            }
            else
            {
                //非表示
                storyboard.Completed += delegate(object a, EventArgs b)
                {
                     this.PART_PopupMenuBody.Visibility=Visibility.Collapsed;
                };
            }
            //ストーリーボード開始
            storyboard.Begin();
        }

        /// <summary>
        /// 設定ボタン押下時の処理
        /// 設定ウィンドウを表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_PopupButtonSetting_Click(object sender, RoutedEventArgs e)
        {
            // The menu is hidden before the window opens, so it does not stay visible behind or
            // after it.
            ShowPopupMenuBody(false);
            this.MainWindow.ShowSettingWindow();
        }

        /// <summary>
        /// バージョン情報ボタン押下時の処理
        /// ウィンドウを表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_PopupButtonVersion_Click(object sender, RoutedEventArgs e)
        {
            ShowPopupMenuBody(false);
            // The version window may not exist, in which case the menu simply closes.
            if (this.MainWindow.VersionCheckWindow != null)
            {
                this.MainWindow.VersionCheckWindow.DoModalCenter();
            }
        }

        /// <summary>
        /// ヘルプボタン押下時の処理
        /// 操作説明ウィンドウを表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_PopupButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            ShowPopupMenuBody(false);
            this.MainWindow.ShowHelpWindow();
        }

        /// <summary>
        /// 終了ボタン押下時の処理
        /// メインウィンドウを閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_PopupButtonExit_Click(object sender, RoutedEventArgs e)
        {
            ShowPopupMenuBody(false);
            // Closes the main window itself.
            this.MainWindow.Close();
        }
    }
}
