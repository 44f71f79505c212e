/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace SWANApplication.Views
{
    /// <summary>
    /// InsertionCursor.xaml の相互作用ロジック
    /// </summary>
    public partial class InsertionCursor : UserControl
    {
        public InsertionCursor()
        {
            InitializeComponent();
        }
    }
}
