/*
 * A WPF user control that shows a level from -3 to +3 as an image, with left and right buttons
 * whose click handlers the caller supplies through SetClickEventHandler. UpdateContrast picks the
 * image for a level and disables whichever button sits at the matching end of the range. The two
 * mouse handlers swap the background image and show the buttons only while the pointer is over the
 * control.
 */
namespace SWANApplication.Views
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Logic for Contrast.xaml
    /// </summary>
    public partial class Contrast : UserControl
    {
        #region Public properties

        /// <summary>
        /// Set to true by SetClickEventHandler; nothing in this class reads it or sets it back to
        /// false.
        /// </summary>
        public bool IsClickHandlerEnable
        {
            get;
            set;
        }

        #endregion

        #region Public members

        public Contrast()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handlers are attached with +=, so each call adds them again, and one click then runs
        /// every handler attached so far.
        /// </summary>
        public void SetClickEventHandler(
            RoutedEventHandler leftButton,
            RoutedEventHandler rightButton)
        {
            this.PART_LeftButton.Click += leftButton;
            this.PART_RightButton.Click += rightButton;
            this.IsClickHandlerEnable = true;
        }

        /// <summary>
        /// For example, value 3 shows the +3 image and disables the right button, so the level
        /// cannot be raised past the top of the range.
        /// </summary>
        public void UpdateContrast(int value)
        {
            Uri resource = null;

            // Both buttons are re-enabled first so that a button disabled by an earlier call at -3
            // or +3 works again once the level moves inward.
            this.PART_LeftButton.IsEnabled = true;
            this.PART_RightButton.IsEnabled = true;

            switch (value)
            {
                case -3:
                    resource = new Uri("/SWANApplication;component/Resources/PIC_brightcont_-3.png", UriKind.Relative);
                    this.PART_LeftButton.IsEnabled = false;
                    break;
                case -2:
                    resource = new Uri("/SWANApplication;component/Resources/PIC_brightcont_-2.png", UriKind.Relative);
                    break;
                case -1:
                    resource = new Uri("/SWANApplication;component/Resources/PIC_brightcont_-1.png", UriKind.Relative);
                    break;
                case 0:
                    resource = new Uri("/SWANApplication;component/Resources/PIC_brightcont_0.png", UriKind.Relative);
                    break;
                case 1:
                    resource = new Uri("/SWANApplication;component/Resources/PIC_brightcont_+1.png", UriKind.Relative);
                    break;
                case 2:
                    resource = new Uri("/SWANApplication;component/Resources/PIC_brightcont_+2.png", UriKind.Relative);
                    break;
                case 3:
                    resource = new Uri("/SWANApplication;component/Resources/PIC_brightcont_+3.png", UriKind.Relative);
                    this.PART_RightButton.IsEnabled = false;
                    break;
                // For a value outside -3..3, Trace.Assert reports a failure and resource stays
                // null, so the image keeps its previous source while both buttons stay enabled.
                default:
                    Trace.Assert(false);
                    break;
            }

            if (resource != null)
            {
                BitmapImage image = new BitmapImage(resource);
                this.PART_ValueImage.Source = image;
            }
        }

        #endregion

        #region Private event handler

        private void OnGridMouseEnter(object sender, MouseEventArgs e)
        {
            Uri resource = new Uri("/SWANApplication;component/Resources/SW_brightcont_mouseover.png", UriKind.Relative);
            BitmapImage image = new BitmapImage(resource);
            this.PART_BackgroundImage.Source = image;
            this.PART_LeftButton.Visibility = Visibility.Visible;
            this.PART_RightButton.Visibility = Visibility.Visible;
        }

        private void OnGridMouseLeave(object sender, MouseEventArgs e)
        {
            Uri resource = new Uri("/SWANApplication;component/Resources/SW_brightcont_normal.png", UriKind.Relative);
            BitmapImage image = new BitmapImage(resource);
            this.PART_BackgroundImage.Source = image;
            // Hidden keeps the buttons' layout space, so the control does not resize when the
            // pointer leaves.
            this.PART_LeftButton.Visibility = Visibility.Hidden;
            this.PART_RightButton.Visibility = Visibility.Hidden;
        }

        #endregion
    }
}
