using System.Windows.Controls;

namespace ImageButton.Controls
{
    /// <summary>
    /// Button whose look comes from the styles of the views that place it.
    /// </summary>
    public class ImageButton : Button
    {
    }
}
