/*
 * Drives a loading spinner whose XAML holds the SpinnerRotate transform and the ellipses C0 to
 * C10. A dispatcher timer turns SpinnerRotate by 36 degrees every 60 milliseconds, but only while
 * the control is visible. Becoming visible subscribes the tick handler and starts the timer.
 * Becoming hidden, or being unloaded, stops the timer and removes the handler. On load, the eleven
 * ellipses are placed around a circle of radius 50 centred at (50, 50).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SWANApplication.Views
{
    public partial class LoadingWait : UserControl
    {
        private readonly DispatcherTimer animationTimer;

        public LoadingWait()
        {
            InitializeComponent();

            // The timer runs on this control's dispatcher, so each tick executes on the UI thread,
            // where SpinnerRotate may be changed.
            animationTimer = new DispatcherTimer(DispatcherPriority.Normal, this.Dispatcher);
            animationTimer.Interval = new TimeSpan(0, 0, 0, 0, 60);
        }

        private void Start()
        {
            animationTimer.Tick += HandleAnimationTick;
            animationTimer.Start();
        }

        private void Stop()
        {
            animationTimer.Stop();
            animationTimer.Tick -= HandleAnimationTick;
        }

        private void HandleAnimationTick(object sender, EventArgs e)
        {
            // The modulo keeps the angle in [0, 360); for example, 324 + 36 wraps to 0.
            SpinnerRotate.Angle = (SpinnerRotate.Angle + 36) % 360;
        }

        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            const double offset = Math.PI;
            // A step is a twelfth of a circle, 30 degrees, but only eleven ellipses are placed, so
            // one of the twelve slots stays empty.
            const double step = Math.PI * 2 / 12.0;

            SetPosition(C0, offset, 0, step);
            SetPosition(C1, offset, 1, step);
            SetPosition(C2, offset, 2, step);
            SetPosition(C3, offset, 3, step);
            SetPosition(C4, offset, 4, step);
            SetPosition(C5, offset, 5, step);
            SetPosition(C6, offset, 6, step);
            SetPosition(C7, offset, 7, step);
            SetPosition(C8, offset, 8, step);
            SetPosition(C9, offset, 9, step);
            SetPosition(C10, offset, 10, step);
        }

        private void SetPosition(Ellipse ellipse, double offset, double posOffSet, double step)
        {
            // With offset pi, C0 gets sin(pi) = 0 and cos(pi) = -1, so left is 50 and top is 0,
            // the top of the circle. C1 lands at left 25 and top about 6.7, and each later index
            // moves another 30 degrees counter-clockwise.
            ellipse.SetValue(Canvas.LeftProperty, 50 + Math.Sin(offset + posOffSet * step) * 50);
            ellipse.SetValue(Canvas.TopProperty, 50 + Math.Cos(offset + posOffSet * step) * 50);
        }

        private void HandleUnloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        private void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var isVisible = (bool)e.NewValue;

            if (isVisible)
            {
                Start();
            }
            else
            {
                Stop();
            }
        }
    }
}
