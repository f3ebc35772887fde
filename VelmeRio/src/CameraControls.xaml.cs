/*
 * A WPF user control that drives an ONVIF camera's pan, tilt, zoom and presets through an
 * OnVifClientHelper. Setting Host, HttpPort, Username, Password or ProfileToken rebuilds the
 * helper in InitOnvifConnection, which then loads the preset list on a pool thread. Pointer drags
 * on the pan-tilt and zoom pads, and the two external entry points, turn offsets into speeds,
 * redraw a line on the pad and send ContinuousMove on pool threads, throttled to one send per 150
 * ms. Releasing the button, or the auto-stop timer, sends StopPtz. Calls that read or replace
 * m_OnvifHelper on the calling thread hold m_OnvifLock, and PtzCapabilities decides which pads and
 * preset buttons UpdateCapabilities shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Ion.Framework.Logging;
using Ion.OnVif.Client;

namespace VelmeRio
{
    /// <summary>
    /// Camera controls (PTZ) interface.
    /// <para>
    /// On first load (the view shows as collapsed) hitting the first control will
    /// fire the OpenStatusChanged event so that the host application can position the control.
    /// If the host application does not fire Collapse as appropriate, the control will continue to
    /// show as open, i.e. taking up screen space.
    /// </para>
    /// </summary>
    public partial class CameraControls : UserControl
    {
        #region Properties

        /// <summary>
        /// Starts false. Because the setter acts only on a change, assigning false before any true
        /// does nothing, and the pin buttons keep their XAML visibility.
        /// </summary>
        private bool m_Pinned;

        /// <summary>
        /// Define the sign of the pinned property.
        /// Not pinned (collapsed) means no space used on the screen except to show the form a bit.
        /// Pinned (open) means there will be a title bar (of sorts) which be covered by another
        /// control, and a small rendering of the opened control bottom left of this usercontrol.
        /// </summary>
        public bool Pinned
        {
            get { return m_Pinned; }
            set
            {
                if (value != m_Pinned)
                {
                    m_Pinned = value;

                    // Exactly one of the two buttons is shown: the one that switches to the other
                    // state.
                    x_btnPin.Visibility = m_Pinned ? Visibility.Collapsed : Visibility.Visible;
                    x_btnUnpin.Visibility = m_Pinned ? Visibility.Visible : Visibility.Collapsed;

                    // Raised after the buttons are updated, on whatever thread assigned the
                    // property.
                    PinStatusChanged?.Invoke(this, m_Pinned);
                }
            }
        }

        /// <summary>
        /// Empty counts as missing in InitOnvifConnection, so no helper exists until all four
        /// strings are set.
        /// </summary>
        private string m_Host = "";

        /// <summary>
        /// Host name or IP address for the camera (or video encoder).
        /// </summary>
        public string Host
        {
            get { return m_Host; }
            set
            {
                if (m_Host != value)
                {
                    m_Host = value;
                    // Each real change rebuilds the connection. Setting the four strings one after
                    // another runs InitOnvifConnection four times, and only the runs made once all
                    // four are set create a helper and start a preset load.
                    InitOnvifConnection();
                }
            }
        }

        /// <summary>
        /// Unlike the strings, the port is never checked and is passed to GetInstance as it stands.
        /// </summary>
        private int m_HttpPort = 80;

        /// <summary>
        /// ONVIF HTTP port number. 80 is the default port assumed by the ONVIF standard,
        /// and clients have been known to require a GetCapabilities call on port 80 first to
        /// obtain the proper port number to use.
        /// </summary>
        public int HttpPort
        {
            get { return m_HttpPort; }
            set
            {
                if (m_HttpPort != value)
                {
                    m_HttpPort = value;
                    InitOnvifConnection();
                }
            }
        }

        private string m_Username = "";

        /// <summary>
        /// Username to use with ONVIF digest authentication.
        /// </summary>
        public string Username
        {
            get { return m_Username; }
            set
            {
                if (m_Username != value)
                {
                    m_Username = value;
                    InitOnvifConnection();
                }
            }
        }

        private string m_Password = "";

        /// <summary>
        /// Password to use with ONVIF digest authentication.
        /// </summary>
        public string Password
        {
            get { return m_Password; }
            set
            {
                if (m_Password != value)
                {
                    m_Password = value;
                    InitOnvifConnection();
                }
            }
        }

        private string m_ProfileToken = "";

        /// <summary>
        /// ONVIF media profile token for which to control PTZ.
        /// </summary>
        public string ProfileToken
        {
            get { return m_ProfileToken; }
            set
            {
                if (m_ProfileToken != value)
                {
                    m_ProfileToken = value;
                    InitOnvifConnection();
                }
            }
        }

        /// <summary>
        /// Read directly by the external pan/tilt/zoom methods and by UpdateCapabilities.
        /// </summary>
        private DatasourcePtzCapabilities m_PtzCapabilities;

        /// <summary>
        /// Bitfield of supported PTZ capabilities, defined by enum class DatasourcePtzCapabilities
        /// as returned by the IonAPI /GetCapabilities/ and /GetAvailableTypes/ calls.
        /// </summary>
        public DatasourcePtzCapabilities PtzCapabilities
        {
            get { return m_PtzCapabilities; }
            set
            {
                if (m_PtzCapabilities != value)
                {
                    // Only stored here. Pad and button visibility changes only on the next
                    // UpdateCapabilities call, from a visibility change or a connection property
                    // change.
                    m_PtzCapabilities = value;
                }
            }
        }

        /// <summary>
        /// The same instance is bound as the combo box ItemsSource. It is cleared and refilled,
        /// never replaced, so the binding stays valid.
        /// </summary>
        private readonly ObservableCollection<PTZPreset> m_Presets = new ObservableCollection<PTZPreset>();

        /// <summary>
        /// PTZ presets of the current profile, sorted by token.
        /// </summary>
        private ObservableCollection<PTZPreset> Presets
        {
            get { return m_Presets; }
        }

        #endregion // Properties

        #region Constructors

        public CameraControls()
        {
            InitializeComponent();

            // The field has no initializer, so it is null here and a new timer is always created.
            // A DispatcherTimer made in the constructor ticks on this control's dispatcher thread.
            m_AutoStopPtzTimer = m_AutoStopPtzTimer ?? new DispatcherTimer() { };
            m_AutoStopPtzTimer.Tick +=
                new EventHandler(AutoStopPtzTimerCallback);
        }

        #endregion /// Constructors

        /// <summary>
        /// Collapse the control (to min space used on the screen)
        /// </summary>
        public void Collapse()
        {
            // Same view switch and event as the close button, for the host to call.
            x_CollapsedView.Visibility = Visibility.Visible;
            x_NormalView.Visibility = Visibility.Collapsed;

            OpenStatusChanged?.Invoke(this, false);
        }

        /// <summary>
        /// Pan/tilt the camera as indicated by a pointing device.
        /// </summary>
        /// <param name="panSpeed">Desired pan speed. Native float type for ONVIF.</param>
        /// <param name="tiltSpeed">Desired tilt speed. Native float type for ONVIF.</param>
        public void PanTiltFromExternal(double panSpeed, double tiltSpeed)
        {
            // Speeds are not clamped here, unlike OnPanTiltMouseMove. They reach the pad and
            // ContinuousMove as given.
            if ((m_PtzCapabilities & DatasourcePtzCapabilities.PanTiltContinuous) != 0)
            {
                lock (m_OnvifLock)
                {
                    if (m_OnvifHelper != null)
                    {
                        UpdatePanTiltPad(panSpeed, tiltSpeed);

                        // Send only once per 150ms
                        if ((DateTime.UtcNow - m_LastPtzCmdTime > c_PtzCmdPacing) ||
                            ((panSpeed == 0.0) && (tiltSpeed == 0.0)))
                        {
                            // A (0,0) request skips the pacing check so a stop is not dropped. For
                            // example, 100 ms after the last send, (0.3, 0) only redraws the pad,
                            // but (0, 0) is sent.
                            m_LastPtzCmdTime = DateTime.UtcNow;
                            // The lambda reads m_OnvifHelper and m_ProfileToken when it runs on
                            // the pool thread, outside the lock, so it uses whatever values they
                            // hold at that time.
                            Task.Run(() =>
                            {
                                m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                                    $"PTZ.ContinuousMove(pan {panSpeed}, tilt {tiltSpeed})");

                                m_OnvifHelper.ContinuousMove(m_ProfileToken, (float)panSpeed, (float)tiltSpeed, 0.0f, c_DefaultPtzCmdTimeout);

                                m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                                    $"PTZ.ContinuousMove complete.");
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zoom the camera as indicated by a zoomal device.
        /// </summary>
        /// <param name="zoomSpeed">Desired zoom speed. Native float type for ONVIF.</param>
        /// <param name="timeoutMs">Desired timeout of the zoom command in milliseconds.</param>
        public void ZoomFromExternal(double zoomSpeed, int timeoutMs)
        {
            // Either the analog or the digital continuous-zoom bit enables this method.
            if ((m_PtzCapabilities & (
                DatasourcePtzCapabilities.AnalogZoomContinuous |
                DatasourcePtzCapabilities.DigitalZoomContinuous)) != 0)
            {
                lock (m_OnvifLock)
                {
                    if (m_OnvifHelper != null)
                    {
                        // ONVIF accepts only second timeout intervals.
                        int timeout = Math.Max((timeoutMs + 999) / 1000, 1);

                        UpdateZoomPad(zoomSpeed);

                        // The timeout was rounded up to whole seconds with a floor of 1: 1500 ms
                        // gives 2, 1000 gives 1, 0 gives 0 and then 1. Zoom is not paced, so every
                        // call sends a command.
                        Task.Run(() =>
                        {
                            m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                                $"PTZ.ContinuousMove(zoom {zoomSpeed})");

                            m_OnvifHelper.ContinuousMove(m_ProfileToken, 0.0f, 0.0f, (float)zoomSpeed, timeout);

                            m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                                $"PTZ.ContinuousMove complete.");
                        });

                        // Install a local timer to stop the zoom after the specified timeout
                        m_AutoStopPtzTimer.Interval = TimeSpan.FromMilliseconds(timeoutMs);
                        // The local timer uses the exact milliseconds while the camera got
                        // rounded-up seconds. For 1500 ms the camera is told 2 s and StopPtz
                        // follows after 1.5 s.
                        m_AutoStopPtzTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread when the zoom timer elapses, sending the same StopPtz call
        /// as a button release. It neither takes m_OnvifLock nor checks the helper.
        /// </summary>
        private void AutoStopPtzTimerCallback(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot per ZoomFromExternal call.
            m_AutoStopPtzTimer.Stop();

            UpdateZoomPad(0.0);

            Task.Run(() =>
            {
                m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                    $"PTZ.Stop()");

                m_OnvifHelper.StopPtz(m_ProfileToken, true, true, true, true);

                m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                    $"PTZ.Stop complete.");
            });
        }

        #region Events

        /// <summary>
        /// Delegate signature for a control opening or collapsing events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="opened"></param>
        public delegate void OnCameraCtrlOpenStatusHandler(CameraControls sender, bool opened);

        /// <summary>
        /// This event is triggered when the main controls is opened or collapsed.
        /// </summary>
        public virtual event OnCameraCtrlOpenStatusHandler OpenStatusChanged;

        /// <summary>
        /// Delegate signature for a control pinning or unpinning events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pinned"></param>
        public delegate void OnCameraCtrlPinStatusHandler(CameraControls sender, bool pinned);

        /// <summary>
        /// This event is triggered when the main controls is pinned or unpinned.
        /// </summary>
        public virtual event OnCameraCtrlPinStatusHandler PinStatusChanged;

        #endregion /// Events

        #region UI Event Handlers

        /// <summary>
        /// Re-applies capability visibility each time the control is shown or hidden, because the
        /// PtzCapabilities setter does not.
        /// </summary>
        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateCapabilities();
        }

        private void OnBtnPinClick(object sender, RoutedEventArgs e)
        {
            // The Pinned setter updates the buttons and raises PinStatusChanged.
            Pinned = true;
        }

        private void OnBtnUnpinClick(object sender, RoutedEventArgs e)
        {
            Pinned = false;
        }

        /// <summary>
        /// Switches to the full view and tells the host, which is expected to lay the control out
        /// again.
        /// </summary>
        private void OnBtnOpenClick(object sender, RoutedEventArgs e)
        {
            x_CollapsedView.Visibility = Visibility.Collapsed;
            x_NormalView.Visibility = Visibility.Visible;

            OpenStatusChanged?.Invoke(this, true);

            // Null sender and args are passed because the refresh handler ignores them. A camera
            // with no presets leaves the list empty, so every open refreshes again.
            if (Presets.Count == 0)
                // Refresh the presets when the control is first opened
                OnRefreshPresetsClick(null, null);
        }

        /// <summary>
        /// Mirrors Collapse.
        /// </summary>
        private void OnBtnCloseClick(object sender, RoutedEventArgs e)
        {
            x_CollapsedView.Visibility = Visibility.Visible;
            x_NormalView.Visibility = Visibility.Collapsed;

            OpenStatusChanged?.Invoke(this, false);
        }

        /// <summary>
        /// Starts pan/tilt at the pressed point. The speed is the offset from centre divided by
        /// half the size: width 200, X=150 gives (150-100)/100 = 0.5.
        /// </summary>
        private void OnPanTiltLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            // Capturing the pad keeps delivering move and button-up events after the pointer
            // leaves it, so the stop on release is not missed.
            Mouse.Capture(sender as Border, CaptureMode.Element);

            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    var ctrl = sender as Border;
                    var p = e.GetPosition(ctrl);
                    // Y grows downward on screen, so negating makes points above centre tilt up.
                    // Height 200, Y=50 gives -0.5, then 0.5.
                    var panSpeed = (p.X - ctrl.ActualWidth / 2) / (ctrl.ActualWidth / 2);
                    var tiltSpeed = (p.Y - ctrl.ActualHeight / 2) / (ctrl.ActualHeight / 2);
                    // Y-axis inverted
                    tiltSpeed = -tiltSpeed;

                    UpdatePanTiltPad(panSpeed, tiltSpeed);

                    // This first command is not paced and does not set m_LastPtzCmdTime, so the
                    // next move may send again within 150 ms.
                    Task.Run(() =>
                    {
                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.ContinuousMove(pan {panSpeed}, tilt {tiltSpeed})");

                        m_OnvifHelper.ContinuousMove(m_ProfileToken, (float)panSpeed, (float)tiltSpeed, 0.0f, c_DefaultPtzCmdTimeout);

                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.ContinuousMove complete.");
                    });
                }
            }
        }

        /// <summary>
        /// Follows the drag while the left button is held. Hover moves without a pressed button are
        /// ignored.
        /// </summary>
        private void OnPanTiltMouseMove(object sender, MouseEventArgs e)
        {
            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        var ctrl = sender as Border;
                        var p = e.GetPosition(ctrl);
                        var panSpeed = (p.X - ctrl.ActualWidth / 2) / (ctrl.ActualWidth / 2);
                        var tiltSpeed = (p.Y - ctrl.ActualHeight / 2) / (ctrl.ActualHeight / 2);
                        // Y-axis inverted
                        tiltSpeed = -tiltSpeed;

                        // Under capture the pointer can be outside the pad: X=-50 on width 200
                        // gives -1.5, clamped to -1.
                        panSpeed = Math.Max(-1.0, panSpeed);
                        panSpeed = Math.Min(panSpeed, 1.0);
                        tiltSpeed = Math.Max(-1.0, tiltSpeed);
                        tiltSpeed = Math.Min(tiltSpeed, 1.0);

                        UpdatePanTiltPad(panSpeed, tiltSpeed);

                        // Send only once per 150ms
                        if (DateTime.UtcNow - m_LastPtzCmdTime > c_PtzCmdPacing)
                        {
                            // Moves within 150 ms of the last send only redraw the pad. A final
                            // position reached inside that window is not sent unless another move
                            // follows.
                            m_LastPtzCmdTime = DateTime.UtcNow;
                            Task.Run(() =>
                            {
                                m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                                    $"PTZ.ContinuousMove(pan {panSpeed}, tilt {tiltSpeed})");

                                m_OnvifHelper.ContinuousMove(m_ProfileToken, (float)panSpeed, (float)tiltSpeed, 0.0f, c_DefaultPtzCmdTimeout);

                                m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                                    $"PTZ.ContinuousMove complete.");
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends the drag: releases capture, centres the pad line and stops the camera.
        /// </summary>
        private void OnPanTiltLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            // CaptureMode.None releases the mouse capture taken on button down.
            Mouse.Capture(sender as Border, CaptureMode.None);

            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    UpdatePanTiltPad(0.0, 0.0);

                    Task.Run(() =>
                    {
                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.Stop()");

                        m_OnvifHelper.StopPtz(m_ProfileToken, true, true, true, true);

                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.Stop complete.");
                    });
                }
            }
        }

        /// <summary>
        /// Zoom uses only the horizontal offset: right of centre gives a positive speed, left a
        /// negative one, clamped to -1..1.
        /// </summary>
        private void OnZoomLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            Mouse.Capture(sender as Border, CaptureMode.Element);

            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    var ctrl = sender as Border;
                    var p = e.GetPosition(ctrl);
                    var zoomSpeed = (p.X - ctrl.ActualWidth / 2) / (ctrl.ActualWidth / 2);

                    zoomSpeed = Math.Max(-1.0, zoomSpeed);
                    zoomSpeed = Math.Min(zoomSpeed, 1.0);

                    UpdateZoomPad(zoomSpeed);

                    Task.Run(() =>
                    {
                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.ContinuousMove(zoom {zoomSpeed})");

                        m_OnvifHelper.ContinuousMove(m_ProfileToken, 0.0f, 0.0f, (float)zoomSpeed, c_DefaultPtzCmdTimeout);

                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.ContinuousMove complete.");
                    });
                }
            }
        }

        /// <summary>
        /// Same pacing and clamping as OnPanTiltMouseMove, on the zoom axis only.
        /// </summary>
        private void OnZoomMouseMove(object sender, MouseEventArgs e)
        {
            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        var ctrl = sender as Border;
                        var p = e.GetPosition(ctrl);
                        var zoomSpeed = (p.X - ctrl.ActualWidth / 2) / (ctrl.ActualWidth / 2);

                        zoomSpeed = Math.Max(-1.0, zoomSpeed);
                        zoomSpeed = Math.Min(zoomSpeed, 1.0);

                        UpdateZoomPad(zoomSpeed);

                        // Send only once per 150ms
                        if (DateTime.UtcNow - m_LastPtzCmdTime > c_PtzCmdPacing)
                        {
                            m_LastPtzCmdTime = DateTime.UtcNow;
                            Task.Run(() =>
                            {
                                m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                                    $"PTZ.ContinuousMove(zoom {zoomSpeed})");

                                m_OnvifHelper.ContinuousMove(m_ProfileToken, 0.0f, 0.0f, (float)zoomSpeed, c_DefaultPtzCmdTimeout);

                                m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                                    $"PTZ.ContinuousMove complete.");
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Release counterpart of OnZoomLeftButtonDown, with the same StopPtz call as pan/tilt
        /// release.
        /// </summary>
        private void OnZoomLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            Mouse.Capture(sender as Border, CaptureMode.None);

            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    UpdateZoomPad(0.0);

                    Task.Run(() =>
                    {
                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.Stop()");

                        m_OnvifHelper.StopPtz(m_ProfileToken, true, true, true, true);

                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.Stop complete.");
                    });
                }
            }
        }

        /// <summary>
        /// Moves to the selected preset at full speed on every axis. Nothing happens if no preset
        /// is selected or no helper exists.
        /// </summary>
        private void OnGotoPresetClick(object sender, RoutedEventArgs e)
        {
            var preset = x_cbPresets.SelectedItem as PTZPreset;
            if (preset == null)
            {
                return;
            }

            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    // Built under the lock and captured, with the preset, by the pool-thread
                    // lambda.
                    var speed = new PTZSpeed {
                        PanTilt = new Vector2D {
                            x = 1.0f, y = 1.0f
                        },
                        Zoom = new Vector1D {
                            x = 1.0f
                        }
                    };

                    Task.Run(() =>
                    {
                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.GotoPreset(name '{preset.Name}')");

                        m_OnvifHelper.GotoPreset(m_ProfileToken, preset.token, speed);

                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.GoToPreset complete.");
                    });
                }
            }
        }

        /// <summary>
        /// Stores the current position into the selected preset. Unlike movement, SetPreset runs
        /// synchronously on the UI thread while holding the lock.
        /// </summary>
        private void OnSetPresetClick(object sender, RoutedEventArgs e)
        {
            var preset = x_cbPresets.SelectedItem as PTZPreset;
            if (preset == null)
            {
                return;
            }

            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                        $"PTZ.SetPreset(name '{preset.Name}')");

                    // The token returned by the camera replaces the stored one. The list is not
                    // re-sorted if the token changes.
                    preset.token = m_OnvifHelper.SetPreset(m_ProfileToken, preset.Name, preset.token);

                    m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                        $"PTZ.SetPreset complete.");
                }
            }
        }

        /// <summary>
        /// Asks for a name, rejects names already in the list, then creates the preset on the
        /// camera and inserts it in token order.
        /// </summary>
        private void OnNewPresetClick(object sender, RoutedEventArgs e)
        {
            var dlg = new NewPresetWindow();

            // ShowDialog returns a nullable bool, and null is treated like cancel.
            if (!(dlg.ShowDialog() ?? false))
            {
                return;
            }

            var newPreset = new PTZPreset()
            {
                Name = dlg.PresetName
            };

            foreach (var preset in Presets)
            {
                // Two-argument String.Compare is case-sensitive and culture-aware, and only
                // presets currently in the list are checked.
                if (String.Compare(newPreset.Name, preset.Name) == 0)
                {
                    IonMessageBox.Show(String.Format(
                            Properties.Resources.NEW_PRESET_DUPLICATENAME, newPreset.Name),
                        MessageBoxButton.OK);
                    return;
                }
            }

            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                        $"PTZ.SetPreset(name '{newPreset.Name}')");

                    // A null token asks the camera to create a new preset. A null or empty result
                    // is treated as failure below.
                    newPreset.token = m_OnvifHelper.SetPreset(m_ProfileToken, newPreset.Name, null);

                    m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                        $"PTZ.SetPreset complete.");

                    if (!String.IsNullOrEmpty(newPreset.token))
                    {
                        // Sort presets by token!?
                        int insertIndex = 0;
                        // Linear scan for the first token not less than the new one. Tokens
                        // "1","3" and new "2" give index 1. Because this is a string comparison,
                        // "10" sorts before "2".
                        for (; (insertIndex < Presets.Count) && (String.Compare(newPreset.token, Presets[insertIndex].token) > 0); ++insertIndex) ;
                        Presets.Insert(insertIndex, newPreset);
                        x_cbPresets.SelectedItem = newPreset;

                        // After an insert the count is at least 1, so this always hides the
                        // placeholder.
                        x_txtPresetPlaceHolder.Visibility = Presets.Count == 0 ?
                            Visibility.Visible : Visibility.Collapsed;
                    }
                    else
                    {
                        // TimeoutException (or another exception of some type was produced).
                        IonMessageBox.Show(
                            Properties.Resources.NEW_PRESET_TIMEOUT,
                            MessageBoxButton.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected preset after a Yes/No confirmation, calling the camera
        /// synchronously on the UI thread.
        /// </summary>
        private void OnRemovePresetClick(object sender, RoutedEventArgs e)
        {
            var preset = x_cbPresets.SelectedItem as PTZPreset;
            if (preset == null)
            {
                return;
            }

            var msg = String.Format(
                Properties.Resources.REMOVE_PRESET_CONFIRM, preset.Name);

            var res = IonMessageBox.Show(msg, MessageBoxButton.YesNo);

            if (res != MessageBoxResult.Yes)
            {
                return;
            }

            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                        $"PTZ.RemovePreset(name '{preset.Name}')");

                    m_OnvifHelper.RemovePreset(m_ProfileToken, preset.token);

                    m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                        $"PTZ.RemovePreset complete.");

                    // The local list drops the preset once RemovePreset returns. No result from
                    // that call is examined.
                    Presets.Remove(preset);
                    x_cbPresets.SelectedIndex = 0;

                    x_txtPresetPlaceHolder.Visibility = Presets.Count == 0 ?
                        Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Reloads presets synchronously under the lock on the calling thread. The combo box
        /// settings are queued to the dispatcher and applied after this handler returns.
        /// </summary>
        private void OnRefreshPresetsClick(object sender, RoutedEventArgs e)
        {
            lock (m_OnvifLock)
            {
                if (m_OnvifHelper != null)
                {
                    m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                        $"PTZ.GetPresets()");
                    var presets = m_OnvifHelper.GetPresets(m_ProfileToken);
                    m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                        $"PTZ.GetPresets() returned {presets.Count} presets");

                    // Clearing and inserting into the bound collection updates the combo box at
                    // once. The queued step only re-selects the first item and sets the
                    // placeholder.
                    Presets.Clear();
                    foreach (var preset in presets)
                    {
                        // Sort presets by token!?
                        int insertIndex = 0;
                        // Same token-order insertion as in OnNewPresetClick, applied to each
                        // preset in turn.
                        for (; (insertIndex < Presets.Count) && (String.Compare(preset.token, Presets[insertIndex].token) > 0); ++insertIndex) ;
                        Presets.Insert(insertIndex, preset);
                    }

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        x_cbPresets.ItemsSource = Presets;
                        x_cbPresets.SelectedIndex = 0;

                        x_txtPresetPlaceHolder.Visibility = Presets.Count == 0 ?
                            Visibility.Visible : Visibility.Collapsed;
                    }));
                }
            }
        }

        #endregion // UI Event Handlers

        #region Implementation

        /// <summary>
        /// Taken from the shell context when the control is constructed.
        /// </summary>
        private readonly ILogger m_Logger = ShellContext.GetInstance().Logger;

        /// <summary>
        /// Passed as the ContinuousMove timeout and also reused as the zoom line's stroke thickness
        /// in UpdateZoomPad.
        /// </summary>
        private const int c_DefaultPtzCmdTimeout = 10;

        /// <summary>
        /// Held by UI handlers and the preset loader while they read or replace m_OnvifHelper.
        /// </summary>
        private readonly object m_OnvifLock = new object();
        private OnVifClientHelper m_OnvifHelper;
        private readonly TimeSpan c_PtzCmdPacing = TimeSpan.FromMilliseconds(150);
        /// <summary>
        /// MinValue makes the first paced command always pass the 150 ms check.
        /// </summary>
        private DateTime m_LastPtzCmdTime = DateTime.MinValue;

        private readonly DispatcherTimer m_AutoStopPtzTimer;

        /// <summary>
        /// Resets the pads and the visible controls, then, under the lock, either drops the helper
        /// when a required string is empty or obtains one and starts loading presets.
        /// </summary>
        private void InitOnvifConnection()
        {
            // Reset pad visuals
            UpdatePanTiltPad(0.0, 0.0);
            UpdateZoomPad(0.0);

            // Update availability of controls
            UpdateCapabilities();

            // If essential params undefined, ONVIF controls should be disabled.
            lock (m_OnvifLock)
            {
                // Host, credentials and profile token must all be non-empty. Clearing any one of
                // them disables every PTZ action, because each handler checks for a null helper.
                if (String.IsNullOrEmpty(m_Host) ||
                    String.IsNullOrEmpty(m_Username) ||
                    String.IsNullOrEmpty(m_Password) ||
                    String.IsNullOrEmpty(m_ProfileToken))
                {
                    // Only unload events when we had them loaded earlier
                    if (m_OnvifHelper != null)
                    {
                        // Removing a newly created delegate works because delegates for the same
                        // method and target compare equal.
                        m_OnvifHelper.OnLog -=
                            new OnVifClientHelper.OnVifClientLogHandler(OnPtzLog);
                        m_OnvifHelper.OnErrorLog -=
                            new OnVifClientHelper.OnVifClientLogHandler(OnPtzErrorLog);
                    }
                    m_OnvifHelper = null;

                    return;
                }

                // host, httpport (, timeout)
                m_OnvifHelper = OnVifClientHelper.GetInstance(m_Host, m_HttpPort);
                
                if (m_OnvifHelper != null)
                {
                    // (username, password)
                    m_OnvifHelper.Username = m_Username;
                    m_OnvifHelper.Password = m_Password;

                    // Logging 
                    m_OnvifHelper.OnLog -= new OnVifClientHelper.OnVifClientLogHandler(OnPtzLog);
                    m_OnvifHelper.OnLog += new OnVifClientHelper.OnVifClientLogHandler(OnPtzLog);
                    m_OnvifHelper.OnErrorLog -=
                        new OnVifClientHelper.OnVifClientLogHandler(OnPtzErrorLog);
                    m_OnvifHelper.OnErrorLog +=
                        new OnVifClientHelper.OnVifClientLogHandler(OnPtzErrorLog);


                    // The caller returns before presets arrive, and InitOnvifConnectionAsync takes
                    // the lock again once this method releases it.
                    Task.Run(() =>
                    {
                        InitOnvifConnectionAsync();
                    });
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread and holds the lock during GetPresets, so UI handlers that lock
        /// wait until the camera answers.
        /// </summary>
        private void InitOnvifConnectionAsync()
        {
            // Any exception, including a null helper if it was dropped before this ran, is
            // swallowed, leaving the preset list unchanged with no message.
            try
            {
                lock (m_OnvifLock)
                {
                    // Get presets
                    {
                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.GetPresets()");
                        var presets = m_OnvifHelper.GetPresets(m_ProfileToken);
                        m_Logger.Log(TraceModule.UI, TraceLevel.Debug,
                            $"PTZ.GetPresets() returned {presets.Count} presets");

                        // Preset list and combo box changes must run on the dispatcher because
                        // this method runs on a pool thread.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Filled in token order, the same way as in OnRefreshPresetsClick.
                            Presets.Clear();
                            foreach (var preset in presets)
                            {
                                // Sort presets by token!?
                                int insertIndex = 0;
                                for (; (insertIndex < Presets.Count) && (String.Compare(preset.token, Presets[insertIndex].token) > 0); ++insertIndex) ;
                                Presets.Insert(insertIndex, preset);
                            }

                            x_cbPresets.ItemsSource = Presets;
                            x_cbPresets.SelectedIndex = 0;

                            x_txtPresetPlaceHolder.Visibility = Presets.Count == 0 ?
                                Visibility.Visible : Visibility.Collapsed;
                        }));
                    }
                }
            }
            catch (Exception)
            {
                // Sadly we don't know for sure what happened.
            }
        }

        /// <summary>
        /// Takes speeds in camera space, with positive tilt meaning up, and draws a line from the
        /// pad centre to centre plus speed times half the size.
        /// </summary>
        private void UpdatePanTiltPad(double panSpeed, double tiltSpeed)
        {
            // Y-axis inverted
            tiltSpeed = -tiltSpeed;

            // Grow blue-ness with speed used
            var f = Math.Min(Math.Abs(panSpeed * x_PanTiltPad.ActualWidth / 2),
                Math.Abs(tiltSpeed * x_PanTiltPad.ActualHeight / 2));
            // f is the smaller pixel offset. Pad 200x200 at (0.5, 0.5) gives f=50, colour (200,
            // 200, 255) and thickness 3.5. A pure pan of 1 gives f=0, so the line stays thin and
            // base blue.
            var clr = Color.FromArgb(255, (byte)(4 * f), (byte)(100 + 2 * f), 255);

            x_PanTileLine.X1 = x_PanTiltPad.ActualWidth / 2;
            x_PanTileLine.Y1 = x_PanTiltPad.ActualHeight / 2;
            x_PanTileLine.X2 = x_PanTiltPad.ActualWidth / 2 + panSpeed * x_PanTiltPad.ActualWidth / 2;
            x_PanTileLine.Y2 = x_PanTiltPad.ActualHeight / 2 + tiltSpeed * x_PanTiltPad.ActualHeight / 2;
            x_PanTileLine.StrokeThickness = 1 + f / 20;
            x_PanTileLine.Stroke = new SolidColorBrush(clr);
        }

        /// <summary>
        /// The colour uses the unclamped speed, but the line end is floored at -0.9. Width 200 at
        /// -1 puts X2 at 10 instead of 0.
        /// </summary>
        private void UpdateZoomPad(double zoomSpeed)
        {
            // Grow blue-ness with speed used
            var f = Math.Abs(zoomSpeed * x_ZoomPad.ActualWidth / 2);
            var clr = Color.FromArgb(255, (byte)(4 * f), (byte)(100 + 2 * f), 255);

            zoomSpeed = Math.Max(-0.9, zoomSpeed);

            x_ZoomLine.X1 = x_ZoomPad.ActualWidth / 2;
            x_ZoomLine.X2 = x_ZoomPad.ActualWidth / 2 + zoomSpeed * x_ZoomPad.ActualWidth / 2;
            // A zero speed gives thickness 0, which hides the line. Any other speed draws it 10
            // wide.
            x_ZoomLine.StrokeThickness = zoomSpeed != 0.0 ? c_DefaultPtzCmdTimeout : 0.0;
            x_ZoomLine.Stroke = new SolidColorBrush(clr);
        }

        /// <summary>
        /// Shows or collapses the pan-tilt pad, the zoom pad and the five preset controls, each
        /// from its own capability bits.
        /// </summary>
        private void UpdateCapabilities()
        {
            if ((m_PtzCapabilities & DatasourcePtzCapabilities.PanTiltContinuous) != 0)
            {
                x_PanTiltPad.Visibility = Visibility.Visible;
            }
            else
            {
                x_PanTiltPad.Visibility = Visibility.Collapsed;
            }

            if ((m_PtzCapabilities & (
                DatasourcePtzCapabilities.AnalogZoomContinuous |
                DatasourcePtzCapabilities.DigitalZoomContinuous)) != 0)
            {
                x_ZoomPad.Visibility = Visibility.Visible;
            }
            else
            {
                x_ZoomPad.Visibility = Visibility.Collapsed;
            }

            if ((m_PtzCapabilities & DatasourcePtzCapabilities.Presets) != 0)
            {
                x_cbPresets.Visibility = Visibility.Visible;
                x_btnGotoPreset.Visibility = Visibility.Visible;
                x_btnSetPreset.Visibility = Visibility.Visible;
                x_btnNewPreset.Visibility = Visibility.Visible;
                x_btnRemovePreset.Visibility = Visibility.Visible;
            }
            else
            {
                x_cbPresets.Visibility = Visibility.Collapsed;
                x_btnGotoPreset.Visibility = Visibility.Collapsed;
                x_btnSetPreset.Visibility = Visibility.Collapsed;
                x_btnNewPreset.Visibility = Visibility.Collapsed;
                x_btnRemovePreset.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Forwards the helper's log messages at debug level.
        /// </summary>
        void OnPtzLog(OnVifClientHelper sender, string log)
        {
            m_Logger.Log(TraceModule.UI, TraceLevel.Debug, log);
        }
        /// <summary>
        /// Forwards the helper's error messages at error level.
        /// </summary>
        void OnPtzErrorLog(OnVifClientHelper sender, string log)
        {
            m_Logger.Log(TraceModule.UI, TraceLevel.Error, log);
        }

        #endregion /// Implementation
    }
}
