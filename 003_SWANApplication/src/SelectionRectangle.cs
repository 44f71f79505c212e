/*
 * Draws and edits a selection outline on a WPF Canvas: a rectangle or ellipse stroke, plus eight
 * small square handles at its corners and edge midpoints, all kept in step with one stored
 * rectangle (DrawingRect) and a rotation angle. The constructor only records the type, canvas and
 * area; DrawRectangle must run before any method that touches the shape or its RotateTransform.
 * Every edit (ScaleRect, MoveMarker, MoveRectOffset, setAngle) computes a new unrotated rectangle,
 * writes it to the shape, recomputes the eight handle points with setRectPoint, then repositions
 * the handles through UpdateMarker. Hit tests undo the rotation on the incoming point so they can
 * compare against the unrotated geometry.
 */
namespace SWANApplication
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// 선택 사각형 도형 클래스
    /// </summary>
    [Serializable]
    public class SelectionRectangle
    {
        /// <summary>
        /// Static brushes, so every instance draws its outline and handles with the same Brush
        /// objects.
        /// </summary>
        public static SolidColorBrush brushTrimLine = new SolidColorBrush(Color.FromArgb(255, 255, 208, 0));
        public static SolidColorBrush brushTrimCornerOuter = new SolidColorBrush(Color.FromArgb(255, 255, 128, 0));
        public static SolidColorBrush brushTrimCornerInner = Brushes.White;

        #region [ Constant ]
        /// <summary>
        /// Handle squares are 7 units per side; markerOffsets_ and HitTestMarker both depend on
        /// this size.
        /// </summary>
        private const double MARKER_SIZE = 7;
        /// <summary>
        /// MoveMarker drops any resize that would make the width or height smaller than this.
        /// </summary>
        private const double MinSize = 14;
        #endregion

        /// <summary>
        /// Forwards to the outline shape only, not the handles, and needs DrawRectangle to have
        /// created shape_ first.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return shape_.Visibility;
            }

            set
            {
                shape_.Visibility = value;
            }
        }

        /// <summary>
        /// Drawn 1 unit larger than DrawingRect on every side, so its Width and Height are always
        /// DrawingRect's plus 2.
        /// </summary>
        private Shape shape_;    // 도형
        public RectangleListManeger.DiagramType shapeType;

        /// <summary>
        /// Offset from each vertex to its handle's top-left corner, in VertexNum order. A handle
        /// spans from vertex-3 to vertex+4 on left/top edges and from vertex-4 to vertex+3 on
        /// right/bottom edges, so each square is pulled half a unit towards the inside; midpoint
        /// handles use -3.5 and sit centered on that axis.
        /// </summary>
        private static double[,] markerOffsets_ = new double[,]
        {
            { -3, -3 },   // 0 : ltpt
            { -3.5, -3 },
            { -4, -3 },   // 2 : rtpt
            { -4, -3.5 },
            { -4, -4 }, // 4 : rbpt
            { -3.5, -4 },
            { -3, -4 }, // 6 : lbpt
            { -3, -3.5 },
        };

        // index of point 
        private enum VertexNum
        {
            /// <summary>
            /// Clockwise from the top-left corner, so even indices are corners and odd indices are
            /// edge midpoints; MoveMarker relies on this through index % 2.
            /// </summary>
            PT_LEFT_TOP,
            PT_TOP_MID,
            PT_RIGHT_TOP,
            PT_RIGHT_MID,
            PT_RIGHT_BOTTOM,
            PT_UNDER_MID,
            PT_LEFT_BOTTOM,
            PT_LEFT_MID,
            PT_MAX,
        }

        /// <summary>
        /// Handle anchor points in the unrotated frame, rebuilt from a rectangle by setRectPoint.
        /// </summary>
        private Point[] vertexPoints_ = new Point[(int)(VertexNum.PT_MAX)];    // 점정보
        /// <summary>
        /// Same order as vertexPoints_ once DrawMarker has run; empty before that.
        /// </summary>
        private List<Rectangle> markerList_ = new List<Rectangle>((int)VertexNum.PT_MAX);   // 꼭지점들

        private Canvas palette;   // 도형이 그려지는 Canvas
        /// <summary>
        /// The outline's area before rotation; all geometry is derived from it and the rotation
        /// pivots about its center.
        /// </summary>
        private Rect DrawingRect;    // 실제 도형이 그려질 영역

        /// <summary>
        /// Snapshot taken by fixRectShape; the Shift and Alt+Shift resizes in MoveMarker measure
        /// from it instead of the live rectangle.
        /// </summary>
        private Rect prevRect;    // 움직이기 전 shape

        /// <summary>
        /// Rotation in degrees, applied about the rectangle's center; kept by setAngle within -180
        /// up to but not including 180 for inputs within one turn of that range.
        /// </summary>
        public double AngleInfo;    // 회전 각도 정보

        // 생성자
        public SelectionRectangle(RectangleListManeger.DiagramType type, Canvas canvas, Rect rect)
        {
            // Only records the inputs; nothing is added to the canvas until DrawRectangle is
            // called.
            this.shapeType = type;
            palette = new Canvas();
            palette = canvas;
            // Stored by value, so later changes to the caller's Rect do not move this shape.
            DrawingRect = new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        public SelectionRectangle(SelectionRectangle source)
        {
            // The shape, canvas and handle Rectangles are shared by reference with the source, so
            // moving or removing one object's visuals affects the other; prevRect is not carried
            // over.
            shape_ = source.shape_;
            palette = source.palette;
            DrawingRect = source.DrawingRect;
            // Point is a struct, so the vertex array gets its own copies.
            source.vertexPoints_.CopyTo(vertexPoints_, 0);
            shapeType = source.shapeType;
            markerList_ = new List<Rectangle>((int)VertexNum.PT_MAX);
            for (int i = 0; i < source.markerList_.Count; i++)
            {
                markerList_.Add(source.markerList_[i]);
            }

            AngleInfo = source.AngleInfo;
        }

        /// <summary>
        /// Equal when all eight vertex points match in order; the angle, type and shape are not
        /// compared.
        /// </summary>
        public bool Equals(SelectionRectangle other)
        {
            if (other == null)
            {
                return false;
            }

            bool retValue = true;

            // Both arrays are always created with PT_MAX entries, so this count check only passes
            // through to the point loop.
            if (GetPointsCount() == other.GetPointsCount())
            {
                for (int i = 0; i < vertexPoints_.Length; i++)
                {
                    Point myPoint = GetPoint(i);
                    Point otherPoint = other.GetPoint(i);

                    if (myPoint.Equals(otherPoint) == false)
                    {
                        retValue = false;
                        break;
                    }
                }
            }
            else
            {
                retValue = false;
            }

            return retValue;
        }

        public double GetWidth()
        {
            return DrawingRect.Width;
        }

        public double GetHeight()
        {
            return DrawingRect.Height;
        }

        public double GetPosX()
        {
            return DrawingRect.X;
        }

        public double GetPosY()
        {
            return DrawingRect.Y;
        }

        /// <summary>
        /// 도형 영역반환
        /// </summary>
        /// <returns>사각형</returns>
        public Rect GetRect()
        {
            Rect rect = new Rect(DrawingRect.X, DrawingRect.Y, DrawingRect.Width, DrawingRect.Height);

            return rect;
        }

        /// <summary>
        /// 도형 점정보 반환
        /// </summary>
        /// <param name="index">인덱스</param>
        /// <returns>포인트</returns>
        public Point GetPoint(int index)
        {
            // An index outside 0..7 leaves this default (0,0) point as the result instead of
            // throwing.
            Point retPos = new Point();

            for (int i = 0; i < vertexPoints_.Length; i++)
            {
                if (i == index)
                {
                    retPos = vertexPoints_[i];
                    break;
                }
            }

            return retPos;
        }

        /// <summary>
        /// 도형 점 개수 반환
        /// </summary>
        /// <returns>개수</returns>
        public int GetPointsCount()
        {
            return vertexPoints_.Length;
        }

        /// <summary>
        /// 사각형 도형 그리기
        /// </summary>
        public void DrawRectangle()
        {
            Shape tempShape;

            // Any type other than TYPE_RECT is drawn as an Ellipse.
            if (shapeType != RectangleListManeger.DiagramType.TYPE_RECT)
            {
                tempShape = new Ellipse();
            }
            else
            {
                tempShape = new Rectangle();
            }

            // The +2 size and -1 offset put the 2-unit stroke just outside DrawingRect instead of
            // over its edge.
            tempShape.Width = DrawingRect.Width + 2;
            tempShape.Height = DrawingRect.Height + 2;
            tempShape.SetValue(Canvas.LeftProperty, DrawingRect.Left - 1);
            tempShape.SetValue(Canvas.TopProperty, DrawingRect.Top - 1);
            tempShape.Stroke = brushTrimLine;
            tempShape.StrokeThickness = 2;

            // A fresh outline always starts unrotated; the RotateTransform created here is the one
            // later edits cast to and adjust.
            AngleInfo = 0;
            tempShape.RenderTransform = new RotateTransform(0, tempShape.Width / 2, tempShape.Height / 2);

            // Z-index 1 for the outline and 2 for the handles keeps the handles drawn above it.
            palette.Children.Add(tempShape);
            Panel.SetZIndex(tempShape, 1);

            // The vertex points must be set before DrawMarker, which places handles from them.
            setRectPoint(DrawingRect);
            DrawMarker();

            shape_ = tempShape;
        }

        /// <summary>
        /// 점 정보 설정
        /// </summary>
        /// <param name="rect">사각형</param>
        private void setRectPoint(Rect rect)
        {
            // For a rect at (10,20) sized 100x50 this gives left 10, top 20, right 110, bottom 70,
            // and midpoints x=60, y=45.
            double ptleftpos = rect.Left;
            double pttoppos = rect.Top;
            double ptrightpos = rect.Right;
            double ptbottompos = rect.Bottom;

            double ptmidleft = (double)ptleftpos + rect.Width / 2;
            double ptmidtop = (double)pttoppos + rect.Height / 2;

            vertexPoints_[(int)VertexNum.PT_LEFT_TOP].X = ptleftpos;
            vertexPoints_[(int)VertexNum.PT_LEFT_TOP].Y = pttoppos;
            vertexPoints_[(int)VertexNum.PT_TOP_MID].X = ptmidleft;
            vertexPoints_[(int)VertexNum.PT_TOP_MID].Y = pttoppos;
            vertexPoints_[(int)VertexNum.PT_RIGHT_TOP].X = ptrightpos;
            vertexPoints_[(int)VertexNum.PT_RIGHT_TOP].Y = pttoppos;
            vertexPoints_[(int)VertexNum.PT_RIGHT_MID].X = ptrightpos;
            vertexPoints_[(int)VertexNum.PT_RIGHT_MID].Y = ptmidtop;
            vertexPoints_[(int)VertexNum.PT_RIGHT_BOTTOM].X = ptrightpos;
            vertexPoints_[(int)VertexNum.PT_RIGHT_BOTTOM].Y = ptbottompos;
            vertexPoints_[(int)VertexNum.PT_UNDER_MID].X = ptmidleft;
            vertexPoints_[(int)VertexNum.PT_UNDER_MID].Y = ptbottompos;
            vertexPoints_[(int)VertexNum.PT_LEFT_BOTTOM].X = ptleftpos;
            vertexPoints_[(int)VertexNum.PT_LEFT_BOTTOM].Y = ptbottompos;
            vertexPoints_[(int)VertexNum.PT_LEFT_MID].X = ptleftpos;
            vertexPoints_[(int)VertexNum.PT_LEFT_MID].Y = ptmidtop;
        }

        /// <summary>
        /// 마커 그림
        /// </summary>
        private void DrawMarker()
        {
            // Removes any handles from a previous draw so repeated calls do not stack duplicate
            // squares on the canvas.
            if (markerList_.Count > 0)
            {
                for (int i = 0; i < (int)VertexNum.PT_MAX; i++)
                {
                    palette.Children.Remove(markerList_[i]);
                }

                markerList_.Clear();
            }

            // One RotateTransform shared by all eight handles, with no center, so each square
            // turns about its own top-left corner; UpdateMarker later changes its Angle through
            // each handle.
            RotateTransform transform = new RotateTransform(AngleInfo);

            for (int i = 0; i < (int)VertexNum.PT_MAX; i++)
            {
                Rectangle rt = new Rectangle();
                rt.Width = MARKER_SIZE;
                rt.Height = MARKER_SIZE;
                // Placed without rotation here; UpdateMarker is what moves handles to rotated
                // positions.
                Canvas.SetLeft(rt, vertexPoints_[i].X + markerOffsets_[i, 0]);
                Canvas.SetTop(rt, vertexPoints_[i].Y + markerOffsets_[i, 1]);
                rt.Stroke = brushTrimCornerOuter;
                rt.StrokeThickness = 2;
                rt.Fill = brushTrimCornerInner;
                rt.RenderTransform = transform;
                palette.Children.Add(rt);
                Panel.SetZIndex(rt, 2);
                Panel.GetZIndex(rt);
                markerList_.Add(rt);
            }
        }

        /// <summary>
        /// 마커 갱신
        /// </summary>
        private void UpdateMarker()
        {
            // Falls back to creating the handles if DrawRectangle has not made them yet.
            if (markerList_.Count == 0)
            {
                DrawMarker();
                return;
            }

            // Rotates the unrotated handle corners about the rectangle's center so the handles
            // follow the outline's rotation.
            RotateTransform rt = new RotateTransform(AngleInfo, DrawingRect.X + DrawingRect.Width / 2, DrawingRect.Y + DrawingRect.Height / 2);

            Point pos = new Point();
            for (int i = 0; i < (int)(VertexNum.PT_MAX); i++)
            {
                pos.X = vertexPoints_[i].X + markerOffsets_[i, 0];
                pos.Y = vertexPoints_[i].Y + markerOffsets_[i, 1];
                // The rotated point becomes the handle's top-left, and the handle's own rotation
                // about that corner keeps the square aligned with the outline.
                pos = rt.Transform(pos);
                markerList_[i].SetValue(Canvas.LeftProperty, pos.X);
                markerList_[i].SetValue(Canvas.TopProperty, pos.Y);
                (markerList_[i].RenderTransform as RotateTransform).Angle = AngleInfo;
            }
        }

        /// <summary>
        /// point 입력값과 도형이 겹치는지 
        /// </summary>
        /// <param name="pt">입력 point 값</param>
        /// <returns>겹치면 true, 아니면 false</returns>
        public bool HitTestShape(Point pt)
        {
            // Width of the band around the border that counts as a hit.
            double threshold = 10;

            Rect rect = GetRect();

            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            // Rotating the point back by -AngleInfo about the center lets the tests below use the
            // unrotated rectangle.
            if (AngleInfo != 0)
            {   // 회전에 대한 처리
                RotateTransform rt = new RotateTransform(-AngleInfo, center.X, center.Y);
                pt = rt.Transform(pt);
            }

            if (shapeType == RectangleListManeger.DiagramType.TYPE_RECT)
            {   // 사각형의 경우
                // Grows the rect by 5 on each side; a point outside this cannot be near the
                // border.
                rect.Inflate(threshold / 2, threshold / 2);
                if (rect.Contains(pt) == false)
                {
                    return false;
                }

                // Shrinks to 5 inside the original edges, so only the 10-wide band on the border
                // hits. For (0,0,100,50): the outer test uses (-5,-5,110,60), the inner
                // (5,5,90,40); (2,20) hits and (50,25) does not.
                rect.Inflate(-threshold, -threshold);
                return !rect.Contains(pt);
            }
            else if (shapeType == RectangleListManeger.DiagramType.TYPE_CIRCLE)
            {   // 타원의 경우
                double dx = pt.X - center.X;
                // Scaling dy by width/height turns the ellipse into a circle of radius width/2, so
                // one distance test works.
                double dy = (pt.Y - center.Y) * rect.Width / rect.Height;
                double dist = Math.Sqrt(dx * dx + dy * dy);
                // The tolerance is in the scaled space, so vertically it is
                // threshold*height/width. For 100x50 centered at (50,25), the point (50,0) gives
                // dy=-50, dist=50, a hit.
                return (Math.Abs(dist - rect.Width / 2) < threshold);
            }

            // Types other than TYPE_RECT and TYPE_CIRCLE never hit, though DrawRectangle still
            // draws them as ellipses.
            return false;
        }

        /// <summary>
        /// 마커 히트테스트
        /// </summary>
        /// <param name="pt">포인트</param>
        /// <param name="padding">여백</param>
        /// <returns>인덱스 번호</returns>
        public int HitTestMarker(Point pt, double padding = 0)
        {
            // Uses the same center as UpdateMarker, so un-rotating the point matches where the
            // handles are drawn.
            Point center = new Point(GetPosX() + GetWidth() / 2, GetPosY() + GetHeight() / 2);

            // 각도에 따른 처리
            if (AngleInfo != 0)
            {
                RotateTransform rt = new RotateTransform(-AngleInfo, center.X, center.Y);
                pt = rt.Transform(pt);
            }

            // Each handle's test box grows by padding on every side, making handles easier to
            // grab.
            Rect rect = new Rect(0, 0, MARKER_SIZE + padding * 2, MARKER_SIZE + padding * 2);
            for (int i = 0; i < (int)(VertexNum.PT_MAX); i++)
            {
                rect.X = vertexPoints_[i].X + markerOffsets_[i, 0] - padding;
                rect.Y = vertexPoints_[i].Y + markerOffsets_[i, 1] - padding;
                // Handles are checked in VertexNum order, so where boxes overlap the lower index
                // wins.
                if (rect.Contains(pt))
                {
                    return i;
                }
            }

            // -1 means no handle was under the point.
            return -1;
        }

        /// <summary>
        /// 사각형 마커 보이기, 안보이기 처리
        /// </summary>
        /// <param name="Isshow">보이는지 유무</param>
        public void showMarker(bool Isshow)
        {
            // Handles are only hidden, not removed, so they stay in the canvas and keep their
            // places.
            foreach (Rectangle rt in markerList_)
            {
                if (rt != null)
                {
                    if (Isshow == false)
                    {
                        rt.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        rt.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// 사각형 지우기
        /// </summary>
        public void RemoveRects()
        {
            // Takes the outline and handles off the canvas; the object keeps its references and
            // geometry.
            palette.Children.Remove(shape_);
            foreach (Rectangle rt in markerList_)
            {
                palette.Children.Remove(rt);
            }
        }

        /// <summary>
        /// 크기 비율에 맞춰진 도형 그리기
        /// </summary>
        /// <param name="scalex">수평값</param>
        /// <param name="scaley">수직값</param>
        public void ScaleRect(double scalex, double scaley)
        {
            // Does nothing before DrawRectangle has created the shape.
            if (shape_ == null)
            {
                return;
            }

            // Scales position and size together, so the stored rectangle itself changes and
            // repeated calls compound; (10,20,100,50) with scalex 2 and scaley 0.5 becomes
            // (20,10,200,25).
            double shape_x = DrawingRect.X * scalex;
            double shape_y = DrawingRect.Y * scaley;
            double shape_w = DrawingRect.Width * scalex;
            double shape_h = DrawingRect.Height * scaley;

            // Keeps the 1-unit margin and re-centers the rotation pivot on the new size, so the
            // rotation still turns about the middle.
            shape_.Width = shape_w + 2;
            shape_.Height = shape_h + 2;
            shape_.SetValue(Canvas.LeftProperty, shape_x - 1);
            shape_.SetValue(Canvas.TopProperty, shape_y - 1);
            (shape_.RenderTransform as RotateTransform).CenterX = shape_w / 2 + 1;
            (shape_.RenderTransform as RotateTransform).CenterY = shape_h / 2 + 1;

            Rect shape_r = new Rect(shape_x, shape_y, shape_w, shape_h);
            setRectPoint(shape_r);
            DrawingRect = shape_r;
            UpdateMarker();
        }

        /// <summary>
        /// Call at the start of a handle drag so the Shift and Alt+Shift resizes in MoveMarker have
        /// the starting rectangle.
        /// </summary>
        public void fixRectShape()
        {
            prevRect = new Rect(DrawingRect.X, DrawingRect.Y, DrawingRect.Width, DrawingRect.Height);
        }

        /// <summary>
        /// Resizes by dragging handle index to pt, which must be a canvas point; the first switch
        /// moves just the dragged edges, the modifier switch may reshape that, and ofpos tracks how
        /// far the center moved so rotated shapes keep their opposite side fixed on screen.
        /// </summary>
        public void MoveMarker(Point pt, int index)
        {
            // The point is brought into the unrotated frame about the current center so the edge
            // math below can work on axis-aligned edges.
            RotateTransform rt = null;
            if (AngleInfo != 0)
            {
                rt = new RotateTransform(-AngleInfo, GetPosX() + GetWidth() / 2, GetPosY() + GetHeight() / 2);
                pt = rt.Transform(pt);
            }

            // Working copy of the rectangle; nothing is written back unless the size check further
            // down passes.
            double curx = DrawingRect.X, cury = DrawingRect.Y, curw = DrawingRect.Width, curh = DrawingRect.Height;

            // Half of each edge's travel, which is how far the rectangle's center shifts; e.g.
            // dragging the right edge 20 to the right gives ofpos.X = 10.
            Point ofpos = new Point();
            switch (index)
            {
                case (int)VertexNum.PT_LEFT_TOP:
                    ofpos.X = (pt.X - curx) / 2;
                    ofpos.Y = (pt.Y - cury) / 2;
                    curw += curx - pt.X;
                    curh += cury - pt.Y;

                    curx = pt.X;
                    cury = pt.Y;
                    break;
                case (int)VertexNum.PT_TOP_MID:
                    ofpos.Y = (pt.Y - cury) / 2;
                    curh += cury - pt.Y;
                    cury = pt.Y;
                    break;
                case (int)VertexNum.PT_RIGHT_TOP:
                    ofpos.X = (pt.X - curx - curw) / 2;
                    ofpos.Y = (pt.Y - cury) / 2;
                    curw = pt.X - curx;
                    curh += cury - pt.Y;
                    cury = pt.Y;
                    break;
                case (int)VertexNum.PT_RIGHT_MID:
                    ofpos.X = (pt.X - curx - curw) / 2;
                    curw = pt.X - curx;
                    break;
                case (int)VertexNum.PT_RIGHT_BOTTOM:
                    ofpos.X = (pt.X - curx - curw) / 2;
                    ofpos.Y = (pt.Y - cury - curh) / 2;
                    curw = pt.X - curx;
                    curh = pt.Y - cury;
                    break;
                case (int)VertexNum.PT_UNDER_MID:
                    ofpos.Y = (pt.Y - cury - curh) / 2;
                    curh = pt.Y - cury;
                    break;
                case (int)VertexNum.PT_LEFT_BOTTOM:
                    ofpos.X = (pt.X - curx) / 2;
                    ofpos.Y = (pt.Y - cury - curh) / 2;
                    curw += curx - pt.X;
                    curh = pt.Y - cury;
                    curx = pt.X;
                    break;
                case (int)VertexNum.PT_LEFT_MID:
                    ofpos.X = (pt.X - curx) / 2;
                    curw += curx - pt.X;
                    curx = pt.X;
                    break;
            }

            // Only Alt and Shift matter here; Ctrl or other keys held with them change mk to a
            // value neither case matches, so the plain resize is used.
            ModifierKeys mk = Keyboard.Modifiers & (ModifierKeys.Alt | ModifierKeys.Shift);
            switch (mk)
            {
                case ModifierKeys.Shift:
                    // Shift keeps proportions only on corner handles; dragging an edge handle
                    // keeps the plain resize.
                    if ((index % 2) == 0)
                    {
                        // Keeps the prevRect ratio and takes the larger of the two fitting sizes.
                        // With prevRect 100x50 (ratio 2) and a drag to 120x80: nh=60 is less than
                        // 80, so the result is 160x80.
                        double ratio = prevRect.Width / prevRect.Height;
                        double nh = curw / ratio;
                        double nw = curw;

                        if (nh < curh)
                        {
                            nw = curh * ratio;
                            nh = curh;
                        }

                        // Moves the origin for handles on the left or top so the opposite corner
                        // stays fixed; the bottom-right handle needs no move.
                        switch (index)
                        {
                            case (int)VertexNum.PT_LEFT_TOP:
                                curx += curw - nw;
                                cury += curh - nh;
                                break;
                            case (int)VertexNum.PT_RIGHT_TOP:
                                cury += curh - nh;
                                break;
                            case (int)VertexNum.PT_LEFT_BOTTOM:
                                curx += curw - nw;
                                break;
                        }

                        curw = nw;
                        curh = nh;
                        // Center shift is measured again because the ratio step changed the size
                        // beyond the raw drag.
                        ofpos.X = curx + curw / 2 - DrawingRect.X - DrawingRect.Width / 2;
                        ofpos.Y = cury + curh / 2 - DrawingRect.Y - DrawingRect.Height / 2;
                    }
                    break;
                case (ModifierKeys.Alt | ModifierKeys.Shift):
                    // Origin handle
                    if ((index % 2) == 0)
                    {
                        // Corner sizes mirror the drag across prevRect's center. With prevRect
                        // (0,0,100,50) and a bottom-right drag to (110,60): 120x70, ratio 2 turns
                        // it into 140x70 centered at (50,25), so the origin is (-20,-10).
                        switch (index)
                        {
                            case (int)VertexNum.PT_LEFT_TOP:
                                curw = prevRect.Width + (prevRect.X - pt.X) * 2;
                                curh = prevRect.Height + (prevRect.Y - pt.Y) * 2;
                                break;
                            case (int)VertexNum.PT_RIGHT_TOP:
                                curw = (pt.X - prevRect.X) * 2 - prevRect.Width;
                                curh = prevRect.Height + (prevRect.Y - pt.Y) * 2;
                                break;
                            case (int)VertexNum.PT_RIGHT_BOTTOM:
                                curw = (pt.X - prevRect.X) * 2 - prevRect.Width;
                                curh = (pt.Y - prevRect.Y) * 2 - prevRect.Height;
                                break;
                            case (int)VertexNum.PT_LEFT_BOTTOM:
                                curw = prevRect.Width + (prevRect.X - pt.X) * 2;
                                curh = (pt.Y - prevRect.Y) * 2 - prevRect.Height;
                                break;
                        }

                        // The same larger-fit ratio step as the Shift case, measured from
                        // prevRect.
                        double ratio = prevRect.Width / prevRect.Height;
                        double nh = curw / ratio;
                        double nw = curw;

                        if (nh < curh)
                        {
                            nw = curh * ratio;
                            nh = curh;
                        }

                        curw = nw;
                        curh = nh;
                        curx = prevRect.X + prevRect.Width / 2 - curw / 2;
                        cury = prevRect.Y + prevRect.Height / 2 - curh / 2;
                    }
                    else // Between handle
                    {
                        // Edge handles grow symmetrically about prevRect's center without keeping
                        // the ratio; e.g. prevRect (0,0,100,50) and the right-mid handle at x=110
                        // give width 120 and x=-10. The top and left cases keep the origin the
                        // first switch set from pt.
                        switch (index)
                        {
                            case (int)VertexNum.PT_TOP_MID:
                                curh = (prevRect.Y - pt.Y) * 2 + prevRect.Height;
                                break;
                            case (int)VertexNum.PT_RIGHT_MID:
                                curw = (pt.X - prevRect.X) * 2 - prevRect.Width;
                                curx = pt.X - curw;
                                break;
                            case (int)VertexNum.PT_UNDER_MID:
                                curh = (pt.Y - prevRect.Y) * 2 - prevRect.Height;
                                cury = pt.Y - curh;
                                break;
                            case (int)VertexNum.PT_LEFT_MID:
                                curw = (prevRect.X - pt.X) * 2 + prevRect.Width;
                                break;
                        }
                    }
                    // The center stays where prevRect's was, so no rotation compensation is
                    // needed.
                    ofpos.X = ofpos.Y = 0;
                    break;
            }

            // Rejects the move when either side would be under MinSize, which also catches
            // dragging a handle past the opposite edge (negative size); the shape stays as it was.
            if (curw < MinSize || curh < MinSize)
            {
                return;
            }

            // Because the outline turns about its own new center, a center shift of ofpos in the
            // unrotated frame appears on screen as ofpos rotated; adding the difference keeps the
            // fixed side in place. At 90 degrees, ofpos (10,0) rotates to (0,10), so x moves by
            // -10 and y by +10.
            if (AngleInfo != 0)
            {
                rt = new RotateTransform(AngleInfo);
                Point enpt = rt.Transform(ofpos);

                curx += (enpt.X - ofpos.X);
                cury += (enpt.Y - ofpos.Y);
            }

            // Same 1-unit margin and pivot centering as DrawRectangle and ScaleRect.
            shape_.Width = curw + 2;
            shape_.Height = curh + 2;
            shape_.SetValue(Canvas.LeftProperty, curx - 1);
            shape_.SetValue(Canvas.TopProperty, cury - 1);
            (shape_.RenderTransform as RotateTransform).CenterX = curw / 2 + 1;
            (shape_.RenderTransform as RotateTransform).CenterY = curh / 2 + 1;

            Rect shape_r = new Rect(curx, cury, curw, curh);
            setRectPoint(shape_r);
            DrawingRect = shape_r;
            UpdateMarker();
        }

        /// <summary>
        /// 사각형 offset 만큼 이동
        /// </summary>
        /// <param name="offset">이동량</param>
        /// <param name="useLimit">이동 제한 유무</param>
        public void MoveRectOffset(Point offset, bool useLimit = false)
        {
            // Any move also makes the outline visible again; the handles keep their visibility.
            shape_.Visibility = Visibility.Visible;

            // The size is kept; the offset only changes the position.
            double shape_x = DrawingRect.X + offset.X;
            double shape_y = DrawingRect.Y + offset.Y;

            // When asked, clamps the position so the rectangle stays inside the canvas's Width and
            // Height.
            if (useLimit)
            {
                if (shape_x < 0)
                {
                    shape_x = 0;
                }
                else if (shape_x + DrawingRect.Width > palette.Width)
                {
                    shape_x = palette.Width - DrawingRect.Width;
                }

                if (shape_y < 0)
                {
                    shape_y = 0;
                }
                else if (shape_y + DrawingRect.Height > palette.Height)
                {
                    shape_y = palette.Height - DrawingRect.Height;
                }
            }

            shape_.SetValue(Canvas.LeftProperty, shape_x - 1);
            shape_.SetValue(Canvas.TopProperty, shape_y - 1);

            // Width and height come back from the shape by undoing the +2 margin.
            Rect shape_r = new Rect(shape_x, shape_y, shape_.Width - 2, shape_.Height - 2);
            setRectPoint(shape_r);
            DrawingRect = shape_r;
            UpdateMarker();
        }

        /// <summary>
        /// 사각형 보여줌
        /// </summary>
        /// <param name="Isshow">보이는지 유뮤</param>
        private void showRect(bool Isshow)
        {
            // Toggles the outline only; setVisibility also covers the handles.
            if (Isshow == false)
            {
                shape_.Visibility = Visibility.Hidden;
            }
            else
            {
                shape_.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 사각형 보여주기, 안보이기 조절
        /// </summary>
        /// <param name="Isshow">보이는지 유무</param>
        public void setVisibility(bool Isshow)
        {
            // Unlike showMarker, this touches every handle without a null check and also toggles
            // the outline.
            foreach (Rectangle rt in markerList_)
            {
                if (Isshow == false)
                {
                    rt.Visibility = Visibility.Hidden;
                }
                else
                {
                    rt.Visibility = Visibility.Visible;
                }
            }

            if (Isshow == false)
            {
                shape_.Visibility = Visibility.Hidden;
            }
            else
            {
                shape_.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 선택된 도형 회전
        /// </summary>
        /// <param name="angle">각도</param>
        public void setAngle(double angle)
        {
            // Wraps by one turn only, so -190 becomes 170 and 200 becomes -160.
            if (angle < -180)
            {
                angle += 360;
            }
            else if (angle >= 180)
            {
                angle -= 360;
            }

            // Adjusts the RotateTransform DrawRectangle created, pivoting it on the outline's
            // center including its 1-unit margin.
            RotateTransform rt;
            rt = shape_.RenderTransform as RotateTransform;
            rt.Angle = angle;
            rt.CenterX = DrawingRect.Width / 2 + 1;
            rt.CenterY = DrawingRect.Height / 2 + 1;

            // UpdateMarker reads AngleInfo, so it must be set before the handles are moved.
            AngleInfo = angle;
            UpdateMarker();
        }
    }
}
