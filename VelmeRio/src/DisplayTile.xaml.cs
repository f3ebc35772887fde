/*
 * A WPF tile that shows one data source at a time: a video stream drawn into the video panel's
 * rendering target, an image carousel with fade transitions, or a web page in an embedded CefSharp
 * (Chromium) browser, with an empty panel when no enabled source is set. Assigning DataSource
 * tears down the old source, picks the visible panel, subscribes to the new source's events and
 * starts it. Those event handlers then feed connection-loss, stream-detail and carousel state back
 * into bindable properties. Dispatcher timers refresh the tile-id label and four on-screen text
 * strings, whose text, placement, font and colours UpdateOsdString works out. Mouse handlers turn
 * clicks into selection and maximise toggles and, for PTZ-capable sources, turn a press-and-hold
 * into continuous pan/tilt, with the wheel driving zoom.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using Ion.Framework.Helpers;
using CefSharp;
using CefSharp.Wpf;
using System.Windows.Media.Animation;


namespace VelmeRio
{
    /// <summary>
    /// Interaction logic for DisplayTile.xaml
    /// </summary>
    public partial class DisplayTile : UserControl, INotifyPropertyChanged, IDisposable
    {

        #region Const Public type(s)...


        #endregion


        #region Const fields...

        /// <summary>
        /// Inclusive range accepted by TileBorders; a value outside 0 to 8 is ignored and the
        /// current border is kept.
        /// </summary>
        private const double BORDERSIZE_MIN = 0.0;
        private const double BORDERSIZE_MAX = 8.0;

        /// <summary>
        /// Appended to a data source's component name to form the shell configuration key written
        /// by OnDataSourceConnectionStatusChanged, e.g. component "datasource_3" gives
        /// "datasource_3.sourceconnectionstatus".
        /// </summary>
        private const string SOURCE_CONN_STATUS = ".sourceconnectionstatus";

        /// <summary>
        /// Tick period of the tile-id label refresh; that timer starts in the constructor and runs
        /// until Dispose.
        /// </summary>
        private const int TILEID_REFRESH_MS = 250;
        /// <summary>
        /// Tick period of the four OSD strings; that timer runs only while an Osd object is
        /// assigned, so clock placeholders such as %t advance twice a second.
        /// </summary>
        private const int OSD_REFRESH_MS = 500;

        /// <summary>
        /// Press length that separates a click from a hold. A release within 200 ms counts as a
        /// click, and the same value is the PTZ timer interval, so holding longer enters pan/tilt
        /// mode.
        /// </summary>
        private const int CLICK_TIMEOUT_MS = 200;

        /// <summary>
        /// Passed to ZoomFromExternal with each wheel notch as its timeout argument.
        /// </summary>
        private const int MOUSEWHEEL_ZOOM_TIMEOUT_MS = 250;

        /// <summary>
        /// Starting interval and upper cap, in seconds, of the web reconnect timer.
        /// </summary>
        private const int WEB_RECONNECT_TIMEOUT = 15;

        #endregion


        #region Static Fields...
        #endregion


        #region Readonly fields...

        /// <summary>
        /// Shell-wide singleton that supplies the display outputs, views, shell windows and
        /// configuration store that this tile reads and writes.
        /// </summary>
        private readonly ShellContext m_Shell = ShellContext.GetInstance();

        /// <summary>
        /// All four are DispatcherTimers, so every tick runs on the control's dispatcher thread and
        /// may touch XAML elements directly.
        /// </summary>
        private readonly DispatcherTimer m_OsdTimer;
        private readonly DispatcherTimer m_TileIdTimer;
        private readonly DispatcherTimer m_WebDelayedReconnectTimer;
        private readonly DispatcherTimer m_PtzModeTimer;

        #endregion


        #region Public properties...

        /// <summary>
        /// Gates only the double-click toggle in DisplayTile_MouseLeftButtonUp; setting
        /// TileMaximised directly is not affected.
        /// </summary>
        public bool MaximiseAllowed { get; set; } = true;
        #endregion


        #region Fields...

        private bool m_TileSelected;
        private bool m_TileMaximised;
        private double m_TileBorder;

        /// <summary>
        /// Exposed through StretchBehaviour; the carousel image does not use it and takes its
        /// Stretch from the data source in the DataSource setter.
        /// </summary>
        private Stretch m_TileStretchBehaviour = Stretch.Uniform;

        private BaseDataSource m_DataSource;
        /// <summary>
        /// Drives the "Connecting..." / "Connection Lost" overlay; while it is Visible, several
        /// other visibility getters return Collapsed whatever their stored value.
        /// </summary>
        private Visibility m_ConnectionLossVisibility;

        private Osd m_Osd;

        /// <summary>
        /// Loaded lazily from the carousel image's resources on the first carousel frame; FadeOut's
        /// Completed handler swaps the image and then starts FadeIn.
        /// </summary>
        private Storyboard m_FadeOut;
        private Storyboard m_FadeIn;
        /// <summary>
        /// m_LastCarouselImage is the last accepted image location, used to skip repeats, and is
        /// null until the first image; m_NextCarouselImage is the location ChangeImageSource loads.
        /// </summary>
        private string m_LastCarouselImage;
        private string m_NextCarouselImage;

        /// <summary>
        /// Click count and UTC time of the last left-button press, compared on release to tell
        /// clicks, double clicks and holds apart.
        /// </summary>
        private int m_DisplayTileClickCount;
        /// <summary>
        /// m_DisplayOutputNum is the key into the shell's DisplayOutputs; m_TileNum is the
        /// zero-based tile index on that output, shown one-based in tile labels and passed to the
        /// rendering-target calls.
        /// </summary>
        private int m_DisplayOutputNum;
        private int m_TileNum;

        /// <summary>
        /// Set for the whole DataSource setter so the many property assignments there raise no
        /// notifications; one refresh of every binding follows at the end.
        /// </summary>
        private bool m_DisableBindingUpdates;

        /// <summary>
        /// Stored requests only; the matching getters return Collapsed regardless while the
        /// connection-loss overlay is visible.
        /// </summary>
        private Visibility m_CameraControlVisibility = Visibility.Collapsed;
        private Visibility m_CameraControlsMarkersVisibility = Visibility.Collapsed;
        private Visibility m_StreamDetailsVisibility = Visibility.Collapsed;

        /// <summary>
        /// Text for the stream-details panel. All start empty, and OnDataSourceNewData reads an
        /// empty encoding or resolution as "not yet determined".
        /// </summary>
        private string m_StreamDetailsName = "";
        private string m_StreamDetailsUri = "";
        private string m_StreamDetailsConnHint = "";
        private string m_StreamDetailsConnState = "";
        private string m_StreamDetailsEncoding = "";
        private string m_StreamDetailsResolution = "";
        private string m_StreamDetailsFramerate = "";
        private string m_StreamDetailsBitrate = "";
        private string m_StreamDetailsPacketsLost = "";
        private string m_ConnectionLossHint = "";
        
        /// <summary>
        /// Format string with a {0} slot for the source URI, rendered when a page fails to load or
        /// a URL is rejected; chosen once in the constructor.
        /// </summary>
        private readonly string m_WebNotFoundTemplate = "";

        /// <summary>
        /// MinValue makes a release with no recorded press look far older than CLICK_TIMEOUT_MS, so
        /// it is not taken as a click.
        /// </summary>
        private DateTime m_DisplayTileClickTime = DateTime.MinValue;

        private double m_UIScaleFactor = 1.0;

        #endregion


        #region Events...

        /// <summary>
        /// Raised only when TileSelected or TileMaximised actually changes, with the new value as
        /// the second argument.
        /// </summary>
        public virtual event OnDisplayTileSelectedHandler DisplayTileSelected;
        public virtual event OnDisplayTileSelectedHandler DisplayTileMaximised;

        #endregion


        #region Public Callback message handers

        /// <summary>
        /// Handler shape shared by both tile events: the tile that changed and its new boolean
        /// state.
        /// </summary>
        public delegate void OnDisplayTileSelectedHandler(DisplayTile sender, bool activated);

        #endregion


        #region Constructor Method...

        public DisplayTile()
        {
            InitializeComponent();
            // Makes the XAML bind to this control's own properties, which is why they raise
            // PropertyChanged.
            this.DataContext = this;

            m_TileIdTimer = new DispatcherTimer();
            m_TileIdTimer.Tick += TileIdTimerCallback;
            m_TileIdTimer.Interval = TimeSpan.FromMilliseconds(TILEID_REFRESH_MS);
            // Runs from construction; TileIdTimerCallback swallows any exception, so it can tick
            // before the tile is placed on an output.
            m_TileIdTimer.Start();

            m_OsdTimer = new DispatcherTimer();
            m_OsdTimer.Tick += OsdTimerCallback;
            // Not started here; the Osd setter starts it on a non-null Osd and stops it on null.
            m_OsdTimer.Interval = TimeSpan.FromMilliseconds(OSD_REFRESH_MS);
            
            m_PtzModeTimer = new DispatcherTimer();
            m_PtzModeTimer.Tick += PtzModeTimerCallback;
            // Started by a left-button press on a PTZ source; if it ticks before the release,
            // PtzModeTimerCallback switches the tile into pan/tilt mode.
            m_PtzModeTimer.Interval = TimeSpan.FromMilliseconds(CLICK_TIMEOUT_MS);

            m_WebDelayedReconnectTimer = new DispatcherTimer();
            m_WebDelayedReconnectTimer.Tick += OnDelayedReconnect;
            // Started by OnWebBrowserLoadError, so a failed page waits 15 seconds before
            // OnDelayedReconnect tries again.
            m_WebDelayedReconnectTimer.Interval = TimeSpan.FromSeconds(WEB_RECONNECT_TIMEOUT);
            
            // Loaded registers video sources with the video panel again; see DisplayTile_Loaded.
            this.Loaded += DisplayTile_Loaded;

            // Initialize html...
            m_WebNotFoundTemplate = Properties.Resources.VIEW_WEB_NOTFOUND;
            // When the OEM override is active the alternate not-found page replaces the default
            // one.
            if (OEMHelper.GetInstance().IsOEMOverrided)
            {
                m_WebNotFoundTemplate = Properties.Resources.VIEW_WEB_NOTFOUND_OEM;
            }

            // Browser settings, context-menu handler and popup handler are fixed at construction,
            // before any page is loaded.
            x_WebBrowser.BrowserSettings = new BrowserSettings(false);
            x_WebBrowser.MenuHandler = new EmptyMenuHandler();
            x_WebBrowser.LifeSpanHandler = new NoPopupHandler();            
        }

        #endregion method...


        #region Public properties...


        public DXVideoPanel VideoPanel { get; set; }

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes.
        /// </summary>
        public double UIScaleFactor
        {
            get
            {
                return m_UIScaleFactor;
            }

            set
            {
                if (m_UIScaleFactor != value)
                {
                    m_UIScaleFactor = value;
                    OnPropertyChanged(nameof(UIScaleFactor));
                }
            }
        }

        public DisplayView DisplayView { get; set; }

        /// <summary>
        /// No change notification; the timers read the current value on their next tick.
        /// </summary>
        public int DisplayOutputNum
        {
            get
            {
                return m_DisplayOutputNum;
            }

            set
            {
                m_DisplayOutputNum = value;
            }
        }

        /// <summary>
        /// Also used to remove and add the rendering target in the DataSource setter, so changing
        /// it while a video source is attached leaves the existing registration under the old
        /// index.
        /// </summary>
        public int TileNum
        {
            get
            {
                return m_TileNum;
            }

            set
            {
                m_TileNum = value;
            }
        }

        public bool TileSelected
        {
            get
            {
                return m_TileSelected;
            }

            set
            {
                if (value != m_TileSelected)
                {
                    m_TileSelected = value;
                    OnPropertyChanged(nameof(TileSelected));
                    OnPropertyChanged(nameof(TileSelectionBorderBrush));

                    // For an enabled PTZ-capable ONVIF source, selecting the tile shows the camera
                    // controls and deselecting hides them unless the user has pinned them.
                    if (DataSource != null &&
                        DataSource.Enabled &&
                        DataSource.DataType == DataSourceType.VideoOnvif &&
                        DataSource.PtzEnabled)
                    {
                        if (value == true)
                        {
                            CameraControlsVisibility = Visibility.Visible;
                        }
                        else if (x_CameraCtrls.Pinned == false)
                        {
                            CameraControlsVisibility = Visibility.Collapsed;
                        }
                    }

                    // Listeners hear of the change after the local state and controls visibility
                    // are updated, and before the controls are collapsed.
                    DisplayTileSelected?.Invoke(this, value);

                    if (m_TileSelected == false)
                    {
                        // Deselection always collapses the camera controls panel, pinned or not;
                        // pinning only decides whether it stays visible.
                        x_CameraCtrls.Collapse();
                    }
                }
            }
        }

        public bool TileMaximised
        {
            get
            {
                return m_TileMaximised;
            }

            set
            {
                if (value != m_TileMaximised)
                {
                    m_TileMaximised = value;

                    OnPropertyChanged(nameof(TileMaximised));
                    // Border brush and padding depend on the maximised state too, so both bindings
                    // are re-evaluated.
                    OnPropertyChanged(nameof(TileSelectionBorderBrush));
                    OnPropertyChanged(nameof(TileSelectionPadding));

                    DisplayTileMaximised?.Invoke(this, value);
                }
            }
        }

        public Brush TileSelectionBorderBrush
        {
            get
            {
                // Yellow when selected or maximised, otherwise transparent; a new brush is built
                // on every read.
                return new SolidColorBrush(TileSelected || TileMaximised ? Colors.Yellow : Colors.Transparent);
            }
        }

        public Thickness TileSelectionPadding
        {
            get
            {
                // Eight units of padding on every side while maximised, none otherwise.
                return new Thickness(TileMaximised ? 8 : 0);
            }
        }

        public double TileBorders
        {
            get
            {
                return m_TileBorder;
            }

            set
            {
                // Unchanged and out-of-range values are dropped silently: 10 leaves the border as
                // it was, while 4 is accepted and TileMargins becomes 4 on each side.
                if (value != m_TileBorder && value >= BORDERSIZE_MIN && value <= BORDERSIZE_MAX)
                {
                    m_TileBorder = value;
                    OnPropertyChanged(nameof(TileBorders));
                    OnPropertyChanged(nameof(TileMargins));
                }
            }
        }

        public Thickness TileMargins
        {
            get
            {
                // Derived from TileBorders and notified together with it.
                return new Thickness(m_TileBorder);
            }
        }

        public Stretch StretchBehaviour
        {
            get
            {
                return m_TileStretchBehaviour;
            }

            set
            {
                if (value != m_TileStretchBehaviour)
                {
                    m_TileStretchBehaviour = value;
                    OnPropertyChanged(nameof(StretchBehaviour));
                }
            }
        }

        public Visibility CameraControlsVisibility
        {
            get
            {
                // Connection loss hides the controls regardless of selection or pinning.
                if (ConnectionLossVisibility == Visibility.Visible)
                {
                    return Visibility.Collapsed;
                }

                // The stored value matters only for an ONVIF source with PTZ enabled; every other
                // source reports Collapsed.
                if (DataSource == null ||
                    DataSource.DataType != DataSourceType.VideoOnvif ||
                    DataSource.PtzEnabled == false)
                {
                    return Visibility.Collapsed;
                }

                return m_CameraControlVisibility;
            }

            set
            {
                // Compares the stored value, not the computed one, so a change is notified even
                // while the getter still reports Collapsed.
                if (m_CameraControlVisibility != value)
                {
                    m_CameraControlVisibility = value;
                    OnPropertyChanged(nameof(CameraControlsVisibility));
                }
            }
        }

        public Visibility CameraControlsMarkersVisibility
        {
            get
            {
                // Markers are shown by PtzModeTimerCallback during a hold and hidden on release;
                // the overlay still overrides them.
                if (ConnectionLossVisibility == Visibility.Visible)
                {
                    return Visibility.Collapsed;
                }

                return m_CameraControlsMarkersVisibility;
            }

            set
            {
                if (m_CameraControlsMarkersVisibility != value)
                {
                    m_CameraControlsMarkersVisibility = value;
                    OnPropertyChanged(nameof(CameraControlsMarkersVisibility));
                }
            }
        }

        public Visibility StreamDetailsVisibility
        {
            get
            {
                if (ConnectionLossVisibility == Visibility.Visible)
                {
                    return Visibility.Collapsed;
                }

                return m_StreamDetailsVisibility;
            }

            // Always notifies, even for an unchanged value, and clears the packet-loss text so
            // counting starts over each time the panel is toggled.
            set
            {
                m_StreamDetailsVisibility = value;
                OnPropertyChanged(nameof(StreamDetailsVisibility));
                OnPropertyChanged(nameof(OsdVisibility));
                OnPropertyChanged(nameof(ConnectionLossDetailsVisibility));
                StreamDetailsPacketsLost = "";
                OnPropertyChanged(nameof(StreamDetailsPacketsLost));
            }
        }

        public Visibility OsdVisibility
        {
            get
            {
                // Visible only with an enabled source, an enabled Osd and no connection-loss
                // overlay; the Osd and ConnectionLossVisibility setters re-notify it.
                if (m_DataSource == null ||
                    !m_DataSource.Enabled ||
                    m_Osd == null || !m_Osd.Enabled)
                {
                    return Visibility.Collapsed;
                }


                if (ConnectionLossVisibility == Visibility.Visible)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public Visibility ConnectionLossVisibility
        {
            get
            {
                return m_ConnectionLossVisibility;
            }

            set
            {
                if (value != m_ConnectionLossVisibility)
                {
                    // Every property whose getter checks the overlay is re-notified so its binding
                    // re-evaluates.
                    m_ConnectionLossVisibility = value;
                    OnPropertyChanged(nameof(ConnectionLossVisibility));
                    OnPropertyChanged(nameof(ConnectionLossDetailsVisibility));
                    OnPropertyChanged(nameof(CameraControlsVisibility));
                    OnPropertyChanged(nameof(CameraControlsMarkersVisibility));
                    OnPropertyChanged(nameof(StreamDetailsVisibility));
                    OnPropertyChanged(nameof(OsdVisibility));
                }
            }
        }

        public Visibility ConnectionLossDetailsVisibility
        {
            get
            {
                // Reads the backing field rather than StreamDetailsVisibility, whose getter
                // returns Collapsed whenever the overlay is up; going through it would keep these
                // details hidden during every connection loss.
                if (ConnectionLossVisibility == Visibility.Visible && m_StreamDetailsVisibility == Visibility.Visible)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public string ConnectionLossHint
        {
            get
            {
                return m_ConnectionLossHint;
            }

            set
            {
                // Set to "Connecting...", "Waiting For Video..." or "Connection Lost" by the
                // DataSource setter and the connection-status handler.
                if (value != m_ConnectionLossHint)
                {
                    m_ConnectionLossHint = value;
                    OnPropertyChanged(nameof(ConnectionLossHint));
                }
            }
        }

        /// <summary>
        /// Each stream-detail setter below notifies only when the text changes, so the per-frame
        /// updates in OnDataSourceNewData raise no events for unchanged values.
        /// </summary>
        public string StreamDetailsName
        {
            get
            {
                return m_StreamDetailsName;
            }

            set
            {
                if (value != m_StreamDetailsName)
                {
                    m_StreamDetailsName = value;
                    OnPropertyChanged(nameof(StreamDetailsName));
                }
            }
        }

        public string StreamDetailsUri
        {
            get
            {
                return m_StreamDetailsUri;
            }

            set
            {
                if (value != m_StreamDetailsUri)
                {
                    m_StreamDetailsUri = value;
                    OnPropertyChanged(nameof(StreamDetailsUri));
                }
            }
        }

        public string StreamDetailsConnHint
        {
            get
            {
                return m_StreamDetailsConnHint;
            }

            set
            {
                if (value != m_StreamDetailsConnHint)
                {
                    m_StreamDetailsConnHint = value;
                    OnPropertyChanged(nameof(StreamDetailsConnHint));
                }
            }
        }

        public string StreamDetailsConnState
        {
            get
            {
                return m_StreamDetailsConnState;
            }

            set
            {
                if (value != m_StreamDetailsConnState)
                {
                    m_StreamDetailsConnState = value;
                    OnPropertyChanged(nameof(StreamDetailsConnState));
                }
            }
        }

        public string StreamDetailsEncoding
        {
            get
            {
                return m_StreamDetailsEncoding;
            }

            set
            {
                if (value != m_StreamDetailsEncoding)
                {
                    m_StreamDetailsEncoding = value;
                    OnPropertyChanged(nameof(StreamDetailsEncoding));
                }
            }
        }

        public string StreamDetailsResolution
        {
            get
            {
                return m_StreamDetailsResolution;
            }

            set
            {
                if (value != m_StreamDetailsResolution)
                {
                    m_StreamDetailsResolution = value;
                    OnPropertyChanged(nameof(StreamDetailsResolution));
                }
            }
        }

        public string StreamDetailsFramerate
        {
            get
            {
                return m_StreamDetailsFramerate;
            }

            set
            {
                if (value != m_StreamDetailsFramerate)
                {
                    m_StreamDetailsFramerate = value;
                    OnPropertyChanged(nameof(StreamDetailsFramerate));
                }
            }
        }

        public string StreamDetailsBitrate
        {
            get
            {
                return m_StreamDetailsBitrate;
            }

            set
            {
                if (value != m_StreamDetailsBitrate)
                {
                    m_StreamDetailsBitrate = value;
                    OnPropertyChanged(nameof(StreamDetailsBitrate));
                }
            }
        }

        public string StreamDetailsPacketsLost
        {
            get
            {
                return m_StreamDetailsPacketsLost;
            }

            set
            {
                if (value != m_StreamDetailsPacketsLost)
                {
                    m_StreamDetailsPacketsLost = value;
                    OnPropertyChanged(nameof(StreamDetailsPacketsLost));
                }
            }
        }

        /// <summary>
        /// Switches the tile to a new source. Assigning the same instance does nothing, so
        /// re-initialising the current source needs a detour through null or another source.
        /// VideoPanel must be set before any source other than web content or carousel is assigned
        /// or replaced, because its RenderingTarget is removed and added here.
        /// </summary>
        public BaseDataSource DataSource
        {
            get
            {
                return m_DataSource;
            }

            set
            {
                if (value != m_DataSource)
                {
                    m_DisableBindingUpdates = true;

                    // Cleanup current settings, if any...
                    if (m_DataSource != null)
                    {
                        // Old source: stop it if running, unsubscribe so its later events no
                        // longer reach this tile, then clear whatever it was drawing into.
                        if (m_DataSource.Enabled)
                        {
                            m_DataSource.Stop();
                        }

                        m_DataSource.NewData -= OnDataSourceNewData;
                        m_DataSource.NewSettings -= OnNewSettings;
                        m_DataSource.ConnectionStatusChanged -= OnDataSourceConnectionStatusChanged;
                        m_DataSource.ConnectionHintChanged -= OnDataSourceConnectionHintChanged;

                        if (m_DataSource.DataType == DataSourceType.WebContent)
                        {
                            // The browser is blanked only once CEF has finished initialising.
                            if (x_WebBrowser.IsBrowserInitialized)
                            {
                                x_WebBrowser.LoadHtml("<html></html>");
                            }
                      
                        }
                        else if (m_DataSource.DataType != DataSourceType.ImageCarousel)
                        {
                            // Video sources drew into the panel under this tile's index; carousel
                            // sources were never registered.
                            m_DataSource.RemoveRenderingTarget(VideoPanel.RenderingTarget, m_TileNum);
                        }
                    }

                    // Stored before the layout code below so every helper it calls sees the new
                    // source.
                    m_DataSource = value;

                    // Initialize video panel...
                    if (m_DataSource != null && m_DataSource.Enabled)
                    {                        
                        // Exactly one of the four panels is made visible per source type; an
                        // enabled source of a type not listed here makes the setter throw
                        // NotSupportedException.
                        switch (m_DataSource.DataType)
                        {
                            case DataSourceType.VideoOnvif:
                            case DataSourceType.VideoRtsp:
                            case DataSourceType.VideoRtp:
                            case DataSourceType.VideoHttp:
                            case DataSourceType.VideoMilestone:
                            case DataSourceType.VideoFile:
                                x_grdEmptyPanel.Visibility = Visibility.Collapsed;
                                x_grdVideoPanel.Visibility = Visibility.Visible;
                                x_grdCarouselPanel.Visibility = Visibility.Collapsed;                                
                                x_grdWebBrowserPanel.Visibility = Visibility.Collapsed;                             

                                // The overlay starts at "Connecting..." and stays up until the
                                // first frame reaches OnDataSourceNewData.
                                ConnectionLossHint = "Connecting...";
                                ConnectionLossVisibility = Visibility.Visible;
                                // An unnamed source is labelled from its component id, e.g.
                                // component "datasource_5" gives "Data Source 5".
                                StreamDetailsName = string.IsNullOrEmpty(m_DataSource.Name) ? ("Data Source " + m_DataSource.Component.Replace("datasource_", "")) : m_DataSource.Name;

                                // Passive RTP sources show a fixed label in place of a connection
                                // URI.
                                if (m_DataSource.DataType == DataSourceType.VideoRtp)
                                {

                                    StreamDetailsUri = "(Passive Stream)";
                                }
                                else
                                {
                                    StreamDetailsUri = m_DataSource.ConnectionUri;
                                }

                                StreamDetailsConnHint = m_DataSource.ConnectionHint;
                                // Per-stream statistics are cleared so values from the previous
                                // source do not linger; OnDataSourceNewData and the status
                                // handlers refill them.
                                StreamDetailsConnState = "";
                                StreamDetailsEncoding = "";
                                StreamDetailsResolution = "";
                                StreamDetailsFramerate = "";
                                StreamDetailsBitrate = "";
                                StreamDetailsPacketsLost = "";
                                

                                if (m_DataSource.DataType == DataSourceType.VideoOnvif)
                                {
                                    // Host is cleared first and assigned only after port,
                                    // credentials, profile token and capabilities, so it is the
                                    // last connection field the camera controls receive.
                                    x_CameraCtrls.Host = "";
                                    if (m_DataSource.PtzEnabled)
                                    {                                        
                                        x_CameraCtrls.HttpPort = DataSource.HttpPort;
                                        x_CameraCtrls.Username = DataSource.Username;
                                        x_CameraCtrls.Password = DataSource.Password;
                                        x_CameraCtrls.ProfileToken = DataSource.ProfileToken;
                                        x_CameraCtrls.PtzCapabilities = DataSource.PtzCapabilities;
                                        x_CameraCtrls.Host = DataSource.Host;
                                        CameraControlsVisibility = Visibility.Visible;
                                        // Pinned keeps the controls visible even when the tile is
                                        // deselected, as the TileSelected setter and
                                        // OnCameraCtrlPinStatusChanged check it.
                                        x_CameraCtrls.Pinned = true;
                                        x_CameraCtrls.Collapse();
                                    }
                                }

                                break;

                            case DataSourceType.ImageCarousel:
                                x_grdEmptyPanel.Visibility = Visibility.Collapsed;
                                x_grdVideoPanel.Visibility = Visibility.Collapsed;
                                x_grdCarouselPanel.Visibility = Visibility.Visible;
                                x_grdWebBrowserPanel.Visibility = Visibility.Collapsed;

                                // Clearing the last image makes the next carousel frame count as
                                // the first one, which is shown without a fade-out.
                                m_LastCarouselImage = null;
                                x_imgCarousel.Source = null;
                                // Fill stretches the image to the tile; Uniform keeps its aspect
                                // ratio.
                                x_imgCarousel.Stretch = m_DataSource.StretchCarouselImages ? Stretch.Fill : Stretch.Uniform;
                                break;

                            case DataSourceType.WebContent:
                                x_grdEmptyPanel.Visibility = Visibility.Collapsed;
                                x_grdVideoPanel.Visibility = Visibility.Collapsed;
                                x_grdCarouselPanel.Visibility = Visibility.Collapsed;
                                x_grdWebBrowserPanel.Visibility = Visibility.Visible;
                                break;

                            default:
                                throw new NotSupportedException("DisplayTile: Unknown datassource type.");
                        }
                    }
                    else
                    {
                        // Null or disabled source: only the empty panel shows, and the camera
                        // controls are hidden and unpinned.
                        x_grdEmptyPanel.Visibility = Visibility.Visible;
                        x_grdVideoPanel.Visibility = Visibility.Collapsed;
                        x_grdVideoPanel.Visibility = Visibility.Collapsed;
                        x_grdCarouselPanel.Visibility = Visibility.Collapsed;
                        x_grdWebBrowserPanel.Visibility = Visibility.Collapsed;
                        
                        CameraControlsVisibility = Visibility.Collapsed;
                        x_CameraCtrls.Pinned = false;
                    }

                    // Initialize stream...
                    if (m_DataSource != null)
                    {
                        // Disabled sources are still registered and subscribed here, but only
                        // enabled ones are started below.
                        if (!(m_DataSource is DataSourceWebContent) &&
                            !(m_DataSource is DataSourceImageCarousel))
                        {
                            m_DataSource.AddRenderingTarget(VideoPanel.RenderingTarget, m_TileNum);
                        }

                        m_DataSource.NewData += OnDataSourceNewData;
                        m_DataSource.NewSettings += OnNewSettings;
                        m_DataSource.ConnectionStatusChanged += OnDataSourceConnectionStatusChanged;
                        m_DataSource.ConnectionHintChanged += OnDataSourceConnectionHintChanged;

                        if (m_DataSource.Enabled)
                        {
                            m_DataSource.Start();

                            // Web content is navigated right after Start;
                            // OnWebBrowserInitializedChanged repeats the navigation once CEF is
                            // ready.
                            if (m_DataSource is DataSourceWebContent)
                            {
                                SafeConnectToWebPage(m_DataSource.ConnectionUri);
                            }
                        }
                    }

                    // Updates the OSD strings for the new source at once instead of waiting for
                    // the next tick.
                    OsdTimerCallback(null, null);

                    m_DisableBindingUpdates = false;

                    // A null property name tells WPF bindings that every property may have
                    // changed, standing in for all notifications suppressed above.
                    OnPropertyChanged(null);
                }
            }
        }

        public Osd Osd
        {
            get
            {
                return m_Osd;
            }

            set
            {
                if (value != m_Osd)
                {
                    m_Osd = value;

                    // Starting the timer and calling its callback straight away shows the new OSD
                    // without a half-second delay; null stops the refresh.
                    if (m_Osd != null)
                    {
                        m_OsdTimer.Start();
                        OsdTimerCallback(null, null);
                    }
                    else
                    {
                        m_OsdTimer.Stop();
                    }

                    OnPropertyChanged(nameof(Osd));
                    OnPropertyChanged(nameof(OsdVisibility));
                }
            }
        }
        #endregion


        #region UI EventHandler methods...

        /// <summary>
        /// Registers the tile as a rendering target of the current video source on each Loaded
        /// event, so a tile that is unloaded and loaded again re-registers; web, carousel and null
        /// sources are skipped.
        /// </summary>
        private void DisplayTile_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_DataSource != null)
            {
                if (m_DataSource is DataSourceOnvifVideo ||
                    m_DataSource is DataSourceRtspVideo ||
                    m_DataSource is DataSourceHttpVideo ||
                    m_DataSource is DataSourceMilestoneVideo ||
                    m_DataSource is DataSourcePassiveRtpVideo ||
                    m_DataSource is DataSourceVideoFile)
                {
                    m_DataSource.AddRenderingTarget(VideoPanel.RenderingTarget, m_TileNum);
                }
            }
        }

        private void DisplayTile_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_DisplayTileClickCount = e.ClickCount;
            // The press is only recorded here; the release handler and the PTZ timer decide
            // whether it was a click or a hold.
            m_DisplayTileClickTime = DateTime.UtcNow;

            if (DataSource != null &&
                DataSource.Enabled &&
                DataSource.DataType == DataSourceType.VideoOnvif &&
                DataSource.PtzEnabled &&
                DataSource.PtzEnabled)
            {
                // Only enabled PTZ-capable ONVIF sources arm the hold timer; for every other
                // source a long press simply is not a click.
                m_PtzModeTimer.Start();
            }
        }

        private void DisplayTile_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CameraControlsMarkersVisibility = Visibility.Collapsed;
            // Stopping the timer on release means a short press never enters pan/tilt mode.
            m_PtzModeTimer.Stop();

            // A release within 200 ms of the last press is a click: release at press + 150 ms
            // passes, press + 300 ms does not, and that longer hold is the PTZ timer's case.
            if (DateTime.UtcNow.Subtract(m_DisplayTileClickTime).TotalMilliseconds < CLICK_TIMEOUT_MS)
            {
                // State is captured before the loop below calls SelectTile(0, 0) on every shell
                // window, so the toggle is based on the state before that call.
                var tileSelected = TileSelected;
                var tileMaximised = TileMaximised;

                // While maximised, single clicks leave selection alone and only a double click can
                // restore the tile.
                if (!tileMaximised)
                {
                    foreach (var shellWindow in ShellContext.GetInstance().ShellWindows.Values)
                    {
                        shellWindow?.SelectTile(0, 0);
                    }

                    // Single click, toggle selection...
                    if (m_DisplayTileClickCount == 1)
                    {
                        TileSelected = !tileSelected; ;
                    }
                }

                if (MaximiseAllowed)
                {
                    // Double click, toggle maximization...
                    if (m_DisplayTileClickCount == 2)
                    {
                        // The first click of a double click has already toggled selection as a
                        // single click, so selection is forced on here before maximise is toggled.
                        TileSelected = true;
                        TileMaximised = !tileMaximised;
                    }
                }
            }

            // Reset so the count from this press does not carry into the next release.
            m_DisplayTileClickCount = 0;
        }

#pragma warning disable IDE1006 // Naming Styles
        private void TileIdTimerCallback(object sender, EventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            try
            {
                // Any exception in this method, including a failed lookup, is swallowed by the
                // catch below.
                var displayOutput = m_Shell.DisplayOutputs[m_DisplayOutputNum];
                if (displayOutput == null)
                {
                    return;
                }

                // While the OSD covers a video source the tile id is hidden, because an empty
                // string collapses the label.
                if (Osd != null && Osd.Enabled &&
                    DataSource != null && DataSource.Enabled &&
                    DataSource.IsVideoType)
                {
                    UpdateOsdString(x_TileId, "", OsdAlignment.Top, 0, 0, 0, 0, OsdFont.Arial, OsdSize.Size3, Colors.White, Colors.Black);
                }

                else
                {
                    // "local" shows an id such as "Tile 2-1", "global" a running number across
                    // outputs, and any other value hides the label.
                    switch (displayOutput.ShowTileIds)
                    {
                        case "local":
                            UpdateOsdString(x_TileId, "%#", OsdAlignment.Top, 0, 0, 0, 0, OsdFont.Arial, OsdSize.Size3, Colors.White, Colors.Black);
                            break;

                        case "global":
                            UpdateOsdString(x_TileId, "%##", OsdAlignment.Top, 0, 0, 0, 0, OsdFont.Arial, OsdSize.Size3, Colors.White, Colors.Black);
                            break;

                        default: // none...
                            UpdateOsdString(x_TileId, "", OsdAlignment.Top, 0, 0, 0, 0, OsdFont.Arial, OsdSize.Size3, Colors.White, Colors.Black);
                            break;
                    }
                }
            }
            catch 
            {
                // No-op
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Called by its timer and also directly, with null arguments, from the DataSource and Osd
        /// setters; without an enabled source and an enabled Osd all four strings are hidden.
        /// </summary>
        private void OsdTimerCallback(object sender, EventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            var dataSource = m_DataSource;
            var osd = m_Osd;

            if (dataSource != null && dataSource.Enabled &&
                osd != null && osd.Enabled)
            {
                UpdateOsdString(x_OsdString1, osd.String1, osd.String1Alignment, osd.String1OffsetX, osd.String1OffsetY, osd.String1PositionX, osd.String1PositionY, osd.String1Font, osd.String1Size, osd.ForegroundColor, osd.BackgroundColor);
                UpdateOsdString(x_OsdString2, osd.String2, osd.String2Alignment, osd.String2OffsetX, osd.String2OffsetY, osd.String2PositionX, osd.String2PositionY, osd.String2Font, osd.String2Size, osd.ForegroundColor, osd.BackgroundColor);
                UpdateOsdString(x_OsdString3, osd.String3, osd.String3Alignment, osd.String3OffsetX, osd.String3OffsetY, osd.String3PositionX, osd.String3PositionY, osd.String3Font, osd.String3Size, osd.ForegroundColor, osd.BackgroundColor);
                UpdateOsdString(x_OsdString4, osd.String4, osd.String4Alignment, osd.String4OffsetX, osd.String4OffsetY, osd.String4PositionX, osd.String4PositionY, osd.String4Font, osd.String4Size, osd.ForegroundColor, osd.BackgroundColor);
            }
            else
            {
                x_OsdString1.Visibility = Visibility.Collapsed;
                x_OsdString2.Visibility = Visibility.Collapsed;
                x_OsdString3.Visibility = Visibility.Collapsed;
                x_OsdString4.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Collapses the TextBlock for blank input; otherwise resolves the placeholder, then sets
        /// placement, font, size and colours and shows it. Offsets and positions are multiplied by
        /// 1920 and 1080, so offsetX 0.05 becomes 96 and positionY 0.5 becomes 540.
        /// </summary>
        private void UpdateOsdString(TextBlock uiTextBox, string osdString, OsdAlignment alignment, double offsetX, double offsetY, double positionX, double positionY, OsdFont font, OsdSize size, Color foregroundColor, Color backgroundColor)
        {
            if (string.IsNullOrWhiteSpace(osdString))
            {
                uiTextBox.Visibility = Visibility.Collapsed;
                return;
            }

            offsetX *= 1920;
            offsetY *= 1080;
            positionX *= 1920;
            positionY *= 1080;

            // The configured value in minutes is subtracted from UTC: -60 gives local time one
            // hour ahead of UTC, 120 gives two hours behind.
            var gmtOffset = Convert.ToInt32(m_Shell.ShellConfiguration[@"system.gmtoffset"]);
            var localTime = DateTime.UtcNow.AddMinutes(-gmtOffset);
            var utcTime= DateTime.UtcNow;

            // Whole-string placeholders are matched exactly; any other text is shown literally
            // unless it is a %c[...] or %cz[...] template.
            switch (osdString)
            {
                case "%n": uiTextBox.Text = m_DataSource?.Name; break;
                case "%d": uiTextBox.Text = localTime.ToString("yyyy-MM-dd HH:mm:ss"); break;
                case "%dz": uiTextBox.Text = utcTime.ToString("yyyy-MM-dd HH:mm:ss"); break;
                case "%t": uiTextBox.Text = localTime.ToString("HH:mm:ss"); break;
                case "%tz": uiTextBox.Text = utcTime.ToString("HH:mm:ss"); break;
                // Output 2, tile index 0 shows "Tile 2-1".
                case "%#": uiTextBox.Text = string.Format("Tile {0}-{1}", m_DisplayOutputNum, m_TileNum + 1); break;
                case "%##":
                    try
                    {
                        // Sums the tiles of every earlier output, numbered from 1, using a
                        // sequence view's current view taken from its shell window, then adds this
                        // tile's one-based index: outputs 1 and 2 with 4 and 9 tiles and tile
                        // index 2 on output 3 give "Tile 16".
                        var tileCount = 0;
                        for (var i = 1; i < m_DisplayOutputNum; i++)
                        {                            
                            var displayOutput = m_Shell.DisplayOutputs[i];
                            View view;

                            if (m_Shell.IsSequenceView(displayOutput.SelectedView))
                            {
                                var window = m_Shell.ShellWindows[$@"displayoutput_{i}"];
                                view = m_Shell.Views[window.x_DisplayView.SequenceCurrentViewId];
                            }
                            else
                            {                               
                                view = m_Shell.Views[displayOutput.SelectedView];
                            }

                            if (view.TileLayout == @"custom")
                            {
                                tileCount += ViewLayoutConfiguration.GetCustomLayoutTileCount(view.CustomTileLayout);
                            }
                            else
                            {
                                tileCount += ViewLayoutConfiguration.GetLayoutTileCount(view.TileLayout);
                            }
                        }

                        tileCount += m_TileNum + 1;
                        uiTextBox.Text = string.Format("Tile {0}", tileCount);
                    }
                    catch
                    {
                        // Any failed lookup blanks the label rather than showing a partial count.
                        uiTextBox.Text = "";
                    }
                    break;

                default:
                    // A %c[...] template drops its three-character prefix and closing bracket,
                    // then replaces tokens with local-time parts, so "%c[%H:%M]" shows "14:05" at
                    // 14:05 local; inside a template %d is the two-digit day, unlike the
                    // standalone "%d".
                    if (osdString.StartsWith(@"%c[") && osdString.EndsWith(@"]"))
                    {
                        osdString = osdString.Substring(3, osdString.Length - 4);
                        osdString = osdString.Replace("%Y", localTime.ToString("yyyy"));
                        osdString = osdString.Replace("%y", localTime.ToString("yy"));
                        osdString = osdString.Replace("%m", localTime.ToString("MM"));
                        osdString = osdString.Replace("%B", localTime.ToString("MMMM"));
                        osdString = osdString.Replace("%b", localTime.ToString("MMM"));
                        osdString = osdString.Replace("%d", localTime.ToString("dd"));
                        osdString = osdString.Replace("%A", localTime.ToString("dddd"));
                        osdString = osdString.Replace("%a", localTime.ToString("ddd"));
                        osdString = osdString.Replace("%H", localTime.ToString("HH"));
                        osdString = osdString.Replace("%I", localTime.ToString("hh"));
                        osdString = osdString.Replace("%M", localTime.ToString("mm"));
                        osdString = osdString.Replace("%S", localTime.ToString("ss"));
                        osdString = osdString.Replace("%p", localTime.ToString("tt"));
                    }
                    else if (osdString.StartsWith(@"%cz[") && osdString.EndsWith(@"]"))
                    {
                        // Same as the local template but with a four-character prefix and UTC time
                        // parts.
                        osdString = osdString.Substring(4, osdString.Length - 5);
                        osdString = osdString.Replace("%Y", utcTime.ToString("yyyy"));
                        osdString = osdString.Replace("%y", utcTime.ToString("yy"));
                        osdString = osdString.Replace("%m", utcTime.ToString("MM"));
                        osdString = osdString.Replace("%B", utcTime.ToString("MMMM"));
                        osdString = osdString.Replace("%b", utcTime.ToString("MMM"));
                        osdString = osdString.Replace("%d", utcTime.ToString("dd"));
                        osdString = osdString.Replace("%A", utcTime.ToString("dddd"));
                        osdString = osdString.Replace("%a", utcTime.ToString("ddd"));
                        osdString = osdString.Replace("%H", utcTime.ToString("HH"));
                        osdString = osdString.Replace("%I", utcTime.ToString("hh"));
                        osdString = osdString.Replace("%M", utcTime.ToString("mm"));
                        osdString = osdString.Replace("%S", utcTime.ToString("ss"));
                        osdString = osdString.Replace("%p", utcTime.ToString("tt"));
                    }

                    uiTextBox.Text = osdString;
                    break;
            }

            // Positive offsets always move text right and down: right and bottom anchors use
            // negative right or bottom margins, so offsetX 96 on TopRight pushes the text 96 units
            // toward the right edge.
            switch (alignment)
            {
                case OsdAlignment.Absolute:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Top;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Left;
                    // Absolute places the text from the tile's top-left corner using the position
                    // values and ignores the offsets.
                    uiTextBox.Margin = new Thickness(positionX, positionY, 0, 0);
                    break;

                case OsdAlignment.TopLeft:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Top;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Left;
                    uiTextBox.Margin = new Thickness(offsetX, offsetY, 0, 0);
                    break;

                case OsdAlignment.Top:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Top;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Center;
                    uiTextBox.Margin = new Thickness(offsetX, offsetY, 0, 0);
                    break;

                case OsdAlignment.TopRight:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Top;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Right;
                    uiTextBox.Margin = new Thickness(0, offsetY, -offsetX, 0);
                    break;

                case OsdAlignment.Left:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Center;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Left;
                    uiTextBox.Margin = new Thickness(offsetX, offsetY, 0, 0);
                    break;

                case OsdAlignment.Center:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Center;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Center;
                    uiTextBox.Margin = new Thickness(offsetX, offsetY, 0, 0);
                    break;

                case OsdAlignment.Right:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Center;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Right;
                    uiTextBox.Margin = new Thickness(0, offsetY, -offsetX, 0);
                    break;

                case OsdAlignment.BottomLeft:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Bottom;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Left;
                    uiTextBox.Margin = new Thickness(offsetX, 0, 0, -offsetY);
                    break;

                case OsdAlignment.Bottom:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Bottom;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Center;
                    uiTextBox.Margin = new Thickness(offsetX, 0, 0, -offsetY);
                    break;

                case OsdAlignment.BottomRight:
                    uiTextBox.VerticalAlignment = VerticalAlignment.Bottom;
                    uiTextBox.HorizontalAlignment = HorizontalAlignment.Right;
                    uiTextBox.Margin = new Thickness(0, 0, -offsetX, -offsetY);
                    break;
            }

            // A font value not listed here keeps the TextBlock's current font.
            switch (font)
            {
                case OsdFont.Arial:
                    uiTextBox.FontFamily = new FontFamily("Arial");
                    break;

                case OsdFont.Impact:
                    uiTextBox.FontFamily = new FontFamily("Impact");
                    break;
            }

            // Size1 to Size7 map to 8, 12, 16, 24, 32, 48 and 64; an unmatched size keeps the
            // current font size.
            switch (size)
            {
                case OsdSize.Size1:
                    uiTextBox.FontSize = 8;
                    break;

                case OsdSize.Size2:
                    uiTextBox.FontSize = 12;
                    break;

                case OsdSize.Size3:
                    uiTextBox.FontSize = 16;
                    break;

                case OsdSize.Size4:
                    uiTextBox.FontSize = 24;
                    break;

                case OsdSize.Size5:
                    uiTextBox.FontSize = 32;
                    break;

                case OsdSize.Size6:
                    uiTextBox.FontSize = 48;
                    break;

                case OsdSize.Size7:
                    uiTextBox.FontSize = 64;
                    break;
            }

            uiTextBox.Foreground = new SolidColorBrush(foregroundColor);
            uiTextBox.Background = new SolidColorBrush(backgroundColor);

            // Shown only while the control is loaded and visible; otherwise visibility is left
            // untouched, so a collapsed string stays collapsed until a later tick finds the
            // control on screen.
            if (IsLoaded && IsVisible)
            {
                uiTextBox.Visibility = Visibility.Visible;
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnCameraCtrlsOpenStatusChanged(CameraControls e, bool opened)
#pragma warning restore IDE1006 // Naming Styles
        {
            // Opening the camera controls selects the tile; closing them leaves selection as it
            // is.
            if (opened == true)
            {
                TileSelected = true;
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnCameraCtrlPinStatusChanged(CameraControls e, bool pinned)
#pragma warning restore IDE1006 // Naming Styles
        {
            // Hidden only when unpinned and the tile is not selected, matching the rule in the
            // TileSelected setter.
            if (pinned == false &&
                m_TileSelected == false)
            {
                CameraControlsVisibility = Visibility.Collapsed;
            }
            else
            {
                CameraControlsVisibility = Visibility.Visible;
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Runs when the button is held past CLICK_TIMEOUT_MS. The timer keeps ticking until a
        /// release or mouse move stops it, so once the markers show, later ticks return early. The
        /// first tick selects the tile, moves the cursor to the overlay's centre in screen
        /// coordinates and shows the markers, so dragging is then measured from the centre.
        /// </summary>
        private void PtzModeTimerCallback(object sender, EventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            var grid = x_grdPtzOverlay;
            var localCenter = new Point(grid.ActualWidth / 2, grid.ActualHeight / 2);
            var screenCenter = grid.PointToScreen(localCenter);

            if (CameraControlsMarkersVisibility == Visibility.Visible)
            {
                return;
            }

            TileSelected = true;

            SetCursorPos((int)screenCenter.X, (int)screenCenter.Y);
            CameraControlsMarkersVisibility = Visibility.Visible;
        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnVideoPanelMouseMove(object sender, MouseEventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            // Pans and tilts only for an enabled, selected PTZ source with continuous pan/tilt and
            // while the left button is held.
            if (DataSource != null &&
                DataSource.Enabled &&
                DataSource.PtzEnabled &&
                (DataSource.PtzCapabilities & DatasourcePtzCapabilities.PanTiltContinuous) != 0 &&
                m_TileSelected &&
                e.LeftButton == MouseButtonState.Pressed)
            {
                // Moving before the hold timer fires enters pan/tilt mode at once instead of
                // waiting for the tick.
                if (m_PtzModeTimer.IsEnabled)
                {
                    m_PtzModeTimer.Stop();
                    PtzModeTimerCallback(null, null);
                }

                Mouse.SetCursor(Cursors.SizeAll);
                // Capturing the mouse keeps move events coming after the pointer leaves the grid,
                // which is why the ratios are clamped below.
                Mouse.Capture(sender as Grid);

                var grid = sender as Grid;
                var position = e.GetPosition(grid);
                var x = position.X - grid.ActualWidth / 2;
                var y = position.Y - grid.ActualHeight / 2;

                // A three-unit dead zone around the centre sends exact zeros, so a hand resting
                // near the centre does not creep.
                if (Math.Abs(x) < 3)
                {
                    x = 0;
                }

                if (Math.Abs(y) < 3)
                {
                    y = 0;
                }

                // Distance from centre over half the size: on a 400 x 300 grid, a pointer at (300,
                // 50) gives x 100 and y -100, so pan 0.5 and tilt -0.667 before the sign flip.
                var panRatio = x / (grid.ActualWidth / 2);
                var tiltRatio = y / (grid.ActualHeight / 2);
                // Screen Y grows downward, so the sign is flipped to make upward drags positive
                // tilt, e.g. -0.667 becomes 0.667.
                tiltRatio = -tiltRatio;

                // Clamped to -1 to 1, since a captured pointer outside the grid gives ratios
                // beyond that range.
                panRatio = Math.Max(-1, panRatio);
                panRatio = Math.Min(panRatio, 1);
                tiltRatio = Math.Max(-1, tiltRatio);
                tiltRatio = Math.Min(tiltRatio, 1);

                x_CameraCtrls.PanTiltFromExternal(panRatio, tiltRatio);
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnVideoPanelMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            // Ptz...
            if (DataSource != null &&
                DataSource.Enabled &&
                DataSource.PtzEnabled &&
                m_TileSelected &&
                ((DataSource.PtzCapabilities & DatasourcePtzCapabilities.PanTiltContinuous) != 0))
            {
                // CaptureMode.None releases mouse capture, and the zero pan/tilt call below stops
                // any continuous motion.
                Mouse.SetCursor(Cursors.Arrow);
                Mouse.Capture(sender as Border, CaptureMode.None);

                x_CameraCtrls.PanTiltFromExternal(0, 0);
                CameraControlsMarkersVisibility = Visibility.Collapsed;
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnVideoPanelMouseWheel(object sender, MouseWheelEventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            // Ptz...
            if (DataSource != null &&
                DataSource.Enabled &&
                DataSource.PtzEnabled &&
                m_TileSelected &&
                ((DataSource.PtzCapabilities & (DatasourcePtzCapabilities.AnalogZoomContinuous | DatasourcePtzCapabilities.DigitalZoomContinuous)) != 0))
            {
                // Only the sign of Delta matters: one zoom step in or out per wheel event,
                // whatever the wheel's resolution.
                x_CameraCtrls.ZoomFromExternal(e.Delta > 0 ? 1 : -1, MOUSEWHEEL_ZOOM_TIMEOUT_MS);
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnWebBrowserInitializedChanged(object sender, DependencyPropertyChangedEventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            // Navigates once CEF reports a change in its initialised state, covering sources
            // assigned before the browser was ready.
            if (m_DataSource != null &&
                m_DataSource.DataType == DataSourceType.WebContent &&
                m_DataSource.Enabled == true)
            {
                SafeConnectToWebPage(m_DataSource.ConnectionUri);
            }
        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnWebBrowserLoaded(object sender, RoutedEventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {

        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnWebBrowserLoadError(object sender, CefSharp.LoadErrorEventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            // Aborted loads are ignored; any other error shows the not-found page with the source
            // URI and schedules a retry.
            if (e.ErrorCode == CefErrorCode.Aborted)
            {
                return;
            }

            x_WebBrowser.LoadHtml(string.Format(m_WebNotFoundTemplate, m_DataSource.ConnectionUri));
            m_WebDelayedReconnectTimer.Start();
        }

#pragma warning disable IDE1006 // Naming Styles
        private void OnDelayedReconnect(object sender, EventArgs e)
#pragma warning restore IDE1006 // Naming Styles
        {
            // While the source is null or disabled the timer keeps running and this check repeats
            // every interval.
            if (m_DataSource != null && m_DataSource.Enabled)
            {
                // One-shot: the timer stops itself, so a further retry happens only if the next
                // load fails again.
                m_WebDelayedReconnectTimer.Stop();
                // The new interval is the smaller of the current seconds plus one and 15; starting
                // from 15 this gives min(16, 15), so it stays at 15 seconds.
                m_WebDelayedReconnectTimer.Interval = TimeSpan.FromSeconds(Math.Min(m_WebDelayedReconnectTimer.Interval.Seconds + 1, WEB_RECONNECT_TIMEOUT));
                SafeConnectToWebPage(m_DataSource.ConnectionUri);
            }

        }

        #endregion


        #region Data souce callback methods...

        /// <summary>
        /// Video frames hide the overlay and refresh stream details; carousel frames carry an image
        /// location and drive the fade transition; other types are ignored.
        /// </summary>
        private void OnDataSourceNewData(BaseDataSource sender, DataSourceType dataType, object data)
        {
            switch (sender.DataType)
            {
                case DataSourceType.VideoOnvif:
                case DataSourceType.VideoRtsp:
                case DataSourceType.VideoRtp:
                case DataSourceType.VideoHttp:
                case DataSourceType.VideoMilestone:
                case DataSourceType.VideoFile:

                    // Make sure the conection hint is hidden...
                    ConnectionLossVisibility = Visibility.Collapsed;

                    // Stream details...
                    if (StreamDetailsVisibility == Visibility.Visible)
                    {
                        // Encoding and resolution are filled once per stream; OnNewSettings and
                        // the Connecting status clear them so they are read again.
                        if (string.IsNullOrEmpty(StreamDetailsEncoding))
                        {
                            switch (sender.MediaType)
                            {
                                case DataSourceMediaType.H264: StreamDetailsEncoding = "H.264"; break;
                                case DataSourceMediaType.H265: StreamDetailsEncoding = "H.265"; break;
                                case DataSourceMediaType.MJPEG: StreamDetailsEncoding = "MJPEG"; break;
                                default: StreamDetailsEncoding = ""; break;
                            }
                        }

                        // Framerate 29.97 gives "30 fps", bitrate 2,500,000 gives "2.50 Mbps", and
                        // packet loss is shown only when above zero.
                        StreamDetailsFramerate = ((uint)Math.Round(sender.Framerate)).ToString() + " fps";
                        StreamDetailsBitrate = string.Format("{0:0.00} Mbps", sender.Bitrate / 1000000.0);
                        StreamDetailsPacketsLost = (sender.PacketLost > 0) ? sender.PacketLost.ToString() : "";

                        if (string.IsNullOrEmpty(StreamDetailsResolution))
                        {
                            var newResolution = sender.GetVideoResolution();
                            // "0x0" means the resolution is not known yet, so the field stays
                            // empty and is tried again on the next frame.
                            if (newResolution != "0x0")
                            {
                                StreamDetailsResolution = newResolution;
                            }
                        }
                    }
                    else
                    {
                        // With the panel hidden the packet-loss counter is reset on every frame,
                        // so the count shown after reopening starts from then.
                        sender.ResetPacketsLost();
                    }

                    break;

                case DataSourceType.ImageCarousel:

                    // The storyboards are fetched once through the dispatcher and wired so that
                    // finishing a fade-out swaps the image and fades the new one in.
                    if (this.m_FadeIn == null || this.m_FadeOut == null)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            m_FadeIn = (Storyboard)x_imgCarousel.FindResource("x_FadeInFadeIn");
                            m_FadeOut = (Storyboard)x_imgCarousel.FindResource("x_FadeInFadeOut");
                            
                            m_FadeOut.Completed += (o, s) =>
                            {
                                ChangeImageSource();
                                m_FadeIn.Begin();
                            };
                        });
                    }

                    // Empty data and a repeat of the last image are ignored.
                    m_NextCarouselImage = Convert.ToString(data);
                    if (!string.IsNullOrEmpty(m_NextCarouselImage))
                    {
                        if (m_NextCarouselImage != m_LastCarouselImage)
                        {
                            // The first image has nothing to fade out, so it is loaded and faded
                            // in directly.
                            bool firstImage = m_LastCarouselImage == null;
                            m_LastCarouselImage = m_NextCarouselImage;

                            
                            this.Dispatcher.Invoke(() =>
                            {
                                if (firstImage)
                                {
                                    ChangeImageSource();
                                    m_FadeIn.Begin();
                                }
                                else
                                {
                                    m_FadeOut.Begin();
                                }
                            });
                        }
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Loads m_NextCarouselImage as it stands at call time, so after a fade-out it shows the
        /// newest location received. A relative path or any load error leaves the image empty;
        /// Freeze makes the bitmap read-only.
        /// </summary>
        private void ChangeImageSource()
        {
            
            try
            {
                // Clear the old image
                x_imgCarousel.Source = null;

                var bitmap = new System.Windows.Media.Imaging.BitmapImage();

                bitmap.BeginInit();
                bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.None;
                bitmap.UriSource = new Uri(m_NextCarouselImage, UriKind.Absolute);
                bitmap.EndInit();
                bitmap.Freeze();

                x_imgCarousel.Source = bitmap;
            }
            catch
            {
                x_imgCarousel.Source = null;
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so no notification is raised and the shown text
        /// keeps its old value until the next update; the empty values make OnDataSourceNewData
        /// re-read encoding and resolution.
        /// </summary>
        private void OnNewSettings(BaseDataSource sender)
        {
            // Clear values when a new stream is detected/restarted
            m_StreamDetailsEncoding = "";
            m_StreamDetailsResolution = "";                        
            m_StreamDetailsPacketsLost = "";
        }

        /// <summary>
        /// Maps the source's status to a P2PActiveClientStatus, updates the detail and overlay
        /// text, and publishes the status as a string under the component's configuration key.
        /// </summary>
        private void OnDataSourceConnectionStatusChanged(BaseDataSource sender, DataSourceConnectionStatus status)
        {
            var connectionState = P2PActiveClientStatus.Invalid;

            switch (status)
            {
                case DataSourceConnectionStatus.Initialising:
                case DataSourceConnectionStatus.Connecting:
                    connectionState = P2PActiveClientStatus.Connecting;
                    StreamDetailsConnState = "Not Connected";
                    StreamDetailsResolution = "";
                    break;

                case DataSourceConnectionStatus.Connected:
                    connectionState = P2PActiveClientStatus.Connected;
                    switch (m_DataSource.DataType)
                    {
                        case DataSourceType.VideoMilestone: StreamDetailsConnState = "Connected(Milestone)"; break;
                        case DataSourceType.VideoOnvif: StreamDetailsConnState = "Connected(ONVIF/RTSP)"; break;
                        case DataSourceType.VideoRtsp: StreamDetailsConnState = "Connected(RTSP)"; break;
                        case DataSourceType.VideoRtp: StreamDetailsConnState = "Connected(Passive RTP)"; break;
                        case DataSourceType.VideoHttp: StreamDetailsConnState = "Connected(HTTP)"; break;
                        case DataSourceType.VideoFile: StreamDetailsConnState = "Connected(File)"; break;
                    }

                    // The overlay stays up with the new hint; only the first frame in
                    // OnDataSourceNewData hides it.
                    ConnectionLossHint = "Waiting For Video...";
                    break;

                case DataSourceConnectionStatus.ConnectionLost:
                case DataSourceConnectionStatus.Disconnecting:
                case DataSourceConnectionStatus.Disconnected:
                    connectionState = P2PActiveClientStatus.NotConnected;
                    StreamDetailsConnState = "Not Connected";
                    ConnectionLossHint = "Connection Lost";
                    ConnectionLossVisibility = Visibility.Visible;
                    break;

                case DataSourceConnectionStatus.Disabled:
                case DataSourceConnectionStatus.Error:
                    connectionState = P2PActiveClientStatus.Invalid;
                    StreamDetailsConnState = "Not Connected";
                    ConnectionLossHint = "Connection Lost";
                    ConnectionLossVisibility = Visibility.Visible;
                    break;
            }

            // The value is written to the shell configuration and then passed by key to
            // SetConfiguration.
            if (sender != null)
            {
                m_Shell.ShellConfiguration[sender.Component + SOURCE_CONN_STATUS] = connectionState.ToString();
                m_Shell.SetConfiguration(sender.Component + SOURCE_CONN_STATUS);
            }
        }

        private void OnDataSourceConnectionHintChanged(BaseDataSource sender, string hint)
        {
            // A new connection hint starts a new measurement, so the rate and loss figures are
            // blanked until the next frame.
            StreamDetailsConnHint = sender.ConnectionHint;
            StreamDetailsFramerate = "";
            StreamDetailsBitrate = "";
            StreamDetailsPacketsLost = "";
        }

        private void SafeConnectToWebPage(string url)
        {
            Uri siteUrl = null;

            if (url == "about:blank")
            {
                siteUrl = new Uri(url);
            }
            // Check if the URI is a well-formed absolute URI
            else if (Uri.IsWellFormedUriString(url, UriKind.Absolute) &&
                     Uri.TryCreate(url, UriKind.Absolute, out siteUrl)) 
            {
                // Well-formed absolute URLs with any other scheme, such as ftp, are rejected.
                if (siteUrl.Scheme != Uri.UriSchemeHttp && siteUrl.Scheme != Uri.UriSchemeHttps)
                {
                    siteUrl = null;
                }
            }
            else
            {
                // the URI is not a valid absolute URI, try to prepend "http://"
                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    // A bare host and path becomes an http URL and is validated again below.
                    url = "http://" + url;
                }

                // re-check if the full url is well-formed now
                if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
                {
                    Uri.TryCreate(url, UriKind.Absolute, out siteUrl);
                }
            }

            if (siteUrl != null)
            {
                // web URL is valid, connect...
                x_WebBrowser.Address = siteUrl.AbsoluteUri;
            }
            else
            {
                // with an invalid URI, try to display a blank page as fallback...
                if (x_WebBrowser.IsBrowserInitialized)
                {
                    // The template shows the source's configured URI, not the rewritten one.
                    x_WebBrowser.LoadHtml(string.Format(m_WebNotFoundTemplate, m_DataSource.ConnectionUri));
                }
            }
        }
        #endregion


        #region INotifyPropertyChanged members...

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Suppressed while the DataSource setter runs; off the dispatcher thread the event is
        /// queued with BeginInvoke and raised later on the UI thread.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (m_DisableBindingUpdates)
            {
                return;
            }

            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke((Action)(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info))));
                return;
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
        #endregion


        #region IDisposable members...

        /// <summary>
        /// Stops the reconnect, tile-id and OSD timers and detaches from the data source's events;
        /// the source is not stopped and its rendering target is not removed.
        /// </summary>
        public void Dispose()
        {            
            if (m_WebDelayedReconnectTimer != null)
            {
                m_WebDelayedReconnectTimer.Stop();
                m_WebDelayedReconnectTimer.IsEnabled = false;
            }

            m_TileIdTimer?.Stop();
            m_OsdTimer?.Stop();

            if (m_DataSource != null)
            {
                m_DataSource.NewData -= OnDataSourceNewData;
                m_DataSource.NewSettings -= OnNewSettings;
                m_DataSource.ConnectionStatusChanged -= OnDataSourceConnectionStatusChanged;
                m_DataSource.ConnectionHintChanged -= OnDataSourceConnectionHintChanged;
            }
        }
        #endregion


        #region Mouse cursor positioning...

        /// <summary>
        /// Win32 call that moves the cursor to absolute screen coordinates, used to centre the
        /// pointer on the PTZ overlay.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool SetCursorPos(int x, int y);
        #endregion


        #region Set Internet Feature Control Codes...

        private const int FEATURE_DISABLE_NAVIGATION_SOUNDS = 21;
        /// <summary>
        /// Flag values for the dwFlags argument of CoInternetSetFeatureEnabled; each is a separate
        /// power of two, so they can be combined with OR.
        /// </summary>
        private const int SET_FEATURE_ON_THREAD = 0x00000001;
        private const int SET_FEATURE_ON_PROCESS = 0x00000002;
        private const int SET_FEATURE_IN_REGISTRY = 0x00000004;
        private const int SET_FEATURE_ON_THREAD_LOCALMACHINE = 0x00000008;
        private const int SET_FEATURE_ON_THREAD_INTRANET = 0x00000010;
        private const int SET_FEATURE_ON_THREAD_TRUSTED = 0x00000020;
        private const int SET_FEATURE_ON_THREAD_INTERNET = 0x00000040;
        private const int SET_FEATURE_ON_THREAD_RESTRICTED = 0x00000080;

        #endregion


        #region COM Imports...

        /// <summary>
        /// PreserveSig keeps the native HRESULT as the int return value instead of turning failures
        /// into exceptions.
        /// </summary>
        [DllImport("urlmon.dll")]
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        private static extern int CoInternetSetFeatureEnabled(
            int featureEntry,
            [MarshalAs(UnmanagedType.U4)] int dwFlags,
            bool enable);
        #endregion


        #region OleServiceProvider

        /// <summary>
        /// Encapsulates access to services exposed by a primary object or one of the objects 
        /// it aggregates.
        /// See https://msdn.microsoft.com/en-us/library/ms684044.aspx
        /// </summary>
        [ComImport]
        [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IOleServiceProvider
        {
            /// <summary>
            /// QueryService returns its HRESULT directly, and the requested object comes back
            /// through ppvObject marshalled as IDispatch.
            /// </summary>
            [PreserveSig]
            Int32 QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }
        #endregion

    }
}
