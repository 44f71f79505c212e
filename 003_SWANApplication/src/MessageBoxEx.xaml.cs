/*
 * Implements a custom modal message dialog with three fixed button slots: left, center and right.
 * Setting Button fills and shows slots from a preset, while the Custom preset leaves them for the
 * caller to fill with SetupButton. Show centers the window on the primary screen's working area,
 * runs it modally and returns Result. On load the text, a system icon and a matching system sound
 * are applied. A click maps the pressed slot and the preset to a result, and closing without a
 * click gives a preset-dependent default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Input;
using System.Diagnostics;
using SWANApplication.Views;

namespace SWANApplication
{
    /// <summary>
    /// MessageBoxEx.xaml の相互作用ロジック
    /// </summary>
    public partial class MessageBoxEx : Window
    {
        /// <summary>
        /// Used only when the text block has no inlines of its own when the window loads.
        /// </summary>
        private string FMessage = string.Empty;
        private MessageBoxButtonEx FButton;
        /// <summary>
        /// Information shares its enum value with Asterisk, so the default shows the information
        /// icon and plays the asterisk sound.
        /// </summary>
        private MessageBoxImage FImage = MessageBoxImage.Information;
        /// <summary>
        /// Has no setter; it is written only by OnButtonClick and, when still None, by
        /// Window_Closed.
        /// </summary>
        private MessageBoxResultEx FResult;

        /// <summary>
        /// メッセージ内容を設定、取得する。
        /// </summary>
        public string Message
        {
            get { return this.FMessage; }
            set { this.FMessage = value; }
        }

        /// <summary>
        /// ウインドウのタイトルを設定、取得する。
        /// </summary>
        public string Caption
        {
            // Maps directly to the window title.
            get { return base.Title; }
            set { base.Title = value; }
        }

        /// <summary>
        /// 表示するボタンを指定する。
        /// </summary>
        public MessageBoxButtonEx Button
        {
            get { return this.FButton; }
            set
            {
                // The buttons are set up at once, on top of the hidden state from the constructor.
                // SetupPresetButtons only shows and labels slots and never hides one, so a second
                // assignment can leave earlier slots visible.
                this.FButton = value;
                this.SetupPresetButtons();
            }
        }

        /// <summary>
        /// 表示するアイコンを指定する。
        /// </summary>
        public MessageBoxImage Image
        {
            get { return this.FImage; }
            set { this.FImage = value; }
        }

        /// <summary>
        /// ウインドウの選択結果を設定、取得する。
        /// </summary>
        public MessageBoxResultEx Result
        {
            get { return this.FResult; }
        }

        /** コンストラクタ。
         */
        public MessageBoxEx()
        {
            InitializeComponent();

            // ボタン初期化
            this.InitializedButtons();

        }

        public MessageBoxResultEx Show()
        {
            // The working area excludes the taskbar. The integer halving truncates; for example, a
            // 1920-wide area and a Width of 300 give Left = 960 - 150 = 810.
            System.Drawing.Size size = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
            double x = size.Width / 2 - (double)this.Width / 2;
            double y = size.Height / 2 - (double)this.Height / 2;

            this.Left = x;
            this.Top = y;
            
            // Blocks until the window closes, and by then Window_Closed has filled in any default
            // result.
            this.ShowDialog();

            return this.Result;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // メッセージ内容を設定する。
            if (PART_TextBlock.Inlines.Count < 1)
            {
                // Text set here replaces any content only when none was supplied through inlines,
                // such as formatted runs added before showing.
                PART_TextBlock.Text = this.FMessage;
            }

            this.SetupButtonImage();

            // 効果音を鳴らす
            this.PlaySound();
        }

        /** Window #Closed イベント
         * 結果の設定を行う。
         */
        public void Window_Closed(object sender, EventArgs e)
        {
            // Reached only when no button set a result, for example when the window is closed by
            // other means. YesNoCancel and OKCancel fall back to Cancel, YesNo to No, and Custom
            // to Center, while OK leaves None.
            if (this.FResult == MessageBoxResultEx.None)
            {
                if (this.FButton == MessageBoxButtonEx.YesNoCancel)
                {
                    this.FResult = MessageBoxResultEx.Cancel;
                }
                else if (this.FButton == MessageBoxButtonEx.OKCancel)
                {
                    this.FResult = MessageBoxResultEx.Cancel;
                }
                else if (this.FButton == MessageBoxButtonEx.YesNo)
                {
                    this.FResult = MessageBoxResultEx.No;
                }
                else if (this.FButton == MessageBoxButtonEx.Custom)
                {

                    this.FResult = MessageBoxResultEx.Center;


                }

            }

        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // DragMove lets the borderless dialog be moved by dragging anywhere a child control
            // does not handle the left mouse button.
            this.DragMove();
        }

        #region - 保護メソッド -

        /** ボタンを初期化する。
         */
        private void InitializedButtons()
        {
            // All slots start hidden with empty captions, so only the slots a preset or
            // SetupButton fills are visible.
            this.PART_LeftButton.Content = string.Empty;
            this.PART_LeftButton.Visibility = Visibility.Hidden;

            this.PART_CenterButton.Content = string.Empty;
            this.PART_CenterButton.Visibility = Visibility.Hidden;

            this.PART_RightButton.Content = string.Empty;
            this.PART_RightButton.Visibility = Visibility.Hidden;
        }

        // サイズをカスタマイズした場合に サイズ、位置を調整
        private void UpdateSize()
        {
            // OK, OKCancel and YesNo use the narrow 300-wide layout with only the center and right
            // slots positioned. YesNoCancel and Custom use 336 width with the three slots at 28,
            // 123 and 218, which is 95 units apart.
            if ((this.Button != MessageBoxButtonEx.YesNoCancel)
                && (this.Button != MessageBoxButtonEx.Custom))
            {
                this.Width = 300d;
                this.PART_MessageCanvas.Width = 284d;
                this.PART_TextBlock.Width = 212d;
                this.PART_ButtonCanvas.Width = 284d;
                this.PART_CenterButton.SetValue(Canvas.LeftProperty, 88d);
                this.PART_RightButton.SetValue(Canvas.LeftProperty, 183d);
            }
            else
            {
                this.Width = 336d;
                this.PART_MessageCanvas.Width = 320d;
                this.PART_TextBlock.Width = 248d;
                this.PART_ButtonCanvas.Width = 320d;
                this.PART_LeftButton.SetValue(Canvas.LeftProperty, 28d);
                this.PART_CenterButton.SetValue(Canvas.LeftProperty, 123d);
                this.PART_RightButton.SetValue(Canvas.LeftProperty, 218d);
            }
        }

        /** あらかじめ決められたボタンのパターンから、ボタンを設定する。
         */
        private void SetupPresetButtons()
        {
            // ボタンを置き換える。
            if (this.Button == MessageBoxButtonEx.OK)
            {
                // The right slot always carries the focused button in every preset, so Enter
                // activates OK, Cancel or No rather than the affirmative choice.
                this.SetupButton(MessageBoxButtonPosition.Right, "OK", true);
            }
            else if (this.Button == MessageBoxButtonEx.OKCancel)
            {
                this.SetupButton(MessageBoxButtonPosition.Center, "OK", false);
                this.SetupButton(MessageBoxButtonPosition.Right, "キャンセル", true);
            }
            else if (this.Button == MessageBoxButtonEx.YesNo)
            {
                this.SetupButton(MessageBoxButtonPosition.Center, "はい", false);
                this.SetupButton(MessageBoxButtonPosition.Right, "いいえ", true);
            }
            else if (this.Button == MessageBoxButtonEx.YesNoCancel)
            {
                this.SetupButton(MessageBoxButtonPosition.Left, "はい", false);
                this.SetupButton(MessageBoxButtonPosition.Center, "いいえ", false);
                this.SetupButton(MessageBoxButtonPosition.Right, "キャンセル", true);

            }
        }

        /** 指定した座標にボタンを配置する。
         */
        public void SetupButton(MessageBoxButtonPosition position, string caption, bool isFocused)
        {
            // The slot is identified later only by its caption, so captions given to different
            // slots must differ for OnButtonClick to tell them apart.
            switch (position)
            {
                case MessageBoxButtonPosition.Left:
                    this.PART_LeftButton.Content = caption;
                    this.PART_LeftButton.Visibility = Visibility.Visible;
                    if (isFocused)
                        this.PART_LeftButton.Focus();
                    break;
                case MessageBoxButtonPosition.Center:
                    this.PART_CenterButton.Content = caption;
                    this.PART_CenterButton.Visibility = Visibility.Visible;
                    if (isFocused)
                        this.PART_CenterButton.Focus();
                    break;
                case MessageBoxButtonPosition.Right:
                    this.PART_RightButton.Content = caption;
                    this.PART_RightButton.Visibility = Visibility.Visible;
                    if (isFocused)
                        this.PART_RightButton.Focus();
                    break;
                default:
                    // An unknown position reports an assertion failure through the trace listeners
                    // and leaves all buttons unchanged.
                    Trace.Assert(false);
                    break;
            }
        }

        #endregion - 保護メソッド -

        #region - private メソッド -

        /** 効果音を鳴らす。
         */
        private void PlaySound()
        {
            // Error and Stop share the Hand value and Warning shares Exclamation, so they get
            // those sounds. Every other value, including None, plays the asterisk sound.
            switch (this.Image)
            {
                case MessageBoxImage.Hand:
                    System.Media.SystemSounds.Hand.Play();
                    break;
                case MessageBoxImage.Exclamation:
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
                case MessageBoxImage.Asterisk:
                case MessageBoxImage.Question:
                default:
                    System.Media.SystemSounds.Asterisk.Play();
                    break;
            }
        }

        /**
         * ボタンのクリックハンドラ。
         * 
         * ここでは、ボタンが押されたら、この子ウインドウを閉じる。
         */
        private void OnButtonClick(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // Slots are matched by comparing captions in the order left, center, right. If two
            // visible slots share a caption, the earlier slot wins. Hidden slots keep an empty
            // caption, so a visible button with an empty caption would match the left slot.
            if (button.Content.Equals(this.PART_LeftButton.Content))
            {
                if (this.FButton == MessageBoxButtonEx.YesNoCancel)
                {
                    this.FResult = MessageBoxResultEx.Yes;
                }
                else
                {
                    // Outside YesNoCancel the left slot can only have been filled through
                    // SetupButton, so it reports its position rather than a meaning.
                    this.FResult = MessageBoxResultEx.Left;
                }
            }
            else if (button.Content.Equals(this.PART_CenterButton.Content))
            {
                if (this.FButton == MessageBoxButtonEx.YesNoCancel)
                {
                    this.FResult = MessageBoxResultEx.No;
                }
                else if (this.FButton == MessageBoxButtonEx.OKCancel)
                {
                    this.FResult = MessageBoxResultEx.OK;
                }
                else if (this.FButton == MessageBoxButtonEx.YesNo)
                {
                    this.FResult = MessageBoxResultEx.Yes;
                }
                else
                {
                    // For the Custom preset, or for OK when the center slot was filled by hand,
                    // the position itself is returned.
                    this.FResult = MessageBoxResultEx.Center;
                }
            }
            else if (button.Content.Equals(this.PART_RightButton.Content))
            {
                if (this.FButton == MessageBoxButtonEx.YesNoCancel)
                {
                    this.FResult = MessageBoxResultEx.Cancel;
                }
                else if (this.FButton == MessageBoxButtonEx.OKCancel)
                {
                    this.FResult = MessageBoxResultEx.Cancel;
                }
                else if (this.FButton == MessageBoxButtonEx.YesNo)
                {
                    this.FResult = MessageBoxResultEx.No;
                }
                else if (this.FButton == MessageBoxButtonEx.OK)
                {
                    this.FResult = MessageBoxResultEx.OK;
                }
                else
                {
                    // Reached for the Custom preset, which returns the slot position instead of a
                    // meaning.
                    this.FResult = MessageBoxResultEx.Right;
                }
            }
            else
            {
                Trace.Assert(false);
            }

            // Close raises Window_Closed, which keeps this result because it is no longer None.
            this.Close();
        }

        /** アイコンイメージを設定する。
         */
        private void SetupButtonImage()
        {
            System.Drawing.Icon icon = null;

            // None and any other value leave icon null, so no image is set and the image element
            // keeps whatever the XAML gives it.
            switch (this.FImage)
            {
                case MessageBoxImage.Hand:
                    icon = System.Drawing.SystemIcons.Error;
                    break;
                case MessageBoxImage.Asterisk:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
                case MessageBoxImage.Question:
                    icon = System.Drawing.SystemIcons.Question;
                    break;
                case MessageBoxImage.Exclamation:
                    icon = System.Drawing.SystemIcons.Exclamation;
                    break;
            }

            // The Win32 system icon is converted to a WPF BitmapSource through its HICON.
            // Int32Rect.Empty takes the whole icon. None shows no icon.
            if (icon != null)
            {
                this.PART_Image.Source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
        }

        #endregion - private メソッド -
    }
}
