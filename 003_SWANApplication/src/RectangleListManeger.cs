/*
 * Keeps a list of rectangle and ellipse shapes drawn on a canvas over an image. A small state
 * machine drives creating, selecting, dragging, resizing, rotating and keyboard-nudging those
 * shapes, and the shapes are merged into one outline. Mouse input is expected in the order
 * CreateRect on press, MoveRect while moving and CreateEndRect on release. RAS_Status carries the
 * mode between those calls and SelectRect holds the shape being edited. After each committed
 * change combineRectAngle unions all shapes, draws the outline, clips the dimming image so it
 * shows only outside the union, and records TrimmingRect and the canvas size. createClipMask
 * replays the shapes through System.Drawing, scaled from that canvas size to a target pixel size,
 * to build a cropped alpha mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using SWANApplication.Views;

namespace SWANApplication
{
    [Serializable()]
    public class RectangleListManeger
    {
        /// <summary>
        /// Shapes in creation order; hit testing in CreateRect walks it from the end, so the most
        /// recently added shape wins where shapes overlap.
        /// </summary>
        private List<SelectionRectangle> RectangleList = new List<SelectionRectangle>();
        /// <summary>
        /// Path on the canvas showing the merged outline; it is removed before each rebuild so only
        /// one is ever added by this class.
        /// </summary>
        private Path combinedBorder;
        /// <summary>
        /// Region outside the merged shapes (canvas rectangle minus union), or null when there are
        /// no shapes; CreateEndRectangle uses it to reject a new shape lying wholly inside existing
        /// ones.
        /// </summary>
        private Geometry combinedArea;
        private Canvas palette;
        private Image smokeImage;
        private RectAngleStatus RAS_Status;
        private DiagramType DrawType;
        /// <summary>
        /// Marker index found on press in STATUS_EDIT and passed to MoveMarker while dragging that
        /// marker.
        /// </summary>
        private int HitMarkerIndex = -1;
        /// <summary>
        /// While creating, the fixed anchor corner of the rubber band; while dragging a shape, the
        /// previous pointer position, so each move applies only the step since the last event.
        /// </summary>
        private Point ClickPoint;
        private Shape rubberBandRect;
        private SelectionRectangle SelectRect;
        /// <summary>
        /// Union bounds clipped to the canvas render size, in canvas units; Rect.Empty when there
        /// are no shapes.
        /// </summary>
        private Rect TrimmingRect = new Rect();
        /// <summary>
        /// Canvas size at the last combine; the scale factors in getScaledGraphicsPath and
        /// getScaledTrimmingRect divide by it, so a combine with at least one shape must run before
        /// exporting.
        /// </summary>
        private Size canvasSize_ = Size.Empty;
        private bool isEnable_ = true;
        /// <summary>
        /// Set to true on every committed add, move, resize, rotate, nudge or delete; nothing in
        /// this class clears it.
        /// </summary>
        public bool changeMgr = false;
        /// <summary>
        /// Becomes true only when a drag actually moved the shape, so a click without movement does
        /// not set changeMgr.
        /// </summary>
        private bool MoveRectFlg;
        /// <summary>
        /// Pointer angle in radians from the shape centre and the shape angle in degrees, both
        /// captured when a rotation starts.
        /// </summary>
        private double startRadian, startAngle;

        public string TempPath { get; set; }
        public bool IsEnable { get { return isEnable_; } set { this.isEnable_ = value; } }
        public bool IsRectSelected { get { return SelectRect != null; } }

        /// <summary>
        /// Copies the list by building a new SelectionRectangle from each source shape, but shares
        /// the canvas, image, outline path and merged area by reference. It subscribes to the
        /// canvas SizeChanged event again, so both instances react to resizes until
        /// DetachCanvasEventHandler is called on one. The selection is carried over by position: if
        /// the source had its second shape selected, the copy selects its own second shape.
        /// </summary>
        public RectangleListManeger(RectangleListManeger source)
        {
            RectangleList = new List<SelectionRectangle>();
            for (int i = 0; i < source.RectangleList.Count; ++i)
            {
                SelectionRectangle rect = new SelectionRectangle(source.RectangleList[i]);
                RectangleList.Add(rect);
            }
            combinedBorder = source.combinedBorder;
            RAS_Status = source.RAS_Status;
            palette = source.palette;
            TempPath = source.TempPath;
            DrawType = source.DrawType;
            combinedArea = source.combinedArea;
            smokeImage = source.smokeImage;
            TrimmingRect = source.TrimmingRect;
            canvasSize_ = source.canvasSize_;
            palette.SizeChanged += CanvasSizeChanged;
            SelectRect = null;
            if (source.SelectRect != null)
            {
                int pos = source.RectangleList.IndexOf(source.SelectRect);
                if (pos >= 0)
                {
                    SelectRect = RectangleList[pos];
                }
            }
        }

        /// <summary>
        /// Clears any existing clip on the dimming image so it starts fully hidden until the first
        /// combine.
        /// </summary>
        public RectangleListManeger(Canvas canvas, Image smokeImage, TrimmingPage main)
        {
            palette = canvas;
            palette.SizeChanged += CanvasSizeChanged;
            smokeImage.Clip = null;
            this.smokeImage = smokeImage;
            TempPath = String.Empty;
        }

        public void DetachCanvasEventHandler()
        {
            if (palette != null)
            {
                palette.SizeChanged -= CanvasSizeChanged;
            }
        }

        /// <summary>
        /// Two managers are equal only when they hold the same number of shapes and each pair at
        /// the same index is equal, so the same shapes in a different order compare unequal.
        /// </summary>
        public bool Equals(RectangleListManeger other)
        {
            if (other == null)
            {
                return false;
            }
            bool ret = true;
            if (GetRectListCount() == other.GetRectListCount())
            {
                for (int count = 0; count < GetRectListCount(); count++)
                {
                    SelectionRectangle rect = GetRectangle(count);
                    SelectionRectangle other_rect = other.GetRectangle(count);
                    if (!rect.Equals(other_rect))
                    {
                        ret = false;
                        break;
                    }
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        public int GetRectListCount()
        {
            return RectangleList.Count;
        }

        public void SetDrawType(int type)
        {
            this.DrawType = (DiagramType)type;
        }

        public int GetDrawType()
        {
            return (int)this.DrawType;
        }

        public RectAngleStatus GetRectangleStatus()
        {
            return RAS_Status;
        }

        public void SetRectangleStatus(RectAngleStatus status)
        {
            RAS_Status = status;
        }

        public void ResetRectangleStatus()
        {
            RAS_Status = RectAngleStatus.STATUS_CREATE;
        }

        /// <summary>
        /// Returns null instead of throwing when index is negative or past the end.
        /// </summary>
        public SelectionRectangle GetRectangle(int index)
        {
            SelectionRectangle selectionRectangle = null;
            for (int pos = 0; pos < RectangleList.Count; pos++)
            {
                if (pos == index)
                {
                    selectionRectangle = RectangleList[pos];
                    break;
                }
            }
            return selectionRectangle;
        }

        public void AddRectangle(SelectionRectangle Rect)
        {
            this.RectangleList.Add(Rect);
        }

        /// <summary>
        /// Removes every shape's visuals and empties the list; the selection, outline and clip are
        /// left as they are.
        /// </summary>
        public void ClearList()
        {
            foreach (SelectionRectangle rect in RectangleList)
            {
                rect.RemoveRects();
            }
            RectangleList.Clear();
        }

        /// <summary>
        /// Switches from the merged view to the individual shapes: the outline is removed and the
        /// dimming image is clipped to nothing, then every shape is made visible with its markers
        /// hidden. Called when a drag, resize or rotation starts.
        /// </summary>
        public void combineRectAnglePicRemove()
        {
            if (combinedBorder != null)
            {
                this.palette.Children.Remove(this.combinedBorder);
                smokeImage.Clip = Geometry.Empty;
            }
            int count = RectangleList.Count();
            for (int i = 0; i < count; ++i)
            {
                SelectionRectangle rect = RectangleList[i];
                rect.setVisibility(true);
                rect.showMarker(false);
            }
        }

        /// <summary>
        /// Rebuilds the merged outline from all shapes. With no shapes it clears the dimming, the
        /// merged area and TrimmingRect.
        /// </summary>
        public void combineRectAngle(bool hideAllShapes = false)
        {
            //Change Geometry
            if (combinedBorder != null)
            {
                // Removed before rebuilding so repeated combines do not stack outlines on the
                // canvas.
                this.palette.Children.Remove(this.combinedBorder);
            }
            int count = RectangleList.Count();
            if (count == 0)
            {
                TrimmingInitScreen();
                combinedArea = null;
                TrimmingRect = Rect.Empty;
                return;
            }

            // Unions the shapes one at a time; CombinedGeometry defaults to union mode, and
            // flattening the pair with GetOutlinedPathGeometry into Geometry1 lets the next shape
            // be added to the running result. With one shape, Geometry1 is just that shape.
            var combinedGeometry = new CombinedGeometry();
            for (int i = 0; i < count; ++i)
            {
                SelectionRectangle rect = RectangleList[i];
                if (hideAllShapes)
                {
                    rect.setVisibility(false);
                }
                Rect wRect = rect.GetRect();
                Geometry newGeometry = (rect.shapeType == DiagramType.TYPE_RECT) ? (Geometry)new RectangleGeometry(wRect) : new EllipseGeometry(wRect);
                // Each shape is rotated by AngleInfo degrees about its own centre, matching the
                // rotation applied to the shape on screen.
                newGeometry.Transform = new RotateTransform(rect.AngleInfo, wRect.X + wRect.Width / 2, wRect.Y + wRect.Height / 2);
                if (i == 0)
                {
                    combinedGeometry.Geometry1 = newGeometry;
                }
                else
                {
                    combinedGeometry.Geometry2 = newGeometry;
                    combinedGeometry.Geometry1 = combinedGeometry.GetOutlinedPathGeometry();
                }
            }
            //Change Path
            Path frameBorder = new Path();
            frameBorder.Data = combinedGeometry.Geometry1;
            frameBorder.Stroke = SelectionRectangle.brushTrimLine;
            frameBorder.StrokeThickness = 2;
            this.palette.Children.Add(frameBorder);
            combinedBorder = frameBorder;

            Path imageFrame = new Path();
            // Full canvas rectangle; excluding the union from it leaves the dimming image visible
            // only outside the shapes.
            imageFrame.Data = new RectangleGeometry(new Rect(0, 0, palette.Width, palette.Height));
            CombinedGeometry trimMarker = new CombinedGeometry();
            trimMarker.GeometryCombineMode = GeometryCombineMode.Exclude;
            trimMarker.Geometry1 = imageFrame.Data;
            trimMarker.Geometry2 = combinedBorder.Data;
            smokeImage.Clip = trimMarker;

            combinedArea = trimMarker;

            // Example: union bounds (-10,20,100,50) on a 400x300 canvas give TrimmingRect
            // (0,20,90,50).
            TrimmingRect = Rect.Intersect(combinedGeometry.Bounds, new Rect(palette.RenderSize));
            canvasSize_ = palette.RenderSize;
        }

        public System.Drawing.Drawing2D.GraphicsPath getScaledGraphicsPath(int target_width, int target_height)
        {
            // Winding fill keeps overlapping shapes filled instead of letting overlaps cancel out
            // as alternate fill could.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
            foreach (SelectionRectangle rect in RectangleList)
            {
                System.Drawing.Drawing2D.GraphicsPath wpath = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
                System.Drawing.RectangleF rectangle = new System.Drawing.RectangleF((float)rect.GetPosX(), (float)rect.GetPosY(), (float)rect.GetWidth(), (float)rect.GetHeight());

                if (rect.shapeType == DiagramType.TYPE_RECT)
                {
                    wpath.AddRectangle(rectangle);
                }
                else
                {
                    wpath.AddEllipse(rectangle);
                }
                wpath.CloseFigure();
                // Rotate
                System.Drawing.Drawing2D.Matrix rmat = new System.Drawing.Drawing2D.Matrix();
                // RotateAt uses degrees about the shape centre, the same rotation combineRectAngle
                // gives the WPF geometry.
                rmat.RotateAt((float)rect.AngleInfo, new System.Drawing.PointF((float)(rect.GetPosX() + rect.GetWidth() / 2), (float)(rect.GetPosY() + rect.GetHeight() / 2)));
                wpath.Transform(rmat);
                rmat.Dispose();

                path.AddPath(wpath, false);
                wpath.Dispose();

            }
            System.Drawing.Drawing2D.Matrix mat = new System.Drawing.Drawing2D.Matrix();
            // Maps canvas units to target pixels; for a 400-wide canvas and a 1600-wide target
            // every x is multiplied by 4.
            mat.Scale((float)(target_width / canvasSize_.Width), (float)(target_height / canvasSize_.Height));
            path.Transform(mat);
            mat.Dispose();
            return path;
        }

        /// <summary>
        /// Scales TrimmingRect to target pixels, rounding the left and top edges up and the right
        /// and bottom edges down so the result lies inside the scaled bounds. Example: left 10.3,
        /// width 20, scale 2 gives wLeft 20.6, left 21, width floor(40 - 21 + 20.6) = 39, so the
        /// right edge is 60. Returns an empty rectangle when there are no shapes or the bounds have
        /// no area.
        /// </summary>
        public System.Drawing.Rectangle getScaledTrimmingRect(int target_width, int target_height)
        {
            if (TrimmingRect.IsEmpty || TrimmingRect.Width == 0 || TrimmingRect.Height == 0)
            {
                return System.Drawing.Rectangle.Empty;
            }
            double wScaleX = target_width / canvasSize_.Width;
            double wScaleY = target_height / canvasSize_.Height;
            double wLeft = TrimmingRect.Left * wScaleX;
            double wTop = TrimmingRect.Top * wScaleY;
            int left = (int)Math.Ceiling(wLeft);
            int top = (int)Math.Ceiling(wTop);
            return new System.Drawing.Rectangle(left, top, (int)(Math.Floor(TrimmingRect.Width * wScaleX - left + wLeft)), (int)(Math.Floor(TrimmingRect.Height * wScaleY - top + wTop)));
        }

        /// <summary>
        /// Draws the shapes black on white at the target size, then converts that image into a mask
        /// cropped to the scaled trimming rectangle. When there is no trimming rectangle the whole
        /// target size is kept. When the path has no area the first image is all black and the mask
        /// is fully transparent. The caller owns and must dispose the returned bitmap.
        /// </summary>
        public System.Drawing.Bitmap createClipMask(int target_width, int target_height)
        {
            System.Drawing.Rectangle trimmingRect = getScaledTrimmingRect(target_width, target_height);
            if (trimmingRect.IsEmpty)
            {
                trimmingRect = new System.Drawing.Rectangle(0, 0, target_width, target_height);
            }

            System.Drawing.Bitmap mask = new System.Drawing.Bitmap(target_width, target_height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (System.Drawing.Drawing2D.GraphicsPath path = getScaledGraphicsPath(target_width, target_height))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(mask))
                {
                    if (path.GetBounds().IsEmpty)
                    {
                        g.Clear(System.Drawing.Color.Black);
                    }
                    else
                    {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                        g.Clear(System.Drawing.Color.White);
                        g.FillPath(System.Drawing.Brushes.Black, path);

                    }
                }
            }

            System.Drawing.Bitmap newMask = new System.Drawing.Bitmap(trimmingRect.Width, trimmingRect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newMask))
            {
                // With GDI+'s row-vector convention this matrix sets red, green and blue to 1 and
                // copies the input red channel into alpha. White background becomes opaque white,
                // black shapes become transparent, and anti-aliased edges get partial alpha.
                System.Drawing.Imaging.ColorMatrix wColMat = new System.Drawing.Imaging.ColorMatrix(
                    new float[][]{
				new float[]{0,0,0,1,0},
				new float[]{0,0,0,0,0},
				new float[]{0,0,0,0,0},
				new float[]{0,0,0,0,0},
				new float[]{1,1,1,0,1}});
                System.Drawing.Imaging.ImageAttributes wAttributes = new System.Drawing.Imaging.ImageAttributes();
                wAttributes.SetColorMatrix(wColMat);

                // The source rectangle crops the trimming area out of the full-size mask and
                // places it at the origin of the smaller bitmap.
                g.DrawImage(mask, new System.Drawing.Rectangle(0, 0, trimmingRect.Width, trimmingRect.Height),
                    trimmingRect.Left, trimmingRect.Top, trimmingRect.Width, trimmingRect.Height, System.Drawing.GraphicsUnit.Pixel,
                    wAttributes);
                wAttributes.Dispose();
            }
            mask.Dispose();
            return newMask;
        }

        /// <summary>
        /// Removes the outline and hides the dimming image completely; the shapes and their list
        /// are kept.
        /// </summary>
        public void DeleteImage()
        {
            if (combinedBorder != null)
            {
                this.palette.Children.Remove(this.combinedBorder);
            }
            smokeImage.Clip = Geometry.Empty;
        }

        /// <summary>
        /// Handles a mouse press and always returns true. In STATUS_EDIT it tests the selected
        /// shape in priority order: an exact marker hit starts resizing; an even-numbered marker
        /// within judgeRange starts rotation; a hit inside the shape starts moving. In
        /// STATUS_CREATE a click on any shape selects and starts moving it; otherwise a rubber band
        /// starts if fewer than MaxRectCount shapes exist. When nothing is hit in edit mode the
        /// selection is dropped and the merged view is redrawn, without starting a new shape.
        /// </summary>
        public bool CreateRect(Point p)
        {
            //Edit Mode
            if (RAS_Status == RectAngleStatus.STATUS_EDIT)
            {
                if (SelectRect != null)
                {
                    // Tolerance 0 is tested first so that an exact marker hit resizes, even where
                    // the wider rotation zone would also match.
                    HitMarkerIndex = SelectRect.HitTestMarker(p, 0);
                    if (HitMarkerIndex >= 0)
                    {
                        RAS_Status = RectAngleStatus.STATUS_DRAG_MARKER;
                        ClickPoint = p;
                        combineRectAnglePicRemove();
                        SelectRect.showMarker(true);
                        return true;
                    }
                    HitMarkerIndex = SelectRect.HitTestMarker(p, judgeRange);
                    if ((HitMarkerIndex >= 0) && ((HitMarkerIndex & 1) == 0))
                    {
                        RAS_Status = RectAngleStatus.STATUS_ROTATE_RECT;
                        double cx = SelectRect.GetPosX() + SelectRect.GetWidth() / 2;
                        double cy = SelectRect.GetPosY() + SelectRect.GetHeight() / 2;
                        // Stores the pointer angle and shape angle at press so MoveRect can add
                        // only the change in pointer angle.
                        startRadian = Math.Atan2(p.Y - cy, p.X - cx);
                        startAngle = SelectRect.AngleInfo;
                        combineRectAnglePicRemove();
                        SelectRect.showMarker(true);
                        return true;
                    }
                    else if (SelectRect.HitTestShape(p))
                    {
                        RAS_Status = RectAngleStatus.STATUS_DRAG_RECT;
                        ClickPoint = p;
                        combineRectAnglePicRemove();
                        return true;
                    }
                }
            }
            else if (RAS_Status == RectAngleStatus.STATUS_CREATE)
            {
                int count = RectangleList.Count;
                // Walks from the end so the shape added last is picked where shapes overlap.
                for (int pos = count - 1; pos >= 0; --pos)
                {
                    SelectionRectangle rect = RectangleList[pos];
                    if (rect.HitTestShape(p))
                    {
                        RAS_Status = RectAngleStatus.STATUS_DRAG_RECT;
                        SelectRect = rect;
                        ClickPoint = p;
                        combineRectAnglePicRemove();
                        return true;
                    }
                }
                //Create Mode
                this.palette.Children.Remove(this.rubberBandRect);
                if (RectangleList.Count < MaxRectCount)
                {
                    CreateRectangle(p);
                    // Hides the dimming image while the rubber band is drawn.
                    smokeImage.Clip = Geometry.Empty;
                }
                if (GetRectListCount() >= MaxRectCount)
                {
                    if (p.X != double.NaN && p.Y != double.NaN)
                    {
                        // At MaxRectCount shapes the status becomes STATUS_NON; the final check
                        // leaves it there, and from then on presses only drop the selection until
                        // the status is set again from outside.
                        RAS_Status = RectAngleStatus.STATUS_NON;
                        return true;
                    }
                }
            }
            if (SelectRect != null)
            {
                SelectRect.showMarker(false);
                SelectRect = null;
                // Passing true hides the individual shapes so only the merged outline and dimming
                // remain.
                combineRectAngle(true);
            }
            if (RAS_Status != RectAngleStatus.STATUS_NON)
            {
                RAS_Status = RectAngleStatus.STATUS_CREATE;
            }
            return true;
        }

        private void CreateRectangle(Point p)
        {
            this.rubberBandRect = (DrawType == DiagramType.TYPE_RECT) ? (Shape)new Rectangle() : new Ellipse();
            ClickPoint = p;
            // The rubber band starts one unit up and left of the press point; CreateEndRectangle
            // later adds 1 to the position and subtracts 2 from the size.
            rubberBandRect.SetValue(Canvas.LeftProperty, p.X - 1);
            rubberBandRect.SetValue(Canvas.TopProperty, p.Y - 1);
            rubberBandRect.Width = 0;
            rubberBandRect.Height = 0;
            rubberBandRect.Stroke = SelectionRectangle.brushTrimLine;
            rubberBandRect.StrokeThickness = 2;
            this.palette.Children.Add(rubberBandRect);
            System.Windows.Controls.Panel.SetZIndex(rubberBandRect, 1);
        }

        /// <summary>
        /// Handles pointer movement according to the mode set by CreateRect; with no matching mode,
        /// or in create mode without a rubber band, it does nothing.
        /// </summary>
        public void MoveRect(Point p)
        {
            if (RAS_Status == RectAngleStatus.STATUS_CREATE)
            {
                if (this.rubberBandRect != null)
                {
                    MoveRectangle(p);
                    return;
                }
            }
            else if (RAS_Status == RectAngleStatus.STATUS_DRAG_RECT)
            {
                DragMoveRect(p);
            }
            else if (RAS_Status == RectAngleStatus.STATUS_DRAG_MARKER)
            {
                SelectRect.MoveMarker(p, HitMarkerIndex);
            }
            else if (RAS_Status == RectAngleStatus.STATUS_ROTATE_RECT)
            {
                double cx = SelectRect.GetPosX() + SelectRect.GetWidth() / 2;
                double cy = SelectRect.GetPosY() + SelectRect.GetHeight() / 2;
                double angle = Math.Atan2(p.Y - cy, p.X - cx);
                // Adds the change in pointer angle to the starting angle and rounds to whole
                // degrees; Shift snaps to multiples of 45. Example: start 10 degrees, pointer
                // turned by pi/4, giving 55, or 45 with Shift. The result is not wrapped to 0-360.
                int alfa = (int)Math.Round(startAngle + (angle - startRadian) * 180 / Math.PI);
                if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
                {
                    alfa = (int)Math.Round(alfa / 45.0) * 45;
                }
                if (SelectRect.AngleInfo != alfa)
                {
                    SelectRect.setAngle(alfa);
                }
            }
        }

        /// <summary>
        /// Sizes the rubber band between ClickPoint and p, whichever way the pointer moved. Shift
        /// makes it a square whose side is the larger offset; Shift with Alt centres the square on
        /// ClickPoint with twice that side. Example: click (100,100), pointer (90,130) gives
        /// (90,100) 10x30; Shift gives (70,100) 30x30; Shift+Alt gives (70,70) 60x60.
        /// </summary>
        private void MoveRectangle(Point p)
        {
            double offsetX = p.X - ClickPoint.X;
            double offsetY = p.Y - ClickPoint.Y;
            double wLeft = (offsetX < 0) ? p.X : ClickPoint.X;
            double wTop = (offsetY < 0) ? p.Y : ClickPoint.Y;
            double wWidth = Math.Abs(offsetX);
            double wHeight = Math.Abs(offsetY);
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
            {
                double wMax = wWidth;
                if (wMax < wHeight)
                    wMax = wHeight;
                if ((Keyboard.Modifiers & ModifierKeys.Alt) != 0)
                {
                    wLeft = ClickPoint.X - wMax;
                    wTop = ClickPoint.Y - wMax;
                    wMax *= 2;
                }
                else
                {
                    if (offsetX < 0)
                        wLeft = ClickPoint.X - wMax;
                    if (offsetY < 0)
                        wTop = ClickPoint.Y - wMax;
                }
                wWidth = wMax;
                wHeight = wMax;
            }
            rubberBandRect.SetValue(Canvas.LeftProperty, wLeft);
            rubberBandRect.SetValue(Canvas.TopProperty, wTop);
            rubberBandRect.Width = wWidth;
            rubberBandRect.Height = wHeight;
        }

        private void DragMoveRect(Point p)
        {
            Point offset = new Point(p.X - ClickPoint.X, p.Y - ClickPoint.Y);
            if (offset.X != 0 || offset.Y != 0)
            {
                MoveRectFlg = true;
            }
            SelectRect.MoveRectOffset(offset, false);
            ClickPoint = p;
        }

        /// <summary>
        /// Handles the mouse release: commits the current create, move, resize or rotation, returns
        /// to STATUS_EDIT and rebuilds the merged view without hiding shapes, so the edited shape
        /// stays visible. A release in any other status does nothing.
        /// </summary>
        public void CreateEndRect()
        {
            if (RAS_Status == RectAngleStatus.STATUS_CREATE)
            {
                if (this.rubberBandRect != null)
                {
                    CreateEndRectangle();
                    // Runs even when CreateEndRectangle rejected the shape and already combined;
                    // shapes hidden by that call stay hidden because false does not change
                    // visibility.
                    combineRectAngle(false);
                }
            }
            else if (RAS_Status == RectAngleStatus.STATUS_DRAG_RECT)
            {
                SelectRect.fixRectShape();
                SelectRect.showMarker(true);
                RAS_Status = RectAngleStatus.STATUS_EDIT;
                combineRectAngle(false);
                if (MoveRectFlg)
                {
                    changeMgr = true;
                    MoveRectFlg = false;
                }
            }
            else if (RAS_Status == RectAngleStatus.STATUS_DRAG_MARKER)
            {
                SelectRect.fixRectShape();
                RAS_Status = RectAngleStatus.STATUS_EDIT;
                combineRectAngle(false);
                changeMgr = true;
            }
            else if (RAS_Status == RectAngleStatus.STATUS_ROTATE_RECT)
            {
                RAS_Status = RectAngleStatus.STATUS_EDIT;
                combineRectAngle(false);
                changeMgr = true;
            }

        }

        /// <summary>
        /// Turns the rubber band into a shape, inset by one unit on each side. The shape is kept
        /// only when both sides are at least MinSize and it reaches outside the existing union,
        /// that is when its intersection with combinedArea is not empty. A kept shape becomes the
        /// selection in STATUS_EDIT; a rejected one restores the merged view. The rubber band is
        /// removed in both cases.
        /// </summary>
        private void CreateEndRectangle()
        {
            rubberBandRect.Stroke = Brushes.Transparent;
            double rubberPosX = (double)rubberBandRect.GetValue(Canvas.LeftProperty) + 1;
            double rubberPosY = (double)rubberBandRect.GetValue(Canvas.TopProperty) + 1;
            double rubberWidth = rubberBandRect.Width - 2;
            double rubberHeight = rubberBandRect.Height - 2;
            bool outArea = false;
            if (combinedArea != null)
            {
                if (rubberWidth > 0 && rubberHeight > 0)
                {
                    CombinedGeometry cg = new CombinedGeometry();
                    cg.GeometryCombineMode = GeometryCombineMode.Intersect;
                    cg.Geometry1 = combinedArea;
                    Rect rect = new Rect(rubberPosX, rubberPosY, rubberWidth, rubberHeight);
                    Geometry tmp_geom = (DrawType == DiagramType.TYPE_RECT) ? (Geometry)new RectangleGeometry(rect) : new EllipseGeometry(rect);
                    cg.Geometry2 = tmp_geom;
                    outArea = cg.IsEmpty();
                }
            }
            if (rubberWidth >= MinSize && rubberHeight >= MinSize && outArea == false)
            {
                SelectRect = new SelectionRectangle(DrawType, palette, new Rect(rubberPosX, rubberPosY, rubberWidth, rubberHeight));
                SelectRect.DrawRectangle();
                SelectRect.fixRectShape();

                AddRectangle(SelectRect);
                RAS_Status = RectAngleStatus.STATUS_EDIT;
                changeMgr = true;
            }
            else
            {
                combineRectAngle(true);
            }
            palette.Children.Remove(rubberBandRect);
            rubberBandRect = null;
        }

        /// <summary>
        /// Deletes the selected shape only in STATUS_EDIT; returns false when nothing is selected,
        /// the status differs, or the selection is not in the list.
        /// </summary>
        public bool DeleteRect()
        {
            if (SelectRect == null)
                return false;
            if (RAS_Status == RectAngleStatus.STATUS_EDIT)
            {
                for (int i = 0; (i < RectangleList.Count); i++)
                {
                    if (SelectRect == RectangleList[i])
                    {
                        SelectRect.setVisibility(false);
                        RectangleList.RemoveAt(i);
                        SelectRect.RemoveRects();
                        SelectRect = null;
                        RAS_Status = RectAngleStatus.STATUS_CREATE;
                        combineRectAngle(true);
                        changeMgr = true;
                        return true;
                    }
                }
            }
            return false;
        }

        public void ResetDrawingRect()
        {
            palette.Children.Remove(rubberBandRect);
        }

        public void TrimmingInitScreen()
        {
            smokeImage.Clip = Geometry.Empty;
        }

        public void combineMethod()
        {
            combineRectAngle(false);
        }

        /// <summary>
        /// Same steps as RestorationForward: redraws every shape hidden with its angle kept,
        /// rebuilds the merged view and returns to STATUS_CREATE.
        /// </summary>
        public void RestorationReturn()
        {
            TrimmingInitScreen();
            RestorationRect();
            combineRectAngle(false);
            RAS_Status = RectAngleStatus.STATUS_CREATE;
        }

        public void RestorationForward()
        {
            TrimmingInitScreen();
            RestorationRect();
            combineRectAngle(false);
            RAS_Status = RectAngleStatus.STATUS_CREATE;
        }

        /// <summary>
        /// DeleteRect runs first so a selected shape in edit mode is also dropped as the selection;
        /// then every shape's visuals, the outline, the clip, the merged area and TrimmingRect are
        /// cleared.
        /// </summary>
        public void AllReset()
        {
            DeleteRect();
            foreach (SelectionRectangle rect in RectangleList)
            {
                rect.RemoveRects();
            }
            RectangleList.Clear();
            if (combinedBorder != null)
            {
                palette.Children.Remove(combinedBorder);
            }
            combinedBorder = null;
            smokeImage.Clip = Geometry.Empty;
            combinedArea = null;
            TrimmingRect = Rect.Empty;
        }

        public void RestorationRect()
        {
            foreach (SelectionRectangle rect in RectangleList)
            {
                // The angle is read before DrawRectangle and re-applied after it, so each shape
                // keeps the rotation it had before the redraw.
                double wAngle = rect.AngleInfo;
                rect.DrawRectangle();
                rect.setAngle(wAngle);
                rect.showMarker(false);
                rect.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Returns a cursor code using the same hit order as CreateRect. 0 means no hit; 1 means
        /// inside the selected shape; 6 means the rotation zone; 2 to 5 mean a marker, shifted by
        /// the shape angle rounded to 45-degree steps. Example: marker 1 at 90 degrees gives offset
        /// 2 and code 2 + (3 &amp; 3) = 5; at -30 degrees the angle becomes 330, offset 7, so
        /// marker 0 also gives 5.
        /// </summary>
        public int GetCursorTypeFromPosition(Point pt)
        {
            if (SelectRect != null)
            {
                int HitMarker = SelectRect.HitTestMarker(pt, 0);
                if (HitMarker >= 0)
                {
                    double wAngle = SelectRect.AngleInfo;
                    while (wAngle < 0) wAngle += 360;
                    int offsetMarker = (int)((wAngle / 45) + 0.5);
                    return (2 + ((HitMarker + offsetMarker) & 3));
                }
                HitMarker = SelectRect.HitTestMarker(pt, judgeRange);
                if ((HitMarker >= 0) && ((HitMarker & 1) == 0))
                {
                    return 6;
                }
                else if (SelectRect.HitTestShape(pt))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// On canvas resize drops the selection and scales every shape by the new-to-old size
        /// ratio; 800 to 400 wide gives 0.5. The merged view is rebuilt only while IsEnable is
        /// true.
        /// </summary>
        private void CanvasSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (RectangleList.Count == 0) { return; }

            if (SelectRect != null)
            {
                SelectRect.showMarker(false);
                SelectRect = null;
            }
            double wScaleX = e.NewSize.Width / e.PreviousSize.Width;
            double wScaleY = e.NewSize.Height / e.PreviousSize.Height;
            foreach (SelectionRectangle rect in RectangleList)
            {
                rect.ScaleRect(wScaleX, wScaleY);
            }
            if (isEnable_)
            {
                combineRectAngle(true);
            }
        }

        /// <summary>
        /// In STATUS_EDIT with a selection, arrow keys move the shape 1 unit, or 10 with Shift. Alt
        /// with Left or Right, reported by WPF as Key.System, rotates it by -90 or +90 degrees. Any
        /// change is committed, merged and flagged in changeMgr.
        /// </summary>
        public void KeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if ((SelectRect != null) && (RAS_Status == RectAngleStatus.STATUS_EDIT))
            {
                bool ret = false;
                Point pointOffset = new Point();
                double angle = 0;
                bool shift = ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0);
                switch (e.Key)
                {
                    case Key.Up:
                        pointOffset.Offset(0, (shift ? -10 : -1));
                        break;
                    case Key.Down:
                        pointOffset.Offset(0, (shift ? 10 : 1));
                        break;
                    case Key.Left:
                        pointOffset.Offset((shift ? -10 : -1), 0);
                        break;
                    case Key.Right:
                        pointOffset.Offset((shift ? 10 : 1), 0);
                        break;
                    case Key.System:
                        if (e.SystemKey == Key.Left)
                        {
                            angle = -90;
                        }
                        else if (e.SystemKey == Key.Right)
                        {
                            angle = 90;
                        }
                        break;
                }
                if (pointOffset.X != 0 || pointOffset.Y != 0)
                {
                    SelectRect.MoveRectOffset(pointOffset, true);
                    ret = true;
                }
                if (angle != 0)
                {
                    SelectRect.setAngle(SelectRect.AngleInfo + angle);
                    ret = true;
                }
                if (ret)
                {
                    SelectRect.fixRectShape();
                    combineRectAngle(false);
                    changeMgr = true;
                }
            }
        }

        public enum DiagramType
        {
            TYPE_RECT = 0,
            TYPE_CIRCLE = 1,
            TYPE_MAX = 2
        };

        public enum DiagramCreationMode
        {
            MODE_FREE = 0,
            MODE_FIXED,
            MODE_CENTERFIXED
        };

        public enum RectAngleStatus
        {
            STATUS_CREATE = 0,
            STATUS_EDIT,
            STATUS_DRAG_RECT,
            STATUS_DRAG_MARKER,
            STATUS_ROTATE_RECT,
            STATUS_NON,
            STATUS_MAX
        }

        /// <summary>
        /// Limit on shapes; reaching it puts the manager in STATUS_NON.
        /// </summary>
        private const int MaxRectCount = 20;
        /// <summary>
        /// Extra hit tolerance around markers that marks the rotation zone.
        /// </summary>
        private const double judgeRange = 4.0;
        /// <summary>
        /// Smallest width and height, after the one-unit inset, that a new shape may have.
        /// </summary>
        private const double MinSize = 14.0;
    }
}
