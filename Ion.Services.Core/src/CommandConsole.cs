/*
 * Runs a line-based TCP command console on the device. One listener thread per address family
 * accepts a client and asks for a user name and a password that must belong to a power user. It
 * then reads lines and dispatches each one to a handler registered by name. GetInstance creates
 * the singleton and registers it for the network initialized event; the console starts when
 * Enabled is set after that event, or when the event arrives while Enabled is already true. Start
 * rebuilds the command table and listener threads and Stop tears them down. Both threads share one
 * client socket, the cached credentials and a lock, so only one session is served at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;
using Ion.Services.Core.PerceptServices.QrCodeHelper;
using Ion.Services.Media.Common;
using Microsoft.Win32;

namespace Ion.Services.Core
{
    /// <summary>
    /// The console fires these two topics itself: the reload command raises the configuration
    /// reload topic and the error command raises the unmanaged watchdog topic, each with the source
    /// "Console".
    /// </summary>
    [EventPublisher(EventTopicNames.ConfigurationReloadConfiguration)]
    [EventPublisher(EventTopicNames.SystemUnmanagedWatchdog)]
    public class CommandConsole : ICommandConsole, IEventSubscribers
    {
        /// <summary>
        /// Lazily created singleton. GetInstance fills it on the first call made while the console
        /// is available, and the shown code assigns it nowhere else.
        /// </summary>
        private static CommandConsole m_Instance = null;
        /// <summary>
        /// Cached result of DetermineAvailability. It is null until the first GetInstance call,
        /// after which the board checks are not run again, so creating the dev-mode flag file later
        /// does not change the answer for this process.
        /// </summary>
        private static bool? m_Available;

        /// <summary>
        /// Static user-access logger. The console thread records a view entry on it each time an
        /// authenticated session is about to read a line.
        /// </summary>
        private static readonly IUserAccessLogger m_UALogger = IonLogger.GetInstance();

        /// <summary>
        /// Timeout in microseconds for Socket.Poll, so 250000 is a quarter of a second. The
        /// listener loop polls with it so it can re-check the stop flag between waits, and
        /// WaitForData polls with it before each receive.
        /// </summary>
        private static readonly int DefaultListenTimeout = 250000;
        /// <summary>
        /// Default TCP port of the console. ConsoleThread replaces it with the configured override
        /// when running in the emulator or when an override other than -1 is set.
        /// </summary>
        private const int c_CommandConsolePort = 666;
        /// <summary>
        /// Backlog passed to Listen: at most one pending connection is requested to be queued while
        /// the current session holds the lock.
        /// </summary>
        private const int c_ConsoleListenBacklog = 1;
        /// <summary>
        /// Appended to the device serial number and then upper-cased to form the password of the
        /// compressed sysinfo archive. Changing it means new archives open only with the new value.
        /// </summary>
        private readonly Guid m_Salt = new Guid("00000000-0000-0000-0000-000000000000");
        /// <summary>
        /// Instance logger used by the handlers. It is also the target of the internal logs, debug
        /// logs, net log level and user defined logger commands.
        /// </summary>
        private readonly ILogger m_Logger;
        /// <summary>
        /// Created once in Start and handed to ThreadManager for both listener threads; see
        /// ConsoleThreadStop.
        /// </summary>
        private ThreadManagerStopHandler m_ConsoleThreadStopHandler;

        /// <summary>
        /// Fetched when the network initialized event arrives. Authenticate refuses every login
        /// while it is null.
        /// </summary>
        private IAccessControlService m_AccessCtrlSvc;
        /// <summary>
        /// Most recent non-empty line passed to ProcessCommand, whether the command is known or
        /// not. The up-arrow sequence in WaitForData replays it.
        /// </summary>
        private string m_LastCommand;
        /// <summary>
        /// Table from command name to handler. Start rebuilds it and Stop clears it and sets it to
        /// null. Names are matched exactly, because the dictionary uses the default case-sensitive
        /// comparer.
        /// </summary>
        private Dictionary<string, CommandInfo> m_CommandProcessors;
        /// <summary>
        /// Start info of the IPv4 listener thread. ThreadId -1 means no thread was created, and
        /// Stop checks this before stopping the thread.
        /// </summary>
        private ConsoleThreadStartInfo m_ThreadInfo = new ConsoleThreadStartInfo { ThreadId = -1 };
        /// <summary>
        /// Same for the IPv6 listener, which is started only when the system service reports IPv6
        /// support; otherwise its ThreadId stays -1 from construction or from the last Stop.
        /// </summary>
        private ConsoleThreadStartInfo m_ThreadInfoV6 = new ConsoleThreadStartInfo { ThreadId = -1 };
        /// <summary>
        /// Each listener thread takes this lock around accept and the whole client session. An IPv4
        /// client and an IPv6 client therefore never use m_ClientSocket at the same time; the
        /// second one waits until the first session ends.
        /// </summary>
        private readonly object m_IpV4_V6Lock = new();

        /// <summary>
        /// Socket used to communicate with clients.
        /// </summary>
        private Socket m_ClientSocket;
        /// <summary>
        /// Credentials typed by the current client. When both are non-null the session counts as
        /// logged in, and Authenticate returns true without prompting. Logout and every failed
        /// login check reset both to null.
        /// </summary>
        private string m_Username;
        private string m_Password;
        /// <summary>
        /// Directory under the common private store where sysinfo archives are written. Start
        /// resolves and creates it only while this field is still empty, and leaves it empty if the
        /// store directory is unavailable.
        /// </summary>
        private string m_SysInfoStore;
        /// <summary>
        /// Desired state, set through Enabled. The Enabled setter and OnNetworkInitialized start
        /// the console only when this is true.
        /// </summary>
        private bool m_IsEnabled;
        /// <summary>
        /// Set once the network initialized event arrives. Before that, enabling the console only
        /// records the flag.
        /// </summary>
        private bool m_IsNetInitDone;
        /// <summary>
        /// True between a completed Start and the next Stop. Start calls Stop first when it is set,
        /// so threads, sockets and commands are recreated instead of duplicated.
        /// </summary>
        private bool m_IsStarted;
        /// <summary>
        /// System service looked up in each Start. The NAND, thread profiler and diagnostic mode
        /// commands use this reference instead of looking the service up again.
        /// </summary>
        private SystemService m_SysService;
        /// <summary>
        /// Guards the function key simulators. It is raised before a simulation thread is requested
        /// and lowered in that thread's finally block, and both simulator commands refuse to start
        /// while it is set. The repeat loop also reads it so that it can stop early.
        /// </summary>
        private bool m_BCScenarioSimulatorRunning = false;
        /// <summary>
        /// Pool thread id of the running simulation, or -1. Stop and 'bcfksimulator start=false'
        /// stop that thread and reset the id.
        /// </summary>
        private int m_BCScenarioSimulatorThreadId = -1;

        /// <summary>
        /// Static stop flag read by both listener loops, the session loop and ConsoleThreadStop.
        /// Start clears it before creating threads, and Stop sets it before closing their sockets.
        /// </summary>
        private static bool m_CommandConsoleThreadStopped = false;
        /// <summary>
        /// Blocks allocated by fillmemory. Because the list is static and holds them, the blocks
        /// stay alive until freememory clears it.
        /// </summary>
        static readonly List<byte[]> m_MemoryChunks = new();

        #region DllImport

        /// <summary>
        /// Native statistics dump. CmdDumpStats passes it a request code chosen from its argument.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "DumpStats")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern void DumpStats(uint req);

        /// <summary>
        /// Native call without arguments, invoked unchanged by the encstats command.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "ToggleEncStat")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern void ToggleEncStat();

        #endregion

        #region Construction

        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        private CommandConsole()
        {
            m_Logger = IonLogger.GetInstance();
        }

        #endregion

        #region ICommandConsole

        /// <summary>
        /// Returns null on boards where the console is unavailable, so callers must check the
        /// result. Availability is computed on the first call only.
        /// </summary>
        public static ICommandConsole GetInstance()
        {
            if (!m_Available.HasValue)
            {
                m_Available = DetermineAvailability();
            }

            if (!m_Available.Value)
            {
                return null;
            }

            if (null == m_Instance)
            {
                m_Instance = new CommandConsole();
                // The console is no service: its [EventSubscriber] handlers (the network
                // initialized event starts it) are registered here.
                EventManager.GetInstance().Register(m_Instance);
            }

            return m_Instance;
        }

        /// <summary>
        /// The console is unavailable only on Spectra-family BodyCam or Si100 boards that lack the
        /// DevModeEnabled file in the data directory's etc folder. For example, a Spectra BodyCam
        /// without the file evaluates false || false || false and gives false. The same board with
        /// the file, or any board of another family, gives true.
        /// </summary>
        private static bool DetermineAvailability()
        {
            BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Local);
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);

            return family != BoardInfoBoardFamily.Spectra || (type != BoardInfoBoardType.BodyCam && type != BoardInfoBoardType.Si100)
                    || File.Exists(Path.Combine(EnvironmentInfo.GetIonDataDirectory().FullName, "etc", "DevModeEnabled"));
        }

        ///////////////////////////////////////////////////////////////////////////
        public static void Shutdown()
        {
            // end thread
            m_Instance?.Stop();
        }

        /// <summary>
        /// Enable or disable the command console.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_IsEnabled;
            }
            set
            {
                // Acts only on a real change. Enabling before the network is initialized only
                // stores the flag, and OnNetworkInitialized starts the console later. Disabling
                // stops the console only if it was started.
                if (value != m_IsEnabled)
                {
                    m_IsEnabled = value;
                    // When value is true but the network is not ready, the else branch runs and
                    // stops something only if a Start already happened.
                    if (m_IsNetInitDone && m_IsEnabled)
                    {
                        Start();
                    }
                    else if (m_IsStarted)
                    {
                        Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Check if connected.
        /// </summary>
        public bool IsConnected
        {
            // True while a client socket object is held, even if the peer has already gone.
            // AcceptConnection sets the field to null when accepting fails.
            get { return (m_ClientSocket != null); }
        }

        /// <summary>
        /// Builds the command table for this board, then starts one listener thread for IPv4 and,
        /// when supported, one for IPv6. Calling it while started runs Stop first.
        /// </summary>
        public void Start()
        {
            //Stop if already started
            if (m_IsStarted)
            {
                Stop();
            }

            // The board type and the major version decide which body camera commands are
            // registered below.
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);
            BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Local);
            IonVersion version = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Local);

            // The sysinfo directory is resolved once per process and reused when the console
            // restarts.
            if (string.IsNullOrEmpty(m_SysInfoStore))
            {
                DirectoryInfo dir = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid(Constants.CommonStoreId), false);
                if (dir != null)
                {
                    m_SysInfoStore = Path.Combine(dir.FullName, "sysinfo");
                    if (!Directory.Exists(m_SysInfoStore))
                    {
                        Directory.CreateDirectory(m_SysInfoStore);
                    }
                }
            }

            // Looked up on every start. HasNandStats is read from it below, and the NAND, profiler
            // and diagnostic commands use it later.
            m_SysService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;

            // Stop sets the table to null, so a restart needs a new dictionary.
            if (m_CommandProcessors == null)
            {
                m_CommandProcessors = new Dictionary<string, CommandInfo>();
            }

            // The last argument marks a command as public. Only public commands appear in the
            // plain help listing, but every registered command can still be run and shown with
            // 'help NAME'. Registering an existing name replaces the earlier entry.
            RegisterCommand("help", "'help' or 'help [COMMAND]'", "display help information", "This command will display the help summary. Use 'help [COMMAND]' for detailed help on a specific command.", CmdPushMenu, null, true);
            RegisterCommand("quit", "'quit'", "close telnet session", "This command will close this telnet session.", CmdQuit, null, true);
            RegisterCommand("shutdown", "'shutdown'", "shutdown the device", "This command will initiate a device shutdown and reboot.", CmdShutdown, null, true);
            RegisterCommand("powerdown", "'powerdown'", "power down the device", "This command will initiate a device shutdown and will power down the unit.", CmdPowerDown, null, true);
            RegisterCommand("event", "'event [SOURCE]=[value1:value2]'", "trigger an event", "This command will trigger an event. SOURCE can be videoinput_#.roi_#=[on|off;level] or 'videoinput_#=[on|off]' or 'device:#=tampering|connectionlost|connectionrestored' or 'inputpin_#=[on|off]' or 'system=[disk|memory|temp|cpu|serialport|usb|ethernet|led:specific failure information'", CmdEvent, null, true);
            RegisterCommand("deviceinfo", "'deviceinfo'", "display the device information", "This command displays the device software information.", CmdDeviceInfo, null, true);
            RegisterCommand("healthcheck", "'healthcheck'", "display healthcheck information", "This command displays the healthcheck information.", CmdHealthCheck, null, true);
            RegisterCommand("bootloader", "'bootloader <bootloader file>'", "update the bootloader on all board", "This command wiil send the file.", CmdSendBootLoader, null, false);
            RegisterCommand("bootloaderauto", "'bootloader <bootloader file>'", "update the bootloader on all board", "This command wiil send the file.", CmdSendBootLoaderAuto, null, false);
            RegisterCommand("telnet", "'telnet enable=true|false'", "enable or disable the telnet access", "This command enables or disables the telnet access", CmdTelnet, null, false);
            RegisterCommand("restart", "'restart service=[value1'", "Restart a Ion service", "This command restart an Ion service", CmdRestartService, null, false);
            RegisterCommand("watchdog", "'watchdog enable=true|false'", "enable or disable the watchdog", "This command enables or disables the watchdog", CmdWatchdog, null, false);
            RegisterCommand("decoderrestart", "'decoderrestart id=<decoder(1-4)>'", "Restart a video decoder", "Restart a video decoder", CmdDecoderRestart, null, false);
            RegisterCommand("testserver", "'testserver enable=true|false'", "enable or disable the watchdog", "This command enables or disables the test server", CmdTestServer, null, false);
            RegisterCommand("rpcreboot", "'rpcreboot board=<board> cpu=<cpu>'", "Reboot a CPU", "Reboot a CPU via a RPC command", CmdRpcReboot, null, false);
            RegisterCommand("activatelog", "'activatelog module=<module> enable=true|false' [level=<1-100>]", "Enable or disable log of a module", "Enable or disable log of a module", CmdActivateLog, null, false);
            RegisterCommand("changemac", "'netlog <MAC Address>'", "Change the unit MAC", "Change the unit MAC", CmdChangeMAC, null, false);
            RegisterCommand("threadprofiler", "'threadprofiler [enable=true|false] [period=3-20]'", "Activate thread profiling", "Activate thread profiling and/or define sampling period (3*value secs)", CmdThreadProfiler, null, false);
            RegisterCommand("devmode", "'devmode enable=true|false perm(optional)=true|false'", "Enable the dev mode", "Enable the dev mode", CmdDevMode, null, false);
            RegisterCommand("microcreboot", "'microcreboot'", "Reboot Microcontroller", "Reboot Microcontroller", CmdMicroCReboot, null, false);
            RegisterCommand("diagmode", "'diagmode enable=true|false'", "Enable the diagnostic mode", "Enable the diagnostic mode", CmdDiagMode, null, false);
            RegisterCommand("resmon", "'resmon freq=[sec]'", "Change the system monitoring resource frequency", "Change the system monitoring resource frequency", CmdResMon, null, false);
            RegisterCommand("newvideofile", "'newvideofile <full file path>'", "Generate a new file event", "Generate a new file event", CmdNewVideoFile, null, false);
            RegisterCommand("certmode", "'certmode [enable=true|false]'", "Enable the certification mode", "Enable the certification mode", CmdCertMode, null, false);


            RegisterCommand("dumpstats", "'dumpstats'", "dump stats on the system", "This command will dump statistics to the RS-232 console.", CmdDumpStats, null, false);
            RegisterCommand("androidlog", "'androidlog [stop|start|clear]'", "start, stop or clear the android log", "This command will manage the android logs", CmdAndroidLog, null, false);
            RegisterCommand("encstats", "'encstats'", "toggle display of encoder stats", "This command will toggle the display of encoder stats on the console.", CmdToggleEncStat, null, false);
            RegisterCommand("sysinfo", "'sysinfo source=[value1] historic=[value2] category=[value3] console=[true|false] filter=[value4] reset=[true]'", "dump the requested sysinfo to a zip file or to the console", "This command dump the requested sysinfo to a zip file or to the console", CmdSysInfo, null, false);
            RegisterCommand("udlogger", "'udlogger name=logger_name enable=true|false'", "enable or disable a user defined logger", "This command enable or disable a user defined logger", CmdUserDefinedLogger, null, false);
            RegisterCommand("internallogs", "'internallogs enable=true|false'", "enable or disable the internal debug logs", "This command enable or disable the internal debug logs", CmdInternalLogs, null, false);
            RegisterCommand("debuglogs", "'debuglogs enable=true|false'", "enable or disable the debug logs", "This command enable or disable the debug logs", CmdDebugLogs, null, false);
            RegisterCommand("threads", "'threads'", "Displays the status of the threads", "Displays the status of the threads", CmdThreads, null, false);


            RegisterCommand("archiveindex", "'archiveindex'", "Displays a summary of the archive index", "Displays a summary of the content of the archive index", CmdArchiveIndex, null, false);
            RegisterCommand("archiveindexfiles", "'archiveindexfiles'", "Displays the content of the archive index", "Displays the content of the archive index", CmdArchiveIndexFiles, null, false);

            RegisterCommand("cpuload", "'cpuload'", "Get the load of the CPUs", "Get the load of the CPUs", CmdGetCpuLoad, null, false);
            RegisterCommand("assemblies", "'assemblies'", "List current assemblies", "List current assemblies", CmdAssemblies, null, false);

            RegisterCommand("httpstat", "'httpstat'", "Display statistics about the http server", "Display statistics about the http server", CmdHttpStatistics, null, false);

            RegisterCommand("netlog", "'netlog <Verbose|Debug|Info|Warn|Error|Critical>'", "Select the log level of the net logs", "Select the log level of the net logs", CmdNetLog, null, false);
            RegisterCommand("profilerstat", "Service creation statistics", "Service creation statistics", "Service creation statistics", CmdProfilerStat, null, false);
            // The NAND commands exist only when the system service reports NAND statistics.
            if (m_SysService.HasNandStats)
            {
                RegisterCommand("nandstats", "'nandstats'", "Dumps the NAND flash statistics", "Dumps the NAND flash statistics", CmdNandStats, null, false);
                RegisterCommand("nanddump", "'nanddump'", "Read the content of the nand", "Read the content of the nand", CmdNandDump, null, false);
            }
            // The only command registered with the extended handler. That handler also receives
            // the per-session context, so the subscriptions it creates can be removed when the
            // client disconnects.
            RegisterCommand("eventslog", "'events enable=true|false topics=<topics, seperated by comas>'", "Log Events in the console", "Log Events in the console", null, CmdEventsLog, false);
            RegisterCommand("systeminformation", "'systeminformation'", "Display system information", "Display system information", CmdSystemInformation, null, false);

            RegisterCommand("shellwatchdog", "'enable=<true|false>' criticallevel=<level>' warninglevel=<level>", "Activate or not the Shell Watchdog", "Activate or not the Shell Watchdog. Set the critical and warning level",
                            CmdShellWatchdog, null, false);



            RegisterCommand("reload", "'reload [network]'", "simulates holding reset button", "This command simulates holding reset buttom", CmdResetButtonHold, null, false);
            RegisterCommand("error", "'error [client]'", "simulates unmanaged error detection", "This command simulates a detection of an error by the unmanaged wathcdog", CmdWatchdogError, null, false);
            RegisterCommand("silent", "'silent enable=true|false'", "Goto in silent mode", "Goto in silent mode", CmdSilentMode, null, false);
            RegisterCommand("qrscan", "'qrscan'", "Simulate a QR code scan", "Simulate a QR code scan", CmdQrScan, null, false);
            RegisterCommand("ledintensity", "'ledintensity LedId <1-256>'", "Set Led Intensity", "Set Led Intensity", CmdLedIntensity, null, false);

            RegisterCommand("health", "enabled=true|false type=temperature|cpu|batterycurrent condition=nothreat|defcon_5|defcon_4|defcon_3|defcon_2|defcon_1|defcon_0", "Emulate a health condition change", "Emulate a health condition change", CmdHealth, null, false);
            RegisterCommand("temperature", "battery=temperature system=temperature sensor=temperature", "Emulate a temperature change", "Emulate a temperature change", CmdTemperature, null, false);

            RegisterCommand("graphiccrash", "", "Emulate a graphic driver crash", "Emulate a graphic driver crash", CmdGraphicCrash, null, false);
            RegisterCommand("lowvirtualmemory", "level=<level>", "Emulate a low virtual memory condition", "Emulate a low virtual memory condition", CmdLowVirtualMemorySimulation, null, false);
            RegisterCommand("shellcrash", "", "Emulate a crash of the DecoderShell by killing the process", "Emulate a crash of the DecoderShell by killing the process", CmdShellCrashSimulation, null, false);
            RegisterCommand("assetupload", "", "Emulate an asset upload", "Emulate an asset upload", CmdAssetUploadSimulation, null, false);
            RegisterCommand("assetuploadstatus", "details=true|false", "Asset upload status", "Asset upload status", CmdAssetUploadStatus, null, false);

            // The function key simulators are offered only on BodyCam and Si100 boards, the same
            // types DetermineAvailability checks.
            if (type == BoardInfoBoardType.BodyCam || type == BoardInfoBoardType.Si100)
            {
                RegisterCommand("bcfkrepeat", "'id=<scenario>|name=<scenario> count=<number> interval=<ms>'", "Run a function key scenario repeatedly", "Run a function key scenario repeatedly. The interval is the delay in milliseconds between each scenario call.", CmdBCScenarioRepeat, null, false);
                RegisterCommand("bcfksimulator", "'list' | 'id=<scenario> [start=<true|false>]", "Run a scenario emulating the function keys", "List or run a scenario emulating the function keys", CmdBCScenarioSimulator, null, false);
            }
            // Input remapping needs both the BodyCam type and major version 2.
            if (type == BoardInfoBoardType.BodyCam && version.Major == 2)
            {
                RegisterCommand("bcioremap", "'bcioremap <from id [1-5]> <to id [1-5]>'", "Change the ID of the input pins", "Change the ID of the input pins for the bodycam workflow", CmdBcIoRemap, null, false);
            }

            RegisterCommand("fillmemory", "'fillmemory <Percentage Requested>'", "Fill the memory up to the desired percentage", "Allocate memory blocks up until the desired memory percentage is reached", CmdFillMemory, null, false);
            RegisterCommand("freememory", "'freememory'", "Frees the memory filled by fillmemory", "Frees up the memory blocks allocated by fillmemory", CmdFreeMemory, null, false);

            // Must be cleared before the threads are created: a flag left set by a previous Stop
            // would make each new listener loop exit at once.
            m_CommandConsoleThreadStopped = false;

            // One stop handler instance serves every listener thread and every restart.
            if (m_ConsoleThreadStopHandler == null)
            {
                m_ConsoleThreadStopHandler = new ThreadManagerStopHandler(ConsoleThreadStop);
            }
            // A fresh start info is built on each start. Because it is a class, the thread and
            // Stop see the same object, so Stop can close the listening socket the thread created.
            m_ThreadInfo =
                new ConsoleThreadStartInfo()
                {
                    ConsoleObj = this,
                    AddrFamily = AddressFamily.InterNetwork,
                    AnyAddr = IPAddress.Any,
                    ThreadId = -1,
                    ListenSocket = null
                };
            // The id returned by ThreadManager is kept so Stop can stop this thread. The start
            // info is passed as the only thread argument.
            m_ThreadInfo.ThreadId = ThreadManager.GetInstance().CreateThread(
                                        "ConsoleThread",
                                        ConsoleThread,
                                        true,
                                        m_ConsoleThreadStopHandler,
                                        new object[] { m_ThreadInfo });

            // A separate IPv6 listener starts only if the system service exists and reports IPv6
            // support; a missing service counts as no support.
            if (((ServiceManager.GetInstance().GetService("SystemService") as SystemService)?.IsIpV6Supported) ?? false)
            {
                m_ThreadInfoV6 =
                    new ConsoleThreadStartInfo()
                    {
                        ConsoleObj = this,
                        AddrFamily = AddressFamily.InterNetworkV6,
                        AnyAddr = IPAddress.IPv6Any,
                        ThreadId = -1,
                        ListenSocket = null
                    };
                m_ThreadInfoV6.ThreadId = ThreadManager.GetInstance().CreateThread(
                                        "ConsoleThread V6",
                                        ConsoleThread,
                                        true,
                                        m_ConsoleThreadStopHandler,
                                        new object[] { m_ThreadInfoV6 });
            }

            // Marked as started only after the threads are requested, so Enabled and a later Start
            // know to call Stop.
            m_IsStarted = true;
        }

        /// <summary>
        /// Runs when the network initialized event is delivered. It records that sockets can now be
        /// bound, fetches the access control service Authenticate needs, and starts the console if
        /// it is already enabled.
        /// </summary>
        [EventSubscriber(EventTopicNames.SystemOnNetworkInitialized)]
        public void OnNetworkInitialized(object sender, string topicName, EventArgs e)
        {
            m_IsNetInitDone = true;
            m_AccessCtrlSvc = ServiceManager.GetInstance().GetService("AccessControlService") as IAccessControlService;
            if (m_IsEnabled)
            {
                Start();
            }
        }

        /// <summary>
        /// Tears the console down in an order that lets the threads finish. First the simulation is
        /// stopped and the stop flag is set. Then the listening and client sockets are closed so
        /// pending socket calls fail. Only after that are the listener threads stopped. The command
        /// table is dropped last, so Start must run again before any command can be dispatched.
        /// </summary>
        public void Stop()
        {
            m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Information, "Start to stop the Command Console.");

            // A running function key simulation is signalled through its flag, then its pool
            // thread is stopped and its id reset.
            if (m_BCScenarioSimulatorThreadId != -1)
            {
                m_BCScenarioSimulatorRunning = false;
                ThreadManager.GetInstance().StopThread(m_BCScenarioSimulatorThreadId, 1500);
                m_BCScenarioSimulatorThreadId = -1;
            }

            // Set before the sockets are closed, so the failures the threads get from closed
            // sockets arrive after the flag that ConsoleThreadStop and the loops check.
            m_CommandConsoleThreadStopped = true;

            // Closing the listeners and the client makes pending socket calls in the threads fail.
            // A session blocked in WaitForData ends this way instead of polling forever.
            m_ThreadInfo.ListenSocket?.Close();
            m_ThreadInfoV6.ListenSocket?.Close();
            m_ClientSocket?.Close();

            // StopThread runs only for a thread that was created, and the id is reset so a second
            // Stop skips it. The IPv6 thread below is handled the same way.
            if (m_ThreadInfo.ThreadId != -1)
            {
                ThreadManager.GetInstance().StopThread(m_ThreadInfo.ThreadId, 2000);
                m_ThreadInfo.ThreadId = -1;
            }

            if (m_ThreadInfoV6.ThreadId != -1)
            {
                ThreadManager.GetInstance().StopThread(m_ThreadInfoV6.ThreadId, 2000);
                m_ThreadInfoV6.ThreadId = -1;
            }

            // Releases the client socket if the session thread has not already done so, and clears
            // the field.
            CloseConnection();

            // The sockets are already closed. Clearing the references makes a restarted thread
            // create new ones.
            m_ThreadInfo.ListenSocket = null;
            m_ThreadInfoV6.ListenSocket = null;

            if (m_CommandProcessors != null)
            {
                m_CommandProcessors.Clear();
                m_CommandProcessors = null;
            }

            m_IsStarted = false;
            m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Information, "Command Console stopped.");
        }

        /// <summary>
        /// Accept an request for connection on a socket.
        /// </summary>
        ///
        /// <param name="ListenSocket">Socket to accept connection on</param>
        public void AcceptConnection(Socket ListenSocket)
        {
            // Replaces any previous client with the next pending connection. An accepted socket
            // gets a 2000 ms receive timeout and blocking mode, although WaitForData still polls
            // before each receive. On any failure m_ClientSocket ends up null; the console thread
            // sees that through IsConnected and sleeps a second.
            try
            {
                // Only one client socket is tracked, so an older one is closed first.
                if (m_ClientSocket != null)
                {
                    m_ClientSocket.Close();
                    m_ClientSocket = null;
                }
                m_ClientSocket = ListenSocket.Accept();
                m_ClientSocket.ReceiveTimeout = 2000;
                m_ClientSocket.Blocking = true;
            }
            catch (SocketException)
            {
                m_ClientSocket = null;
            }
            catch (ObjectDisposedException)
            {
                m_ClientSocket = null;
            }
            catch (Exception)
            {
                if (m_ClientSocket != null)
                {
                    m_ClientSocket.Close();
                    m_ClientSocket = null;
                }
            }
        }

        /// <summary>
        /// Closes open socket connection.
        /// </summary>
        public void CloseConnection()
        {
            // Shuts down both directions before closing. If Shutdown fails, for example because
            // the peer is already gone, the failure is logged and the socket is still closed and
            // released.
            if (m_ClientSocket != null)
            {
                try
                {
                    m_ClientSocket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Error, string.Format("Command console exception: {0}", ex));
                }
                m_ClientSocket.Close();
                m_ClientSocket = null;
            }
        }

        /// <summary>
        /// Authenticate user(s) over the command console channel.
        /// </summary>
        ///
        /// <returns>Returns True if successful</returns>
        public bool Authenticate()
        {
            // Returns true at once when credentials are cached. Otherwise it prompts for a user
            // name and a masked password. It accepts them only if the access control service knows
            // the user, the stored password matches exactly and the user holds the power user
            // role. Every failure clears both fields, so the console thread prompts again on its
            // next pass.
            bool ret = false;

            if (m_Username == null || m_Password == null)
            {
                SendData("Username: ");
                // WaitForData throws when the client disconnects. That ends the session in
                // ConsoleThread instead of making this method return false.
                m_Username = WaitForData(false);

                if (m_Username != null)
                {
                    SendData("Password: ");
                    m_Password = WaitForData(true);

                    // Without the access control service, which arrives with the network
                    // initialized event, no login can succeed.
                    if (m_Password != null && m_AccessCtrlSvc != null)
                    {
                        // Set early, but each failed check below returns false directly.
                        ret = true;

                        if (!m_AccessCtrlSvc.GetUserByName(m_Username, out string passwd, out var roles))
                        {
                            m_Username = null;
                            m_Password = null;
                            return false;
                        }

                        // Case-sensitive comparison with the stored password; any difference
                        // rejects the login.
                        if (string.Compare(passwd, m_Password, false) != 0)
                        {
                            m_Username = null;
                            m_Password = null;
                            return false;
                        }
                        IonPrincipal ionPrincipal = new IonPrincipal(new System.Security.Principal.GenericIdentity(m_Username), roles);
                        // Knowing the password is not enough: only users in the power user role
                        // get a session.
                        if (!ionPrincipal.IsInRole((byte)IonRole.Poweruser))
                        {
                            m_Username = null;
                            m_Password = null;
                            return false;
                        }

                        // The principal is set on the listener thread, which also runs the command
                        // handlers, so they run under the logged-in identity.
                        System.Threading.Thread.CurrentPrincipal = ionPrincipal;
                        // First prompt after login; later prompts come from ProcessCommand.
                        Prompt();
                    }
                    else
                    {
                        m_Username = null;
                        m_Password = null;
                    }
                }
            }
            else
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Clears console user status (force a new login).
        /// </summary>
        public void Logout()
        {
            // Called when a session ends, so the next client must log in. Authenticate treats null
            // in either field as not logged in.
            m_Username = null;
            m_Password = null;
        }

        #endregion

        #region Private

        /// <summary>
        /// Process LOCAL commands.
        /// </summary>
        ///
        /// <param name="command">Remote command</param>
        private void ProcessCommand(string command, ConsoleClientContext clientCtx)
        {
            // Splits the line at spaces. The first word selects the handler, and the rest is
            // rejoined into one argument, or null when there is no rest. For example, "help  quit"
            // splits into help, an empty part and quit; the rest rejoins to " quit ", which is
            // trimmed to "quit". An empty line only reprompts.
            if (command != string.Empty)
            {
                // Stored before the lookup, so even an unknown command is offered again by the
                // up-arrow key.
                m_LastCommand = command;

                // Command has optional arguments
                string[] parts = command.Split(' ');
                string arg = null;
                if (parts.Length > 1)
                {
                    StringBuilder sb = new ();
                    for (uint i = 1; i < parts.Length; i++)
                    {
                        sb.Append(parts[i]);
                        sb.Append(' ');
                    }
                    arg = sb.ToString().Trim();
                }


                // The lookup is case-sensitive, so 'Help' is an unknown command.
                if (m_CommandProcessors.TryGetValue(parts[0], out CommandInfo info))
                {
                    try
                    {

                        // The extended handler wins when both are set; it also gets the session
                        // context.
                        if (info.CommandProcExt != null)
                        {
                            info.CommandProcExt(arg, m_ClientSocket, clientCtx);
                        }
                        else
                        {
                            info.CommandProc?.Invoke(arg, m_ClientSocket);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception from a handler, including one caused by a missing or
                        // malformed argument, is logged here. The session then continues with a
                        // new prompt.
                        m_Logger.Log(TraceModule.CommandConsole, e);
                    }
                }
                else if (m_ClientSocket != null && m_ClientSocket.Connected)
                {
                    // Unknown names are reported only while the client is still connected.
                    m_ClientSocket.Send(Encoding.UTF8.GetBytes("Unknown command: " + command + "\r\n"));
                }
            }
            Prompt();
        }

        private void RegisterCommand(string name, string usage, string description, string detail, Action<string, Socket> method, Action<string, Socket, ConsoleClientContext> methodExt, bool publicCommand)
        {
            // Entries without a name or without any handler are skipped silently. The indexer
            // overwrites an existing name instead of throwing, which lets Start register the same
            // commands again after a restart.
            if (name != null && (method != null || methodExt != null))
            {
                m_CommandProcessors[name] = new CommandInfo()
                {
                    Usage = usage,
                    Description = description,
                    Details = detail,
                    CommandProc = method,
                    CommandProcExt = methodExt,
                    Public = publicCommand
                };
            }
        }

        /// <summary>
        /// Sends a line to the client.
        /// </summary>
        ///
        /// <param name="data">This line to send</param>
        private void SendData(string data)
        {
            // Drops the text silently when no client is connected.
            if (m_ClientSocket != null && m_ClientSocket.Connected)
                m_ClientSocket.Send(Encoding.UTF8.GetBytes(data));

        }

        /// <summary>
        /// Sends a line to the client of size defined.
        /// </summary>
        ///
        /// <param name="data">This line to send</param>
        /// <param name="size">Size of the line in bytes</param>
        private void SendData(byte[] data, int size)
        {
            // Raw send without a connection check. Only WaitForData uses it, for echo and erase
            // sequences.
            m_ClientSocket.Send(data, size, SocketFlags.None);
        }

        /// <summary>
        /// Wait and read DATA from the client.
        /// </summary>
        ///
        /// <param name="isPassword">If True take stars ('*') for chars instead of because password.</param>
        ///
        /// <returns>Returns data as string</returns>
        private string WaitForData(bool isPassword)
        {
            // Reads one line from the client a few bytes at a time. It handles backspace, up-arrow
            // recall and password masking itself, and returns the line once a carriage return
            // arrives. The loop ends only with a line or with an exception: a closed connection
            // raises InvalidOperationException, and socket errors other than timeouts propagate.
            // lastChar counts the bytes collected so far in charString.
            int lastChar = 0;
            string data = null;
            // Each receive takes at most four bytes, so a three-byte arrow sequence fits in one
            // read when the client sends it at once.
            byte[] buf = new byte[4];
            // Scratch buffer for the short echo and erase sequences sent back to the client.
            byte[] send = new byte[4];
            // Line buffer of 1024 bytes; see the wrap check below.
            byte[] charString = new byte[1024];
            // Only these printable ASCII characters are kept, plus carriage return, backspace and
            // escape. Any other byte, such as a line feed, a tab or a non-ASCII byte, is dropped.
            string validChar = "abcdefghijklmnopqrstuvwxyz ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890~`!@#$%^&*()-_=+{[}]\\|;:'\"<,>.?/";
            bool received = false;
            while (!received)
            {
                int count;
                try
                {
                    // Poll the socket with workaround to avoid SocketException of type 10060 / 10035
                    if (!m_ClientSocket.Poll(DefaultListenTimeout, SelectMode.SelectRead))
                        continue;

                    // Runs only after Poll has reported readable data.
                    count = m_ClientSocket.Receive(buf, 0, buf.Length, SocketFlags.None);
                }
                catch (SocketException se) when (se.ErrorCode == (int)SocketError.TimedOut || se.ErrorCode == (int)SocketError.WouldBlock)
                {
                    //workaround for 10060 / 10035 exception
                    continue;
                }

                // A readable socket that returns zero bytes has been closed by the peer. The
                // exception ends the session in ConsoleThread.
                if (count <= 0)
                    throw new InvalidOperationException("Telnet connection closed by remote client.");

                // If this read could reach the end of the buffer, collection restarts at index 0
                // and overwrites what was typed. For example, with 1022 bytes collected and 2 more
                // received, 1024 is not below 1024, so lastChar resets to 0.
                if (lastChar + count >= charString.Length)
                {
                    lastChar = 0;
                }

                for (int i = 0; i < count; i++)
                {
                    // Each received byte is tested against the accepted set; a rejected byte is
                    // skipped.
                    if (buf[i] == 0x0d || buf[i] == 0x08 || buf[i] == 0x1b || validChar.IndexOf((char)buf[i]) >= 0)
                    {
                        // Backspace removes the last collected byte, if there is one, and sends a
                        // space and then a backspace to the client.
                        if (buf[i] == 0x08) //backspace
                        {
                            if (lastChar > 0)
                            {
                                lastChar--;
                                send[0] = 0x20;
                                send[1] = 0x08; //space, backspace
                                SendData(send, 2);
                            }
                        }
                        else if (buf[i] == 0x0d)
                        {
                            // Carriage return completes the line. The for loop still processes the
                            // rest of this read before the while loop exits.
                            received = true;
                        }
                        else if (count - i >= 3
                                 && buf[i] == 0x1b && buf[i + 1] == 0x5b && buf[i + 2] == 0x41) //up key
                        {
                            // Up arrow, received as ESC [ A within one read: the typed text is
                            // erased on the client and replaced with m_LastCommand.
                            i += 3;
                            //delete all characters from the terminal
                            while (lastChar > 0)
                            {
                                lastChar--;
                                send[0] = 0x08;
                                send[1] = 0x20;
                                send[2] = 0x08;
                                SendData(send, 3);
                            }

                            //respond with last succesful command
                            if (m_LastCommand != null)
                            {
                                // The erase loop above brought lastChar back to 0, so the last
                                // command is copied to the start of the buffer and echoed to the
                                // client.
                                byte[] last = Encoding.UTF8.GetBytes(m_LastCommand);
                                Buffer.BlockCopy(last, 0, charString, 0, last.Length);
                                lastChar += last.Length;
                                SendData(m_LastCommand);
                            }
                        }
                        else if (buf[i] != 0x1b)
                        {
                            // Escape bytes that are not part of an up-arrow sequence fall through
                            // every branch and are discarded. Any other accepted byte is appended.
                            charString[lastChar] = buf[i];
                            lastChar++;

                            //if password protected, echo back stars
                            if (isPassword)
                            {
                                // When reading a password, a backspace and a '*' are sent after
                                // each stored character.
                                send[0] = 0x08;
                                send[1] = 0x2a;
                                SendData(send, 2);
                            }
                        }
                    }
                }
            }

            if (received)
            {
                // The collected bytes are decoded as ASCII, which keeps them intact because only
                // ASCII bytes were accepted, and any CR or LF is trimmed.
                data = Encoding.ASCII.GetString(charString, 0, lastChar);
                data = data.Trim(new char[] { '\r', '\n' });
            }
            return data;
        }

        /// <summary>
        /// Display the PROMPT message on the current socket.
        /// </summary>
        private void Prompt()
        {
            // The prompt is skipped when the client socket is gone or closed, for example after
            // quit.
            if (m_ClientSocket != null && m_ClientSocket.Connected)
                m_ClientSocket.Send(Encoding.UTF8.GetBytes("#> "));
        }

        /// <summary>
        /// Display the WELCOME message on the current socket.
        /// </summary>
        private void Welcome()
        {
            // Greets the client with the OEM name from board info. It is called once per accepted
            // connection, before the login prompt, and unlike Prompt it does not check the
            // connection first.
            BoardInfoString manufacturerName = new();
            BoardInfoWrapper.GetOemName(ref manufacturerName);
            m_ClientSocket.Send(Encoding.UTF8.GetBytes("*************************************************************\r\n"));
            m_ClientSocket.Send(Encoding.UTF8.GetBytes(string.Format("          Welcome to the {0} command console.            \r\n", manufacturerName.ToString())));
            m_ClientSocket.Send(Encoding.UTF8.GetBytes("          (type 'help' for more info)                        \r\n"));
            m_ClientSocket.Send(Encoding.UTF8.GetBytes("-------------------------------------------------------------\r\n"));
        }

        /// <summary>
        /// Display the help menu.
        /// </summary>
        ///
        /// <param name="arg">Unused command argument</param>
        /// <param name="s">Current socket</param>
        private void CmdPushMenu(string arg, Socket s)
        {
            // General help
            if (arg == null)
            {
                // Without an argument, lists only the commands registered as public, in the
                // dictionary's enumeration order. With an argument, shows usage and details for
                // that exact name, whether public or not.
                s.Send(Encoding.UTF8.GetBytes("Syntax:  [COMMAND] [ARGS]                                    \r\n"));
                s.Send(Encoding.UTF8.GetBytes("                                                             \r\n"));
                foreach (KeyValuePair<string, CommandInfo> cmd in m_CommandProcessors)
                {
                    if (cmd.Value.Public)
                    {
                        s.Send(Encoding.UTF8.GetBytes("      " + cmd.Key + " (" + cmd.Value.Usage + ") - " + cmd.Value.Description + "\r\n"));
                    }
                }
                s.Send(Encoding.UTF8.GetBytes("                                                             \r\n"));
            }
            else
            {
                if (m_CommandProcessors.ContainsKey(arg))
                {
                    s.Send(Encoding.UTF8.GetBytes("Syntax:  " + m_CommandProcessors[arg].Usage + "\r\n"));
                    s.Send(Encoding.UTF8.GetBytes("                                                             \r\n"));
                    s.Send(Encoding.UTF8.GetBytes(m_CommandProcessors[arg].Details + "\r\n"));
                    s.Send(Encoding.UTF8.GetBytes("                                                             \r\n"));
                }
                else
                {
                    s.Send(Encoding.UTF8.GetBytes("Unknown command: " + arg + "\r\n"));
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Close the current socket.
        /// </summary>
        ///
        /// <param name="arg">Unused command argument</param>
        /// <param name="s">Current socket</param>
        private void CmdQuit(string arg, Socket s)
        {
            // Only closes the socket. ProcessCommand's Prompt then finds it disconnected, and the
            // session ends when the console thread's next read on the closed socket throws and is
            // caught there.
            s.Close();
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Shutdown the device.
        /// </summary>
        ///
        /// <param name="arg">Unused command argument</param>
        /// <param name="s">Current socket</param>
        private void CmdShutdown(string arg, Socket s)
        {
            // The message is sent before the reboot is requested, because the socket is closed
            // afterwards.
            s.Send(Encoding.UTF8.GetBytes("Rebooting device ......\r\n"));

            // An optional 'safe=true' creates a marker file named safe in the base directory
            // before rebooting, and 'safe=false' deletes it. Other arguments are ignored. For
            // example, 'shutdown safe=true' splits into safe and true and creates the file.
            if (arg != null)
            {
                string[] subArg = arg.Split('=');
                if (subArg.Length >= 2 && string.Compare(subArg[0], "safe", true) == 0
                    && bool.TryParse(subArg[1], out bool safe))
                {
                    string safeFile = Path.Combine(EnvironmentInfo.GetBaseDirectory().FullName, "safe");
                    if (safe)
                    {
                        File.CreateText(safeFile);
                    }
                    else if (File.Exists(safeFile))
                    {
                        File.Delete(safeFile);
                    }
                }
            }
            m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Notice, "Command console rebooting System.");

            // The system service's reboot path is used when the service is available; without it,
            // a delayed reboot is requested directly with 100.
            SystemService svc = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
            if (svc != null)
            {
                svc.Reboot(0, RebootInfo.CommandConsole);
            }
            else
            {
                SystemReboot.DelayedReboot(100, RebootInfo.CommandConsole);
            }

            s.Close(); // We don't care about the Telnet session anymore.
        }

        private void CmdPowerDown(string arg, Socket s)
        {
            s.Send(Encoding.UTF8.GetBytes("Powering down device ...\r\n"));
            m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Notice, "Command console is powering down the system.");
            // Unlike shutdown, this calls SystemReboot.Reboot directly with true as its first
            // argument, where certmode passes false.
            SystemReboot.Reboot(true, RebootInfo.CommandConsole);
            s.Close(); // We don't care about the Telnet session anymore.
        }

        /// <summary>
        /// Control the Android Log.
        /// </summary>
        /// <param name="arg">start|stop|clear</param>
        /// <param name="s">Current socket</param>
        private void CmdAndroidLog(string arg, Socket s)
        {
            // Matches by prefix, so 'start' and 'start perm' both start the log; 'perm' anywhere
            // in a start argument adds the perm flag. Unknown words and a missing argument do
            // nothing, and no reply is written.
            if (arg != null)
            {
                EventManagerArgs es = new ("");
                if (arg.StartsWith("start"))
                {
                    if (arg.Contains("perm"))
                    {
                        es["perm"] = true;
                    }
                    EventManager.GetInstance().Fire("System", EventTopicNames.SystemStartAndroidLog, es);
                }
                else if (arg.StartsWith("stop"))
                {
                    EventManager.GetInstance().Fire("System", EventTopicNames.SystemStopAndroidLog, es);
                }
                else if (arg.StartsWith("clear"))
                {
                    EventManager.GetInstance().Fire("System", EventTopicNames.SystemClearAndroidLog, es);
                }
            }
        }

        /// <summary>
        /// Pushes bogus events towards Ion services.
        /// </summary>
        ///
        /// <param name="arg">Event to push in string format</param>
        /// <param name="s">Current socket</param>
        private void CmdEvent(string arg, Socket s)
        {
            // Splits on '=', ':', '.' and ';' at once, so the position of each part decides its
            // meaning; commas are kept and split later. If a part the code indexes is missing, the
            // resulting exception is logged by ProcessCommand.
            string[] args = arg.Split('=', ':', '.', ';');

            if (args.Length >= 2)
            {
                if (args[0].StartsWith("videoinput_"))
                {
                    // ROI motion. The last part is 'on,LEVEL' or 'off,LEVEL'; a bad number or
                    // state returns silently without firing.
                    if (arg.Contains("roi_"))
                    {
                        int boardId = 0;
                        int levelValue;
                        string eventValue;
                        int videoInput;
                        int roiId;
                        // Four parts means a board id was given. 'videoinput_2:1.roi_3=on,40'
                        // gives videoinput_2, 1, roi_3 and on,40, that is input 2 on board 1, ROI
                        // 3, level 40, state on.
                        if (args.Length == 4)
                        {
                            if (!int.TryParse(args[2].Split('_')[1], out roiId))
                            {
                                return;
                            }

                            if (!int.TryParse(args[0].Split('_')[1], out videoInput))
                            {
                                return;
                            }

                            if (!int.TryParse(args[1], out boardId))
                            {
                                return;
                            }

                            var parts = args[3].Split(',');
                            if (!int.TryParse(parts[1], out levelValue))
                            {
                                return;
                            }

                            if (parts[0] != "on" && parts[0] != "off")
                            {
                                return;
                            }

                            eventValue = parts[0];
                        }
                        else
                        {
                            // Three parts, with the board left at 0. 'videoinput_1.roi_2=off,0'
                            // gives videoinput_1, roi_2 and off,0.
                            if (!int.TryParse(args[1].Split('_')[1], out roiId))
                            {
                                return;
                            }

                            if (!int.TryParse(args[0].Split('_')[1], out videoInput))
                            {
                                return;
                            }

                            var parts = args[2].Split(',');
                            if (!int.TryParse(parts[1], out levelValue))
                            {
                                return;
                            }

                            if (parts[0] != "on" && parts[0] != "off")
                            {
                                return;
                            }

                            eventValue = parts[0];
                        }

                        // Input and ROI numbers are typed 1-based and sent 0-based: input 2 and
                        // ROI 3 on board 1 give the source board_1/videoinput_1/roi_2.
                        EventManagerArgs e = new ("board_" + boardId + "/videoinput_" + (videoInput - 1) + "/roi_" + (roiId - 1));
                        e.Args.Add(EventArgsNames.Level, levelValue);
                        e.Args.Add(EventArgsNames.Motion, eventValue);
                        EventManager.GetInstance().Fire("VideoInput", EventTopicNames.VideoInputMotionEventInternal, e);
                    }
                    else
                    {
                        // Video signal. A third part is folded back with ':', so
                        // 'videoinput_1:0=on' fires with source 'videoinput_1:0' and state 'on'.
                        if (args.Length > 2)
                        {
                            args[0] = args[0] + ":" + args[1];
                            args[1] = args[2];
                        }
                        EventManagerArgs a = new (args[0]);
                        a.Args.Add(EventArgsNames.State, args[1]);
                        EventManager.GetInstance().Fire("VideoInput", EventTopicNames.VideoInputVideoSignal, a);
                    }
                }
                // This check is independent of the one above. Board sources fire the same video
                // signal topic, with the same folding of a third part.
                if (args[0].StartsWith("board"))
                {
                    if (args.Length > 2)
                    {
                        args[0] = args[0] + ":" + args[1];
                        args[1] = args[2];
                    }
                    EventManagerArgs a = new (args[0]);
                    a.Args.Add(EventArgsNames.State, args[1]);
                    EventManager.GetInstance().Fire("VideoInput", EventTopicNames.VideoInputVideoSignal, a);
                }
                // Input pin state change. For example, 'inputpin_3=on' fires with source
                // inputpin_3 and state on. The else-if chain that follows belongs to this check.
                if (args[0].StartsWith("inputpin"))
                {
                    if (args.Length > 2)
                    {
                        args[0] = args[0] + ":" + args[1];
                        args[1] = args[2];
                    }
                    EventManagerArgs a = new (args[0]);
                    a.Args.Add(EventArgsNames.State, args[1]);
                    EventManager.GetInstance().Fire("InputPin", EventTopicNames.InputPinStateChangeInternal, a);
                }
                else if (args[0].StartsWith("system"))
                {
                    // 'system=memory:80' sends the value 80 as a low memory event, and
                    // 'system=temp:80' sends it as a temperature error. Convert.ToInt32 throws on
                    // text that is not a number.
                    if (args[1] == "memory")
                    {
                        EventManagerArgs args2 = new (args[0]);
                        args2.Args.Add(EventArgsNames.Value, Convert.ToInt32(args[2]));
                        EventManager.GetInstance().Fire("System", "System/OnLowMemory", args2);
                    }
                    else if (args[1] == "temp")
                    {
                        EventManagerArgs args2 = new (args[0]);
                        args2.Args.Add(EventArgsNames.Value, Convert.ToInt32(args[2]));
                        EventManager.GetInstance().Fire("System", "System/OnTemperatureError", args2);
                    }
                    else
                    {
                        // Any other word must be a SystemFailure member name in exact case, and
                        // the third part is passed as info.
                        EventManagerArgs args2 = new (args[0]);
                        args2.Args.Add(EventArgsNames.Type, (int)Enum.Parse(typeof(SystemFailure), args[1]));
                        args2.Args.Add("info", args[2]);
                        EventManager.GetInstance().Fire("System", "System/SystemFailure", args2);
                    }
                }
                else if (args[0].StartsWith("device"))
                {
                    EventManagerArgs ev = new (args[0] + ":" + args[1]); // This is purposely *NOT* :1 to be able to raise an event from any serial port.
                    // 'device:2=tampering' fires a tampering event for device:2. connectionlost
                    // and connectionrestored fire the connection state off and on; any other word
                    // fires nothing.
                    if (args[2] == "tampering")
                    {
                        ev.Args.Add(EventArgsNames.State, bool.TrueString);
                        EventManager.GetInstance().Fire("DeviceManagerService", "Devices/TamperingTriggered", ev);
                    }
                    else if (args[2] == "connectionlost")
                    {
                        ev.Args.Add("connectionState", "off");
                        EventManager.GetInstance().Fire("DeviceManagerService", "Devices/SimpleConnectionStateChanged", ev);
                    }
                    else if (args[2] == "connectionrestored")
                    {
                        ev.Args.Add("connectionState", "on");
                        EventManager.GetInstance().Fire("DeviceManagerService", "Devices/SimpleConnectionStateChanged", ev);
                    }
                }
            }
        }

        private void CmdDumpStats(string arg, Socket s)
        {
            // No argument, or any word other than the four below, sends 0; 'cap', 'load', 'level'
            // and 'video' select 1 to 4 in that order. Nothing is written to this socket here.
            uint dump = 0;

            if (arg != null)
            {
                if ("cap".CompareTo(arg) == 0)
                {
                    dump = 1;
                }
                else if ("load".CompareTo(arg) == 0)
                {
                    dump = 2;
                }
                else if ("level".CompareTo(arg) == 0)
                {
                    dump = 3;
                }
                else if ("video".CompareTo(arg) == 0)
                {
                    dump = 4;
                }
            }
            DumpStats(dump);
        }

        /// <summary>
        /// Activate or stop encorder stats.
        /// </summary>
        /// <param name="arg">Not used</param>
        /// <param name="s">Not used</param>
        private void CmdToggleEncStat(string arg, Socket s)
        {
            // We just ignore parameters here.
            ToggleEncStat();
        }

        /// <summary>
        /// Sends the specified bootloader
        /// </summary>
        /// <param name="arg">Bootloader file path</param>
        /// <param name="s">Not used</param>
        private void CmdSendBootLoader(string arg, Socket s)
        {
            try
            {
                // The argument is passed as the file path. A missing system service or any update
                // error lands in the catch and is reported together with the path.
                int count = (ServiceManager.GetInstance().GetService("SystemService") as SystemService).UpdateBootLoader(arg);

                s.Send(Encoding.UTF8.GetBytes("Bootloader updated on " + count.ToString() + "cards \r\n"));
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes("Unable to process bootloader update command for file " + arg + "\r\n"));
            }
        }

        /// <summary>
        /// Sends the correct bootloader (automatically detected)
        /// </summary>
        /// <param name="arg">Not used</param>
        /// <param name="s">Not used</param>
        private void CmdSendBootLoaderAuto(string arg, Socket s)
        {
            try
            {
                // Same as bootloader, but lets the system service choose the file; the reply
                // reports how many cards were updated.
                int count = (ServiceManager.GetInstance().GetService("SystemService") as SystemService).UpdateBootLoader();
                s.Send(Encoding.UTF8.GetBytes("Bootloader updated on " + count.ToString() + "cards \r\n"));
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes("Unable to process bootloader update command \r\n"));
            }
        }

        /// <summary>
        /// Enable or disable a user defined logger.
        /// </summary>
        /// <example>
        /// To enable it : udlogger name=logger_name enable=true
        /// </example>
        /// <param name="arg">User defined string with parameters</param>
        /// <param name="s">Not used</param>
        private void CmdUserDefinedLogger(string arg, Socket s)
        {
            // Each space-separated word of the form key=value is read, with keys compared in lower
            // case, and later words win. enable defaults to false, so 'udlogger name=x' without
            // enable disables logger x; without a name nothing changes.
            string[] args = arg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0)
            {
                return;
            }

            bool enable = false;
            string name = null;
            foreach (string subArg in args)
            {
                string[] parts = subArg.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 2)
                {
                    switch (parts[0].ToLower())
                    {
                        case "enable":
                            bool.TryParse(parts[1], out enable);
                            break;
                        case "name":
                            name = parts[1];
                            break;
                    }
                }
            }
            if(name != null)
                m_Logger.SetUserDefinedLoggerStatus(name, enable);
        }

        /// <summary>
        /// Function to dump some device information to systat (includes SW version)
        /// </summary>
        /// <param name="arg">Information format</param>
        /// <param name="s">Current socket to write to</param>
        private void CmdDeviceInfo(string arg, Socket s)
        {
            // Gathers the product, option and serial strings from board info, the MAC address
            // reported by the system service when that service is present, and the firmware
            // version, then sends them in one block. A manufacturer firmware version is added only
            // on devices with local storage whose support file contains an MP element with a
            // version attribute.
            StringBuilder builder = new ();

            BoardInfoString serialNumber = new();
            BoardInfoString productName = new();
            BoardInfoString productOptionName = new();
            BoardInfoMacAddress macAddress = new();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoWrapper.GetLocalBoardId(), ref serialNumber);
            BoardInfoWrapper.GetProductName(ref productName);
            _ = BoardInfoWrapper.GetProductOptionName(ref productOptionName);           
            IonVersion version = BoardInfoWrapper.GetFirmwareVersion();
            BoardInfoWrapper.GetMacAddress(BoardInfoBoard.First, BoardInfoCpu.Local, BoardInfoNetIf.First, ref macAddress);
            
            builder.AppendLine(string.Format("Product name = {0}", productName.ToString()));
            builder.AppendLine(string.Format("Option name = {0}", productOptionName.ToString()));
            builder.AppendLine(string.Format("SerialNumber = {0}", serialNumber.ToString()));

            SystemService systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
            if (systemService != null)
            {                
                builder.AppendLine(string.Format("Mac Address = {0}", systemService.MacAddress));
            }
            builder.AppendLine(string.Format("Firmware Version = {0}", version.ToString()));

            if (EnvironmentInfo.IsLocalStoragePresent() &&  File.Exists(EnvironmentInfo.GetSupportFilePath()))
            {
                Version manufacturerFwVersion;
                using (var file = File.OpenRead(EnvironmentInfo.GetSupportFilePath()))
                {
                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        // The support file is read through SafeXmlReader. Any parse or format
                        // failure is swallowed, and the manufacturer line is left out.
                        doc.LoadXml(SafeXmlReader.ReadXmlContent(file));
                        XmlNode packagesNode = doc.SelectSingleNode("//packages");
                        // The '//MP' path searches the whole document, not just below the packages
                        // node; both nodes must still be found.
                        XmlNode mpNode = packagesNode.SelectSingleNode("//MP");
                        if (packagesNode != null && mpNode != null)
                        {
                            XmlAttribute attr = mpNode.Attributes["version"];
                            if (attr != null)
                            {
                                // Version throws on a malformed attribute, and the empty catch
                                // turns that into a missing line.
                                manufacturerFwVersion = new Version(attr.Value);
                                builder.AppendLine(string.Format("Manufacturer Firmware Version = {0}", manufacturerFwVersion.ToString()));
                            }
                        }
                    }
                    catch 
                    {                        
                    }
                }
            }
            s.Send(Encoding.UTF8.GetBytes(builder.ToString()));
        }

        /// <summary>
        /// print healthcheck monitoring stats
        /// </summary>
        private void CmdHealthCheck(string arg, Socket s)
        {
            // The health check data is written to an in-memory stream, which is rewound after the
            // flush, read back as text and sent. Disposing the writer at the end also disposes the
            // stream.
            MemoryStream stream = new MemoryStream();
            using (StreamWriter writer = new StreamWriter(stream))
            {
                HealthCheckManager.GetInstance().ExportHealthCheckInformation(writer);
                writer.Flush();
                stream.Seek(0, SeekOrigin.Begin);
                s.Send(Encoding.UTF8.GetBytes(new StreamReader(stream).ReadToEnd()));
            }
        }

        private void CmdThreads(string arg, Socket s)
        {
            // On platforms whose newline is a bare LF, each LF is widened to CRLF so that a
            // terminal client moves to a new line; elsewhere the text is sent unchanged.
            var threadsMessage = ThreadManager.GetInstance().ToString();
            if (Environment.NewLine.CompareTo("\n") == 0)
            {
                threadsMessage = threadsMessage.Replace(Environment.NewLine, "\r\n");
            }
            s.Send(Encoding.UTF8.GetBytes(threadsMessage));
        }

        /// <summary>
        /// Enable or disable the telnet access
        /// </summary>
        /// <param name="arg">True= enable telnet, False= disabled</param>
        private void CmdTelnet(string arg, Socket s)
        {
            // Replies that the command is unsupported, and does so only when the value after '='
            // or ':' parses as a boolean; any other input produces no output.
            string[] args = arg.Split('=', ':');
            if (args.Length >= 2)
            {
                if (bool.TryParse(args[1], out _))
                {
                    s.Send(Encoding.UTF8.GetBytes("Command not supported on this platform\r\n"));
                }
            }
        }

        /// <summary>
        /// Enable or disable the internal debug logs
        /// </summary>
        /// <param name="arg">True= enable, False= disable</param>
        private void CmdInternalLogs(string arg, Socket s)
        {
            // A value that does not parse gets the 'not supported' reply instead of a parse error;
            // 'internallogs enable=true' turns the internal logs on.
            string[] args = arg.Split('=', ':');
            if (args.Length >= 2)
            {
                if (!bool.TryParse(args[1], out bool state))
                {
                    s.Send(Encoding.UTF8.GetBytes("Command not supported on this platform\r\n"));
                }
                else
                {
                    if (state)
                    {
                        m_Logger.ActivateInternalLogs = true;
                    }
                    else
                    {
                        m_Logger.ActivateInternalLogs = false;
                    }
                }
            }
        }

        /// <summary>
        /// Enable or disable the debug logs
        /// </summary>
        /// <param name="arg">True= enable, False= disable</param>
        private void CmdDebugLogs(string arg, Socket s)
        {
            // true forces the volatile trace level to Debug. false restores the level from
            // configuration, not a previously saved value.
            string[] args = arg.Split('=', ':');
            if (args.Length >= 2)
            {
                if (!bool.TryParse(args[1], out bool state))
                {
                    s.Send(Encoding.UTF8.GetBytes("Command not supported on this platform\r\n"));
                }
                else
                {
                    if (state)
                    {
                        m_Logger.TraceVolatileLevel = TraceLevel.Debug;
                    }
                    else
                    {
                        m_Logger.TraceVolatileLevel = ConfigurationSettings.GetInstance().TraceVolatileLevel;
                    }
                }
            }
        }

        private void CmdRestartService(string arg, Socket s)
        {
            // The text after the first '=' names the service, as in 'restart service=NAME'; the
            // key before it is not checked.
            string[] args = arg.Split('=');
            if (args.Length >= 2)
            {
                ServiceManager.GetInstance().RestartService(args[1]);
            }
        }

        /// <summary>
        /// Enable or disable the watchdog
        /// </summary>
        /// <param name="arg">True= enable, False= disable</param>
        private void CmdWatchdog(string arg, Socket s)
        {
            // Starts or stops the watchdog through its init script. A value that is not a boolean
            // is ignored without a reply.
            string[] args = arg.Split('=', ':');
            if (args.Length >= 2)
            {
                if (bool.TryParse(args[1], out bool val))
                {
                    if (val)
                    {
                        s.Send(Encoding.UTF8.GetBytes("Enabling Watchdog\r\n"));
                        LinuxHelper.ExecuteLinuxCommand("/etc/init.d/99Watchdog start");
                    }
                    else
                    {
                        s.Send(Encoding.UTF8.GetBytes("Disabling Watchdog\r\n"));
                        LinuxHelper.ExecuteLinuxCommand("/etc/init.d/99Watchdog stop");
                    }
                }
            }
        }

        /// <summary>
        /// Simulate pressing the hardware reset button
        /// </summary>
        /// <param name="arg">network or nothing</param>
        private void CmdResetButtonHold(string arg, Socket s)
        {
            // Fires a configuration reload as the reset button would. network is 'on' only when
            // the argument is exactly 'network'; otherwise it is 'off'.
            EventManagerArgs e = new ("Console");
            string networkState = "off";
            if (arg != null && "network" == arg)
                networkState = "on";
            e["network"] = networkState;
            EventManager.GetInstance().Fire("Console", EventTopicNames.ConfigurationReloadConfiguration, e);
        }

        /// <summary>
        /// Simulate an unmanaged watchdog error
        /// </summary>
        /// <param name="arg">client or nothing</param>
        private void CmdWatchdogError(string arg, Socket s)
        {
            // Passes the argument as the client value, or an empty string when there is none, on
            // the unmanaged watchdog topic.
            EventManagerArgs e = new ("Console");
            string val = string.Empty;
            if (arg != null)
                val = arg;
            e["client"] = val;
            EventManager.GetInstance().Fire("Console", EventTopicNames.SystemUnmanagedWatchdog, e);
        }

        /// <summary>
        /// Dump system stat
        /// </summary>
        /// <param name="arg">source type</param>
        /// <param name="s"></param>
        private void CmdSysInfo(string arg, Socket s)
        {
            // Parses space-separated key=value pairs. source=TYPE[:COUNT] picks the info type,
            // case-insensitively, and a maximum instance count. category and filter take comma
            // lists; console and reset take booleans. freq and samples only update the statistic
            // manager and return without a dump. For example, 'sysinfo source=all:5 console=true'
            // passes 5 as the instance count and writes the result to the socket.
            int maxInstance = 0;
            SystemInfoType infoType = SystemInfoType.all;
            string[] categories = null;
            int frequency = 0;
            bool dumpToConsole = false;
            bool resetInfo = false;
            string[] viewFilter = null;

            if (arg != null)
            {
                string[] param = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (param.Length >= 1)
                {
                    foreach (string s1 in param)
                    {
                        string[] parts = s1.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                        // A pair must split into exactly two non-empty parts, so 'filter=' or
                        // 'a=b=c' is ignored. Keys are case-sensitive, and unknown keys are
                        // skipped.
                        if (parts.Length == 2)
                        {
                            string section = parts[0];
                            switch (section)
                            {
                                case "source":
                                    string[] subParts = parts[1].Split(':');
                                    if (subParts.Length >= 1)
                                    {
                                        try
                                        {
                                            infoType = (SystemInfoType)Enum.Parse(typeof(SystemInfoType), subParts[0], true);
                                        }
                                        catch
                                        {
                                            s.Send(Encoding.UTF8.GetBytes("Command not supported\r\n"));
                                            return;
                                        }

                                        // A count after ':' must be an integer; without one,
                                        // maxInstance stays 0.
                                        if (subParts.Length > 1 && !int.TryParse(subParts[1], out maxInstance))
                                        {
                                            s.Send(Encoding.UTF8.GetBytes("Command not supported\r\n"));
                                            return;
                                        }
                                    }
                                    break;
                                case "category":
                                    categories = parts[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    break;
                                case "freq":
                                    if (!int.TryParse(parts[1], out frequency))
                                    {
                                        s.Send(Encoding.UTF8.GetBytes("Command not supported\r\n"));
                                        return;
                                    }
                                    // Negative values are refused before they reach the statistic
                                    // manager.
                                    if (frequency < 0)
                                    {
                                        s.Send(Encoding.UTF8.GetBytes("Command not supported\r\n"));
                                        return;
                                    }
                                    StatisticManager.GetInstance().RecordFrequency = frequency;
                                    return; // this disable the record of items and getting the item statistics
                                case "samples":
                                    if (!int.TryParse(parts[1], out int samples))
                                    {
                                        s.Send(Encoding.UTF8.GetBytes("Command not supported\r\n"));
                                        return;
                                    }
                                    if (samples < 0)
                                    {
                                        s.Send(Encoding.UTF8.GetBytes("Command not supported\r\n"));
                                        return;
                                    }
                                    StatisticManager.GetInstance().Samples = samples;
                                    return; // this disable the record of items and getting the item statistics
                                case "console":
                                    if (!bool.TryParse(parts[1], out dumpToConsole))
                                    {
                                        s.Send(Encoding.UTF8.GetBytes("Command not supported\r\n"));
                                        return;
                                    }
                                    break;
                                case "filter":
                                    viewFilter = parts[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    break;
                                case "reset":
                                    if (!bool.TryParse(parts[1], out resetInfo))
                                    {
                                        s.Send(Encoding.UTF8.GetBytes("Command not supported\r\n"));
                                        return;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            SystemService svc = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
            // The collected info comes back as a list of streams. When they are dumped to the
            // console, each stream is consumed and disposed below.
            List<Stream> sysInfoStreams = svc.GetSystemInfo(infoType, maxInstance, categories, viewFilter);
            if (EnvironmentInfo.IsLocalStoragePresent())   // disk-based device
            {
                // With local storage and at least one stream, the data goes either to the socket
                // or to a new compressed archive; with no streams nothing is sent.
                if (sysInfoStreams.Count > 0)
                {
                    if (dumpToConsole)
                    {
                        foreach (Stream stream in sysInfoStreams)
                        {
                            stream.Flush();
                            stream.Seek(0, SeekOrigin.Begin);
                            StreamReader reader = new (stream);
                            s.Send(Encoding.UTF8.GetBytes(reader.ReadToEnd()));
                            stream.Close();
                            stream.Dispose();
                        }
                    }
                    else
                    {
                        // Cleanup for previous runs
                        string[] files = Directory.GetFiles(m_SysInfoStore, "*");
                        if (files != null && files.Length > 0)
                        {
                            foreach (string file in files)
                            {
                                File.Delete(file);
                            }
                        }

                        // output sysinfo to archive
                        BoardInfoString serial = new BoardInfoString();
                        BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoWrapper.GetLocalBoardId(), ref serial);
                        string serialStr = serial.ToString();
                        string filename = Path.Combine(m_SysInfoStore, "sysinfo_" + serialStr + "_" + DateTime.Now.ToString("yyyy-MM-ddTHH.mm.ss.fff") + ".gz");
                        string password = (serialStr + m_Salt.ToString()).ToUpper();   // uppercase to remain compatible with android phones
                        // CompressStreams writes all streams into one archive protected by the
                        // password built above.
                        IonIO.CompressStreams(sysInfoStreams.ToArray(), filename, password);
                    }
                }
            }
            else
                if (dumpToConsole)
            {
                // Without local storage the console is the only possible output, and a blank line
                // follows each stream.
                foreach (Stream stream in sysInfoStreams)
                {
                    stream.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    using(var reader = new StreamReader(stream))
                    {
                        s.Send(Encoding.UTF8.GetBytes(reader.ReadToEnd()));
                        s.Send(Encoding.UTF8.GetBytes("\r\n\r\n")); 
                        stream.Close();
                        stream.Dispose();
                    }
                }
            }
            else
            {
                // Without storage nothing can be produced unless console=true was given.
                s.Send(Encoding.UTF8.GetBytes("Error - No storage available to generate the sysinfo package. Please, use the console argument."));
            }

            if (resetInfo)
            {
                // The reset happens after the dump or archive step, for the same info type.
                svc.ResetPersistentSystemInfo(infoType);
            }
        }

        /// <summary>
        /// Dump Archive Index DB to a text file
        /// </summary>
        private void CmdArchiveIndex(string arg, Socket s)
        {
            // Prints only when the index implements the debug interface. false asks for the
            // summary, while archiveindexfiles passes true. Nothing is written to the socket.
            var archiveIndex = VideoArchiveIndex.GetInstance() as IArchiveIndexDebug;
            archiveIndex?.DebugPrintIndex(false);
        }

        /// <summary>
        /// Dump Archive Index file events to a text file
        /// </summary>
        private void CmdArchiveIndexFiles(string arg, Socket s)
        {
            var archiveIndex = VideoArchiveIndex.GetInstance() as IArchiveIndexDebug;
            archiveIndex?.DebugPrintIndex(true);
        }

        /// <summary>
        /// Simulate a decoder being stalled
        /// </summary>
        /// <param name="arg">id of the decoder</param>
        private void CmdDecoderRestart(string arg, Socket s)
        {
            // Accepts any number of 'id=N' pairs, also written 'id N', because both '=' and spaces
            // split. Each id is 1-based and becomes output index N-1 on the first board, so
            // 'decoderrestart id=1 id=3' fires stalled events for indexes 0 and 2. An unknown word
            // or a bad number stops parsing and only the error is sent; with no argument nothing
            // is fired.
            bool ok = true;
            List<int> idList = new List<int>();
            string errormessage = string.Empty;
            if (!string.IsNullOrEmpty(arg))
            {
                string[] args = arg.Split("= ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < args.Length && ok; i++)
                {
                    if ("id".CompareTo(args[i]) == 0)
                    {
                        if (i + 1 < args.Length)
                        {
                            i++;
                            try
                            {
                                int value = int.Parse(args[i]);
                                idList.Add(value);
                            }
                            catch
                            {
                                ok = false;
                                errormessage = "Error parsing value '" + args[i] + "' for parameter 'id' ";
                            }
                        }
                        else
                        {
                            ok = false;
                            errormessage = "No value for parameter 'id' ";
                        }
                    }
                    else
                    {
                        ok = false;
                        errormessage = "Unknown parameter " + args[i];
                    }
                }
            }
            if (ok)
            {
                IEventManager eventManager = EventManager.GetInstance();
                for (int i = 0; i < idList.Count; i++)
                {
                    EventManagerArgs e = new ("CommandConsole");
                    var decoderStreamId = StreamIdGenerator.GetVideoOutputStreamId(BoardInfoBoard.First, 0, (uint)(idList[i] - 1));
                    e.Args.Add(EventArgsNames.DecId, decoderStreamId);
                    eventManager.Fire("CommandConsole", EventTopicNames.VideoOutputDecoderStalled, e);
                }
            }
            else
            {
                s.Send(Encoding.UTF8.GetBytes(errormessage + "\r\n"));
            }
        }

        private void CmdGetCpuLoad(string arg, Socket s)
        {
            // Asks each of boards 0 to 6 that the system service knows for the load of its local
            // CPU. The native call hands back a serialized variant list, which is deserialized and
            // then released here. It must hold exactly two entries: a zero result code and the
            // load.
            IntPtr pMem = IntPtr.Zero;
            SystemService svc = ServiceManager.GetInstance().GetService("SystemService") as SystemService;

            VariantList outArgs = new ();
            for (int iBoard = 0; iBoard < 7; iBoard++)
            {
                if (svc.BoardInfos.Contains((BoardInfoBoard)iBoard))
                {
                    CpuManager.CpuManagerGetCpuLoad((BoardInfoBoard)iBoard, BoardInfoCpu.Local, ref pMem);
                    if (pMem != IntPtr.Zero)
                    {
                        outArgs.DeserializeFromUnmanaged(pMem);
                        VariantList.VariantListReleaseStream(pMem);
                        pMem = IntPtr.Zero;
                        if (outArgs.Count == 2)
                        {
                            if (outArgs[0].Result == 0)
                            {
                                uint cpuLoad = outArgs[1].Identifier;
                                s.Send(Encoding.UTF8.GetBytes(string.Format("Cpu {0}:{1}\r\n", (BoardInfoBoard)iBoard, BoardInfoCpu.Local)));
                                // The load is in hundredths: 1234 prints 12.34 and 5 prints 0.05,
                                // because the remainder is padded to two digits.
                                s.Send(Encoding.UTF8.GetBytes(string.Format("\t Load Avg: {0}.{1}\r\n", (cpuLoad / 100), (cpuLoad % 100).ToString().PadLeft(2, '0'))));
                                s.Send(Encoding.UTF8.GetBytes(outArgs[1].String + "\r\n\r\n"));
                            }
                        }
                    }
                }
                // Cleared for every board, queried or not, so entries do not carry over to the
                // next board.
                outArgs.Clear();
            }
            s.Send(Encoding.UTF8.GetBytes("Done\r\n"));
        }

        private void CmdRpcReboot(string arg, Socket s)
        {
            bool ok = true;
            // Needs exactly two words, board=N and cpu=N in either order, each checked against its
            // enum's range. Any error is reported and nothing is rebooted.
            string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            BoardInfoBoard board = BoardInfoBoard.Invalid;
            BoardInfoCpu cpu = BoardInfoCpu.Invalid;
            const string c_prmBoard = "board=";
            const string c_prmCpu = "cpu=";


            if (args.Length != 2)
            {
                s.Send(Encoding.UTF8.GetBytes(String.Format("Got {0} arguments, expected 2\r\n", args.Length)));
                ok = false;
            }

            // Only the first two words are checked. continue skips the rest of a failed word, and
            // the ok test ends the loop.
            for (int i = 0; i < 2 && ok; i++)
            {
                if (args[i].StartsWith(c_prmBoard))
                {
                    string val = args[i].Substring(c_prmBoard.Length);
                    if (!int.TryParse(val, out int bVal))
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Invalid board parameter : {0}\r\n", val)));
                        ok = false;
                        continue;
                    }
                    if (bVal < (int)BoardInfoBoard.First || bVal > (int)BoardInfoBoard.Last)
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Board Parameter out of range : {0}\r\n", bVal)));
                        ok = false;
                        continue;
                    }
                    board = (BoardInfoBoard)bVal;
                }
                else if (args[i].StartsWith(c_prmCpu))
                {
                    string val = args[i].Substring(c_prmCpu.Length);
                    if (!int.TryParse(val, out int cVal))
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Invalid cpu parameter : {0}\r\n", val)));
                        ok = false;
                        continue;
                    }
                    if (cVal < (int)BoardInfoCpu.Local || cVal > (int)BoardInfoCpu.Last)
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Cpu Parameter out of range : {0}\r\n", cVal)));
                        ok = false;
                        continue;
                    }
                    cpu = (BoardInfoCpu)cVal;
                }
                else
                {
                    s.Send(Encoding.UTF8.GetBytes(String.Format("Invalid Parameter : {0}\r\n", args[i])));
                    ok = false;
                    continue;
                }
            }

            if (ok)
            {
                CpuManager.CpuManagerRpcReboot(board, cpu, 0);
                s.Send(Encoding.UTF8.GetBytes("Done\r\n"));
            }
        }

        /// <summary>
        /// Enable the test server
        /// </summary>
        /// <param name="arg">True= enable, False= disable</param>
        private void CmdTestServer(string arg, Socket s)
        {
            // enable=true creates prodserver.dat in the production server directory and starts
            // every installed service whose name matches the one below, compared without regard to
            // case. false and invalid values do nothing.
            string[] args = arg.Split('=', ':');
            if (args.Length >= 2)
            {
                if (bool.TryParse(args[1], out bool val))
                {
                    if (val)
                    {
                        s.Send(Encoding.UTF8.GetBytes("Enabling Test Server\r\n"));
                        // Create the dat file.
                        File.Create(Path.Combine(EnvironmentInfo.GetIonProdServerDirectory().FullName, "prodserver.dat")).Close();

                        // Start the daemon.
                        ServiceController[] services = ServiceController.GetServices();
                        foreach (ServiceController current in services)
                        {
                            if (string.Compare(current.ServiceName, "IonProdServerService", true) == 0)
                            {
                                current.Start();
                            }
                        }
                    }
                }
            }
        }

        private void CmdActivateLog(string arg, Socket s)
        {
            bool ok = true;
            // Takes module=, enable= and an optional level=, as two or three words in any order.
            // level defaults to 100 and is forced to 0 when disabling, so 'activatelog module=M
            // enable=false level=50' fires with level 0. A module that is never given stays empty.
            string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string module = string.Empty;
            bool isEnabled = false;
            const string c_prmModule = "module=";
            const string c_prmEnable = "enable=";
            const string c_prmLevel = "level=";
            int level = 100;

            if (args.Length != 2 && args.Length != 3)
            {
                s.Send(Encoding.UTF8.GetBytes(String.Format("Got {0} arguments, expected 2 or 3\r\n", args.Length)));
                ok = false;
            }

            for (int i = 0; i < args.Length && ok; i++)
            {
                if (args[i].StartsWith(c_prmModule))
                {
                    module = args[i].Substring(c_prmModule.Length);
                }
                else if (args[i].StartsWith(c_prmEnable))
                {
                    string val = args[i].Substring(c_prmEnable.Length);
                    if (!bool.TryParse(val, out isEnabled))
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Invalid enable parameter : {0}\r\n", val)));
                        ok = false;
                    }
                }
                else if (args[i].StartsWith(c_prmLevel))
                {
                    string val = args[i].Substring(c_prmLevel.Length);
                    if (!int.TryParse(val, out level))
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Invalid level parameter : {0}\r\n", val)));
                        ok = false;
                    }
                }
                else
                {
                    s.Send(Encoding.UTF8.GetBytes(String.Format("Invalid Parameter : {0}\r\n", args[i])));
                    ok = false;
                }
            }

            if (ok)
            {
                if (!isEnabled)
                {
                    level = 0;
                }

                EventManagerArgs e = new ("CommandConsole");
                e.Args.Add("module", module);
                e.Args.Add("enable", isEnabled);
                e.Args.Add("level", level);

                EventManager.GetInstance().Fire(e.Source, EventTopicNames.SystemActivateLog, e);
                s.Send(Encoding.UTF8.GetBytes("Done\r\n"));
            }
        }

        /// <summary>
        /// List current assemblies
        /// </summary>
        /// <param name="arg">n/a</param>
        /// <param name="s">n/a</param>
        private void CmdAssemblies(string arg, Socket s)
        {
            // For each loaded assembly, prints its full name, its location and its number of
            // references, then each referenced assembly name on its own line.
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            s.Send(Encoding.UTF8.GetBytes("Loaded Assemblies : \r\n"));
            for (int i = 0; i < assemblies.Length; i++)
            {
                var references = assemblies[i].GetReferencedAssemblies();
                s.Send(Encoding.UTF8.GetBytes(String.Format("   {0} - {1} ({2})\r\n", assemblies[i].FullName, assemblies[i].Location, references.Length)));
                for (int j = 0; j < references.Length; j++)
                {
                    s.Send(Encoding.UTF8.GetBytes(String.Format("      {0}\r\n", references[j].FullName)));
                }
            }
        }

        private void CmdHttpStatistics(string arg, Socket s)
        {
            // Reads three statistics from the http server set. The listener text is split into
            // lines, and each line is trimmed of spaces, CR and LF and ended with CRLF, so mixed
            // line endings reach the client uniformly. The output starts with an empty line before
            // 'Listeners:'.
            string output = String.Format("Start time: {0}\r\n", Convert.ToString(StatisticManager.GetInstance().GetStatistic("httpserver", "httpserver/start.time")));
            s.Send(Encoding.UTF8.GetBytes(output));

            output = String.Format("Active Clients: {0}\r\n", Convert.ToString(StatisticManager.GetInstance().GetStatistic("httpserver", "httpserver/total.active.clients")));
            s.Send(Encoding.UTF8.GetBytes(output));

            StringBuilder listenerOutput = new StringBuilder();
            listenerOutput.AppendLine();
            output = String.Format("Listeners:\r\n{0}\r\n", Convert.ToString(StatisticManager.GetInstance().GetStatistic("httpserver", "httpserver/listeners")));
            StringReader outputReader = new StringReader(output);
            string line = outputReader.ReadLine();
            bool done = false;
            while (!done)
            {
                listenerOutput.AppendFormat("{0}\r\n", line.Trim(new char[] { ' ', '\r', '\n' }));
                line = outputReader.ReadLine();
                done = (line == null);
            }
            s.Send(Encoding.UTF8.GetBytes(listenerOutput.ToString()));
        }

        private void CmdProfilerStat(string arg, Socket s)
        {
            string output = ProfilerHelper.ToString();
            Console.WriteLine(output);
            s.Send(Encoding.UTF8.GetBytes(output));
        }

        private void CmdNetLog(string arg, Socket s)
        {
            try
            {
                // Takes any mix of enable=BOOL and level=NAME words, such as 'netlog enable=true
                // level=debug'; level names parse as TraceLevel without regard to case. Values
                // that do not parse are skipped without a reply, while a missing argument or
                // system service ends in 'Invalid arguments'.
                string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                const string c_prmEnable = "enable=";
                const string c_prmLevel = "level=";
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].StartsWith(c_prmEnable))
                    {
                        if (bool.TryParse(args[i].Substring(c_prmEnable.Length), out var isEnabled))
                        {
                            ((ServiceManager.GetInstance().GetService("SystemService") as SystemService).NetLogsEnabled) = isEnabled;
                            s.Send(Encoding.UTF8.GetBytes(String.Format("Netlog has been " + (isEnabled ? "enabled" : "disabled") + "\r\n")));
                        }
                    }
                    else if (args[i].StartsWith(c_prmLevel))
                    {
                        if (Enum.TryParse(args[i].Substring(c_prmLevel.Length), true, out TraceLevel val))
                        {
                            m_Logger.TraceNetLogLevel = val;
                            s.Send(Encoding.UTF8.GetBytes(String.Format("Netlog level set to {0}\r\n", val)));
                        }
                    }
                }
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes("Invalid arguments\r\n"));
            }
        }

        private void CmdChangeMAC(string arg, Socket s)
        {
            // Allowed only on Omni boards. Dashes and colons are stripped and exactly 12 hex
            // digits must remain; '00-11-22-aa-bb-cc' becomes 00:11:22:AA:BB:CC. A non-hex digit
            // makes byte.Parse throw, and ProcessCommand logs the exception.
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local) == BoardInfoBoardType.Omni)
            {
                if (arg != null)
                {
                    string hexDigits = arg.Replace("-", string.Empty).Replace(":", string.Empty);
                    if (hexDigits.Length == 12)
                    {
                        byte[] mac = new byte[6];
                        mac[0] = byte.Parse(hexDigits.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                        mac[1] = byte.Parse(hexDigits.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                        mac[2] = byte.Parse(hexDigits.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                        mac[3] = byte.Parse(hexDigits.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                        mac[4] = byte.Parse(hexDigits.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);
                        mac[5] = byte.Parse(hexDigits.Substring(10, 2), System.Globalization.NumberStyles.HexNumber);

                        string macAddress = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", mac[0], mac[1], mac[2], mac[3], mac[4], mac[5]);
                        // The production partition is remounted writable, sed rewrites the Eth0Mac
                        // line in BoardInfoData.dat, and the partition is remounted read-only.
                        LinuxHelper.ExecuteLinuxCommand("mount /ionprod -o remount,rw");
                        LinuxHelper.ExecuteLinuxCommand(string.Format("sed -i \"s/Eth0Mac = [0-9A-Za-z:]*/Eth0Mac = {0}/g\" /ionprod/BoardInfoData.dat", macAddress));
                        LinuxHelper.ExecuteLinuxCommand("mount /ionprod -o remount,ro");
                    }
                    else
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Invalid MAC argument {0}\r\n", arg)));
                    }
                }
                else
                {
                    s.Send(Encoding.UTF8.GetBytes("Invalid MAC argument\r\n"));
                }
            }
            else
            {
                s.Send(Encoding.UTF8.GetBytes("Invalid Board Type\r\n"));
            }
        }

        private void CmdNandStats(string arg, Socket s)
        {
            // Formats the counters from the system service's NAND snapshot, plus one
            // Read/Write/Error row per partition. Rows start at index 1, so entry 0 is not
            // printed. Newlines are converted to CRLF before sending.
            StringBuilder builder = new StringBuilder();
            SystemService.NandInfo nandInfo = m_SysService.NandStats;
            builder.AppendFormat("\t CmdCnt             : {0}", nandInfo.CmdCnt);
            builder.AppendLine();
            builder.AppendFormat("\t WritePageCnt       : {0}", nandInfo.WritePageCnt);
            builder.AppendLine();
            builder.AppendFormat("\t WriteBuffCnt       : {0}", nandInfo.WriteBuffCnt);
            builder.AppendLine();
            builder.AppendFormat("\t EccWritePageCnt    : {0}", nandInfo.EccWritePageCnt);
            builder.AppendLine();
            builder.AppendFormat("\t EccWriteOobCnt     : {0}", nandInfo.EccWriteOobCnt);
            builder.AppendLine();
            builder.AppendFormat("\t EccWritePageRawCnt : {0}", nandInfo.EccWritePageRawCnt);
            builder.AppendLine();
            builder.AppendFormat("\t ReadByteCnt        : {0}", nandInfo.ReadByteCnt);
            builder.AppendLine();
            builder.AppendFormat("\t ReadWordCnt        : {0}", nandInfo.ReadWordCnt);
            builder.AppendLine();
            builder.AppendFormat("\t ReadBuffCnt        : {0}", nandInfo.ReadBuffCnt);
            builder.AppendLine();
            builder.AppendFormat("\t EccReadPageCnt     : {0}", nandInfo.EccReadPageCnt);
            builder.AppendLine();
            builder.AppendFormat("\t EccReadOobCnt      : {0}", nandInfo.EccReadOobCnt);
            builder.AppendLine();
            builder.AppendFormat("\t EccReadPageRawCnt  : {0}", nandInfo.EccReadPageRawCnt);
            builder.AppendLine();
            builder.AppendFormat("\t EccSingleBitError  : {0}", nandInfo.EccSingleBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccDualBitError    : {0}", nandInfo.EccDualBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccTripleBitError  : {0}", nandInfo.EccTripleBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccQuadBitError    : {0}", nandInfo.EccQuadBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccMultiBitError   : {0}", nandInfo.EccMultiBitError);
            builder.AppendLine();
            builder.Append("\t                    :     Read     Write     Error");
            builder.AppendLine();
            for (int i = 1; i < nandInfo.PartInfo.Length; i++)
            {
                builder.AppendFormat("\t partition {0}        : {1,8}  {2,8}  {3,8}", i, nandInfo.PartInfo[i].Read, nandInfo.PartInfo[i].Write, nandInfo.PartInfo[i].Error);
                builder.AppendLine();
            }
            s.Send(Encoding.UTF8.GetBytes(builder.ToString().Replace(Environment.NewLine, "\r\n")));
        }

        private void CmdNandDump(string arg, Socket s)
        {
            // Prints the error counters and partition rows, reads partitions mtd1 to mtd9 into
            // /dev/null with nanddump, then fetches the counters again. The builder is not
            // cleared, so the last send repeats the first block followed by the fresh one, which
            // shows how the counters changed during the read.
            StringBuilder builder = new StringBuilder();
            SystemService.NandInfo nandInfo = m_SysService.NandStats;
            builder.AppendFormat("\t EccSingleBitError  : {0}", nandInfo.EccSingleBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccDualBitError    : {0}", nandInfo.EccDualBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccTripleBitError  : {0}", nandInfo.EccTripleBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccQuadBitError    : {0}", nandInfo.EccQuadBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccMultiBitError   : {0}", nandInfo.EccMultiBitError);
            builder.AppendLine();
            builder.Append("\t                    :     Read     Write     Error");
            builder.AppendLine();
            for (int i = 1; i < nandInfo.PartInfo.Length; i++)
            {
                builder.AppendFormat("\t partition {0}        : {1,8}  {2,8}  {3,8}", i, nandInfo.PartInfo[i].Read, nandInfo.PartInfo[i].Write, nandInfo.PartInfo[i].Error);
                builder.AppendLine();
            }
            s.Send(Encoding.UTF8.GetBytes(builder.ToString().Replace(Environment.NewLine, "\r\n")));
            s.Send(Encoding.UTF8.GetBytes("Reading flash ..."));
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd1");
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd2");
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd3");
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd4");
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd5");
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd6");
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd7");
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd8");
            LinuxHelper.ExecuteLinuxCommand("nanddump -f /dev/null /dev/mtd9");
            s.Send(Encoding.UTF8.GetBytes("Done\r\n"));
            nandInfo = m_SysService.NandStats;
            builder.AppendFormat("\t EccSingleBitError  : {0}", nandInfo.EccSingleBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccDualBitError    : {0}", nandInfo.EccDualBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccTripleBitError  : {0}", nandInfo.EccTripleBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccQuadBitError    : {0}", nandInfo.EccQuadBitError);
            builder.AppendLine();
            builder.AppendFormat("\t EccMultiBitError   : {0}", nandInfo.EccMultiBitError);
            builder.AppendLine();
            builder.Append("\t                    :     Read     Write     Error");
            builder.AppendLine();
            for (int i = 1; i < nandInfo.PartInfo.Length; i++)
            {
                builder.AppendFormat("\t partition {0}        : {1,8}  {2,8}  {3,8}", i, nandInfo.PartInfo[i].Read, nandInfo.PartInfo[i].Write, nandInfo.PartInfo[i].Error);
                builder.AppendLine();
            }
            s.Send(Encoding.UTF8.GetBytes(builder.ToString().Replace(Environment.NewLine, "\r\n")));
        }

        private void CmdThreadProfiler(string arg, Socket s)
        {
            bool ok = true;
            // Takes one or two key=value words in any order (':' also separates), with keys
            // compared without regard to case; period must be 3 to 20. Only settings that were
            // given are applied, and only if every word parsed: 'threadprofiler period=5' changes
            // the period and leaves profiling as it is.
            string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (args.Length < 1 || args.Length > 2)
            {
                s.Send(Encoding.UTF8.GetBytes(String.Format("Got {0} arguments, expected between 1 and 2\r\n", args.Length)));
                ok = false;
            }

            if (ok)
            {
                int period = -1;
                bool enableProf = false;
                bool isEnableDefined = false;
                for (int i = 0; i < args.Length && ok; i++)
                {
                    string[] part = args[i].Split('=', ':');
                    if (part.Length != 2)
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Argument {0} has invalid format {1}\r\n", i, args[i])));
                        ok = false;
                    }
                    else if (string.Compare(part[0], "enable", true) == 0)
                    {
                        if (!bool.TryParse(part[1], out enableProf))
                        {
                            s.Send(Encoding.UTF8.GetBytes(String.Format("Argument enable parsing error {0}\r\n", part[1])));
                            ok = false;
                        }
                        else
                        {
                            isEnableDefined = true;
                        }
                    }
                    else if (string.Compare(part[0], "period", true) == 0)
                    {
                        if (!int.TryParse(part[1], out period))
                        {
                            s.Send(Encoding.UTF8.GetBytes(String.Format("Argument period parsing error {0}\r\n", part[1])));
                            ok = false;
                        }
                        else if (period < 3 || period > 20)
                        {
                            s.Send(Encoding.UTF8.GetBytes(String.Format("Argument period ({0}) must be between 3 and 20\r\n", period)));
                            ok = false;
                        }
                    }
                    else
                    {
                        s.Send(Encoding.UTF8.GetBytes(String.Format("Argument {0} is unknown {1}\r\n", i, part[0])));
                        ok = false;
                    }
                }

                if (ok)
                {
                    if (period != -1)
                    {
                        m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Information,
                                          "Thread profiling period {0}", period);
                        m_SysService.ThreadProfilingPeriod = period;
                    }
                    if (isEnableDefined)
                    {
                        m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Information,
                                          "Thread profiling enable {0}", enableProf);
                        m_SysService.ThreadProfiling = enableProf;
                    }
                }
            }

        }

        void CmdSilentMode(string arg, Socket s)
        {
            // Needs exactly 'enable=BOOL' or 'enable BOOL': splitting on space and '=' must give
            // two words, and the argument must start with enable in any case. The reply is sent
            // whether or not a body camera service is found to take the setting.
            bool isCommandProcessed = false;
            if (!string.IsNullOrWhiteSpace(arg))
            {
                string[] words = arg.Split(new[] { ' ', '=' });
                if (words.Length == 2 &&
                    arg.StartsWith("enable", StringComparison.InvariantCultureIgnoreCase) &&
                    bool.TryParse(words[1], out bool isEnable))
                {
                    // mark command as processed successfully
                    isCommandProcessed = true;
                    s.Send(Encoding.UTF8.GetBytes(String.Format("Silent Mode " + (isEnable ? "on" : "off") + "\r\n")));
                    var bodyCamSrv = ServiceManager.GetInstance().GetService<IBodyCamService>();
                    if (bodyCamSrv != null)
                    {
                        bodyCamSrv.Silent = isEnable;
                    }
                }
            }

            if (!isCommandProcessed)
            {
                s.Send(Encoding.UTF8.GetBytes("Silent Mode invalid argument\r\n"));
            }
        }

        private static void CmdQrScan(string arg, Socket s)
        {
            // Asks the QR code helper to generate a valid scan event; the argument is ignored.
            QrCodeHelper.GetInstance().GenerateValidQrCodeScanEvent();
        }

        void CmdResMon(string arg, Socket s)
        {
            // Reads the words as key/value pairs and takes the first key that starts with freq.
            // Only a value above 0 reaches the system service, so 'resmon freq=0' or a missing
            // freq key changes nothing. A non-numeric value, or a key without a value, ends in the
            // error reply.
            int resMonFreq = 0; // 0 == disable feature

            if (!string.IsNullOrWhiteSpace(arg))
            {
                try
                {
                    string[] words = arg.Split(new[] { ' ', '=' });
                    for (int i = 0; i < words.Length; i += 2)
                    {
                        if (words[i].StartsWith("freq", StringComparison.InvariantCultureIgnoreCase))
                        {
                            resMonFreq = Convert.ToInt32(words[i + 1]);
                            break;
                        }
                    }

                    // update system monitor settings
                    if (resMonFreq > 0)
                    {
                        if (ServiceManager.GetInstance().GetService("SystemService") is SystemService sysSrv)
                        {
                            sysSrv.SystemResourceMonitoringFrequency = resMonFreq;
                        }
                    }
                }
                catch
                {
                    s.Send(Encoding.UTF8.GetBytes("resmon invalid arguement\r\n"));
                }
            }
        }

        void CmdLedIntensity(string arg, Socket s)
        {
            // Expects exactly two space-separated numbers, the LED id (0 to 3) and then the
            // intensity (1 to 256), as in 'ledintensity 1 128'. Another word count is ignored
            // without a reply; a non-number gets the generic error.
            var words = arg.Split(' ');
            if (words.Length == 2)
            {
                try
                {
                    var id = (LedId)int.Parse(words[0]);
                    var val = int.Parse(words[1]);

                    if ((int)id >= 4 || (int)id < 0)
                    {
                        s.Send(Encoding.UTF8.GetBytes($"Invalid LedId argument {words[0]}\r\n"));
                    }
                    else if (val < 1 || val > 256)
                    {
                        s.Send(Encoding.UTF8.GetBytes($"Invalid Intensity argument {words[1]}\r\n"));
                    }
                    else
                    {
                        LedManager.GetInstance().SetIntensity(id, val);
                    }
                }
                catch
                {
                    s.Send(Encoding.UTF8.GetBytes("Led Intensity invalid argument\r\n"));
                }
            }
        }

        void CmdBCScenarioSimulator(string arg, Socket s)
        {
            // Without a body camera service nothing happens and no reply is sent.
            var bodyCamSrv = ServiceManager.GetInstance().GetService<IBodyCamService>();

            if (bodyCamSrv == null)
            {
                return;
            }

            // No argument, or any word starting with 'list', lists the scenario identifiers in
            // sorted order. Otherwise id= and start= are read, and start defaults to true.
            string[] settings = (arg ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // If there are no settings, or any of them is 'list'
            if (settings.Length == 0 || settings.Any(t => t.StartsWith("list", StringComparison.OrdinalIgnoreCase)))
            {
                // Send a list of all scenario descriptions
                var scenarioDescriptions = bodyCamSrv.FKScenarios.Select(x => x.Identifier).OrderBy(x => x).ToList();
                if (scenarioDescriptions.Count > 0)
                {
                    scenarioDescriptions.ForEach(x => s.Send(Encoding.UTF8.GetBytes(x + "\r\n")));
                }
                else
                {
                    s.Send(Encoding.UTF8.GetBytes("No scenarios available\r\n"));
                }
                return;
            }

            string scenarioId = null;
            bool start = true;

            foreach (var setting in settings)
            {
                string[] keyAndValue = setting.Split('=');
                if (keyAndValue.Length == 2)
                {
                    if (keyAndValue[0].Equals("id", StringComparison.OrdinalIgnoreCase))
                    {
                        scenarioId = keyAndValue[1];
                    }
                    else if (keyAndValue[0].Equals("start", StringComparison.OrdinalIgnoreCase))
                    {
                        // bool.TryParse leaves start false when the value does not parse, so such
                        // a value is handled as a stop request.
                        bool.TryParse(keyAndValue[1], out start);
                    }
                }
            }

            // start=false stops whichever simulation is running, a bcfkrepeat run included, and
            // replies even when nothing was running.
            if (!start)
            {
                if (m_BCScenarioSimulatorThreadId != -1)
                {
                    m_BCScenarioSimulatorRunning = false;
                    ThreadManager.GetInstance().StopThread(m_BCScenarioSimulatorThreadId, 1500);
                    m_BCScenarioSimulatorThreadId = -1;
                }

                s.Send(Encoding.UTF8.GetBytes("Simulation stopped\r\n"));
                return;
            }

            if (string.IsNullOrEmpty(scenarioId))
            {
                s.Send(Encoding.UTF8.GetBytes("Missing 'id' parameter\r\n"));
                return;
            }

            // Only one simulation can run at a time; this slot is shared with bcfkrepeat.
            if (m_BCScenarioSimulatorRunning)
            {
                s.Send(Encoding.UTF8.GetBytes("A simulation is already running\r\n"));
                return;
            }

            // Run the scenario
            var desc = bodyCamSrv.FKScenarios.FirstOrDefault(x => x.Identifier == scenarioId);
            // The id must match an identifier exactly, including case, unlike bcfkrepeat, which
            // ignores case.
            if (desc == null)
            {
                s.Send(Encoding.UTF8.GetBytes($"Scenario '{scenarioId}' not found\r\n"));
                return;
            }

            // The flag is raised before the pool thread is requested, so a second command is
            // refused at once; RunSimulation lowers it when done.
            m_BCScenarioSimulatorRunning = true;
            var tm = ThreadManager.GetInstance();
            m_BCScenarioSimulatorThreadId = tm.GetPoolThread(tm.SystemThreadPoolId, "RunSimulation",
                                                             RunSimulation, true, null, new object[] { desc });
        }

        void CmdBCScenarioRepeat(string arg, Socket s)
        {
            var bodyCamSrv = ServiceManager.GetInstance().GetService<IBodyCamService>();

            if (bodyCamSrv == null)
            {
                return;
            }

            // count and interval start invalid (0 and -1), so both must be given. 'bcfkrepeat
            // id=SCENARIO count=3 interval=500' runs the scenario three times with 500 ms between
            // runs. id and name mean the same thing and are matched without regard to case;
            // numbers parse with the invariant culture.
            string scenarioId = null;
            int count = 0;
            int intervalMs = -1;

            foreach (var setting in (arg ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] keyAndValue = setting.Split('=');
                if (keyAndValue.Length == 2)
                {
                    if (keyAndValue[0].Equals("id", StringComparison.OrdinalIgnoreCase)
                        || keyAndValue[0].Equals("name", StringComparison.OrdinalIgnoreCase))
                    {
                        scenarioId = keyAndValue[1];
                    }
                    else if (keyAndValue[0].Equals("count", StringComparison.OrdinalIgnoreCase))
                    {
                        int.TryParse(keyAndValue[1], System.Globalization.NumberStyles.Integer,
                            System.Globalization.CultureInfo.InvariantCulture, out count);
                    }
                    else if (keyAndValue[0].Equals("interval", StringComparison.OrdinalIgnoreCase))
                    {
                        int.TryParse(keyAndValue[1], System.Globalization.NumberStyles.Integer,
                            System.Globalization.CultureInfo.InvariantCulture, out intervalMs);
                    }
                }
            }

            if (string.IsNullOrEmpty(scenarioId))
            {
                s.Send(Encoding.UTF8.GetBytes("Missing 'id' or 'name' parameter\r\n"));
                return;
            }

            if (count < 1)
            {
                s.Send(Encoding.UTF8.GetBytes("Invalid 'count' parameter\r\n"));
                return;
            }

            if (intervalMs < 0)
            {
                s.Send(Encoding.UTF8.GetBytes("Invalid 'interval' parameter\r\n"));
                return;
            }

            if (m_BCScenarioSimulatorRunning)
            {
                s.Send(Encoding.UTF8.GetBytes("A simulation is already running\r\n"));
                return;
            }

            var desc = bodyCamSrv.FKScenarios.FirstOrDefault(x =>
                string.Equals(x.Identifier, scenarioId, StringComparison.OrdinalIgnoreCase));
            if (desc == null)
            {
                s.Send(Encoding.UTF8.GetBytes($"Scenario '{scenarioId}' not found\r\n"));
                return;
            }

            m_BCScenarioSimulatorRunning = true;

            var args = new BCScenarioRepeatSimulationArgs
            {
                Scenario = desc,
                Count = count,
                IntervalMs = intervalMs
            };

            var tm = ThreadManager.GetInstance();
            m_BCScenarioSimulatorThreadId = tm.GetPoolThread(tm.SystemThreadPoolId, "RunFKRepeatSimulation",
                                                             RunFKRepeatSimulation, true, null, new object[] { args });
            // If no pool thread could be obtained, the flag is lowered again so that later runs
            // are not refused.
            if (m_BCScenarioSimulatorThreadId == -1)
            {
                m_BCScenarioSimulatorRunning = false;
                s.Send(Encoding.UTF8.GetBytes("Failed to start simulation\r\n"));
            }
        }

        private static IFKTriggerDescription SelectTriggerFK(IFKScenarioDescription desc)
        {
            // Picks the trigger to emulate. Null triggers and triggers without keys are dropped,
            // and allowed triggers come first, since true sorts above false in descending order.
            // The tuple then sorts ascending with false before true, so exact-press matches, fewer
            // keys, a smaller minimum delay and non-release triggers win, in that order. Returns
            // null when there is no scenario, no trigger list or no usable trigger.
            var triggers = desc?.Triggers;
            if (triggers == null)
            {
                return null;
            }

            return triggers
            .Where(t => t != null && t.Keys?.Count > 0)
            .OrderByDescending(t => t.IsAllowed)
            .ThenBy(t => (
                (t.MatchType != FKKeyMatchType.ExactPress), // Prefer exact matches over just "any"
                t.Keys.Count, // Prefer fewer keys
                t.MinDelay, // Prefer smaller delays
                t.TriggerMode != FKTriggerRunMode.OnRelease // Prefer entry-to-exit triggers
            ))
            .FirstOrDefault();
        }

        void RunFK(IFKScenarioDescription desc)
        {
            // Emulates one scenario run by pressing and releasing the chosen trigger's keys as
            // input pin events. A missing or disallowed trigger is only logged.
            IFKTriggerDescription trig = SelectTriggerFK(desc);
            if (trig == null)
            {
                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Warning,
                    $"Simulation aborted: No valid triggers found for scenario '{desc.Identifier}'.");
                return;
            }

            if (!trig.IsAllowed)
            {
                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Warning,
                    $"Simulation aborted: No allowed trigger for '{desc.Identifier}'. Check device state (docked, privacy mode, recording state, etc.).");
                return;
            }

            // The hold time is the smaller of MinDelay + 250 and max(MinDelay, MaxDelay - 100).
            // With MinDelay 1000 and MaxDelay 3000 it is min(1250, 2900) = 1250; with MaxDelay
            // 1200 it is min(1250, 1100) = 1100, which still lies between 1000 and 1200.
            int minPress = trig.MinDelay + 250;
            int maxPress = Math.Max(trig.MinDelay, trig.MaxDelay - 100);
            int timePressedMaxDisplayed = Math.Min(minPress, maxPress);

            // Exact-press triggers need all their keys; other match types are fed only the first
            // key.
            IReadOnlyList<int> keys = trig.MatchType == FKKeyMatchType.ExactPress
                ? trig.Keys
                : new[] { trig.Keys[0] };

            // Fires one internal input pin event per key, with source inputpin_KEY:0 and the
            // emulator flag set, and pauses 100 ms after each key.
            void EmitState(string state)
            {
                foreach (var key in keys)
                {
                    var args = new EventManagerArgs($"inputpin_{key}:0");
                    args.Args.Add("state", state);
                    args.Args.Add("emulator", true);
                    EventManager.GetInstance().Fire("InputPin",
                        EventTopicNames.InputPinStateChangeInternal, args);
                    Thread.Sleep(100);
                }
            }

            // With n keys, each key is on for the hold time plus 100 ms per key, for example 1250
            // + 200 = 1450 ms with two keys.
            EmitState("on");
            Thread.Sleep(timePressedMaxDisplayed);
            EmitState("off");
        }

        void RunSimulation(object obj)
        {
            // Pool thread body of bcfksimulator. Exceptions are logged, and the finally block
            // frees the simulation slot so the next command is accepted.
            try
            {
                RunFK((IFKScenarioDescription)obj);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Error, $"RunSimulation exception: {ex}");
            }
            finally
            {
                m_BCScenarioSimulatorRunning = false;
                m_BCScenarioSimulatorThreadId = -1;
            }
        }

        void RunFKRepeatSimulation(object obj)
        {
            try
            {
                // Arguments of another type end the run at once, and the finally block still frees
                // the slot.
                if (!(obj is BCScenarioRepeatSimulationArgs args))
                {
                    return;
                }

                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Verbose,
                    $"bcfkrepeat starting scenario '{args.Scenario?.Identifier}' with count={args.Count}, intervalMs={args.IntervalMs}");

                // The running flag is checked before every iteration and before each pause, so
                // Stop or 'bcfksimulator start=false' ends the loop after the current run.
                for (int i = 0; i < args.Count && m_BCScenarioSimulatorRunning; i++)
                {
                    m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Verbose,
                        $"bcfkrepeat iteration {i + 1}/{args.Count} for scenario '{args.Scenario?.Identifier}'");

                    // Run the same logic as single simulation.
                    RunFK(args.Scenario);

                    // There is no pause after the last run: count 3 with interval 500 gives run,
                    // pause, run, pause, run.
                    if (i < args.Count - 1 && m_BCScenarioSimulatorRunning && args.IntervalMs > 0)
                    {
                        Thread.Sleep(args.IntervalMs);
                    }
                }

                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Verbose,
                    $"bcfkrepeat completed scenario '{args.Scenario?.Identifier}'");
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Error, $"RunFKRepeatSimulation exception: {ex}");
            }
            finally
            {
                m_BCScenarioSimulatorRunning = false;
                m_BCScenarioSimulatorThreadId = -1;
            }
        }

        void CmdBcIoRemap(string arg, Socket s)
        {
            // Needs exactly two integers from 1 to 5, the current input id and then the new one,
            // as in 'bcioremap 2 4'. Any other form gets the error reply; a missing body camera
            // service does nothing, silently.
            bool isCommandValid = true;
            if (string.IsNullOrWhiteSpace(arg))
            {
                isCommandValid = false;
            }
            if (isCommandValid)
            {
                string[] words = arg.Split(new[] { ' ' });
                int currentId = 0;
                int remapId = 0;

                if (words.Length != 2)
                {
                    isCommandValid = false;
                }
                if (isCommandValid)
                {
                    isCommandValid = int.TryParse(words[0], out currentId) && int.TryParse(words[1], out remapId);
                }
                if (isCommandValid)
                {
                    isCommandValid &= (currentId >= 1);
                    isCommandValid &= (currentId <= 5);
                    isCommandValid &= (remapId >= 1);
                    isCommandValid &= (remapId <= 5);
                }
                if (isCommandValid)
                {
                    var bodyCamSrv = ServiceManager.GetInstance().GetService<IBodyCamService>();
                    bodyCamSrv?.IoRemap(currentId, remapId);
                }
            }
            if (!isCommandValid)
            {
                s.Send(Encoding.UTF8.GetBytes($"bcioremap invalid arguement\r\n"));
            }
        }

        private void CmdMicroCReboot(string arg, Socket s)
        {
            // Asks the CPU manager to reboot the microcontroller; no reply is written.
            CpuManager.GetInstance().RebootMicroC();
        }

        private void CmdHealth(string arg, Socket s)
        {
            if (!string.IsNullOrWhiteSpace(arg))
            {
                try
                {
                    // Splits on spaces and '=' into tokens read as key/value pairs, and requires
                    // four or six tokens, that is two or three pairs. enabled and type are
                    // required; condition defaults to Nothreat. Enum names parse without regard to
                    // case. Every failure, whether thrown on purpose or by parsing, ends in the
                    // same error reply.
                    HealthCondition condition = HealthCondition.Nothreat;
                    HealthConditionType? type = null;
                    bool? isEnabled = null;
                    string[] args = arg.Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (args.Length != 4 && args.Length != 6 /* only with level=1 */)
                    {
                        throw new MissingFieldException();
                    }

                    for (int i = 0; i < args.Length; i += 2)
                    {
                        if (args[i].StartsWith("enabled", true, CultureInfo.InvariantCulture))
                        {
                            isEnabled = Convert.ToBoolean(args[i + 1]);
                        }
                        else if (args[i].StartsWith("type", true, CultureInfo.InvariantCulture))
                        {
                            type = (HealthConditionType)Enum.Parse(typeof(HealthConditionType), args[i + 1], true);
                        }
                        else if (args[i].StartsWith("condition", true, CultureInfo.InvariantCulture)
                            && !Enum.TryParse<HealthCondition>(args[i + 1], true, out condition))
                        {
                            throw new InvalidCastException();
                        }
                    }

                    if (!isEnabled.HasValue || !type.HasValue)
                    {
                        throw new InvalidOperationException();
                    }

                    HealthCheckManager.GetInstance().ChangeHealthConditionEmulation(isEnabled.Value, type.Value,
                        condition);
                }
                catch
                {
                    s.Send(Encoding.UTF8.GetBytes("health invalid arguement\r\n"));
                }
            }
        }

        private void CmdTemperature(string arg, Socket s)
        {
            if (!string.IsNullOrWhiteSpace(arg))
            {
                try
                {
                    // Each temperature left out is passed to the emulation as -1, so 'temperature
                    // system=45.5' sets only the system value. Keys match by prefix in any case,
                    // and numbers parse with the current culture.
                    float systemTemperature = -1;
                    float batteryTemperature = -1;
                    float sensorTemperature = -1;
                    string[] args = arg.Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < args.Length; i += 2)
                    {
                        if (args[i].StartsWith("system", true, CultureInfo.InvariantCulture))
                        {
                            if (!float.TryParse(args[i + 1], out systemTemperature))
                            {
                                throw new InvalidCastException();
                            }
                        }
                        else if (args[i].StartsWith("battery", true, CultureInfo.InvariantCulture))
                        {
                            if (!float.TryParse(args[i + 1], out batteryTemperature))
                            {
                                throw new InvalidCastException();
                            }
                        }
                        else if (args[i].StartsWith("sensor", true, CultureInfo.InvariantCulture)
                            && !float.TryParse(args[i + 1], out sensorTemperature))
                        {
                            throw new InvalidCastException();
                        }
                    }

                    HealthCheckManager.GetInstance().ChangeTemperatureEmulation(systemTemperature, sensorTemperature,
                        batteryTemperature);
                }
                catch
                {
                    s.Send(Encoding.UTF8.GetBytes("health invalid arguement\r\n"));
                }
            }
        }

        private void CmdGraphicCrash(string arg, Socket s)
        {
            try
            {
                // Logs the request and fires the graphic driver reset topic, with this object's
                // ToString as the event source.
                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Notice, "Graphic driver crash detected from telnet.");
                EventManagerArgs ev = new (ToString());
                EventManager.GetInstance().Fire("CommandConsole", EventTopicNames.SystemGraphicDriverReset, ev);
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes("Error excuting the command\r\n"));
            }
        }

        private void CmdLowVirtualMemorySimulation(string arg, Socket s)
        {
            try
            {
                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Notice, "Low Virtual Memory simulation from telnet.");
                // Fires only when an argument is present. level=N sets the value, and without a
                // level key 0 is sent; 'lowvirtualmemory level=12.5' sends 12.5 as a double.
                if (!string.IsNullOrWhiteSpace(arg))
                {
                    double level = 0;
                    string[] args = arg.Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < args.Length; i += 2)
                    {
                        if (args[i].StartsWith("level", true, CultureInfo.InvariantCulture) && !double.TryParse(args[i + 1], out level))
                        {
                            throw new InvalidCastException();
                        }
                    }
                    var ev = new EventManagerArgs(ToString());
                    ev["value"] = level;
                    EventManager.GetInstance().Fire("CommandConsole", EventTopicNames.SystemOnLowVirtualMemory, ev);
                }
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes("Error invalid argument\r\n"));
            }
        }

        private void CmdShellCrashSimulation(string arg, Socket s)
        {
            try
            {
                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Notice, "Shell crash simulation from telnet.");
                // Kills the first process found with this name. If none is running nothing
                // happens; a kill that fails is reported.
                var shell = System.Diagnostics.Process.GetProcessesByName("VelmeRio").FirstOrDefault();
                shell?.Kill();
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes("Error stopping the DecoderShell\r\n"));
            }
        }

        private void CmdAssetUploadSimulation(string arg, Socket s)
        {
            try
            {
                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Debug, "Asset upload simulation from telnet.");

                // Reads start=, end= and type= words, with keys in any case. A date that does not
                // parse falls back to MinValue and is then treated as missing; type takes a comma
                // list. The event is fired asynchronously, and only when an IBranoZo service is
                // registered and all three values are present.
                string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                const string c_prmStart = "start=";
                DateTime start = DateTime.MinValue;
                const string c_prmEnd = "end=";
                DateTime end = DateTime.MinValue;
                const string c_prmType = "type=";
                string[] types = null;
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].StartsWith(c_prmStart, true, CultureInfo.InvariantCulture))
                    {
                        start = DateTime.TryParse(args[i].Substring(c_prmStart.Length), out var tmp) ? tmp : DateTime.MinValue;
                    }
                    else if (args[i].StartsWith(c_prmEnd, true, CultureInfo.InvariantCulture))
                    {
                        end = DateTime.TryParse(args[i].Substring(c_prmEnd.Length), out var tmp) ? tmp : DateTime.MinValue;
                    }
                    else if (args[i].StartsWith(c_prmType, true, CultureInfo.InvariantCulture))
                    {
                        var arr = args[i].Substring(c_prmType.Length);
                        types = !string.IsNullOrWhiteSpace(arr) ? arr.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries) : null;
                    }
                }

                if (ServiceManager.GetInstance().GetService<IBranoZo>() == null || start == DateTime.MinValue || end == DateTime.MinValue || types == null)
                {
                    s.Send(Encoding.UTF8.GetBytes("Missing argument\r\n"));
                    return;
                }

                var ev = new EventManagerArgs(this.ToString());
                ev[EventArgsNames.Start] = start;
                ev[EventArgsNames.End] = end;
                ev[EventArgsNames.Types] = types;

                EventManager.GetInstance().FireAsync(ev.Source, EventTopicNames.SimulationAssetUploadSimulation, ev);
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes("Error simulating asset upload\r\n"));
            }
        }

        private void CmdAssetUploadStatus(string arg, Socket s)
        {
            m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Debug, "Asset upload status from telnet.");
            // details=true asks the diagnostics service for a detailed queue report; a missing or
            // invalid value leaves it false.
            bool details = false;
            if (arg != null)
            {
                string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                const string c_prmDetails = "details=";
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].StartsWith(c_prmDetails, true, CultureInfo.InvariantCulture)
                        && bool.TryParse(args[i].Substring(c_prmDetails.Length), out bool tmp))
                    {
                        details = tmp;
                    }
                }
            }

            var uploader = ServiceManager.GetInstance().GetService<IAssetUploaderDiagnostics>();
            if (uploader != null)
            {
                var queue = uploader.GetAssetsUploadQueueStatus(details);
                s.Send(Encoding.UTF8.GetBytes(queue + "\r\n"));
            }
            else
            {
                s.Send(Encoding.UTF8.GetBytes("Asset uploader diagnostics service not available\r\n"));
            }
        }

        /// <summary>
        /// Per-session state passed to extended handlers. It maps each topic enabled through
        /// eventslog to its subscriber, so the console thread can unregister them all when the
        /// client leaves.
        /// </summary>
        internal class ConsoleClientContext
        {
            public Dictionary<string, ConsoleClientEventSubscribers> m_EventSubscribers = new ();
        }
        /// <summary>
        /// Subscriber created by eventslog. It subscribes to every topic in the list it was built
        /// with and writes each received event, with its arguments, to the debug log rather than to
        /// the client.
        /// </summary>
        internal class ConsoleClientEventSubscribers : IEventSubscribers
        {
            private readonly ILogger m_Logger;
            private readonly List<string> m_EventTopics = new();
            public ConsoleClientEventSubscribers(List<string> eventTopics, ILogger logger)
            {
                m_Logger = logger;
                m_EventTopics.AddRange(eventTopics);
            }

            /// <summary>
            /// Reads the arguments as EventManagerArgs and writes each key and value on its own
            /// tab-indented line.
            /// </summary>
            public void EventCb(object source, string topic, EventArgs e)
            {
                var evt = e as EventManagerArgs;
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(String.Format("Event {0} from {1} with Args:", topic, source));
                foreach (var kvp in evt.Args)
                {
                    builder.AppendLine(String.Format("\t{0} : {1}", kvp.Key, kvp.Value));
                }

                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Debug, builder.ToString());
            }

            public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
            {
                var ev = new List<EventSubscriberAttribute>();
                // One subscription per topic, each pointing at EventCb.
                ev.AddRange(m_EventTopics.Select(x => new EventSubscriberAttribute(x, EventCb)));
                return ev.GetEnumerator();
            }
        }

        /// <summary>
        /// Carries the scenario, the repeat count and the pause between runs to the repeat pool
        /// thread.
        /// </summary>
        private class BCScenarioRepeatSimulationArgs
        {
            public IFKScenarioDescription Scenario { get; set; }
            public int Count { get; set; }
            public int IntervalMs { get; set; }
        }

        private void CmdEventsLog(string arg, Socket s, ConsoleClientContext clientCtx)
        {
            try
            {
                // Needs enable=BOOL and topics=A,B,... together, with case-sensitive keys. A value
                // that does not parse is reported, and a missing parameter ends in 'Invalid
                // arguments'.
                string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                const string c_prmEnable = "enable=";
                const string c_prmTopics = "topics=";
                bool? isEnable = null;
                List<string> topics = null;
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].StartsWith(c_prmEnable))
                    {
                        if (bool.TryParse(args[i].Substring(c_prmEnable.Length), out var isEnabled))
                        {
                            isEnable = isEnabled;
                        }
                        else
                        {
                            s.Send(Encoding.UTF8.GetBytes(String.Format("Unable to parse parameter " + c_prmEnable + " '" + args[i] + "'\r\n")));
                        }
                    }
                    else if (args[i].StartsWith(c_prmTopics))
                    {
                        var val = args[i].Substring(c_prmTopics.Length);
                        if (!string.IsNullOrWhiteSpace(val))
                        {
                            topics = new List<string>(val.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                        }
                        else
                        {
                            s.Send(Encoding.UTF8.GetBytes(String.Format("Unable to parse parameter " + c_prmTopics + " '" + args[i] + "'\r\n")));
                        }
                    }
                }

                if (isEnable != null && topics != null)
                {
                    // Each topic is handled separately. When enabling, a topic not yet in the
                    // session map gets a new subscriber built from the whole list, which is then
                    // registered; when disabling, the subscriber stored under that topic is
                    // unregistered. So 'eventslog enable=true topics=A,B' stores two subscribers,
                    // each covering both A and B.
                    topics.ForEach(x =>
                    {
                        if (isEnable == true)
                        {
                            if (!clientCtx.m_EventSubscribers.ContainsKey(x))
                            {
                                ConsoleClientEventSubscribers consoleClientEventSubscribers = new ConsoleClientEventSubscribers(topics, this.m_Logger);
                                EventManager.GetInstance().Register(consoleClientEventSubscribers);
                                clientCtx.m_EventSubscribers.Add(x, consoleClientEventSubscribers);
                                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Information, "Register handler for events " + x);
                            }
                            else
                            {
                                s.Send(Encoding.UTF8.GetBytes("Trying to register topics already present '" + x + "'\r\n"));
                            }
                        }
                        else
                        {
                            if (clientCtx.m_EventSubscribers.TryGetValue(x, out var eventSubscribers))
                            {
                                EventManager.GetInstance().Unregister(eventSubscribers);
                                clientCtx.m_EventSubscribers.Remove(x);
                                m_Logger.Log(TraceModule.CommandConsole, TraceLevel.Information, "Unregister handler for events " + x);
                            }
                            else
                            {
                                s.Send(Encoding.UTF8.GetBytes("Trying to unregister missing topics '" + x + "'\r\n"));
                            }
                        }
                    });
                }
                else
                {
                    s.Send(Encoding.UTF8.GetBytes("Invalid arguments\r\n"));
                }
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes("Invalid arguments\r\n"));
            }
        }

        void CmdFillMemory(string arg, Socket s)
        {
            if (arg != null)
            {
                // The awk script reads /proc/meminfo and prints the used memory with two decimals:
                // 100 minus the value on the line matching MemFreeStr as a percentage of MemTotal.
                // For example, a total of 1000000 and 250000 on the matched line prints 75.00.
                string regEx = IonPerformanceCounter.MemFreeStr;
                string perfMonCmd = @"awk '/MemTotal/ {total=$2} /"+regEx+@"/ {available=$2} END {usage=100-((available/total)*100); printf ""%.2f"", usage}' /proc/meminfo";

                string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Exactly one non-negative integer percentage is accepted.
                if (args.Length != 1 || !uint.TryParse(args[0], out uint percentageRequested))
                {
                    s.Send(Encoding.UTF8.GetBytes("Invalid arguments\r\n"));
                    return;
                }

                string ramUsage = LinuxHelper.ExecuteLinuxCommand(perfMonCmd);
                s.Send(Encoding.UTF8.GetBytes("Initial Ram Usage: " + ramUsage + "%%\r\n"));
                // Parsed with the current culture; a reading that does not parse leaves the value
                // at 0.
                double.TryParse(ramUsage, out double ramUsage_d);
                try
                { 
                    // Allocates 10 MB blocks until the measured usage reaches the target; a target
                    // already reached allocates nothing. Every byte is written so that the pages
                    // are really in use and show in /proc/meminfo, and each block stays referenced
                    // by the static list after the command returns.
                    while (ramUsage_d < percentageRequested)
                    {
                        //allocate a chunk of 10MB
                        byte[] memoryChunk = new byte[10 * 1024 * 1024];
                        m_MemoryChunks.Add(memoryChunk);

                        for (int i = 0; i < memoryChunk.Length; i++)
                        {
                            memoryChunk[i] = 0xff;
                        }

                        ramUsage = LinuxHelper.ExecuteLinuxCommand(perfMonCmd);
                        double.TryParse(ramUsage, out ramUsage_d);
                    }
                    s.Send(Encoding.UTF8.GetBytes("Final Ram Usage: " + ramUsage + "%%\r\n"));
                }
                catch (OutOfMemoryException)
                {
                    // Blocks already allocated stay in the list until freememory releases them.
                    s.Send(Encoding.UTF8.GetBytes("Out of memory!"));
                    return; 
                }
            }
            else
            {
                s.Send(Encoding.UTF8.GetBytes("Invalid arguments\r\n"));
            }
        }

        void CmdFreeMemory(string arg, Socket s)
        {
            // Reports usage with the same awk measurement as fillmemory, before and after
            // releasing the blocks.
            string regEx = IonPerformanceCounter.MemFreeStr;
            string perfMonCmd = @"awk '/MemTotal/ {total=$2} /" + regEx + @"/ {available=$2} END {usage=100-((available/total)*100); printf ""%.2f"", usage}' /proc/meminfo";

            string ramUsage = LinuxHelper.ExecuteLinuxCommand(perfMonCmd);
            s.Send(Encoding.UTF8.GetBytes("Initial Ram Usage: " + ramUsage + "%%\r\n"));

            //free all allocated chunks
            m_MemoryChunks.Clear();

            //try to collect as much memory as possible
            GC.Collect();  //may NOT fire a GC, so explicitly wait for GC to be done
            GC.WaitForPendingFinalizers();

            ramUsage = LinuxHelper.ExecuteLinuxCommand(perfMonCmd);
            s.Send(Encoding.UTF8.GetBytes("Final Ram Usage: " + ramUsage + "%%\r\n"));
        }

        private void CmdSystemInformation(string arg, Socket s)
        {
            // make sure to have up to date system information
            string filename = Troubleshooting.GetInstance().GetSystemInformation();
            // GetSystemInformation returns a file path, and the file's whole text is sent.
            s.Send(Encoding.UTF8.GetBytes(File.ReadAllText(filename) + "\r\n"));
        }

        private void CmdShellWatchdog(string arg, Socket s)
        {
            // Tokens are read as key/value pairs after splitting on spaces and '=', and keys match
            // by prefix in any case. A non-boolean enable throws before any setting is applied,
            // and ProcessCommand logs the exception. Levels that do not parse are skipped, and
            // unknown keys are reported without stopping the rest.
            string[] args = arg.Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);

            bool? enabled = null;
            double? warningLevel = null;
            double? criticalLevel = null;

            for (int i = 0; i < args.Length; i += 2)
            {
                if (args[i].StartsWith("enable", true, CultureInfo.InvariantCulture))
                {
                    if (bool.TryParse(args[i + 1], out bool isEnabled))
                    {
                        enabled = isEnabled;
                    }
                    else
                    {
                        throw new InvalidCastException();
                    }
                }
                else if (args[i].StartsWith("warninglevel", true, CultureInfo.InvariantCulture))
                {
                    if (double.TryParse(args[i + 1], out double tmpWarning))
                    {
                        warningLevel = tmpWarning;
                    }
                }
                else if (args[i].StartsWith("criticallevel", true, CultureInfo.InvariantCulture))
                {
                    if (double.TryParse(args[i + 1], out double tmpCritical))
                    {
                        criticalLevel = tmpCritical;
                    }
                }
                else
                {
                    s.Send(Encoding.UTF8.GetBytes(String.Format("Unknown parameter {0}\r\n", args[i])));
                }
            }

            // enable is applied in every mode; the two thresholds below are kept only outside dev
            // mode.
            if (enabled != null)
            {
                ConfigurationSettings.GetInstance().ShellWatchdogEnabled = enabled.Value;
            }

            if (warningLevel != null)
            {
                var cfg = ConfigurationSettings.GetInstance();
                // warn only out of dev mode: vdc run watchdogs testing with very low thresholds
                if (!cfg.IsDevMode)
                {
                    cfg.ShellWatchdogWarningThresholdLevel = warningLevel.Value;
                }
            }

            if (criticalLevel != null)
            {
                var cfg = ConfigurationSettings.GetInstance();
                // warn only out of dev mode: vdc run watchdogs testing with very low thresholds
                if (!cfg.IsDevMode)
                {
                    cfg.ShellWatchdogCriticalThresholdLevel = criticalLevel.Value;
                }
            }
        }

        private bool ConsoleThreadStop(int threadId, Exception e)
        {
            // Handed to ThreadManager for the listener threads. It returns true when the console
            // is being stopped; otherwise it logs the exception as unexpected and returns false.
            if (m_CommandConsoleThreadStopped)
            {
                return true;
            }
            else
            {
                m_Logger.Log(TraceModule.CommandConsole, "Unexpected error in the ConsoleThread.", e);
                return false;
            }
        }

        private static void ConsoleThread(object data)
        {
            // Each listener thread runs this loop with its own start info until the stop flag is
            // set. It creates and binds its listening socket whenever none exists and polls it. On
            // a pending connection it serves the whole session while holding the shared lock:
            // welcome, login, then one command per line until the client leaves.
            ConsoleThreadStartInfo arg = (ConsoleThreadStartInfo)data;
            CommandConsole consoleObj = arg.ConsoleObj;
            while (m_CommandConsoleThreadStopped == false)
            {
                try
                {
                    if (arg.ListenSocket == null)
                    {
                        arg.ListenSocket = new Socket(arg.AddrFamily, SocketType.Stream, ProtocolType.Tcp);
                        // One listener per family, as on Windows: on Linux an IPv6 socket also takes IPv4.
                        if (arg.AddrFamily == AddressFamily.InterNetworkV6)
                            arg.ListenSocket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, true);

                        // Listen on specific port
                        int serverPort = c_CommandConsolePort;
                        IConfigurationSettings settings = ConfigurationSettings.GetInstance();
                        if (settings.IsEmulator || settings.OverrideConsoleServerPort != -1) //if in emulator, use config tool value
                        {
                            serverPort = settings.OverrideConsoleServerPort;
                        }
                        // Binds to the family's any-address on the chosen port. A failure throws
                        // SocketException, which makes the catch below close the socket and retry
                        // after 250 ms.
                        arg.ListenSocket.Bind(new IPEndPoint(arg.AnyAddr, serverPort));
                        arg.ListenSocket.Listen(c_ConsoleListenBacklog);
                        // Only the listener is non-blocking; AcceptConnection sets the accepted
                        // sockets to blocking.
                        arg.ListenSocket.Blocking = false;
                    }

                    // Poll the socket with workaround to avoid SocketException of type 10060 / 10035
                    if (arg.ListenSocket.Poll(DefaultListenTimeout, SelectMode.SelectRead))
                    {
                        // Held across the accept and the entire session, so a client on the other
                        // address family waits until this one disconnects.
                        lock (consoleObj.m_IpV4_V6Lock)
                        {
                            consoleObj.AcceptConnection(arg.ListenSocket);
                            if (consoleObj.IsConnected)
                            {
                                // A fresh context per client collects that client's event
                                // subscriptions.
                                ConsoleClientContext ctx = new ();
                                try
                                {
                                    consoleObj.Welcome();
                                    while (m_CommandConsoleThreadStopped == false)
                                    {
                                        // A failed login returns false and the loop asks again,
                                        // re-checking the stop flag between attempts.
                                        if (consoleObj.Authenticate())
                                        {
                                            // Logged before every line read, so each command
                                            // counts as one view entry.
                                            m_UALogger.Log(TraceModule.CommandConsole, UserAccessAction.View, "CLI");
                                            string line = consoleObj.WaitForData(false);
                                            if (line == null)
                                            {
                                                break;
                                            }

                                            consoleObj.ProcessCommand(line, ctx);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Any exception ends the session, including the one
                                    // WaitForData raises when the client disconnects.
                                    IonLogger.GetInstance().Log(TraceModule.CommandConsole, TraceLevel.Error, String.Format("Console Client Thread exception! {0}", e));
                                }
                                finally
                                {
                                    // Subscriptions made with eventslog are removed when the
                                    // client leaves, and then the cached login is cleared.
                                    if (ctx.m_EventSubscribers.Count > 0)
                                    {
                                        IEventManager eventManager = EventManager.GetInstance();
                                        foreach (var kvp in ctx.m_EventSubscribers)
                                        {
                                            IonLogger.GetInstance().Log(TraceModule.CommandConsole, TraceLevel.Information, "Console Client disconnected, Unsubscribing " + kvp.Key);
                                            eventManager.Unregister(kvp.Value);
                                        }
                                    }
                                    consoleObj.Logout();
                                }
                                consoleObj.CloseConnection();
                            }
                            else
                            {
                                // The accept failed, so the thread waits a second before polling
                                // again.
                                Thread.Sleep(1000);
                            }
                        }
                    }
                }
                catch (SocketException se)
                {
                    // The listening socket is discarded and rebuilt on the next pass. Only
                    // SocketException is handled here; any other exception leaves the loop.
                    if (arg.ListenSocket != null)
                    {
                        arg.ListenSocket.Close();
                        arg.ListenSocket = null;
                    }
                    IonLogger.GetInstance().Log(TraceModule.CommandConsole, "The ConsoleThread has received an exception on socket listening.", se);
                    Thread.Sleep(250);
                }
            }
        }

        /// <summary>
        /// Enable or disable the dev mode
        /// </summary>
        /// <param name="arg">True= enable, False= disable</param>
        private void CmdDevMode(string arg, Socket s)
        {
            try
            {
                // Reads the 'enable' and 'perm' keys, in exact case, from pairs separated by '='
                // and spaces; with fewer than two tokens nothing happens. enable defaults to
                // false, so 'devmode perm=true' disables dev mode and removes the marker file.
                bool isEnabled = false;
                bool isPermanent = false;
                string[] args = arg.Split(new[] { '=', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (args.Length >= 2)
                {
                    for (int i = 0; i < args.Length; i += 2)
                    {
                        switch (args[i])
                        {
                            case "enable":
                                if (!bool.TryParse(args[i + 1], out isEnabled))
                                {
                                    s.Send(Encoding.UTF8.GetBytes($"Unable to parse argument {arg}\r\n"));
                                    return;
                                }
                                break;
                            case "perm":
                                if (!bool.TryParse(args[i + 1], out isPermanent))
                                {
                                    s.Send(Encoding.UTF8.GetBytes($"Unable to parse argument {arg}\r\n"));
                                    return;
                                }

                                break;
                        }
                    }

                    try
                    {
                        // Enabling dev mode sets DisableTaskMgr to 0 in the system policies key,
                        // and disabling sets it to 1.
                        using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\System", true))
                        {
                            key.SetValue("DisableTaskMgr", !isEnabled ? 1 : 0, RegistryValueKind.DWord);
                        }
                    }
                    catch
                    {
                        s.Send(Encoding.UTF8.GetBytes($"Error enabling/disabling Task Manager.\r\n"));
                    }

                    try
                    {
                        // AutoShareWks follows the enable value. The server service is then
                        // restarted through PowerShell, and the code waits for that process to
                        // exit.
                        using (var key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services\LanmanServer\Parameters", true))
                        {
                            key.SetValue("AutoShareWks", isEnabled ? 1 : 0, RegistryValueKind.DWord);

                            // Restart LanmanServer to apply AutoShareWks
                            var psi = new System.Diagnostics.ProcessStartInfo("powershell.exe");
                            psi.CreateNoWindow = true;
                            psi.UseShellExecute = false;
                            psi.Arguments = "Restart-Service -Force -Name LanmanServer";
                            using (var process = System.Diagnostics.Process.Start(psi))
                            {
                                process.WaitForExit();
                            }
                        }
                    }
                    catch
                    {
                        s.Send(Encoding.UTF8.GetBytes($"Error enabling/disabling admin shares.\r\n"));
                    }

                    try
                    {
                        // Disable port O - IPC
                        var psi = new System.Diagnostics.ProcessStartInfo("net.exe");
                        psi.CreateNoWindow = true;
                        psi.UseShellExecute = false;
                        // The IPC$ share is deleted on every run, whether dev mode is being
                        // enabled or disabled.
                        psi.Arguments = "share IPC$ /delete";
                        using (var process = System.Diagnostics.Process.Start(psi))
                        {
                            process.WaitForExit();
                        }
                    }
                    catch
                    {
                        s.Send(Encoding.UTF8.GetBytes($"Error disabling IPC$.\r\n"));
                    }

                    // perm creates or deletes devmode.bin in the production directory. Each step
                    // above reports its own failure, and the following steps still run.
                    if (isPermanent)
                    {
                        try
                        {
                            var file = Path.Combine(EnvironmentInfo.GetIonProdDirectory().FullName, "devmode.bin");

                            if (isEnabled && !File.Exists(file))
                            {
                                File.Create(file).Close();
                            }

                            if (!isEnabled && File.Exists(file))
                            {
                                File.Delete(file);
                            }
                        }
                        catch
                        {
                            s.Send(Encoding.UTF8.GetBytes($"Error persisting the new settings.\r\n"));
                        }
                    }
                }
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes($"Unable to parse argument {arg}\r\n"));
            }
        }

        /// <summary>
        /// Enable or disable the certification mode
        /// </summary>
        /// <param name="arg">True= enable, False= disable</param>
        private void CmdCertMode(string arg, Socket s)
        {
            try
            {
                // Without an argument, only the current certification mode is reported.
                if (string.IsNullOrWhiteSpace(arg))
                {
                    bool isCertified = ConfigurationSettings.GetInstance().IsCertMode;
                    s.Send(Encoding.UTF8.GetBytes($"certmode: {isCertified}\r\n"));
                    return;
                }

                const string c_prmEnable = "enable=";
                string[] args = arg.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                bool found = false;
                bool enable = false;
                // The first enable= word that parses wins.
                for (int i = 0; i < args.Length && !found; i++)
                {
                    if (args[i].StartsWith(c_prmEnable) && bool.TryParse(args[i].Substring(c_prmEnable.Length), out enable))
                    {
                        found = true;
                    }
                }

                if (found)
                {
                    var certModeFile = Path.Combine(EnvironmentInfo.GetIonProdDirectory().FullName, "certmode.bin");
                    // XOR is true only when the requested state differs from whether the marker
                    // file exists. enable=true with no certmode.bin creates the file and reboots;
                    // with the file present, the reply says the mode is already enabled.
                    if (enable ^ File.Exists(certModeFile))
                    {
                        if (enable)
                        {
                            File.Create(certModeFile).Close();
                        }
                        else
                        {
                            File.Delete(certModeFile);
                        }

                        s.Send(Encoding.UTF8.GetBytes($"Certification mode changed, rebooting in 5 seconds\r\n"));
                        // Waits the announced five seconds on the session thread before rebooting.
                        Thread.Sleep(5000);
                        SystemReboot.Reboot(false, RebootInfo.CertModeChanged);
                    }
                    else
                    {
                        s.Send(Encoding.UTF8.GetBytes($"Certification mode is already {(enable ? "enabled" : "disabled")}\r\n"));
                    }
                }
                else
                {
                    s.Send(Encoding.UTF8.GetBytes("Error while parsing the certmode command, ex: certmode [enable={true|false}]\r\n"));
                }
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes($"Error executing command certmode with args {arg}\r\n"));
            }
        }

        /// <summary>
        /// Enable or disable the diag mode
        /// </summary>
        /// <param name="arg">True= enable, False= disable</param>
        private void CmdDiagMode(string arg, Socket s)
        {
            try
            {
                bool isEnabled = false;
                // At least two tokens are needed, and only the exact key 'enable' is read. If that
                // key is absent, isEnabled stays false, so 'diagmode x=y' turns the diagnostic
                // mode off.
                string[] args = arg.Split(new[] { '=', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (args.Length >= 2)
                {
                    for (int i = 0; i < args.Length; i += 2)
                    {
                        if (args[i] == "enable" && !bool.TryParse(args[i + 1], out isEnabled))
                        {
                            s.Send(Encoding.UTF8.GetBytes($"Unable to parse argument {arg}\r\n"));
                            return;
                        }
                    }

                    try
                    {
                        m_SysService.SetDiagnosticMode(isEnabled);
                    }
                    catch
                    {
                        s.Send(Encoding.UTF8.GetBytes($"Internal error while activating/deactivating diagnostic mode.\r\n"));
                    }
                }
            }
            catch
            {
                s.Send(Encoding.UTF8.GetBytes($"Unable to parse argument {arg}\r\n"));
            }
        }

        /// <summary>
        /// Fire an event as if a new file was created
        /// </summary>
        /// <param name="arg">Full path of the new file</param>
        private void CmdNewVideoFile(string arg, Socket s)
        {
            // The file must exist, and its name must split on '_' into exactly four parts. The
            // second part holds the date as yyyyMMdd and the third the time as HHmmss followed by
            // fraction digits.
            if (File.Exists(arg))
            {
                // We are testing with an actual file just copied, no need to change the access time in the file name.
                try
                {
                    string[] filename = Path.GetFileName(arg).Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                    if (filename.Length == 4)
                    {
                        // Dashes are inserted from right to left so the earlier positions stay
                        // valid: eight digits in yyyyMMdd order become yyyy-MM-dd.
                        string date = filename[1].Insert(6, "-").Insert(4, "-");
                        // Likewise, '143005123' becomes '14:30:05.123'.
                        string time = filename[2].Insert(6, ".").Insert(4, ":").Insert(2, ":");
                        EventManagerArgs e = new ("AsfFileWriter");
                        e[EventArgsNames.Clip] = arg;
                        e[EventArgsNames.ActionArchive] = "updated";
                        // Parsed as UTC with the invariant culture and stored as round-trip 'o'
                        // text.
                        e[EventArgsNames.CreationTime] = DateTime.Parse(date + " " + time, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
                        // The rest of the clip metadata is fixed: 120 seconds in ticks, no audio,
                        // unlocked, 30 fps, bitrate 2000, profile h264 and video stream 1.
                        e[EventArgsNames.Duration] = TimeSpan.FromSeconds(120).Ticks;
                        e[EventArgsNames.HasAudio] = false;
                        e[EventArgsNames.LockState] = "unlocked";
                        e[EventArgsNames.FrameRate] = 30;
                        e[EventArgsNames.Bitrate] = 2000;
                        e[EventArgsNames.ProfileId] = "h264";
                        e[EventArgsNames.VideoStreamId] = 1;
                        // Fired asynchronously, with AsfFileWriter as the source, on the recorder
                        // clip updated topic.
                        EventManager.GetInstance().FireAsync("AsfFileWriter", EventTopicNames.SystemRecorderClipUpdated, e);
                    }
                }
                catch
                {
                    s.Send(Encoding.UTF8.GetBytes("Error processing\r\n"));
                }
            }
            else
            {
                s.Send(Encoding.UTF8.GetBytes("File not found\r\n"));
            }
        }

        /// <summary>
        /// Lists the console's only subscription: the network initialized topic, handled by
        /// OnNetworkInitialized.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            var events = new List<EventSubscriberAttribute>
            {
                new (EventTopicNames.SystemOnNetworkInitialized, OnNetworkInitialized),
            };

            return events.GetEnumerator();
        }
        // A class, so that Stop closes the socket the thread listens on (a struct hands the thread a copy).
        private class ConsoleThreadStartInfo
        {
            /// <summary>
            /// Thread id from ThreadManager, or -1 when no thread was created.
            /// </summary>
            public int ThreadId;
            public CommandConsole ConsoleObj;
            public AddressFamily AddrFamily;
            public IPAddress AnyAddr;
            /// <summary>
            /// Created and bound by the listener thread. Stop closes it through this shared object
            /// and then sets it to null.
            /// </summary>
            public Socket ListenSocket;
        }
        #endregion
    }
}
