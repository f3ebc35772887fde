/*
 * Sets up the core system service: it holds the device, network, time, battery, cellular and
 * Android-side state, and declares its identity, health check and published events through
 * attributes. The constructor first reads the board type, family and OEM id. Those values then
 * decide which optional flags are set and which property names are registered with the base class.
 * Some properties are registered with a bool-returning condition; others, such as the OEM-gated
 * and Media700 entries, are registered only when a test in the constructor passes. On encoder-only
 * hardware outside the emulator, it also lowers the out-of-memory kill priority of the Android
 * manager process and records the MAC addresses present at boot. Finally it subscribes to
 * health-check condition changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.IonmDns;
using Ion.Services.Core.Battery;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
    [DisplayName("System Service")]
    [Description("System Service")]
    [ServiceIdentifier("SystemService")]
    [ServiceCategory("D247642A-6FF8-497f-B61D-32A5495EEBC4")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Core.Data.SystemServiceConfiguration, Ion.Services.Core")]
    [Mandatory]
    [HealthCheck("SystemService", "System Service", "internalservice", "Internal Services", HealthCheckState.healthy)]
    [EventPublisher("System/BoardStarted")]
    [EventPublisher("System/BoardStopped")]
    [EventPublisher("System/StreamingConfigurationChanged")]
    [EventPublisher("System/OnNetworkInitialized")]
    public sealed partial class SystemService : BaseService, ISystemService, IService, INetworkConfiguration, IEventSubscribers, IStatisticProviders, IThresholdProviders, IRenderUselessProvider, IBatteryFake
    {        
        #region Private Members
        private readonly object m_LockObject = new object();
        /// <summary>
        /// Initialized when the service instance is constructed, in UTC.
        /// </summary>
        private DateTime m_StartupTime = DateTime.UtcNow;
        private Timer m_UpTimeTimer;
        private uint m_NumberOfMulticastAddrInUse;
        private uint m_NumberOfPortsInUse;
        private bool m_RebootStarted;
        private int m_FwUploadRefCount;
        private bool m_NetworkInitialized;
        private readonly Dictionary<string, IonNetInterface> m_NetIfList = new Dictionary<string, IonNetInterface>();
        private readonly List<mDNSImpl> m_DnsList = new List<mDNSImpl>();
        private bool m_ResetNetworkConfiguration;
        private CpuManager m_CpuManager;
        private Socket m_IonArpPingSock;
        /// <summary>
        /// Thread-id fields in this class start at -1 until a real id is stored.
        /// </summary>
        private int m_IonArpPingThreadId = -1;
        /// <summary>
        /// The ManualResetEvents here are created non-signaled, so a wait on one blocks until Set
        /// is called.
        /// </summary>
        private readonly ManualResetEvent m_IonArpPingResetEvent = new ManualResetEvent(false);
        private int m_LteDataToggleThreadId = -1;
        private readonly ManualResetEvent m_LteDataToggleResetEvent = new ManualResetEvent(false);

        private IonTimer m_IdentifyTimer;
        private ExpiredTimerHandler m_IdentifyCB;
        private const string c_IdentifyTimer = "IdentifyTimer";

        private IonTimer m_ScheduleRebootTimer;
        private ExpiredTimerHandler m_ScheduleRebootCB;
        private const string c_ScheduleRebootTimer = "ScheduleReboot";

        private bool m_AllServicesRegistered;
        private readonly List<int> m_ListenerIdList = new List<int>();
        private readonly object m_ListenerIdListLock = new object();
        /// <summary>
        /// Starts at int.MinValue, a value no ordinary threshold takes, so nothing matches it until
        /// a real threshold is stored.
        /// </summary>
        private int m_LastTemperatureThreshold = int.MinValue;
        private int m_PerfCounterThreadId = -1;
        private readonly ManualResetEvent m_PerfCounterResetEvent = new ManualResetEvent(false);
        private int m_OverlayWDThreadId = -1;
        private readonly ManualResetEvent m_OverlayWDResetEvent = new ManualResetEvent(false);
        private ulong m_ProcessCpuUsage;
        private ulong m_TotalCpuUsage;
        /// <summary>
        /// DateTime.MinValue is earlier than any real log time.
        /// </summary>
        private DateTime m_LastTemperatureLog = DateTime.MinValue;
        private ulong m_LowMemory;
        private bool m_NvrWatchdogReset;
        private bool m_NvrRtspWatchdogReset;

        private Guid m_ApplicationDataGuid = new Guid("A1FB65FC-D702-47d5-98A0-C7F06C7607EC");

        private int m_WriteFileThreadId = -1;
        private readonly ManualResetEvent m_WriteFileStopRequested = new ManualResetEvent(false);
        private const int FILE_WRITE_INTERVAL = 120;

        private readonly IonNetworkInfo m_NetworkInfo;
        private ITemperatureManager m_TemperatureMgr;
        private IThermalShutdownManager m_ThermalShutdownMgr;
        private readonly IStorageMonitor m_StorageMonitor;

        private bool m_DataStoreMoving;

        private ISensoryDeviceMgr m_SensoryDeviceMgr;

        private string m_DateTimeMode = "ntp";

        private Guid m_Salt = new Guid("00000000-0000-0000-0000-000000000000");
        /// <summary>
        /// Although readonly, these three are reassigned in the constructor from BoardInfoWrapper,
        /// so Unknown only lasts until construction runs.
        /// </summary>
        private readonly BoardInfoOemId m_OemId = BoardInfoOemId.Unknown;
        private readonly BoardInfoBoardFamily m_BoardFamily = BoardInfoBoardFamily.Unknown;
        private readonly BoardInfoBoardType m_BoardType = BoardInfoBoardType.Unknown;
        private BatteryStatus m_BatteryStatus = new BatteryStatus();
        private BatteryFacade m_BatteryFacade = null;
        private DateTime m_LowBatteryStart = DateTime.MinValue;
        /// <summary>
        /// Nullable fields here start as null, meaning no value has been determined yet.
        /// </summary>
        private bool? m_R200TemperatureSupported = null;
        private int? m_MinTemperatureDetected = null;
        private int? m_MaxTemperatureDetected = null;

        private bool m_ProductionCertificateValid;

        private readonly bool m_IsIpV6Supported;

        private bool m_DiscoveryWebServerAcceptHttpsOnly;
        private bool m_DiscoveryTempDisable;
        /// <summary>
        /// Set only in the constructor: true on Media200 for the first flag and Media500 for the
        /// second, so at most one is true.
        /// </summary>
        private readonly bool m_GetNandStat;
        private readonly bool m_GetNandStatRennedor;
        private string m_CacheNtpServer;

        private IStatisticResources m_CpuHelper;
        private IStatisticResources m_MemoryHelper;
        private IStatisticResources m_StorageHelper;
        private IStatisticResources m_NetworkHelper;
        private IStatisticResources m_GpuHelper;

        private const string c_InterfaceGUID = "InterfaceGUID";
        private const string c_DeviceId_0 = "DeviceId_0";
        private const string c_DeviceId_1 = "DeviceId_1";
        private const string c_DeviceId_2 = "DeviceId_2";
        private const string c_DeviceId_3 = "DeviceId_3";
        private const string c_DeviceId_4 = "DeviceId_4";
        /// <summary>
        /// DNS-SD service type labels in the usual _name._tcp form.
        /// </summary>
        private const string c_AltetixServiceType = "_altetix-media._tcp";
        private const string c_PSIAServiceType = "_psia._tcp";
        private const string c_KantechServiceType = "_kantech._tcp";
        private const string c_GpsDefaultLatitudePosition = "GpsDefaultLatitudePosition";
        private const string c_GpsDefaultLongitudePosition = "GpsDefaultLongitudePosition";
        private const string c_DHCPServerEnabled = "DHCPServerEnabled";
        private const string c_DmsAppServ = "IonAppService";
        private const string c_TzConfigFilePath = "/iondata/etc/tzconfig";
        private readonly List<IIlluminationDevice> m_IlluminatorList = new List<IIlluminationDevice>();
        private readonly IRenderUseless m_RenderUseless = RenderUseless.GetInstance();

        private DateTime m_LastNtpPoll = DateTime.MinValue;
        /// <summary>
        /// Matches the moment the 32-bit NTP seconds counter wraps to the next era, which is where
        /// a zero NTP timestamp lands when read in that era.
        /// </summary>
        private readonly DateTime NTP_TIMESTAMP_NULL = new DateTime(2036, 2, 7, 6, 28, 16, DateTimeKind.Utc);

        private CmdSystemManager m_CmdSystemManager;
        private const int LOW_BATTERY_TIME_TO_SHUTDOWN = 60;
        private Stopwatch m_BatteryStatusWatch;
        private const string c_BatteryTemperatureSensorID = "BatteryTemperature";

        private readonly Dictionary<int, CellCarrierInfo> m_Carriers = new Dictionary<int, CellCarrierInfo>();
        private readonly Dictionary<int, CellApnInfo> m_Apns = new Dictionary<int, CellApnInfo>();
        private readonly List<ISimCard> m_SimCards = new List<ISimCard>();
        private readonly ManualResetEvent m_SimRefreshThreadEvent = new ManualResetEvent(false);
        private int m_SimRefreshThreadId = -1;
        /// <summary>
        /// -1 until a port is assigned.
        /// </summary>
        private int m_NextMulticastPort = -1;

        private PropertyDescription m_Talranex_pd;
        private bool m_NetLogActive;
        private ITemperatureManagerService m_TemperatureManagerService;
        private readonly List<string> m_BootMacAddress = new List<string>();
        /// <summary>
        /// Created with the default constructor, so no thread owns it initially.
        /// </summary>
        private readonly Mutex m_GetSysInfoMutex = new Mutex();
        #endregion

        #region Android
        private int m_AndroidNetworkThreadId = -1;
        /// <summary>
        /// Starts true, before any Android network thread exists.
        /// </summary>
        private bool m_AndroidNetworkThreadRunning = true;

        private string m_ActiveInterface = "";

        private readonly List<IonNetInterface> m_StartedAdapters = new List<IonNetInterface>();

        /// <summary>
        /// Both dictionaries are keyed by the interface object itself, giving one thread id and one
        /// semaphore per adapter.
        /// </summary>
        private readonly Dictionary<IonNetInterface, int> m_NetworkInterfaceThreadIds = new Dictionary<IonNetInterface, int>();
        private readonly Dictionary<IonNetInterface, Semaphore> m_WaitingSems = new Dictionary<IonNetInterface, Semaphore>();

        /// <summary>
        /// Default web server ports are the standard HTTP 80 and HTTPS 443.
        /// </summary>
        private ushort m_DiscoveryWebServerPort = 80;
        private ushort m_DiscoveryWebServerSSLPort = 443;
        private bool m_DiscoveryWebServerUseHTTPS = true;
        private string m_DiscoveryWebServerDiscoveryDomain = "";

        private NandInfo m_NandDataCache = new NandInfo(); 
        private RennedorNandInfo m_RennedorNandDataCache = new RennedorNandInfo();

        private IonTimer m_NtpMonitor;
        private int m_NtpMonitorThreadId = -1;
        private readonly object m_AutomaticDateTimeLock = new object();

        private readonly bool m_CommandConsoleAvailable;

        private readonly object m_WifiFallbackLock = new object();
        /// <summary>
        /// 30 seconds.
        /// </summary>
        private readonly TimeSpan WIFI_FALLBACK_TIMEOUT = new TimeSpan(0, 0, 30);
        private bool m_WifiFallbackThreadRunning;
        private int m_WifiFallbackThreadId = -1;
        private readonly ManualResetEvent m_WifiFallbackEvent = new ManualResetEvent(false);
        private readonly Dictionary<string, Tuple<string, string>> m_WifiFallbackInfo = new Dictionary<string, Tuple<string, string>>();
        private long m_WifiFallbackExpire;

        private const string ANDROID_NETWORK_CHANGE_ADDRESS = "altetix.android.network.change";
        private ICellInfo m_CellInfo;

        private readonly object m_AndroidPidLock = new object();
        private int m_AndriodPid = -1;
        /// <summary>
        /// Lists all processes, keeps the matching line, squeezes repeated spaces to one, then
        /// takes the second space-separated field, which is the PID column of ps output.
        /// </summary>
        private const string ANDROID_PROCESS_FIND_CMD = "ps -A | grep com.altetix.android.manager | tr -s ' ' | cut -d' ' -f2";
        private const string ANDROID_TUNE2FS_CMD = "tune2fs -l /dev/block/mmcblk1";

        private string m_AndroidOomScoreFile;
        /// <summary>
        /// In Linux, an oom_score_adj of -1000 exempts the process from the kernel out-of-memory
        /// killer.
        /// </summary>
        private const int ANDROID_OOM_SCORE_ADJ = -1000;

        private IonTimer m_AndroidMonitorTimer;
        private Guid m_AndroidLogging = new Guid("1E9AF821-459C-414D-BFCB-9DCCA1FFE25A");
        private const string ANDROID_PERM_LOG_FILE = "androidLog";
        /// <summary>
        /// Count limit for the Android log files.
        /// </summary>
        private const int ANDROID_LOG_MAX_FILE = 12;

        private Process m_LogcatProc;
        private const string ANDROID_LOG_DIRECTORY = "Logs/androidLog";
        private bool m_LogAndroidAppIsRunning;
        private StreamWriter m_AndroidAppfileWriter;
        private const string ANDROID_DMESG_LOG_DIRECTORY = "Logs/androidDmesg";
        private Process m_DmesgProc;
        private bool m_LogAndroidDmesgIsRunning;
        private StreamWriter m_AndroidDmesgfileWriter;

        IApiComponent m_CellDataPlan = null;
        bool m_CellularCarrierDefault = false;
        bool m_DataPlanToDefault = false;
        #endregion

        #region Constuctors
        #region SystemService()
        /// <summary>
        /// Board identity is read first because the flag settings and the if-guarded registrations
        /// below branch on m_BoardType, m_BoardFamily and m_OemId.
        /// </summary>
        public SystemService()
			: base("system", true)
		{
            // BoardInfoBoard.Invalid is passed as the board selector for both type and family
            // lookups.
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Invalid);
            m_BoardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Invalid);
            m_OemId = BoardInfoWrapper.GetOemId();
            // True only when CommandConsole.GetInstance returns a non-null instance.
            m_CommandConsoleAvailable = CommandConsole.GetInstance() != null;

            // Media200 and Media500 each enable a different NAND statistics flag; any other family
            // leaves both false.
            if (m_BoardFamily == BoardInfoBoardFamily.Media200)
            {
                m_GetNandStat = true;
            }
            else
            {
                if (m_BoardFamily == BoardInfoBoardFamily.Media500)
                {
                    m_GetNandStatRennedor = true;
                }
            }
            // Both helpers come from board-level or singleton sources and are stored in readonly
            // fields, so they are fixed for the life of the service.
            m_StorageMonitor = Ion.Framework.Helpers.StorageMonitor.GetInstance();

            m_NetworkInfo = IonNetworkInfoFactory.GetNetInfo(m_BoardType);
              
            // Every property name the service exposes is registered with the base class here. A
            // second argument, when present, is a bool-returning delegate that ties the entry to a
            // condition.
            AddPropertyRegInfo("StorageProfiles", RecordingPresent);
            AddPropertyRegInfo("IsFeaturesConfigurable");
            AddPropertyRegInfo("IsMobile");
            AddPropertyRegInfo("AccessLevel");
            AddPropertyRegInfo("BoardCount");
            AddPropertyRegInfo("BoardDetected");
            AddPropertyRegInfo("Daylight");
            AddPropertyRegInfo("GMTOffset");
            AddPropertyRegInfo("TimeZone");
            AddPropertyRegInfo("DateTimeMode");
            AddPropertyRegInfo("CurrentDateTime");
            AddPropertyRegInfo("CurrentDateTimeZ");
            AddPropertyRegInfo("DeviceId");
            AddPropertyRegInfo("MacAddress");

            AddPropertyRegInfo("DeviceName");
            AddPropertyRegInfo("Company");

            AddPropertyRegInfo("Model");

            AddPropertyRegInfo("EnableArpPing");

            AddPropertyRegInfo("ProductCategory");
            AddPropertyRegInfo("ProductLine");
            AddPropertyRegInfo("ProductType");
            AddPropertyRegInfo("ProductOptionType");
            AddPropertyRegInfo("SerialNum");

            AddPropertyRegInfo("FirmwareVersion");
            AddPropertyRegInfo("FirmwareVersionBuild");
            AddPropertyRegInfo("FirmwareVersionBuildLong");
            AddPropertyRegInfo("FirmwareUpdateDateTime");

            AddPropertyRegInfo("UpTime");

            AddPropertyRegInfo("IpVersion");
            AddPropertyRegInfo("AddressingType");

            AddPropertyRegInfo("BoardType");
            AddPropertyRegInfo("ProductId");
            AddPropertyRegInfo("OemId");

            AddPropertyRegInfo("Interfaces");
            AddPropertyRegInfo("ActiveInterface", ActiveInterfaceAvailable);
            AddPropertyRegInfo("HostName");
            
            AddPropertyRegInfo("NicSpeed", NicSpeedAvailable);
            AddPropertyRegInfo("CurrentNicSpeed");

            AddPropertyRegInfo("DHCPv4Enabled");
            AddPropertyRegInfo("DHCPv6Enabled");

            AddPropertyRegInfo("IPv4Address");
            AddPropertyRegInfo("IPv6Address");
            AddPropertyRegInfo("IPv4SubnetMask");
            AddPropertyRegInfo("IPv6SubnetMask");

            AddPropertyRegInfo("IPv4Gateway");
            AddPropertyRegInfo("IPv6Gateway");

            AddPropertyRegInfo("AutomaticDns");
            AddPropertyRegInfo("IPv4PrimaryDNS");
            AddPropertyRegInfo("IPv4AutomaticPrimaryDNS");
            AddPropertyRegInfo("IPv6PrimaryDNS");
            AddPropertyRegInfo("IPv6AutomaticPrimaryDNS");
            AddPropertyRegInfo("IPv4SecondaryDNS");
            AddPropertyRegInfo("IPv4AutomaticSecondaryDNS");
            AddPropertyRegInfo("IPv6SecondaryDNS");
            AddPropertyRegInfo("IPv6AutomaticSecondaryDNS");

            AddPropertyRegInfo("DefaultDomainName");
            AddPropertyRegInfo("AutomaticDefaultDomainName");
            AddPropertyRegInfo("AutomaticDefaultDomain");

            AddPropertyRegInfo("StaticNetworkRoute1", StaticRouteAvailable);
            AddPropertyRegInfo("StaticNetworkRoute2", StaticRouteAvailable);

            AddPropertyRegInfo("NTPServerAddress");
            AddPropertyRegInfo("NTPServerAddressZ"); 
            // Lambda conditions read m_BoardFamily or m_BoardType each time they run, not when
            // registered.
            AddPropertyRegInfo("NtpServerMode", () => m_BoardFamily != BoardInfoBoardFamily.EncoderOnly);
            AddPropertyRegInfo("DhcpNTPServerAddress", () => m_BoardFamily != BoardInfoBoardFamily.EncoderOnly);
            AddPropertyRegInfo("NtpServerAddressingType", () => m_BoardFamily != BoardInfoBoardFamily.EncoderOnly);            

            AddPropertyRegInfo("NTPPollInterval", () => m_BoardFamily != BoardInfoBoardFamily.EncoderOnly);

            AddPropertyRegInfo("MulticastIPv6Scope");
            AddPropertyRegInfo("MulticastStartIPAddress");
            AddPropertyRegInfo("MulticastTTL");
            AddPropertyRegInfo("MulticastStartPort");
            AddPropertyRegInfo("MulticastEndPort");

            AddPropertyRegInfo("DisableMulticastStreaming");

            AddPropertyRegInfo("SSID");
            AddPropertyRegInfo("PassKey");

            AddPropertyRegInfo("RebootSupported");
            AddPropertyRegInfo("AutomaticBoot", AutomaticBootAvailable);
            AddPropertyRegInfo("DelayedBootTime", DelayedBootTimeAvailable);
            AddPropertyRegInfo("DelayedShutdownTime", DelayedShutdownTimeAvailable);

            AddPropertyRegInfo("IdentifySupported");
            AddPropertyRegInfo("FirmwareUpgradeSupported");
          
            AddPropertyRegInfo("NvrAutoAdd", NvrAutoAvailable);
            AddPropertyRegInfo("NvrUsername", NvrAutoAvailable);
            AddPropertyRegInfo("NvrPassword", NvrAutoAvailable);
            AddPropertyRegInfo("NvrWatchdogEnabled", RecordingAvailable);
            AddPropertyRegInfo("NvrWatchdogTimeout", RecordingAvailable);
            AddPropertyRegInfo("NvrRtspWatchdogEnabled", RecordingAvailable);
            AddPropertyRegInfo("NvrRtspWatchdogTimeout", RecordingAvailable);

            AddPropertyRegInfo("HardwareWatchdog");

            AddPropertyRegInfo("StorageInfo");

            AddPropertyRegInfo("PhysicalMemoryInfo");

            AddPropertyRegInfo("ProcessorInfo");

            AddPropertyRegInfo("SupportInfo");

            AddPropertyRegInfo("DiscoveryEnabled");

            AddPropertyRegInfo("Temperature", TemperatureAvailable);
            AddPropertyRegInfo("ShutdownTemperature", ThermalShutdownAvailable);
            AddPropertyRegInfo("RecoveryTemperature", ThermalShutdownAvailable);
            
            AddPropertyRegInfo("CpuUsage");

            AddPropertyRegInfo("UseRecorderModule", RecordingAvailable);

            AddPropertyRegInfo("IsGpsSupported", IsGpsFeatureSupported);
            AddPropertyRegInfo("GpsPosition", IsGpsFeatureSupported);
            AddPropertyRegInfo("CurrentGpsStatus", IsGpsFeatureSupported);
            AddPropertyRegInfo("GpsSampling", IsGpsFeatureSupported);
            AddPropertyRegInfo("DefaultLatitudePosition");
            AddPropertyRegInfo("DefaultLongitudePosition");

            AddPropertyRegInfo("ImageVersion");

            AddPropertyRegInfo("BoardVersion");

            AddPropertyRegInfo("StreamingMtu");

            AddPropertyRegInfo("AddSpsPpsRtpMarker");

            AddPropertyRegInfo("WebRtcIsDataRateControlEnabled", IsWebRtcAvailable);

            AddPropertyRegInfo("WebrtcDatarateMultiplier", IsWebRtcAvailable);

            AddPropertyRegInfo("LicenseRequired");
            AddPropertyRegInfo("LicenseValid");

            AddPropertyRegInfo("FlashPageSize", FlashPageSizeAvailable);
            AddPropertyRegInfo("CommandConsoleEnabled", CommandConsoleAvailable);
            // Both external-trigger entries are tied to the UA114 board type only.
            AddPropertyRegInfo("ExternalTriggerCaptureModeEnabled", ()=> m_BoardType == BoardInfoBoardType.UA114);
            AddPropertyRegInfo("ExternalTriggerCaptureMode", () => m_BoardType == BoardInfoBoardType.UA114);
            AddPropertyRegInfo("NetLogsEnabled");
            AddPropertyRegInfo("RenderUselessState");
            // Tied to the Media200, Media500 or Media300 families.
            AddPropertyRegInfo("BootloaderVersion", ()=>m_BoardFamily == BoardInfoBoardFamily.Media200 || m_BoardFamily == BoardInfoBoardFamily.Media500 || m_BoardFamily == BoardInfoBoardFamily.Media300);
            // These three firmware-version entries are tied to the UA108 board type.
            AddPropertyRegInfo("McuBootFwVersion", ()=> m_BoardType == BoardInfoBoardType.UA108);
            AddPropertyRegInfo("McuAppFwVersion", () => m_BoardType == BoardInfoBoardType.UA108);
            AddPropertyRegInfo("FpgaFwVersion", () => m_BoardType == BoardInfoBoardType.UA108);
            AddPropertyRegInfo("CpuThrottling", CpuThrottlingAvailable);
            AddPropertyRegInfo("CurrentOS");
            AddPropertyRegInfo("BatteryRank", BatteryInfoAvailable);
            AddPropertyRegInfo("BatteryLevel", BatteryInfoAvailable);
            // Uses the shared constant so this entry uses the same sensor id as other references
            // to it.
            AddPropertyRegInfo(c_BatteryTemperatureSensorID, BatteryInfoAvailable);
            AddPropertyRegInfo("BatteryStatus", BatteryInfoAvailable);
            AddPropertyRegInfo("BatteryVoltage", BatteryInfoAvailable);
            AddPropertyRegInfo("BatteryCurrent", BatteryInfoAvailable);
            AddPropertyRegInfo("BatteryHealth", BatteryInfoAvailable);
            AddPropertyRegInfo("BatteryIsLow", BatteryInfoAvailable);
            AddPropertyRegInfo("BatteryIsFull", BatteryInfoAvailable);

            AddPropertyRegInfo("AverageCpuUsage");
            AddPropertyRegInfo("MemoryUsage");
            AddPropertyRegInfo("AverageMemoryUsage");

            AddPropertyRegInfo("ScheduleRebootDayOfTheWeek");
            AddPropertyRegInfo("ScheduleRebootHour");
            AddPropertyRegInfo("ScheduleRebootMinute");
            AddPropertyRegInfo("ScheduleRebootRecuring");

            AddPropertyRegInfo("SystemResourceMonitoringFrequency");

            AddPropertyRegInfo("GpuUsage");
            AddPropertyRegInfo("AverageGpuUsage");

            AddPropertyRegInfo("ResolveDnsIpAddress", () => m_BoardFamily == BoardInfoBoardFamily.Media700);

            // Unlike the conditional entries above, these two names are registered only when the
            // OEM id matches one of the two listed values; otherwise they are never added.
            if ((m_OemId == BoardInfoOemId.Vigilant) || (m_OemId == BoardInfoOemId.Brilelia))
            {
                AddPropertyRegInfo("StreamingJoinMulticastEnable");
                AddPropertyRegInfo("StreamingJoinMulticastIgmpVer");
            }

            AddPropertyRegInfo("AutomaticDateTime", AutomaticTimeAvailable);
            AddPropertyRegInfo("AutomaticTimeZone", AutomaticTimeAvailable);

            AddPropertyRegInfo("TemperatureHealthCondition", TemperatureHealthConditionAvailable);
            AddPropertyRegInfo("CpuHealthCondition");
            
            AddPropertyRegInfo("OsVersion");

            // Runs only on the encoder-only family and not under the emulator, since both the
            // Android process lookup and the NIC scan need the real device.
            if ((m_BoardFamily == BoardInfoBoardFamily.EncoderOnly)&& ConfigurationSettings.GetInstance().IsEmulator == false)
            {
                    try
                    {
                        // Output that is empty or whitespace skips the adjustment. Output that is
                        // not a single integer, such as two matching PIDs on separate lines, makes
                        // int.Parse throw; the catch logs that and m_AndriodPid stays -1.
                        var pid = LinuxHelper.ExecuteLinuxCommand(ANDROID_PROCESS_FIND_CMD);
                        if (string.IsNullOrWhiteSpace(pid) == false)
                        {
                            m_AndriodPid = int.Parse(pid);
                            // Example: PID 1234 gives /proc/1234/oom_score_adj.
                            m_AndroidOomScoreFile = string.Format("/proc/{0}/oom_score_adj", m_AndriodPid);
                            // If this write throws, m_AndriodPid is already set but the monitor
                            // timer is never created.
                            File.WriteAllText(m_AndroidOomScoreFile, string.Format("{0}", ANDROID_OOM_SCORE_ADJ));
                            m_Logger.Log(TraceModule.Core, TraceLevel.Info, string.Format("Android process {0} oom_score_adj value updated", m_AndriodPid));

                            // The timer is created only after the score was written, and its
                            // expirations go to AndroidOomMonitorEvent.
                            m_AndroidMonitorTimer = new IonTimer("AndroidOomMonitor");
                            m_AndroidMonitorTimer.ExpirationCallback += AndroidOomMonitorEvent;
                            m_AndroidMonitorTimer.ScheduleTaskInSeconds(1, 1);
                        }
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.Core, TraceLevel.Error, "Exception while adjusting Android process " + e.ToString());
                    }

                    // MAC collection at boot is limited to these two board types within the
                    // encoder-only branch.
                    if (m_BoardType == BoardInfoBoardType.ThreePointFivePlus || m_BoardType == BoardInfoBoardType.ThreePointFivePro)
                    {
                        // Uses the .NET interface list, keeping only Ethernet and Wi-Fi adapters.
                        var interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        
                        foreach (var nic in interfaces)
                        {
                            if (nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet ||
                                nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
                            {
                                // Drops adapters whose description marks them as Bluetooth,
                                // virtual, dummy, p2p0 or eth0, so only the remaining physical
                                // adapters are recorded.
                                if(!nic.Description.Contains("Bluetooth")
                                    && !nic.Description.Contains("Virtual")
                                    && !nic.Description.StartsWith("dummy")
                                    && !nic.Description.StartsWith("p2p0")
                                    && !nic.Description.Contains("eth0"))
                                {
                                    // BitConverter.ToString gives hyphenated hex, such as bytes 00
                                    // 1A 2B 3C 4D 5E giving "00-1A-2B-3C-4D-5E", which the Replace
                                    // turns into "00:1A:2B:3C:4D:5E".
                                    m_BootMacAddress.Add(System.BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes()).Replace('-', ':'));                                
                                }
                            }
                        }
                    }
                
            }
            else
            {
                // On other hardware, only PTZ2MP records a boot MAC, taken from the configured
                // override value rather than from the adapters.
                if (m_BoardType == Ion.Framework.BoardInfoBoardType.PTZ2MP) 
                {
                    m_BootMacAddress.Add(ConfigurationSettings.GetInstance().OverrideMacAddress);
                }
            }

            // Certificate-management properties exist only on the Media700 family.
            if (m_BoardFamily == BoardInfoBoardFamily.Media700)
            {
                AddPropertyRegInfo("CertificateManagementSupported");
                AddPropertyRegInfo("SupportedCertificateUsages");
                AddPropertyRegInfo("DelayToRestartAfterCertificateUpdate");
            }
                    
            // The health-check singleton keeps this handler, so UpdateThreatLevel is called on
            // every condition change for as long as the subscription lasts.
            HealthCheckManager.GetInstance().HealthCheckConditionChanged += new HealthConditionChanged(UpdateThreatLevel);
        }

        /// <summary>
        /// IsFeatureSupported returns a nullable bool; GetValueOrDefault turns null into false, so
        /// an unknown gps feature counts as unsupported.
        /// </summary>
        private bool IsGpsFeatureSupported()
        {
            return ProductManager.GetInstance().IsFeatureSupported("gps").GetValueOrDefault();
        }
        #endregion
        #endregion
    }
}
