/*
 * Self-timer control for taking a photo: it counts down the chosen number of seconds, shows the
 * remaining count as an image, and then raises TimerComplete. Start raises TimerStart, then arms a
 * one-second DispatcherTimer whose ticks decrement count_ until completion. A zero delay completes
 * at once. A fold-out menu of four delay buttons sets TimerSec. IsOpen tracks whether that menu is
 * showing and decides how mouse movement restyles the photo button, background and open/close
 * toggle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SWANApplication.Views
{
    /// <summary>
    /// AutoShutter.xaml の相互作用ロジック
    /// </summary>
    public partial class AutoShutter : UserControl
    {
        #region Properties
        /// <summary>
        /// True only between OnMenuOpen and OnMenuClose; hover restyling is skipped while it is
        /// true.
        /// </summary>
        public bool IsOpen { get; set; }
        /// <summary>
        /// Set when Start begins and cleared when the countdown completes or Stop(true) is called;
        /// Stop(false) leaves it as it is.
        /// </summary>
        public bool IsBusy { get; set; }
        /// <summary>
        /// Countdown length in seconds; the timer buttons set it to 0, 3, 5 or 10. UpdateCountImage
        /// only has images for 0..10.
        /// </summary>
        public int TimerSec { get; set; }
        #endregion

        #region ClassVar
        /// <summary>
        /// Created on the control's Dispatcher, so ticks run on the UI thread and may update PART_
        /// elements directly.
        /// </summary>
        private readonly DispatcherTimer eventTimer_;

        /// <summary>
        /// Seconds still showing during a countdown; reloaded from TimerSec on each Start.
        /// </summary>
        private int count_;
        #endregion

        #region EventDef
        /// <summary>
        /// Both events bubble, so a parent element can handle start and completion without holding
        /// a reference to this control.
        /// </summary>
        public static readonly RoutedEvent TimerStartEvent =
            EventManager.RegisterRoutedEvent("TimerStart", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AutoShutter));
        public event RoutedEventHandler TimerStart
        {
            add { AddHandler(TimerStartEvent, value); }
            remove { RemoveHandler(TimerStartEvent, value); }
        }
        public static readonly RoutedEvent TimerCompleteEvent =
            EventManager.RegisterRoutedEvent("TimerComplete", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AutoShutter));
        public event RoutedEventHandler TimerComplete
        {
            add { AddHandler(TimerCompleteEvent, value); }
            remove { RemoveHandler(TimerCompleteEvent, value); }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AutoShutter()
        {
            InitializeComponent();

            // A one-second interval makes each tick equal to one displayed second.
            eventTimer_ = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher);
            eventTimer_.Interval = new TimeSpan(0, 0, 0, 1);

            IsOpen = false;
            IsBusy = false;
            TimerSec = 0;
        }

        /// <summary>
        ///  自動タイマー撮影の開始
        /// </summary>
        public void Start()
        {
            IsBusy = true;
            RaiseTimerStartEvent();

            // With no delay, TimerStart and TimerComplete are raised back to back, and no timer is
            // started.
            if (TimerSec == 0)
            {
                RaiseTimerCompleteEvent();
                IsBusy = false;
                return;
            }

            count_ = TimerSec;
            // The handler is attached on each Start and detached in Stop; a Start during a
            // countdown restarts it with the handler attached once.
            eventTimer_.Tick -= OnTimerTick;
            eventTimer_.Tick += OnTimerTick;
            eventTimer_.Start();
        }

        /// <summary>
        /// 自動タイマー撮影の中断・リセット
        /// </summary>
        public void Stop(bool isForceStop)
        {
            // Detaching here pairs with the attach in Start, so a later Start does not add a
            // second handler.
            eventTimer_.Stop();
            eventTimer_.Tick -= OnTimerTick;

            // A forced stop restores the initial count image and frees the control. A non-forced
            // stop, used when a countdown finishes, leaves both to the caller.
            if (isForceStop)
            {
                ResetCount();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Shows the starting count for the current TimerSec, or hides the image when TimerSec is
        /// 0. It changes Visibility only in the zero case.
        /// </summary>
        public void ResetCount()
        {
            if (TimerSec == 0)
            {
                PART_CountImage.Visibility = Visibility.Hidden;
                return;
            }
            UpdateCountImage(TimerSec);
        }

        #region Event Method

        /// <summary>
        /// タイマーカウント
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // Example with TimerSec = 3: the first tick shows 2, the second shows 1, and the third
            // completes, so TimerComplete fires about three seconds after Start.
            if (1 < count_)
            {
                count_--;
                UpdateCountImage(count_);
                return;
            }

            Stop(false);
            // Passing 0 clears the image source, so the count disappears when the shot is taken.
            UpdateCountImage(0);
            RaiseTimerCompleteEvent();
            IsBusy = false;
        }

        /// <summary>
        /// 撮影ボタンクリック
        /// </summary>
        public void OnClickPhotoButton(object sender, RoutedEventArgs e)
        {
            // Passing null takes the non-hover branch of OnMenuClose, which hides the toggle
            // before the countdown starts.
            OnMenuClose(null);
            Start();
        }

        /// <summary>
        /// メニューを開く
        /// </summary>
        public void OnMenuOpen()
        {
            PART_Background.Style = (Style)Resources["Style_OpenBorder"];
            PART_OpenCloseButton.Style = (Style)Resources["Style_CloseButton"];
            PART_TimerSecAButton.Visibility = Visibility.Visible;
            PART_TimerSecBButton.Visibility = Visibility.Visible;
            PART_TimerSecCButton.Visibility = Visibility.Visible;
            PART_TimerSecDButton.Visibility = Visibility.Visible;
            IsOpen = true;
        }

        /// <summary>
        /// メニューを閉じる
        /// </summary>
        public void OnMenuClose(object sender)
        {
            // A sender equal to the toggle means the pointer is still over it, so the hover styles
            // are kept. A null sender comes from code paths that close the menu, and the control
            // returns to its normal look.
            if (sender != null && sender.Equals(PART_OpenCloseButton))
            {
                PART_PhotoButton.Style = (Style)Resources["Style_PhotoButtonHover"];
                PART_Background.Style = (Style)Resources["Style_CloseBorderHover"];
            }
            else
            {
                PART_OpenCloseButton.Visibility = Visibility.Hidden;
                PART_PhotoButton.Style = (Style)Resources["Style_PhotoButtonNormal"];
                PART_Background.Style = (Style)Resources["Style_CloseBorderNormal"];
            }

            PART_OpenCloseButton.Style = (Style)Resources["Style_OpenButton"];

            PART_TimerSecAButton.Visibility = Visibility.Hidden;
            PART_TimerSecBButton.Visibility = Visibility.Hidden;
            PART_TimerSecCButton.Visibility = Visibility.Hidden;
            PART_TimerSecDButton.Visibility = Visibility.Hidden;
            IsOpen = false;
        }

        /// <summary>
        /// メニュー開閉ボタンクリック
        /// </summary>
        private void OnClickOpenCloseButton(object sender, RoutedEventArgs e)
        {
            if (IsOpen)
            {
                OnMenuClose(sender);
            }
            else
            {
                OnMenuOpen();
            }
        }

        /// <summary>
        /// タイマーボタンクリック
        /// </summary>
        private void OnClickTimerButton(object sender, RoutedEventArgs e)
        {
            // Made visible first so that B, C and D show their count; A hides it again. A sender
            // matching no button leaves TimerSec unchanged but still redraws its image.
            PART_CountImage.Visibility = Visibility.Visible;
            if (sender.Equals(PART_TimerSecAButton))
            {
                TimerSec = 0;
                PART_CountImage.Visibility = Visibility.Hidden;
            }
            else if (sender.Equals(PART_TimerSecBButton))
            {
                TimerSec = 3;
            }
            else if (sender.Equals(PART_TimerSecCButton))
            {
                TimerSec = 5;
            }
            else if (sender.Equals(PART_TimerSecDButton))
            {
                TimerSec = 10;
            }

            // For A this clears the image source, since 0 maps to no image.
            UpdateCountImage(TimerSec);
            OnMenuClose(null);
        }

        /// <summary>
        /// タイマー項目にカーソルが外れたイベント
        /// </summary>
        private void OnMouseLeaveControl(object sender, MouseEventArgs e)
        {
            if (IsOpen == false)
            {
                PART_PhotoButton.Style = (Style)Resources["Style_PhotoButtonNormal"];
                PART_Background.Style = (Style)Resources["Style_CloseBorderNormal"];
                PART_OpenCloseButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// タイマー項目にカーソルが合わさったイベント
        /// </summary>
        private void OnMouseMoveControl(object sender, MouseEventArgs e)
        {
            if (IsOpen == false)
            {
                // Three hover zones when the menu is closed: the photo button or count image, the
                // toggle button, and the rest of the toggle canvas.
                if ((PART_PhotoButton.InputHitTest(e.GetPosition(PART_PhotoButton)) != null) ||
                    (PART_CountImage.InputHitTest(e.GetPosition(PART_CountImage)) != null))
                {
                    PART_PhotoButton.Style = (Style)Resources["Style_PhotoButtonHover"];
                    PART_Background.Style = (Style)Resources["Style_CloseBorderNormal"];
                    PART_OpenCloseButton.Visibility = Visibility.Visible;
                }
                else if (PART_OpenCloseButton.InputHitTest(e.GetPosition(PART_OpenCloseButton)) != null)
                {
                    PART_PhotoButton.Style = (Style)Resources["Style_PhotoButtonHover"];
                    PART_Background.Style = (Style)Resources["Style_CloseBorderHover"];
                    // A transparent canvas behind the hovered toggle keeps the hover border style
                    // visible around it.
                    PART_OpenCloseCanvas.Background = Brushes.Transparent;
                    PART_OpenCloseButton.Visibility = Visibility.Visible;
                }
                else
                {
                    // A non-null background lets the canvas take part in the hit test below, so
                    // the pointer over empty canvas area is detected and resets the styles.
                    PART_OpenCloseCanvas.Background = Brushes.White;
                    if (PART_OpenCloseCanvas.InputHitTest(e.GetPosition(PART_OpenCloseCanvas)) != null)
                    {
                        PART_OpenCloseButton.Visibility = Visibility.Hidden;
                        PART_PhotoButton.Style = (Style)Resources["Style_PhotoButtonNormal"];
                        PART_Background.Style = (Style)Resources["Style_CloseBorderNormal"];
                    }
                }
            }
        }
        #endregion

        #region EventRaise

        /// <summary>
        /// 自動タイマー撮影開始イベント
        /// </summary>
        private void RaiseTimerStartEvent()
        {
            var newEventArgs = new RoutedEventArgs(TimerStartEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// 自動タイマー撮影完了イベント
        /// </summary>
        private void RaiseTimerCompleteEvent()
        {
            var newEventArgs = new RoutedEventArgs(TimerCompleteEvent);
            RaiseEvent(newEventArgs);
        }

        #endregion

        #region Private Method

        /// <summary>
        /// タイマーカウントに合わせたカウント数字の表示
        /// </summary>
        private void UpdateCountImage(int value)
        {
            Uri uri = null;
            // Only 0..10 build a resource URI; any other value asserts and leaves the URI null.
            switch (value)
            {
                case 0:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_0.png", UriKind.Relative);
                    break;
                case 1:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_1.png", UriKind.Relative);
                    break;
                case 2:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_2.png", UriKind.Relative);
                    break;
                case 3:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_3.png", UriKind.Relative);
                    break;
                case 4:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_4.png", UriKind.Relative);
                    break;
                case 5:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_5.png", UriKind.Relative);
                    break;
                case 6:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_6.png", UriKind.Relative);
                    break;
                case 7:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_7.png", UriKind.Relative);
                    break;
                case 8:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_8.png", UriKind.Relative);
                    break;
                case 9:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_9.png", UriKind.Relative);
                    break;
                case 10:
                    uri = new Uri("/SWANApplication;component/Resources/PIC_timer_10.png", UriKind.Relative);
                    break;
                default:
                    System.Diagnostics.Trace.Assert(false);
                    break;
            }
            
            // Convert.ToBoolean is false only for 0, so 0 and unmatched values both fall through
            // and set Source to null, leaving an empty image.
            if (Convert.ToBoolean(value) && (uri != null))
            {
                var bi = new BitmapImage(uri);
                PART_CountImage.Source = bi;
                return;
            }

            PART_CountImage.Source = null;
        }
        #endregion
    }
}
