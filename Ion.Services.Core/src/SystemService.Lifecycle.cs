/*
 * Brings the system service up and down. Initialize reads the board type, product and OEM
 * identity, creates the CPU manager, and picks a network setup path by board family. It then sets
 * up NTP monitoring, timers, certificates, cellular and worker threads, and finally works out the
 * health-check state. It returns false and marks the service critical if the base class fails or
 * anything throws. PostInitialize registers the detected illuminator add-on boards as data
 * objects, announces network readiness and sets the IGMP version. Shutdown undoes this work: it
 * unsubscribes handlers, signals and stops worker threads by id, disposes managers, timers and
 * interfaces, and calls the base shutdown last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Core.Common;
using Ion.Services.Core.IlluminationDevices;
using Environment = System.Environment;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
    /// <summary>
    /// Defines the system service which provides platform-specific management functions.
    /// </summary>
    public sealed partial class SystemService : BaseService, ISystemService, INetworkConfiguration, IBatteryFake
    {
        /// <summary>
        /// Initialize system service.
        /// </summary>
        /// <returns>True/False</returns>
        public override bool Initialize()
        {
            // Any exception thrown inside this block skips the rest of the setup and reaches the
            // catch at the end, which logs it and marks the service critical with an
            // initialization error code.
            try
            {

                // The product manager is fetched once and reused later for feature queries
                // ("setup", "cellular") and for the IsDefault check that sets the health state.
                IProductManager pm = ProductManager.GetInstance();

                Ion.Framework.Helpers.ProfilerHelper.Start("SystemService", "Initialize ThermalShutdownManager");

                // The thermal shutdown manager is obtained before base.Initialize, so it is
                // already held even when the base class fails and this method returns early;
                // Shutdown disposes it if it is non-null.
                m_ThermalShutdownMgr = ThermalShutdownManager.GetInstance();
                Ion.Framework.Helpers.ProfilerHelper.Stop("SystemService", "Initialize ThermalShutdownManager");


                // When base initialization fails, the service is marked critical with an
                // initialization error and returns at once, so none of the network, timer or
                // certificate setup below runs.
                if (!base.Initialize())
                {
                    Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                    return false;
                }

                // The multicast port counter is reset to its configured start value on every
                // Initialize.
                m_NextMulticastPort = MulticastStartPort;

                // The monitoring setting is scaled by 1000 before it is handed to the statistic
                // manager; for example, a setting of 5 becomes 5000.
                StatisticManager.GetInstance().MonitorFrequency = SystemResourceMonitoringFrequency * 1000;
                // The health-check handler subscribed here is removed again at the start of
                // Shutdown.
                Ion.Framework.Core.HealthCheckManager.GetInstance().HealthCheckStatusChanged += new Ion.Framework.HealthCheckStatusChangedHandler(SystemService_HealthCheckStatusChanged);

                // The board type, product id and OEM id are read once here. Later checks on the
                // board type (the FBWF volume check and the LTE decision) use these locals, while
                // the temp-folder and product-not-defined branches query the board type again.
                Ion.Framework.BoardInfoBoardType boardtype = Ion.Framework.BoardInfoWrapper.GetBoardType((Ion.Framework.BoardInfoBoard)65533);
                Ion.Framework.BoardInfoProductId productId = Ion.Framework.BoardInfoWrapper.GetProductId();
                Ion.Framework.BoardInfoOemId oemId = Ion.Framework.BoardInfoWrapper.GetOemId();
                               
                 // Initialize external libraries
                Ion.IonmDns.IonHelper.LogDelegate += LogFunctionDelegate;
                // The IonmDns helper is given the service's logging and thread create/start/stop
                // delegates before any network initialization below runs.
                Ion.IonmDns.IonHelper.CreateThreadDel += CreateThreadDelegate;
                Ion.IonmDns.IonHelper.CreateThreadDel2 += CreateThreadDelegate2;
                Ion.IonmDns.IonHelper.StartThreadDel += StartThreadDelegate;
                Ion.IonmDns.IonHelper.StopThreadDel += StopThreadDelegate;

                // Start CPU manager
                Ion.Framework.Helpers.ProfilerHelper.Start( "SystemService", "Initialize CpuManager" );
                // The CPU manager created here is shared by the rest of the service: the watchdog
                // setting, the volume-mapping flag and NetLogsEnabled are written to it below, and
                // Shutdown disposes it.
                m_CpuManager = CpuManager.CreateInstance(IsIpV6Supported);
                Ion.Framework.Helpers.ProfilerHelper.Stop( "SystemService", "Initialize CpuManager" );

                // SetHardwareWatchdog is called only when the HardwareWatchdog setting is false,
                // so the value passed is always false; when the setting is true the CPU manager is
                // left as created.
                if (HardwareWatchdog == false)
                {
                    Ion.Framework.Helpers.ProfilerHelper.Start( "SystemService", "Initialize Watchdog" );
                    m_CpuManager.SetHardwareWatchdog(HardwareWatchdog);
                    Ion.Framework.Helpers.ProfilerHelper.Stop( "SystemService", "Initialize Watchdog" );
                }
                if (EnvironmentInfo.IsWindowsPlatform())
                {
                    if (IonIO.IsFBWFEnabled)
                    {
                        // Assigns TimeZone to its own current value, which runs the property's
                        // setter again on Windows devices with FBWF enabled.
                        TimeZone = TimeZone;
                    }                    

                    // If the device is configured with FBWF, make sure the C: volume is mapped to the first partition.
                    if (boardtype == Ion.Framework.BoardInfoBoardType.EVATION_DEVICE)
                    {
                        if (IonIO.IsFBWFEnabled)
                        {
                            m_Logger.Log(TraceModule.System, TraceLevel.Info, "The device is configured with a FBWF.");
                            // Takes the first target returned by QueryDosDevice for C: and
                            // compares it with the first-partition device name. Any difference
                            // marks the volume as incorrectly mapped on the CPU manager and logs a
                            // warning.
                            if (string.Compare(DOS.QueryDosDevice("C:")[0], @"\Device\HarddiskVolume1") != 0)
                            {
                                m_CpuManager.IsVolumeCorrectlyMapped = false;
                                m_Logger.Log(TraceModule.System, TraceLevel.Warning, "The volume C: is not mapped to the \\Device\\HarddiskVolume1");
                            }
                        }
                        else
                        {
                            // If the device is configured without FBWF, assume everything is set properly
                            // even if the volume mapping isn't right
                            m_Logger.Log(TraceModule.System, TraceLevel.Warning, "The device is supposed to be configured with a FBWF, but it's not.");

                            // Without FBWF the mapping flag is forced to true, so the CPU manager
                            // treats the volume as correct even though the mapping was not
                            // checked.
                            m_CpuManager.IsVolumeCorrectlyMapped = true;
                        }
                    }
                }

                if (!Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator)
                {
                    // Initialize network properties
                    Ion.Framework.Helpers.ProfilerHelper.Start( "SystemService", "Initialize Network" );
                    // The network setup path is chosen by board family. Vector, Pluto, Mars and
                    // Venus boards use the Linux path, and so does a Server board on a Unix
                    // platform; a Server board on Windows falls through to the generic path at the
                    // end.
                    if( m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.VECTOR
                        || m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.PLUTO
                        || m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.MARS
                        || m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.VENUS
                        // A server board on Linux (a PC running the agent) has its eth0 as well.
                        || (m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.Server && EnvironmentInfo.IsUnixPlatform()))
                    {
                        InitializeLinuxNetwork();
                    }
                    else if (m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.DAX && !Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator)
                    {
                        // DAX boards also get a command system manager, created only if none
                        // exists yet. They also start a stopwatch that keeps running from here for
                        // battery-status timing.
                        InitializeAndroidNetwork();
                        m_CmdSystemManager = m_CmdSystemManager ?? new CmdSystemManager();

                        m_BatteryStatusWatch = new Stopwatch();
                        m_BatteryStatusWatch.Start();
                    }
                    else if( m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.BRANOZO )
                    {
                        InitializeBranoZoDeviceNetwork();
                    }
                    else if (m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.HERMES)
                    {
                        InitializeDecoderNetwork();
                    }
                    else if (m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.POTOMAC)
                    {
                        InitializePVGNetwork();
                    }
                    else
                    {
                        // A server board (a PC) has no Android system manager to connect to.
                        if (!Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator
                            && m_BoardFamily != Ion.Framework.BoardInfoBoardFamily.Server)
                        {
                            // The generic path creates a command system manager for every
                            // non-Server family. Families that take the Linux, BranoZo, decoder or
                            // PVG paths leave m_CmdSystemManager as it was, which may be null;
                            // this is why the LTE call further down uses a null-conditional call.
                            m_CmdSystemManager = m_CmdSystemManager ?? new CmdSystemManager();
                        }
                        InitializeNetwork();
                    }
                    Ion.Framework.Helpers.ProfilerHelper.Stop( "SystemService", "Initialize Network" );
                }
                else
                {
                    // Emulator builds skip the board-family dispatch and use the generic network
                    // initialization.
                    InitializeNetwork(); // for linux emulator
                }


                // Initialize NTP monitoring
                if (EnvironmentInfo.IsUnixPlatform())
                {
                    // NTP monitoring runs only on Unix platforms and not on DAX boards. On Windows
                    // or on DAX, m_NtpMonitor stays unset and Shutdown's null check skips its
                    // cleanup.
                    if (m_BoardFamily != Ion.Framework.BoardInfoBoardFamily.DAX)
                    {
                        const int RETRY_TIME = 15;
                        m_NtpMonitor = new IonTimer("NtpMonitor");
                        m_NtpMonitor.ExpirationCallback += NtpMonitorCallback;
                        // The NTP callback is scheduled with RETRY_TIME (15) passed as both
                        // scheduling arguments.
                        m_NtpMonitor.ScheduleTaskInSeconds(RETRY_TIME, RETRY_TIME);
                    }
                }
                // Initialize Identify timer
                m_IdentifyTimer = new IonTimer(c_IdentifyTimer);
                // The handler is kept in a field so that Shutdown can unsubscribe the very same
                // delegate instance from the identify timer.
                m_IdentifyCB = new ExpiredTimerHandler(IdentifyCallback);
                m_IdentifyTimer.ExpirationCallback += m_IdentifyCB;
               
                
                // Shutdown checks m_ScheduleRebootTimer for null before unsubscribing
                // m_ScheduleRebootCB from it.
                UpdateScheduleReboot();

                ICertManager certificateManager = null;

                Ion.Framework.Helpers.ProfilerHelper.Start( "SystemService", "Initialize CertificateManager" );

                    // Initialize Certificate Manager
                    certificateManager = CertManager.GetInstance();
                    // With no certificate manager, the production certificate is flagged invalid
                    // and an error is logged. Configuration, the state-change subscription and the
                    // HERMES DNS step below are all skipped in this case.
                    if (certificateManager == null)
                    {
                        m_ProductionCertificateValid = false;
                        m_Logger.Log(TraceModule.System, TraceLevel.Error, "Security error");
                    }
                    else
                    {
                        // The role-to-directory map depends on board family and platform; see
                        // CreateCertificateDirectories.
                        Dictionary<CertificateRole, String> roleDirs = CreateCertificateDirectories();

                        // Optional user certificate store.
                        try
                        {
                            BoardInfoString boardInfoString = new BoardInfoString();

                    BoardInfoWrapper.GetOemName( ref boardInfoString );


                        CertificateSubject subject;
                             // PS OEM boards get a certificate subject with fixed country, state,
                             // city and unit fields. Every other OEM gets a subject whose only
                             // filled fields are the OEM name and the serial number.
                             if ( BoardInfoWrapper.GetOemId() == BoardInfoOemId.PS )
                                {
                                    subject = new CertificateSubject("CA",
                                                                      "Example State",
                                                                     "Example City",
                                          boardInfoString.ToString(),
                                                                   "Production Group",
                                                                   SerialNum);
                                 }
                                 else
                                 {
                                    subject = new CertificateSubject(null,
                                                                         null,
                                                                      null,
                                               boardInfoString.ToString(),
                                                                     null,
                                                                     SerialNum);
                            }




                        // Configuration is inside its own try block. A CertManagerException is
                        // logged at Info level and setup continues, so the event subscription and
                        // the validity read below still happen even when the user certificate
                        // store is unavailable.
                        certificateManager.Configure(EnvironmentInfo.GetUserCertificateDirectory().FullName,
                                                         SerialNum, roleDirs, subject);

                        }
                        catch (CertManagerException e)
                        {
                            m_Logger.Log(Framework.Logging.TraceModule.System, Framework.Logging.TraceLevel.Info,
                                         "User certificate store is unavailable: {0}", e.Message);
                        }

                        certificateManager.OnCertificateStateChanged +=
                            SystemService_OnCertificateStateChanged;

                        // The production-certificate flag mirrors the manager's validity as it
                        // stands right after configuration.
                        m_ProductionCertificateValid = certificateManager.IsCertificateManagerValid;
                    }

                    // On HERMES boards a ResolveDnsIpAddress setting is registered for DNS only
                    // when it is non-empty and contains a ';' character.
                    if( m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.HERMES &&
                        !string.IsNullOrEmpty( ResolveDnsIpAddress ) &&
                        ResolveDnsIpAddress.Contains( ';' ) )
                    {
                        RegisterIpForDns( ResolveDnsIpAddress );
                    }
                
                Ion.Framework.Helpers.ProfilerHelper.Stop( "SystemService", "Initialize CertificateManager" );

                // This copy runs only on non-emulator Windows systems outside the Windows 10
                // family, and only when the product supports the "setup" feature.
                if (EnvironmentInfo.IsWindowsPlatform() && !Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator && !Ion.Framework.Helpers.OSHelper.IsWindows10Family)
                {
                    try
                    {
                        if (pm.IsFeatureSupported("setup").GetValueOrDefault())
                        {
                            string source = Path.Combine(EnvironmentInfo.GetIonProdDirectory().FullName, "BoardInfoData.dat");
                            string destination = "D:\\Tools\\BoardInfoData.dat";
                            string toolsdir = "D:\\Tools";
                            if (!System.IO.Directory.Exists(toolsdir))
                            {
                                System.IO.Directory.CreateDirectory(toolsdir);

                            }
                            // An existing destination file is never overwritten. Any failure while
                            // creating the directory or copying is caught and ignored, so this
                            // step cannot stop initialization.
                            if (!System.IO.File.Exists(destination))
                            {
                                System.IO.File.Copy(source, destination);
                            }
                        }


                    }
                    catch
                    { }
                 }

                // The performance-counter worker thread is created here. Shutdown signals
                // m_PerfCounterResetEvent and stops the thread by this id.
                m_PerfCounterThreadId = Ion.Framework.Helpers.ThreadManager.GetInstance().CreateThread("PerfCounter", PerfCounterThread, true);

                // The overlay watchdog thread is started only when FBWF is enabled and IsUWF is
                // also true.
                if (Ion.Framework.Helpers.IonIO.IsFBWFEnabled && Ion.Framework.Helpers.IonIO.IsUWF)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Info, "Start the overlay watchdog");
                    m_OverlayWDThreadId = Ion.Framework.Helpers.ThreadManager.GetInstance().CreateThread("OverlayWD", OverlayWDThread, true);
                }

                if (!Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator &&
                    Ion.Framework.BoardInfoWrapper.GetBoardType((Ion.Framework.BoardInfoBoard)65533) != Ion.Framework.BoardInfoBoardType.BIOCOM &&
                    EnvironmentInfo.IsWindowsPlatform())
                {
                    // Clear Windows temporary folder (when the service starts up)
                    string[] files;
                    try
                    {
                        // Lists every file in the Windows Temp folder, including subfolders. If
                        // listing fails, a warning is logged and an empty array is used, so the
                        // deletion loop does nothing.
                        files = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("windir"), "Temp"), "*.*", SearchOption.AllDirectories);
                    }
                    catch (Exception)
                    {
                        m_Logger.Log(TraceModule.System, TraceLevel.Warning, "Unable to list the Windows temporary folder.");
                        files = new string[0];
                    }
                    foreach (var file in files)
                    {
                        try
                        {
                            // Each delete is tried on its own, and failures are ignored, so a
                            // locked or protected file is skipped and the loop moves on to the
                            // next file.
                            File.Delete(file);
                        }
                        catch
                        {
                        }
                    }
                }

                

                // On a PVLSM board with the PVPANO45 product, LTE is turned off through the
                // command system manager if one exists. Otherwise, cellular setup runs only when
                // the product supports "cellular" outside the emulator, and only on DAX or POTOMAC
                // boards.
                if( boardtype == Ion.Framework.BoardInfoBoardType.PVLSM && productId == Ion.Framework.BoardInfoProductId.PVPANO45 )
                {
                    m_CmdSystemManager?.SetLteEnable(false);
                }
                else if( pm.IsFeatureSupported( "cellular" ).GetValueOrDefault() &&
                    !Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator )
                {
                    if (m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.DAX)
                    {
                        InitializeAndroidCellular();
                    }
                    else if ( m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.POTOMAC )
                    {
                        InitializeGatewayCellular();
                    }
                }

                // The health state is chosen in priority order: an active IsRenderUselessActive
                // check gives critical with its own code; otherwise a default (undefined) product
                // gives critical and logs the raw board and product numbers; otherwise the service
                // is healthy.
                if( IsRenderUselessActive() )
                {
                    Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode( Description.Identifier, HealthCheckErrorCode.etx_useful_disabled );
                }
                else if ( pm.IsDefault )
                {
                    Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode( Description.Identifier, "Product Not Defined", HealthCheckErrorCode.product_not_defined );
                    m_Logger.Log( TraceModule.System, TraceLevel.Warning,
                        string.Format( "Product Not Defined board: {0} product: {1}",
                            (int)Ion.Framework.BoardInfoWrapper.GetBoardType((Ion.Framework.BoardInfoBoard)65533),
                            (int)Ion.Framework.BoardInfoWrapper.GetProductId() ) );
                }
                else
                {
                    Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                }
                
                
                // The Appliance Configuration Service is registered with the health-check manager
                // on every platform.
                Ion.Framework.Core.HealthCheckManager.GetInstance().RegisterWindowsService( c_DmsAppServ, "Appliance Configuration Service", "ACS");

                // The uptime refresh first fires 10000 ms (10 s) after creation and then every
                // 30000 ms (30 s). Shutdown stops and disposes this timer.
                m_UpTimeTimer = new System.Threading.Timer( UpTimeRefreshCallback, null, 10000, 30000 );

                if (m_CommandConsoleAvailable)
                {
                    // The command console setting is applied only when m_CommandConsoleAvailable
                    // is set.
                    CommandConsole.GetInstance().Enabled = CommandConsoleEnabled;
                }

                m_CpuManager.NetLogsEnabled = NetLogsEnabled;

                m_Logger.Log(TraceModule.System, TraceLevel.Debug, "Initializing performance counter helpers...");
                // The CPU, memory, storage, network and GPU helper singletons are fetched only
                // after the worker threads above have been created.
                m_CpuHelper = CpuHelper.GetInstance();
                m_MemoryHelper = MemoryHelper.GetInstance();
                m_StorageHelper = StorageHelper.GetInstance();
                m_NetworkHelper = NetworkHelper.GetInstance();
                m_GpuHelper = GpuHelper.GetInstance();
                m_Logger.Log(TraceModule.System, TraceLevel.Debug, "Initializing performance counter helpers - Done");

                // On BT4X boards with a local bootloader version below 3, the state is set to
                // degraded. This overwrites whatever state the branches above chose, including
                // critical.
                if (boardtype == Ion.Framework.BoardInfoBoardType.BT4X && Ion.Framework.BoardInfoWrapper.GetBootLoaderVersion(Ion.Framework.BoardInfoWrapper.LOCAL_CPU) < 3)
                {
                    Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.degraded;
                    Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.unsupported_bootloader_detected);
                }

                // Certification mode lowers a healthy state to degraded and leaves critical or
                // degraded as they are. The certification_mode error code is added in every case.
                if (Ion.Framework.Core.ConfigurationSettings.GetInstance().IsCertMode)
                {
                    if (Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.healthy)
                    {
                        Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.degraded;
                    }

                    Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.certification_mode);
                }

                AndroidChargingSoundEnable(true);

                CheckTimezones();

                // Android app and dmesg logging start at boot only when the permanent-log marker
                // file exists in the configuration directory.
                if (File.Exists(Path.Combine(EnvironmentInfo.GetConfigurationDirectory().FullName, ANDROID_PERM_LOG_FILE)))
                {
                    AndroidLogAppStartInternal();
                    AndroidLogDmesgStartInternal();
                }

                // Reaching this line is the only way Initialize returns true.
                return true;
            }
            catch (Exception e)
            {
                // Exceptions are logged here and control falls through to mark the service
                // critical and return false.
                m_Logger.Log(TraceModule.System, "Initialization error", e);
            }

            Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

            return false;
        }

        /// <summary>
        /// Dictionary of Certificate Role with the Directories to be passed to the CertGen modules
        /// </summary>
        /// <returns></returns>
        private Dictionary<CertificateRole, string> CreateCertificateDirectories()
        {
            // Maps each certificate role to a directory. DAX boards outside the emulator get
            // server, client, root and signing roles. Windows gets a ServerCert entry, plus a
            // Milestone entry on HERMES boards. Any other case returns an empty map.
            Dictionary<CertificateRole, String> certRoleDirs = new Dictionary<CertificateRole, string>();

            if (m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.DAX && !Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator)
            {
                certRoleDirs.Add(CertificateRole.ServerCert, Ion.Framework.Constants.WebSrvCertsDir);
                certRoleDirs.Add(CertificateRole.ClientCert, Ion.Framework.Constants.WifiPrivCertsDir);
                certRoleDirs.Add(CertificateRole.RootCert, Ion.Framework.Constants.CaRootCertsDir);
                certRoleDirs.Add(CertificateRole.SigningCert, Ion.Framework.Constants.AssetSigningCertsDir);
            }
            else if (EnvironmentInfo.IsWindowsPlatform())
            {
                // ServerCert is mapped to String.Empty rather than to a directory constant.
                certRoleDirs.Add(CertificateRole.ServerCert, String.Empty);
                if (m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.HERMES)
                    certRoleDirs.Add(CertificateRole.MilestoneCert, Ion.Framework.Constants.MilestoneSslCertDir);
            }

            return certRoleDirs;
        }

        /// <summary>
        /// Post initialization of the system service
        /// </summary>
        public override void PostInitialize()
        {
            // The base post-initialization runs before any of the device or network work below.
            base.PostInitialize();

            IProductManager pm = ProductManager.GetInstance();

            // The default GPS latitude and longitude are pushed into the GPS manager singleton;
            // Shutdown disposes that manager.
            GpsManager.GetInstance().DefaultLatitudePosition = DefaultLatitudePosition;

            GpsManager.GetInstance().DefaultLongitudePosition = DefaultLongitudePosition;
            m_SensoryDeviceMgr = SensoryDeviceMgr.GetInstance();
            // The sensory device manager is initialized here and shut down in Shutdown.
            m_SensoryDeviceMgr.Initialize();

            // Illuminator ids start at 1 and increase only for add-on boards that are present, in
            // the fixed order Zenvonia, FLIR, flashlight, FLIR aimpoint. For example, with only
            // FLIR and flashlight boards, FLIR gets 1 and the flashlight gets 2.
            int deviceId = 1;

            if (Ion.Framework.BoardInfoWrapper.IsAddonBoardPresent(BoardInfoBoard.LOCAL, BoardInfoCpu.SELF, BoardInfoAddonType.ZENVONIA_ILLUMINATOR))
            {
                m_IlluminatorList.Add(new ZenvoniaIlluminator(deviceId, 0));
                deviceId++;
            }
            if (Ion.Framework.BoardInfoWrapper.IsAddonBoardPresent(BoardInfoBoard.LOCAL, BoardInfoCpu.SELF, BoardInfoAddonType.FLIR_ILLUMINATOR))
            {
                m_IlluminatorList.Add(new FlirIlluminator(deviceId, 0));
                deviceId++;
            }
            if (Ion.Framework.BoardInfoWrapper.IsAddonBoardPresent(BoardInfoBoard.LOCAL, BoardInfoCpu.SELF, BoardInfoAddonType.FLASHLIGHT))
            {
                m_IlluminatorList.Add(new Flashlight(deviceId, 0));
                deviceId++;
            }
            if (Ion.Framework.BoardInfoWrapper.IsAddonBoardPresent(BoardInfoBoard.LOCAL, BoardInfoCpu.SELF, BoardInfoAddonType.FLIR_AIMPOINT))
            {
                m_IlluminatorList.Add(new AimFlirIlluminator(deviceId, 0));
                deviceId++;
            }

            // The illuminators are published as one dictionary keyed by Id and added to the
            // data-object collections only when at least one was found. Shutdown finds this
            // dictionary by checking whether its first value is an IIlluminationDevice.
            if (m_IlluminatorList.Count > 0)
            {
                Dictionary<int, IDataObject> dict = new Dictionary<int, IDataObject>();
                (m_IlluminatorList).ForEach(x => dict.Add(x.Id, x));
                m_DataObjectCollections.Add(dict);
            }

            // The "System/OnNetworkInitialized" event is fired and the configuration is logged
            // with the tag "bootup" only if network initialization set m_NetworkInitialized.
            if (m_NetworkInitialized == true)
            {
                // Publish an event to indicate network initialization is completed
                EventManagerArgs args = new EventManagerArgs(this.GetType().Name);
                Ion.Framework.Core.EventManager.GetInstance().Fire(this, "System/OnNetworkInitialized", args);

                LogNetworkConfiguration("bootup");
            }

            if (StreamingJoinMulticastEnable && EnvironmentInfo.IsUnixPlatform())
            {
                try
                {
                    // Writes "2" when the configured version is "v2" and "0" otherwise. In Linux's
                    // force_igmp_version, 2 forces IGMPv2 on eth0 and 0 leaves the version
                    // unforced. Write failures are logged as errors and otherwise ignored.
                    File.WriteAllText("/proc/sys/net/ipv4/conf/eth0/force_igmp_version",
                        StreamingJoinMulticastIgmpVer == "v2" ? "2": "0");
                }
                catch (Exception)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Error, "Changing IGMP version failed.");
                }
            }
        }

        /// <summary>
        /// Shutdown routine for this service
        /// </summary>
        public override void Shutdown()
        {
            // Teardown starts by detaching event handlers so that no callbacks reach the service
            // while its threads and managers are being stopped.
            Ion.Framework.Helpers.IThreadManager threadMgr = Ion.Framework.Helpers.ThreadManager.GetInstance();

            ICertManager certMgr = Ion.Common.CertManager.GetInstance();
            if (certMgr != null)
            {
                certMgr.OnCertificateStateChanged -= SystemService_OnCertificateStateChanged;
            }

            Ion.Framework.Core.HealthCheckManager.GetInstance().HealthCheckStatusChanged -= SystemService_HealthCheckStatusChanged;
            Ion.Framework.Core.HealthCheckManager.GetInstance().HealthCheckConditionChanged -= UpdateThreatLevel;

            // The battery facade is disposed if present and then cleared.
            m_BatteryFacade?.Dispose();
            m_BatteryFacade = null;

            UsbNetworkAdapterHelper.DisableUsbAdapterEvents();

            UsbNetworkAdapterHelper.USBAdapterChanged -= DecoderUsbAdapterChanged;
          

            // The Wi-Fi fallback thread is stopped under m_WifiFallbackLock. Clearing the running
            // flag and setting the event wakes the thread so it can exit within the 5000 ms stop
            // timeout. Resetting the id to -1 makes a repeated shutdown skip this block.
            lock (m_WifiFallbackLock)
            {
                if (-1 != m_WifiFallbackThreadId)
                {
                    m_WifiFallbackThreadRunning = false;
                    m_WifiFallbackEvent.Set();
                    threadMgr.StopThread(m_WifiFallbackThreadId, 5000);
                    m_WifiFallbackThreadId = -1;
                }
            }

            // The LTE data toggle and SIM refresh threads follow the same pattern: signal the
            // event, stop the thread with a 5000 ms timeout, and reset the id to -1.
            if (-1 != m_LteDataToggleThreadId) {
                m_LteDataToggleResetEvent.Set();
                threadMgr.StopThread(m_LteDataToggleThreadId, 5000);
                m_LteDataToggleThreadId = -1;
            }

            if (m_SimRefreshThreadId != -1)
            {
                m_SimRefreshThreadEvent.Set();
                threadMgr.StopThread(m_SimRefreshThreadId, 5000);
                m_SimRefreshThreadId = -1;
            }

            try
            {
                // Finds the illuminator dictionary added by PostInitialize and removes it. When no
                // such dictionary exists, First throws and the empty catch ignores it; the same
                // happens if a collection is empty.
                Dictionary<int, IDataObject> dict = m_DataObjectCollections.Where(x => x.Values.First() is IIlluminationDevice).First();
                m_DataObjectCollections.Remove(dict);
            }
            catch { }

            // Illuminators are disposed only after their dictionary has been removed from the
            // data-object collections. The list is then cleared.
            GpsManager.GetInstance().Dispose();
            (m_IlluminatorList).ForEach(x => x.Dispose());
            m_IlluminatorList.Clear();

            // The uptime timer is stopped before it is disposed.
            m_UpTimeTimer.Change(Timeout.Infinite, Timeout.Infinite);
            m_UpTimeTimer.Dispose();
     
            UnregisterForDiscovery();


            // The write-file thread is stopped first, with a 1000 ms timeout, so that the final
            // alive-file write below does not overlap with the thread's own writes.
            if (-1 != m_WriteFileThreadId)
            {
                m_WriteFileStopRequested.Set();
                Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_WriteFileThreadId, 1000);
                m_WriteFileThreadId = -1;
            }

            WriteAliveFile(); // write alive file a last time when the thread is dead

            if (m_NtpMonitorThreadId != -1)
            {
                // The NTP monitor thread is stopped with a zero timeout. The busy flag is then
                // reset atomically to 0 so the monitor is no longer marked as busy.
                Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_NtpMonitorThreadId, 0);
                m_NtpMonitorThreadId = -1;
                System.Threading.Interlocked.Exchange(ref m_NtpMonitorBusy, 0);
            }

            if (m_NtpMonitor != null)
            {
                // The NTP timer is cancelled and its callback unsubscribed before the reference is
                // dropped.
                m_NtpMonitor.CancelTimer();
                m_NtpMonitor.ExpirationCallback -= NtpMonitorCallback;
                m_NtpMonitor = null;
            }


            m_Logger.Log(TraceModule.System, TraceLevel.Verbose, "Shutdown the CpuManager");
            // The CPU manager created in Initialize is disposed here. The certificate manager is
            // then cast to IDisposable and disposed only if GetInstance returned an instance.
            m_CpuManager.Dispose();

            ((IDisposable)Ion.Common.CertManager.GetInstance())?.Dispose();

            m_Logger.Log(TraceModule.System, TraceLevel.Verbose, "Stopping the android network thread");
            if (m_AndroidNetworkThreadId != -1)
            {
                // The running flag is cleared before the Android network thread is stopped with a
                // 500 ms timeout.
                m_AndroidNetworkThreadRunning = false;
                Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_AndroidNetworkThreadId, 500);
                m_AndroidNetworkThreadId = -1;
            }

            // The interfaces are copied into a list and the dictionary is cleared before each
            // interface is disposed, so m_NetIfList is already empty while disposal runs.
            List<IonNetInterface> listInterfaces = m_NetIfList.Values.ToList();
            m_NetIfList.Clear();

            listInterfaces.ForEach(x => x.Dispose());

            if (m_LogAndroidAppIsRunning)
            {
                // Android app logging is stopped only when it is marked as running.
                KillAndroidLog();
            }

            if (m_PerfCounterThreadId != -1)
            {
                // The performance-counter and overlay watchdog threads are woken through their
                // reset events and stopped with 2000 ms timeouts. Their ids are not reset here.
                m_PerfCounterResetEvent.Set();
                Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_PerfCounterThreadId, 2000);
            }

            if (m_OverlayWDThreadId != -1)
            {
                m_OverlayWDResetEvent.Set();
                Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_OverlayWDThreadId, 2000);
            }

            m_Logger.Log(TraceModule.System, TraceLevel.Verbose, "Stopping the Identify timer");
            // The same delegate instance stored in Initialize is removed from the identify timer.
            m_IdentifyTimer.ExpirationCallback -= m_IdentifyCB;

            if (m_ScheduleRebootTimer != null)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Verbose, "Stopping the schedule reboot timer");
                // The schedule-reboot callback is unsubscribed only when that timer was created.
                m_ScheduleRebootTimer.ExpirationCallback -= m_ScheduleRebootCB;
            }

            m_Logger.Log(TraceModule.System, TraceLevel.Verbose, "Stopping the ArpPing thread");
            if (m_IonArpPingThreadId != -1)
            {
                // The ArpPing thread is signalled, stopped with a 2000 ms timeout, and its id
                // reset to -1.
                m_IonArpPingResetEvent.Set();
                Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_IonArpPingThreadId, 2000);
                m_IonArpPingThreadId = -1;
            }

            if (m_TemperatureMgr != null)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Verbose, "Stopping the temperature manager");
                // The temperature and thermal shutdown managers are disposed only when they are
                // non-null. The sensory device manager is shut down through a null-conditional
                // call.
                m_TemperatureMgr.Dispose();
            }

            m_SensoryDeviceMgr?.Shutdown();

            if (m_ThermalShutdownMgr != null)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Verbose, "Stopping the thermal shutdown manager");
                m_ThermalShutdownMgr.Dispose();
            }

            if (m_AndroidMonitorTimer != null)
            {
                // The Android monitor timer is cancelled and cleared if it was created.
                m_AndroidMonitorTimer.CancelTimer();
                m_AndroidMonitorTimer = null;
            }

            // The storage manager singleton is disposed just before the base class shutdown, which
            // runs last.
            Ion.Framework.Core.StorageManager.GetInstance().Dispose();
            base.Shutdown();
        }
    }
}
