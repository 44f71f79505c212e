using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO.Ports;

namespace SWANApplication 
{
    /// <summary>
    /// Drag preview drawn as a semi-transparent snapshot of the dragged element, centered under the
    /// cursor by a translate applied on top of the adorned element's transform.
    /// </summary>
    public class DragContentAdorner : ControlHostAdornerBase 
    {
        private TranslateTransform _translate; 
        private Point _elementOffset = new Point(); 
        private UIElement _child; 
        public DragContentAdorner(UIElement adornedElement, object draggedElement) : base(adornedElement) 
        { 
            // Set translate transform to move adorner on top of adorned element 
            _translate = new TranslateTransform() 
            { 
                X = 0, 
                Y = 0 
            }; 
            // Create adorner content as Rectangle with brush based on content element 
            VisualBrush brush = new VisualBrush( (Visual)draggedElement ) { Opacity = 0.7 }; 
            // Compute size of content 
            Rect bounds = VisualTreeHelper.GetDescendantBounds((Visual)draggedElement); 
            // The rectangle takes the dragged element's descendant bounds so the snapshot keeps
            // its size; the brush is set as fill rather than a visual child.
            Rectangle rect = new Rectangle() { Width = bounds.Width, Height = bounds.Height }; 
            rect.Fill = (Brush)brush; 
            // Define offset so adorner is centered under mouse cursor 
            _elementOffset.X = bounds.Width / 2; 
            // Half the size puts the cursor at the center: a 200 by 80 element gives an offset of
            // 100, 40.
            _elementOffset.Y = bounds.Height / 2; 
            // Store content element 
            _child = rect;
        }

        public void SetScreenPosition(Point screenPosition) 
        { 
            // Translate adorner to new location by updating transform object 
            Point pos = this.AdornedElement.PointFromScreen(screenPosition); 
            // Screen coordinates become adorned-element coordinates first, then the offset is
            // subtracted so the preview's center lands on the point.
            _translate.X = pos.X - _elementOffset.X; 
            _translate.Y = pos.Y - _elementOffset.Y; 
            // Request layout update of adorner 
            this.AdornerLayer.Update();
        }
        /// <summary>
        /// The only child is the rectangle; any index returns it, matching a child count of one.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }
        protected override int VisualChildrenCount 
        { 
            get { return 1; } 
        } 
        protected override Size MeasureOverride(Size finalSize) 
        { 
            _child.Measure(finalSize); 
            return _child.DesiredSize; 
        } 
        protected override Size ArrangeOverride(Size finalSize) 
        { 
            // The child is arranged at its own desired size from the origin; movement comes only
            // from the desired transform, not from arrangement.
            _child.Arrange(new Rect(_child.DesiredSize)); 
            return finalSize; 
        } 
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform) 
        { 
            // A fresh translate built from the current values is appended after the base
            // transform, so each layout update picks up the latest position.
            return new GeneralTransformGroup() 
            { 
                Children = { 
                    base.GetDesiredTransform(transform), 
                    new TranslateTransform(_translate.X, _translate.Y) 
                } 
            }; 
        }
    }
}
