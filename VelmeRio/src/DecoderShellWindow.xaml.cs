using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using IonApi;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DrawingImaging = System.Drawing.Imaging;
using Action = System.Action;

namespace VelmeRio
{
    public partial class DecoderShellWindow : Window, INotifyPropertyChanged
    {
        #region WindowLongParam Enum
        /// <summary>
        /// Negative indices select window data for GetWindowLong and SetWindowLong. Only GWL_STYLE
        /// is used here.
        /// </summary>
        private enum WindowLongParam : Int32
        {
            GWL_WNDPROC = (-4),
            GWLP_HINSTANCE = (-6),
            GWLP_HWNDPARENT = (-8),
            GWL_ID = (-12),
            GWL_STYLE = (-16),
            GWL_EXSTYLE = (-20),
            GWL_USERDATA = (-21),
        }
        #endregion

        #region WindowStyles Enum
        /// <summary>
        /// Window styles
        /// </summary>
        [Flags()]
        private enum WindowStyles : uint
        {
            /// <summary>The window has a thin-line border</summary>
            WS_BORDER = 0x800000,

            /// <summary>The window has a title bar (includes the WS_BORDER style)</summary>
            WS_CAPTION = 0xc00000,

            /// <summary>The window is a child window. A window with this style cannot have a menu bar. This style cannot be used with the WS_POPUP style.</summary>
            WS_CHILD = 0x40000000,

            /// <summary>Excludes the area occupied by child windows when drawing occurs within the parent window. This style is used when creating the parent window.</summary>
            WS_CLIPCHILDREN = 0x2000000,

            /// <summary>
            /// Clips child windows relative to each other; that is, when a particular child window receives a WM_PAINT message, the WS_CLIPSIBLINGS style clips all other overlapping child windows out of the region of the child window to be updated.
            /// If WS_CLIPSIBLINGS is not specified and child windows overlap, it is possible, when drawing within the client area of a child window, to draw within the client area of a neighboring child window.
            /// </summary>
            WS_CLIPSIBLINGS = 0x4000000,

            /// <summary>The window is initially disabled. A disabled window cannot receive input from the user. To change this after a window has been created, use the EnableWindow function.</summary>
            WS_DISABLED = 0x8000000,

            /// <summary>The window has a border of a style typically used with dialog boxes. A window with this style cannot have a title bar.</summary>
            WS_DLGFRAME = 0x400000,

            /// <summary>
            /// The window is the first control of a group of controls. The group consists of this first control and all controls defined after it, up to the next control with the WS_GROUP style. 
            /// The first control in each group usually has the WS_TABSTOP style so that the user can move from group to group. The user can subsequently change the keyboard focus from one control in the group to the next control in the group by using the direction keys.
            /// You can turn this style on and off to change dialog box navigation. To change this style after a window has been created, use the SetWindowLong function.
            /// </summary>
            WS_GROUP = 0x20000,

            /// <summary>The window has a horizontal scroll bar.</summary>
            WS_HSCROLL = 0x100000,

            /// <summary>The window is initially maximized.</summary>
            WS_MAXIMIZE = 0x1000000,

            /// <summary>The window has a maximize button. Cannot be combined with the WS_EX_CONTEXTHELP style. The WS_SYSMENU style must also be specified.</summary>
            WS_MAXIMIZEBOX = 0x10000,

            /// <summary>The window is initially minimized.</summary>
            WS_MINIMIZE = 0x20000000,

            /// <summary>The window has a minimize button. Cannot be combined with the WS_EX_CONTEXTHELP style. The WS_SYSMENU style must also be specified.</summary>
            WS_MINIMIZEBOX = 0x20000,

            /// <summary>The window is an overlapped window. An overlapped window has a title bar and a border.</summary>
            WS_OVERLAPPED = 0x0,

            /// <summary>The window is an overlapped window.</summary>
            WS_OVERLAPPEDWINDOW = WS_OVERLAPPED | WS_CAPTION | WS_SYSMENU | WS_SIZEFRAME | WS_MINIMIZEBOX | WS_MAXIMIZEBOX,

            /// <summary>The window is a pop-up window. This style cannot be used with the WS_CHILD style.</summary>
            WS_POPUP = 0x80000000u,

            /// <summary>The window is a pop-up window. The WS_CAPTION and WS_POPUPWINDOW styles must be combined to make the window menu visible.</summary>
            WS_POPUPWINDOW = WS_POPUP | WS_BORDER | WS_SYSMENU,

            /// <summary>The window has a sizing border.</summary>
            WS_SIZEFRAME = 0x40000,

            /// <summary>The window has a window menu on its title bar. The WS_CAPTION style must also be specified.</summary>
            WS_SYSMENU = 0x80000,

            /// <summary>
            /// The window is a control that can receive the keyboard focus when the user presses the TAB key.
            /// Pressing the TAB key changes the keyboard focus to the next control with the WS_TABSTOP style.  
            /// You can turn this style on and off to change dialog box navigation. To change this style after a window has been created, use the SetWindowLong function.
            /// For user-created windows and modeless dialogs to work with tab stops, alter the message loop to call the IsDialogMessage function.
            /// </summary>
            WS_TABSTOP = 0x10000,

            /// <summary>The window is initially visible.
            /// This style can be turned on and off by using the ShowWindow or SetWindowPos function.</summary>
            WS_VISIBLE = 0x10000000,

            /// <summary>The window has a vertical scroll bar.</summary>
            WS_VSCROLL = 0x200000
        }
        #endregion

        #region WindowStylesEx Enum
        /// <summary>
        /// Extended Window Styles
        /// </summary>
        [Flags()]
        public enum WindowStylesEx : uint
        {
            /// <summary>Specifies a window that accepts drag-drop files.</summary>
            WS_EX_ACCEPTFILES = 0x00000010,

            /// <summary>Forces a top-level window onto the taskbar when the window is visible.</summary>
            WS_EX_APPWINDOW = 0x00040000,

            /// <summary>Specifies a window that has a border with a sunken edge.</summary>
            WS_EX_CLIENTEDGE = 0x00000200,

            /// <summary>
            /// Specifies a window that paints all descendants in bottom-to-top painting order using double-buffering.
            /// This cannot be used if the window has a class style of either CS_OWNDC or CS_CLASSDC. This style is not supported in Windows 2000.
            /// </summary>
            WS_EX_COMPOSITED = 0x02000000,

            /// <summary>
            /// Includes a question mark in the title bar of the window. When the user clicks the question mark, the cursor changes to a question mark with a pointer.
            /// If the user then clicks a child window, the child receives a WM_HELP message. The child window should pass the message to the parent window procedure,
            /// which should call the WinHelp function using the HELP_WM_HELP command. The Help application displays a pop-up window that typically contains help for the child window.
            /// WS_EX_CONTEXTHELP cannot be used with the WS_MAXIMIZEBOX or WS_MINIMIZEBOX styles.
            /// </summary>
            WS_EX_CONTEXTHELP = 0x00000400,

            /// <summary>
            /// The window itself contains child windows that should take part in dialog box navigation.
            /// If this style is specified, the dialog manager recurses into children of this window when performing navigation operations
            /// such as handling the TAB key, an arrow key, or a keyboard mnemonic.
            /// </summary>
            WS_EX_CONTROLPARENT = 0x00010000,

            /// <summary>Creates a window that has a double border; the window can, optionally, be created with a title bar by specifying the WS_CAPTION style in the dwStyle parameter.</summary>
            WS_EX_DLGMODALFRAME = 0x00000001,

            /// <summary>
            /// Creates a layered window. Note that this cannot be used for child windows. Also, this cannot be used if the window has a class style of either CS_OWNDC or CS_CLASSDC.
            /// Windows 8 Pro and Windows 8: This style is not supported for top-level and child windows. However this style is supported by message-only windows.
            /// </summary>
            WS_EX_LAYERED = 0x00080000,

            /// <summary>
            /// Arabic and Hebrew versions of Windows 95, Windows 98, Windows Me, Windows 2000, Windows XP, and Windows CE: 
            /// Creates a window whose horizontal origin is on the right edge. Increasing horizontal values advance to the left. This style has no effect on Microsoft Windows NT, Windows Vista, or Windows 7.
            /// </summary>
            WS_EX_LAYOUTRTL = 0x00400000,

            /// <summary>
            /// Creates a window having generic left-aligned properties. This is the default.
            /// </summary>
            WS_EX_LEFT = 0x00000000,

            /// <summary>
            /// If the shell language is Hebrew, Arabic, or another language that supports
            /// reading-order alignment, the vertical scroll bar (if present) is to the left
            /// of the client area. For other languages, the style is ignored.
            /// </summary>
            WS_EX_LEFTSCROLLBAR = 0x00004000,

            /// <summary>
            /// Creates a window with generic left-aligned properties. This is the default.
            /// </summary>
            WS_EX_LTRREADING = 0x00000000,

            /// <summary>
            /// Specifies a multiple-document interface (MDI) child window.
            /// </summary>
            WS_EX_MDICHILD = 0x00000040,

            /// <summary>
            /// Windows 8 Pro and Windows 8: A top-level window created with this style does not become the foreground window when the user clicks it.
            /// The system does not bring this window to the foreground when the user minimizes or closes the foreground window.
            /// The window should not be activated through programmatic access or via keyboard navigation by accessible technology, such as Narrator.
            /// To activate the window, use the SetActiveWindow or SetForegroundWindow function.
            /// The window does not appear on the taskbar by default. To force the window to appear on the taskbar, use the WS_EX_APPWINDOW style.
            /// </summary>
            WS_EX_NOACTIVATE = 0x08000000,

            /// <summary>
            /// Microsoft Windows 2000/XP: Create a window which does not pass its window layout to its child windows.
            /// </summary>
            WS_EX_NOINHERITLAYOUT = 0x00100000,

            /// <summary>
            /// Specifies that a child window created with this style 
            /// does not send the WM_PARENTNOTIFY message to its parent
            /// window when it is created or destroyed.
            /// </summary>
            WS_EX_NOPARENTNOTIFY = 0x00000004,

            /// <summary>
            /// The window is an overlapped window.
            /// </summary>
            WS_EX_OVERLAPPEDWINDOW = (WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE),

            /// <summary>
            /// The window is palette window, which is a modeless dialog box that presents an array of commands.
            /// </summary>
            WS_EX_PALETTEWINDOW = (WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST),

            /// <summary>
            /// Creates a window with right-aligned properties. This depends on the window class of a shell language version - for cultures having right to left reading order,
            /// this is the default; for all other cultures it is not (e.g. English). Windows XP: Versions of Windows Server 2003 and Windows XP/2000 that include support for Hebrew
            /// and Arabic user interface (UI) and BiDi UI, Windows Me/98: This feature is supported.
            /// </summary>
            WS_EX_RIGHT = 0x00001000,

            /// <summary>
            /// The vertical scroll bar (if present) is to the right of the client area. This is the default.
            /// </summary>
            WS_EX_RIGHTSCROLLBAR = 0x00000000,

            /// <summary>
            /// If the shell language is Hebrew, Arabic, or another language that supports
            /// reading-order alignment, the window text is displayed using right-to-left
            /// reading-order properties. For other languages, the style is ignored.
            /// </summary>
            WS_EX_RTLREADING = 0x00002000,

            /// <summary>
            /// Specifies a window with a three-dimensional border style intended to be used for items that do not accept user input.
            /// </summary>
            WS_EX_STATICEDGE = 0x00020000,

            /// <summary>
            /// Creates a tool window; that is, a window intended to be used for floating toolbars. A tool window has a title bar that is shorter than a normal title bar,
            /// and the window title is drawn using a smaller font. A tool window does not appear in the taskbar or in the dialog that appears when the user presses ALT+TAB.
            /// If a tool window has a system menu, its icon is not displayed on the title bar. However, you can display the system menu by right-clicking or
            /// by typing ALT+SPACE.
            /// </summary>
            WS_EX_TOOLWINDOW = 0x00000080,

            /// <summary>
            /// Specifies a window that should be placed above all non-topmost windows and should stay above them, even when the window is deactivated.
            /// To add or remove this style, use the SetWindowPos function.
            /// </summary>
            WS_EX_TOPMOST = 0x00000008,

            /// <summary>
            /// Specifies a window that should not be painted until siblings beneath the window (that were created by the same thread) have been painted.
            /// The window appears transparent because the bits of underlying sibling windows have already been painted.
            /// To achieve transparency without these restrictions, use the SetWindowRgn function.
            /// </summary>
            WS_EX_TRANSPARENT = 0x00000020,

            /// <summary>
            /// Specifies a window that has a border with a raised edge.
            /// </summary>
            WS_EX_WINDOWEDGE = 0x00000100
        }
        #endregion


        #region Win32 API
        /// <summary>
        /// Used only with GWL_STYLE in this window.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        #endregion

        #region Constants
        private const int STATUSANIMATIONTIMEOUT = 1; // In seconds.
        private const int DISPLAYOUTPUTSNAPSHOTTIMEOUT = 1; // In seconds.
        private const int AUTOHIDEMOUSETIMEOUT = 5; // In seconds.
        private const int OVERLAYSYNCTIMEOUT = 250; // In milliseconds.
        private const int CONFIGRETRYTIMEOUT = 2500; // In milliseconds.
        /// <summary>
        /// Retries before the configuration view is shown; see InitialSwitchToConfigView.
        /// </summary>
        private const int CONFIGRETRYCOUNT = 2;
        #endregion

        private readonly ShellContext m_Shell = ShellContext.GetInstance();
        private readonly int m_DisplayOutputId;
        private readonly string m_DisplayOutputName;
        /// <summary>
        /// Null until OnLoaded has run.
        /// </summary>
        private DisplayViewOverlayWindow m_DisplayViewOverlay;
        private readonly DispatcherTimer m_StatusAnimationTimer;
        private readonly DispatcherTimer m_DisplayOutputSnapshotTimer;
        private readonly DispatcherTimer m_AutoHideMouseTimer;
        private readonly DispatcherTimer m_OverlaySyncTimer;
        /// <summary>
        /// Cleared by the first connection event on every output.
        /// </summary>
        private bool m_InitialEventConnection = true; 
        /// <summary>
        /// 1 means no scaling; see OnWindowSizeChanged.
        /// </summary>
        private double m_UIScaleFactor = 1;
        private bool m_ForceClose;
        /// <summary>
        /// True until the first configuration event has sent a snapshot.
        /// </summary>
        private bool m_InitialSnapshot = true;
        /// <summary>
        /// Number of snapshot ticks still allowed to send. Zero pauses snapshots.
        /// </summary>
        private uint m_SnapshotCountdown;
        private int m_ConfigRetryCount;
        /// <summary>
        /// Signalled only when the window closes, which cancels pending configuration retries.
        /// </summary>
        private System.Threading.ManualResetEvent m_RetryEvent = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// Timers, shell event hooks and window events are all wired here. The snapshot and status
        /// timers start only in OnLoaded, while the mouse and overlay timers start right away.
        /// </summary>
        public DecoderShellWindow(string displayName)
        {
            InitializeComponent();
            DataContext = this;
            
            // Instance variables.
            m_DisplayOutputName = displayName;
            // The name must contain '_' or ':' followed by an integer, as in "displayoutput_2",
            // which gives 2. A name without a separator throws IndexOutOfRangeException, and a
            // non-numeric part throws FormatException.
            m_DisplayOutputId = Convert.ToInt32(displayName.Split(new char[] { '_', ':' })[1]);

            // Window stuff.
            Title = displayName.Replace("displayoutput_", "Display Output ");

            // Initial status.
            x_txtStatus.Text = VelmeRio.Properties.Resources.STATUS_LOADING;

            // Start an animation clock.
            m_StatusAnimationTimer = new DispatcherTimer();
            m_StatusAnimationTimer.Tick += StatusAnimationTimerCallback;
            m_StatusAnimationTimer.Interval = TimeSpan.FromSeconds(STATUSANIMATIONTIMEOUT);

            // Optionally start regular screen snapshots.
            if (!m_Shell.IsGatewayViewAvailable)
            {
                // This timer exists only when no gateway view is available, so every use of it
                // must go through a null check.
                m_DisplayOutputSnapshotTimer = new DispatcherTimer();
                m_DisplayOutputSnapshotTimer.Tick += DisplayOutputSnapshotTimerCallback;
                m_DisplayOutputSnapshotTimer.Interval = TimeSpan.FromSeconds(DISPLAYOUTPUTSNAPSHOTTIMEOUT);
            }

            // Start the AutoHide Mouse Timer.
            m_AutoHideMouseTimer = new DispatcherTimer();
            m_AutoHideMouseTimer.Tick += new EventHandler(AutoHideMouseTimerCallback);
            m_AutoHideMouseTimer.Interval = TimeSpan.FromSeconds(AUTOHIDEMOUSETIMEOUT);
            m_AutoHideMouseTimer.Start();

            // Start the OverlaySync Timer.
            m_OverlaySyncTimer = new DispatcherTimer();
            m_OverlaySyncTimer.Tick += OverlaySyncTimerCallback;
            m_OverlaySyncTimer.Interval = TimeSpan.FromMilliseconds(OVERLAYSYNCTIMEOUT);
            m_OverlaySyncTimer.Start();

            // Listen for config change and reset.
            m_Shell.ConfigurationChanged += OnShellConfigurationChanged;
            m_Shell.ConfigurationReset += OnShellConfigurationReset;

            // Listen for events connection status changes.
            m_Shell.EventsConnectionActiveChanged += OnShellEventsConnectionActiveChanged;

            // Listen for system overload messages.
            m_Shell.SystemOverloadDetected += OnSystemOverloadDetected;

            // Initialize and hook up window events.
            Loaded += OnLoaded;
            Closing += OnClosing;
            Closed += OnClosed;

            // Disable some keyboard shortcuts.
            VelmeRio.Helpers.WindowsHelper.AllowAccessibilityShortcutKeys(false);
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        
        private void OnPropertyChanged(string info)
        {
            // Handlers always run on the UI thread. Calls from other threads are queued rather
            // than raised inline.
            if (Dispatcher.CheckAccess())
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
                }));
            }
        }
        #endregion

        #region Public Properties
        public string DisplayName
        {
            get { return m_DisplayOutputName; }
        }

        public double UIScaleFactor
        {
            get { return m_UIScaleFactor; }
            set
            {
                // The event is raised only on a real change, so repeated size events with the same
                // scale cause no rebinding.
                if (m_UIScaleFactor != value)
                {
                    m_UIScaleFactor = value;
                    OnPropertyChanged(nameof(UIScaleFactor));
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Replays the shell's current configuration through the normal change handler, including
        /// the first-event snapshot.
        /// </summary>
        public void LoadConfiguration()
        {
            OnShellConfigurationChanged(m_Shell.ShellConfiguration);
        }

        /// <summary>
        /// Only output 1 may change the shared diagnostic flag. The change is queued on the UI
        /// thread, so it applies after this call returns.
        /// </summary>
        public void SetDiagnosticMode(bool enable)
        {
            if (m_DisplayOutputId == 1)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    m_Shell.IsDiagnosticMode = enable;
                    x_OverlayView.SetDiagnosticMode(enable);
                }));
            }
        }

        public void SelectTile(int displayId, int tileId)
        {
            x_DisplayView.SelectTile(displayId, tileId);
        }

        /// <summary>
        /// Sets how many more timer ticks may send a snapshot. It has no effect when the gateway
        /// view is available, because the snapshot timer is then never created.
        /// </summary>
        public void ResumeDisplayOutputSnapshots(uint countdown)
        {
            m_SnapshotCountdown = countdown;
        }

        /// <summary>
        /// The flag must be set before Close, because OnClosing reads it to decide whether to
        /// cancel.
        /// </summary>
        public void ForceClose()
        {
            m_ForceClose = true;

            Close();
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Shell events can arrive on any thread, so all work is queued on the UI thread.
        /// </summary>
        private void OnShellConfigurationChanged(IIonApiConfiguration configuration)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // If this is the first configuration change event we receive,
                // it means we've been restarted after an unexpected exit.
                // In this case, re-send an initial snapshot to make sure
                // everything is up to date.
                if (m_InitialSnapshot)
                {
                    // This snapshot is sent on the first configuration event whatever the
                    // countdown is. It is taken before UpdateUI changes the views.
                    m_Shell.RefreshDisplayOutputSnapshot(m_DisplayOutputName, TakeDisplayOutputSnapshot());
                    m_InitialSnapshot = false;
                }

                // Update the overlay UI.
                UpdateUI(configuration);

                // Don't change anything if we've already started manual
                // config or viewing a display output.
                if (x_DisplayView.Visibility == Visibility.Visible ||
                    x_GatewayView.Visibility == Visibility.Visible ||
                    x_ConfigurationView.Visibility == Visibility.Visible ||
                    x_EEFBView.Visibility == Visibility.Visible)
                {
                    // Once any main view is visible, later configuration events only refresh
                    // content and never switch views. Display takes priority over gateway, and
                    // gateway over configuration. If none is available, the status view stays up.
                    return;
                }
                // Switch to the displayoutput view if we have video sources.
                else if (m_Shell.IsDisplayViewAvailable)
                {
                    SwitchToDisplayView();
                }
                else if (m_Shell.IsGatewayViewAvailable)
                {
                    SwitchToGatewayView();
                }
                else if (m_Shell.IsConfigurationViewAvailable)
                {
                    InitialSwitchToConfigView();
                }
            }));
        }

        /// <summary>
        /// The overlay view is collapsed here as well. None of the view-switching methods in this
        /// window make it visible again.
        /// </summary>
        private void OnShellConfigurationReset()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Shows only the resetting status until a later configuration event switches views
                // again.
                x_OverlayView.Visibility = Visibility.Collapsed;
                x_DisplayView.Visibility = Visibility.Collapsed;
                x_GatewayView.Visibility = Visibility.Collapsed;
                x_ConfigurationView.Visibility = Visibility.Collapsed;
                x_EEFBView.Visibility = Visibility.Collapsed;

                x_txtStatus.Text = VelmeRio.Properties.Resources.STATUS_RESETTING;
                x_StatusView.Visibility = Visibility.Visible;
            }));
        }

        private void OnShellEventsConnectionActiveChanged(bool active)
        {
            // The first connection change is always dropped, whichever output receives it. After
            // that, only "displayoutput_1" shows popups, so a multi-output device shows each
            // notice once.
            if (m_InitialEventConnection ||
                m_DisplayOutputName != "displayoutput_1") // Notifications are tied to a single instance.
            {
                m_InitialEventConnection = false; // Ignore events that happen right at startup.
                return;
            }

            // Display a notification popup.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    NotificationWindow popup = new NotificationWindow();
                    popup.UIScaleFactor = UIScaleFactor;

                    popup.Inlines.Clear();

                    string productName;

                    switch (BoardInfoWrapper.GetBoardFamily())
                    {
                        case BoardInfoBoardFamily.BOARD_FAMILY_DECODER:
                            productName = VelmeRio.Properties.Resources.VELMERIO_NAME;
                            break;
                        case BoardInfoBoardFamily.BOARD_FAMILY_GATEWAY:
                            productName = VelmeRio.Properties.Resources.ION_GATEWAY_SHELL_NAME;
                            break;
                        default:
                            // An unknown board family ends up in the catch below. The warning is
                            // logged and no popup is shown.
                            throw new Exception("Unknow/Unsupported board family.");
                    }

                    // When the OEM override is on, the board's product name replaces the shell
                    // name chosen above.
                    if (OEMHelper.GetInstance().IsOEMOverrided)
                    {
                        var result = new BoardInfoString();
                        BoardInfoWrapper.GetProductName(ref result);
                        productName = result.value;
                    }

                    if (active)
                    {
                        popup.Inlines.Add(new Bold(new Run(productName)));
                        popup.Inlines.Add(new LineBreak());
                        popup.Inlines.Add(VelmeRio.Properties.Resources.CONNECTION_RESTORED);
                        popup.Inlines.Add(new LineBreak());
                    }
                    else
                    {
                        popup.Inlines.Add(new Bold(new Run(productName)));
                        popup.Inlines.Add(new LineBreak());
                        popup.Inlines.Add(VelmeRio.Properties.Resources.CONNECTION_LOST);
                        popup.Inlines.Add(new LineBreak());
                    }

                    popup.Show();
                }
                catch (Exception e)
                {
                    m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER,
                                       TraceLevel.WARNING,
                                       "Exception while preparing conn status notification:");
                    m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER, e);
                }
            }));
        }

        private void OnSystemOverloadDetected(SystemOverloadStatus status)
        {
            if (m_DisplayOutputName != "displayoutput_1") // Notifications are tied to a single instance.
            {
                return;
            }

            // Flags are tested bit by bit because the status may combine several of them.
            var cpuOverloaded = (status & SystemOverloadStatus.HighCpu) == SystemOverloadStatus.HighCpu;
            var memOverloaded = (status & SystemOverloadStatus.HighMemory) == SystemOverloadStatus.HighMemory;

            // Display a notification popup.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    NotificationWindow popup = new NotificationWindow();
                    popup.UIScaleFactor = UIScaleFactor;

                    popup.Inlines.Clear();

                    string productName;

                    switch (BoardInfoWrapper.GetBoardFamily())
                    {
                        case BoardInfoBoardFamily.BOARD_FAMILY_DECODER:
                            productName = VelmeRio.Properties.Resources.VELMERIO_NAME;
                            break;
                        case BoardInfoBoardFamily.BOARD_FAMILY_GATEWAY:
                            productName = VelmeRio.Properties.Resources.ION_GATEWAY_SHELL_NAME;
                            break;
                        default:
                            throw new Exception("Unknow/Unsupported board family.");
                    }

                    if (OEMHelper.GetInstance().IsOEMOverrided)
                    {
                        var result = new BoardInfoString();
                        BoardInfoWrapper.GetProductName(ref result);
                        productName = result.value;
                    }

                    // CPU overload takes precedence when both flags are set. When neither is set,
                    // the popup reports that the system is back to normal.
                    if (cpuOverloaded)
                    {
                        popup.Inlines.Add(new Bold(new Run(productName)));
                        popup.Inlines.Add(new LineBreak());
                        popup.Inlines.Add(VelmeRio.Properties.Resources.SYSTEM_OVERLOAD_CPUOVERLOADED);
                        popup.Inlines.Add(new LineBreak());
                    }
                    else if (memOverloaded)
                    {
                        popup.Inlines.Add(new Bold(new Run(productName)));
                        popup.Inlines.Add(new LineBreak());
                        popup.Inlines.Add(VelmeRio.Properties.Resources.SYSTEM_OVERLOAD_MEMOVERLOADED);
                        popup.Inlines.Add(new LineBreak());
                    }
                    else
                    {
                        popup.Inlines.Add(new Bold(new Run(productName)));
                        popup.Inlines.Add(new LineBreak());
                        popup.Inlines.Add(VelmeRio.Properties.Resources.SYSTEM_OVERLOAD_NORMAL);
                        popup.Inlines.Add(new LineBreak());
                    }

                    popup.Show();
                }
                catch (Exception e)
                {
                    m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER,
                                       TraceLevel.WARNING,
                                       "Exception while preparing system overload notification:");
                    m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER, e);
                }
            }));
        }

        /// <summary>
        /// The overlay window is created here rather than in the constructor. Until this handler
        /// runs, m_DisplayViewOverlay is null.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Create a window to display the display output video.
            m_DisplayViewOverlay = new DisplayViewOverlayWindow(m_DisplayOutputId, x_DisplayView);

            // Make the overlay associated to this window own.
            m_DisplayViewOverlay.Owner = this;

            // Child overlay view to display output.
            x_DisplayView.Overlay = x_OverlayView;

            // Child display view to overlay window.
            x_DisplayView.DisplayViewOverlay = m_DisplayViewOverlay;

            // Register the window to the overlay engine.
            x_OverlayView.Initialize(this, m_DisplayOutputId, m_DisplayOutputName);

            // Register the window to the display view.
            x_DisplayView.Initialize(this, m_DisplayOutputId, m_DisplayOutputName);

            // Register the window to the configuration view.
            x_ConfigurationView.Initialize(this, m_DisplayOutputId, m_DisplayOutputName);

            // Register the window to the eefb settings view.
            x_EEFBView.Initialize(this, m_DisplayOutputId, m_DisplayOutputName);

            // Force the display view overlay size to be in sync to the display view size.
            m_DisplayViewOverlay.Width = Width;
            // SizeChanged and location changes can fire before the overlay window exists and are
            // skipped while it is null. The size, state and scale are therefore copied once here.
            m_DisplayViewOverlay.Height = Height;
            m_DisplayViewOverlay.WindowState = WindowState;
            m_DisplayViewOverlay.UIScaleFactor = UIScaleFactor;

            // Load the logo URI from the OEM configuration.
            var logoPath = OEMHelper.GetInstance().AppLogo;

            if (!String.IsNullOrEmpty(logoPath))
            {
                var logo = new BitmapImage();
                logo.BeginInit();
                logo.UriSource = new Uri(logoPath, UriKind.Absolute);
                logo.EndInit();

                x_imgLogo.Source = logo;
            }

            // Load the shell icon from the OEM configuration.
            var iconPath = OEMHelper.GetInstance().AppIcon;

            if (!String.IsNullOrEmpty(iconPath))
            { 
                Icon = BitmapFrame.Create(new Uri(iconPath, UriKind.Absolute));
            }

            // Remove the system menu if we are in shell mode.
            if (m_Shell.IsShellMode)
            {
                // The HWND exists by the time Loaded fires, so the handle is valid here. Clearing
                // WS_SYSMENU removes the window menu and, with it, the caption buttons.
                var handle = new WindowInteropHelper(this).Handle;
                var currentStyle = GetWindowLong(handle, (int)WindowLongParam.GWL_STYLE);
                // GWL_STYLE is a 32-bit value, so the int-based GetWindowLong and SetWindowLong
                // read and write it in full in both 32- and 64-bit processes. Only the WS_SYSMENU
                // bit is cleared.
                currentStyle &= ~(int)(WindowStyles.WS_SYSMENU);
                SetWindowLong(handle, (int)WindowLongParam.GWL_STYLE, currentStyle);
            }

            // Set disgnotics view accordingly.
            x_OverlayView.SetDiagnosticMode(m_Shell.IsDiagnosticMode);

            // Bring ourselves on top of everything.
            Activate();

            // Detect Safe Mode.
            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.RightShift))
            {
                x_txtStatus.Text = VelmeRio.Properties.Resources.STATUS_LOADING_SAFEMODE;
                m_Shell.IsSafeMode = true;
            }

            // Start the status animation timer.
            m_StatusAnimationTimer.Start();

            // Start the snapshot display output timer.
            m_DisplayOutputSnapshotTimer?.Start();
        }

        /// <summary>
        /// Decides whether a close request goes ahead.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            // In shell mode the window cannot be closed by the user or the system menu. Only
            // ForceClose gets through.
            e.Cancel = m_Shell.IsShellMode && !m_ForceClose;
        }

        /// <summary>
        /// Everything started in the constructor and in OnLoaded is stopped here. The overlay
        /// window is force-closed as well, so it does not outlive this window.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            // Set first, so any pending configuration retry gives up instead of refreshing
            // configuration after the views below have been torn down.
            m_RetryEvent.Set();

            // Stop listening to shell events.
            m_Shell.ConfigurationChanged -= OnShellConfigurationChanged;
            m_Shell.ConfigurationReset -= OnShellConfigurationReset;
            m_Shell.EventsConnectionActiveChanged -= OnShellEventsConnectionActiveChanged;
            m_Shell.SystemOverloadDetected -= OnSystemOverloadDetected;

            // Stop the status animation timer.
            m_StatusAnimationTimer.Stop();

            // Stop the snapshot display output timer.
            m_DisplayOutputSnapshotTimer?.Stop();

            // Stop the autohide mouse timer.
            m_AutoHideMouseTimer.Stop();

            // Stop the overlay sync timer.
            m_OverlaySyncTimer.Stop();

            // Tear down overlay views.
            x_OverlayView.Teardown();
            x_DisplayView.Teardown();
            x_GatewayView.Teardown();
            x_ConfigurationView.Teardown();
            x_EEFBView.Teardown();

            // Destroy the window customer display and don't automatically reopen it.
            m_DisplayViewOverlay.Reset();
            m_DisplayViewOverlay.ForceClose();
        }

        /// <summary>
        /// Keeps the owned overlay window aligned with this window's position and state.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            // Relocte the console customer display window consequently to the window displace move, resize and others.
            if (m_DisplayViewOverlay != null)
            {
                m_DisplayViewOverlay.Top = Top;
                m_DisplayViewOverlay.Left = Left;
                m_DisplayViewOverlay.WindowState = WindowState;
            }
        }

        /// <summary>
        /// Recomputes the shared UI scale from the new size and passes it to the child views and
        /// the overlay window.
        /// </summary>
        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            const double FHD_SIDE_LENGTH = 1920;

            // Ajust global scaling factor based on window size.
            double scaleFactor = 1;
            // The scale never goes below 1. It grows with the longer side beyond 1920, so a
            // 3840x2160 window gives 2.0 and a 1280x720 window gives 1.0.
            var windowSideLength = Math.Max(e.NewSize.Width, e.NewSize.Height);
            if (windowSideLength > FHD_SIDE_LENGTH)
            {
                scaleFactor = windowSideLength / FHD_SIDE_LENGTH;
            }

            UIScaleFactor = scaleFactor;

            // Set overlay manually.
            x_OverlayView.UIScaleFactor = UIScaleFactor;
            x_DisplayView.UIScaleFactor = UIScaleFactor;
            x_EEFBView.UIScaleFactor = UIScaleFactor;

            // Set display view overlay.
            if (m_DisplayViewOverlay != null)
            {
                m_DisplayViewOverlay.Width = Width;
                m_DisplayViewOverlay.Height = Height;
                m_DisplayViewOverlay.WindowState = WindowState;
                m_DisplayViewOverlay.UIScaleFactor = UIScaleFactor;
            }
        }

        /// <summary>
        /// Assigning Interval to a running DispatcherTimer restarts its countdown. The cursor
        /// therefore hides only after 5 s without movement.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Prolongate timer and show mouse cursor when we move.
            m_AutoHideMouseTimer.Interval = new TimeSpan(0, 0, AUTOHIDEMOUSETIMEOUT);
            Cursor = Cursors.Arrow;

            base.OnMouseMove(e);
        }

        /// <summary>
        /// In shell mode the window cannot be dragged or maximized this way. A double click toggles
        /// maximized and mirrors the new state to the overlay window before the drag starts.
        /// </summary>
        private void OnOverlayViewMouseLeftButtonDown(object o, MouseButtonEventArgs e)
        {
            // Only allow for drag if already in windowed mode.
            if (!m_Shell.IsShellMode)
            {
                if (e.ClickCount == 2)
                {
                    WindowState = (WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized);
                    // The overlay window must follow the state change, or it would stay at the old
                    // size until the next sync.
                    m_DisplayViewOverlay.WindowState = WindowState;
                }
                DragMove();
            }
        }

        /// <summary>
        /// Resizing with the wheel works only in windowed, non-maximized mode.
        /// </summary>
        private void OnOverlayViewMouseWheel(object o, MouseWheelEventArgs e)
        {
            // Only allow for resize if already in windowed mode.
            if (!(m_Shell.IsShellMode) && (WindowState == WindowState.Normal))
            {
                // Each notch scales by 5 %: a 1000-wide window becomes 1050 or about 952.4. Growth
                // is capped by MaxWidth and MaxHeight, while shrinking has no lower bound here.
                double scale = (e.Delta > 0) ? 1.05 : ( 1 / 1.05 );

                double widthChange = (Width * scale) - Width;
                double heightChange = (Height * scale) - Height;
                
                Width = Math.Min(Width + widthChange, MaxWidth);
                Height = Math.Min(Height + heightChange, MaxHeight);
            }
        }

        private void OnOverlaySwitchToDisplayView(object e)
        {
            SwitchToDisplayView();
        }

        private void OnOverlaySwitchToGatewayView(object e)
        {
            SwitchToGatewayView();
        }

        /// <summary>
        /// Only the height is passed on to the overlay window.
        /// </summary>
        private void OnOverlayViewSizeChanged(object o, SizeChangedEventArgs e)
        {
            // Set the display view overlay to match the overlay view.
            if (m_DisplayViewOverlay != null)
            {
                m_DisplayViewOverlay.OverlayViewHeight = e.NewSize.Height;
            }
        }

        /// <summary>
        /// Key.CapsLock is tested for being held down, not for its toggle state. Holding LeftShift
        /// as well falls through to the normal configuration view.
        /// </summary>
        private void OnOverlaySwitchToConfigurationView(object e)
        {
            // Switch to EEFB Settings when shortcut key combinatio is pressed.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) &&
                Keyboard.IsKeyDown(Key.LeftAlt) &&
                Keyboard.IsKeyDown(Key.CapsLock) &&
                !Keyboard.IsKeyDown(Key.LeftShift))
            {
                SwitchToEEFBView();
            }
            else
            {
                SwitchToConfigView();
            }
        }

        private void OnOverlayResetToFactorySettings(object e)
        {
            ResetConfirmationWindow dlg = new ResetConfirmationWindow();

            // Find the current app window and set it as the owner.
            dlg.Owner = Window.GetWindow(this);

            // Display the dialog.
            if (dlg.ShowDialog() == true)
            {
                // ShowDialog returns a nullable bool, so both null and false count as a cancel.
                m_Shell.ResetToFactorySettings(dlg.IncludeNetworkSettings);
            }
        }
        #endregion

        #region Private Helpers
        /// <summary>
        /// Every view is updated, visible or not, so a later switch shows current data.
        /// </summary>
        private void UpdateUI(IIonApiConfiguration configuration)
        {
            // Update the overlay.
            x_OverlayView.UpdateUI(configuration);

            // Update display view.
            x_DisplayView.UpdateUI(configuration);

            // Update gateway view.
            x_GatewayView.UpdateUI(configuration);

            // Update configuration view.
            x_ConfigurationView.UpdateUI(configuration);

            // Update eefb view.
            x_EEFBView.UpdateUI(configuration);
        }

        /// <summary>
        /// Captures this window's area of the screen as a JPEG byte array, or null when nothing
        /// could be captured.
        /// </summary>
        private byte[] TakeDisplayOutputSnapshot()
        {
            byte[] snapshot = null;

            try
            {
                // Get window size parameters.
                double windowWidth = x_LayoutRoot.RenderSize.Width;
                double windowHeight = x_LayoutRoot.RenderSize.Height;
                
                // We need to take into account the screen scaling factor.
                Matrix m = PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
                // TransformToDevice turns WPF device-independent units into physical pixels. For
                // example, a 1920x1080 layout at 150 % scaling gives a 2880x1620 capture.
                double screenDpiScaleX = m.M11;
                double screenDpiScaleY = m.M22;

                // A zero-size layout, such as before the first render, skips the capture. The
                // method then returns null, and any exception in the capture or encoding also ends
                // in a null return.
                if (windowWidth > 0 && windowHeight > 0)
                {
                    Point windowPos = x_LayoutRoot.PointToScreen(new Point(0, 0));

                    // Capture the screen snapshot.
                    using (var bmpCapture = new System.Drawing.Bitmap((int)(windowWidth * screenDpiScaleX), (int)(windowHeight * screenDpiScaleY)))
                    {
                        // Copy from the desktop to the Main Window.
                        using (var capture = System.Drawing.Graphics.FromImage(bmpCapture))
                        {
                            // CopyFromScreen copies whatever is visible on screen at that spot,
                            // including the owned overlay window and anything lying above this
                            // window.
                            capture.CopyFromScreen((int)windowPos.X, (int)windowPos.Y, 0, 0, bmpCapture.Size);
                        }
                        
                        // Create the encoded snapshot image.
                        DrawingImaging.BitmapData bmpCaptureData = bmpCapture.LockBits(new System.Drawing.Rectangle(0, 0, bmpCapture.Width, bmpCapture.Height),
                                                                                       DrawingImaging.ImageLockMode.ReadOnly,
                                                                                       bmpCapture.PixelFormat);

                        // The Bitmap was built with only a size, which gives 32 bits per pixel
                        // with B, G, R, A byte order. Bgr32 reads the same 4-byte layout and
                        // ignores the alpha byte. Stride times Height is the full length of the
                        // locked buffer.
                        BitmapSource bitmapSource = BitmapSource.Create(bmpCaptureData.Width,
                                                                        bmpCaptureData.Height,
                                                                        96, 96,
                                                                        PixelFormats.Bgr32,
                                                                        null,
                                                                        bmpCaptureData.Scan0,
                                                                        bmpCaptureData.Stride * bmpCaptureData.Height,
                                                                        bmpCaptureData.Stride);

                        // BitmapSource.Create reads the pixels from Scan0, so the bits stay locked
                        // until it has returned.
                        bmpCapture.UnlockBits(bmpCaptureData);

                        // Encode snapshot.
                        JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                        // Quality 50 on the 0-100 scale of the JPEG encoder.
                        encoder.QualityLevel = 50;
                        encoder.Frames.Add(BitmapFrame.Create(bitmapSource));

                        using (MemoryStream mStream = new MemoryStream())
                        {
                            encoder.Save(mStream);
                            snapshot = mStream.ToArray();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return snapshot;
        }
        #endregion

        #region Timer Callbacks.
        /// <summary>
        /// Takes at most one snapshot per tick, and only while the window is visible.
        /// </summary>
        private void DisplayOutputSnapshotTimerCallback(object sender, EventArgs e)
        {
            // Snapshots are sent only while the countdown is above zero. A countdown of 10 gives
            // at most 10 snapshots at 1 s intervals. The count also drops on ticks where the
            // window is hidden and nothing is sent.
            if (m_SnapshotCountdown > 0)
            {
                m_SnapshotCountdown -= 1;

                if (Visibility == Visibility.Visible)
                {
                    m_Shell.RefreshDisplayOutputSnapshot(m_DisplayOutputName, TakeDisplayOutputSnapshot());
                }
            }
        }

        /// <summary>
        /// Runs every second for the life of the window, even after the status view is hidden. The
        /// key checks below therefore stay active as well. The text cycles "Loading", "Loading.",
        /// up to "Loading....", and the next tick strips the four dots and adds one, giving
        /// "Loading." again.
        /// </summary>
        private void StatusAnimationTimerCallback(object sender, EventArgs e)
        {
            // Animate the status message.
            x_txtStatus.Text = x_txtStatus.Text.Replace("....", "") + ".";

            // Check for "SHIFT+SHIFT" safe mode triggering.
            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.RightShift))
            {
                // Safe mode is only ever switched on here; nothing in this window turns it off.
                m_Shell.IsSafeMode = true;
                x_txtStatus.Text = VelmeRio.Properties.Resources.STATUS_LOADING_SAFEMODE;
                x_OverlayView.SetSafeMode(m_Shell.IsSafeMode);
            }

            // Check diagnostic mode only for the first output view.
            if (m_DisplayOutputId == 1)
            {
                // Check for 'LCTRL+LSHIFT+LALT+D' diagnostic mode triggering.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) &&
                    Keyboard.IsKeyDown(Key.LeftShift) &&
                    Keyboard.IsKeyDown(Key.LeftAlt) &&
                    Keyboard.IsKeyDown(Key.D))
                {
                    // This check runs once per 1 s tick. Holding the keys across several ticks
                    // toggles the mode again on each tick.
                    m_Shell.IsDiagnosticMode = !m_Shell.IsDiagnosticMode;

                    // Update the status message.
                    if (m_Shell.IsDiagnosticMode)
                    {
                        x_txtStatus.Text = VelmeRio.Properties.Resources.STATUS_LOADING_DIAGNOSTICMODE;
                    }
                    else
                    {
                        x_txtStatus.Text = VelmeRio.Properties.Resources.STATUS_LOADING_SAFEMODE;
                    }
                    
                    // Refresh the diagnostics clipboard logs.
                    x_OverlayView.SetDiagnosticMode(m_Shell.IsDiagnosticMode);
                }
            }
            else
            {
                // Outputs other than 1 do not watch for the key combination. Instead they copy the
                // shared shell's diagnostic flag on every tick, so a toggle made on output 1
                // reaches them within about a second.
                x_OverlayView.SetDiagnosticMode(m_Shell.IsDiagnosticMode);
            }
        }

        /// <summary>
        /// The timer keeps running after this, so the cursor is hidden again every 5 s until the
        /// mouse moves.
        /// </summary>
        private void AutoHideMouseTimerCallback(object sender, EventArgs e)
        {
            Cursor = Cursors.None;
        }

        /// <summary>
        /// Runs every 250 ms. It catches position and size changes that the event handlers miss.
        /// Each value is written only when it differs, to avoid needless layout passes on the
        /// overlay. WindowState is not synced here.
        /// </summary>
        private void OverlaySyncTimerCallback(object sender, EventArgs e)
        {
            // The overlay window does not exist before OnLoaded, so ticks that come earlier do
            // nothing.
            if (m_DisplayViewOverlay != null)
            {
                // Either the window was moved, has changed state or has been resized, resynchronize the overlay.
                if (m_DisplayViewOverlay.Top != Top)
                {
                    m_DisplayViewOverlay.Top = Top;
                }

                if (m_DisplayViewOverlay.Left != Left)
                {
                    m_DisplayViewOverlay.Left = Left;
                }

                if (m_DisplayViewOverlay.Width != Width)
                {
                    m_DisplayViewOverlay.Width = Width;
                }

                if (m_DisplayViewOverlay.Height != Height)
                {
                    m_DisplayViewOverlay.Height = Height;
                }
            }
        }
        #endregion

        #region View Panel Switching
        /// <summary>
        /// Hides the status view and every other main view, and puts the overlay in display mode.
        /// </summary>
        private void SwitchToDisplayView()
        {
            m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER, TraceLevel.INFO, "Switching to video display mode.");

            // The view is also reapplied when it is already visible but has an animation applied
            // to its properties.
            if (x_DisplayView.Visibility != Visibility.Visible ||
                x_DisplayView.HasAnimatedProperties)
            {
                x_StatusView.Visibility = Visibility.Collapsed;
                x_OverlayView.ForceSwitchToDisplayView();

                x_DisplayView.Visibility = Visibility.Visible;
                x_GatewayView.Visibility = Visibility.Collapsed;
                x_ConfigurationView.Visibility = Visibility.Collapsed;
                x_EEFBView.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Skipped when the gateway view is already visible.
        /// </summary>
        private void SwitchToGatewayView()
        {
            m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER, TraceLevel.INFO, "Switching to Gateway Dashboard display mode.");

            if (x_GatewayView.Visibility != Visibility.Visible)
            {
                x_StatusView.Visibility = Visibility.Collapsed;
                x_OverlayView.ForceSwitchToGatewayView();

                x_DisplayView.Visibility = Visibility.Collapsed;
                x_GatewayView.Visibility = Visibility.Visible;
                x_ConfigurationView.Visibility = Visibility.Collapsed;
                x_EEFBView.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gives the configuration a chance to report display or gateway sources before the
        /// configuration view is shown.
        /// </summary>
        private void InitialSwitchToConfigView()
        {
            m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER, TraceLevel.DEBUG, string.Format("OnShellConfigurationChanged IsConfigurationViewAvailable {0}", m_ConfigRetryCount));

            // The first two times this runs it only schedules a delayed configuration refresh. The
            // third time it opens the configuration view. With CONFIGRETRYCOUNT = 2 and a 2.5 s
            // wait, that is about 5 s after the first attempt. The counter is never reset, so once
            // the limit is reached any later call switches straight away.
            if (m_ConfigRetryCount >= CONFIGRETRYCOUNT)
            {
                SwitchToConfigView();
            }
            else
            {
                m_ConfigRetryCount += 1;
                System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += (sender, e) =>
                {
                    // The wait ends early only when the window has closed and set m_RetryEvent,
                    // and then no refresh is requested. Otherwise, after 2.5 s the shell is asked
                    // to refresh its configuration, which can raise ConfigurationChanged and bring
                    // the handler back here. The event is never reset, so once the window has
                    // closed every later wait returns at once.
                    if (!m_RetryEvent.WaitOne(CONFIGRETRYTIMEOUT))
                    {
                        m_Shell.RefreshConfiguration();
                    }
                };
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Skipped when the configuration view is already visible.
        /// </summary>
        private void SwitchToConfigView()
        {
            m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER, TraceLevel.INFO, "Switching to configuration display mode.");

            if (x_ConfigurationView.Visibility != Visibility.Visible)
            {
                x_StatusView.Visibility = Visibility.Collapsed;
                x_OverlayView.ForceSwitchToConfigurationView();

                x_DisplayView.Visibility = Visibility.Collapsed;
                x_GatewayView.Visibility = Visibility.Collapsed;
                x_ConfigurationView.Visibility = Visibility.Visible;
                x_EEFBView.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Skipped when the EEFB view is already visible.
        /// </summary>
        private void SwitchToEEFBView()
        {
            m_Shell.Logger.Log(TraceModule.VIDEOSOURCELAYER, TraceLevel.INFO, "Switching to EEFB display mode.");

            if (x_EEFBView.Visibility != Visibility.Visible)
            {
                x_StatusView.Visibility = Visibility.Collapsed;
                // The EEFB view uses the overlay's configuration mode, as the configuration view
                // does.
                x_OverlayView.ForceSwitchToConfigurationView();

                x_DisplayView.Visibility = Visibility.Collapsed;
                x_GatewayView.Visibility = Visibility.Collapsed;
                x_ConfigurationView.Visibility = Visibility.Collapsed;
                x_EEFBView.Visibility = Visibility.Visible;
            }
        }
        #endregion
    }
}
