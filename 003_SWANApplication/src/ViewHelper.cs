using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SWANApplication
{
    public static class ViewHelper
    {
        /// <summary>
        /// Whether the element is one of the panel's children. T names the kind of element the
        /// caller looks for.
        /// </summary>
        public static bool IsChild<T>(Panel panel, UIElement child) where T : UIElement
        {
            return child != null && panel.Children.Contains(child);
        }

        /// <summary>
        /// The first visual descendant of type T, depth first, or null.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = (child as T) ?? FindVisualChild<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
