/*
 * Code-behind for a user control defined entirely in XAML; it only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SWANApplication.Views
{
    /// <summary>
    /// HoverFrame.xaml の相互作用ロジック
    /// </summary>
    public partial class HoverFrame : UserControl
    {
        public HoverFrame()
        {
            InitializeComponent();
        }
    }
}
