/*
 * Keeps the physical display layout and one shell window per display output in line with the shell
 * configuration. Window messages and the shell's resolution-changed event only set a refresh flag.
 * A background DispatcherTimer checks that flag every two seconds. When the flag is set, the timer
 * runs UpdateDisplaySettings, UpdateDesktopLayout and UpdateShellWindows in that order. The first
 * writes the detected connection state and the available modes into the configuration. The second
 * pushes the configured modes, positions and orientations to the hardware. The third shows, sizes
 * or hides a DecoderShellWindow per output to match the resulting bounds.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Drawing;

using Ion.Framework.Logging;


namespace VelmeRio
{
    /// <summary>
    /// Interaction logic for DesktopMonitor.xaml
    /// </summary>
    public partial class DesktopMonitor : Window
    {
        /// <summary>
        /// The shared shell instance holds the configuration, the output count and the ShellWindows
        /// map that every refresh step reads and writes.
        /// </summary>
        private readonly ShellContext m_Shell = ShellContext.GetInstance();
        private readonly ILogger m_Logger = ShellContext.GetInstance().Logger;

        /// <summary>
        /// These are the largest landscape dimensions allowed. For outputs rotated 90 or 270
        /// degrees, UpdateDisplaySettings swaps them, comparing width with MAX_RESOLUTION_HEIGHT.
        /// </summary>
        const int MAX_RESOLUTION_WIDTH = 3840;
        const int MAX_RESOLUTION_HEIGHT = 2160;

        #region Win32 Imports

        #region GetWindowLong

        /// <summary>
        /// These are nIndex values for GetWindowLong and SetWindowLong; OnLoaded uses only
        /// GWL_EXSTYLE.
        /// </summary>
        private enum WindowLongParam : int
        {
            GWL_WNDPROC = -4,
            GWLP_HINSTANCE = -6,
            GWLP_HWNDPARENT = -8,
            GWL_ID = -12,
            GWL_STYLE = -16,
            GWL_EXSTYLE = -20,
            GWL_USERDATA = -21
        }

        /// <summary>
        /// These are Win32 window style bits; the composite members are ORs of single bits.
        /// </summary>
        [Flags]
        private enum WindowStyles : uint
        {
            WS_OVERLAPPED = 0x00000000,
            WS_POPUP = 0x80000000,
            WS_CHILD = 0x40000000,
            WS_MINIMIZE = 0x20000000,
            WS_VISIBLE = 0x10000000,
            WS_DISABLED = 0x08000000,
            WS_CLIPSIBLINGS = 0x04000000,
            WS_CLIPCHILDREN = 0x02000000,
            WS_MAXIMIZE = 0x01000000,
            WS_CAPTION = 0x00C00000,
            WS_BORDER = 0x00800000,
            WS_DLGFRAME = 0x00400000,
            WS_VSCROLL = 0x00200000,
            WS_HSCROLL = 0x00100000,
            WS_SYSMENU = 0x00080000,
            WS_SIZEFRAME = 0x00040000,
            WS_GROUP = 0x00020000,
            WS_TABSTOP = 0x00010000,

            WS_MINIMIZEBOX = 0x00020000,
            WS_MAXIMIZEBOX = 0x00010000,

            WS_OVERLAPPEDWINDOW = (WS_OVERLAPPED |
                                     WS_CAPTION |
                                     WS_SYSMENU |
                                     WS_SIZEFRAME |
                                     WS_MINIMIZEBOX |
                                     WS_MAXIMIZEBOX),

            WS_POPUPWINDOW = (WS_POPUP |
                                WS_BORDER |
                                WS_SYSMENU)
        }

        /// <summary>
        /// These are Win32 extended style bits; OnLoaded adds WS_EX_TOOLWINDOW to this window.
        /// </summary>
        [Flags]
        public enum WindowStylesEx : uint
        {
            WS_EX_DLGMODALFRAME = 0x00000001,
            WS_EX_NOPARENTNOTIFY = 0x00000004,
            WS_EX_TOPMOST = 0x00000008,
            WS_EX_ACCEPTFILES = 0x00000010,
            WS_EX_TRANSPARENT = 0x00000020,
            WS_EX_MDICHILD = 0x00000040,
            WS_EX_TOOLWINDOW = 0x00000080,
            WS_EX_WINDOWEDGE = 0x00000100,
            WS_EX_CLIENTEDGE = 0x00000200,
            WS_EX_CONTEXTHELP = 0x00000400,

            WS_EX_RIGHT = 0x00001000,
            WS_EX_LEFT = 0x00000000,
            WS_EX_RTLREADING = 0x00002000,
            WS_EX_LTRREADING = 0x00000000,
            WS_EX_LEFTSCROLLBAR = 0x00004000,
            WS_EX_RIGHTSCROLLBAR = 0x00000000,

            WS_EX_CONTROLPARENT = 0x00010000,
            WS_EX_STATICEDGE = 0x00020000,
            WS_EX_APPWINDOW = 0x00040000,

            WS_EX_OVERLAPPEDWINDOW = (WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE),
            WS_EX_PALETTEWINDOW = (WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST),

            WS_EX_LAYERED = 0x00080000,
            WS_EX_NOINHERITLAYOUT = 0x00100000, // Disable inheritence of mirroring by children
            WS_EX_LAYOUTRTL = 0x00400000, // Right to left mirroring
            WS_EX_COMPOSITED = 0x02000000,
            WS_EX_NOACTIVATE = 0x08000000
        }

        /// <summary>
        /// Returns the 32-bit window value at the given index, here the extended style.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        #endregion // GetWindowLong

        #region SetWindowLong

        /// <summary>
        /// Changes an attribute of the specified window. The function also sets a value at the specified offset in the extra window memory.
        /// </summary>
        /// <param name="hWnd">Handle to the window.</param>
        /// <param name="nIndex">
        /// Specifies the zero-based offset to the value to be set. Valid values are in the range zero through the number of bytes of extra window memory, 
        /// minus the size of an integer
        /// </param>
        /// <param name="dwNewLong">Specifies the replacement value.</param>
        /// <returns>
        /// If the function succeeds, the return value is the previous value of the specified 32-bit integer.
        /// If the function fails, the return value is zero. To get extended error information, call System.Runtime.InteropServices.Marshal.GetLastWin32Error.
        /// </returns>
        [DllImport("user32.dll", SetLastError = true)]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        #endregion // SetWindowLong

        #endregion // Win32 Imports

        /// <summary>
        /// Created in OnLoaded, so it is null until the window has loaded; OnUnloaded checks for
        /// that.
        /// </summary>
        private DispatcherTimer m_DesktopRefreshTimer;
        /// <summary>
        /// Set by the message hook and the shell event, and consumed by the timer tick. A true
        /// value means a refresh is pending.
        /// </summary>
        private bool m_DesktopRefreshRequested;

        /// <summary>
        /// Initializes a new instance of the DesktopMonitor class.
        /// </summary>
        public DesktopMonitor()
        {
            InitializeComponent();

            // The hook and the timer need a window handle, so they are set up on Loaded rather
            // than here.
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
            // Resolution changes reported by the shell are handled like display messages: they
            // only flag a refresh.
            m_Shell.DisplayOutputResolutionChanged += OnShellConfigurationChanged;
        }

        /// <summary>
        /// Reports the shell's number of display outputs; the refresh loops run from 1 to this
        /// value.
        /// </summary>
        public int MaxDisplayOutputCount
        {
            get { return m_Shell.DisplayOutputCount; }
        }


        #region Method Definitions

        #region OnLoaded

        /// <summary>
        /// OnLoaded is invoked when the window is loaded.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // By Loaded the HwndSource exists, so the handle is valid here.
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            int extendedStyle = GetWindowLong(hwnd, (int)WindowLongParam.GWL_EXSTYLE);
            // The tool-window extended style keeps this window off the taskbar and out of the
            // Alt+Tab list. Existing style bits are kept by OR-ing onto the current value.
            extendedStyle |= (int)WindowStylesEx.WS_EX_TOOLWINDOW;
            SetWindowLong(hwnd, (int)WindowLongParam.GWL_EXSTYLE, extendedStyle);

            HwndSource source = HwndSource.FromHwnd(hwnd);
            // Routes this window's raw messages through WndProc to OnWndProc.
            source.AddHook(WndProc);


            // Background priority lets ticks run only after higher-priority dispatcher work, such
            // as input and rendering.
            m_DesktopRefreshTimer = new DispatcherTimer(DispatcherPriority.Background);
            m_DesktopRefreshTimer.Tick += OnDesktopRefreshTimerTick;
            // Requests are coalesced: several messages within two seconds produce a single refresh
            // on the next tick.
            m_DesktopRefreshTimer.Interval = TimeSpan.FromSeconds(2);
            m_DesktopRefreshTimer.Start();
        }

        #endregion

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (m_DesktopRefreshTimer != null)
                m_DesktopRefreshTimer.Stop();
        }

        #region WndProc

        /// <summary>
        /// A static hook needs the instance, so it is recovered from the HwndSource's RootVisual.
        /// If that is not a DesktopMonitor, it returns zero and leaves handled unchanged.
        /// </summary>
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            DesktopMonitor win = HwndSource.FromHwnd(hwnd).RootVisual as DesktopMonitor;
            if (win != null)
            {
                return win.OnWndProc(msg, wParam, lParam, ref handled);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Never sets handled, so every message still reaches normal processing. It only records
        /// that a refresh is wanted.
        /// </summary>
        protected virtual IntPtr OnWndProc(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                // Message 0x001a flags a refresh only when wParam is 0x002f; other wParam values
                // are ignored.
                case 0x001a:
                    if (wParam.ToInt32() == 0x002f)
                    {
                        m_DesktopRefreshRequested = true;
                    }
                    break;

                // Message 0x007e always flags a refresh, whatever its parameters.
                case 0x007e:
                    m_DesktopRefreshRequested = true;
                    break;

            }

            return IntPtr.Zero;
        }

        #endregion

        #region OnShellConfigurationChanged

        /// <summary>
        /// OnShellConfigurationChanged is invoked when the Shell configuration has changed.
        /// </summary>
        /// <param name="configuration">The new configuration.</param>
        private void OnShellConfigurationChanged(IonApi.IIonApiConfiguration configuration)
        {
            // The passed configuration is not read; the refresh re-reads
            // m_Shell.ShellConfiguration itself.
            m_DesktopRefreshRequested = true;
        }

        #endregion

        private void OnDesktopRefreshTimerTick(object sender, EventArgs e)
        {
            // Ticks without a pending request do nothing, so an idle monitor costs one flag check
            // every two seconds.
            if (m_DesktopRefreshRequested == true)
            {
                // The timer is stopped so a slow refresh cannot overlap further ticks. It is
                // restarted below whether the refresh succeeds or throws.
                m_DesktopRefreshTimer.Stop();

                try
                {
                    m_Logger.Log(TraceModule.IONSHELL, TraceLevel.DEBUG, "Desktop refresh requested.");

                    // The return value becomes the new flag. When the settings pass reports that
                    // the layout differs, the next tick refreshes again, checking the result of
                    // the changes applied in this pass. A false return ends the cycle after one
                    // pass.
                    m_DesktopRefreshRequested = UpdateDisplaySettings();

                    UpdateDesktopLayout();
                    UpdateShellWindows();

                    m_Logger.Log(TraceModule.IONSHELL, TraceLevel.DEBUG, "Desktop refresh complete.");
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.IONSHELL, "Unexpected exception during desktop refresh:", ex);
                    // Any failure leaves the request pending, so the whole refresh is retried two
                    // seconds later.
                    m_DesktopRefreshRequested = true;
                }

                m_DesktopRefreshTimer.Start();
            }
        }

        /// <summary>
        /// Checks each output from 1 to DisplayOutputCount whose ".connected" key exists; outputs
        /// without that key are skipped entirely. Detected connection state and mode lists are
        /// written back to the configuration. Returns true when anything shows that the hardware
        /// layout must be reapplied.
        /// </summary>
        private bool UpdateDisplaySettings()
        {
            m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "+ Updating display settings...");

            bool windowLayoutModified = false;

            // Collects a comma-separated list of changed keys, each followed by a comma, which is
            // passed to SetConfiguration.
            StringBuilder modifiedSettings = new StringBuilder();

            IonApi.IIonApiConfiguration configuration = m_Shell.ShellConfiguration;

            for (int i = 1; i <= m_Shell.DisplayOutputCount; ++i)
            {
                string displayOutputName = "displayoutput_" + i.ToString();

                string deviceName = DisplayLibWrap.DisplayOutputToDisplayDevice(displayOutputName);

                if (configuration[displayOutputName + ".connected"] != null)
                {
                    // With no mapped device, the output is marked disconnected without reading the
                    // saved value. While that lasts, each pass adds the key to the change list and
                    // saves.
                    if (String.IsNullOrEmpty(deviceName))
                    {
                        // Mark the display output as disconnected.

                        m_Shell.ShellConfiguration[displayOutputName + ".connected"] = "false";

                        modifiedSettings.Append(displayOutputName + ".connected,");
                    }
                    else
                    {
                        System.Drawing.Rectangle? bounds = DisplayLibWrap.GetCurrentBoundsForDisplayDevice(deviceName);
                        // A device with current bounds counts as connected.
                        bool connected = bounds.HasValue;
                        DisplayOrientation orientation = DisplayLibWrap.GetDisplayDeviceOrientation(deviceName);
                        VideoMode currentMode = DisplayLibWrap.GetCurrentVideoModeForDisplayDevice(deviceName);
                        VideoMode recommendedMode = DisplayLibWrap.GetRecommendedVideoModeForDisplayDevice(deviceName);
                        VideoMode bestMode = DisplayLibWrap.GetBestVideoModeForDisplayDevice(deviceName);
                        string possibleValues = null;

                        // Available monitor resolutions.
                        VideoMode[] modes = DisplayLibWrap.GetVideoModesForDisplayDevice(deviceName);

                        // possibleValues stays null when the device reports no modes. Otherwise it
                        // is "auto,best" followed by each mode's text. For example, two modes A
                        // and B give "auto,best,A,B".
                        if (modes.Length != 0)
                        {
                            StringBuilder values = new StringBuilder();
                            values.Append("auto,best");

                            foreach (VideoMode mode in modes)
                            {
                                values.Append("," + mode.ToString());
                            }

                            possibleValues = values.ToString();
                        }

                        // For landscape outputs, a mode counts as oversized only if both
                        // dimensions exceed the limits. For example, 5120x2880 does, but 5120x1440
                        // does not, since 1440 ≤ 2160. Only the local currentMode is replaced by
                        // the best mode; nothing is set on the device here.
                        if (orientation == DisplayOrientation.Degrees_0 || orientation == DisplayOrientation.Degrees_180)
                        {
                            if (currentMode.Width > MAX_RESOLUTION_WIDTH && currentMode.Height > MAX_RESOLUTION_HEIGHT)
                            {
                                currentMode = DisplayLibWrap.GetBestVideoModeForDisplayDevice(deviceName);
                                windowLayoutModified = true;
                            }
                        }
                        else if (currentMode.Width > MAX_RESOLUTION_HEIGHT && currentMode.Height > MAX_RESOLUTION_WIDTH)
                        {
                            // Rotated outputs use swapped limits: the width must exceed 2160 and
                            // the height must exceed 3840.
                            currentMode = DisplayLibWrap.GetBestVideoModeForDisplayDevice(deviceName);
                            windowLayoutModified = true;
                        }

                        m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, String.Format("| Display Output: {0}, Resolution: {1}, Orientation: {2}", displayOutputName, currentMode, orientation));

                        if (connected)
                        {
                            m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, String.Format("|   Screen: {0}, Status: Connected, Pos: {1},{2}, Resolution: {3}, Orientation: {4}", deviceName, bounds.Value.X, bounds.Value.Y, currentMode, orientation));
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "|   Screen: {0}, Status: Not Connected ", deviceName);
                        }

                        // These read the same configuration object as the configuration local. The
                        // values are compared with the detected state below.
                        string savedConnected = m_Shell.ShellConfiguration[displayOutputName + ".connected"];
                        string savedResolution = m_Shell.ShellConfiguration[displayOutputName + ".resolution"];
                        string savedPossibleValues = m_Shell.ShellConfiguration[displayOutputName + ".resolutionpossiblevalues"];
                        bool settingsModified = false;

                        // Convert.ToBoolean treats a missing value (null) as false. Text other
                        // than true or false throws FormatException, which the timer tick catches
                        // before retrying.
                        if (Convert.ToBoolean(savedConnected) != connected)
                        {
                            m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "|   Screen connection state changed, saving new state ({1}) ", deviceName, connected);

                            m_Shell.ShellConfiguration[displayOutputName + ".connected"] = connected.ToString().ToLower();
                            settingsModified = true;
                        }

                        // This is a plain string comparison. A null possibleValues against a saved
                        // non-null list also counts as a change.
                        if (connected && possibleValues != savedPossibleValues)
                        {
                            // The three branches differ only in their log text.
                            switch (savedResolution)
                            {
                                case "auto":
                                    m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "|   Screen resolution changed, saving new resolution (" + deviceName + ") + posible values (auto) ");
                                    break;

                                case "best":
                                    m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "|   Screen resolution changed, saving new resolution (" + deviceName + ") + posible values (best) ");
                                    break;

                                default:
                                    m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "|   Screen resolution changed, saving new resolution (" + deviceName + ") + posible values (" + possibleValues + ") ");
                                    break;
                            }

                            // "auto" and "best" are kept as the configured choice; an explicit
                            // resolution is overwritten with the current mode's text.
                            if (savedResolution != "auto" && savedResolution != "best")
                            {
                                m_Shell.ShellConfiguration[displayOutputName + ".resolution"] = currentMode.ToString();
                            }

                            m_Shell.ShellConfiguration[displayOutputName + ".resolutionpossiblevalues"] = possibleValues;
                            settingsModified = true;
                            // The local copy becomes the current mode text, so none of the three
                            // resolution checks below flags this output in this pass. This holds
                            // even when the saved value was "auto" or "best".
                            savedResolution = currentMode.ToString();
                        }

                        // All three keys are reported together, even if only one of them changed.
                        if (settingsModified)
                        {
                            modifiedSettings.Append(displayOutputName + ".connected,");
                            modifiedSettings.Append(displayOutputName + ".resolutionpossiblevalues,");
                            modifiedSettings.Append(displayOutputName + ".resolution,");
                            windowLayoutModified = true;
                        }

                        // "auto" means the recommended mode; any width or height difference means
                        // the layout must be reapplied.
                        if (connected && savedResolution == "auto")
                        {
                            if (currentMode.Width != recommendedMode.Width || currentMode.Height != recommendedMode.Height)
                            {
                                windowLayoutModified = true;
                            }
                        }

                        // "best" means the best mode; it is compared in the same way as "auto".
                        if (connected && savedResolution == "best")
                        {
                            if (currentMode.Width != bestMode.Width || currentMode.Height != bestMode.Height)
                            {
                                windowLayoutModified = true;
                            }
                        }

                        // An explicit resolution must match the current mode's text exactly.
                        if (connected && savedResolution != "auto" && savedResolution != "best" && currentMode.ToString() != savedResolution)
                        {
                            windowLayoutModified = true;
                        }

                        // The first output must start at X 0, because UpdateDesktopLayout lays
                        // outputs out left to right from 0.
                        if (displayOutputName == "displayoutput_1" && bounds.HasValue)
                        {
                            if (bounds.Value.Left != 0)
                            {
                                windowLayoutModified = true;
                            }
                        }
                    }
                }
            }

            // Configuration is applied and saved only when keys changed. SetConfiguration runs
            // before SaveConfiguration.
            if (modifiedSettings.Length > 0)
            {
                m_Shell.SetConfiguration(modifiedSettings.ToString());
                m_Shell.SaveConfiguration();
            }


            return windowLayoutModified;
        }

        /// <summary>
        /// Pushes each output's configured mode, position and orientation to the display library as
        /// deferred changes, then commits them in one call if any were queued. It ends by resetting
        /// DPI scaling, which happens on every call.
        /// </summary>
        private void UpdateDesktopLayout()
        {
            m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "+ Updating desktop layout...");

            IonApi.IIonApiConfiguration configuration = m_Shell.ShellConfiguration;
            bool updated = false;


            // Running position: X grows by each output's configured width, and Y stays 0.
            System.Drawing.Rectangle position = new System.Drawing.Rectangle(0, 0, 0, 0);

            for (int i = 1; i <= m_Shell.DisplayOutputCount; ++i)
            {
                string displayOutputName = "displayoutput_" + i.ToString();
                string deviceName = DisplayLibWrap.DisplayOutputToDisplayDevice(displayOutputName);

                // The target mode is built from the configured resolution text for this device.
                VideoMode forcedMode = new VideoMode(deviceName, configuration[displayOutputName + ".resolution"]);
                VideoMode currentMode = DisplayLibWrap.GetCurrentVideoModeForDisplayDevice(deviceName);
                System.Drawing.Rectangle? currentBounds = DisplayLibWrap.GetCurrentBoundsForDisplayDevice(deviceName);
                // The configured orientation is stored as an integer; Convert.ToInt32 turns a
                // missing value (null) into 0.
                DisplayOrientation forcedOrientation = (DisplayOrientation)Convert.ToInt32(configuration[displayOutputName + ".orientation"]);

                // Any difference in size, frequency or interlacing triggers a mode change.
                if ((currentMode.Width != forcedMode.Width)
                    || (currentMode.Height != forcedMode.Height)
                    || (currentMode.Frequency != forcedMode.Frequency)
                    || (currentMode.Interlacing != forcedMode.Interlacing))
                {					
					m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, String.Format("| Screen: {0}, Video mode changed: {1} -> {2}", deviceName, currentMode, forcedMode));
                    // The final argument false defers the change until the commit after the loop.
                    DisplayLibWrap.SetCurrentVideoModeForDisplayDevice(deviceName, forcedMode, false);

                    updated = true;
                }
                // Only outputs that currently have bounds are moved or rotated.
                if (currentBounds != null)
                {
                    // Only the position is compared; the size comes from the configured mode. For
                    // example, if the first output is 1920 wide, the second is expected at X 1920;
                    // if it sits at 0, it is moved to 1920,0.
                    if ((currentBounds.Value.X != position.X) || (currentBounds.Value.Y != position.Y))
                    {
                        position.Width = forcedMode.Width;
                        position.Height = forcedMode.Height;

                        DisplayLibWrap.SetCurrentBoundsForDisplayDevice(deviceName, position, false);
                        updated = true;

						m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "|   Pos: {0},{1}, Size: {2} ", position.X, position.Y, forcedMode.ToShortString());
					}

					if (DisplayLibWrap.GetDisplayDeviceOrientation(deviceName) != forcedOrientation)
					{
						DisplayLibWrap.SetDisplayDeviceOrientation(deviceName, forcedOrientation, false);
						updated = true;
					}
				}

				// X advances even for outputs without bounds, so an output without bounds still
				// takes up its configured width. Width and Height are cleared, so they are set
				// only when the next output is moved.
				position.X += forcedMode.Width;
				position.Width = 0;
				position.Height = 0;
			}

            if (updated)
            {
                // Apply pending display mode and position changes.
                DisplayLibWrap.SetCurrentBoundsForDisplayDevice(null, null, true);
            }

            // Runs on every refresh, whether or not anything was updated above.
            if (DisplayLibWrap.ResetAllDPIScaling())
            {
                m_Shell.Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "| All DPI scaling reset to 100%.");
            }
            else
            {
                m_Shell.Logger.Log(TraceModule.IONSHELL, TraceLevel.WARNING, "| Failed to reset DPI scaling.");
            }
        }

        /// <summary>
        /// For each output with current bounds, finds or creates its DecoderShellWindow in
        /// m_Shell.ShellWindows, shows it and fits it to those bounds. Windows of outputs without
        /// bounds are hidden but kept in the map for reuse.
        /// </summary>
        private void UpdateShellWindows()
        {
            m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "+ Updating shell windows...");

            for (int i = 1; i <= m_Shell.DisplayOutputCount; ++i)
            {
                string displayOutputName = "displayoutput_" + i.ToString();

                string deviceName = DisplayLibWrap.DisplayOutputToDisplayDevice(displayOutputName);

                System.Drawing.Rectangle? bounds = DisplayLibWrap.GetCurrentBoundsForDisplayDevice(deviceName);


                if (bounds != null)
                {
                    // Check for display window existence.
                    DecoderShellWindow displayWindow = (m_Shell.ShellWindows.ContainsKey(displayOutputName)
                                                                     ? m_Shell.ShellWindows[displayOutputName] : null);

                    // If there is no display window, create one.
                    if (displayWindow == null)
                    {
                        // A new window is frameless, fixed-size and hidden from the taskbar. It is
                        // registered in ShellWindows before LoadConfiguration runs.
                        displayWindow = new DecoderShellWindow(displayOutputName);

                        // Configure the shell window.
                        displayWindow.WindowStyle = WindowStyle.None;
                        displayWindow.ResizeMode = ResizeMode.NoResize;
                        displayWindow.ShowInTaskbar = false;

                        displayWindow.Show();

                        m_Shell.ShellWindows[displayOutputName] = displayWindow;

                        m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "| Creating a shell window for connected " + displayOutputName + ".");

                        displayWindow.LoadConfiguration();
                    }
                    else
                    {
                        // Invoke runs the change on the window's own dispatcher and waits for it
                        // to finish.
                        displayWindow.Dispatcher.Invoke(
                            new Action(
                                delegate
                                {
                                    displayWindow.Visibility = Visibility.Visible;
                                }));

                        m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "| Showing shell window for connected " + displayOutputName + ".");
                    }

                    // Skips windows that are already normal and exactly match the bounds. The WPF
                    // Left, Top, Width and Height values are compared directly with the display
                    // library's bounds.
                    if(displayWindow.WindowState == WindowState.Normal   &&
                       displayWindow.Top == bounds.Value.Top             &&
                       displayWindow.Left == bounds.Value.Left           &&
                       displayWindow.Width == bounds.Value.Width         &&
                       displayWindow.Height == bounds.Value.Height
                    )
                    {
                        continue;
                    }

                    m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, String.Format("| Resizing shell window for {0}, Pos: {1}x{2}, Size: {3}x{4}", displayOutputName, bounds.Value.Left, bounds.Value.Top, bounds.Value.Width, bounds.Value.Height));

                    displayWindow.Dispatcher.Invoke(
                        new Action(
                            delegate
                            {
                                // The window is restored to Normal first, so the new position and
                                // size apply to the window itself rather than to the restore
                                // bounds of a maximized window.
                                displayWindow.WindowState = WindowState.Normal;
                                displayWindow.Left = bounds.Value.Left;
                                displayWindow.Top = bounds.Value.Top;
                                displayWindow.Width = bounds.Value.Width;
                                displayWindow.Height = bounds.Value.Height;
                            }));
                }
                else
                {
                    // Check for display window existence.
                    DecoderShellWindow displayWindow = (m_Shell.ShellWindows.ContainsKey(displayOutputName)
                                                                     ? m_Shell.ShellWindows[displayOutputName] : null);

                    // If there is a display window, hide it.
                    if (displayWindow != null)
                    {
                        // The window is moved to -1,-1 and hidden, not closed. It stays in
                        // ShellWindows, so a reconnect reuses it through the Visible branch above.
                        displayWindow.Dispatcher.Invoke(
                            new Action(
                                delegate
                                {
                                    displayWindow.WindowState = WindowState.Normal;
                                    displayWindow.Top = -1;
                                    displayWindow.Left = -1;
                                    displayWindow.Visibility = Visibility.Hidden;
                                }));

                        m_Logger.Log(TraceModule.IONSHELL, TraceLevel.INFO, "| Hiding the shell window for disconnected " + displayOutputName + ".");
                    }
                }
            }
        }

        #endregion // Method Definitions
    }
}
