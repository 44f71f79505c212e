/*
 * Code-behind for a camera settings window that shares the main window's Model, plus a converter
 * that shows slider values as whole numbers. Showing the window (its visibility changing to
 * Visible) selects the camera tab and starts camera input on a background worker. Once input runs,
 * the window saves the camera's current properties and loads each supported property's range,
 * value and auto state into a slider and text box pair. Moving a slider writes the truncated value
 * straight to the camera. Hiding the window stops input, and if the main window is on the
 * photography page, that page restarts its own camera input.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Media;

namespace SWANApplication.Views
{
    /// <summary>
    /// SettingWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingWindow : Window
    {
        /// <summary>
        /// Set once in the constructor from the application's main window, and used to find the
        /// current page when this window is hidden.
        /// </summary>
        private MainWindow MainWindow { get; set; }
        /// <summary>
        /// The same Model instance the main window holds, so camera and USB state are shared with
        /// it, not copied.
        /// </summary>
        private Model Model { get; set; }

        /// <summary>
        /// Snapshot of the camera properties, taken each time input starts successfully; the Cancel
        /// button writes it back to the camera to undo slider changes.
        /// </summary>
        private Camera.CameraProperties cameraPropertiesNotChanged_ = new Camera.CameraProperties();

        public SettingWindow()
        {
            InitializeComponent();

            // [VS-29] モデルレス表示 - MainWindowの参照インスタンスから参照
            MainWindow mainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;
            if (mainWindow == null)
            {
                throw new Exception();
            }
            MainWindow = mainWindow;
            Model = mainWindow.Model;
        }

        public void ShowCenter()
        {
            System.Drawing.Size workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

            // Centers on the primary screen's working area using the window's Width and Height
            // properties; for example, a 1920x1040 area and an 800x600 window give Left 560 and
            // Top 220.
            double x = (workingArea.Width / 2) - (Width / 2);
            double y = (workingArea.Height / 2) - (Height / 2);
            Left = x;
            Top = y;

            Show();
        }

        public void DoModalCenter()
        {
            // Same centering as ShowCenter, but ShowDialog blocks the caller until the window is
            // hidden or closed.
            System.Drawing.Size workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

            double x = (workingArea.Width / 2) - (Width / 2);
            double y = (workingArea.Height / 2) - (Height / 2);
            Left = x;
            Top = y;

            ShowDialog();
        }

        public void UpdateCameraSettingUI()
        {
            if (Model.Camera.IsInputStarted)
            {
                // The flag is reset to false before each property, so an unsupported property
                // always ends with its slider and text box disabled.
                bool isSettingEnabled = false;
                if (Model.Camera.camAtOCX_.axCamAt13941.IidcBrightnessAvailable)
                {
                    // The range is set before Value so the slider coerces the camera's value
                    // against the new bounds, not the previous ones.
                    PART_BrightnessSlider.Minimum = Model.Camera.camAtOCX_.axCamAt13941.IidcBrightnessRangeMin;
                    PART_BrightnessSlider.Maximum = Model.Camera.camAtOCX_.axCamAt13941.IidcBrightnessRangeMax;
                    PART_BrightnessSlider.Value = Model.Camera.camAtOCX_.axCamAt13941.IidcBrightnessValue;
                    // A property in auto mode is shown but left disabled, because the camera sets
                    // that value itself.
                    isSettingEnabled = !Model.Camera.camAtOCX_.axCamAt13941.IidcBrightnessAuto;
                }
                PART_BrightnessSlider.IsEnabled = isSettingEnabled;
                PART_BrightnessTextBox.IsEnabled = isSettingEnabled;

                isSettingEnabled = false;
                if (Model.Camera.camAtOCX_.axCamAt13941.IidcShutterAvailable)
                {
                    // The Contrast controls are loaded from the camera's shutter range, value and
                    // auto flag.
                    PART_ContrastSlider.Minimum = Model.Camera.camAtOCX_.axCamAt13941.IidcShutterRangeMin;
                    PART_ContrastSlider.Maximum = Model.Camera.camAtOCX_.axCamAt13941.IidcShutterRangeMax;
                    PART_ContrastSlider.Value = Model.Camera.camAtOCX_.axCamAt13941.IidcShutterValue;
                    isSettingEnabled = !Model.Camera.camAtOCX_.axCamAt13941.IidcShutterAuto;
                }
                PART_ContrastSlider.IsEnabled = isSettingEnabled;
                PART_ContrastTextBox.IsEnabled = isSettingEnabled;

                isSettingEnabled = false;
                if (Model.Camera.camAtOCX_.axCamAt13941.IidcHueAvailable)
                {
                    PART_HueSlider.Minimum = Model.Camera.camAtOCX_.axCamAt13941.IidcHueRangeMin;
                    PART_HueSlider.Maximum = Model.Camera.camAtOCX_.axCamAt13941.IidcHueRangeMax;
                    PART_HueSlider.Value = Model.Camera.camAtOCX_.axCamAt13941.IidcHueValue;
                    isSettingEnabled = !Model.Camera.camAtOCX_.axCamAt13941.IidcHueAuto;
                }
                PART_HueSlider.IsEnabled = isSettingEnabled;
                PART_HueTextBox.IsEnabled = isSettingEnabled;

                isSettingEnabled = false;
                if (Model.Camera.camAtOCX_.axCamAt13941.IidcSaturationAvailable)
                {
                    PART_SaturationSlider.Minimum = Model.Camera.camAtOCX_.axCamAt13941.IidcSaturationRangeMin;
                    PART_SaturationSlider.Maximum = Model.Camera.camAtOCX_.axCamAt13941.IidcSaturationRangeMax;
                    PART_SaturationSlider.Value = Model.Camera.camAtOCX_.axCamAt13941.IidcSaturationValue;
                    isSettingEnabled = !Model.Camera.camAtOCX_.axCamAt13941.IidcSaturationAuto;
                }
                PART_SaturationSlider.IsEnabled = isSettingEnabled;
                PART_SaturationTextBox.IsEnabled = isSettingEnabled;

                isSettingEnabled = false;
                if (Model.Camera.camAtOCX_.axCamAt13941.IidcSharpnessAvailable)
                {
                    PART_SharpnessSlider.Minimum = Model.Camera.camAtOCX_.axCamAt13941.IidcSharpnessRangeMin;
                    PART_SharpnessSlider.Maximum = Model.Camera.camAtOCX_.axCamAt13941.IidcSharpnessRangeMax;
                    PART_SharpnessSlider.Value = Model.Camera.camAtOCX_.axCamAt13941.IidcSharpnessValue;
                    isSettingEnabled = !Model.Camera.camAtOCX_.axCamAt13941.IidcSharpnessAuto;
                }
                PART_SharpnessSlider.IsEnabled = isSettingEnabled;
                PART_SharpnessTextBox.IsEnabled = isSettingEnabled;

                isSettingEnabled = false;
                if (Model.Camera.camAtOCX_.axCamAt13941.IidcGammaAvailable)
                {
                    PART_GammaSlider.Minimum = Model.Camera.camAtOCX_.axCamAt13941.IidcGammaRangeMin;
                    PART_GammaSlider.Maximum = Model.Camera.camAtOCX_.axCamAt13941.IidcGammaRangeMax;
                    PART_GammaSlider.Value = Model.Camera.camAtOCX_.axCamAt13941.IidcGammaValue;
                    isSettingEnabled = !Model.Camera.camAtOCX_.axCamAt13941.IidcGammaAuto;
                }
                PART_GammaSlider.IsEnabled = isSettingEnabled;
                PART_GammaTextBox.IsEnabled = isSettingEnabled;

                isSettingEnabled = false;
                if (Model.Camera.camAtOCX_.axCamAt13941.IidcAutoExposureAvailable)
                {
                    PART_ExposureSlider.Minimum = Model.Camera.camAtOCX_.axCamAt13941.IidcAutoExposureRangeMin;
                    PART_ExposureSlider.Maximum = Model.Camera.camAtOCX_.axCamAt13941.IidcAutoExposureRangeMax;
                    PART_ExposureSlider.Value = Model.Camera.camAtOCX_.axCamAt13941.IidcAutoExposureValue;
                    isSettingEnabled = !Model.Camera.camAtOCX_.axCamAt13941.IidcAutoExposureAuto;
                }
                PART_ExposureSlider.IsEnabled = isSettingEnabled;
                PART_ExposureTextBox.IsEnabled = isSettingEnabled;

                // Reset stays usable whenever input is running, even if every property is
                // unsupported or in auto mode.
                PART_ResetButton.IsEnabled = true;
            }
            else
            {
                // Without running input no camera values can be read, so every control, Reset
                // included, is disabled.
                EnableCameraSettingUI(false);
            }
        }

        /// <summary>
        /// Sets the enabled state of all seven slider and text box pairs and the Reset button to
        /// the same value, with no check of availability or auto mode.
        /// </summary>
        public void EnableCameraSettingUI(bool isEnable)
        {
            PART_BrightnessSlider.IsEnabled = isEnable;
            PART_BrightnessTextBox.IsEnabled = isEnable;

            PART_ContrastSlider.IsEnabled = isEnable;
            PART_ContrastTextBox.IsEnabled = isEnable;

            PART_HueSlider.IsEnabled = isEnable;
            PART_HueTextBox.IsEnabled = isEnable;

            PART_SaturationSlider.IsEnabled = isEnable;
            PART_SaturationTextBox.IsEnabled = isEnable;

            PART_SharpnessSlider.IsEnabled = isEnable;
            PART_SharpnessTextBox.IsEnabled = isEnable;

            PART_GammaSlider.IsEnabled = isEnable;
            PART_GammaTextBox.IsEnabled = isEnable;

            PART_ExposureSlider.IsEnabled = isEnable;
            PART_ExposureTextBox.IsEnabled = isEnable;

            PART_ResetButton.IsEnabled = isEnable;
        }

        public void StartInputCamera()
        {
            // Clears any old frame and shows the preview area before connecting, so a failed start
            // can switch back to the caution image in the completion handler.
            SetPreviewVisibility(true);

            // Controls stay disabled until the completion handler has loaded real ranges and
            // values from the camera.
            EnableCameraSettingUI(false);
            Model.Camera.SetDelegateFrameChange(OnCameraFrameChanged);

            BackgroundWorker cameraStartWorker = new BackgroundWorker();
            // [VS-29] モデルレス表示 - 画像が表示できない問題を解決させるたに別スレッド化した処理
            cameraStartWorker.DoWork += new DoWorkEventHandler((_sender, _e) => { 
                // Runs on a worker thread, so a slow connect, the one-second wait or camera
                // enumeration does not block the UI; if the device cannot be reached, the worker
                // ends and input is not started.
                if (!Model.USBDevice.TryConnect())
                    return;

                Thread.Sleep(1000); // Tab切替時間低減対応

                if (Model.Camera.EnumrateCamera())
                {
                    // Input is started only if it is not already running, so opening the window
                    // while the camera is live does not start it twice.
                    Model.Camera.IsDetecting = false;
                    if (!Model.Camera.IsInputStarted)
                    {
                        bool isSucceeded = Model.Camera.StartInput();
                        if (isSucceeded)
                        {
                            Model.SetCameraAntiFlicker();
                        }
                    }
                }
            });
            cameraStartWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((_sender, _e) => {
                // The completion handler runs after the worker finishes and touches only UI state;
                // if input is still not running for any reason, the caution image is shown again.
                if (!Model.Camera.IsInputStarted)
                {
                    SetPreviewVisibility(false);
                }
                else
                {
                    // The snapshot is taken before the controls are filled, so Cancel restores the
                    // values from the moment the window opened.
                    Model.Camera.GetCurrentProperties(ref cameraPropertiesNotChanged_);
                    UpdateCameraSettingUI();
                }
            });
            cameraStartWorker.RunWorkerAsync();
        }

        public void StopInputCamera()
        {
            // Controls are disabled at once, before the stop has finished on the worker.
            EnableCameraSettingUI(false);

            // [VS-29] モデルレス表示 - SettingWindowが非表示になるまで完了するまで時間がかかるため、別スレッドとする
            BackgroundWorker cameraStopWorker = new BackgroundWorker();
            cameraStopWorker.DoWork += new DoWorkEventHandler((_sender, _e) => {
                // USBデバイスの存在確認
                if (Model.USBDevice.TryConnect())
                {
                    // StopInput is called only when TryConnect returns true.
                    Model.Camera.StopInput();
                }
            });
            cameraStopWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((_sender, _e) => {
                // The caution image comes back after the stop attempt whether or not the device
                // answered.
                SetPreviewVisibility(false);
            });
            cameraStopWorker.RunWorkerAsync();
        }

        private void SetPreviewVisibility(bool isVisible)
        {
            if (isVisible)
            {
                // Setting Source to null makes sure no earlier frame shows before the first new
                // frame arrives through OnCameraFrameChanged.
                PART_PreviewImage.Source = null;
                PART_CautionImage.Visibility = Visibility.Hidden;
                PART_PreviewImage.Visibility = Visibility.Visible;
            }
            else
            {
                PART_CautionImage.Visibility = Visibility.Visible;
                PART_PreviewImage.Visibility = Visibility.Hidden;
            }
        }

        // ウィンドウスタイルからシステムメニューを外す
        protected override void OnSourceInitialized(EventArgs e)
        {
            // The native window handle exists only from this point, so the style change cannot be
            // done in the constructor.
            base.OnSourceInitialized(e);

            IntPtr handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // Reads the window's style value at index -16, clears one bit with AND NOT, and writes
            // the value back, keeping every other bit unchanged.
            int ret = Win32API.GetWindowLong(handle, -16);
            ret &= ~0x80000;
            Win32API.SetWindowLong(handle, -16, ret);
        }

        private void PART_ResetButton_Click(object sender, RoutedEventArgs e)
        {
            Model.Camera.ResetPropertiesDefault();
            // The sliders are reloaded from the camera after the reset so they show the new values
            // and enabled states.
            UpdateCameraSettingUI();
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // [VS-29] モデルレス表示 - SettingWindowの表示・非表示でCameraの制御を行う処理を追記
            if (Visibility == Visibility.Visible)
            {
                // Each time the window opens, the camera tab is selected and input is started.
                PART_TabItem_Camera.IsSelected = true;
                StartInputCamera();
                return;
            }
            // The stop runs on a background worker, so the photography page's StartInputCamera
            // below is called before that stop has finished.
            StopInputCamera();

            MainWindow.PageType pageType = MainWindow.GetCurrentPageType();
            if (pageType == MainWindow.PageType.Photography)
            {
                PhotographyPage photographyPage = (PhotographyPage)MainWindow.GetPage(pageType);
                photographyPage.StartInputCamera();
            }
        }

        private void PART_OkButton_Click(object sender, RoutedEventArgs e)
        {
            // OK keeps whatever values the sliders have already written; Hide, not Close, keeps
            // this instance for reuse and fires Window_IsVisibleChanged, which stops input.
            Hide();
        }

        private void PART_CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // The snapshot is restored before hiding, while camera input is still running.
            Model.Camera.SetProperties(cameraPropertiesNotChanged_);
            Hide();
        }

        private void OnSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // While input is stopped, nothing is sent to the camera.
            if (!Model.Camera.IsInputStarted)
                return;

            Slider[] sliders = new Slider[] {
                PART_BrightnessSlider,
                PART_ContrastSlider,
                PART_HueSlider,
                PART_SaturationSlider,
                PART_SharpnessSlider,
                PART_GammaSlider,
                PART_ExposureSlider
            };

            // The sender's index in the array is cast to Model.CameraPropertyType, so the slider
            // order here must match that enum's numeric values; if the sender is none of the
            // sliders, focusType stays -1.
            int focusType = -1;
            for (int i = 0; i < sliders.Count(); ++i)
            {
                Slider slider = sender as Slider;
                if (slider.Equals(sliders[i]))
                {
                    focusType = i;
                    break;
                }
            }

            // Truncates toward zero, the same rounding as DoubleToIntTextConverter, so the camera
            // gets the number the text box shows: 3.7 becomes 3 and -3.7 becomes -3.
            int focusValue = -1;
            if (e.NewValue >= 0)
            {
                focusValue = (int)Math.Floor(e.NewValue);
            }
            else
            {
                focusValue = (int)Math.Ceiling(e.NewValue);
            }

            switch ((Model.CameraPropertyType)focusType)
            {
                case Model.CameraPropertyType.Brightness:
                    // The value is written only when the property is not in auto mode, which
                    // matches the slider being disabled in UpdateCameraSettingUI.
                    if (!Model.Camera.camAtOCX_.axCamAt13941.IidcBrightnessAuto)
                    {
                        Model.Camera.camAtOCX_.axCamAt13941.IidcBrightnessValue = focusValue;
                    }
                    break;
                case Model.CameraPropertyType.Hue:
                    if (!Model.Camera.camAtOCX_.axCamAt13941.IidcHueAuto)
                    {
                        Model.Camera.camAtOCX_.axCamAt13941.IidcHueValue = focusValue;
                    }
                    break;
                case Model.CameraPropertyType.Saturation:
                    if (!Model.Camera.camAtOCX_.axCamAt13941.IidcSaturationAuto)
                    {
                        Model.Camera.camAtOCX_.axCamAt13941.IidcSaturationValue = focusValue;
                    }
                    break;
                case Model.CameraPropertyType.Sharpness:
                    if (!Model.Camera.camAtOCX_.axCamAt13941.IidcSharpnessAuto)
                    {
                        Model.Camera.camAtOCX_.axCamAt13941.IidcSharpnessValue = focusValue;
                    }
                    break;
                case Model.CameraPropertyType.Gamma:
                    if (!Model.Camera.camAtOCX_.axCamAt13941.IidcGammaAuto)
                    {
                        Model.Camera.camAtOCX_.axCamAt13941.IidcGammaValue = focusValue;
                    }
                    break;
                case Model.CameraPropertyType.AutoExposure:
                    if (!Model.Camera.camAtOCX_.axCamAt13941.IidcAutoExposureAuto)
                    {
                        Model.Camera.camAtOCX_.axCamAt13941.IidcAutoExposureValue = focusValue;
                    }
                    break;
                default:
                    break;
            }
        }

        public void OnUSBDeviceAttached()
        {
            // Starts the camera only if the model does not already record a connected device.
            if (Model.USBDevice.IsDeviceConnected == false)
            {
                StartInputCamera();
            }
        }

        public void OnUSBDeviceRemoved()
        {
            // Stops the camera only if the model still records the device as connected.
            if (Model.USBDevice.IsDeviceConnected == true)
            {
                StopInputCamera();
            }
        }

        public void OnCameraFrameChanged(BitmapSource source)
        {
            // Delegate registered with the camera in StartInputCamera; each call replaces the
            // preview image with the newest frame.
            PART_PreviewImage.Source = source;
        }
    }

    // Doubleの代わりにIntで値を指定したい場合に使用
    public class DoubleToIntTextConverter : IValueConverter
    {
        public DoubleToIntTextConverter()
        {
        }

        #region IValueConverter メンバ

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string ret = "";
            // The direct cast requires a boxed double, such as a slider Value, and throws for any
            // other type.
            double val = (double)value;
            int intVal = -1;
            // Truncates toward zero: 12.9 gives "12" and -0.5 gives "0", matching
            // OnSliderValueChanged.
            if (val >= 0)
            {
                intVal = (int)Math.Floor(val);
            }
            else
            {
                intVal = (int)Math.Ceiling(val);
            }
            ret = intVal.ToString();
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting text back to a number is not supported, so the converter fits only
            // bindings that never write back to the source.
            throw new NotSupportedException();
        }

        #endregion
    }
}
