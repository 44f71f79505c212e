using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace SWANApplication.Views
{
    /// <summary>
    /// PhotographyPage.xaml の相互作用ロジック
    /// </summary>
    public partial class PhotographyPage : UserControl
    {
        #region Field

        /// <summary>
        /// Distance in the 640x480 preview space within which a press grabs a manual corner.
        /// </summary>
        private const double CORNER_HIT_RADIUS = 16.0;

        private MainWindow mainWindow_;
        private Model model_;

        // 手動ドキュメントモードの四隅の点の表示
        private Ellipse[] cornerEllipses_;

        // ドラッグ中の四隅の点の番号（ドラッグしていない時は-1）
        private int draggingCornerIndex_ = -1;

        // 冊子形状のプレビュー表示
        private PreviewBothBookShape bookShape_ = new PreviewBothBookShape();

        #endregion

        #region Properties

        private MainWindow MainWindow { get { return mainWindow_; } }
        private Model Model { get { return model_; } }

        #endregion

        /// <summary>
        /// In design mode the constructor stops after InitializeComponent, so MainWindow and Model
        /// stay null there.
        /// </summary>
        public PhotographyPage()
        {
            InitializeComponent();

            // コントロールがデザインモードかどうか確認
            if (IsInDesignMode())
            {
                return;
            }

            mainWindow_ = (MainWindow)Application.Current.MainWindow;
            model_ = mainWindow_.Model;

            cornerEllipses_ = new Ellipse[] { PART_Corner0, PART_Corner1, PART_Corner2, PART_Corner3 };
            bookShape_.LineBrush = PART_SquarePolygon.Stroke;

            // 手動ドキュメントモードの四隅の初期位置
            Model.SetDefaultPreviewSquarePoints();

            // The drop-down button opens and closes the menu, so the menu's own toggle button is
            // not shown inside it.
            PART_MainPopupMenu.PART_PopupButton.Visibility = Visibility.Collapsed;

            // 撮影のショートカットキー
            ShortcutKey photographKey = new ShortcutKey { Name = "撮影" };
            photographKey.SetMainKey(Key.Space);
            photographKey.Event += OnShortcutPhotograph;
            Model.ShortcutKeyManager.Add(this, photographKey);
        }

        #region Public Method

        /// <summary>
        /// The mode buttons, the menu button and the shutter (its button and the shoot shortcut).
        /// </summary>
        public void EnableButtons(bool isEnable)
        {
            PART_ModePanel.IsEnabled = isEnable;
            PART_MenuButton.IsEnabled = isEnable;
            PART_AutoShutter.IsEnabled = isEnable;
        }

        /// <summary>
        /// Clicks on the preview (selection of the detected object, manual corners).
        /// </summary>
        public void EnableCanvasOperation(bool isEnable)
        {
            PART_PreviewCanvas.IsEnabled = isEnable;
        }

        /// <summary>
        /// USB機器認識時（MainWindowが接続を確認済み）
        /// </summary>
        public void OnUSBDeviceAttached()
        {
            StartInputCamera();
        }

        /// <summary>
        /// USB機器脱着時
        /// </summary>
        public void OnUSBDeviceRemoved()
        {
            SetPreviewVisibility(false);
            StopInputCamera();
        }

        /// <summary>
        /// true clears the last frame and shows the preview; false shows the caution instead.
        /// </summary>
        public void SetPreviewVisibility(bool isVisible)
        {
            if (isVisible)
            {
                // 古いフレームを新しいフレームまで表示しない
                PART_PreviewImage.Source = null;

                PART_CautionImage.Visibility = Visibility.Hidden;
                PART_PreviewPanel.Visibility = Visibility.Visible;
            }
            else
            {
                PART_CautionImage.Visibility = Visibility.Visible;
                PART_PreviewPanel.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Starts the camera on a worker, as the setting window does, with the page's own frame and
        /// detection delegates (the setting windows replace the frame delegate while open). The
        /// buttons stay disabled until the start has finished, whether it succeeded or not.
        /// </summary>
        public void StartInputCamera()
        {
            EnableButtons(false);
            EnableCanvasOperation(false);
            SetPreviewVisibility(true);
            PART_LoadingWait.Visibility = Visibility.Visible;

            // グリッドは設定画面で変更される
            PART_PreviewGrid.Visibility = Properties.Settings.Default.CameraSettings_IsGridVisible ? Visibility.Visible : Visibility.Hidden;
            DrawPreviewPoints();

            Model.Camera.SetDelegateFrameChange(OnCameraFrameChanged);
            Model.Camera.SetDelegateSquareDetected(OnCameraSquareDetected);
            Model.Camera.SetDelegateBookShapeDetected(OnCameraBookShapeDetected);
            Model.Camera.SetDelegateMarkerDetected(OnCameraMarkerDetected);

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (_sender, _e) =>
            {
                if (!Model.USBDevice.TryConnect())
                {
                    return;
                }

                // 接続直後はカメラの列挙まで時間をおく
                Thread.Sleep(1000);

                if (Model.Camera.EnumrateCamera())
                {
                    Model.Camera.IsDetecting = true;

                    if (Model.Camera.StartInput())
                    {
                        Model.SetCameraAntiFlicker();
                        Model.SetCameraAEAFByMode();

                        // 設定が落ち着くまで待つ
                        Thread.Sleep(500);
                    }
                }
            };
            worker.RunWorkerCompleted += (_sender, _e) =>
            {
                PART_LoadingWait.Visibility = Visibility.Collapsed;
                if (!Model.Camera.IsInputStarted)
                {
                    SetPreviewVisibility(false);
                }

                EnableButtons(true);
                EnableCanvasOperation(true);

                // A disabled button may have taken the keyboard focus away from the page.
                Model.ShortcutKeyManager.Focus(this);
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// The preview is drawn in a Viewbox, so it follows the window size without any work here.
        /// </summary>
        public void OnWindowSizeChanged(double width, double height, double increaseWidth, double increaseHeight)
        {
        }

        #endregion

        #region Private Method

        private static bool IsInDesignMode()
        {
            return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
        }

        /// <summary>
        /// カメラの入力をバックグラウンドで停止する
        /// </summary>
        private void StopInputCamera()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (_sender, _e) => { Model.Camera.StopInput(); };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Takes the shot: still image into the new result's original file, then the correction of
        /// the current mode on a worker. Success goes to the result page; failure asks whether to
        /// correct by hand or to retake.
        /// </summary>
        private void Photograph()
        {
            // 撮影枚数の上限
            if (!Model.CheckPhotographResultCollectionLimit())
            {
                Model.Messages.Show("結果画面.警告.撮影結果の最大数の超過");
                EndPhotograph();
                return;
            }

            PhotographResult result = Model.CreatePhotographResult();
            // The outline shown at the moment of the shot is what the correction uses.
            object args = CreateImageProcessingArgs(result.Mode);

            PART_LoadingWait.Visibility = Visibility.Visible;

            bool isStillSaved = false;
            bool isProcessed = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (_sender, _e) =>
            {
                // 静止画を撮影結果のオリジナル画像として保存する
                isStillSaved = Model.Camera.SaveStillImage(result.OriginalFilePath) &&
                               IOHelper.isFileExistWithTimeout(result.OriginalFilePath, 30000);
                if (!isStillSaved)
                {
                    return;
                }

                // 撮影結果を追加して（現在の撮影結果になる）補正する
                Model.AddPhotographResultToCollection(result);
                isProcessed = Model.CallImageProcessingPhotographResult(result, args);
            };
            worker.RunWorkerCompleted += (_sender, _e) =>
            {
                PART_LoadingWait.Visibility = Visibility.Collapsed;

                if (!isStillSaved)
                {
                    Model.Messages.Show("撮影画面.エラー.カメラ処理");
                    EndPhotograph();
                    return;
                }

                if (isProcessed)
                {
                    // 結果画面の表示画像とサムネイル（カラー／モノクロとマーカーの切り抜きを適用する）
                    result.adjustBrightnessContrastViewBitmap(PhotographResult.ImageType.Processing);
                    MainWindow.ShowPage(MainWindow.PageType.Result);
                    return;
                }

                ShowImageProcessingError(result.Mode);
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// The argument CallImageProcessingPhotographResult expects for the mode. A document with
        /// no outline gets four zero points, with which the image library detects on the still.
        /// </summary>
        private object CreateImageProcessingArgs(Model.PhotoMode mode)
        {
            switch (mode)
            {
                case Model.PhotoMode.OnePage:
                    {
                        // 自動は検出した矩形、手動は四隅の点
                        ImageLib.CvPoint[] points = Model.IsDocModeAuto ? Model.CurrentSquarePoints : Model.PreviewSquarePoints;
                        Model.DetectDocArgs docArgs = new Model.DetectDocArgs();
                        docArgs.points_ = new ImageLib.CvPoint[4];
                        if (points != null)
                        {
                            points.CopyTo(docArgs.points_, 0);
                        }
                        docArgs.isEdit_ = false;
                        return docArgs;
                    }

                case Model.PhotoMode.TwoPage:
                    {
                        Model.DetectBookArgs bookArgs = new Model.DetectBookArgs();
                        if (Model.CurrentBookShapePoints != null)
                        {
                            bookArgs.points_ = (ImageLib.CvPoint2D32f[])Model.CurrentBookShapePoints.Clone();
                        }
                        bookArgs.pageType_ = Model.CurrentBookShapePageType;
                        bookArgs.isEdit_ = false;
                        return bookArgs;
                    }

                default:
                    // マーカーは検出したマーカーの配列そのもの
                    return Model.CurrentMarkerPoints;
            }
        }

        /// <summary>
        /// The left button (Yes) corrects by hand: the correction page, or the trimming page for
        /// Marker. The right button or closing (No) retakes: the shot is deleted. A manual document
        /// quad that cannot be corrected is reported as too narrow a selection, then retaken.
        /// </summary>
        private void ShowImageProcessingError(Model.PhotoMode mode)
        {
            string message = "撮影画面.エラー.ドキュメント自動補正";
            MainWindow.PageType page = MainWindow.PageType.Correct;
            if (mode == Model.PhotoMode.OnePage && !Model.IsDocModeAuto)
            {
                // 手動で選んだ四隅では補正できなかった
                Model.Messages.Show("撮影画面.エラー.狭すぎる選択領域");
                message = null;
            }
            else if (mode == Model.PhotoMode.TwoPage)
            {
                message = "撮影画面.エラー.冊子自動補正";
            }
            else if (mode == Model.PhotoMode.Marker)
            {
                message = "撮影画面.エラー.マーカ自動補正";
                page = MainWindow.PageType.Trimming;
            }

            if (message != null && Model.Messages.Show(message) == MessageBoxResultEx.Yes)
            {
                // 射影補正できなかったマーカーは撮影時の画像をトリミングする
                PhotographResult result = Model.CurrentResult;
                if (page == MainWindow.PageType.Trimming && !File.Exists(result.ProcessingSubFilePath))
                {
                    File.Copy(result.OriginalFilePath, result.ProcessingSubFilePath, true);
                }
                // 補正ページ、トリミングページは現在の撮影結果を編集する
                MainWindow.ShowPage(page);
                return;
            }

            // 再撮影
            Model.DeleteWorkingPhotographResult();
            Model.ClearCurrentPoints();
            DrawPreviewPoints();
            EndPhotograph();
        }

        /// <summary>
        /// 撮影を終えてこのページに留まる時の操作の復帰
        /// </summary>
        private void EndPhotograph()
        {
            PART_AutoShutter.ResetCount();
            EnableButtons(true);
            EnableCanvasOperation(true);
        }

        /// <summary>
        /// Draws the outline of the current mode from the Model: the detected quad (or the manual
        /// quad and its corners), the book shape, or the marker outlines. All in 640x480.
        /// </summary>
        private void DrawPreviewPoints()
        {
            Model.PhotoMode mode = Model.Mode;
            bool isManual = (mode == Model.PhotoMode.OnePage && !Model.IsDocModeAuto);

            // ドキュメント
            ImageLib.CvPoint[] square = null;
            if (mode == Model.PhotoMode.OnePage)
            {
                square = isManual ? Model.PreviewSquarePoints : Model.CurrentSquarePoints;
            }
            PART_SquarePolygon.Points = CreatePointCollection(square, square == null ? 0 : square.Length);

            PART_CornerCanvas.Visibility = isManual ? Visibility.Visible : Visibility.Hidden;
            if (isManual)
            {
                for (int i = 0; i < cornerEllipses_.Length; i++)
                {
                    Canvas.SetLeft(cornerEllipses_[i], square[i].x - cornerEllipses_[i].Width / 2);
                    Canvas.SetTop(cornerEllipses_[i], square[i].y - cornerEllipses_[i].Height / 2);
                }
            }

            // 冊子
            // New shapes are made each time the points are set; setting Canvas puts them on it.
            ImageLib.CvPoint2D32f[] book = Model.CurrentBookShapePoints;
            if (mode == Model.PhotoMode.TwoPage && book != null && Model.CurrentBookShapePageType != -1)
            {
                bookShape_.LeftSidePoints = BookShapeHelper.convertToBookShapePoints(book, BookShapeHelper.PageType.LeftForPreview).ToArray();
                bookShape_.RightSidePoints = BookShapeHelper.convertToBookShapePoints(book, BookShapeHelper.PageType.RightForPreview).ToArray();
                bookShape_.Canvas = PART_BookShapeCanvas;
                bookShape_.CurrentViewMode = GetBookShapeViewMode(Model.CurrentBookShapePageType);
                bookShape_.Draw();
            }
            else
            {
                bookShape_.Canvas = null;
            }

            // マーカー
            PART_MarkerCanvas.Children.Clear();
            if (mode == Model.PhotoMode.Marker && Model.CurrentMarkerPoints != null)
            {
                foreach (ImageLib.DetectMarkerPoint marker in Model.CurrentMarkerPoints)
                {
                    Polygon polygon = new Polygon();
                    polygon.Stroke = PART_SquarePolygon.Stroke;
                    polygon.StrokeThickness = PART_SquarePolygon.StrokeThickness;
                    polygon.Points = CreatePointCollection(marker.point, marker.nPointCnt);
                    PART_MarkerCanvas.Children.Add(polygon);
                }
            }
        }

        private static PointCollection CreatePointCollection(ImageLib.CvPoint[] points, int count)
        {
            PointCollection collection = new PointCollection();
            for (int i = 0; i < count; i++)
            {
                collection.Add(new Point(points[i].x, points[i].y));
            }
            return collection;
        }

        private static PreviewBothBookShape.ViewMode GetBookShapeViewMode(int pageType)
        {
            switch ((ImageLib.PageType)pageType)
            {
                case ImageLib.PageType.Left: return PreviewBothBookShape.ViewMode.LeftSide;
                case ImageLib.PageType.Right: return PreviewBothBookShape.ViewMode.RightSide;
                case ImageLib.PageType.Both: return PreviewBothBookShape.ViewMode.Both;
                default: return PreviewBothBookShape.ViewMode.Unknown;
            }
        }

        #endregion

        #region Camera Event

        private void OnCameraFrameChanged(BitmapSource source)
        {
            PART_PreviewImage.Source = source;
        }

        private void OnCameraSquareDetected(ImageLib.DetectedPoint[] squares)
        {
            Model.UpdateDetectedSquares(squares);
            DrawPreviewPoints();
        }

        private void OnCameraBookShapeDetected(ImageLib.CvPoint2D32f[] points, int pageType)
        {
            Model.UpdateDetectedBookShape(points, pageType);
            DrawPreviewPoints();
        }

        private void OnCameraMarkerDetected(ImageLib.DetectMarkerPoint[] points)
        {
            Model.UpdateDetectedMarkerPoints(points);
            DrawPreviewPoints();
        }

        #endregion

        #region Event Method

        /// <summary>
        /// Called once, after the window's first layout, so that resizing and the sub-windows'
        /// close handling take effect.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsInDesignMode())
            {
                return;
            }

            Loaded -= UserControl_Loaded;
            MainWindow.InitializeLayout();
        }

        /// <summary>
        /// The camera runs only while this page is shown.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsInDesignMode())
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                Model.ShortcutKeyManager.Focus(this);
                StartInputCamera();
            }
            else
            {
                PART_AutoShutter.Stop(true);
                StopInputCamera();
            }
        }

        /// <summary>
        /// 撮影モードボタンクリック
        /// </summary>
        private void OnClickModeButton(object sender, RoutedEventArgs e)
        {
            if (sender.Equals(PART_OnePageButton))
            {
                Model.Mode = Model.PhotoMode.OnePage;
            }
            else if (sender.Equals(PART_TwoPageButton))
            {
                Model.Mode = Model.PhotoMode.TwoPage;
            }
            else if (sender.Equals(PART_MarkerButton))
            {
                Model.Mode = Model.PhotoMode.Marker;
            }

            // Outlines of the previous mode are dropped, and exposure and focus follow the mode.
            Model.ClearCurrentPoints();
            Model.SetCameraAEAFByMode();

            PART_DocModePanel.Visibility = (Model.Mode == Model.PhotoMode.OnePage) ? Visibility.Visible : Visibility.Hidden;
            DrawPreviewPoints();
        }

        /// <summary>
        /// ドキュメントの自動・手動ボタンクリック
        /// </summary>
        private void OnClickDocModeButton(object sender, RoutedEventArgs e)
        {
            Model.IsDocModeAuto = sender.Equals(PART_DocAutoButton);
            DrawPreviewPoints();
        }

        /// <summary>
        /// Manual document mode: a press near a corner starts dragging it. Otherwise the click
        /// selects the detected object (cycling when inside the outline) and sets exposure and focus.
        /// </summary>
        private void OnPreviewCanvasMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point position = e.GetPosition(PART_PreviewCanvas);

            if (Model.Mode == Model.PhotoMode.OnePage && !Model.IsDocModeAuto)
            {
                ImageLib.CvPoint[] points = Model.PreviewSquarePoints;
                for (int i = 0; i < points.Length; i++)
                {
                    if ((new Point(points[i].x, points[i].y) - position).Length <= CORNER_HIT_RADIUS)
                    {
                        draggingCornerIndex_ = i;
                        PART_PreviewCanvas.CaptureMouse();
                        return;
                    }
                }
            }

            bool isPointInPolygon = PART_SquarePolygon.RenderedGeometry.FillContains(position);
            Model.SelectDetectedSquare((int)position.X, (int)position.Y, isPointInPolygon);
            DrawPreviewPoints();
        }

        private void OnPreviewCanvasMouseMove(object sender, MouseEventArgs e)
        {
            if (draggingCornerIndex_ < 0)
            {
                return;
            }

            Point position = e.GetPosition(PART_PreviewCanvas);
            ImageLib.CvPoint[] points = (ImageLib.CvPoint[])Model.PreviewSquarePoints.Clone();
            points[draggingCornerIndex_].x = Model.Clamp((int)position.X, 0, BookShapeHelper.MASTER_SHAPE_WIDTH);
            points[draggingCornerIndex_].y = Model.Clamp((int)position.Y, 0, BookShapeHelper.MASTER_SHAPE_HEIGHT);
            Model.PreviewSquarePoints = points;
            DrawPreviewPoints();
        }

        private void OnPreviewCanvasMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (draggingCornerIndex_ >= 0)
            {
                PART_PreviewCanvas.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Ends a drag however the capture was lost (button up, disabled canvas, another window).
        /// </summary>
        private void OnPreviewCanvasLostMouseCapture(object sender, MouseEventArgs e)
        {
            draggingCornerIndex_ = -1;
        }

        /// <summary>
        /// The shoot shortcut acts as the shutter button, so it does nothing while the shutter is
        /// disabled (camera starting, countdown, shot in progress, setting window).
        /// </summary>
        private void OnShortcutPhotograph(object sender, RoutedEventArgs e)
        {
            if (!PART_AutoShutter.IsEnabled)
            {
                return;
            }
            PART_AutoShutter.OnClickPhotoButton(sender, e);
        }

        /// <summary>
        /// セルフタイマー開始：撮影が終わるまで操作させない
        /// </summary>
        private void OnAutoShutterTimerStart(object sender, RoutedEventArgs e)
        {
            EnableButtons(false);
            EnableCanvasOperation(false);
        }

        /// <summary>
        /// セルフタイマー完了（タイマーなしでは即時）：撮影する
        /// </summary>
        private void OnAutoShutterTimerComplete(object sender, RoutedEventArgs e)
        {
            Photograph();
        }

        private void OnMenuOpened(object sender, RoutedEventArgs e)
        {
            PART_MainPopupMenu.Show(true);
        }

        private void OnMenuClosed(object sender, RoutedEventArgs e)
        {
            PART_MainPopupMenu.Show(false);
        }

        /// <summary>
        /// After any menu button has done its work, the drop-down closes.
        /// </summary>
        private void OnMenuButtonClick(object sender, RoutedEventArgs e)
        {
            PART_MenuButton.DropDownContextMenu.IsOpen = false;
        }

        #endregion
    }
}
