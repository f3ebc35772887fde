/*
 * Shows a topmost toast that stays out of the taskbar, in the bottom-right corner of the primary
 * screen. On load it converts the screen's working area from device pixels to WPF units to
 * position itself, and it hides its logo when the OEM override is active. It closes itself when
 * its animation completes. UIScaleFactor resizes the width and font size together from fixed base
 * values.
 */
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace VelmeRio
{
    /// <summary>
    /// Interaction logic for NotificationWindow.xaml
    /// </summary>
    public partial class NotificationWindow : Window
    {
        private const double DEFAULT_WIDTH = 333.0;
        private const double DEFAULT_FONTSIZE = 12.0;
        private double m_UIScaleFactor = 1.0;

        public NotificationWindow()
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Topmost = true;
           
            this.Loaded += OnNotificationWindowLoaded;
        }



        #region Event Delegates

        private void OnNotificationWindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Drawing.Rectangle workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                // Screen reports device pixels, while Left and Top take device-independent units;
                // TransformFromDevice converts between them. For example, at 150% scaling a right
                // edge at 1920 pixels becomes 1280 units.
                Matrix dpiScale = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
                Point bottomRight = dpiScale.Transform(new Point(workingArea.Right, workingArea.Bottom));

                // ActualWidth and ActualHeight are already measured by Loaded. The window sits 25
                // units in from the right edge, flush with the bottom of the working area.
                Left = bottomRight.X - this.ActualWidth - 25;
                Top = bottomRight.Y - this.ActualHeight;

                if (OEMHelper.GetInstance().IsOEMOverrided)
                {
                    x_NotificationLogo.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                // Positioning errors are logged, not rethrown, so the window stays wherever WPF
                // first placed it.
                ShellContext.GetInstance().Logger.Log(TraceModule.TRACEMODULE_GENERAL, TraceLevel.TRACELEVEL_ERROR, "Error while positioning notification:");
                ShellContext.GetInstance().Logger.Log(TraceModule.TRACEMODULE_GENERAL, ex);
            }
        }

        private void OnNotificationAnimationCompleted(object sender, EventArgs e)
        {
            // The toast removes itself once its animation has run, so callers do not need to close
            // it.
            Close();
        }

        #endregion

        #region Properties

        public string Text
        {
            get { return this.x_NotificationContent.Text; }
            set { this.x_NotificationContent.Text = value; }
        }

        public InlineCollection Inlines
        {
            get { return x_NotificationContent.Inlines; }
        }

        public double UIScaleFactor
        {
            get { return m_UIScaleFactor; }
            set
            {
                // Assigning the current factor does nothing, so the initial 1.0 leaves the XAML
                // width and font size untouched. For example, 1.5 gives a width of 499.5 and a
                // font size of 18.
                if (m_UIScaleFactor != value)
                {
                    m_UIScaleFactor = value;
                    this.Width = DEFAULT_WIDTH * m_UIScaleFactor;
                    this.x_NotificationContent.FontSize = DEFAULT_FONTSIZE * m_UIScaleFactor;
                }
            }
        }

        #endregion
    }
}
