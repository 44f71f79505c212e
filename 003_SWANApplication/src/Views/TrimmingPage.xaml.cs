using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SWANApplication.Views
{
    /// <summary>
    /// トリミングページ: 現在の撮影結果に矩形・楕円の枠と傾き補正を設定する
    /// </summary>
    public partial class TrimmingPage : UserControl
    {
        /// <summary>
        /// Box the canvas is fitted into. The canvas size depends only on the image, so frames
        /// kept in ToolManager stay valid when the page is opened again after a window resize;
        /// the Viewbox scales the display to the window.
        /// </summary>
        private const float CANVAS_WIDTH_MAX = 1000;
        private const float CANVAS_HEIGHT_MAX = 640;

        /// <summary>
        /// GetCursorTypeFromPosition の戻り値(0:なし 1:移動 2-5:拡縮 6:回転)ごとのカーソル
        /// </summary>
        private static readonly Cursor[] cursors_ =
        {
            Cursors.Arrow, Cursors.SizeAll, Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE, Cursors.Hand
        };

        private MainWindow mainWindow_;
        private Model model_;

        // 編集中の枠
        private RectangleListManeger rectManager_;

        // 元に戻す/やり直し用の枠の複製(先頭はページを開いた時の状態)
        private List<RectangleListManeger> history_ = new List<RectangleListManeger>();
        private int historyIndex_;

        // 編集中の傾き補正角度
        private double angleAdj_;

        // 保存時に切り抜かれる画像の画素数
        private System.Drawing.Size sourceSize_;

        // キャンセル時の戻り先（結果画面、またはマーカーを認識できなかった撮影画面）
        private MainWindow.PageType returnPage_;

        private MainWindow MainWindow { get { return mainWindow_; } }
        private Model Model { get { return model_; } }

        public TrimmingPage()
        {
            InitializeComponent();

            // コントロールがデザインモードかどうか確認
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return;
            }

            MainWindow mw = (MainWindow)Application.Current.MainWindow;
            if (mw == null)
            {
                throw new Exception();
            }
            mainWindow_ = mw;
            model_ = mw.Model;
        }

        public void EnableButtons(bool isEnable)
        {
            PART_ButtonPanel.IsEnabled = isEnable;
        }

        public void EnableCanvasOperation(bool isEnable)
        {
            PART_Canvas.IsEnabled = isEnable;
        }

        /// <summary>
        /// Nothing to do: the Grid and Viewbox follow the window, and the canvas keeps its size.
        /// </summary>
        public void OnWindowSizeChanged(double width, double height, double increaseWidth, double increaseHeight)
        {
        }

        /// <summary>
        /// 表示された時に Model.CurrentResult を読み込み、隠れた時に枠を片付ける
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // コントロールがデザインモードかどうか確認
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                // MainWindow.ShowPage makes this page visible before it switches the transition,
                // so the page still current there is the one this page was opened from.
                returnPage_ = MainWindow.GetCurrentPageType();
                LoadCurrentResult();
                Model.ShortcutKeyManager.Focus(this);
            }
            else
            {
                ReleaseManager();
                history_.Clear();
                PART_Image.Source = null;
            }
        }

        /// <summary>
        /// Shows the image Save crops (the sub image for Marker pages once a tool is set) and
        /// restores the result's frames and tilt. The result's own view bitmap is left alone.
        /// </summary>
        private void LoadCurrentResult()
        {
            PhotographResult result = Model.CurrentResult;
            string path = (result.Mode == Model.PhotoMode.Marker) ? result.ProcessingSubFilePath : result.ProcessingFilePath;
            using (System.Drawing.Bitmap bitmap = ImageHelper.createBitmapFromFile(path))
            {
                PART_Image.Source = ImageHelper.createBitmapSourceFromBitmap(bitmap, System.Drawing.RotateFlipType.RotateNoneFlipNone);
                sourceSize_ = bitmap.Size;
            }

            System.Drawing.SizeF size = ImageHelper.getScalingSizeProportionally(sourceSize_, new System.Drawing.SizeF(CANVAS_WIDTH_MAX, CANVAS_HEIGHT_MAX));
            PART_Canvas.Width = size.Width;
            PART_Canvas.Height = size.Height;
            // The manager reads the canvas RenderSize, so the new size is laid out before it is
            // created and its SizeChanged handler does not rescale restored frames.
            PART_Canvas.UpdateLayout();

            if (result.ToolManager == null)
            {
                SetManager(new RectangleListManeger(PART_Canvas, PART_SmokeImage, this));
            }
            else
            {
                SetManager(new RectangleListManeger(result.ToolManager));
                rectManager_.RestorationReturn();
            }
            history_.Add(CreateSnapshot());
            historyIndex_ = 0;
            UpdateHistoryButtons();

            angleAdj_ = result.AngleAdj;
            PART_ImageRotate.Angle = angleAdj_;
            PART_AngleTextBox.Text = angleAdj_.ToString();
        }

        private void SetManager(RectangleListManeger manager)
        {
            rectManager_ = manager;
            ApplyDrawType();
        }

        /// <summary>
        /// 選択中の図形(矩形/楕円)を次に描く枠の種類にする
        /// </summary>
        private void ApplyDrawType()
        {
            rectManager_.SetDrawType(PART_EllipseButton.IsChecked == true ? (int)RectangleListManeger.DiagramType.TYPE_CIRCLE : (int)RectangleListManeger.DiagramType.TYPE_RECT);
        }

        /// <summary>
        /// 編集中の枠をキャンバスから消して手放す
        /// </summary>
        private void ReleaseManager()
        {
            rectManager_.AllReset();
            rectManager_.DetachCanvasEventHandler();
            rectManager_ = null;
        }

        /// <summary>
        /// Copies the frames being edited. The copy is detached from the canvas, so it keeps the
        /// frames as they are now.
        /// </summary>
        private RectangleListManeger CreateSnapshot()
        {
            RectangleListManeger snapshot = new RectangleListManeger(rectManager_);
            snapshot.DetachCanvasEventHandler();
            return snapshot;
        }

        /// <summary>
        /// 枠が変更されていたら履歴に追加する(やり直し分は捨てる)
        /// </summary>
        private void RecordHistory()
        {
            if (!rectManager_.changeMgr)
            {
                return;
            }
            rectManager_.changeMgr = false;
            history_.RemoveRange(historyIndex_ + 1, history_.Count - historyIndex_ - 1);
            history_.Add(CreateSnapshot());
            historyIndex_ = history_.Count - 1;
            UpdateHistoryButtons();
        }

        /// <summary>
        /// 履歴の枠を編集中の枠として描き直す準備をする
        /// </summary>
        private void RestoreHistory()
        {
            ReleaseManager();
            SetManager(new RectangleListManeger(history_[historyIndex_]));
            UpdateHistoryButtons();
        }

        private void UpdateHistoryButtons()
        {
            PART_UndoButton.IsEnabled = historyIndex_ > 0;
            PART_RedoButton.IsEnabled = historyIndex_ < history_.Count - 1;
        }

        private void PART_Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            rectManager_.CreateRect(e.GetPosition(PART_Canvas));
            // The list is full: no frame is started, and the manager waits in STATUS_NON.
            if (rectManager_.GetRectangleStatus() == RectangleListManeger.RectAngleStatus.STATUS_NON)
            {
                Model.Messages.Show(SWANMessages.MESSAGE_TRIMMING_INFO_TOOLMAXCOUNT);
                rectManager_.ResetRectangleStatus();
                return;
            }
            PART_Canvas.CaptureMouse();
            // 傾き入力中ならここで確定させ、矢印キーを枠に渡す
            Model.ShortcutKeyManager.Focus(this);
        }

        private void PART_Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.GetPosition(PART_Canvas);
            if (PART_Canvas.IsMouseCaptured)
            {
                rectManager_.MoveRect(p);
            }
            else
            {
                PART_Canvas.Cursor = cursors_[rectManager_.GetCursorTypeFromPosition(p)];
            }
        }

        private void PART_Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PART_Canvas.ReleaseMouseCapture();
        }

        /// <summary>
        /// Ends the drag on button release and also when the capture is taken away (a message box,
        /// another window).
        /// </summary>
        private void PART_Canvas_LostMouseCapture(object sender, MouseEventArgs e)
        {
            rectManager_.CreateEndRect();
            RecordHistory();
        }

        /// <summary>
        /// 矢印キーで選択中の枠を移動、Alt+左右で90度回転する
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (!PART_Canvas.IsEnabled)
            {
                return;
            }
            rectManager_.KeyDown(e);
            if (rectManager_.changeMgr)
            {
                RecordHistory();
                // Keeps the arrow key from also moving the keyboard focus.
                e.Handled = true;
            }
        }

        private void PART_DrawTypeButton_Click(object sender, RoutedEventArgs e)
        {
            ApplyDrawType();
        }

        private void PART_DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            rectManager_.DeleteRect();
            RecordHistory();
        }

        private void PART_AllDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (rectManager_.GetRectListCount() == 0)
            {
                return;
            }
            rectManager_.AllReset();
            rectManager_.changeMgr = true;
            RecordHistory();
        }

        private void PART_UndoButton_Click(object sender, RoutedEventArgs e)
        {
            historyIndex_--;
            RestoreHistory();
            rectManager_.RestorationReturn();
        }

        private void PART_RedoButton_Click(object sender, RoutedEventArgs e)
        {
            historyIndex_++;
            RestoreHistory();
            rectManager_.RestorationForward();
        }

        private void PART_AngleTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ApplyAngle();
            }
        }

        private void PART_AngleTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ApplyAngle();
        }

        /// <summary>
        /// 入力された傾き補正角度(-45～45)を画像に反映する。範囲外は通知して元の値に戻す
        /// </summary>
        /// <remarks>
        /// The text is put back before the message is shown: closing the message focuses the page,
        /// which calls this again through LostFocus.
        /// </remarks>
        private void ApplyAngle()
        {
            double angle;
            string message = null;
            if (double.TryParse(PART_AngleTextBox.Text, out angle))
            {
                if (angle > 45.0)
                {
                    message = SWANMessages.MESSAGE_TRIMMING_INFO_ANGLEOVER;
                }
                else if (angle < -45.0)
                {
                    message = SWANMessages.MESSAGE_TRIMMING_INFO_ANGLEUNDER;
                }
                else
                {
                    angleAdj_ = angle;
                    PART_ImageRotate.Angle = angleAdj_;
                }
            }
            PART_AngleTextBox.Text = angleAdj_.ToString();
            if (message != null)
            {
                Model.Messages.Show(message);
            }
        }

        /// <summary>
        /// Hands a copy of the frames to the result as ToolManager with the tilt, writes the clip
        /// mask at the size of the image Save crops (PNG saves merge it) and the trimmed file the
        /// view is built from, and returns to the result page.
        /// </summary>
        private void PART_OkButton_Click(object sender, RoutedEventArgs e)
        {
            PhotographResult result = Model.CurrentResult;

            // 枠がキャンバス外などで切り抜く画素がない
            System.Drawing.Rectangle clipRect = rectManager_.getScaledTrimmingRect(sourceSize_.Width, sourceSize_.Height);
            if (rectManager_.GetRectListCount() > 0 && (clipRect.Width <= 0 || clipRect.Height <= 0))
            {
                Model.Messages.Show(SWANMessages.MESSAGE_TRIMMING_ERROR_PROCAREA);
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            result.ToolManager = CreateSnapshot();
            result.AngleAdj = angleAdj_;
            using (System.Drawing.Bitmap mask = result.ToolManager.createClipMask(sourceSize_.Width, sourceSize_.Height))
            {
                mask.Save(result.ClipMaskFilePath, System.Drawing.Imaging.ImageFormat.Png);
            }
            // 切り抜きと傾きだけを適用した画像(明るさ・カラーとマスクは表示時に合成される)
            result.Save(result.TrimmedFilePath, false, true);
            result.adjustBrightnessContrastViewBitmap(PhotographResult.ImageType.Clipping);
            // Save marks the result saved; the trimming is a new change.
            result.IsSaved = false;
            Mouse.OverrideCursor = null;

            MainWindow.ShowPage(MainWindow.PageType.Result);
        }

        private void PART_CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // 枠か傾きを変えていたら破棄してよいか確認する
            if (historyIndex_ != 0 || angleAdj_ != Model.CurrentResult.AngleAdj)
            {
                if (Model.Messages.Show(SWANMessages.MESSAGE_TRIMMING_WARNING_CLRTRIMMING) != MessageBoxResultEx.Yes)
                {
                    return;
                }
            }
            // A marker shot that was not recognised has no corrected image: it is retaken.
            if (returnPage_ == MainWindow.PageType.Photography)
            {
                Model.DeleteWorkingPhotographResult();
                Model.ClearCurrentPoints();
            }
            MainWindow.ShowPage(returnPage_);
        }
    }
}
