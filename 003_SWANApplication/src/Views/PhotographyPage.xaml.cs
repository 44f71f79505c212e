using System.Windows.Controls;

namespace SWANApplication.Views
{
    public partial class PhotographyPage : UserControl
    {
        public PhotographyPage()
        {
            InitializeComponent();
        }

        public void EnableButtons(bool isEnable)
        {
        }

        public void EnableCanvasOperation(bool isEnable)
        {
        }

        public void OnUSBDeviceAttached()
        {
        }

        public void OnUSBDeviceRemoved()
        {
        }

        public void SetPreviewVisibility(bool isVisible)
        {
        }

        public void StartInputCamera()
        {
        }

        public void OnWindowSizeChanged(double width, double height, double increaseWidth, double increaseHeight)
        {
        }
    }
}
