/*
 * A Button that carries a BitmapSource in the ImageSource dependency property, null by default and
 * marked AffectsRender so a new image triggers re-rendering. The static constructor makes the
 * control look up a theme style keyed on its own type instead of the plain Button style.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace ImageButton.Controls
{
    public class MemoryImageButton : Button
    {
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
           "ImageSource", typeof(BitmapSource), typeof(MemoryImageButton),
           new FrameworkPropertyMetadata(null,
               FrameworkPropertyMetadataOptions.AffectsRender));

        static MemoryImageButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(MemoryImageButton),
                new FrameworkPropertyMetadata(typeof(MemoryImageButton)));
        }

        public BitmapSource ImageSource
        {
            get { return (BitmapSource)this.GetValue(ImageSourceProperty); }
            set { this.SetValue(ImageSourceProperty, value); }
        }
    }
}
