/*
 * Holds the configuration and live state of a realtime media source and connects it to a native
 * decoder library through P/Invoke. Settings are plain properties that raise PropertyChanged only
 * when a value actually changes. The status, hint and statistic setters are protected, so derived
 * classes drive them while they decode. Start and Stop share a locked connection reference count:
 * only the first Start calls Connect, and only the Stop that brings the count back to zero calls
 * Disconnect. Instance methods that touch the native handle take m_UnmanagedDataSourceLock.
 * Decoder results come back through ManageError, which updates ConnectionHint and the fatal-error
 * flag that ShouldAbortDecoding reads.
 */
#define TRACE

using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;

using Ion.Framework;
using Ion.Framework.Logging;

namespace VelmeRio
{
    /// <summary>
    /// Defines the interface for implementing a realtime data source such as video, audio, etc.
    /// </summary>
    public class BaseDataSource : INotifyPropertyChanged, IDisposable, ICloneable
    {
        #region Delegate

        /// <summary>
        /// Signature of ConnectionHintChanged, raised with the new ConnectionHint value after it
        /// changes, including the empty string ManageError writes on a successful decoder result.
        /// </summary>
        public delegate void OnConnectionHintChangedHandler(BaseDataSource sender, string hint);

        /// <summary>
        /// Signature of ConnectionStatusChanged, invoked by OnConnectionStatusChanged after the
        /// ConnectionStatus setter has already raised PropertyChanged.
        /// </summary>
        public delegate void OnConnectionStatusChangedHandler(BaseDataSource sender, DataSourceConnectionStatus status);

        /// <summary>
        /// Signature of NewData, raised by OnNewData with the sender, a DataSourceType and an
        /// untyped payload object.
        /// </summary>
        public delegate void OnDataSourceNewDataHandler(BaseDataSource sender, DataSourceType dataType, object data);

        /// <summary>
        /// Signature of NewSettings, raised by ResetDecoder right after the native decoder has been
        /// reset.
        /// </summary>
        public delegate void OnSettingsChangeHandler(BaseDataSource sender);

        #endregion Delegate

        #region Const

        /// <summary>
        /// Highest acceptable connection reference count.
        /// </summary>
        private const int MAX_REFCOUNT = 100;

        protected const int FATAL_DISCONNECT_TIMEOUT = 2;

        #endregion Const

        #region Member variables

        /// <summary>
        /// Logger
        /// </summary>
        protected ILogger m_Logger = ShellContext.GetInstance().Logger;

        /// <summary>
        /// Native data-source handle that starts as IntPtr.Zero and is not created anywhere in this
        /// class. GetVideoResolution checks it for zero before calling the library. Suspend,
        /// AddRenderingTarget, RemoveRenderingTarget and ResetDecoder pass it on as it is.
        /// </summary>
        protected IntPtr m_UnmanagedDataSource = IntPtr.Zero;

        /// <summary>  
        /// mutex used to lock access on unmanaged variable m_UnmanagedDataSource 
        /// </summary>  
        protected Object m_UnmanagedDataSourceLock = new Object();

        /// <summary>
        /// Component associated with the data source.
        /// </summary>
        private string m_Component = String.Empty;

        /// <summary>
        /// Friendly name given to the object.
        /// </summary>
        private string m_Name = String.Empty;

        /// <summary>
        /// Enabled
        /// </summary>
        private bool m_Enabled;

        /// <summary>
        /// Type of the data, such as Video (mp4, avi), Audio (wav, mp3), etc.
        /// </summary>
        private DataSourceType m_DataType;

        /// <summary>
        /// A URI to the data source.
        /// </summary>
        private string m_ConnectionUri;

        private string m_Username;

        private string m_Password;

        /// <summary>
        /// Starts as Disconnected, so ShouldAbortDecoding returns true until Connect or a derived
        /// class changes the status.
        /// </summary>
        private DataSourceConnectionStatus m_ConnectionStatus = DataSourceConnectionStatus.Disconnected;

        /// <summary>
        /// Starts empty, which equals the "" that ManageError writes for DataSourceDecoderError.Ok,
        /// so a first Ok result raises no change events.
        /// </summary>
        private string m_ConnectionHint = String.Empty;

        private string m_RtspStreamMode;

        private string m_StreamMode;

        private string m_StreamMulticastGroup;

        private string m_StreamMulticastSource;

        private int m_StreamPort;

        private DataSourceMediaType m_MediaType;

        private string m_StreamAddress = String.Empty;

        private string m_Host = String.Empty;

        /// <summary>
        /// Default port used until configuration sets one; Clone copies it.
        /// </summary>
        private int m_HostPort = 7563;

        private int m_HttpPort = 80;

        private string m_ProfileToken = string.Empty;

        private DatasourcePtzCapabilities m_PtzCapabilities = DatasourcePtzCapabilities.None;

        private bool m_PtzEnabled = false;

        private string m_ImageCarousel = String.Empty;

        private int m_ImageCarouselInterval = 10;

        /// <summary>
        /// Stretch images in carousel. Making it false will center the source images within the display
        /// tile retaining the original source dimension. Source images that are larger will be cropped.
        /// </summary>
        private bool m_StretchCarouselImages = false;

        /// <summary>
        /// Default codec to use when we cant' determine the codec from the codec header.
        /// Note the data source can define what the default is. For example, RTCP can
        /// only be H264 so the value is set.
        /// </summary>
        private string m_DefaultCodec = "h264";

        /// <summary>
        /// Reference count for connections.
        /// </summary>
        private int m_ConnectionRefCount = 0;

        /// <summary>
        /// Used for locking refcount related features.
        /// </summary>
        private readonly Object m_RefCountLock = new object();

        /// <summary>
        /// Set by ManageError only when the fatal flag goes from false to true, so it holds the
        /// time of the first fatal error, not the latest. Until then it holds the time the object
        /// was constructed.
        /// </summary>
        protected DateTime m_FatalErrorDetectionTime = DateTime.UtcNow;

        /// <summary>
        /// Start of the current measurement window for frame rate and bit rate.
        /// UpdateFrameRateAndBitRate moves it forward only after at least one second has passed, so
        /// the first window is measured from construction.
        /// </summary>
        protected DateTime m_LastUpdateTime = DateTime.UtcNow;

        /// <summary>
        /// Error detection flag
        /// </summary>
        protected bool m_FatalErrorDetected = false;

        /// <summary>
        /// Value of FrameReceived at the start of the window; its difference from the current count
        /// gives the frames counted in that window.
        /// </summary>
        protected uint m_LastFrameReceived = 0;

        /// <summary>
        /// Byte counterpart of m_LastFrameReceived, used to compute Bitrate.
        /// </summary>
        protected uint m_LastByteReceived = 0;

        private uint m_ByteReceived;

        private uint m_FrameReceived;

        private uint m_FrameDecoded;

        private uint m_PacketLost;

        /// <summary>
        /// Smoothed rates written by UpdateFrameRateAndBitRate: Bitrate in bits per second and
        /// Framerate in frames per second, both clamped so they never go below zero.
        /// </summary>
        private double m_Bitrate;

        private double m_Framerate;

        #endregion Member variables

        #region DLL functions

        /// <summary>
        /// Returns a new native data-source handle; DataSourceDeleteInstance is the matching
        /// release call.
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern IntPtr DataSourceCreateInstance();

        /// <summary>
        /// Deletes video prviously created using 'DataSourceCreateInstance'.
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceDeleteInstance(IntPtr device);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceSetMediaType(IntPtr device, DataSourceMediaType mediaType);

        /// <summary>
        /// Sends the name, component, URI and ordering flag to the native instance.
        /// AddRenderingTarget passes false for the last argument only for VideoFile sources.
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceSetInfo(IntPtr dataSource, string name, string component, string url, bool assumeDecodedOrder);

        /// <summary>
        /// Attaches a rendering device to a given tile. RemoveRenderingTarget detaches it again
        /// using the same device handle and tile number.
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceAddRenderingTarget(IntPtr dataSource, IntPtr device, int tileNum);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceRemoveRenderingTarget(IntPtr dataSource, IntPtr device, int tileNum);

        /// <summary>
        /// Gets video data frame size
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern int DataSourceGetVideoResolution(IntPtr dataSource);

        /// <summary>
        /// The return value is marshalled as a one-byte bool (I1) rather than the default four-byte
        /// Win32 BOOL.
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool DataSourceStart(IntPtr dataSource);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceStop(IntPtr dataSource);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceResetDecoder(IntPtr dataSource);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceSuspend(IntPtr dataSource, bool suspended);

        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static extern void DataSourceWaitForDecoderStart(IntPtr dataSource, int timeout = -1);

        /// <summary>
        /// Raw-pointer overload. The managed wrapper at the end of the class pins a byte array and
        /// calls this with the pointer advanced by the caller's offset.
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", SetLastError = true)]
        internal static unsafe extern DataSourceDecoderError DataSourceEnqueueBuffer(IntPtr dataSource, byte* pBuffer, int bufferLen, uint timestamp);

        #endregion DLL functions

        /// <summary>
        /// Protected, so only derived classes can be constructed; Clone chooses which derived class
        /// to build from DataType.
        /// </summary>
        protected BaseDataSource()
        {
        }

        /// <summary>
        /// The base Dispose releases nothing, including m_UnmanagedDataSource; any cleanup has to
        /// come from an override.
        /// </summary>
        public virtual void Dispose() { }

        #region Properties

        /// <summary>
        /// Component associated with the data source.
        /// </summary>
        public string Component
        {
            get { return m_Component; }
            set
            {
                // Comparing before assigning means PropertyChanged fires only on a real change;
                // every property setter in this class follows this pattern.
                if (m_Component != value)
                {
                    m_Component = value;
                    OnPropertyChanged("Component");
                }
            }
        }

        /// <summary>
        /// Name associated with the data source.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                if (m_Name != value)
                {
                    m_Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public bool Enabled
        {
            // Safe mode overrides the stored flag without changing it, so the stored value shows
            // again once safe mode is off. Clone reads this getter, so a clone made in safe mode
            // gets Enabled false.
            get
            {
                // Disable streams when running in safe mode
                if (ShellContext.GetInstance().IsSafeMode)
                    return false;

                return m_Enabled;
            }

            set
            {
                // Compares against the stored field, not the getter. In safe mode, setting true
                // still stores the value and raises PropertyChanged even though the getter keeps
                // returning false.
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    OnPropertyChanged("Enabled");
                }
            }
        }

        /// <summary>
        /// Data type such as video, audio, etc.
        /// </summary>
        public DataSourceType DataType
        {
            get { return m_DataType; }
            set
            {
                if (m_DataType != value)
                {
                    m_DataType = value;
                    OnPropertyChanged("DataType");
                }
            }
        }

        /// <summary>
        /// True only for the six video variants listed below; ImageCarousel, WebContent and any
        /// other type fall to false.
        /// </summary>
        public bool IsVideoType
        {
            get
            {
                switch (DataType)
                {
                    case DataSourceType.VideoMilestone:
                    case DataSourceType.VideoOnvif:
                    case DataSourceType.VideoRtsp:
                    case DataSourceType.VideoHttp:
                    case DataSourceType.VideoFile:
                    case DataSourceType.VideoRtp:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// URI to the data source, for example rtsp://192.168.1.100:5004/video
        /// </summary>
        public string ConnectionUri
        {
            get { return m_ConnectionUri; }
            set
            {
                if (m_ConnectionUri != value)
                {
                    m_ConnectionUri = value;
                    OnPropertyChanged("ConnectionUri");
                }
            }
        }

        public string Username
        {
            get { return m_Username; }
            set
            {
                if (m_Username != value)
                {
                    m_Username = value;
                    OnPropertyChanged("Username");
                }
            }
        }

        public string Password
        {
            get { return m_Password; }
            set
            {
                if (m_Password != value)
                {
                    m_Password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        public DataSourceConnectionStatus ConnectionStatus
        {
            get { return m_ConnectionStatus; }
            // Protected, so only this class and derived classes change the status, for example
            // through Connect, Disconnect or decoder code.
            protected set
            {
                if (m_ConnectionStatus != value)
                {
                    m_ConnectionStatus = value;
                    OnPropertyChanged("ConnectionStatus");

                    // Runs after PropertyChanged, so binding subscribers see the new value first.
                    // An exception from a PropertyChanged handler would propagate and skip this
                    // call, while exceptions from ConnectionStatusChanged handlers are caught
                    // inside OnConnectionStatusChanged.
                    OnConnectionStatusChanged(m_ConnectionStatus);
                }
            }
        }

        public string ConnectionHint
        {
            get { return m_ConnectionHint; }
            protected set
            {
                if (m_ConnectionHint != value)
                {
                    m_ConnectionHint = value;
                    OnPropertyChanged("ConnectionHint");

                    // Same order as ConnectionStatus: PropertyChanged first, then the guarded
                    // ConnectionHintChanged event.
                    OnConnectionHintChanged(m_ConnectionHint);
                }
            }
        }

        public string RtspStreamMode
        {
            get { return m_RtspStreamMode; }
            set
            {
                if (m_RtspStreamMode != value)
                {
                    m_RtspStreamMode = value;
                    OnPropertyChanged("RtspStreamMode");
                }
            }
        }

        public string StreamMode
        {
            get { return m_StreamMode; }
            set
            {
                if (m_StreamMode != value)
                {
                    m_StreamMode = value;
                    OnPropertyChanged("StreamMode");
                }
            }
        }

        public string StreamMulticastGroup
        {
            get { return m_StreamMulticastGroup; }
            set
            {
                if (m_StreamMulticastGroup != value)
                {
                    m_StreamMulticastGroup = value;
                    OnPropertyChanged("StreamMulticastGroup");
                }
            }
        }

        public string StreamMulticastSource
        {
            get { return m_StreamMulticastSource; }
            set
            {
                if (m_StreamMulticastSource != value)
                {
                    m_StreamMulticastSource = value;
                    OnPropertyChanged("StreamMulticastSource");
                }
            }
        }

        public int StreamPort
        {
            get { return m_StreamPort; }
            set
            {
                if (m_StreamPort != value)
                {
                    m_StreamPort = value;
                    OnPropertyChanged("StreamPort");
                }
            }
        }

        public DataSourceMediaType MediaType
        {
            get { return m_MediaType; }
            set
            {
                if (m_MediaType != value)
                {
                    m_MediaType = value;
                    OnPropertyChanged("MediaType");
                }
            }
        }

        public string StreamAddress
        {
            get { return m_StreamAddress; }
            set
            {
                if (m_StreamAddress != value)
                {
                    m_StreamAddress = value;
                    OnPropertyChanged("StreamAddress");
                }
            }
        }

        public string Host
        {
            get { return m_Host; }
            set
            {
                if (m_Host != value)
                {
                    m_Host = value;
                    OnPropertyChanged("Host");
                }
            }
        }

        public int HostPort
        {
            get { return m_HostPort; }
            set
            {
                if (m_HostPort != value)
                {
                    m_HostPort = value;
                    OnPropertyChanged("HostPort");
                }
            }
        }

        public int HttpPort
        {
            get { return m_HttpPort; }
            set
            {
                if (m_HttpPort != value)
                {
                    m_HttpPort = value;
                    OnPropertyChanged("HttpPort");
                }
            }
        }

        public string ProfileToken
        {
            get { return m_ProfileToken; }
            set
            {
                if (m_ProfileToken != value)
                {
                    m_ProfileToken = value;
                    OnPropertyChanged("ProfileToken");
                }
            }
        }

        public DatasourcePtzCapabilities PtzCapabilities
        {
            get { return m_PtzCapabilities; }
            set
            {
                if (m_PtzCapabilities != value)
                {
                    m_PtzCapabilities = value;
                    OnPropertyChanged("PtzCapabilities");
                }
            }
        }

        public bool PtzEnabled
        {
            get { return m_PtzEnabled; }
            set
            {
                if (m_PtzEnabled != value)
                {
                    m_PtzEnabled = value;
                    OnPropertyChanged("PtzEnabled");
                }
            }
        }

        public string ImageCarousel
        {
            get { return m_ImageCarousel; }
            set
            {
                if (m_ImageCarousel != value)
                {
                    m_ImageCarousel = value;
                    OnPropertyChanged("ImageCarousel");
                }
            }
        }

        public int ImageCarouselInterval
        {
            get { return m_ImageCarouselInterval; }
            set
            {
                if (m_ImageCarouselInterval != value)
                {
                    m_ImageCarouselInterval = value;
                    OnPropertyChanged("ImageCarouselInterval");
                }
            }
        }

        /// <summary>
        /// Stretch images in carousel. Making it false will center the source images within the display
        /// tile retaining the original source dimension. Source images that are larger will be cropped.
        /// </summary>
        public bool StretchCarouselImages
        {
            get { return m_StretchCarouselImages; }
            set
            {
                if (m_StretchCarouselImages != value)
                {
                    m_StretchCarouselImages = value;
                    OnPropertyChanged("StretchCarouselImages");
                }
            }
        }

        /// <summary>
        /// Value codec to use when we cant' determine the codec from the codec header.
        /// </summary>
        public string DefaultCodec
        {
            get { return m_DefaultCodec; }
            set
            {
                if (m_DefaultCodec != value)
                {
                    m_DefaultCodec = value;
                    OnPropertyChanged("DefaultCodec");
                }
            }
        }

        /// <summary>
        /// Total number of byte received by the decoder thread.
        /// The number includes partially processed data.
        /// </summary>
        public uint ByteReceived
        {
            get { return m_ByteReceived; }
            // Decoding code in derived classes advances this counter. UpdateFrameRateAndBitRate
            // reads it to compute Bitrate as bits per second of new bytes.
            protected set
            {
                if (m_ByteReceived != value)
                {
                    m_ByteReceived = value;
                    OnPropertyChanged("ByteReceived");
                }
            }
        }

        /// <summary>
        /// Total number of frame received by the decoder thread.
        /// </summary>
        public uint FrameReceived
        {
            get { return m_FrameReceived; }
            protected set
            {
                if (m_FrameReceived != value)
                {
                    m_FrameReceived = value;
                    OnPropertyChanged("FrameReceived");
                }
            }
        }

        /// <summary>
        /// Total number of decoded frame by the decoder thread.
        /// </summary>
        public uint FrameDecoded
        {
            get { return m_FrameDecoded; }
            protected set
            {
                if (m_FrameDecoded != value)
                {
                    m_FrameDecoded = value;
                    OnPropertyChanged("FrameDecoded");
                }
            }
        }

        /// <summary>
        /// Total number of packet lost.
        /// </summary>
        public uint PacketLost
        {
            get { return m_PacketLost; }
            protected set
            {
                if (m_PacketLost != value)
                {
                    m_PacketLost = value;
                    OnPropertyChanged("PacketLost");
                }
            }
        }

        public double Bitrate
        {
            get { return m_Bitrate; }
            protected set
            {
                if (m_Bitrate != value)
                {
                    m_Bitrate = value;
                    OnPropertyChanged("Bitrate");
                }
            }
        }

        public double Framerate
        {
            get { return m_Framerate; }
            protected set
            {
                if (m_Framerate != value)
                {
                    m_Framerate = value;
                    OnPropertyChanged("Framerate");
                }
            }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// The events are virtual so derived classes can override them. The first three are raised
        /// through the guarded On... methods, which log and swallow handler exceptions.
        /// </summary>
        public virtual event OnConnectionStatusChangedHandler ConnectionStatusChanged;

        public virtual event OnConnectionHintChangedHandler ConnectionHintChanged;

        public virtual event OnDataSourceNewDataHandler NewData;

        /// <summary>
        /// ResetDecoder raises NewSettings directly, without the try/catch used for the other
        /// events, so an exception from a handler reaches the caller of ResetDecoder.
        /// </summary>
        public virtual event OnSettingsChangeHandler NewSettings;

        #endregion Events

        #region Access methods

        /// <summary>
        /// Reference counted: only the call that takes the count from 0 to 1 connects, and later
        /// calls just increment. If the count would pass MAX_REFCOUNT, IncrementConnRefCount throws
        /// and Connect is not reached.
        /// </summary>
        public virtual void Start()
        {
            if (IncrementConnRefCount() == 1)
            {
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.INFO, "Connecting data source: " + Name);

                // Start the steam
                Connect();
            }
        }

        /// <summary>
        /// Each Stop must pair with an earlier Start. For example, Start, Start, Stop, Stop
        /// connects on the first call and disconnects on the fourth. A Stop with no matching Start
        /// drives the count negative and throws before Disconnect.
        /// </summary>
        public virtual void Stop()
        {
            if (DecrementConnRefCount() == 0)
            {
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.INFO, "Disconnecting data source: " + Name);

                // Stop the steam
                Disconnect();
            }
        }

        /// <summary>
        /// Forwards the suspend flag to the native instance under the handle lock; it changes
        /// neither the reference count nor ConnectionStatus.
        /// </summary>
        public virtual void Suspend(bool suspended)
        {
            lock (m_UnmanagedDataSourceLock)
            {
                DataSourceSuspend(m_UnmanagedDataSource, suspended);
            }
        }

        /// <summary>
        /// The base version only sets the status to Connected, which raises PropertyChanged and
        /// ConnectionStatusChanged. Derived classes that need a real connection override it.
        /// </summary>
        protected virtual void Connect()
        {
            // These data sources dont require an active connection
            ConnectionStatus = DataSourceConnectionStatus.Connected;
        }

        /// <summary>
        /// The base version only sets the status to Disconnected, which also makes
        /// ShouldAbortDecoding return true.
        /// </summary>
        protected virtual void Disconnect()
        {
            // These data sources dont actually connect or provide frame rate
            ConnectionStatus = DataSourceConnectionStatus.Disconnected;
        }

        /// <summary>
        /// Exceptions from subscribers are logged with the source Name and swallowed, so a failing
        /// handler does not break the status change in the caller. Once a handler throws,
        /// subscribers later in the invocation list are not called.
        /// </summary>
        protected virtual void OnConnectionStatusChanged(DataSourceConnectionStatus connectionStatus)
        {
            try
            {
                ConnectionStatusChanged?.Invoke(this, connectionStatus);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " Error while processing ConnectionStatusChanged:");
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, e.ToString());
            }
        }

        /// <summary>
        /// Same guard as OnConnectionStatusChanged, applied to ConnectionHintChanged subscribers.
        /// </summary>
        protected virtual void OnConnectionHintChanged(string hint)
        {
            try
            {
                ConnectionHintChanged?.Invoke(this, hint);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " Error while processing OnConnectionHintChanged:");
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, e.ToString());
            }
        }

        /// <summary>
        /// Derived classes call this to publish payloads to NewData subscribers; handler exceptions
        /// are logged and swallowed here as well.
        /// </summary>
        protected virtual void OnNewData(DataSourceType dataType, object data)
        {
            try
            {
                NewData?.Invoke(this, dataType, data);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " Error while processing NewData:");
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, e.ToString());
            }
        }

        /// <summary>
        /// The native call packs both sizes as width*10000+height. For example, 19201080 gives
        /// width 1920 and height 1080, formatted as "1920x1080". Without a native handle the result
        /// is "0x0".
        /// </summary>
        public string GetVideoResolution()
        {
            int width = 0;
            int height = 0;
            lock (m_UnmanagedDataSourceLock)
            {
                if (m_UnmanagedDataSource != IntPtr.Zero)
                {
                    int dimension = DataSourceGetVideoResolution(m_UnmanagedDataSource);
                    width = dimension / 10000;
                    height = dimension % 10000;
                }
            }

            return String.Format("{0}x{1}", width, height);
        }

        /// <summary>
        /// Writes the field directly instead of going through the PacketLost setter, so no
        /// PropertyChanged event is raised for PacketLost.
        /// </summary>
        public void ResetPacketsLost()
        {
            m_PacketLost = 0;
        }

        #endregion Access methods

        #region Rendering target

        /// <summary>
        /// Sets the native info and attaches the device under one lock, so the native instance has
        /// its name, component and URI before the target is added; the info is sent again on every
        /// call. A null device is logged as FATAL and throws NullReferenceException. Otherwise the
        /// method returns true.
        /// </summary>
        public virtual bool AddRenderingTarget(DXDevice device, int tileNum)
        {
            if (device == null)
            {
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.FATAL, Name + ": Cannot add as a null rendering target.");
                throw new NullReferenceException(Name + ": Cannot add as a null rendering target.");
            }

            string connectionURI;
            // VideoRtp sources send the resource string PASSIVE_CONN_URI instead of ConnectionUri;
            // every other type sends ConnectionUri.
            if (m_DataType == DataSourceType.VideoRtp)
                connectionURI = Properties.Resources.PASSIVE_CONN_URI;
            else
                connectionURI = ConnectionUri;
            lock (m_UnmanagedDataSourceLock)
            {
                DataSourceSetInfo(m_UnmanagedDataSource, Name, Component, connectionURI,
                                  m_DataType == DataSourceType.VideoFile ? false : true);  // file must be random access

                // Add the rendering target.
                DataSourceAddRenderingTarget(m_UnmanagedDataSource, device.Instance, tileNum);
            }

            return true;
        }

        /// <summary>
        /// Detaches using the same device handle and tile pair given to AddRenderingTarget; a null
        /// device is logged and throws, as it does there.
        /// </summary>
        public virtual void RemoveRenderingTarget(DXDevice device, int tileNum)
        {
            if (device == null)
            {
                m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.FATAL, Name + ": Cannot remove a null rendering targets.");
                throw new NullReferenceException(Name + ": Cannot remove a null rendering targets.");
            }

            lock (m_UnmanagedDataSourceLock)
            {
                DataSourceRemoveRenderingTarget(m_UnmanagedDataSource, device.Instance, tileNum);
            }
        }

        #endregion Rendering target

        #region Connection Reference count

        /// <summary>
        /// Read without taking m_RefCountLock, so the value can already be out of date while Start
        /// or Stop runs on another thread.
        /// </summary>
        protected int ConnRefCount
        {
            get { return m_ConnectionRefCount; }
        }

        /// <summary>
        /// Increments the connection reference count by one.
        /// </summary>
        /// <exception cref="Exception">Exception is fired when reference count has reached the maximum allowable count.</exception>
        /// <returns>Returns the refence count after incrementing by one.</returns>
        protected int IncrementConnRefCount()
        {
            // The lock makes the increment and the returned value one step, so two concurrent
            // Start calls cannot both see 1 and connect twice.
            lock (m_RefCountLock)
            {
                m_ConnectionRefCount++;

                // Checked after incrementing: the 100th outstanding Start succeeds and the 101st
                // throws.
                if (m_ConnectionRefCount > MAX_REFCOUNT)
                {
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " DataSource's refcount is too high.");
                    throw new Exception("DataSource's refcount is too high.");
                }

                return m_ConnectionRefCount;
            }
        }

        /// <summary>
        /// Decrements the connection reference count by one.
        /// </summary>
        /// <exception cref="Exception">Exception is fired when reference count has dropped below zero.</exception>
        /// <returns>Returns the refence count after decrementing by one.</returns>
        protected int DecrementConnRefCount()
        {
            lock (m_RefCountLock)
            {
                m_ConnectionRefCount--;

                // A Stop without a matching Start takes the count from 0 to -1 and throws, so Stop
                // never reaches Disconnect in that case.
                if (m_ConnectionRefCount < 0)
                {
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " DataSource's refcount is negative.");
                    throw new Exception("DataSource's refcount is negative.");
                }

                return m_ConnectionRefCount;
            }
        }

        #endregion Connection Reference count

        #region Helper methods

        /// <summary>
        /// Resets the native decoder under the handle lock, then raises NewSettings after the lock
        /// is released, so handlers run without holding m_UnmanagedDataSourceLock.
        /// </summary>
        protected void ResetDecoder()
        {
            lock (m_UnmanagedDataSourceLock)
            {
                DataSourceResetDecoder(m_UnmanagedDataSource);
            }

            NewSettings?.Invoke(this);
        }

        /// <summary>
        /// Takes a sample only once the window is at least one second long; calls made sooner
        /// return without changing anything, so callers can call it on every frame.
        /// </summary>
        protected void UpdateFrameRateAndBitRate()
        {
            DateTime now = DateTime.UtcNow;

            if ((now - m_LastUpdateTime).TotalSeconds >= 1.0)
            {
                // Rates use the actual elapsed time, not a fixed second: 45 new frames over a 1.5
                // s window give 30 frames per second. The byte delta is multiplied by 8 for bits,
                // so 500000 bytes over 2 s give 2000000 bits per second.
                double frameRate = (double)(FrameReceived - m_LastFrameReceived) / (now - m_LastUpdateTime).TotalSeconds;
                double bitRate = (double)((ByteReceived - m_LastByteReceived) * 8) / (now - m_LastUpdateTime).TotalSeconds;

                // Smooths with two thirds of the old value and one third of the new sample: an old
                // value of 30 and a sample of 24 give (60+24)/3 = 28. When the old value is 0, the
                // sample is taken directly so the first reading is not averaged against zero.
                Framerate = Framerate > 0 ? (2.0 * Framerate + frameRate) / 3.0 : frameRate;
                Framerate = Math.Max(Framerate, 0.0);

                Bitrate = Bitrate > 0 ? (2.0 * Bitrate + bitRate) / 3.0 : bitRate;
                Bitrate = Math.Max(Bitrate, 0.0);

                // The baselines move forward only when a sample is taken, so counts from skipped
                // calls build up into the next window.
                m_LastUpdateTime = now;
                m_LastFrameReceived = FrameReceived;
                m_LastByteReceived = ByteReceived;
            }
        }


        /// <summary>
        /// Tells whether decoding should stop, because the source is disconnecting or a fatal error was detected.
        /// </summary>
        protected bool ShouldAbortDecoding()
        {
            // Disconnecting and Disconnected both abort, and so does any detected fatal error
            // regardless of status. Neither this method nor ManageError clears
            // m_FatalErrorDetected.
            return ConnectionStatus == DataSourceConnectionStatus.Disconnecting ||
                   ConnectionStatus == DataSourceConnectionStatus.Disconnected ||
                   m_FatalErrorDetected;
        }

        /// <summary>
        /// Maps a native result to a log entry, a connection hint and the fatal flag. Ok clears the
        /// hint. DecoderStalling and DecoderStopping only log, leaving the hint and flag as they
        /// are. Every other value, including unlisted ones, sets a hint and marks the source as
        /// fatally failed.
        /// </summary>
        protected void ManageError(DataSourceDecoderError error)
        {
            switch (error)
            {
                case DataSourceDecoderError.Ok:
                    ConnectionHint = "";
                    break;

                case DataSourceDecoderError.DecoderInitializationFailed:
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " Error - DecoderInitializationFailed");
                    ConnectionHint = "Decoder initialization failed.";

                    // The guard keeps the first detection time, so repeated failures do not move
                    // m_FatalErrorDetectionTime forward.
                    if (!m_FatalErrorDetected)
                    {
                        m_FatalErrorDetectionTime = DateTime.UtcNow;
                        m_FatalErrorDetected = true;
                    }
                    break;

                case DataSourceDecoderError.DecoderNotStarted:
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.WARNING, Name + " Warning - DecoderNotStarted");
                    ConnectionHint = "Decoder failed to start.";

                    if (!m_FatalErrorDetected)
                    {
                        m_FatalErrorDetectionTime = DateTime.UtcNow;
                        m_FatalErrorDetected = true;
                    }
                    break;

                case DataSourceDecoderError.DecoderError:
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " Error - DecoderError");
                    ConnectionHint = "Stream error, unable to decode.";

                    if (!m_FatalErrorDetected)
                    {
                        m_FatalErrorDetectionTime = DateTime.UtcNow;
                        m_FatalErrorDetected = true;
                    }
                    break;

                // Warning only: the hint, the fatal flag and the detection time stay unchanged.
                case DataSourceDecoderError.DecoderStalling:
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.WARNING, Name + " Warning - DecoderStalling");
                    break;

                case DataSourceDecoderError.DecoderStalled:
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " Error - DecoderStalled");
                    ConnectionHint = "Decoder stalled.";

                    if (!m_FatalErrorDetected)
                    {
                        m_FatalErrorDetectionTime = DateTime.UtcNow;
                        m_FatalErrorDetected = true;
                    }
                    break;

                // Warning only, like DecoderStalling; the source is not marked as failed.
                case DataSourceDecoderError.DecoderStopping:
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.WARNING, Name + " Warning - DecoderStopping");
                    break;

                case DataSourceDecoderError.GpuOutOfMemory:
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, Name + " Error - GpuOutOfMemory");
                    ConnectionHint = "Cannot decode, out of video memory.";

                    if (!m_FatalErrorDetected)
                    {
                        m_FatalErrorDetectionTime = DateTime.UtcNow;
                        m_FatalErrorDetected = true;
                    }
                    break;

                // Values not listed above are logged with their enum value, shown as the hint
                // "Unknown error." and treated as fatal.
                default:
                    m_Logger.Log(TraceModule.IONDECODER_HOST1, TraceLevel.ERROR, String.Format("{0} Error - Unknown error '{1}'", Name, error));
                    ConnectionHint = "Unknown error.";

                    if (!m_FatalErrorDetected)
                    {
                        m_FatalErrorDetectionTime = DateTime.UtcNow;
                        m_FatalErrorDetected = true;
                    }
                    break;
            }
        }

        #endregion Helper methods

        #region ICloneable

        /// <summary>
        /// Clone this item.
        /// </summary>
        /// <returns>New object.</returns>
        public object Clone()
        {
            // The concrete class is picked from m_DataType, not from the runtime type of this
            // object, so the clone always matches DataType. Any type not listed throws
            // NotImplementedException before anything is copied.
            BaseDataSource clone;
            switch (m_DataType)
            {
                case DataSourceType.VideoMilestone:
                    clone = new DataSourceMilestoneVideo();
                    break;

                case DataSourceType.VideoOnvif:
                    clone = new DataSourceOnvifVideo();
                    break;

                case DataSourceType.VideoRtsp:
                    clone = new DataSourceRtspVideo();
                    break;

                case DataSourceType.VideoRtp:
                    clone = new DataSourcePassiveRtpVideo();
                    break;

                case DataSourceType.VideoHttp:
                    clone = new DataSourceHttpVideo();
                    break;

                case DataSourceType.VideoFile:
                    clone = new DataSourceVideoFile();
                    break;

                case DataSourceType.ImageCarousel:
                    clone = new DataSourceImageCarousel();
                    break;

                case DataSourceType.WebContent:
                    clone = new DataSourceWebContent();
                    break;

                default:
                    throw new NotImplementedException(String.Format("DataSource type '{0}' is not supported yet.", DataType));
            }

            // Runtime state is not copied: refcount, connection status, hint, statistics and the
            // native handle all start fresh. DefaultCodec is not copied either, so it keeps its
            // default.
            clone.Component = Component;
            clone.Name = Name;
            // Read through the Enabled getter, so a clone made while safe mode is on stores false.
            clone.Enabled = Enabled;
            // Copied explicitly, so the clone reports the same DataType that chose its class.
            clone.DataType = DataType;
            clone.ConnectionUri = ConnectionUri;
            clone.Username = Username;
            clone.Password = Password;
            clone.RtspStreamMode = RtspStreamMode;
            clone.StreamMode = StreamMode;
            clone.StreamMulticastGroup = StreamMulticastGroup;
            clone.StreamMulticastSource = StreamMulticastSource;
            clone.StreamPort = StreamPort;
            clone.Host = Host;
            clone.HostPort = HostPort;
            clone.HttpPort = HttpPort;
            clone.ProfileToken = ProfileToken;
            clone.PtzCapabilities = PtzCapabilities;
            clone.PtzEnabled = PtzEnabled;
            clone.ImageCarousel = ImageCarousel;
            clone.ImageCarouselInterval = ImageCarouselInterval;
            clone.StretchCarouselImages = StretchCarouselImages;

            return clone;
        }

        #endregion ICloneable

        /// <summary>
        /// The base status text for Component "Cam1" and Name "Door" is: Cam1 (Base): "Door".
        /// </summary>
        public virtual string GetInternalStatus()
        {
            return Component + " (Base): \"" + Name + "\"";
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by every property setter. The string passed in is the property name that
        /// subscribers such as data bindings receive.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        #endregion INotifyPropertyChanged

        /// <summary>
        /// Helper call to wrap the decoder enqueue buffer call
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        internal static unsafe DataSourceDecoderError DataSourceEnqueueBuffer(IntPtr dataSource, byte[] buffer, int offset, int len, uint timestamp)
        {
            // A null buffer or a zero length returns Ok without calling the native code, so it
            // raises no decoder error and does not change the hint.
            DataSourceDecoderError err = DataSourceDecoderError.Ok;
            if (buffer == null || len == 0)
                return err;

            // fixed pins the array so the garbage collector cannot move it during the native call,
            // and the pointer is valid only inside this block. offset and len are not checked
            // here, so the caller must keep offset+len within the array.
            fixed (byte* pBuffer = buffer)
            {
                try
                {
                    err = DataSourceEnqueueBuffer(dataSource, pBuffer + offset, len, timestamp);
                }
                catch (Exception e)
                {
                    // HandleProcessCorruptedStateExceptions lets this catch see corrupted-state
                    // exceptions, such as access violations raised in the native code, on .NET
                    // Framework. They are logged before being rethrown to the caller.
                    ShellContext.GetInstance().Logger.Log(TraceModule.IONDECODER_HOST1, e);
                    throw e;
                }
            }

            return err;
        }
    }
}
