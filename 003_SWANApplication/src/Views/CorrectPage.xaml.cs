/*
 * Lets the user edit the outline of a shot before correcting it again: four document corners for a
 * one-page shot, or left and right page shapes for a book shot. Each time the page becomes visible
 * it loads the current result's original image and points. Points are held in the 640x480
 * detection space and converted to the canvas, which UpdateView resizes to fit the view area.
 * Mouse handlers drag one point at a time and undo a drop onto another corner. OK runs the image
 * processing with the edited points and goes to the result page; hiding the page discards any
 * edit.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace SWANApplication.Views
{
    /// <summary>
    /// CorrectPage.xaml の相互作用ロジック
    /// 撮影結果の補正点（ドキュメントの四隅、冊子の形状）を編集して補正し直す
    /// </summary>
    public partial class CorrectPage : UserControl
    {
        /// <summary>
        /// ドキュメントの四隅の当たり判定の半径（OneSideBookShapeの四隅と同じ）
        /// </summary>
        private const double CORNER_HIT_RADIUS = 7.5;

        private MainWindow mainWindow_;
        private Model model_;

        // 編集中の撮影結果と、キャンセル時の戻り先
        private PhotographResult result_;
        /// <summary>
        /// The page that was current when this page opened; Cancel goes back to it, and Photography
        /// there means a failed recognition.
        /// </summary>
        private MainWindow.PageType returnPage_;

        // 編集中の補正点。どちらも640x480の座標（BookShapeHelper.MASTER_SHAPE_WIDTH/HEIGHT）
        private ImageLib.CvPoint[] squarePoints_;
        private ImageLib.CvPoint2D32f[] bookPoints_;
        /// <summary>
        /// Bit flags of ImageLib.PageType; WriteBookShape draws only the pages whose flag is set.
        /// </summary>
        private int bookPageType_;

        // ドキュメントの四隅の表示（左上、右上、右下、左下）
        private Ellipse[] squareCorners_;

        // 冊子の左右のページの形状。キャンバスの座標で持つ。表示しないページはnull
        private OneSideBookShape leftShape_;
        private OneSideBookShape rightShape_;

        // ドラッグ中の点（-1はドラッグなし）と、重なった時に戻すドラッグ前の位置
        private int dragIndex_ = -1;
        /// <summary>
        /// Non-null only while a book page point is being dragged; null with dragIndex_ set means a
        /// document corner is being dragged.
        /// </summary>
        private OneSideBookShape dragShape_;
        private ImageLib.CvPoint dragStartSquarePoint_;
        /// <summary>
        /// Copies of the state before the drag, restored when the drop is rejected.
        /// </summary>
        private Point[] dragStartShapePoints_;

        private MainWindow MainWindow { get { return mainWindow_; } }
        private Model Model { get { return model_; } }

        public CorrectPage()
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

            // The order matches squarePoints_, so DrawSquare moves ellipse i to point i.
            squareCorners_ = new Ellipse[] { PART_SquareCorner0, PART_SquareCorner1, PART_SquareCorner2, PART_SquareCorner3 };
        }

        public void EnableButtons(bool isEnable)
        {
            PART_ResetButton.IsEnabled = isEnable;
            PART_CancelButton.IsEnabled = isEnable;
            PART_OkButton.IsEnabled = isEnable;
        }

        public void EnableCanvasOperation(bool isEnable)
        {
            PART_Canvas.IsEnabled = isEnable;
        }

        public void OnWindowSizeChanged(double width, double height, double increaseWidth, double increaseHeight)
        {
            // The view area stretches with the window, and PART_ViewArea_SizeChanged fits the image
            // and the outline to it, so nothing is needed here.
        }

        // 表示・非表示の切り替え
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // コントロールがデザインモードかどうか確認
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return;
            }

            // Leaving the page drops the shapes, image, result and drag state, so the next visit
            // starts fresh from the result's stored points.
            if ((bool)e.NewValue == false)
            {
                // 編集内容は撮影結果に書き戻さずに捨てる
                ClearBookShapes();
                PART_Image.Source = null;
                result_ = null;
                dragIndex_ = -1;
                dragShape_ = null;
                return;
            }

            // MainWindow.ShowPage makes this page visible before it switches the transition, so
            // the page still current there is the one this page was opened from: the result page,
            // or the photography page after a failed recognition.
            returnPage_ = MainWindow.GetCurrentPageType();
            // Edits stay in squarePoints_ and bookPoints_. The result itself changes only through
            // the image processing call in OK.
            result_ = Model.CurrentResult;

            // 撮影時の画像を表示する
            System.Drawing.Bitmap bitmap = ImageHelper.createBitmapFromFile(result_.OriginalFilePath);
            PART_Image.Source = ImageHelper.createBitmapSourceFromBitmap(bitmap, System.Drawing.RotateFlipType.RotateNoneFlipNone);
            bitmap.Dispose();

            // The corner layer is shown only for one-page shots; book shots use OneSideBookShape
            // on the same canvas.
            PART_SquareLayer.Visibility = (result_.Mode == Model.PhotoMode.OnePage) ? Visibility.Visible : Visibility.Collapsed;
            // Starts from the result's current points, not the last detected ones.
            LoadOutline(false);

            // Moves keyboard focus here so this page's shortcut keys receive key events.
            Model.ShortcutKeyManager.Focus(this);
        }

        // 表示領域のサイズ変更
        private void PART_ViewArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateView();
        }

        // 自動検出に戻すボタン
        private void PART_ResetButton_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the edit with the last detected points; a shot that was never detected
            // falls back as in LoadOutline.
            LoadOutline(true);
        }

        // キャンセルボタン
        private void PART_CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // A shot whose recognition failed has no corrected image, so it is not kept: as with
            // the photography page's retake choice it is deleted, and shooting starts again.
            if (returnPage_ == MainWindow.PageType.Photography)
            {
                Model.DeleteWorkingPhotographResult();
                Model.ClearCurrentPoints();
            }
            MainWindow.ShowPage(returnPage_);
        }

        // OKボタン
        private void PART_OkButton_Click(object sender, RoutedEventArgs e)
        {
            object args;
            if (result_.Mode == Model.PhotoMode.OnePage)
            {
                args = new Model.DetectDocArgs { points_ = squarePoints_, isEdit_ = true };
            }
            else
            {
                // The shapes hold the latest drags in canvas units, so they are read back into
                // bookPoints_ before bookPoints_ is passed on.
                ReadBookShapes();
                args = new Model.DetectBookArgs { points_ = bookPoints_, pageType_ = bookPageType_, isEdit_ = true };
            }

            Mouse.OverrideCursor = Cursors.Wait;
            // Runs synchronously on this thread, hence the wait cursor around it.
            bool isCorrected = Model.CallImageProcessingPhotographResult(result_, args);
            if (isCorrected)
            {
                // 結果画面の表示画像とサムネイルを補正し直した画像から作り直す
                // (with the result's brightness and colour, as the result page builds them)
                result_.adjustBrightnessContrastViewBitmap(PhotographResult.ImageType.Processing);
            }
            Mouse.OverrideCursor = null;

            if (isCorrected == false)
            {
                // 補正できなかった場合は編集を続ける
                Model.Messages.Show("補正編集画面.エラー.狭すぎる選択領域");
                return;
            }

            // 結果画面は表示される時に現在の撮影結果を表示し直す
            MainWindow.ShowPage(MainWindow.PageType.Result);
        }

        // マウス左ボタン押下：補正点のドラッグ開始
        private void PART_Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // In canvas coordinates, the same space as ToCanvas and the shapes' points.
            Point point = e.GetPosition(PART_Canvas);

            if (result_.Mode == Model.PhotoMode.OnePage)
            {
                for (int i = 0; i < squarePoints_.Length; i++)
                {
                    // The first corner within the radius, in index order, wins when corners lie
                    // close together.
                    if ((ToCanvas(squarePoints_[i]) - point).Length <= CORNER_HIT_RADIUS)
                    {
                        dragIndex_ = i;
                        dragStartSquarePoint_ = squarePoints_[i];
                        break;
                    }
                }
            }
            else
            {
                foreach (OneSideBookShape shape in new OneSideBookShape[] { leftShape_, rightShape_ })
                {
                    if (shape == null)
                    {
                        continue;
                    }
                    int index = shape.HitTest(point);
                    if (index != -1)
                    {
                        dragIndex_ = index;
                        dragShape_ = shape;
                        // A copy is saved, so the saved positions stay as they were whatever
                        // MovePoint does to the shape's array.
                        dragStartShapePoints_ = (Point[])shape.Points.Clone();
                        break;
                    }
                }
            }

            if (dragIndex_ != -1)
            {
                // Capture keeps move and button-up events coming when the pointer leaves the
                // canvas during a drag.
                PART_Canvas.CaptureMouse();
            }
        }

        // マウス移動：補正点のドラッグ
        private void PART_Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragIndex_ == -1)
            {
                return;
            }

            // 補正点は画像の外に出さない
            Point point = e.GetPosition(PART_Canvas);
            // Clamping to the canvas size keeps converted points between 0 and the 640x480 limits.
            point.X = ImageHelper.clamp<double>(point.X, 0, PART_Canvas.Width);
            point.Y = ImageHelper.clamp<double>(point.Y, 0, PART_Canvas.Height);

            if (dragShape_ != null)
            {
                dragShape_.MovePoint(dragIndex_, point);
            }
            else
            {
                // Example: on a canvas 320 wide, a pointer at X 160 becomes 160 * 640 / 320 = 320.
                // The cast truncates, so fractional positions round toward zero.
                squarePoints_[dragIndex_].x = (int)(point.X * BookShapeHelper.MASTER_SHAPE_WIDTH / PART_Canvas.Width);
                squarePoints_[dragIndex_].y = (int)(point.Y * BookShapeHelper.MASTER_SHAPE_HEIGHT / PART_Canvas.Height);
                DrawSquare();
            }
        }

        // マウス左ボタン解放：補正点のドラッグ終了
        private void PART_Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (dragIndex_ == -1)
            {
                return;
            }
            PART_Canvas.ReleaseMouseCapture();

            // A corner dropped onto another corner of the same outline is put back where the drag
            // began: coinciding corners leave nothing to correct, and OneSideBookShape.MovePoint
            // divides by their distance.
            if (dragShape_ != null)
            {
                // Only a corner of the book shape is checked; other points of the shape may be
                // dropped anywhere.
                if (dragShape_.IsCornerPoint(dragIndex_) && dragShape_.HitTest(dragShape_.Points[dragIndex_], dragIndex_) != -1)
                {
                    Model.Messages.Show("補正編集画面.通知.補正点の座標一致");
                    // The saved copy replaces the shape's points and is redrawn, undoing the whole
                    // drag.
                    dragShape_.Points = dragStartShapePoints_;
                    dragShape_.Draw();
                }
            }
            else
            {
                // The drop test uses the same radius as the pick test. A corner released close
                // enough to another one to be picked with it is rejected.
                Point dropped = ToCanvas(squarePoints_[dragIndex_]);
                for (int i = 0; i < squarePoints_.Length; i++)
                {
                    if (i != dragIndex_ && (ToCanvas(squarePoints_[i]) - dropped).Length <= CORNER_HIT_RADIUS)
                    {
                        Model.Messages.Show("補正編集画面.通知.補正点の座標一致");
                        squarePoints_[dragIndex_] = dragStartSquarePoint_;
                        DrawSquare();
                        break;
                    }
                }
            }

            // Reset after every drag, accepted or not, so the next move event is ignored until a
            // new press.
            dragIndex_ = -1;
            dragShape_ = null;
        }

        /// <summary>
        /// 撮影結果の補正点（isLastDetectedがtrueなら最後に自動検出した補正点）を編集の開始点にする
        /// </summary>
        private void LoadOutline(bool isLastDetected)
        {
            if (result_.Mode == Model.PhotoMode.OnePage)
            {
                // The result's arrays are never edited directly; a clone is made below.
                ImageLib.CvPoint[] points = isLastDetected ? result_.LastDetectedSquarePoints : result_.CurrentSquarePoints;
                // Zero points mark a shot with no detected corners.
                if (BookShapeHelper.isZeroPoints(points))
                {
                    // A shot whose recognition failed has no corners: it starts from the preview
                    // square of the photography page, or the default square if none was set.
                    if (BookShapeHelper.isZeroPoints(Model.PreviewSquarePoints))
                    {
                        // The default preview square is stored on the model, so the photography
                        // page's preview square changes too.
                        Model.SetDefaultPreviewSquarePoints();
                    }
                    points = Model.PreviewSquarePoints;
                }
                // Cloned so that drags do not change the result's arrays or the model's preview
                // square.
                squarePoints_ = (ImageLib.CvPoint[])points.Clone();
            }
            else
            {
                // 古い形状を先に外す（UpdateViewで編集中の点として読み戻させない）
                ClearBookShapes();

                ImageLib.CvPoint2D32f[] points = isLastDetected ? result_.LastDetectedBookShapePoints : result_.CurrentBookShapePoints;
                // Cloned for the same reason as the corner points; GetDefaultBookPoints below
                // writes into this copy.
                bookPoints_ = (ImageLib.CvPoint2D32f[])points.Clone();
                bookPageType_ = isLastDetected ? result_.LastDetectedBookShapePageType : result_.CurrentBookShapePageType;
                // A page type of -1 marks a shot with no detected book shape.
                if (bookPageType_ == -1)
                {
                    // A shot whose recognition failed has no book shape: it starts from the
                    // library's default shape of both pages.
                    ImageLib.GetDefaultBookPoints(bookPoints_);
                    bookPageType_ = (int)ImageLib.PageType.Both;
                }
            }

            // Draws at once if the view area already has a size; otherwise drawing waits for its
            // SizeChanged.
            UpdateView();
        }

        /// <summary>
        /// 画像を表示領域に合わせ、補正点をその大きさで表示する
        /// </summary>
        private void UpdateView()
        {
            // An image that failed to load leaves Source null, and nothing is drawn.
            BitmapSource source = PART_Image.Source as BitmapSource;
            // Before the first layout the area has no size yet; its SizeChanged comes back here.
            if (source == null || PART_ViewArea.ActualWidth <= 0 || PART_ViewArea.ActualHeight <= 0)
            {
                return;
            }

            // 冊子の形状は今のキャンバスの大きさのまま640x480の座標へ書き戻しておく
            ReadBookShapes();

            // 画像の縦横比のまま表示領域に収める
            System.Drawing.SizeF size = ImageHelper.getScalingSizeProportionally(
                new System.Drawing.SizeF(source.PixelWidth, source.PixelHeight),
                new System.Drawing.SizeF((float)PART_ViewArea.ActualWidth, (float)PART_ViewArea.ActualHeight));
            // Canvas and image get the same size, so canvas coordinates map onto image pixels by
            // one scale factor.
            PART_Canvas.Width = size.Width;
            PART_Canvas.Height = size.Height;
            PART_Image.Width = size.Width;
            PART_Image.Height = size.Height;

            if (result_.Mode == Model.PhotoMode.OnePage)
            {
                DrawSquare();
            }
            else
            {
                // Both pages are attempted; the page type decides which ones are created.
                WriteBookShape(ref leftShape_, BookShapeHelper.PageType.Left, ImageLib.PageType.Left);
                WriteBookShape(ref rightShape_, BookShapeHelper.PageType.Right, ImageLib.PageType.Right);
            }
        }

        /// <summary>
        /// ドキュメントの四隅を描く
        /// </summary>
        private void DrawSquare()
        {
            PointCollection line = new PointCollection();
            for (int i = 0; i < squarePoints_.Length; i++)
            {
                Point point = ToCanvas(squarePoints_[i]);
                line.Add(point);
                // Each ellipse is centred on its point by shifting it half its size. Example: a
                // 15-wide ellipse at X 100 gets Left 92.5.
                Canvas.SetLeft(squareCorners_[i], point.X - squareCorners_[i].Width / 2);
                Canvas.SetTop(squareCorners_[i], point.Y - squareCorners_[i].Height / 2);
            }
            PART_SquareLine.Points = line;
        }

        /// <summary>
        /// 640x480の座標をキャンバスの座標にする
        /// </summary>
        private Point ToCanvas(ImageLib.CvPoint point)
        {
            // Example: on an 800-wide canvas, x 320 maps to 320 * 800 / 640 = 400.
            return new Point(point.x * PART_Canvas.Width / BookShapeHelper.MASTER_SHAPE_WIDTH,
                             point.y * PART_Canvas.Height / BookShapeHelper.MASTER_SHAPE_HEIGHT);
        }

        /// <summary>
        /// 冊子のページの形状をbookPoints_から作り直して描く（ページ種別にないページは作らない）
        /// </summary>
        private void WriteBookShape(ref OneSideBookShape shape, BookShapeHelper.PageType type, ImageLib.PageType page)
        {
            // The flag test leaves a page absent from the page type without a shape, so its field
            // stays null.
            if (((ImageLib.PageType)bookPageType_ & page) == 0)
            {
                return;
            }

            // A shape is created once per edit session and reused on resize; ClearBookShapes drops
            // it when a new outline is loaded or the page hides.
            if (shape == null)
            {
                shape = new OneSideBookShape();
                shape.LineBrush = Brushes.Red;
                shape.VertexBrush = Brushes.Red;
                shape.BindingBrush = Brushes.Blue;
                shape.Canvas = PART_Canvas;
            }
            // Setting Points also ends any drag state kept by the shape, so a later corner drag
            // does not start from points of the previous size.
            shape.Points = BookShapeHelper.convertToBookShapePoints(bookPoints_, type).ToArray();
            // Master points are scaled to canvas size. Example: with PointScaleWidth 800, the
            // factor is 1.25 and x 320 becomes 400; ReadBookShape reverses this with 400 * 640 /
            // 800 = 320.
            shape.Scale(shape.PointScaleWidth / BookShapeHelper.MASTER_SHAPE_WIDTH, shape.PointScaleHeight / BookShapeHelper.MASTER_SHAPE_HEIGHT);
            shape.Draw();
        }

        /// <summary>
        /// 表示中の冊子のページの形状をbookPoints_へ書き戻す
        /// </summary>
        private void ReadBookShapes()
        {
            ReadBookShape(leftShape_, BookShapeHelper.PageType.Left);
            ReadBookShape(rightShape_, BookShapeHelper.PageType.Right);
        }

        private void ReadBookShape(OneSideBookShape shape, BookShapeHelper.PageType type)
        {
            if (shape == null)
            {
                return;
            }

            // A new array is filled, so the shape's own canvas points stay untouched.
            Point[] points = new Point[shape.Points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i].X = shape.Points[i].X * BookShapeHelper.MASTER_SHAPE_WIDTH / shape.PointScaleWidth;
                points[i].Y = shape.Points[i].Y * BookShapeHelper.MASTER_SHAPE_HEIGHT / shape.PointScaleHeight;
            }
            // Only the points of this page are written into bookPoints_; the other page's points
            // stay as they were.
            BookShapeHelper.updateMasterPointsFromBookShapePoints(points, ref bookPoints_, type);
        }

        /// <summary>
        /// 冊子のページの形状をキャンバスから外す
        /// </summary>
        private void ClearBookShapes()
        {
            if (leftShape_ != null)
            {
                // Removes the shape's drawing; setting the field to null makes ReadBookShapes skip
                // it, so stale points cannot be read back.
                leftShape_.Clear();
                leftShape_ = null;
            }
            if (rightShape_ != null)
            {
                rightShape_.Clear();
                rightShape_ = null;
            }
        }
    }
}
