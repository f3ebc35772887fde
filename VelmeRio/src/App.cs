/*
 * Starts, runs and shuts down a WPF display shell in a fixed order: exception hooks first, then an
 * assembly loader that can serve a natively supplied Ion.Common image and DLLs from the plugin and
 * base folders, then a wait for configuration, board info, CEF and the shared ShellContext.
 * Command-line flags set shell mode, screen count and diagnostic mode. In shell mode each Windows
 * screen is matched to a named display output, may be switched down to its recommended video mode,
 * and gets a borderless window sized to that screen; otherwise a given number of windows named
 * displayoutput_N are opened. The windows, the desktop monitor and the logger are kept in
 * ShellContext, which the exit and session-end handlers use for shutdown, and the system timer
 * resolution raised at startup is restored at exit. Unhandled exceptions are logged and, in shell
 * mode or before the context exists, lead to a relaunch through a scheduled task followed by
 * process exit.
 */
using System;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media;
using Microsoft.Win32;
using System.Net;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Microsoft.Win32.TaskScheduler;
using Action = System.Action;
using TaskCreation = Microsoft.Win32.TaskScheduler.TaskCreation;
using TaskRunLevel = Microsoft.Win32.TaskScheduler.TaskRunLevel;

namespace VelmeRio
{
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Maps a simple assembly name (the part of the full name before the first comma), and the
        /// same name with ".resources" appended, to an assembly that is already loaded.
        /// CurrentDomain_AssemblyResolve checks this first, so satellite-resource requests are
        /// answered with the main assembly.
        /// </summary>
        private static readonly Dictionary<string, Assembly> s_AssemblyCache = new Dictionary<string, Assembly>();

        /// <summary>
        /// Maps a DLL file name such as "Foo.dll" to its full path. It is filled in the constructor
        /// and read by CurrentDomain_AssemblyResolve as a fallback. Keys use the default
        /// case-sensitive comparer.
        /// </summary>
        private static readonly Dictionary<string, string> s_ProbingDlls = new Dictionary<string, string>();

        /// <summary>
        /// Set in OnStartup from ShellContext.GetInstance. Until then it is null, which is why the
        /// exception handlers use null-conditional access.
        /// </summary>
        private ShellContext        m_Shell = null;

        /// <summary>
        /// Fills a TimeCaps with the minimum and maximum periods, in milliseconds, that the
        /// multimedia timer supports.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "timeGetDevCaps", SetLastError = true)]
        public static extern MMResult   TimeGetDevCaps(ref TimeCaps timeCaps, uint sizeTimeCaps);

        /// <summary>
        /// Raises the system timer resolution to the given period. Every such call must be matched
        /// by a TimeEndPeriod call with the same value, which OnAppExit makes.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "timeBeginPeriod", SetLastError = true)]
        public static extern MMResult   TimeBeginPeriod(uint uMilliseconds);

        [DllImport("winmm.dll", EntryPoint = "timeEndPeriod", SetLastError = true)]
        public static extern MMResult   TimeEndPeriod(uint uMilliseconds);

        /// <summary>
        /// Result codes returned by the winmm timer calls. Only the values listed here are named.
        /// </summary>
        public enum MMResult : uint
        {
            MMSYSERR_NOERROR        = 0,
            MMSYSERR_ERROR          = 1,
            TIMERR_NOCANDO          = 97,
        }

        /// <summary>
        /// Two unsigned 32-bit fields in sequence, so Marshal.SizeOf returns 8 for the size
        /// argument of timeGetDevCaps.
        /// </summary>
        public struct TimeCaps
        {
            public uint             PeriodMin;
            public uint             PeriodMax;
        }

        /// <summary>
        /// Shared between OnStartup, which sets it, and OnAppExit, which reads it. A PeriodMin of 0
        /// means no period was obtained, and then neither TimeBeginPeriod nor TimeEndPeriod is
        /// called.
        /// </summary>
        private static TimeCaps s_TimeCaps;

        public App()
        {
            // Plugin DLLs are registered before the base-directory ones. Dictionary.Add throws on
            // a duplicate key, so a file name that appears in both folders raises an exception
            // here.
            foreach (FileInfo plug in EnvironmentInfo.GetPluginsDirectory().GetFiles("*.dll"))
                s_ProbingDlls.Add(plug.Name, plug.FullName);

            foreach (FileInfo file in EnvironmentInfo.GetBaseDirectory().GetFiles("*.dll"))
                s_ProbingDlls.Add(file.Name, file.FullName);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // The handlers below are hooked first so that failures in the rest of startup still
            // reach the log and restart path.
            base.OnStartup(e);

            this.Exit           += OnAppExit;
            this.SessionEnding  += OnSessionEnding;

            AppDomain.CurrentDomain.UnhandledException    += UnhandledExceptionHandler;
            DispatcherUnhandledException                  += DispatcherUnhandledExceptionHandler;

            //  Enables loading of .exe-shipped assemblys to solve embedding dependency issues.
            int ionCommonLength = 0;
            // Asks the native library for an in-memory image of Ion.Common. The image is used only
            // when both the length and the pointer are non-zero.
            IntPtr ionCommonDll = LibWrap.GetAssembly("Ion.Common", ref ionCommonLength);
            if (ionCommonLength > 0 && ionCommonDll != IntPtr.Zero)
            {
                // Copies the native bytes into a managed array so Assembly.Load can load the image
                // without a file on disk.
                byte[] ionCommonBuffer = new byte[ionCommonLength];
                Marshal.Copy(ionCommonDll, ionCommonBuffer, 0, ionCommonLength);
                Assembly ionCommonAssembly = Assembly.Load(ionCommonBuffer);
                // The assembly is stored under its plain name, its file name and its ".resources"
                // name so that each form of request resolves to it. Because this happens before
                // the AssemblyLoad hook is attached, these keys are the only way this assembly
                // reaches the cache.
                s_AssemblyCache["Ion.Common"] = ionCommonAssembly;
                s_AssemblyCache["Ion.Common.dll"] = ionCommonAssembly;
                s_AssemblyCache["Ion.Common.resources"] = ionCommonAssembly;
            }
            // The resolver is attached only after the cache holds Ion.Common, so any later request
            // for it is served from memory.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);

            // Relative paths used later resolve against the executable's base folder rather than
            // the folder it was started from.
            Directory.SetCurrentDirectory(EnvironmentInfo.GetBaseDirectory().FullName);

            // The OR adds TLS 1.2 to whatever protocols are already enabled and removes none.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            // Blocks the UI thread, polling every 250 ms, for as long as a configuration reset is
            // reported as pending. There is no timeout.
            while (ConfigurationSettings.GetInstance().IsResetConfigurationRequested)
                Thread.Sleep(250);

            // The board info calls run in this order: hardware fields, then their overrides, then
            // Init. The product name and firmware values read further down depend on them.
            BoardInfoWrapper.SetHwFields();
            BoardInfoWrapper.SetHwFieldsOverrides();
            BoardInfoWrapper.Init(out string bds);

            Ion.Framework.Core.EventManager.GetInstance();

            // Cef.Initialize must run once per process before any CefSharp browser control is
            // created, so it comes before the shell context and any window. Setting LogSeverity to
            // Disable turns off CEF's own log file.
            CefSharp.Wpf.CefSettings cefsettings = new CefSharp.Wpf.CefSettings();
            cefsettings.LogSeverity = CefSharp.LogSeverity.Disable;
            CefSharp.Cef.Initialize(cefsettings);

            m_Shell = ShellContext.GetInstance();

            // The OS product name, release id and build number read here are used only in the
            // startup banner below.
            RegistryKey windowsRegkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\");
            string osProductName = (string)windowsRegkey.GetValue("ProductName");
            string osReleaseId = (string)windowsRegkey.GetValue("ReleaseId");
            string osBuildNumber = (string)windowsRegkey.GetValue("CurrentBuildNumber");
            windowsRegkey.Close();

            BoardInfoLongString productFullName = new BoardInfoLongString();
            BoardInfoWrapper.GetProductFullName(ref productFullName);
            IonVersion firmwareVersion = BoardInfoWrapper.GetFirmwareVersion();
            uint firmwareBuildHash = BoardInfoWrapper.GetFirmwareBuildHash();

            // Called after board info and CEF setup and before any window is created.
            VelmeRioHelper.InstallUnmanaged();

            // Flags are matched case-insensitively, and unknown ones are ignored. When several
            // screen-count flags are given, the last one wins. In shell mode the count is
            // overwritten later by the number of detected screens.
            foreach (string arg in e.Args)
            {
                switch (arg.ToLower())
                {
                    case "-shell":
                        m_Shell.IsShellMode = true;
                    break;

                    case "-dualscreen":
                        m_Shell.ScreenCount = 2;
                    break;

                    case "-triplescreen":
                        m_Shell.ScreenCount = 3;
                    break;

                    case "-quadscreen":
                        m_Shell.ScreenCount = 4;
                    break;

                    case "-diag":
                    case "-diagnostic":
                        m_Shell.IsDiagnosticMode = true;
                    break;
                }
            }

            // The struct is zeroed first so that a failed query leaves PeriodMin at 0, which skips
            // the period change.
            s_TimeCaps.PeriodMin = 0;
            s_TimeCaps.PeriodMax = 0;
            TimeGetDevCaps(ref s_TimeCaps, (uint)Marshal.SizeOf(s_TimeCaps));
            if (s_TimeCaps.PeriodMin > 0)
                TimeBeginPeriod(s_TimeCaps.PeriodMin);

            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "\n\n");
            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "+-----------------------------------------");
            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| OS version: " + osProductName + " " + osReleaseId + "." + osBuildNumber);
            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| Product: " + productFullName.value);
            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, string.Format("| Firmware version: {0}.{1:x}", firmwareVersion, firmwareBuildHash));

            // RenderCapability.Tier keeps the tier in its high word, so shifting right by 16 gives
            // 0, 1 or 2. Any other value logs nothing.
            int tierValue = RenderCapability.Tier >> 16;
            switch (tierValue)
            {
                case 0:
                    m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| RenderingCapability.Tier = 0 (No hardware acceleration)");
                break;

                case 1:
                    m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| RenderingCapability.Tier = 1 (Partial hardware acceleration)");
                break;

                case 2:
                    m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| RenderingCapability.Tier = 2 (Full hardware acceleration)");
                break;
            }

            // When no period was obtained, the banner shows "??" instead of a number.
            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| Timer resolution: {0} ms", s_TimeCaps.PeriodMin > 0 ? s_TimeCaps.PeriodMin.ToString() : "??");

            // In shell mode this logs the screen count Windows reports; in normal mode it logs the
            // count taken from the flags.
            if (m_Shell.IsShellMode)
            {
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| User interface started in shell mode.");
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| {0} screen(s) detected.", System.Windows.Forms.Screen.AllScreens.Length);
            }
            else
            {
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| User interface started in normal mode.");
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| {0} screen(s) detected.", m_Shell.ScreenCount);
            }

            if(m_Shell.IsShellMode)
            {
                // For certain scenarios, we force AllScreens.Length as the ScreenCount, such as
                // 1) Auto detecting screens for Gateway, and 2) Changing the resolution to the
                // monitors recommended resolution.
                m_Shell.ScreenCount = System.Windows.Forms.Screen.AllScreens.Length;

                // First pass over the screens: log each one and, if its video mode is higher than
                // the monitor recommends, switch to the recommended mode.
                foreach (Screen screen in System.Windows.Forms.Screen.AllScreens)
                {
                    m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, string.Format("| Screen: {0}, IsPrimary: {1}",
                    screen.DeviceName, screen.Primary));

                    // Can block for up to 15 s per screen that has no mapped output. The second
                    // pass below calls it again, so such a screen can delay startup by about 30 s.
                    string displayName = TryGetDisplayName(screen.DeviceName);

                    Rectangle? monCorrectBounds = DisplayLibWrap.GetCurrentBoundsForDisplayDevice(screen.DeviceName);

                    // Screens without both a display output name and current bounds are only
                    // logged, not changed.
                    if ((displayName != null) && monCorrectBounds != null)
                    {
                        VideoMode currentMode = DisplayLibWrap.GetCurrentVideoModeForDisplayDevice(screen.DeviceName);
                        VideoMode recommendedMode = DisplayLibWrap.GetRecommendedVideoModeForDisplayDevice(screen.DeviceName);

                        // A width of -1 is treated as "no recommended mode", and the screen is
                        // left as it is.
                        if (recommendedMode.Width != -1)
                        {
                            // Any single dimension being lower triggers the switch. Example:
                            // current 1280x720 at 75 Hz and recommended 1920x1080 at 60 Hz
                            // switches to 1920x1080 at 60 Hz, because the recommended frequency is
                            // lower even though its resolution is higher.
                            if (recommendedMode.Width < currentMode.Width ||
                                recommendedMode.Height < currentMode.Height ||
                                recommendedMode.Frequency < currentMode.Frequency)
                            {
                                // Only width and height are set, so the new bounds keep X and Y at
                                // 0.
                                Rectangle newCorrectBounds = new Rectangle();
                                {
                                    newCorrectBounds.Width = recommendedMode.Width;
                                    newCorrectBounds.Height = recommendedMode.Height;
                                }

                                DisplayLibWrap.SetCurrentVideoModeForDisplayDevice(
                                    screen.DeviceName,
                                    recommendedMode,
                                    reset: false);

                                DisplayLibWrap.SetCurrentBoundsForDisplayDevice(
                                    screen.DeviceName,
                                    newCorrectBounds,
                                    reset: false);

                                // The two per-device calls above pass reset: false. They are
                                // followed by this call with no device and reset: true.
                                DisplayLibWrap.SetCurrentBoundsForDisplayDevice(null, null, reset: true);

                                // Refresh current display mode after changes
                                currentMode = DisplayLibWrap.GetCurrentVideoModeForDisplayDevice(screen.DeviceName);
                            }

                            // The position comes from the bounds read before any change, while the
                            // resolution comes from the refreshed current mode.
                            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO,
                                "|   Display Output: {0}, Pos: {1},{2}, Resolution: {3}", displayName,
                                monCorrectBounds.Value.X, monCorrectBounds.Value.Y, currentMode);
                        }
                    }
                }

                if (DisplayLibWrap.ResetAllDPIScaling())
                    m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| All DPI scaling reset to 100%.");
                else
                    m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_WARN, "| Failed to reset DPI scaling.");

                // Second pass: one window per screen that maps to a display output. Screens that
                // don't map get a deferred on-screen notice instead.
                foreach (string screenDisplayName in System.Windows.Forms.Screen.AllScreens.Select(screen => screen.DeviceName))
                {
                    string displayName = TryGetDisplayName(screenDisplayName);
                    if (displayName != null)
                    {
                        try
                        {
                            // A borderless, fixed-size window that is kept out of the taskbar, so
                            // that once placed it covers the screen's bounds.
                            DecoderShellWindow window = new DecoderShellWindow(displayName)
                            {
                                WindowStyle = WindowStyle.None,
                                ResizeMode = ResizeMode.NoResize,
                                ShowInTaskbar = false,
                            };

                            // The window is positioned after Show. If the bounds are null, reading
                            // .Value throws after the window is already shown, and the catch below
                            // logs it without storing the window.
                            window.Show();

                            Rectangle? screenBounds = DisplayLibWrap.GetCurrentBoundsForDisplayDevice(screenDisplayName);

                            window.WindowState = WindowState.Normal;
                            window.Top = screenBounds.Value.Top;
                            window.Left = screenBounds.Value.Left;
                            window.Width = screenBounds.Value.Width;
                            window.Height = screenBounds.Value.Height;

                            // Keyed by display output name. A second screen that maps to the same
                            // name replaces the earlier entry.
                            m_Shell.ShellWindows[displayName] = window;
                        }
                        catch (Exception exp)
                        {
                            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_WARN, "Exception while creating the initial shell windows.");
                            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, exp);
                        }
                    }
                    else
                    {
                        m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, 
                            $"Screen {screenDisplayName} not found or not connected to desktop.  Window not created for this screen.");

                        // Queued on the dispatcher, so the notice is built and shown after
                        // OnStartup returns rather than during window creation.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                NotificationWindow notificationWindow = new NotificationWindow();
                                notificationWindow.Inlines.Clear();

                                string boardFamilyName;
                                // The heading is the product family's resource name.
                                switch (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD_CURRENT))
                                {
                                    case BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_DECODER:
                                        boardFamilyName = VelmeRio.Properties.Resources.VELMERIO_NAME;
                                        break;

                                    case BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_GATEWAY:
                                        boardFamilyName = VelmeRio.Properties.Resources.ION_GATEWAY_SHELL_NAME;
                                        break;

                                    // Any other family throws here. The catch logs it, and no
                                    // notice is shown.
                                    default:
                                        throw new Exception($"Unknown/Unsupported board family.");
                                };

                                // Check for OEM name override, and if so, override the Board family name with OEM name.
                                if (OEMHelper.GetInstance().IsOEMOverrided)
                                {
                                    BoardInfoString productName = new BoardInfoString();
                                    BoardInfoWrapper.GetProductName(ref productName);
                                    boardFamilyName = productName.value;
                                }

                                // The notice holds the name in bold, a line break, the formatted
                                // detection-failure message for this device, and a trailing line
                                // break.
                                notificationWindow.Inlines.Add(new Bold(new Run(boardFamilyName)));
                                notificationWindow.Inlines.Add(new LineBreak());
                                notificationWindow.Inlines.Add(string.Format(VelmeRio.Properties.Resources.SCREEN_DETECTION_FAILED, screenDisplayName));
                                notificationWindow.Inlines.Add(new LineBreak());
                                notificationWindow.Show();
                            }
                            catch (Exception exp)
                            {
                                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_WARN,
                                    "Exception while preparing screen detection notification:");
                                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, exp);
                            }
                        }));
                    }
                }

                // Placed at -100000, -100000 so the window exists and can receive messages without
                // being visible on any screen. OnSessionEnding closes it through
                // ShellDesktopMonitor.
                DesktopMonitor desktopMonitorWindow = new DesktopMonitor()
                {
                    Top = -100000,
                    Left = -100000,
                };
                desktopMonitorWindow.Show();
                m_Shell.ShellDesktopMonitor = desktopMonitorWindow;
            }
            else
            {
                // Outputs are numbered from 1. For example, ScreenCount 3 creates displayoutput_1,
                // displayoutput_2 and displayoutput_3; a count of 0 creates none.
                for(int i = 1 ; i <= m_Shell.ScreenCount ; i++)
                {
                    string displayName = string.Format("displayoutput_{0}", i);
                    DecoderShellWindow window = new DecoderShellWindow(displayName);
                    window.Show();
                    m_Shell.ShellWindows[displayName] = window;
                }
            }

            m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "+-----------------------------------------");

            // Deferred so the shell connects to events only after startup has returned and every
            // window exists.
            Dispatcher.BeginInvoke(new Action(() => 
            { 
                m_Shell.ConnectToEvents();
            }));
        }

        /// <summary>
        /// Maps a Windows device name to a display output name, retrying while the mapping is not
        /// yet available. The result is null if no attempt succeeds.
        /// </summary>
        private static string TryGetDisplayName(string deviceName)
        {
            string displayName;
            int i = 0;
            // Each failure increments i and waits 2.5 s. The loop stops once i reaches 6, so at
            // most 6 attempts are made, with about 15 s of waiting in total, including a final
            // sleep after the last failure.
            do
            {
                displayName = DisplayLibWrap.DisplayDeviceToDisplayOutput(deviceName);
                if (displayName == null)
                {
                    i++;
                    Thread.Sleep(2500);
                }
            }
            while (displayName == null && i <= 5);
            return displayName;
        }

        /// <summary>
        /// Restores the timer resolution, cancels the shell's events, logs the stop banner and
        /// releases the shared context. Any exception is logged instead of being allowed to escape
        /// during exit.
        /// </summary>
        private void OnAppExit(object sender, ExitEventArgs e)
        {
            try
            {
                // Uses the same period that OnStartup passed to TimeBeginPeriod, so the two calls
                // pair up.
                if (s_TimeCaps.PeriodMin > 0)
                    TimeEndPeriod(s_TimeCaps.PeriodMin);

                // The 50 ms pause comes after event cancellation and before the context is
                // released.
                m_Shell.CancelEvents();
                Thread.Sleep(50);

                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "+-----------------------------------------");
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "| User interface stopped.");
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "+-----------------------------------------");

                // Done last, because the log lines above still go through the context's logger.
                ShellContext.ReleaseInstance();
            }
            catch (Exception exp)
            {
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_WARN, "Exception during App Exit:");
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, exp);
            }
        }

        /// <summary>
        /// Force-closes every shell window and the desktop monitor, then runs the normal exit
        /// cleanup directly.
        /// </summary>
        private void OnSessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            try
            {
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_INFO, "User session ending.");
                foreach (DecoderShellWindow window in m_Shell.ShellWindows.Values)
                    window.ForceClose();

                m_Shell.ShellDesktopMonitor?.Close();
            }
            catch (Exception exp)
            {
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_WARN, "Exception during Session Ending:");
                m_Shell.Logger.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, exp);
            }

            // Runs even if closing the windows failed. Passing null is allowed because OnAppExit
            // does not read its event arguments.
            OnAppExit(sender, null);
        }

        /// <summary>
        /// Can fire before m_Shell is assigned, so logging is null-safe. The AppDomain passes the
        /// exception as an object, and the cast assumes it is an Exception.
        /// </summary>
        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception exception = (Exception)args.ExceptionObject;

            // The message and the full exception text are logged as two separate lines.
            m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, "The user interface encountered an unhandled exception!");
            m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, exception.ToString());

            Thread.Sleep(1);
            GlobalExceptionHandler();
        }

        private void DispatcherUnhandledExceptionHandler(object sender, DispatcherUnhandledExceptionEventArgs args)
        {
            Exception exception = args.Exception;

            m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, "The user interface encountered an unhandled dispatcher exception!");
            m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, exception.ToString());

            Thread.Sleep(1);
            GlobalExceptionHandler();
        }

        /// <summary>
        /// Logs a crash banner and the shell statistics, then decides whether to relaunch.
        /// </summary>
        private void GlobalExceptionHandler()
        {
            m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, "+-----------------------------------------");
            m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, "| User interface crashed.");
            m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, "+-----------------------------------------");

            Thread.Sleep(1);
            m_Shell?.Statistics?.Print(TraceLevel.TRACE_LEVEL_INFO);

            Thread.Sleep(1);
            // A null context counts as shell mode, so a crash early in startup still leads to a
            // relaunch.
            if (m_Shell == null || m_Shell.IsShellMode)
            {
                m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, "Restarting UI Shell...");
                // This second is the only gap between the crash banner and the exit inside
                // RestartShell.
                Thread.Sleep(1000); // Give some time for logger to flush all logs before restart.
                RestartShell();
            }
            else
            {
                m_Shell?.Logger?.Log(TraceModule.TRACE_MODULE_CONFIGSHELL, TraceLevel.TRACE_LEVEL_ERROR, "Skipping restarting UI Shell while in application mode...");
            }
        }

        /// <summary>
        /// Registers a task that runs "VelmeRio -shell" from the base directory 3 s after
        /// registration. It runs with highest privileges under the interactive user's token. The
        /// relaunch is always in shell mode, whatever arguments this run had.
        /// </summary>
        public void RestartShell()
        {
            using (TaskService taskService = new TaskService())
            {
                // A fixed task name, so each relaunch reuses and replaces the same scheduler
                // entry.
                string taskName = "RestartVelmeRio";

                // The old task is deleted first so the registration below, which uses
                // TaskCreation.Create, makes a fresh task. The task is not removed after it runs,
                // so the next call deletes it here.
                if (taskService.GetTask(taskName) != null)
                    taskService.RootFolder.DeleteTask(taskName, true);

                using (TaskDefinition newTask = taskService.NewTask())
                {
                    newTask.Principal.RunLevel = TaskRunLevel.Highest;
                    newTask.RegistrationInfo.Description = "Restart UI Shell";

                    newTask.Triggers.Add(new RegistrationTrigger()
                    {
                        Delay = TimeSpan.FromSeconds(3.0),
                    });

                    // The executable is named without a path or extension, and the working
                    // directory is set to the base folder.
                    newTask.Actions.Add(new ExecAction(
                        "VelmeRio",
                        "-shell",
                        EnvironmentInfo.GetBaseDirectory().FullName));

                    // The task is registered without a user name or password.
                    taskService.RootFolder.RegisterTaskDefinition(
                        taskName,
                        newTask,
                        TaskCreation.Create,
                        null, null,
                        TaskLogonType.InteractiveToken,
                        null);
                }
            }

            // If in application mode don't exit.  VelmeRio
            // should stay running to allow for retry.
            if (m_Shell == null || m_Shell.IsShellMode)
                Environment.Exit(0);
        }

        /// <summary>
        /// Caches each assembly as it loads, under its simple name and its ".resources" name. The
        /// check covers only the simple name, so an assembly whose name is already present, such as
        /// the preloaded Ion.Common, is skipped.
        /// </summary>
        private static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            var name = args.LoadedAssembly.FullName.Split(',');
            if (!s_AssemblyCache.ContainsKey(name[0]))
            {
                s_AssemblyCache.Add(name[0], args.LoadedAssembly);
                s_AssemblyCache.Add(name[0] + ".resources", args.LoadedAssembly);
            }
        }

        /// <summary>
        /// Resolves a failed load in a fixed order: the cache, then a DLL from the plugin or base
        /// folder with a matching file name. If neither matches it returns null, and the load fails
        /// as usual.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string[] name = args.Name.Split(',');

            // Requests for CefSharp.Wpf.resources are refused at once, before the ".resources"
            // stripping below would map them to CefSharp.Wpf.
            if (name[0] == "CefSharp.Wpf.resources")
                return null;

            // "Foo.resources" becomes "Foo", so a missing satellite resource assembly is answered
            // with the main assembly from the cache or the folders.
            if (args.Name.IndexOf(".resources") > 0)
                name[0] = name[0].Replace(".resources", "");

            if (s_AssemblyCache.ContainsKey(name[0]))
                return s_AssemblyCache[name[0]];

            // For example, a request for "Foo, Version=…" looks up "Foo.dll" and loads it by full
            // path with Assembly.LoadFile. The CurrentDomain_AssemblyLoad hook then adds it to the
            // cache for later requests.
            if (s_ProbingDlls.TryGetValue(name[0] + ".dll", out string file))
                return Assembly.LoadFile(file);

            return null;
        }
    }
}
