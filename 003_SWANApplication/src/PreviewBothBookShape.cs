/*
 * Draws the outline of two facing pages on a WPF Canvas, built from one control-point array per
 * page, plus a thick binding line placed midway between the two pages. Setting LeftSidePoints or
 * RightSidePoints copies the points and rebuilds the binding Line and outline Polyline, which are
 * attached to the current canvas if there is one; the Canvas setter moves them from the old canvas
 * to the new one. Draw, which Scale, OffsetCanvasPosition and the brush setters also call, fills
 * the binding line and the polyline according to CurrentViewMode. Nothing appears until both
 * arrays are set, the views have been built and the mode is other than Unknown. HitTest,
 * IsCornerPoint, MovePoint and Move return fixed values and change nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Diagnostics;

namespace SWANApplication
{
    public class PreviewBothBookShape : IBookShape
    {
        /// <summary>
        /// Chooses which outline DrawLines builds. Unknown is the default, and it leaves both the
        /// polyline and the binding line without new geometry.
        /// </summary>
        public enum ViewMode
        {
            Unknown,
            LeftSide,
            RightSide,
            Both,
        }

        /// <summary>
        /// Each page array holds its top edge at indices 0 to 15 and its bottom edge at 16 to 31.
        /// UpdateBindingPoints and DrawLines read index 31, so each array needs at least 32 points
        /// even though the setters only assert four.
        /// </summary>
        private const int CONTROL_POINT_TOP_START = 0;

        private const int CONTROL_POINT_TOP_END = 15;

        private const int CONTROL_POINT_BOTTOM_START = 16;

        private const int CONTROL_POINT_BOTTOM_END = 31;

        /// <summary>
        /// Selects which group of views CreateViews, AddViewsToCanvas, RemoveViewsFromCanvas and
        /// ClearViews act on. Only Binding owns real elements; the side cases do nothing beyond
        /// their asserts and null checks.
        /// </summary>
        private enum ViewType
        {
            LeftSide,
            RightSide,
            Binding,
        }

        private Point[] leftControlPoints_;

        private Point[] rightControlPoints_;

        /// <summary>
        /// Holds the top and bottom ends of the binding line. Index 0 sits between the two top
        /// edges and index 1 between the two bottom edges. UpdateBindingPoints fills them from the
        /// page arrays.
        /// </summary>
        private Point[] bindingPoints_ = new Point[2];

        private double pointScaleWidth_;

        private double pointScaleHeight_;

        private bool isShow_ = true;

        /// <summary>
        /// Stays Unknown until a caller sets CurrentViewMode, so Draw has no outline to produce
        /// before then.
        /// </summary>
        private ViewMode viewMode_ = ViewMode.Unknown;


        //----------------------------
        private Canvas viewCanvas_;

        /// <summary>
        /// Is never assigned in the shown code, so AddViewsToCanvas returns early for the side
        /// types.
        /// </summary>
        private Line viewLeftSideLine_;

        private List<CardinalSplineShape> viewLeftSplineList_ = new List<CardinalSplineShape>();

        private Line viewRightSideLine_;

        private List<CardinalSplineShape> viewRightSplineList_ = new List<CardinalSplineShape>();

        private Line viewBindingLine_;

        private Polyline viewShapePolyline_;

        /// <summary>
        /// Records the last offset passed to OffsetCanvasPosition.
        /// </summary>
        private Point viewOffsetCanvasPosition_ = new Point();

        private Brush viewVertexBrush_ = Brushes.Black;

        private Brush viewLineBrush_ = Brushes.Black;

        private Brush viewBindingBrush_ = Brushes.Black;

        public Point[] LeftSidePoints
        {
            get
            {
                return leftControlPoints_;
            }
            // Copies each point into a fresh array, so later changes to the caller's array do not
            // move the shape. A null value fails at value.Length before any state changes.
            set
            {
                Trace.Assert(value.Length >= 4);
                if (value.Length > 0)
                {
                    leftControlPoints_ = new Point[value.Length];
                    for (int i = 0; i < leftControlPoints_.Length; i++)
                    {
                        leftControlPoints_[i].X = value[i].X;
                        leftControlPoints_[i].Y = value[i].Y;
                    }
                    // Rebuilds the binding views after the side views. When the right array is
                    // still null, the Binding case skips, so the binding line only exists once
                    // both setters have run. Neither call draws, so the new polyline stays empty
                    // until Draw runs.
                    CreateViews(ViewType.LeftSide);
                    CreateViews(ViewType.Binding);
                }
            }
        }

        public Point[] RightSidePoints
        {
            get
            {
                return rightControlPoints_;
            }
            set
            {
                Trace.Assert(value.Length >= 4);
                if (value.Length > 0)
                {
                    rightControlPoints_ = new Point[value.Length];
                    for (int i = 0; i < rightControlPoints_.Length; i++)
                    {
                        rightControlPoints_[i].X = value[i].X;
                        rightControlPoints_[i].Y = value[i].Y;
                    }
                    CreateViews(ViewType.RightSide);
                    CreateViews(ViewType.Binding);
                }
            }
        }

        public double PointScaleWidth
        {
            get
            {
                return pointScaleWidth_;
            }
            set
            {
                pointScaleWidth_ = value;
            }
        }

        public double PointScaleHeight
        {
            get
            {
                return pointScaleHeight_;
            }
            set
            {
                pointScaleHeight_ = value;
            }
        }

        public ViewMode CurrentViewMode
        {
            get
            {
                return viewMode_;
            }
            // Storing the mode does not redraw; a caller must call Draw afterwards for the outline
            // to follow.
            set
            {
                viewMode_ = value;
            }
        }

        public Canvas Canvas
        {
            get
            {
                return viewCanvas_;
            }
            // Views are always detached from the old canvas before the field changes, because
            // RemoveViewsFromCanvas only ever looks at viewCanvas_. Assigning null detaches them
            // and leaves them unattached.
            set
            {
                if (value != null)
                {
                    RemoveViewsFromCanvas(ViewType.LeftSide);
                    RemoveViewsFromCanvas(ViewType.RightSide);
                    RemoveViewsFromCanvas(ViewType.Binding);
                    viewCanvas_ = value;
                    AddViewsToCanvas(ViewType.LeftSide);
                    AddViewsToCanvas(ViewType.RightSide);
                    AddViewsToCanvas(ViewType.Binding);
                }
                else
                {
                    RemoveViewsFromCanvas(ViewType.LeftSide);
                    RemoveViewsFromCanvas(ViewType.RightSide);
                    RemoveViewsFromCanvas(ViewType.Binding);
                    viewCanvas_ = null;
                }
            }
        }

        public Brush VertexBrush
        {
            get
            {
                return viewVertexBrush_;
            }
            // Each brush setter redraws at once. In the shown drawing code only LineBrush is read,
            // both for the binding line and for the polyline.
            set
            {
                viewVertexBrush_ = value;
                this.Draw();
            }
        }

        public Brush LineBrush
        {
            get
            {
                return viewLineBrush_;
            }
            set
            {
                viewLineBrush_ = value;
                this.Draw();
            }
        }

        public Brush BindingBrush
        {
            get
            {
                return viewBindingBrush_;
            }
            set
            {
                viewBindingBrush_ = value;
                this.Draw();
            }
        }

        //-----------------------------
        // Function of interface IBookShape.
        //-----------------------------
        public PreviewBothBookShape()
        {
        }

        /// <summary>
        /// Multiplies every stored point in place. For example, a point at (100, 50) with factors 2
        /// and 0.5 becomes (200, 25). The spine points are recomputed from the scaled sides.
        /// </summary>
        public void Scale(double factorX, double factorY)
        {
            // Returns without scaling unless both page arrays are set, so a half-built shape keeps
            // its points.
            if (leftControlPoints_ == null)
            {
                return;
            }
            if (rightControlPoints_ == null)
            {
                return;
            }

            // Point is a struct, so the element is copied, changed and written back. Changing a
            // copy alone would not alter the array.
            for (int i = 0; i < leftControlPoints_.Length; i++)
            {
                Point point = leftControlPoints_[i];
                point.X *= factorX;
                point.Y *= factorY;
                leftControlPoints_[i] = point;
            }
            for (int i = 0; i < rightControlPoints_.Length; i++)
            {
                Point point = rightControlPoints_[i];
                point.X *= factorX;
                point.Y *= factorY;
                rightControlPoints_[i] = point;
            }
            UpdateBindingPoints();
            this.Draw();
        }

        public int HitTest(Point point, int excludeIndex = -1)
        {
            return -1;
        }

        public bool IsCornerPoint(int index)
        {
            return false;
        }

        public bool MovePoint(int index, Point point)
        {
            return false;
        }

        public bool Move(Point point)
        {
            return true;
        }

        /// <summary>
        /// Returns false and leaves the offset unchanged until both page arrays exist. Otherwise it
        /// stores left and top and redraws.
        /// </summary>
        public bool OffsetCanvasPosition(double left, double top)
        {
            if (leftControlPoints_ == null)
            {
                return false;
            }
            if (rightControlPoints_ == null)
            {
                return false;
            }

            viewOffsetCanvasPosition_.X = left;
            viewOffsetCanvasPosition_.Y = top;
            Draw();
            return true;
        }

        public void Draw()
        {
            DrawLines();
        }

        /// <summary>
        /// Applies to the binding line and the polyline only. Hidden views drop to z-index 0, and
        /// shown views go back to 1, the value CreateViews gives them.
        /// </summary>
        public void Show(bool isShow)
        {
            Visibility visibility = Visibility.Hidden;
            int controlZIndex = 0;

            if (isShow)
            {
                visibility = Visibility.Visible;
                controlZIndex = 1;
            }

            if (viewBindingLine_ != null)
            {
                viewBindingLine_.Visibility = visibility;
                Panel.SetZIndex(viewBindingLine_, controlZIndex);
            }
            if (viewShapePolyline_ != null)
            {
                viewShapePolyline_.Visibility = visibility;
                Panel.SetZIndex(viewShapePolyline_, controlZIndex);
            }
            isShow_ = isShow;
        }

        /// <summary>
        /// Detaches the views before dropping the references, because detaching needs both the
        /// canvas and the elements. Clears the points so later Draw, Scale and OffsetCanvasPosition
        /// calls return early. BindingBrush and the view mode keep their values.
        /// </summary>
        public void Clear()
        {
            RemoveViewsFromCanvas(ViewType.LeftSide);
            RemoveViewsFromCanvas(ViewType.RightSide);
            RemoveViewsFromCanvas(ViewType.Binding);
            ClearViews(ViewType.LeftSide);
            ClearViews(ViewType.RightSide);
            ClearViews(ViewType.Binding);
            viewCanvas_ = null;
            viewVertexBrush_ = Brushes.Black;
            viewLineBrush_ = Brushes.Black;

            leftControlPoints_ = null;
            rightControlPoints_ = null;
        }

        /// <summary>
        /// Uses the last top point of the left page, the first point of the right page, and bottom
        /// indices 16 on the left and 31 on the right. Callers must make sure both arrays are
        /// non-null, since only their lengths are checked here.
        /// </summary>
        private void UpdateBindingPoints()
        {
            if ((leftControlPoints_.Length > 0) && (rightControlPoints_.Length > 0))
            {
                // Computes the midpoint X as the smaller X plus half the gap. With left X = 100
                // and right X = 140: offset 100, plus 40 / 2 = 120. Swapping the two values gives
                // the same 120. Y is a plain average.
                double offset = leftControlPoints_[CONTROL_POINT_TOP_END].X < rightControlPoints_[0].X ? leftControlPoints_[CONTROL_POINT_TOP_END].X : rightControlPoints_[0].X;
                bindingPoints_[0].X = offset + (Math.Abs(rightControlPoints_[0].X - leftControlPoints_[CONTROL_POINT_TOP_END].X) / 2.0);
                bindingPoints_[0].Y = (rightControlPoints_[0].Y + leftControlPoints_[CONTROL_POINT_TOP_END].Y) / 2.0;

                // Repeats the top-edge calculation for the bottom end. It pairs left index 16 with
                // right index 31, the two bottom points that meet at the binding.
                offset = leftControlPoints_[CONTROL_POINT_BOTTOM_START].X < rightControlPoints_[CONTROL_POINT_BOTTOM_END].X ? leftControlPoints_[CONTROL_POINT_BOTTOM_START].X : rightControlPoints_[CONTROL_POINT_BOTTOM_END].X;
                bindingPoints_[1].X = offset + (Math.Abs(rightControlPoints_[CONTROL_POINT_BOTTOM_END].X - leftControlPoints_[CONTROL_POINT_BOTTOM_START].X) / 2.0);
                bindingPoints_[1].Y = (rightControlPoints_[CONTROL_POINT_BOTTOM_END].Y + leftControlPoints_[CONTROL_POINT_BOTTOM_START].Y) / 2.0;
            }
        }

        /// <summary>
        /// Rebuilding always starts by detaching and dropping the old elements of that type, so a
        /// second call leaves no stale Line or Polyline on the canvas.
        /// </summary>
        private void CreateViews(ViewType type)
        {
            RemoveViewsFromCanvas(type);
            ClearViews(type);
            switch (type)
            {
                case ViewType.LeftSide:
                    {
                        Trace.Assert(leftControlPoints_.Length > 0);
                        AddViewsToCanvas(ViewType.LeftSide);
                        break;
                    }
                case ViewType.RightSide:
                    {
                        Trace.Assert(rightControlPoints_.Length > 0);
                        AddViewsToCanvas(ViewType.RightSide);
                        break;
                    }
                case ViewType.Binding:
                    {
                        // Builds a new Line and Polyline only when both pages have points.
                        // Otherwise the binding fields stay null after ClearViews, and DrawLines
                        // skips them.
                        if ((leftControlPoints_ != null) && (rightControlPoints_ != null))
                        {
                            if ((leftControlPoints_.Length > 0) && (rightControlPoints_.Length > 0))
                            {
                                UpdateBindingPoints();

                                // Both elements take the current LineBrush, a thickness of 4 and
                                // z-index 1. Show later toggles this z-index between 0 and 1.
                                Line binding = new Line();
                                binding.Stroke = viewLineBrush_;
                                binding.StrokeThickness = 4;
                                Panel.SetZIndex(binding, 1);
                                viewBindingLine_ = binding;

                                Polyline shape = new Polyline();
                                shape.Stroke = viewLineBrush_;
                                shape.StrokeThickness = 4;
                                Panel.SetZIndex(shape, 1);
                                viewShapePolyline_ = shape;
                                AddViewsToCanvas(ViewType.Binding);
                            }
                        }
                        break;
                    }
                default:
                    {
                        Trace.Assert(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Does nothing without a canvas. The Canvas setter calls it again after a canvas is
        /// assigned, so views built earlier get attached then.
        /// </summary>
        private void AddViewsToCanvas(ViewType type)
        {
            if (viewCanvas_ == null)
            {
                return;
            }

            switch (type)
            {
                case ViewType.LeftSide:
                    {
                        if (viewLeftSideLine_ == null)
                        {
                            return;
                        }
                        break;
                    }
                case ViewType.RightSide:
                    {
                        if (viewRightSideLine_ == null)
                        {
                            return;
                        }
                        break;
                    }
                case ViewType.Binding:
                    {
                        if (viewBindingLine_ == null)
                        {
                            return;
                        }
                        // Each element is checked with ViewHelper.IsChild before being added, so
                        // repeated calls from CreateViews and the Canvas setter do not add it
                        // twice.
                        if (!ViewHelper.IsChild<Line>(viewCanvas_, viewBindingLine_))
                        {
                            viewCanvas_.Children.Add(viewBindingLine_);
                        }
                        if (!ViewHelper.IsChild<Polyline>(viewCanvas_, viewShapePolyline_))
                        {
                            viewCanvas_.Children.Add(viewShapePolyline_);
                        }
                        break;
                    }
                default:
                    {
                        Trace.Assert(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Only the Binding case removes elements; the side cases own no elements in the shown
        /// code.
        /// </summary>
        private void RemoveViewsFromCanvas(ViewType type)
        {
            if (viewCanvas_ == null)
            {
                return;
            }

            switch (type)
            {
                case ViewType.Binding:
                    {
                        if (ViewHelper.IsChild<Line>(viewCanvas_, viewBindingLine_))
                        {
                            viewCanvas_.Children.Remove(viewBindingLine_);
                        }
                        if (ViewHelper.IsChild<Polyline>(viewCanvas_, viewShapePolyline_))
                        {
                            viewCanvas_.Children.Remove(viewShapePolyline_);
                        }
                        break;
                    }
                case ViewType.LeftSide:
                case ViewType.RightSide:
                    {
                        break;
                    }
                default:
                    {
                        Trace.Assert(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Drops the references without touching the canvas, so callers run RemoveViewsFromCanvas
        /// first, as CreateViews and Clear do. Otherwise the old elements would stay on the canvas
        /// with nothing pointing at them.
        /// </summary>
        private void ClearViews(ViewType type)
        {
            switch (type)
            {
                case ViewType.Binding:
                    {
                        viewBindingLine_ = null;

                        if (viewShapePolyline_ != null)
                        {
                            // Empties the polyline's point collection before the reference is
                            // dropped.
                            viewShapePolyline_.Points = null;
                            viewShapePolyline_ = null;
                        }
                        break;
                    }
                case ViewType.LeftSide:
                case ViewType.RightSide:
                    {
                        break;
                    }
                default:
                    {
                        Trace.Assert(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns early unless both page arrays are set, because every mode below indexes into
        /// both arrays and bindingPoints_.
        /// </summary>
        private void DrawLines()
        {
            if (leftControlPoints_ == null)
            {
                return;
            }
            if (rightControlPoints_ == null)
            {
                return;
            }

            if (viewBindingLine_ != null)
            {
                // The binding line keeps its previous geometry while the mode is Unknown, but the
                // polyline below is still cleared in that case.
                if (viewMode_ != ViewMode.Unknown)
                {
                    viewBindingLine_.Stroke = LineBrush;
                    viewBindingLine_.X1 = bindingPoints_[0].X;
                    viewBindingLine_.Y1 = bindingPoints_[0].Y;
                    viewBindingLine_.X2 = bindingPoints_[1].X;
                    viewBindingLine_.Y2 = bindingPoints_[1].Y;
                }
            }
            if (viewShapePolyline_ != null)
            {
                PointCollection points = null;

                switch (viewMode_)
                {
                    // Walks the left top edge, drops down the binding line from top to bottom,
                    // walks the left bottom edge, then repeats left point 0 to close the loop.
                    // That makes 35 points.
                    case ViewMode.LeftSide:
                        {
                            points = new PointCollection();
                            for (int i = CONTROL_POINT_TOP_START; i <= CONTROL_POINT_TOP_END; i++)
                            {
                                points.Add(leftControlPoints_[i]);
                            }
                            points.Add(bindingPoints_[0]);
                            points.Add(bindingPoints_[1]);
                            for (int i = CONTROL_POINT_BOTTOM_START; i <= CONTROL_POINT_BOTTOM_END; i++)
                            {
                                points.Add(leftControlPoints_[i]);
                            }
                            points.Add(leftControlPoints_[0]);
                            break;
                        }
                    // Starts and ends at the top binding point, going through the right top edge,
                    // the right bottom edge and the bottom binding point. That makes 35 points,
                    // drawn as a closed outline.
                    case ViewMode.RightSide:
                        {
                            points = new PointCollection();
                            points.Add(bindingPoints_[0]);
                            for (int i = CONTROL_POINT_TOP_START; i <= CONTROL_POINT_TOP_END; i++)
                            {
                                points.Add(rightControlPoints_[i]);
                            }
                            for (int i = CONTROL_POINT_BOTTOM_START; i <= CONTROL_POINT_BOTTOM_END; i++)
                            {
                                points.Add(rightControlPoints_[i]);
                            }
                            points.Add(bindingPoints_[1]);
                            points.Add(bindingPoints_[0]);
                            break;
                        }
                    // Traces both pages as one loop: the left top edge, the top binding point, the
                    // right top and bottom edges, the bottom binding point, the left bottom edge,
                    // then back to left point 0. That makes 67 points.
                    case ViewMode.Both:
                        {
                            points = new PointCollection();
                            for (int i = CONTROL_POINT_TOP_START; i <= CONTROL_POINT_TOP_END; i++)
                            {
                                points.Add(leftControlPoints_[i]);
                            }
                            points.Add(bindingPoints_[0]);
                            for (int i = CONTROL_POINT_TOP_START; i <= CONTROL_POINT_TOP_END; i++)
                            {
                                points.Add(rightControlPoints_[i]);
                            }
                            for (int i = CONTROL_POINT_BOTTOM_START; i <= CONTROL_POINT_BOTTOM_END; i++)
                            {
                                points.Add(rightControlPoints_[i]);
                            }
                            points.Add(bindingPoints_[1]);
                            for (int i = CONTROL_POINT_BOTTOM_START; i <= CONTROL_POINT_BOTTOM_END; i++)
                            {
                                points.Add(leftControlPoints_[i]);
                            }
                            points.Add(leftControlPoints_[0]);
                            break;
                        }
                    // Leaves points null, so the assignment below removes any outline drawn
                    // earlier.
                    case ViewMode.Unknown:
                        {
                            break;
                        }
                }

                // The stroke is set again on every draw, so a LineBrush change appears on the next
                // Draw even for views built with an older brush.
                viewShapePolyline_.Stroke = LineBrush;
                viewShapePolyline_.Points = points;
            }
        }
    }
}
