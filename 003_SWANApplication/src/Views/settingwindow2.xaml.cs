/*
 * Settings dialog that edits camera, save and shortcut-key preferences kept in
 * Properties.Settings.Default, and shows a live camera preview while it is visible. When the
 * window is shown, it selects the camera tab, fills the controls from stored settings and starts
 * camera input on a BackgroundWorker. When it is hidden, it stops input and, if the main window is
 * on the photography page, hands the camera back to that page. RadioButton_Checked sends
 * anti-flicker choices to the camera at once; Cancel restores the properties captured when input
 * started, while OK writes every control to the settings and saves them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Diagnostics;

namespace SWANApplication.Views
{


    /// <summary>
    /// SettingWindow2.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingWindow2 : Window
    {
        #region 各系取得

        private MainWindow MainWindow
        {
            get { return mainWindow_; }
            set { mainWindow_ = value; }
        }
        private MainWindow mainWindow_;

        private Model Model
        {
            get { return model_; }
            set { model_ = value; }
        }
        private Model model_;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Requires the application's main window to be a MainWindow, otherwise it throws before
        /// any field is set, so the dialog can only be created after that window is assigned. The
        /// Model is taken from the main window and shared with it.
        /// </summary>
        public SettingWindow2()
        {
            InitializeComponent();

            SWANApplication.Views.MainWindow mainWindow = (System.Windows.Application.Current.MainWindow as MainWindow);
            if (mainWindow == null)
            {
                throw new System.Exception();
            }

            this.MainWindow = mainWindow;
            this.Model = mainWindow.Model;
        }

        #endregion

        #region ウインドウ表示

        /// <summary>
        /// Places the window in the middle of the primary screen's work area, then shows it
        /// modelessly. The work-area size is an int, so halving it truncates. For example, a
        /// 1920x1040 area and a 600x400 window give Left 960-300=660 and Top 520-200=320.
        /// </summary>
        public void ShowCenter()
        {
            //
            // 画面の中央に表示
            //

            System.Drawing.Size screenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

            double posLeft = screenSize.Width / 2 - this.Width / 2;
            double posTop = screenSize.Height / 2 - this.Height / 2;

            this.Left = posLeft;
            this.Top = posTop;

            this.Show();
        }

        /// <summary>
        /// Same centring as ShowCenter, but ShowDialog blocks the caller while the dialog is shown.
        /// </summary>
        public void DoModalCenter()
        {
            //
            // 画面の中央に表示
            //

            System.Drawing.Size screenSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

            double posLeft = screenSize.Width / 2 - this.Width / 2;
            double posTop = screenSize.Height / 2 - this.Height / 2;

            this.Left = posLeft;
            this.Top = posTop;

            this.ShowDialog();
        }

        #endregion

        #region UI

        /// <summary>
        /// Gives only the selected tab the highlight brush and resets the other two to white. The
        /// tests run camera, save, then shortcut key and stop at the first selected tab; when none
        /// is selected, no background changes.
        /// </summary>
        public void UpdateSettingMenuUI()
        {
            if (PART_TabItem_Camera.IsSelected)
            {
                PART_TabItem_Camera.Background = selectedTabItemBrush_;

                PART_TabItem_Save.Background = Brushes.White;
                PART_TabItem_ShortcutKey.Background = Brushes.White;

                return;
            }

            if (PART_TabItem_Save.IsSelected)
            {
                PART_TabItem_Camera.Background = Brushes.White;

                PART_TabItem_Save.Background = selectedTabItemBrush_;

                PART_TabItem_ShortcutKey.Background = Brushes.White;

                return;
            }

            if (PART_TabItem_ShortcutKey.IsSelected)
            {
                PART_TabItem_Camera.Background = Brushes.White;

                PART_TabItem_Save.Background = Brushes.White;

                PART_TabItem_ShortcutKey.Background = selectedTabItemBrush_;

                return;
            }
        }

        /// <summary>
        /// Reflects the stored anti-flicker and grid settings in the controls. The anti-flicker
        /// buttons are checked and enabled only while camera input is running; otherwise they are
        /// disabled and their checked state is left as it was.
        /// </summary>
        public void UpdateCameraSettingUI()
        {
            if (Model.Camera.IsInputStarted)
            {
                //読取可能なら、状態が分かるように選択
                if (Properties.Settings.Default.CameraSettings_IsAntiFlicker50)
                    PART_AntiFlicker50RadioButton.IsChecked = true;
                else
                    PART_AntiFlicker60RadioButton.IsChecked = true;

                PART_AntiFlicker50RadioButton.IsEnabled = true;
                PART_AntiFlicker60RadioButton.IsEnabled = true;
            }
            else
            {
                //読取不可能なら
                EnableCameraSettingUI(false);
            }

            // The check box and the preview splitter are set together, so the grid shown matches
            // the stored choice when the window opens.
            if (Properties.Settings.Default.CameraSettings_IsGridVisible)
            {
                PART_GridOnOffCheckBox.IsChecked = true;
                PART_PreviewSplitter.Visibility = Visibility.Visible;
            }
            else
            {
                PART_GridOnOffCheckBox.IsChecked = false;
                PART_PreviewSplitter.Visibility = Visibility.Hidden;
            }

            // The grid check box stays usable whether or not the camera is running.
            PART_GridOnOffCheckBox.IsEnabled = true;
        }


        /// <summary>
        /// Affects only the two anti-flicker buttons; the grid check box keeps whatever
        /// UpdateCameraSettingUI set.
        /// </summary>
        public void EnableCameraSettingUI(bool isEnable)
        {
            PART_AntiFlicker50RadioButton.IsEnabled = isEnable;
            PART_AntiFlicker60RadioButton.IsEnabled = isEnable;
        }

        /// <summary>
        /// Checks one radio button per group from the stored save settings. Colour mode, file size
        /// and file name are two-way tests, so any stored value other than C_COLOR, C_LARGE or C_NO
        /// selects the other button.
        /// </summary>
        public void UpdateSaveSettingUI()
        {
            if (Properties.Settings.Default.SaveSettings_ColorMode == (int)(Model.ColorModeType.C_COLOR))
            {
                PART_ColorModeRadioButton.IsChecked = true;
            }
            else
            {
                PART_MonoModeRadioButton.IsChecked = true;
            }

            switch (Properties.Settings.Default.SaveSettings_FormatType)
            {
                case (int)(Model.FormatType.C_PDF):
                    PART_PdfSaveTypeRadioButton.IsChecked = true;
                    break;
                case (int)(Model.FormatType.C_PNG):
                    PART_PngSaveTypeRadioButton.IsChecked = true;
                    break;
                case (int)(Model.FormatType.C_JPEG):
                    PART_JpegSaveTypeRadioButton.IsChecked = true;
                    break;
                // An unknown stored format raises a Trace assertion and leaves the format buttons
                // unchanged.
                default :
                    Trace.Assert(false);
                    break;
            }

            if(Properties.Settings.Default.SaveSettings_FileSizeType == (int)(Model.FileSizeType.C_LARGE))
            {
                PART_LargeSaveSizeRadioButton.IsChecked = true;
            }
            else
            {
                PART_SmallSaveSizeRadioButton.IsChecked = true;
            }

            PART_ReferFolderPathTextBox.Text = Properties.Settings.Default.SaveSettings_FolderPath;

            if (Properties.Settings.Default.SaveSettings_FileNameType == (int)(Model.FileNameType.C_NO))
            {
                PART_NoSaveNameRadioButton.IsChecked = true;
            }
            else
            {
                PART_DateSaveNameRadioButton.IsChecked = true;
            }
        }

        #endregion

        #region 設定反映

        /// <summary>
        /// Copies every control into Properties.Settings.Default and persists them with Save. The
        /// grid check box must hold true or false here, since casting a null bool? throws.
        /// </summary>
        public void SaveSettings()
        {
            // Neither anti-flicker button is checked when the camera never started; the stored
            // choice is then kept.
            if (PART_AntiFlicker50RadioButton.IsChecked == true || PART_AntiFlicker60RadioButton.IsChecked == true)
            {
                // Only the 50 Hz button's state is stored, so false stands for the 60 Hz choice.
                Properties.Settings.Default.CameraSettings_IsAntiFlicker50 = (bool)PART_AntiFlicker50RadioButton.IsChecked;
            }
            Properties.Settings.Default.CameraSettings_IsGridVisible = (bool)PART_GridOnOffCheckBox.IsChecked;

            Properties.Settings.Default.SaveSettings_ColorMode
                = PART_ColorModeRadioButton.IsChecked == true ? (int)(Model.ColorModeType.C_COLOR) : (int)(Model.ColorModeType.C_MONO);

            // Stays 0 when no format button is checked, and 0 is what gets stored.
            int formatType = 0;
            if (PART_PdfSaveTypeRadioButton.IsChecked == true) formatType = (int)(Model.FormatType.C_PDF);
            else if (PART_PngSaveTypeRadioButton.IsChecked == true) formatType = (int)(Model.FormatType.C_PNG);
            else if (PART_JpegSaveTypeRadioButton.IsChecked == true) formatType = (int)(Model.FormatType.C_JPEG);
            Properties.Settings.Default.SaveSettings_FormatType = formatType;

            Properties.Settings.Default.SaveSettings_FileSizeType
                = PART_LargeSaveSizeRadioButton.IsChecked == true ? (int)(Model.FileSizeType.C_LARGE) : (int)(Model.FileSizeType.C_SMALL);
            
            Properties.Settings.Default.SaveSettings_FolderPath = PART_ReferFolderPathTextBox.Text;
            // The model's save path is set from the value just written, so it matches what is
            // persisted.
            Model.UserSavePath = Properties.Settings.Default.SaveSettings_FolderPath;

            Properties.Settings.Default.SaveSettings_FileNameType
                = PART_NoSaveNameRadioButton.IsChecked == true ? (int)(Model.FileNameType.C_NO) : (int)(Model.FileNameType.C_DATE);
            
            Properties.Settings.Default.Save();
        }

        #endregion

        #region カメラ系

        /// <summary>
        /// Disables the whole window while a BackgroundWorker connects the USB device and starts
        /// camera input off the UI thread. The frame callback is registered first, so frames can
        /// reach the preview as soon as input begins. RunWorkerCompleted runs back on the UI
        /// thread, which refreshes the controls before the window is enabled again.
        /// </summary>
        public void StartInputCamera()
        {
            this.IsEnabled = false;
            SetPreviewVisibility(true);
            EnableCameraSettingUI(false);
            Model.Camera.SetDelegateFrameChange(OnCameraFrameChanged);

            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (_sender, _e) =>
            {
                // A failed connect ends the work early; unless input was already running, the
                // completion handler then finds it not started and shows the caution image.
                if (!Model.USBDevice.TryConnect())
                {
                    return;
                }

                System.Threading.Thread.Sleep(1000);

                if (Model.Camera.EnumrateCamera())
                {
                    Model.Camera.IsDetecting = false;

                    // StartInput is called only when input is not already running, so reopening
                    // the window or a repeated attach does not start it twice.
                    if (!Model.Camera.IsInputStarted)
                    {
                        if (Model.Camera.StartInput())
                        {
                            Model.SetCameraAntiFlicker();

                            System.Threading.Thread.Sleep(500);
                        }
                    }
                }
            };
            worker.RunWorkerCompleted += (_sender, _e) =>
            {
                if (!Model.Camera.IsInputStarted)
                {
                    SetPreviewVisibility(false);
                }
                else{
                    // The snapshot is taken after input starts and before any change made in the
                    // dialog, so Cancel can return the camera to this state.
                    Model.Camera.GetCurrentProperties(ref cameraPropertiesNotChanged_);
                }

                //UI更新
                UpdateCameraSettingUI();
                // Both tabs are refreshed from settings on every completion, whether input started
                // or not.
                UpdateSaveSettingUI();

                this.IsEnabled = true;
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Stops camera input on a BackgroundWorker and hides the preview once that finishes. isEnd
        /// is true when the window is hidden and false on USB removal. Only when it is true, and
        /// the main window is on the photography page, does that page restart its own camera input.
        /// </summary>
        public void StopInputCamera(bool isEnd)
        {
            EnableCameraSettingUI(false);

            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += (_sender, _e) =>
            {
                Model.Camera.StopInput();
            };
            worker.RunWorkerCompleted += (_sender, _e) => 
            {
                SetPreviewVisibility(false);

                if (isEnd)
                {
                    MainWindow.PageType type = MainWindow.GetCurrentPageType();
                    if (type == MainWindow.PageType.Photography)
                    {
                        PhotographyPage page = (PhotographyPage)MainWindow.GetPage(type);
                        page.StartInputCamera();
                    }
                }               
            };
            worker.RunWorkerAsync();
        }

        #endregion

        #region プレビュー関係

        /// <summary>
        /// Shows either the preview image or the caution image, never both. Clearing Source when
        /// showing removes the last frame of an earlier session until new frames arrive.
        /// </summary>
        private void SetPreviewVisibility(bool isVisible)
        {
            if (isVisible)
            {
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

        #endregion

        #region override

        //HWNDSourceの初期化
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(this);
            System.IntPtr handle = helper.Handle;
        }

        #endregion

        #region 設定ウィンドウ

        /// <summary>
        /// Showing and hiding drive the camera. On show, the camera tab is selected and refreshed
        /// before input starts, and StartInputCamera's completion refreshes it again once the
        /// camera state is known. On hide, which both OK and Cancel cause, input stops and the
        /// photography page may take the camera back.
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.Visibility == Visibility.Visible)
            {
                PART_TabItem_Camera.IsSelected = true;

                UpdateSettingMenuUI();
                UpdateCameraSettingUI();

                StartInputCamera();
            }
            else
            {
                StopInputCamera(true);
            }
        }

        #endregion

        #region USB系

        /// <summary>
        /// Runs the same connect-and-start sequence as opening the window.
        /// </summary>
        public void OnUSBDeviceAttached()
        {
            StartInputCamera();
        }

        /// <summary>
        /// Stops input without handing the camera to the photography page.
        /// </summary>
        public void OnUSBDeviceRemoved()
        {
            StopInputCamera(false);
        }

        #endregion
       
        #region カメライベント

        /// <summary>
        /// Frame callback registered in StartInputCamera; each frame replaces the preview image.
        /// </summary>
        public void OnCameraFrameChanged(System.Windows.Media.Imaging.BitmapSource source)
        {
            PART_PreviewImage.Source = source;
        }

        #endregion

        #region イベント系

        private void PART_TabItem_Camera_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PART_TabItem_Camera.IsSelected = true;

            UpdateSettingMenuUI();
        }

        private void PART_TabItem_Save_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PART_TabItem_Save.IsSelected = true;
            UpdateSettingMenuUI();
        }

        private void PART_TabItem_ShortcutKey_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PART_TabItem_ShortcutKey.IsSelected = true;
            UpdateSettingMenuUI();
        }

        private void PART_OkButton_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();

            this.Hide();
        }

        /// <summary>
        /// Puts the camera back to the properties captured when input started, which undoes
        /// anti-flicker choices already applied live, then hides without saving. If input never
        /// started, the snapshot is the default-constructed CameraProperties.
        /// </summary>
        private void PART_CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Model.Camera.SetProperties(cameraPropertiesNotChanged_);
            this.Hide();
        }

        /// <summary>
        /// Opens the folder browser at the current text-box path and replaces the path only on OK;
        /// the new path is persisted only when SaveSettings runs.
        /// </summary>
        private void PART_ReferButton_Click(object sender, RoutedEventArgs e)
        {
            //Windows標準のフォルダ参照
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            
            fbd.SelectedPath = PART_ReferFolderPathTextBox.Text;

            if (System.Windows.Forms.DialogResult.OK == fbd.ShowDialog())
            {
                PART_ReferFolderPathTextBox.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Applies the chosen anti-flicker frequency to the camera at once, ahead of OK. A sender
        /// other than the two anti-flicker buttons matches neither test and does nothing.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = (sender as RadioButton);

            if (radioButton.Equals(PART_AntiFlicker50RadioButton))
            {
                Model.Camera.DoAntiFlicker(Camera.CameraAntiFlickerType.Anti50Hz);
            }
            else if (radioButton.Equals(PART_AntiFlicker60RadioButton))
            {
                Model.Camera.DoAntiFlicker(Camera.CameraAntiFlickerType.Anti60Hz);
            }
        }

        /// <summary>
        /// Shows the grid immediately; the stored setting changes only when OK is pressed.
        /// </summary>
        private void PART_GridOnOffCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            PART_PreviewSplitter.Visibility = Visibility.Visible;
        }

        private void PART_GridOnOffCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            PART_PreviewSplitter.Visibility = Visibility.Hidden;
        }

        #endregion

        #region インスタンス変数

        /// <summary>
        /// Camera state filled in by GetCurrentProperties after input starts and restored by
        /// Cancel.
        /// </summary>
        private Camera.CameraProperties cameraPropertiesNotChanged_ = new Camera.CameraProperties();

        /// <summary>
        /// Opaque light-blue background for the selected settings tab.
        /// </summary>
        private SolidColorBrush selectedTabItemBrush_ = new SolidColorBrush(
                                                                    System.Windows.Media.Color.FromArgb(
                                                                        255, 183, 222, 232));

        #endregion

    }
}
