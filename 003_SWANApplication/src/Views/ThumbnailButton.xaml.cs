/*
 * Provides a thumbnail-shaped button. Its mouse handlers swap the PART_Background border among the
 * hover, pressed and normal styles held in the control's resources. Pressing the left button
 * captures the mouse. Releasing it frees the capture and raises this control's bubbling Click
 * event, but only if the release point still hits the control. The size methods give the outer
 * control and the background the thumbnail size plus a fixed margin, and give the inner image part
 * the bare thumbnail size. ImageSource reads and writes that inner part.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SWANApplication.Views
{
    /// <summary>
    /// Interaction logic for ThumbnailButton.xaml
    /// </summary>
    public partial class ThumbnailButton : UserControl
    {
        /// <summary>
        /// Click is registered as bubbling, so ancestors can handle it for any thumbnail; the add
        /// and remove accessors route the CLR event through this registration.
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ThumbnailButton));
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        #region Constants
        private const double THUMBNAIL_LARGE_WIDTH = 105;
        private const double THUMBNAIL_LARGE_HEIGHT = 149;

        private const double THUMBNAIL_SMALL_WIDTH = 74;
        private const double THUMBNAIL_SMALL_HEIGHT = 106;

        private const double THUMBNAIL_BACKGROUND_OFFSET = 22;
        #endregion

        #region Properties
        /// <summary>
        /// Reads and writes pass through to the inner part. If that part is null, reads return null
        /// and writes are dropped.
        /// </summary>
        public BitmapSource ImageSource
        {
            get
            {
                if (this.PART_ThumbnailButton != null)
                {
                    return this.PART_ThumbnailButton.ImageSource;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.PART_ThumbnailButton != null)
                {
                    this.PART_ThumbnailButton.ImageSource = value;
                }
            }
        }
        #endregion

        #region Constructors
        public ThumbnailButton()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        public void UpdateSizeLarge()
        {
            // For the large size, the outer control and background are 127 by 171 and the image is
            // 105 by 149, leaving 22 units of background around the image.
            this.Width = THUMBNAIL_LARGE_WIDTH + THUMBNAIL_BACKGROUND_OFFSET;
            this.Height = THUMBNAIL_LARGE_HEIGHT + THUMBNAIL_BACKGROUND_OFFSET;
            this.PART_Background.Width = THUMBNAIL_LARGE_WIDTH + THUMBNAIL_BACKGROUND_OFFSET;
            this.PART_Background.Height = THUMBNAIL_LARGE_HEIGHT + THUMBNAIL_BACKGROUND_OFFSET;
            this.PART_ThumbnailButton.Width = THUMBNAIL_LARGE_WIDTH;
            this.PART_ThumbnailButton.Height = THUMBNAIL_LARGE_HEIGHT;
        }

        public void UpdateSizeSmall()
        {
            // For the small size, the outer control and background are 96 by 128 and the image is
            // 74 by 106.
            this.Width = THUMBNAIL_SMALL_WIDTH + THUMBNAIL_BACKGROUND_OFFSET;
            this.Height = THUMBNAIL_SMALL_HEIGHT + THUMBNAIL_BACKGROUND_OFFSET;
            this.PART_Background.Width = THUMBNAIL_SMALL_WIDTH + THUMBNAIL_BACKGROUND_OFFSET;
            this.PART_Background.Height = THUMBNAIL_SMALL_HEIGHT + THUMBNAIL_BACKGROUND_OFFSET;
            this.PART_ThumbnailButton.Width = THUMBNAIL_SMALL_WIDTH;
            this.PART_ThumbnailButton.Height = THUMBNAIL_SMALL_HEIGHT;
        }
        #endregion

        #region Thumbnail Methods
        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            this.PART_Background.Style = this.Resources["Style_BackGroundBorderHover"] as Style;
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            this.PART_Background.Style = this.Resources["Style_BackGroundBorderNormal"] as Style;
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            // While the mouse is captured, that is while the button is held down, moving keeps the
            // pressed style instead of switching back to hover.
            if (!this.IsMouseCaptured)
            {
                this.PART_Background.Style = this.Resources["Style_BackGroundBorderHover"] as Style;
            }
        }

        private void PART_ThumbnailButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.PART_Background.Style = this.Resources["Style_BackGroundBorderPressed"] as Style;
        }

        private void PART_ThumbnailButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.PART_Background.Style = this.Resources["Style_BackGroundBorderNormal"] as Style;
        }

        private void UserControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.PART_Background.Style = this.Resources["Style_BackGroundBorderPressed"] as Style;

            // Capturing the mouse sends the button-up to this control even if the pointer has left
            // it, so the style is reset and the capture is released.
            this.CaptureMouse();
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // On press this raises the standard Button click event from this control, not the
            // control's own Click event, which is raised on release.
            RoutedEventArgs args = new RoutedEventArgs(Button.ClickEvent);

            this.RaiseEvent(args);
        }

        private void UserControl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.PART_Background.Style = this.Resources["Style_BackGroundBorderNormal"] as Style;
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ReleaseMouseCapture();

            // InputHitTest returns null when the release point lies outside the control, so
            // dragging off before releasing cancels the click.
            if ((this.InputHitTest(e.GetPosition(this))) != null)
            {
                RaiseClickEvent();
            }
        }

        private void RaiseClickEvent()
        {
            // This uses the control's own ClickEvent, so handlers attached through Click receive
            // it.
            RoutedEventArgs args = new RoutedEventArgs(ThumbnailButton.ClickEvent);

            this.RaiseEvent(args);
        }
        #endregion
    }
}
