/*
 * Keeps the control points of a one-side binding outline and mirrors them as WPF shapes on a
 * canvas: two polylines, two straight side lines joining them, and four corner circles. The point
 * array is split at N/2, indexes 0, mid-1, mid and N-1 are the corners, and the points between
 * each corner pair form one polyline. Setting Points rebuilds the shapes, and HitTest finds the
 * corner or line point under the cursor. Repeated MovePoint calls then drag that point against a
 * snapshot taken when the drag starts. Every change ends in Draw, which moves the circles and
 * trims the lines where they meet the corners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SWANApplication
{
    /// <summary>
    /// 片綴じ製本図形クラス
    /// </summary>
    public class OneSideBookShape : IBookShape
    {
        /// <summary>
        /// 移動点種別
        /// </summary>
        private enum MOVING_POINT
        {
            NONE,
            POINT_OF_CORNER,
            POINT_OF_LINE
        }

        // 制御点配列
        private Point[] controlPoints_ = null;
        /// <summary>
        /// Setting copies the points, derives the corner indexes from the length and recreates all
        /// shapes. Any drag in progress is dropped because its snapshot no longer matches the
        /// points.
        /// </summary>
        public Point[] Points
        {
            get
            {
                return controlPoints_;
            }
            set
            {
                Trace.Assert((value.Length >= 4));

                // An empty array goes through Clear, which drops the points and shapes, but the
                // canvas reference is put back, so a later assignment draws on the same canvas
                // again.
                if (0 < value.Length) {
                    controlPoints_ = new Point[value.Length];
                    for (int i = 0; i < controlPoints_.Length; i++) {
                        controlPoints_[i].X = value[i].X;
                        controlPoints_[i].Y = value[i].Y;
                    }

                    // With 8 points mid is 4 and the corners are 0, 3, 4 and 7, so points 1–2 and
                    // 5–6 are line points.
                    int mid = value.Length / 2;
                    cornerIndexes_ = new int[4] { 0, mid - 1, mid, value.Length - 1 };

                    CreateViews();
                }
                else {
                    Canvas ptivot = viewCanvas_;
                    Clear();
                    viewCanvas_ = ptivot;
                }

                movingPointType_ = MOVING_POINT.NONE;
                prevControlPoints_ = null;
            }
        }

        // 表示スケール
        private double pointScaleWidth_ = 0f;
        private double pointScaleHeight_ = 0f;
        /// <summary>
        /// While a canvas is attached, the getter overwrites the cached value with the canvas
        /// Width, which is NaN if the canvas has no explicit width; a set value only lasts while no
        /// canvas is attached.
        /// </summary>
        public double PointScaleWidth
        {
            get 
            {
                if (viewCanvas_ != null) pointScaleWidth_ = viewCanvas_.Width;
                return pointScaleWidth_; 
            }
            set { pointScaleWidth_ = value; }
        }
        /// <summary>
        /// Same rule as PointScaleWidth, using the canvas Height.
        /// </summary>
        public double PointScaleHeight
        {
            get 
            {
                if (viewCanvas_ != null) pointScaleHeight_ = viewCanvas_.Height; 
                return pointScaleHeight_; 
            }
            set { pointScaleHeight_ = value; }
        }

        /// <summary>
        /// 四隅点の円の大きさ・結合部分線の当たり判定の幅
        /// </summary>
        private const double cornerSize = 15d;
        /// <summary>
        /// 始点・終点の点の線幅
        /// </summary>
        private const double cornerThickness = 4d;
        /// <summary>
        /// 線の幅
        /// </summary>
        private const double lineThickness = 4d;

        /// <summary>
        /// Number of neighbours on each side of a dragged line point that follow it, so up to nine
        /// points move together, weighted by getMovePointAffect.
        /// </summary>
        private const int MOVE_POINT_AFFECT_RANGE = 4;

        #region --- Viewオブジェクト ---


        /// <summary>
        /// Viewであるキャンバス
        /// </summary>
        private Canvas viewCanvas_ = null;
        /// <summary>
        /// A new canvas first has the shapes taken off the old one, since a WPF element can belong
        /// to only one panel, then receives them; null only detaches them. Nothing is redrawn here.
        /// </summary>
        public Canvas Canvas
        {
            get
            {
                return viewCanvas_;
            }
            set
            {
                if (value != null) {    //キャンバスを設定する場合
                    RemoveViewsFromCanvas();
                    viewCanvas_ = value;
                    AddViewsToCanvas();
                }
                else {  //キャンバスをはずす場合
                    RemoveViewsFromCanvas();
                    viewCanvas_ = null;
                }
            }
        }

        /// <summary>
        /// Four corner circles, in the same order as cornerIndexes_.
        /// </summary>
        private System.Collections.Generic.List<Ellipse> viewVertexList_ = new System.Collections.Generic.List<Ellipse>(4);

        /// <summary>
        /// Index 0 joins the last point to point 0, index 1 joins point mid-1 to point mid.
        /// </summary>
        private List<Line> viewSideLines_ = new List<Line>(2);

        /// <summary>
        /// Index 0 draws points 0..mid-1 and index 1 draws points mid..N-1; HitTest uses their
        /// rendered geometry.
        /// </summary>
        private List<Polyline> viewTBLines_ = new List<Polyline>(2);

        private Brush viewVertexBrush_ = Brushes.Black;
        /// <summary>
        /// Each brush setter calls Draw at once, so the new colour shows without another call.
        /// </summary>
        public Brush VertexBrush
        {
            get{ return viewVertexBrush_; }
            set{ viewVertexBrush_ = value; Draw(); }
        }

        private Brush viewLineBrush_ = Brushes.Black;
        public Brush LineBrush
        {
            get { return viewLineBrush_; }
            set { viewLineBrush_ = value; Draw(); }
        }

        private Brush viewBindingBrush_ = Brushes.Black;
        public Brush BindingBrush
        {
            get { return viewBindingBrush_; }
            set { viewBindingBrush_ = value; Draw(); }
        }

        #endregion

        #region --- 操作対象 ---

        /// <summary>
        /// 四隅点の制御点群のインデックス群（配列は順に[左上, 左下, 右下, 右上]を示す）
        /// </summary>
        private int[] cornerIndexes_ = null;

        /// <summary>
        /// 移動点種別：NONE = 操作なし, POINT_OF_CORNER = 四隅点の制御点, POINT_OF_LINE = 結合部分線の制御点
        /// </summary>
        private MOVING_POINT movingPointType_ = MOVING_POINT.NONE;
        /// <summary>
        /// 移動を開始した移動点インデックス（POINT_OF_LINE操作時のcontrolPoints_におけるインデックス）
        /// </summary>
        private int movingPointIndex_ = -1;

        /// <summary>
        /// 移動開始時制御点配列
        /// </summary>
        private Point[] prevControlPoints_ = null;
        /// <summary>
        /// POINT_OF_LINE操作開始時の回転後の縦座標
        /// </summary>
        private double movingStartOrdinate_ = 0D;

        #endregion //--- 操作対象 ---


        #region --- 表裏双方向フラグ ---

        /// <summary>
        /// 表裏双方向に製本する場合のフラグ
        /// </summary>
        bool forBoth_ = false;
        public bool ForBoth
        {
            set { forBoth_ = value; }
        }

        #endregion

        #region --- 操作時数値 ---

        /// <summary>
        /// 「POINT_OF_LINE操作」での点移動の影響度キャッシュ配列
        /// </summary>
        private double[] movePointAffectCache = null;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OneSideBookShape()
        {
        }

        /// <summary>
        /// 拡大・縮小
        /// </summary>
        public void Scale(double factorX, double factorY)
        {
            // Scales about the canvas origin; the shapes change only on the next Draw.
            if (controlPoints_ == null) return;

            for (int i = 0; i < controlPoints_.Length; i++)
            {
                Point p = controlPoints_[i];
                p.X *= factorX;
                p.Y *= factorY;
                controlPoints_[i] = p;
            }

            // A drag's saved starting points are of the old scale, so the drag state ends here.
            movingPointType_ = MOVING_POINT.NONE;
            prevControlPoints_ = null;
        }

        /// <summary>
        /// 制御点の特定
        /// <param name="point">位置</param>
        /// <returns>制御点のインデックス（見つからなかったら-1）</returns>
        /// </summary>
        public int HitTest(Point point, int excludeIndex = -1)
        {
            if (controlPoints_ != null)
            {
                double dx, dy;

                // 四隅点の当たり判定
                const double HIT_SIZE2 = 7.5d * 7.5d;
                // Corners are tested first, with radius 7.5 (half the circle size), so a corner
                // wins over a line point under the same cursor.
                for (int i = 0; i < 4; i++)
                {
                    int n = cornerIndexes_[i];
                    var cp = controlPoints_[n];

                    dx = point.X - cp.X;
                    dy = point.Y - cp.Y;
                    if (dx * dx + dy * dy <= HIT_SIZE2)
                    {
                        // A corner equal to excludeIndex is passed over, so another corner
                        // underneath it can be found.
                        if (excludeIndex == -1 || excludeIndex != n)
                        {
                            return n;
                        }
                    }
                }
                // When an exclusion is given, only corners are searched and line points are never
                // returned.
                if (excludeIndex != -1)
                {
                    return -1;
                }

                // Line points are found by testing the stroke of the drawn polylines with a pen 15
                // wide, so the cursor must lie within about 7.5 of the trimmed line as last
                // rendered.
                Pen testPen = new Pen(Brushes.Black, cornerSize);
                for (int i = 0; i < 2; i++)
                {
                    if (viewTBLines_[i].RenderedGeometry.StrokeContains(testPen, point))
                    {
                        // Polyline 0 runs between corners 0 and 1, polyline 1 between corners 2
                        // and 3.
                        int indexes = i == 0 ? 0 : 2;
                        Point pointA = controlPoints_[cornerIndexes_[indexes]], pointB = controlPoints_[cornerIndexes_[indexes + 1]];

                        Matrix mtx = new Matrix();
                        double radian = Math.Atan2(pointB.Y - pointA.Y, pointB.X - pointA.X);
                        // Rotating back by the corner-to-corner angle turns distance along the
                        // line into the X coordinate, so the points can be compared by X alone.
                        mtx.RotateAt(-radian * 180 / Math.PI, pointA.X, pointA.Y);

                        double lineOrdinate = mtx.Transform(point).X;
                        int matchIndex = -1;
                        double matchDistance = double.MaxValue;
                        // Scans the points strictly between the two corners and stops once the
                        // distance stops shrinking, which assumes they are ordered along the line.
                        // With projected X values 10, 20, 30 and a click at 22, the distances are
                        // 12, 2, 8, so the middle point is returned.
                        for (int n = cornerIndexes_[indexes] + 1, e = cornerIndexes_[indexes + 1], j = n; j < e; j++)
                        {
                            double ordinate = mtx.Transform(controlPoints_[j]).X;
                            double distance = Math.Abs(lineOrdinate - ordinate);
                            if(!(distance < matchDistance)) break;
                            matchIndex = j;
                            matchDistance = distance;
                        }
                        // Stays -1 when a half has no points between its corners, as with four
                        // points in all.
                        return matchIndex;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 四隅点の制御点か否かの判定
        /// </summary>
        /// <param name="index">制御点のインデックス</param>
        public bool IsCornerPoint(int index)
        {
            bool ret = false;
            if (controlPoints_ != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    int sweepIndex = cornerIndexes_[i];
                    if (sweepIndex == index)
                    {
                        ret = true; break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns false only when no points are set or the index is out of range; otherwise it
        /// moves the point, redraws and returns true. Both kinds of drag measure from
        /// prevControlPoints_, the snapshot taken at drag start, so repeated calls do not add up
        /// errors.
        /// </summary>
        public bool MovePoint(int index, Point point)
        {
            if (index < 0 || controlPoints_ == null || controlPoints_.Length <= index)
            {
                return false;
            }

            int cornerListIndex = Array.IndexOf(cornerIndexes_, index);

            if (0 <= cornerListIndex)  //四隅点の制御点
            {
                // The snapshot is taken only when the drag type changes. Later corner moves keep
                // comparing to the same starting shape until Points is set, Scale is called or a
                // line drag starts.
                if (movingPointType_ != MOVING_POINT.POINT_OF_CORNER)
                {
                    prevControlPoints_ = controlPoints_.Clone() as Point[];
                    movingPointType_ = MOVING_POINT.POINT_OF_CORNER;
                }

                {
                    // XOR with 1 pairs corner 0 with 1 and corner 2 with 3, the two ends of one
                    // polyline. The partner corner stays where it is now and serves as the pivot.
                    int oppositeCornerIndex = cornerListIndex ^ 1;
                    int oppositeControlIndex = cornerIndexes_[oppositeCornerIndex];
                    int controlIndex = cornerIndexes_[cornerListIndex];

                    Point oppositePoint = controlPoints_[oppositeControlIndex];
                    Vector submittedVec = point - oppositePoint;
                    double submittedLen = submittedVec.Length;

                    Point prevOppositePoint = prevControlPoints_[oppositeControlIndex];
                    Point prevPoint = prevControlPoints_[controlIndex];
                    Vector originalVec = prevPoint - prevOppositePoint;
                    double originalLen = originalVec.Length;

                    // The snapshot vector from pivot to corner is rotated and scaled onto the new
                    // one; going from (100,0) to (0,200) gives angle 90 and scale 2.
                    double scale = submittedLen / originalLen;
                    double angle = Vector.AngleBetween(originalVec, submittedVec);

                    // The steps are applied in this order: move the old pivot to the origin,
                    // rotate, scale, then move to the current pivot. In the example, a point 50
                    // right of the old pivot ends 100 below the new one, since WPF's Y axis points
                    // down.
                    Matrix mtx = new Matrix();
                    mtx.Translate(-prevOppositePoint.X, -prevOppositePoint.Y);
                    mtx.Rotate(angle);
                    mtx.Scale(scale, scale);
                    mtx.Translate(oppositePoint.X, oppositePoint.Y);

                    // Only the inner points of that half are transformed. The moved corner is set
                    // after the branch, and the other half stays unchanged.
                    int begin = cornerListIndex <= 1 
                        ? 1 : (controlPoints_.Length / 2 + 1);
                    int end = cornerListIndex <= 1 
                        ? (controlPoints_.Length / 2 - 1) : (controlPoints_.Length - 1);
                    for (int i = begin; i < end; i++) {
                        controlPoints_[i] = mtx.Transform(prevControlPoints_[i]);
                    }
                }
            }
            else  //結合部分線の制御点
            {
                // A line point below N/2 belongs to polyline 0, any other to polyline 1; that
                // polyline's two corners form the baseline.
                cornerListIndex = index < (controlPoints_.Length / 2) ? 0 : 2;
                int oppositeControlIndex = cornerIndexes_[cornerListIndex], controlIndex = cornerIndexes_[cornerListIndex + 1];

                Point basePoint = controlPoints_[oppositeControlIndex];
                Point basePoint2 = controlPoints_[controlIndex];
                Vector baseLine = basePoint - basePoint2;

                // Rotating about basePoint by the angle from the baseline to (basePoint.X, 0)
                // lines the baseline up with the horizontal. The rotated Y then measures how far
                // the cursor lies across the baseline.
                double angle = Vector.AngleBetween(baseLine, new Vector(basePoint.X, 0));

                Matrix mtx = new Matrix();
                mtx.RotateAt(angle, basePoint.X, basePoint.Y);

                double ordinate = mtx.Transform(point).Y;

                // A new snapshot and start ordinate are taken when a line drag begins or switches
                // to another point.
                if (movingPointType_ != MOVING_POINT.POINT_OF_LINE 
                    || movingPointIndex_ != index)
                {
                    prevControlPoints_ = controlPoints_.Clone() as Point[];
                    movingPointType_ = MOVING_POINT.POINT_OF_LINE;
                    movingPointIndex_ = index;
                    movingStartOrdinate_ = ordinate;
                }

                // Only the offset across the baseline since the drag began is kept, and rotating
                // (0, offset) back puts it in canvas coordinates. Movement along the baseline is
                // therefore ignored.
                double supplyMoveOrdinate = ordinate - movingStartOrdinate_;

                mtx.SetIdentity();
                mtx.RotateAt(-angle, basePoint.X, basePoint.Y);
                Vector diff = mtx.Transform(new Vector(0D, supplyMoveOrdinate));

                point = prevControlPoints_[index] + diff;

                int begin = cornerListIndex <= 1 
                    ? 1 : (controlPoints_.Length / 2 + 1);
                int end = cornerListIndex <= 1 
                    ? (controlPoints_.Length / 2 - 1) : controlPoints_.Length - 1;

                // Neighbours within 4 indexes move by a weighted share of the offset, clipped to
                // the inner points so corners never move. With 20 points and index 3, the loop
                // covers 1 to 7.
                end = Math.Min(end, index + MOVE_POINT_AFFECT_RANGE + 1);
                for (int i = Math.Max(index - MOVE_POINT_AFFECT_RANGE, begin); i < end; i++) {
                    controlPoints_[i] = prevControlPoints_[i] + getMovePointAffect(i - index) * diff;
                }
            }

            // For a corner this puts it exactly at the cursor; for a line point, at the snapshot
            // plus the perpendicular offset.
            controlPoints_[index].X = point.X;
            controlPoints_[index].Y = point.Y;

            Draw();

            return true;
        }

        /// <summary>
        /// 「POINT_OF_LINE操作」での点移動の影響度計算関数（区間：［－範囲、＋範囲］）
        /// </summary>
        /// <param name="x">移動点からの相対インデックス</param>
        /// <returns>0（作用無し）～1（移動点と同じ移動量）を返却します。この関数のプロファイルは、半周期余弦のオフセット倍処理とします。</returns>
        private double getMovePointAffect(int x)
        {
            if (!(-MOVE_POINT_AFFECT_RANGE <= x && x <= MOVE_POINT_AFFECT_RANGE))
            {
                return 0.0;
            }

            // The nine weights (1 + cos(πk/4)) / 2 for k = -4..4 are built once: 0, 0.146, 0.5,
            // 0.854, 1, 0.854, 0.5, 0.146, 0. The dragged point moves fully and the pull fades to
            // nothing at distance 4.
            if (movePointAffectCache == null)
            {
                movePointAffectCache = new double[MOVE_POINT_AFFECT_RANGE * 2 + 1];
                for (int i = 0; i <= movePointAffectCache.Length - 1; ++i)
                {
                    movePointAffectCache[i] 
                        = (1.0 
                            + Math.Cos(Math.PI * (i - MOVE_POINT_AFFECT_RANGE)
                                        / MOVE_POINT_AFFECT_RANGE)
                           ) / 2.0;
                }
            }

            return movePointAffectCache[x + MOVE_POINT_AFFECT_RANGE];
        }

        public bool Move(Point point)
        {
            return true;
        }

        /// <summary>
        /// モデルからのView情報の更新
        /// </summary>
        public void Draw()
        {
            DrawVertexes();
            DrawLines();
        }

        /// <summary>
        /// 製本線描画表示切換え
        /// </summary>
        /// <param name="isShow">表示可否</param>
        public void Show(bool isShow)
        {
            // Showing also calls Draw, which may hide a side line again when it is too short to
            // trim.
            if (isShow)
            {
                foreach (var sl in viewSideLines_)
                {
                    sl.Visibility = Visibility.Visible;
                }
                foreach (var ml in viewTBLines_)
                {
                    ml.Visibility = Visibility.Visible;
                }
                foreach (var v in viewVertexList_)
                {
                    v.Visibility = Visibility.Visible;
                }
                this.Draw();
            }
            else
            {
                foreach (var sl in viewSideLines_)
                {
                    sl.Visibility = Visibility.Hidden;
                }
                foreach (var ml in viewTBLines_)
                {
                    ml.Visibility = Visibility.Hidden;
                }
                foreach (var v in viewVertexList_)
                {
                    v.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 表示を全消去
        /// </summary>
        public void Clear()
        {
            // Shapes leave the canvas before the lists are emptied; in the other order they would
            // stay on it with nothing left to remove them.
            RemoveViewsFromCanvas();
            viewVertexList_.Clear();
            viewSideLines_.Clear();
            viewTBLines_.Clear();
            this.Canvas = null;
            viewVertexBrush_ = Brushes.Black;
            viewLineBrush_ = Brushes.Black;

            //最後に
            controlPoints_ = null;
        }

        /// <summary>
        /// 新規オブジェクト作成
        /// </summary>
        private void CreateViews()
        {
            Trace.Assert((controlPoints_.Length > 0));

            // Old shapes are removed first, so setting Points again leaves no stale shapes on the
            // canvas.
            RemoveViewsFromCanvas();

            viewVertexList_.Clear();
            viewSideLines_.Clear();
            viewTBLines_.Clear();

            // There are always two side lines, two polylines and four circles, whatever the point
            // count; positions come only from Draw.
            for (int i = 0; i < 2; i++)
            {
                Line line = new Line();
                line.StrokeThickness = lineThickness;
                viewSideLines_.Add(line);
            }
            for (int i = 0; i < 2; i++)
            {
                Polyline polyline = new Polyline();
                polyline.StrokeThickness = lineThickness;
                viewTBLines_.Add(polyline);
            }
            for (int i = 0; i < 4; ++i)
            {
                Ellipse ellipse = new Ellipse();
                ellipse.Width = cornerSize;
                ellipse.Height = cornerSize;
                ellipse.StrokeThickness = cornerThickness;
                viewVertexList_.Add(ellipse);
            }

            AddViewsToCanvas();
        }

        /// <summary>
        /// キャンバスにオブジェクト挿入
        /// </summary>
        private void AddViewsToCanvas()
        {
            if (viewCanvas_ != null)
            {
                foreach (var sl in viewSideLines_)
                {
                    viewCanvas_.Children.Add(sl);
                    // Lines get Z-index 1 and circles 2, so the corner circles draw over the
                    // lines.
                    Panel.SetZIndex(sl, 1);
                }
                foreach (var ml in viewTBLines_)
                {
                    viewCanvas_.Children.Add(ml);
                    Panel.SetZIndex(ml, 1);
                }
                foreach (var v in viewVertexList_)
                {
                    viewCanvas_.Children.Add(v);
                    Panel.SetZIndex(v, 2);
                }
            }
        }

        /// <summary>
        /// キャンバスからオブジェクト除去
        /// </summary>
        private void RemoveViewsFromCanvas()
        {
            if (viewCanvas_ != null)
            {
                foreach (var sl in viewSideLines_)
                {
                    viewCanvas_.Children.Remove(sl);
                }
                foreach (var ml in viewTBLines_)
                {
                    viewCanvas_.Children.Remove(ml);
                }
                foreach (var v in viewVertexList_)
                {
                    viewCanvas_.Children.Remove(v);
                }
            }
        }

        /// <summary>
        /// 製本頂点の表示更新
        /// </summary>
        private void DrawVertexes()
        {
            if( controlPoints_ == null ) return;

            int mid = controlPoints_.Length / 2;
            // These are the same indexes as cornerIndexes_, recomputed from the current length.
            int[] cornerIndexes = new int[4] { 0, mid - 1, mid, controlPoints_.Length - 1 };

            for (int i = 0; i < 4; i++)
            {
                // With ForBoth set, circles 0 and 3 keep their last brush and position.
                if (( i != 0 && i != 3 ) || !this.forBoth_)
                {
                    int cpIndex = cornerIndexes[i];
                    Ellipse ep = viewVertexList_[i];

                    ep.Stroke = (i == 0 || i == 3 ? viewBindingBrush_ : viewVertexBrush_);

                    // Circles are placed by their top-left corner, so half the size is subtracted
                    // to centre them on the point.
                    double half = ep.Width / 2;
                    Canvas.SetLeft(ep, controlPoints_[cpIndex].X - half);
                    double halfH = ep.Height / 2;
                    Canvas.SetTop(ep, controlPoints_[cpIndex].Y - halfH);
                }
            }
        }

        /// <summary>
        /// 製本線の表示更新
        /// </summary>
        private void DrawLines()
        {
            if( controlPoints_ == null ) return;

            int mid = controlPoints_.Length / 2;
            double lenY = 5.5;

            PointCollection polygon = new PointCollection();

            var prevLead = controlPoints_.Last();
            bool isFirstPass = false;
            for (int i = 0; i < controlPoints_.Length; i++)
            {
                Point lead = controlPoints_[i];

                if (i == 0 && forBoth_)
                {
                    prevLead = lead;
                    isFirstPass = true;
                    continue;
                }

                if (i == 0 || i == mid)   //折線か否
                {
                    Line line = viewSideLines_[i == 0 ? 0 : 1];
                    line.Stroke = i == 0 ? viewBindingBrush_ :viewLineBrush_;
                    // Both ends are trimmed; a side of 3 × 5.5 = 16.5 or less is hidden instead.
                    if (!CutLineTerminal(ref prevLead, ref lead, 0x03, lenY))
                    {
                        line.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        line.X1 = prevLead.X;
                        line.Y1 = prevLead.Y;
                        line.X2 = lead.X;
                        line.Y2 = lead.Y;
                        line.Visibility = Visibility.Visible;
                    }

                    // The untrimmed point starts the next segment, and isFirstPass marks that this
                    // segment begins at a corner.
                    prevLead = controlPoints_[i];
                    isFirstPass = true;

                    continue;
                }

                // The first segment after a corner has its start trimmed. If it is 5.5 or shorter,
                // the point is skipped and prevLead stays at the corner for the next point.
                if (isFirstPass && i != mid - 1 && i != controlPoints_.Length - 1)
                {
                    if (!CutLineTerminal(ref prevLead, ref lead, 0x01, lenY))
                    {
                        continue;
                    }
                    isFirstPass = false;
                }

                polygon.Add(prevLead);

                // At the last point of a half, the end is trimmed too, or both ends if nothing was
                // trimmed yet. The end is added only if long enough, and the collected points
                // become that half's polyline.
                if (i == mid - 1 || i == controlPoints_.Length - 1)
                {
                    if (CutLineTerminal(ref prevLead, ref lead, isFirstPass ? 0x03 : 0x02, lenY))
                    {
                        polygon.Add(lead);
                    }

                    Polyline polyline = viewTBLines_[i == mid - 1 ? 0 : 1];
                    polyline.Points = polygon;
                    polyline.Stroke = viewLineBrush_;
                    polygon = new PointCollection();
                }

                // Reset to the untrimmed point so a trim never carries into the next segment.
                prevLead = controlPoints_[i];
            }
        }

        /// <summary>
        /// 線を切り端する
        /// </summary>
        /// <param name="pt1">開始点</param>
        /// <param name="pt2">終了点</param>
        /// <param name="cutType">切り端種別：0b00（0X00）＝切らない、0b01（0X01）＝前端だけ切る、0b10（0X02）＝終端だけ切る、0b11（0X03）＝双方切る</param>
        /// <param name="cutLen">切る長さ</param>
        /// <returns>切る範囲内で２点目が足りなかった場合はfalseを返却します</returns>
        private bool CutLineTerminal(ref Point pt1, ref Point pt2, int cutType, double cutLen)
        {
            // Only the low two bits count, and 0 leaves the points unchanged.
            cutType &= 0x03;
            if (cutType == 0x00)
            {
                return true;
            }

            double x1 = pt1.X, y1 = pt1.Y, x2 = pt2.X, y2 = pt2.Y;
            double x = x2 - x1, y = y2 - y1;

            double len = Math.Sqrt(x * x + y * y);
            // && binds tighter than ||, so trimming both ends needs len > 3 × cutLen, while one
            // end needs only len > cutLen. With cutLen 5.5, a segment 10 long can lose one end but
            // not both.
            if (len > cutLen * 3 || len > cutLen && cutType != 0x03)
            {
                // Each trimmed end moves cutLen along the segment toward the other point; on false
                // neither point changes.
                double factor = cutLen / len;
                double dx = x * factor, dy = y * factor;
                if ((cutType & 0x01) != 0x00) pt1 = new Point(x1 + dx, y1 + dy);
                if ((cutType & 0x02) != 0x00) pt2 = new Point(x2 - dx, y2 - dy);
                return true;
            }
            return false;
        }

    }
}
