/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content and adds
 * nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SWANApplication.Views
{
    public partial class DragOrigin : UserControl
    {
        public DragOrigin()
        {
            InitializeComponent();
        }
    }
}
