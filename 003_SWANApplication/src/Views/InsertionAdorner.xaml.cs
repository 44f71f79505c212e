/*
 * Adorner showing one of three marker controls over an element, placed by an offset added to the
 * adorner's transform. The chosen control goes into the base class's Host, the adorner's only
 * visual child, which layout sizes to its desired size at the adorner's origin. SetScreenPosition
 * changes the offset and updates the adorner layer so the new GetDesiredTransform result is
 * applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SWANApplication.Views
{
    public class InsertionAdorner : ControlHostAdornerBase
    {
        public enum InsertionType
        {
            /// <summary>
            /// カーソルタイプ
            /// </summary>
            InsertionCursor,

            /// <summary>
            /// ドラッグオリジン
            /// </summary>
            DragOrigin,

            /// <summary>
            /// 「マウスカーソルのあったエレメントのフレーム表示」
            /// </summary>
            HoverFrame
        }

        private TranslateTransform _translate;
        private UIElement _child;

        public InsertionAdorner(InsertionType type, UIElement adornedElement, Point offset)
            : base(adornedElement)
        {
            _translate = new TranslateTransform
            {
                X = 0,
                Y = 0
            };

            // Any type other than InsertionCursor or DragOrigin gets a HoverFrame.
            if (type == InsertionType.InsertionCursor)
            {
                _child = new InsertionCursor();
            }
            else if (type == InsertionType.DragOrigin)
            {
                _child = new DragOrigin();
            }
            else
            {
                _child = new HoverFrame();
            }

            Host.Children.Add(_child);

            _translate.X = offset.X;
            _translate.Y = offset.Y;
        }

        public void SetScreenPosition(Point offset)
        {
            _translate.X = offset.X;
            _translate.Y = offset.Y;
            // The offset acts only through GetDesiredTransform, so the layer must query it again.
            AdornerLayer.Update();
        }

        /// <summary>
        /// Host is returned for any index, matching the single child reported by
        /// VisualChildrenCount.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return Host;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Size MeasureOverride(Size finalSize)
        {
            Host.Measure(finalSize);
            return Host.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The host, and the child in it, is always placed at the top-left of the adorner at
            // the child's desired size, and all positioning is left to the translate.
            Host.Arrange(new Rect(Host.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // _translate is attached to no visual. Its current X and Y are copied into a new
            // transform placed after the base one, so the offset applies in the adorner layer's
            // coordinates.
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_translate.X, _translate.Y));
            return result;
        }
    }
}
