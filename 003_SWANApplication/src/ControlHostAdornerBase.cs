using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SWANApplication
{
    /// <summary>
    /// Adorner that hosts one child in Host, its visual child. It adds itself to the adorner layer
    /// of the adorned element when created and removes itself in Detach.
    /// </summary>
    public class ControlHostAdornerBase : Adorner
    {
        public Grid Host { get; private set; }

        public AdornerLayer AdornerLayer { get; private set; }

        public ControlHostAdornerBase(UIElement adornedElement)
            : base(adornedElement)
        {
            Host = new Grid();
            AddVisualChild(Host);
            // The drag and drop under the adorner must still find the list items.
            IsHitTestVisible = false;
            AdornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
            AdornerLayer.Add(this);
        }

        public void Detach()
        {
            AdornerLayer.Remove(this);
        }
    }
}
