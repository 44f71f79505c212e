using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SWANApplication.Views
{
    /// <summary>
    /// ResultPage.xaml の相互作用ロジック
    /// </summary>
    public partial class ResultPage : UserControl
    {
        #region Field

        /// <summary>
        /// One zoom step; PhotographResult.Zoom runs from ZOOM_MIN 1 to ZOOM_MAX 5.
        /// </summary>
        private const double ZOOM_STEP = 1.0;

        /// <summary>
        /// Shortest side in pixels an image needs for the trimming page: the smallest frame
        /// RectangleListManeger lets the user draw is 14 by 14.
        /// </summary>
        private const double TRIMMING_IMAGE_SIZE_MIN = 14.0;

        private MainWindow mainWindow_;
        private Model model_;

        // このページのショートカットキー
        private List<ShortcutKey> shortcutKeys_ = new List<ShortcutKey>();

        /// <summary>
        /// False after RemoveShortcutKeyForcusAndMouseWheelHandler; the keys are registered again
        /// the next time the page is shown.
        /// </summary>
        private bool isShortcutKeyRegistered_ = false;

        #endregion

        #region Properties

        private MainWindow MainWindow { get { return mainWindow_; } }
        private Model Model { get { return model_; } }

        #endregion

        #region Methods

        public ResultPage()
        {
            InitializeComponent();

            // コントロールがデザインモードかどうか確認
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return;
            }

            MainWindow mw = (MainWindow)App.Current.MainWindow;
            if (mw == null)
            {
                throw new Exception();
            }
            mainWindow_ = mw;
            model_ = mw.Model;

            // 明るさ／暗さの左右ボタン
            PART_Contrast.SetClickEventHandler(OnClickContrastLeftButton, OnClickContrastRightButton);

            // ショートカットキーを作成して登録する
            CreateShortcutKeys();
            AddShortcutKeys();
        }

        /// <summary>
        /// 操作可能なUIの操作可否設定
        /// </summary>
        /// <remarks>
        /// MainWindow calls this with false while a save runs. Shortcut keys are switched too,
        /// because the page's PreviewKeyDown runs before MainWindow's KeyDown can stop them.
        /// </remarks>
        public void EnableButtons(bool isEnable)
        {
            PART_ButtonPanel.IsEnabled = isEnable;
            PART_ThumbnailListBox.IsEnabled = isEnable;
            PART_MainPopupMenu.IsEnabled = isEnable;
            Model.ShortcutKeyManager.IsEnable = isEnable;
        }

        /// <summary>
        /// 現在の撮影結果で表示を更新する
        /// </summary>
        /// <remarks>
        /// Shows CurrentResult's view bitmap as it is. The view bitmap is kept unrotated, so the
        /// rotation is applied here by a RotateTransform of Angle degrees, which turns it the same
        /// way as the thumbnail and the saved file.
        /// </remarks>
        public void UpdateAllFromCurrentResult()
        {
            PhotographResult result = Model.CurrentResult;

            // 表示画像（作成に失敗した撮影結果は表示画像を持たない）
            PART_MainViewImage.Source = null;
            if (result.MainViewBitmap != null)
            {
                PART_MainViewImage.Source = ImageHelper.createBitmapSourceFromBitmap(result.MainViewBitmap, System.Drawing.RotateFlipType.RotateNoneFlipNone);
            }
            PART_MainViewRotate.Angle = result.Angle;
            UpdateZoom(result);

            // サムネイルボタン
            PART_ThumbnailButton.ImageSource = result.ThumbnailViewBitmapSource;

            // 明るさ／暗さ、カラー／モノクロ
            PART_Contrast.UpdateContrast(result.BrightnessContrast);
            PART_MonoButton.IsChecked = (result.Color == PhotographResult.ColorType.Mono);

            // 補正編集はドキュメントと冊子のみ
            PART_CorrectButton.IsEnabled = (result.Mode == SWANApplication.Model.PhotoMode.OnePage ||
                                            result.Mode == SWANApplication.Model.PhotoMode.TwoPage);
        }

        /// <summary>
        /// ショートカットキーとキー入力、マウスホイールの受け取りを外す
        /// </summary>
        /// <remarks>
        /// ThumbnailList calls this before it deletes every result and leaves for the photography
        /// page, so no key of this page runs without a current result.
        /// </remarks>
        public void RemoveShortcutKeyForcusAndMouseWheelHandler()
        {
            Model.ShortcutKeyManager.Remove(this);
            isShortcutKeyRegistered_ = false;
        }

        /// <summary>
        /// Only the thumbnail list has a fixed width; the rest of the page follows the window
        /// through its grid.
        /// </summary>
        public void OnWindowSizeChanged(double width, double height, double increaseWidth, double increaseHeight)
        {
            PART_ThumbnailListBox.OnWindowSizeChanged(width, height, increaseWidth, increaseHeight);
        }

        #region Private Method

        // ショートカットキーの作成
        private void CreateShortcutKeys()
        {
            ShortcutKey key;

            key = CreateShortcutKey("保存", Key.S, OnClickSaveButton);
            key.AddModifierKey(ModifierKeys.Control);

            key = CreateShortcutKey("縮小", Key.OemMinus, OnClickZoomOutButton);
            key.AddModifierKey(ModifierKeys.Control);

            key = CreateShortcutKey("拡大", Key.OemPlus, OnClickZoomInButton);
            key.AddModifierKey(ModifierKeys.Control);

            // サムネイル一覧のメニュー（一覧の表示中のみ働く）
            key = CreateShortcutKey("回転", Key.R, PART_ThumbnailListBox.OnShortcutClickRotateMenu);
            key.AddModifierKey(ModifierKeys.Control);

            CreateShortcutKey("削除", Key.Delete, PART_ThumbnailListBox.OnShortcutClickDeleteMenu);

            key = CreateShortcutKey("すべて選択", Key.A, PART_ThumbnailListBox.OnShortcutClickSelectAllMenu);
            key.AddModifierKey(ModifierKeys.Control);

            key = CreateShortcutKey("復元", Key.Z, PART_ThumbnailListBox.OnShortcutClickRestoreMenu);
            key.AddModifierKey(ModifierKeys.Control);

            // マウスホイールでの縮小、拡大
            key = CreateShortcutKey("縮小", Key.None, OnClickZoomOutButton);
            key.SetMouseWheelType(ShortcutKey.MouseWheelType.WheelDown);

            key = CreateShortcutKey("拡大", Key.None, OnClickZoomInButton);
            key.SetMouseWheelType(ShortcutKey.MouseWheelType.WheelUp);
        }

        private ShortcutKey CreateShortcutKey(string name, Key mainKey, RoutedEventHandler handler)
        {
            ShortcutKey key = new ShortcutKey { Name = name };
            key.SetMainKey(mainKey);
            key.Event += handler;
            shortcutKeys_.Add(key);
            return key;
        }

        // ショートカットキーの登録
        private void AddShortcutKeys()
        {
            foreach (ShortcutKey key in shortcutKeys_)
            {
                Model.ShortcutKeyManager.Add(this, key);
            }
            isShortcutKeyRegistered_ = true;
        }

        // ズーム倍率を表示に反映する
        private void UpdateZoom(PhotographResult result)
        {
            PART_MainViewScale.ScaleX = result.Zoom;
            PART_MainViewScale.ScaleY = result.Zoom;
        }

        /// <summary>
        /// The image the view is built from: with trimming frames, the cut-out and tilted image the
        /// trimming page leaves in the trimmed file; otherwise the processed image, as after the
        /// shot and the correction.
        /// </summary>
        private PhotographResult.ImageType GetViewImageType(PhotographResult result)
        {
            if (result.ToolManager != null)
            {
                return PhotographResult.ImageType.Clipping;
            }
            return PhotographResult.ImageType.Processing;
        }

        // 明るさ／暗さ、カラー／モノクロを適用した表示画像を作り直す
        private void UpdateViewBitmap(PhotographResult result)
        {
            result.adjustBrightnessContrastViewBitmap(GetViewImageType(result));
            UpdateAllFromCurrentResult();
        }

        // 明るさ／暗さの変更（範囲外は撮影結果が-3～3に収める）
        private void ChangeBrightnessContrast(int delta)
        {
            PhotographResult result = Model.CurrentResult;
            result.BrightnessContrast += delta;
            UpdateViewBitmap(result);
        }

        #endregion

        #region Event

        // 可視状態が切り替わったとき
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // コントロールがデザインモードかどうか確認
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return;
            }

            if ((bool)e.NewValue == false)
            {
                return;
            }

            // 外されていたショートカットキーを登録し直す
            if (isShortcutKeyRegistered_ == false)
            {
                AddShortcutKeys();
            }
            Model.ShortcutKeyManager.Focus(this);

            // 撮影、トリミング、補正編集から戻った撮影結果を表示する
            UpdateAllFromCurrentResult();
        }

        /// <summary>
        /// Takes Button.Click rather than ThumbnailButton.Click: the MemoryImageButton inside
        /// handles the mouse itself, so only its Click comes out of a press on the picture. The
        /// click always opens the list; MainWindow closes it on a click outside it.
        /// </summary>
        private void OnClickThumbnailButton(object sender, RoutedEventArgs e)
        {
            PART_ThumbnailListBox.Visibility = Visibility.Visible;
        }

        // 撮影ページに戻る
        private void OnClickPhotographyButton(object sender, RoutedEventArgs e)
        {
            MainWindow.ShowPage(MainWindow.PageType.Photography);
        }

        // 縮小
        private void OnClickZoomOutButton(object sender, RoutedEventArgs e)
        {
            PhotographResult result = Model.CurrentResult;
            if (result.Zoom <= PhotographResult.ZOOM_MIN)
            {
                Model.Messages.Show("結果画面.通知.縮小");
                return;
            }
            result.Zoom -= ZOOM_STEP;
            UpdateZoom(result);
        }

        // 拡大
        private void OnClickZoomInButton(object sender, RoutedEventArgs e)
        {
            PhotographResult result = Model.CurrentResult;
            if (result.Zoom >= PhotographResult.ZOOM_MAX)
            {
                Model.Messages.Show("結果画面.通知.拡大");
                return;
            }
            result.Zoom += ZOOM_STEP;
            UpdateZoom(result);
        }

        // カラー／モノクロの切り替え
        private void OnClickMonoButton(object sender, RoutedEventArgs e)
        {
            PhotographResult result = Model.CurrentResult;
            result.Color = (PART_MonoButton.IsChecked == true) ? PhotographResult.ColorType.Mono : PhotographResult.ColorType.Color;
            UpdateViewBitmap(result);
        }

        // 暗く
        private void OnClickContrastLeftButton(object sender, RoutedEventArgs e)
        {
            ChangeBrightnessContrast(-1);
        }

        // 明るく
        private void OnClickContrastRightButton(object sender, RoutedEventArgs e)
        {
            ChangeBrightnessContrast(1);
        }

        /// <summary>
        /// トリミングページへ
        /// </summary>
        /// <remarks>
        /// The trimming page works on the unturned image, so a rotation is dropped after the user
        /// agrees; No stays on this page.
        /// </remarks>
        private void OnClickTrimmingButton(object sender, RoutedEventArgs e)
        {
            PhotographResult result = Model.CurrentResult;

            // 小さすぎる画像はトリミングできない（トリミングはマーカーでは副資料画像、それ以外は加工後画像に枠を置く）
            PhotographResult.ImageType type = (result.Mode == SWANApplication.Model.PhotoMode.Marker) ?
                PhotographResult.ImageType.ProcessingSub : PhotographResult.ImageType.Processing;
            double width = 0.0;
            double height = 0.0;
            result.getImageSize(type, ref width, ref height);
            if (width < TRIMMING_IMAGE_SIZE_MIN || height < TRIMMING_IMAGE_SIZE_MIN)
            {
                Model.Messages.Show("結果画面.通知.トリミング不可");
                return;
            }

            // 回転は無効になる
            if (result.Angle != 0)
            {
                if (Model.Messages.Show("結果画面.通知.回転無効") != MessageBoxResultEx.Yes)
                {
                    return;
                }
                result.RotateThumbnail(0);
            }

            MainWindow.ShowPage(MainWindow.PageType.Trimming);
        }

        /// <summary>
        /// 補正編集ページへ
        /// </summary>
        /// <remarks>
        /// The correction makes a new processed image, so frames drawn on the old one and the
        /// rotation are dropped. Both questions are asked first, and nothing changes unless every
        /// one is answered Yes.
        /// </remarks>
        private void OnClickCorrectButton(object sender, RoutedEventArgs e)
        {
            PhotographResult result = Model.CurrentResult;
            bool isTrimmed = (result.ToolManager != null);
            bool isRotated = (result.Angle != 0);

            // トリミングは無効になる
            if (isTrimmed && Model.Messages.Show("結果画面.警告.トリミング無効") != MessageBoxResultEx.Yes)
            {
                return;
            }

            // 回転は無効になる
            if (isRotated && Model.Messages.Show("結果画面.通知.回転無効") != MessageBoxResultEx.Yes)
            {
                return;
            }

            if (isRotated)
            {
                result.RotateThumbnail(0);
            }
            if (isTrimmed)
            {
                // 切り抜きのない表示画像に作り直す
                result.ResetTrimmingData();
                result.adjustBrightnessContrastViewBitmap(GetViewImageType(result));
            }

            MainWindow.ShowPage(MainWindow.PageType.Correct);
        }

        // 保存
        private void OnClickSaveButton(object sender, RoutedEventArgs e)
        {
            MainWindow.ShowSaveWindow(OnSaveCompleted);
        }

        /// <summary>
        /// 保存完了イベント
        /// </summary>
        /// <remarks>
        /// isApplyExit stays false, so the program keeps running after a save from this page.
        /// After a finished save the user picks a new shoot (Yes: the results are cleared and the
        /// photography page is shown) or staying here (No).
        /// </remarks>
        private void OnSaveCompleted(RunWorkerCompletedEventArgs e, ref bool isApplyExit)
        {
            // 進捗表示画面を非表示にする
            MainWindow.ProgressWindow.Hide();
            Mouse.OverrideCursor = null;

            // 保存中に止めたUIを戻す
            EnableButtons(true);

            // 保存キャンセル時
            if (e.Cancelled == true)
            {
                Model.Messages.Show("全般.通知.保存キャンセル");
            }
            // 保存エラー
            else if (e.Error != null)
            {
                Model.Messages.Show("全般.警告.保存エラー");
            }
            // 新規撮影
            else if (Model.Messages.Show("結果画面.通知.保存完了") == MessageBoxResultEx.Yes)
            {
                RemoveShortcutKeyForcusAndMouseWheelHandler();

                Model.DeleteAllPhotographResultFromCollection();
                Model.ClearCurrentPoints();

                MainWindow.ShowPage(MainWindow.PageType.Photography);
            }
        }

        #endregion
        #endregion
    }
}
