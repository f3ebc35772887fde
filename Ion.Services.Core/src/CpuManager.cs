/*
 * Keeps one manager per process that lists the boards present at start, counts their detections
 * and successful reboots, and passes watchdog, boot, shutdown, docking and reboot requests
 * straight through to native exports. CreateInstance builds and starts the instance under a static
 * lock, GetInstance falls back to it, and Dispose empties the static slot so the next GetInstance
 * builds a fresh one. The board list and the statistics dictionary share one lock, the list object
 * itself, and readers only ever receive copies of the list. Liveness combines that list with a
 * native query of each board's first CPU. GPS reads go through SensoryDeviceManager, update a
 * status field and raise NewGpsPosition only when the fix timestamp changes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    /// <summary>
    /// Keeps track of the boards and CPUs of the device (which are present and answering), their
    /// reboots, the hardware watchdog, the boot and shutdown settings of the power controller, the
    /// docking state and the GPS fix. The board supervision itself runs in the unmanaged framework
    /// (Ion.Framework.Unmanaged); this class is its managed side. One instance per process:
    /// SystemService creates it (CreateInstance) and the other services reach it through GetInstance.
    /// </summary>
    public class CpuManager : ICpuManager
    {
        #region Unmanaged Code

        /// <summary>
        /// SetLastError makes the runtime keep the native error code after each call so
        /// Marshal.GetLastWin32Error can read it, and SuppressUnmanagedCodeSecurity skips the
        /// security stack walk on every call; every import in this region carries both attributes.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool CpuManagerRpcReboot(BoardInfoBoard board, BoardInfoCpu cpu, uint rebootInfo);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void CpuManagerUpdateRtc();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool CpuManagerGetDiagnostics(BoardInfoBoard board, BoardInfoCpu cpu, ref IntPtr variantListStream);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool CpuManagerGetCpuMemInfo(BoardInfoBoard board, BoardInfoCpu cpu, ref IntPtr variantListStream);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool CpuManagerGetCpuLoad(BoardInfoBoard board, BoardInfoCpu cpu, ref IntPtr variantListStream);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool CpuManagerConfigureAddon(BoardInfoBoard board, BoardInfoCpu cpu, IntPtr variantListIn, ref IntPtr variantListOut);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool CpuManagerGetAddonStatus(BoardInfoBoard board, BoardInfoCpu cpu, IntPtr variantListIn, ref IntPtr variantListOut);

        /// <summary>
        /// The private imports from here on are reached only through the instance methods of this
        /// class, which add no checks of their own apart from IsAlive.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool CpuManagerIsCpuAlive(BoardInfoBoard board, BoardInfoCpu cpu);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void CpuManagerSetHardwareWatchdog(bool enable);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void CpuManagerStopWatchdogRefresh();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool CpuManagerSendBootLoader(BoardInfoBoardCpuInfo dest, IntPtr data, uint size);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern byte CpuManagerGetCpldVersion();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool CpuManagerGetAutomaticBoot();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void CpuManagerSetAutomaticBoot(bool active);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern byte CpuManagerGetDelayedBootTime();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void CpuManagerSetDelayedBootTime(byte bootDelay);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int CpuManagerGetDelayedShutdownTime();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void CpuManagerSetDelayedShutdownTime(int delay);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool CpuManagerCheckDockingState();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void CpuManagerSetDockingMode(int mode);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern bool CpuManagerCheckHwReset();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void CpuManagerRebootMicroC();

        #endregion

        #region Members

        /// <summary>
        /// Guards s_Instance during creation and lookup, and also m_Disposed in Dispose.
        /// </summary>
        private static readonly object s_LockObject = new object();
        private static CpuManager s_Instance;

        private readonly ILogger m_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Read only by ToString; it does not change how boards are listed or queried.
        /// </summary>
        private readonly bool m_IpV6Supported;
        /// <summary>
        /// Both this dictionary and m_BoardInfos are guarded by locking m_BoardInfos, so a
        /// statistics update and a list rebuild never interleave.
        /// </summary>
        private readonly Dictionary<BoardInfoBoard, BoardStatistics> m_BoardStats = new Dictionary<BoardInfoBoard, BoardStatistics>();
        private readonly List<BoardInfoBoard> m_BoardInfos = new List<BoardInfoBoard>();
        private GpsStatus m_GpsStatus = GpsStatus.Unknown;
        /// <summary>
        /// Starting at MinValue means the first fix with any other timestamp counts as new and
        /// raises NewGpsPosition.
        /// </summary>
        private DateTime m_LastGpsFix = DateTime.MinValue;
        private bool m_Disposed;

        #endregion

        #region Events

        public event NewGpsPositionDelegate NewGpsPosition;

        #endregion

        #region Construction

        /// <summary>
        /// Private, so instances come only from CreateInstance; IsVolumeCorrectlyMapped starts true
        /// and stays so until a caller sets it.
        /// </summary>
        private CpuManager(bool ipV6Supported)
        {
            m_IpV6Supported = ipV6Supported;
            IsVolumeCorrectlyMapped = true;
        }

        /// <summary>
        /// Creates the manager of the process and starts it.
        /// </summary>
        public static CpuManager CreateInstance(bool ipV6Supported)
        {
            // Start runs inside the static lock, so a concurrent GetInstance waits until the board
            // list is filled instead of seeing an empty manager.
            lock (s_LockObject)
            {
                // Once an instance exists, the ipV6Supported argument of later calls is ignored
                // and the existing manager is returned.
                if (s_Instance == null)
                {
                    s_Instance = new CpuManager(ipV6Supported);
                    s_Instance.Start();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// The manager of the process; created (IPv4 only) when SystemService has not created it yet.
        /// </summary>
        public static CpuManager GetInstance()
        {
            lock (s_LockObject)
            {
                // CreateInstance locks s_LockObject again while this thread already holds it; C#
                // locks are reentrant for the owning thread, so this does not deadlock.
                return s_Instance ?? CreateInstance(false);
            }
        }

        #endregion

        #region ICpuManager

        /// <summary>
        /// Lists the boards present and records when each was detected.
        /// </summary>
        public bool Start()
        {
            // Start may run again later: the list is rebuilt but the dictionary is not cleared, so
            // a board found again has DetectCount reset to 1 (its reboot count is replaced too),
            // and entries for boards no longer present remain.
            lock (m_BoardInfos)
            {
                m_BoardInfos.Clear();
                // Incrementing the enum visits every integer value from FIRST to LAST inclusive,
                // named or not, and each one is asked IsBoardPresent.
                for (var board = BoardInfoBoard.BOARDINFO_BOARD_FIRST; board <= BoardInfoBoard.BOARDINFO_BOARD_LAST; board++)
                {
                    if (BoardInfoWrapper.IsBoardPresent(board))
                    {
                        m_BoardInfos.Add(board);
                        m_BoardStats[board] = new BoardStatistics { DetectCount = 1, LastDetectTime = DateTime.UtcNow };
                    }
                }
            }
            m_Logger.Log(TraceModule.System, TraceLevel.Info, "CpuManager started: " + ToString());
            return true;
        }

        public List<BoardInfoBoard> BoardInfos
        {
            get
            {
                lock (m_BoardInfos)
                {
                    // A copy taken under the lock, so callers can iterate or change it without
                    // racing Start or altering the internal list.
                    return new List<BoardInfoBoard>(m_BoardInfos);
                }
            }
        }

        /// <summary>
        /// The boards present whose first CPU answers.
        /// </summary>
        public List<BoardInfoBoard> BoardDetected
        {
            get
            {
                // Each IsAlive call takes its own copy of the list and makes one native query of
                // CPU0, so the result is a snapshot that can change between boards.
                return BoardInfos.FindAll(b => IsAlive((int)b));
            }
        }

        public bool IsAlive(int boardId)
        {
            var board = (BoardInfoBoard)boardId;
            // The int is cast to the enum without a range check; an id that is not in the list
            // short-circuits to false and the native call is skipped, e.g. an id past LAST gives
            // false.
            return BoardInfos.Contains(board) && CpuManagerIsCpuAlive(board, BoardInfoCpu.BOARDINFO_CPU0);
        }

        public bool IsDisconnected(int boardId)
        {
            return !BoardInfos.Contains((BoardInfoBoard)boardId);
        }

        public bool IsInitializing(int boardId)
        {
            // Together these give three states per id: disconnected when not listed, initializing
            // when listed but CPU0 does not answer, alive when listed and answering.
            return !IsDisconnected(boardId) && !IsAlive(boardId);
        }

        public bool RebootBoard(int board, RebootInfo info = RebootInfo.Unknown)
        {
            // Logged before the attempt, so requests that fail natively also leave a trace.
            m_Logger.Log(TraceModule.System, TraceLevel.Warn, string.Format("Reboot of board {0} requested ({1})", board, info));
            var done = CpuManagerRpcReboot((BoardInfoBoard)board, BoardInfoCpu.BOARDINFO_CPU0, (uint)info);
            // Only a reboot the native call reports as done is counted; the entry is read,
            // incremented and written back under the list lock, so a board with two completed
            // reboots shows RebootCount 2.
            if (done)
            {
                lock (m_BoardInfos)
                {
                    BoardStatistics stats;
                    m_BoardStats.TryGetValue((BoardInfoBoard)board, out stats);
                    stats.RebootCount++;
                    m_BoardStats[(BoardInfoBoard)board] = stats;
                }
            }
            return done;
        }

        public BoardStatistics GetBoardStats(BoardInfoBoard board)
        {
            lock (m_BoardInfos)
            {
                BoardStatistics stats;
                // For a board never detected, TryGetValue leaves the default value of
                // BoardStatistics, which is what the caller receives.
                m_BoardStats.TryGetValue(board, out stats);
                return stats;
            }
        }

        /// <summary>
        /// The system is going down: the watchdog is no longer refreshed, so a hung shutdown still
        /// ends in a reset.
        /// </summary>
        public void SystemRebootStarted()
        {
            StopWatchdogRefresh();
        }

        public void SetHardwareWatchdog(bool enable)
        {
            CpuManagerSetHardwareWatchdog(enable);
        }

        public void StopWatchdogRefresh()
        {
            CpuManagerStopWatchdogRefresh();
        }

        public bool SendBootLoader(BoardInfoBoardCpuInfo Dest, IntPtr pData, uint size)
        {
            return CpuManagerSendBootLoader(Dest, pData, size);
        }

        /// <summary>
        /// The slave boards' firmware changed: their boot loader dates and versions are read again
        /// by the next board description.
        /// </summary>
        public void UpdateSlaveCpuTimes()
        {
            CpuManagerUpdateRtc();
        }

        public byte GetCpldVersion()
        {
            return CpuManagerGetCpldVersion();
        }

        public bool GetAutomaticBoot()
        {
            return CpuManagerGetAutomaticBoot();
        }

        public void SetAutomaticBoot(bool active)
        {
            CpuManagerSetAutomaticBoot(active);
        }

        public byte GetDelayedBootTime()
        {
            return CpuManagerGetDelayedBootTime();
        }

        public void SetDelayedBootTime(byte bootDelay)
        {
            // The delay is a byte, so only 0 to 255 can be passed; no conversion or check happens
            // before the native call.
            CpuManagerSetDelayedBootTime(bootDelay);
        }

        public int GetDelayedShutdownTime()
        {
            return CpuManagerGetDelayedShutdownTime();
        }

        public void SetDelayedShutdownTime(int Delay)
        {
            CpuManagerSetDelayedShutdownTime(Delay);
        }

        public bool CheckDockingState()
        {
            return CpuManagerCheckDockingState();
        }

        public void SetDockingMode(DockingMode mode)
        {
            CpuManagerSetDockingMode((int)mode);
        }

        public bool CheckHwReset()
        {
            return CpuManagerCheckHwReset();
        }

        public void RebootMicroC()
        {
            CpuManagerRebootMicroC();
        }

        /// <summary>
        /// Smallest amount of data a board sends between two supervision messages.
        /// </summary>
        public int TheoreticalMinimalByteReceived
        {
            // Constant 0 for every board, regardless of what has been received.
            get { return 0; }
        }

        public bool IsVolumeCorrectlyMapped { get; set; }

        public bool IsSlaveUpdateInProgress { get; set; }

        public bool NetLogsEnabled { get; set; }

        public bool IsGpsSupported()
        {
            return SensoryDeviceManager.IsSensorSupported(SensoryDeviceManager.SensorType.GPS);
        }

        public GpsStatus CurrentGpsStatus
        {
            get { return m_GpsStatus; }
        }

        /// <summary>
        /// Reads the last fix of the GPS receiver. A new fix is also handed to NewGpsPosition.
        /// </summary>
        public bool GetGpsPosition(ref GpsPosition Position)
        {
            // Each path sets the status, so CurrentGpsStatus reflects the last call: NotDetected
            // without a GPS sensor, Searching when the read fails or returns an empty list, Online
            // after a fix is copied.
            if (!IsGpsSupported())
            {
                m_GpsStatus = GpsStatus.NotDetected;
                return false;
            }

            var vaList = new VariantList();
            if (!SensoryDeviceManager.GetSensorData(SensoryDeviceManager.SensorType.GPS, ref vaList) || vaList.Count == 0)
            {
                m_GpsStatus = GpsStatus.Searching;
                return false;
            }

            var data = new SensorDataGps();
            data.Deserialize(ref vaList);
            // A null argument gets a new object assigned back through ref; otherwise the caller's
            // object is overwritten field by field.
            if (Position == null)
            {
                Position = new GpsPosition();
            }
            Position.Latitude = data.Latitude;
            Position.Longitude = data.Longitude;
            Position.Speed = data.Speed;
            Position.Acceleration = data.Acceleration;
            Position.Heading = data.Heading;
            Position.Timestamp = data.TimestampUtc;
            m_GpsStatus = GpsStatus.Online;

            // Repeated polls returning the same fix still return true but raise the event only
            // once: two calls seeing timestamp T fire once, a third with T2 fires again.
            if (data.TimestampUtc != m_LastGpsFix)
            {
                m_LastGpsFix = data.TimestampUtc;
                // Handlers run synchronously on the polling thread and receive the same object the
                // caller passed in, so changes they make are visible to the caller.
                NewGpsPosition?.Invoke(Position);
            }
            return true;
        }

        /// <summary>
        /// Publishes the current GPS status, as the receiver does when it changes.
        /// </summary>
        public void FireGpsStatusEvent()
        {
            var args = new EventManagerArgs("System");
            // The status is sent as its enum name, such as Searching or Online.
            args["status"] = m_GpsStatus.ToString();
            EventManager.GetInstance().Fire(this, "System/GpsStatusChanged", args);
        }

        /// <summary>
        /// GPS positions are broadcast by GpsManager over the network; the manager has no broadcast
        /// of its own.
        /// </summary>
        public bool StartGpsBroadcast(string Interface, ushort Port, uint Interval)
        {
            // The interface, port and interval are ignored and the result is false on every call.
            return false;
        }

        public void StopGpsBroadcast()
        {
        }

        public override string ToString()
        {
            // Two boards with IPv6 off give "2 board(s) [X,Y], IPv6 off", where X and Y are the
            // enum names joined by commas; the list is copied once per use.
            return string.Format("{0} board(s) [{1}], IPv6 {2}", BoardInfos.Count, string.Join(",", BoardInfos), m_IpV6Supported ? "on" : "off");
        }

        public void Dispose()
        {
            // Only the first call has an effect; it drops all GPS handlers and, if this object is
            // the current instance, empties the slot so the next GetInstance creates and starts a
            // new manager; no native call is made.
            lock (s_LockObject)
            {
                if (m_Disposed)
                {
                    return;
                }
                m_Disposed = true;
                NewGpsPosition = null;
                if (s_Instance == this)
                {
                    s_Instance = null;
                }
            }
        }

        #endregion
    }
}
