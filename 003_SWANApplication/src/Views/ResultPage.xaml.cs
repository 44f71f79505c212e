using System.Windows.Controls;

namespace SWANApplication.Views
{
    public partial class ResultPage : UserControl
    {
        public ResultPage()
        {
            InitializeComponent();
        }

        public void EnableButtons(bool isEnable)
        {
        }

        public void UpdateAllFromCurrentResult()
        {
        }

        public void RemoveShortcutKeyForcusAndMouseWheelHandler()
        {
        }

        public void OnWindowSizeChanged(double width, double height, double increaseWidth, double increaseHeight)
        {
        }
    }
}
