using System.Windows.Controls;

namespace SWANApplication.Views
{
    public partial class CorrectPage : UserControl
    {
        public CorrectPage()
        {
            InitializeComponent();
        }

        public void EnableButtons(bool isEnable)
        {
        }

        public void EnableCanvasOperation(bool isEnable)
        {
        }

        public void OnWindowSizeChanged(double width, double height, double increaseWidth, double increaseHeight)
        {
        }
    }
}
