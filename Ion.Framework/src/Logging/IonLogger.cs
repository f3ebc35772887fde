using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework.Logging
{
    [EventPublisher("System/OnCriticalLog")]
    public sealed class IonLogger: ILogger, IUserAccessLogger, IDisposable
    {
        /// <summary>
        /// Nested type that encapsulates the native Logger implemenation.
        /// </summary>
        internal class InternalUnmanagedLogger
        {
            #region P/Invokes
            [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            extern static void LoggerInit(uint size);

            [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            extern static void ExportVolatileLogs(BoardInfoBoardCpuInfo BoardCpu, ref IntPtr logItems);

            [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            extern static void ResetBuffer(uint size);

            [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            extern static void SetTraceModuleMask(int moduleMask);

            [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            extern static void SetTraceConsoleLevel(TraceLevel level);

            [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            extern static void SetTraceVolatileLevel(TraceLevel level);

            private int m_Size = Constants.MaxVolatileLogQueueLength;
            /// <summary>
            /// Layout must match the native struct field by field and in this order; the timestamp
            /// is a fixed 30-character inline buffer and the message a pointer to an ANSI string.
            /// </summary>
            internal struct UnmanagedLogItem {
                /* struct { timestamp, tracelevel, tracemodule, threadid, message } */
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
                public string timeStamp;
                public TraceLevel traceLevel;
                public TraceModule traceModule;
                public uint threadId;
                [MarshalAs(UnmanagedType.LPStr)]
                public string message;
            };
            #endregion

            private static ILogger m_UnmanagedLogger;

            /// <summary>
            /// Constructing this captures the singleton; GetInstance must not be re-entered from
            /// here before m_Logger is set, which holds because it is assigned before
            /// InitializeUnmanagedLogger runs.
            /// </summary>
            public InternalUnmanagedLogger()
            {
                m_UnmanagedLogger = IonLogger.GetInstance();
            }

            #region Methods
            /// <summary>
            /// Any failure of the native init is swallowed, so a missing native library leaves the
            /// managed logger usable.
            /// </summary>
            public void Initialize(int size)
            {
                try
                {
                    m_Size = size;
                    LoggerInit((uint)m_Size);
                }
                catch{}
            }

            /// <summary>
            /// Setting the size also resets the native buffer, which discards the entries held
            /// there.
            /// </summary>
            public int VolatileMaximumLogItems
            {
                set
                {
                    m_Size = value;
                    ResetBuffer((uint)m_Size);
                }
            }

            public TraceModule TraceModuleMask
            {
                set
                {
                    SetTraceModuleMask(Convert.ToInt32(value));
                }
            }

            public TraceLevel TraceConsoleLevel
            {
                set
                {
                    SetTraceConsoleLevel(value);
                }
            }

            public TraceLevel TraceVolatileLevel
            {
                set
                {
                    SetTraceVolatileLevel(value);
                }
            }

            public string ExportVolatileLogs(string xpath)
            {
                IntPtr listOfList = IntPtr.Zero;
                string sceString = string.Empty;
                VariantList flatLogs = null;

                try
                {
                    StringBuilder strBuilder = new StringBuilder();
                    // Walks every board and cpu index from 0 to 7 and only queries those
                    // BoardInfoWrapper reports as present.
                    for (int i = 0; i < 8; ++i)
                    {
                        BoardInfoBoardCpuInfo boardCpu;
                        boardCpu.BoardId = (BoardInfoBoard)i;
                        for (int j = 0; j < 8; ++j)
                        {
                            boardCpu.CpuId = (BoardInfoCpu)j;
                            if (BoardInfoWrapper.IsCpuPresent(boardCpu))
                            {
                                // The same pointer variable is reused for each cpu; each stream is
                                // released once read, and the finally block releases one left over.
                                ExportVolatileLogs(boardCpu, ref listOfList);
                                if (listOfList != IntPtr.Zero)
                                {
                                    flatLogs = new VariantList();
                                    flatLogs.DeserializeFromUnmanaged(listOfList);
                                    // The unmanaged list is flat, five values per entry; the loop
                                    // runs while at least five values remain, so a trailing
                                    // partial group is skipped. E.g. Count 12 gives entries at
                                    // offsets 0 and 5 only.
                                    for (int offset = 0; ((flatLogs.Count - offset) / 5) > 0; offset += 5)
                                    {
                                        strBuilder.AppendLine(string.Format(@"<log from=""{0}.{1}"" time=""{2}"" thread.name=""{3}"" trace.module=""{4}"" trace.level=""{5}""><![CDATA[{6}]]></log>",
                                                                          (int)boardCpu.BoardId,
                                                                          (int)boardCpu.CpuId,
                                                                          flatLogs[offset+0].String,
                                                                          flatLogs[offset+1].UInt32,
                                                                          flatLogs[offset+2].String,
                                                                          flatLogs[offset+3].String,
                                                                          flatLogs[offset+4].String));
                                    }
                                    VariantList.VariantListReleaseStream(listOfList);
                                    listOfList = IntPtr.Zero;
                                }
                            }
                        }
                    }
                    sceString = strBuilder.ToString();
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.Framework, ex);
                    sceString = string.Empty;
                }
                finally
                {
                    // The stream handed back by the native side is released here, also when
                    // formatting failed.
                    if (listOfList != IntPtr.Zero)
                    {
                        VariantList.VariantListReleaseStream(listOfList);
                    }
                }
                return sceString;
            }

            public bool ResetVolatileLogs()
            {
                try
                {
                    ResetBuffer((uint)m_Size);
                }
                catch
                {
                    return false;
                }

                return true;
            }
            #endregion

            #region CallbackFunctions
            // Faked function signature, not used directly
            private static void LogCriticalFromUnmanaged(uint module, string message, IntPtr variantList)
            {
                try
                {
                    VariantList vl = new VariantList();
                    if (variantList != IntPtr.Zero)
                    {
                        vl.DeserializeFromUnmanaged(variantList);
                    }
                }
                catch { }
            }

            // Faked function signature, not used directly
            private unsafe static void LogConsoleFromUnmanaged(uint module, TraceLevel level, IntPtr message)
            {
                try
                {
                    string msg = new string((sbyte*)message);
                    System.Console.Write(msg);
                }
                catch { }
            }
            #endregion
        }

        #region Handlers
        /// <summary>
        /// Context handler to ensure capture of unmanaged logs.
        /// Notification goes here.
        /// </summary>
        [EventSubscriber("Logger/UnmanagedLog")]
        public void UnmanagedLogEvent(object sender, string topicName, EventArgs e)
        {
            // The event must carry EventManagerArgs with "level", "module" and "log" entries; any
            // other argument type makes the casts below throw.
            EventManagerArgs args = e as EventManagerArgs;
            /* Containts three pieces:
             * level: is an integer representation of the trace level
             * module: integer representation of module,
             * log: string with the log
             */
            int level = (int)args["level"];
            int module = (int)args["module"];
            // Routed through the normal Log path, so the entry goes through the same module and
            // level filters as managed logs, prefixed with the source board and cpu.
            m_Logger.Log((TraceModule)module, (TraceLevel)level, "From {0}.{1}: {2}",
                         (int)args.SourceCpu.BoardId, (int)args.SourceCpu.CpuId, (string)args["log"]);
        }
        #endregion

        #region Private Readonly Fields
        /// <summary>
        /// Embedded filename used internally for logging debug information.
        /// </summary>
        private static readonly string ms_InternalFileName = "InternalLogs.xml";
        /// <summary>
        /// Embedded filename used internally for logging debug information at bootup.
        /// </summary>
        private static readonly string ms_BootupFileName = "BootupLogs.xml";
        /// <summary>
        /// Embedded filename used internally for logging the main document.
        /// </summary>
        private static readonly string ms_MainFileName = "Logs.xml";
        /// <summary>
        /// Embedded filename used internally for new log entries.
        /// </summary>
        private static readonly string ms_EntriesFileName = "LogEntries.xml";
        /// <summary>
        /// Embedded filename used internally for archive log entries.
        /// </summary>
        private static readonly string ms_EntriesFileNameArchive = "LogEntries.xml.archive";
        /// <summary>
        /// Maximum number of NetLog entries
        /// </summary>
        private const int NET_LOG_MAX_COUNT = 500;
        #endregion

        #region Private Classes
        /// <summary>
        /// Nested class that encapsulates a queue entry.
        /// used for logging to volatile memory in an FIFO cost-effective manner
        /// </summary>
        internal class LogItem
        {
            public string m_LoggerName;
            public string m_Message;
            public int m_ThreadId;
            public string m_ThreadName;
            public DateTime m_TimeStamp = DateTime.UtcNow;
            public TraceLevel m_TraceLevel = TraceLevel.Verbose;
            public TraceModule m_TraceModule = TraceModule.None;
        }

        /// <summary>
        /// Nested class that encapsulates runtime information about a
        /// custom defined logger.
        /// </summary>
        internal class LoggerInfo
        {
            public string Name;
            public bool IsActive;
        }
        #endregion

        #region Private Static Fields
        private static IonLogger m_Logger = null;
        private static object m_LockLogger = new object();
        private static InternalUnmanagedLogger ms_UnmanagedLogger = null;
        private static uint ms_LastLogTime = 0;
        private static byte[] ms_NetLogByteArray = new byte[550];
        #endregion Private Fields

        #region Private Fields
        private Queue<LogItem> m_VolatileQueueLogs;
        private XmlWriter m_BootupWriter;
        private StreamWriter m_BootupStreamWriter;
        private DirectoryInfo m_BootupPrivateStorePath;
        private bool m_PersistInternalLogs;
        private XmlWriter m_InternalWriter;
        private StreamWriter m_InternalStreamWriter;
        private DirectoryInfo m_InternalPrivateStorePath;
        private XmlWriter m_Writer;
        private StreamWriter m_StreamWriter;
        private bool m_IsOpen;
        private long m_CurrentSystemLogLength;
        private DirectoryInfo m_PrivateStorePath;
        private bool m_ForceSystemLevel;
        private bool m_ForceLogConsoleToFile;
        private StreamWriter m_LogConsoleStreamWriter;
        private XmlWriter m_UserAccessWriter;
        private StreamWriter m_UserAccessStreamWriter;
        private bool m_UserAccessIsOpen;
        private int m_CurrentUserAccessLogLength;
        private DirectoryInfo m_UserAccessPrivateStorePath;
        private int m_SuspendLogs;
        private Queue<string> m_NetLogsQueue = new Queue<string>(NET_LOG_MAX_COUNT);
        private int m_VolatileQueueMaxLength = Constants.MaxVolatileLogQueueLength;
        private object m_LockVolatile = new object();
        private object m_LockBootup = new object();
        private bool m_PersistBootupLogs = true;
        private object m_LockInternal = new object();
        private TraceModule m_TraceModuleMask = TraceModule.All;
        private TraceLevel m_TraceConsoleLevel = TraceLevel.Verbose;
        private TraceLevel m_TraceVolatileLevel = TraceLevel.Info;
        private TraceLevel m_TraceSystemLevel = TraceLevel.Error;
        private TraceLevel m_TraceNetLogLevel = TraceLevel.Verbose;
        private TraceLevel m_TraceUserAccessLevel = TraceLevel.Info;
        private TraceLevel m_TraceBootupLevel = TraceLevel.Info;
        private int m_SystemLogMaxLength = Constants.MaxSystemLogLength;
        private object m_LockSystem = new object();
        private int m_UserAccessLogMaxLength = Constants.MaxSystemLogLength;
        private object m_LockUserAccess = new object();
        private Dictionary<string, LoggerInfo> m_LoggerInfoCollection = new Dictionary<string, LoggerInfo>();
        private Guid m_InternalPrivateStoreId = new Guid("{D8C6C65F-E19E-428e-83C8-F6BCBF8264F8}");
        private Guid m_BootupPrivateStoreId = new Guid("{BE409100-2EA4-4fb9-A52C-E52594117158}");
        private Guid m_UserAccessPrivateStoreId = new Guid("559484B4-E10B-4c35-B89E-E56F25FA794E");
        private Guid m_PrivateStoreId = new Guid("5B0F68B6-D3B6-40a8-8818-AEBAED2DEB1F");
        private DateTime m_LastLog = DateTime.MinValue;
        #endregion

        #region Constructors/Destructor
        private IonLogger()
        {}

        /// <summary>
        /// Implements singleton pattern.
        /// </summary>
        /// <returns>
        /// Instance of the ionized Logger.
        /// </returns>
        public static IonLogger GetInstance()
        {
            // Double-checked locking: the outer test avoids the lock once the instance exists, the
            // inner test stops two threads both creating it.
            if (m_Logger == null)
            {
                lock (m_LockLogger)
                {
                    if (m_Logger == null)
                    {
                        m_Logger = new IonLogger();

                        // The unmanaged side is only set up on the server; on other hosts
                        // ms_UnmanagedLogger stays null and the trace property setters that use it
                        // would throw.
                        if (ConfigurationSettings.GetInstance().IsServerSide == true)
                        {
                            m_Logger.InitializeUnmanagedLogger();
                        }
                    }
                }
            }
            return m_Logger;
        }
        #endregion

        #region Public Methods and Properties
        /// <summary>
        /// When set to true, console logging is also written to the
        /// ion.log file in the data directory.
        /// </summary>
        public bool ForceLogConsoleToFile
        {
            set { m_ForceLogConsoleToFile = value; }
            get { return m_ForceLogConsoleToFile;  }
        }

        /// <summary>
        /// Activate bootup trace calls
        /// </summary>
        public bool ActivateBootupLogs
        {
            get
            {
                return m_PersistBootupLogs;
            }
            set
            {
                // Opening or closing the bootup files is done under the logger lock so it does not
                // race with ProcessDataStoreMove or the exports.
                lock (m_LockLogger)
                {
                    m_PersistBootupLogs = value;
                    try
                    {
                        // Turn ON logging
                        if (m_PersistBootupLogs == true)
                        {
                            // A file is only opened when none is open and a store path is known;
                            // with a null path the flag is set but nothing is written.
                            if (  (m_BootupWriter == null) &&
                                  (m_BootupStreamWriter == null) &&
                                  (!(m_BootupPrivateStorePath == null))
                               )
                            {
                                string logPath = Path.Combine(m_BootupPrivateStorePath.FullName, ms_BootupFileName);

                                if (m_BootupPrivateStorePath.Exists == false)
                                {
                                    Directory.CreateDirectory(m_BootupPrivateStorePath.FullName);
                                    m_BootupPrivateStorePath.Refresh();
                                }

                                if (m_BootupPrivateStorePath.Exists == true)
                                {
                                    // CreateText truncates, so each activation starts an empty
                                    // bootup file.
                                    m_BootupStreamWriter = File.CreateText(logPath);
                                    // AutoFlush is on because this writer is never flushed
                                    // explicitly after each entry.
                                    m_BootupStreamWriter.AutoFlush = true;
                                    XmlWriterSettings settings = new XmlWriterSettings();
                                    // Fragment conformance lets many top-level log elements sit in
                                    // one file with no root element.
                                    settings.ConformanceLevel = ConformanceLevel.Fragment;
                                    settings.Indent = true;
                                    settings.OmitXmlDeclaration = false;
                                    m_BootupWriter = XmlWriter.Create(m_BootupStreamWriter, settings);
                                }
                            }
                        }
                        else
                        //Turn OFF Logging
                        {
                            if (m_BootupWriter != null && m_BootupStreamWriter != null)
                            {
                                m_BootupWriter.Close();
                                m_BootupStreamWriter.Close();
                                m_BootupStreamWriter.Dispose();

                                m_BootupWriter = null;
                                m_BootupStreamWriter = null;
                            }
                        }
                    }
                    catch (Exception){}
                }
            }
        }

        /// <summary>
        /// Activatae internal trace calls
        /// </summary>
        public bool ActivateInternalLogs
        {
            get
            {
                return m_PersistInternalLogs;
            }
            set
            {
                // Same locking and open rules as ActivateBootupLogs, applied to the internal log
                // file.
                lock (m_LockLogger)
                {
                    m_PersistInternalLogs = value;
                    try
                    {
                        // Turn ON logging
                        if (m_PersistInternalLogs == true)
                        {
                            if ((m_InternalWriter == null) &&
                                  (m_InternalStreamWriter == null) &&
                                  (!(m_InternalPrivateStorePath == null))
                               )
                            {
                                string logPath = Path.Combine(m_InternalPrivateStorePath.FullName, ms_InternalFileName);

                                if (m_InternalPrivateStorePath.Exists == false)
                                {
                                    Directory.CreateDirectory(m_InternalPrivateStorePath.FullName);
                                    m_InternalPrivateStorePath.Refresh();
                                }

                                if (m_InternalPrivateStorePath.Exists == true)
                                {
                                    // Truncating create: previous internal entries are lost on
                                    // every activation.
                                    m_InternalStreamWriter = File.CreateText(logPath);
                                    m_InternalStreamWriter.AutoFlush = true;
                                    XmlWriterSettings settings = new XmlWriterSettings();
                                    settings.ConformanceLevel = ConformanceLevel.Fragment;
                                    settings.Indent = true;
                                    settings.OmitXmlDeclaration = false;
                                    m_InternalWriter = XmlWriter.Create(m_InternalStreamWriter, settings);
                                }
                            }
                        }
                        else
                        //Turn OFF Logging
                        {
                            if (m_InternalWriter != null && m_InternalStreamWriter != null)
                            {
                                m_InternalWriter.Close();
                                m_InternalStreamWriter.Close();
                                m_InternalStreamWriter.Dispose();

                                m_InternalWriter = null;
                                m_InternalStreamWriter = null;
                            }
                        }
                    }
                    catch (Exception){}
                }
            }
        }

        /// <summary>
        /// TraceModuleMask
        /// </summary>
        public TraceModule TraceModuleMask
        {
            set
            {
                m_TraceModuleMask = value;
                // Also pushed to the native logger so both sides filter by the same mask.
                ms_UnmanagedLogger.TraceModuleMask = value;
                return;
            }
            get
            {
                return m_TraceModuleMask;
            }
        }

        /// <summary>
        /// TraceConsoleLevel identifies the trace level limit for live logging.
        /// </summary>
        public TraceLevel TraceConsoleLevel
        {
            set
            {
                m_TraceConsoleLevel = value;
                ms_UnmanagedLogger.TraceConsoleLevel = value;
                return;
            }
            get
            {
                return m_TraceConsoleLevel;
            }
        }

        /// <summary>
        /// TraceVolatileLevel identifies the trace level limit for volatile logging.
        /// </summary>
        public TraceLevel TraceVolatileLevel
        {
            set
            {
                m_TraceVolatileLevel = value;
                ms_UnmanagedLogger.TraceVolatileLevel = value;
                return;
            }
            get
            {
                return m_TraceVolatileLevel;
            }
        }

        /// <summary>
        /// TraceNetLogLevel identifies the trace level limit for the net logs (the queue the
        /// command console's netlogs sends).
        /// </summary>
        public TraceLevel TraceNetLogLevel
        {
            set
            {
                m_TraceNetLogLevel = value;
            }
            get
            {
                return m_TraceNetLogLevel;
            }
        }

        /// <summary>
        /// TraceSystemLevel identifies the trace level limit for the system log.
        /// </summary>
        public TraceLevel TraceSystemLevel
        {
            set
            {
                // Ignored while m_ForceSystemLevel is set, so a forced level cannot be overridden
                // from outside.
                if (m_ForceSystemLevel == false)
                {
                    m_TraceSystemLevel = value;
                }
            }
            get
            {
                return m_TraceSystemLevel;
            }
        }

        /// <summary>
        /// Tracelevel User AccessLogs
        /// </summary>
        public TraceLevel TraceUserAccessLevel
        {
            set
            {
                m_TraceUserAccessLevel = value;
                return;
            }
            get
            {
                return m_TraceUserAccessLevel;
            }
        }

        /// <summary>
        /// TraceBootupLevel identifies the trace level limit for bootup logs.
        /// </summary>
        public TraceLevel TraceBootupLevel
        {
            set
            {
                m_TraceBootupLevel = value;
                return;
            }
            get
            {
                return m_TraceBootupLevel;
            }
        }

        /// <summary>
        /// Maximum number of entries held in the volatile queue.
        /// </summary>
        public int VolatileMaximumLogItems
        {
            set
            {
                BoardInfoBoardType boardType;
                lock (m_LockLogger)
                {
                    // Setting the current value again is a no-op and does not touch the native
                    // buffer.
                    if (m_VolatileQueueMaxLength == value)
                    {
                        //limit requested is current
                        return;
                    }
                    // On the listed board types the queue is capped at 1000 entries whatever is
                    // requested.
                    boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
                    switch (boardType)
                    {
                        case BoardInfoBoardType.BOARDINFO_BOARDID_E100:
                        case BoardInfoBoardType.BOARDINFO_BOARDID_R100:
                        case BoardInfoBoardType.BOARDINFO_BOARDID_E400:
                        case BoardInfoBoardType.BOARDINFO_BOARDID_E100HD:
                        case BoardInfoBoardType.BOARDINFO_BOARDID_E100_MINI:
                            m_VolatileQueueMaxLength = Math.Min(value, 1000);
                            break;
                        default:
                            m_VolatileQueueMaxLength = value;
                            break;
                    }

                    if (m_VolatileQueueLogs == null)
                    {
                        // Capacity uses the requested value, not the capped one; it is only an
                        // initial size hint.
                        m_VolatileQueueLogs = new Queue<LogItem>(value);
                    }

                    //Trim buffer by Dequeueing until queue fits
                    while (m_VolatileQueueLogs.Count > m_VolatileQueueMaxLength)
                    {
                        m_VolatileQueueLogs.Dequeue();
                    }
                    // The native buffer is never larger than NET_LOG_MAX_COUNT, e.g. a request of
                    // 1000 gives 500 on the native side.
                    ms_UnmanagedLogger.VolatileMaximumLogItems = Math.Min(m_VolatileQueueMaxLength, NET_LOG_MAX_COUNT);
                }
            }
            get
            {
                return m_VolatileQueueMaxLength;
            }
        }

        public int SystemMaximumLogItems
        {
            set
            {
                m_SystemLogMaxLength = value;
            }
            get
            {
                return m_SystemLogMaxLength;
            }
        }

        /// <summary>
        /// Resets the volatile entries.
        /// Used between Release Installations.
        /// </summary>
        public bool ResetVolatileLogs()
        {
            /* Intent is to "clear off" residual volatile entries */
            try
            {
                // Clear existing queue logs
                lock (m_LockVolatile)
                {
                    // Reinitialize queue
                    InitializeVolatileLogQueue(true);
                    // Clear unmanaged logs
                    ms_UnmanagedLogger.ResetVolatileLogs();
                }
            }
            catch {return false;}

            return true;
        }

        /// <summary>
        /// Resets the system entries and archives.
        /// Used between Release Installations.
        /// </summary>
        public bool ResetSystemLogs()
        {
            /* Intent is to "clear off" residual system entries */
            try
            {
                lock(m_LockSystem)
                {
                    InitializeSystemLogFile(true);
                }
            }
            catch {return false;}

            return true;
        }

        /// <summary>
        /// Resets the user-interface entries. This logger keeps no user-interface log (its
        /// destinations are the console, volatile, system, bootup, internal, audit and net logs),
        /// so there is nothing to clear.
        /// </summary>
        public bool ResetUserInterfaceLogs()
        {
            return true;
        }

        /// <summary>
        /// Resets the audit entries and archives.
        /// Used between Release Installations.
        /// </summary>
        public bool ResetAuditLogs()
        {
            /* Intent is to "clear off" residual audit entries */
            try
            {
                // Takes m_LockSystem, while InitializeUserAccessLogFile then takes
                // m_LockUserAccess; the same order is used in ProcessDataStoreMove.
                lock(m_LockSystem)
                {
                    InitializeUserAccessLogFile(true);
                }
            }
            catch {return false;}

            return true;
        }


        /// <summary>
        /// Queries if a logger with the specified name is active.
        /// That is if it is emitting data into the log according
        /// to the current filter restrictions.
        /// </summary>
        /// <returns>
        /// Returns true if the logger is active otherwise returns false.
        /// </returns>
        /// <param name="name">
        /// The name of the logger to query the state of.
        /// </param>
        public bool IsUserDefinedLoggerActive(string name)
        {
            // An unknown name counts as inactive.
            return (m_LoggerInfoCollection.ContainsKey(name) &&
                    m_LoggerInfoCollection[name].IsActive);
        }

        /// <summary>
        /// Sets the active state of a user-defined logger.
        /// That is if it is emitting data into the log according
        /// to the current filter restrictions.
        /// </summary>
        /// <param name="name">
        /// The name of the logger to set the state of.
        /// </param>
        /// <param name="isActive">
        /// A boolean value being true to allow logging using the specified
        /// logger, or false to prohibit logging through it.
        /// </param>
        public void SetUserDefinedLoggerStatus(string name, bool isActive)
        {
            // Unknown names are ignored; a logger must first be created.
            if (m_LoggerInfoCollection.ContainsKey(name))
            {
                m_LoggerInfoCollection[name].IsActive = isActive;
            }
            return;
        }

        /// <summary>
        /// Creates a user-defined logger.  That is a loger that has
        /// a specific name allowing separation of logging concerns.
        /// </summary>
        ///<param name="name">
        /// The name to identify the logger.
        /// </param>
        /// <param name="isActive">
        /// A boolean value being true to allow logging using the specified
        /// logger, or false to prohibit logging through it.
        /// </param>
        public void CreateUserDefinedLogger(string name, bool isActive)
        {
            // A second create with the same name keeps the first logger and its state.
            if (m_LoggerInfoCollection.ContainsKey(name))
            {
                //Duplicate
                return;
            }
            LoggerInfo loggerInfo = new LoggerInfo();
            loggerInfo.IsActive = isActive;
            loggerInfo.Name = name;
            m_LoggerInfoCollection[name] = loggerInfo;
            return;
        }
        #endregion

        #region Logging Methods
        /// <summary>
        /// Implements ILogger.Log member function specifically for use by
        /// all components interested in logging system generated events.
        /// </summary>
        /// <param name="msgFmt">
        /// A composite format string containing text intermixed with zero or
        /// more format items, similar to the String.Format.
        /// </param>
        /// <param name="msgParams">
        /// Parameters to format according to the msgFmt parameter.
        /// </param>
        void IUserAccessLogger.Log(TraceModule module, UserAccessAction action, string details)
        {
            ((IUserAccessLogger)this).Log(module, "{0}: {1}", action, details);
        }

        void IUserAccessLogger.Log(TraceModule module, string msgFmt, params object[] msgParams)
        {
            //User Access requires a server
            if (ConfigurationSettings.GetInstance().IsServerSide == false)
            {
                return;
            }
            string msg = this.FormatLog(msgFmt, msgParams);

            // Audit entries pass the module mask and the user access level check at Verbose, so
            // they are written only when that level is Verbose or above.
            if (TraceAllowed(TraceDestination.UserAccess, module, TraceLevel.Verbose))
            {
                InternalLogUserAccess(DateTime.UtcNow, TraceNames.Of(module), msg);
            }
        }

        /// <summary>
        /// Implements ILogger.Log member function specifically for use by
        /// all components interested in logging arbitrary size data based
        /// on conditional runtime evaluation.
        /// </summary>
        /// <param name="level">
        /// The trace level of a log.
        /// </param>
        /// <param name="msgFmt">
        /// A composite format string containing text intermixed with zero or
        /// more format items, similar to the String.Format method.
        /// </param>
        /// <param name="msgParams">
        /// Parameters to format according to the msgFmt parameter.
        /// </param>
        private readonly Dictionary<int, DateTime> m_LastLogOnceTimes = new Dictionary<int, DateTime>();
        private const int c_MaxLogOnceEntries = 1000;

        /// <summary>
        /// Logs the message unless the same module, level and format were logged less than
        /// frequency ago; returns the key the message was counted under.
        /// </summary>
        public int LogOnce(TraceModule module, TraceLevel level, TimeSpan frequency, string msgFmt, params Object[] msgParams)
        {
            int key = string.Format("{0}_{1}_{2}", module, level, msgFmt).GetHashCode();
            DateTime now = DateTime.UtcNow;
            lock (m_LastLogOnceTimes)
            {
                DateTime last;
                if (m_LastLogOnceTimes.TryGetValue(key, out last) && now - last < frequency)
                {
                    return key;
                }
                if (m_LastLogOnceTimes.Count >= c_MaxLogOnceEntries && !m_LastLogOnceTimes.ContainsKey(key))
                {
                    m_LastLogOnceTimes.Clear();
                }
                m_LastLogOnceTimes[key] = now;
            }
            Log(module, level, msgFmt, msgParams);
            return key;
        }

        public void Log(TraceModule module, TraceLevel level, string msgFmt, params Object[] msgParams)
        {
            //Server Only
            if (ConfigurationSettings.GetInstance().IsServerSide == false)
            {
                return;
            }


            /* compile when required */
            DateTime timestamp = DateTime.UtcNow;
            string sMsg = string.Empty;
            string mod = TraceNames.Of(module);
            sMsg = this.FormatLog(msgFmt, msgParams);

            // Levels up to TraceNetLogLevel go to the network queue whatever the module mask or other levels are.
            if (level <= m_TraceNetLogLevel)
            {
                this.LogNetwork(timestamp, module, level, sMsg);
            }
            /* Route on requested mode */
            if ((m_SuspendLogs==0) && (TraceAllowed(TraceDestination.Bootup, module, level)))
            {
                this.LogBootup(timestamp, mod, level, sMsg);
            }
            if (TraceAllowed(TraceDestination.Console, module, level))
            {
                this.LogConsole(timestamp, module, level, sMsg);
            }
            if (TraceAllowed(TraceDestination.Volatile, module, level))
            {
                this.LogVolatile(timestamp, mod, level, sMsg);
            }
            if ((m_SuspendLogs==0) && (TraceAllowed(TraceDestination.System, module, level)))
            {
                this.LogSystem(timestamp, mod, level, sMsg);
            }
            // Every Error raises the critical event, whatever the mask or destination levels.
            if (level == TraceLevel.Error)
            {
                this.LogCritical(timestamp, mod, level, sMsg);
            }
            if ((m_SuspendLogs==0) && (level == TraceLevel.Internal))
            {
                this.LogInternal(timestamp, mod, level, sMsg);
            }
        }

        public void Log(TraceModule module, System.Exception ex)
        {
            this.Log(module, string.Empty, ex);
        }

        /// <summary>
        /// Implements ILogger.Log member function specifically for use by
        /// all components interested in logging Exceptions.
        /// </summary>
        /// <param name="ex">
        /// Exception object.
        /// <param name="message">
        /// The message to accompany the exception.
        /// </param>
        /// </param>
        public void Log(TraceModule module, string message, System.Exception ex)
        {
            // The exception text is passed as an argument to a fixed format string, so braces in
            // it are kept as plain text.
            this.Log(module, TraceLevel.Error, "{0}", message + Environment.NewLine + ex.ToString());
        }

        /// <summary>
        /// Writes the entries of the requested log destinations to a writer.
        /// </summary>
        /// <param name="writer">
        /// The TextWriter object that will contain flat text representation
        /// of the logging destinations.
        /// </param>
        /// <param name="destination">
        /// The destinations to dump log entries from.
        /// </param>
        /// <param name="xpath">
        /// XPath expression for contents to place in resulting destination file.
        /// </param>
        public void ExportLogs(TextWriter writer, TraceDestination destination, string xpath)
        {
            // Each destination flag is tested on its own, so several can be exported in one call,
            // in the fixed order below.
            if ((destination & TraceDestination.Volatile) > 0)
            {
                this.ExportVolatileLogs(xpath, writer);
            }

            if ((destination & TraceDestination.System) > 0)
            {
                this.ExportSystemLogs(xpath, writer);
            }

            if ((destination & TraceDestination.UserAccess) > 0)
            {
                this.ExportUserAccessLogs(xpath, writer);
            }

            if ((destination & TraceDestination.Bootup) > 0)
            {
                this.ExportBootupLogs(xpath, writer);
            }

            if ((destination & TraceDestination.Internal) > 0)
            {
                this.ExportInternalLogs(xpath, writer);
            }

            return;
        }

        /// <summary>
        /// Instance-type enhancement to ExportLogs.
        /// Encapsulates StringWriter within method.
        /// </summary>
        /// <returns>
        /// Returns string containing logs.
        /// </returns>
        /// <param name="destination">
        /// Destination to extract log entries from.
        /// </param>
        /// <param name="xpath">
        /// XPath expression dictating log content.
        /// </param>
        public string ExportLogs(TraceDestination destination, string xpath)
        {
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);

            this.ExportLogs(sw, destination, xpath);
            return sb.ToString();
        }

        /// <summary>
        /// Routes suspended logging activities to buffer.
        /// Used for Installation Scripts.
        /// </summary>
        public void SuspendLogs()
        {
            // Suspend and resume nest as a counter; logging to files restarts only once every
            // SuspendLogs is matched by ResumeLogs.
            m_SuspendLogs++;
        }

        /// <summary>
        /// Routes suspended logging activities back to normal buffer.
        /// Used for Installation Scripts.
        /// </summary>
        public void ResumeLogs()
        {
            m_SuspendLogs--;
        }




        #region Logging Movement
        /// <summary>
        /// Handles a change of the private data store by suspending logging
        /// and moving the log files on a pool thread.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="topicName">
        /// The event topic.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        [EventSubscriber("System/PrivateDataStoreChanged")]
        public void OnDataStoreMoved(object sender, string topicName, EventArgs e)
        {
            ThreadManager mgr = ThreadManager.GetInstance();

            // Suspend calls to the logger
            this.SuspendLogs();

            // Launch a thread to move the logger
            if (-1 == mgr.GetPoolThread(mgr.SystemThreadPoolId,
                                        "LoggerDataStoreMove",                          // Pass name of the thread
                                        new ThreadStart(this.ProcessDataStoreMove),   // Pass method pointer equivalent(args) for thread
                                        true))
                    {
                        Console.WriteLine("Error while creating ProcessDataStoreMove thread");
                        this.ResumeLogs();
                    }
        }

        /// <summary>
        /// Closes all log files and reopens them in the current private
        /// data store, then resumes logging.
        /// </summary>
        private void ProcessDataStoreMove()
        {
            bool bootupActive = false;
            bool internalActive = false;

            // Takes the logger, system and user access locks in that order for the whole move;
            // other code that takes more than one of these must use the same order.
            lock (m_LockLogger)
            {
                lock (m_LockSystem)
                {
                    lock (m_LockUserAccess)
                    {
                        // Paths are cleared before deactivating so the later activation opens the
                        // files at the new location.
                        m_BootupPrivateStorePath = null;
                        bootupActive = this.ActivateBootupLogs;
                        if (bootupActive == true)
                        {
                            this.ActivateBootupLogs = false;
                        }

                        m_InternalPrivateStorePath = null;
                        internalActive = this.ActivateInternalLogs;
                        if (internalActive == true)
                        {
                            this.ActivateInternalLogs = false;
                        }

                        m_PrivateStorePath = null;
                        if (m_IsOpen == true)
                        {
                            this.ShutdownSystemLogFile();
                        }

                        m_UserAccessPrivateStorePath = null;
                        if (m_UserAccessIsOpen == true)
                        {
                            this.ShutdownUserAccessLogFile();
                        }

                        // Paths are read again from the current store before reopening.
                        m_BootupPrivateStorePath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_BootupPrivateStoreId, false);
                        m_InternalPrivateStorePath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_InternalPrivateStoreId, false);
                        this.InitializeSystemLogFile(false);
                        this.InitializeUserAccessLogFile(false);

                        if (bootupActive == true)
                        {
                            this.ActivateBootupLogs = true;
                        }
                        if (internalActive == true)
                        {
                            this.ActivateInternalLogs = true;
                        }

                        // Matches the SuspendLogs done in OnDataStoreMoved; must run exactly once
                        // per move.
                        this.ResumeLogs();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes the all fields of the logger.
        /// Must be called in order to active logging.
        /// </summary>
        public void Initialize()
        {
            lock (m_LockLogger)
            {
#region Volatile Logs
                // For any build
                this.InitializeVolatileLogQueue(false);

                /* Initialize system logs */
                this.InitializeSystemLogFile(false);

                /* Initialize unmanaged logger */
                InitializeUnmanagedLogger();
                /* Initialize user access logs */
                this.InitializeUserAccessLogFile(false);

                // Subscribe to events
                EventManager.GetInstance().Register(m_Logger);
#endregion
            }
        }

        /// <summary>
        /// Creates the native wrapper once; later calls keep the existing instance and its size.
        /// </summary>
        void InitializeUnmanagedLogger()
        {
            lock (m_LockLogger)
            {
                if (ms_UnmanagedLogger == null)
                {
                    ms_UnmanagedLogger = new InternalUnmanagedLogger();
                    ms_UnmanagedLogger.Initialize(Constants.MaxVolatileLogQueueLength);
                }
            }
        }

        /// <summary>
        /// Initialize Volatile Queue
        /// Also used by ResetVolatile command
        /// </summary>
        /// <param name="flush"></param>
        private void InitializeVolatileLogQueue(bool flush)
        {
            lock(m_LockVolatile)
            {
                if(m_VolatileQueueLogs == null)
                {
                    m_VolatileQueueLogs = new Queue<LogItem>(m_VolatileQueueMaxLength);
                }
                else if (flush == true)
                {
                    m_VolatileQueueLogs.Clear();
                }

                //Slots
                m_BootupPrivateStorePath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_BootupPrivateStoreId, true);
                m_InternalPrivateStorePath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_InternalPrivateStoreId, false);
            }
        }

        /// <summary>
        /// Initialize System Log file to which logs are written to the
        /// LogEntries.xml file in the private data store.
        /// </summary>
        private void InitializeSystemLogFile(bool flush)
        {
            string logPath = null;
            string entryPath = null;
            string archivePath = null;

            lock(m_LockSystem)
            {
                // Looks up the store first with false and only if that gives null asks again with
                // true.
                m_PrivateStorePath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_PrivateStoreId, false);
                if (m_PrivateStorePath == null)
                {
                    m_PrivateStorePath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_PrivateStoreId, true);
                }

                if (m_PrivateStorePath != null)
                {
                    logPath = Path.Combine(m_PrivateStorePath.FullName, ms_MainFileName);
                    entryPath = Path.Combine(m_PrivateStorePath.FullName, ms_EntriesFileName);
                    archivePath = entryPath + ".archive";

                    try
                    {
                        // An open writer is closed before the files are touched so delete and
                        // append do not hit a locked file.
                        if (m_Writer != null)
                        {
                            // Teardown (e.g. storage is changing)
                            this.ShutdownSystemLogFile();
                        }

                        if (flush == true)
                        {
                            // Flush removes the main file, the entries file and the archive, so
                            // the next step rebuilds all three.
                            File.Delete(logPath);
                            File.Delete(entryPath);
                            File.Delete(archivePath);
                        }

                        if (m_PrivateStorePath.Exists == false)
                        {
                            Directory.CreateDirectory(m_PrivateStorePath.FullName);
                            m_PrivateStorePath.Refresh();
                        }

                        if (m_PrivateStorePath.Exists)
                        {
                            // The main file only holds XInclude references to the archive and
                            // entries files, so it is written once and never appended to.
                            if (File.Exists(logPath) == false)
                            {
                                // Create the Logs.xml file only if it doesn't already exist
                                using (StreamWriter sw = File.CreateText(logPath))
                                {
                                    //Start
                                    sw.WriteLine("<logs destination='system' "+
                                                         "xmlns:xi='http://www.w3.org/2003/XInclude'>");
                                    sw.WriteLine("  <xi:include href='LogEntries.xml.archive' parse='text'/>");
                                    sw.WriteLine("  <xi:include href='LogEntries.xml' parse='text'/>");
                                    sw.WriteLine("</logs>");
                                }

                                // Create the entries as a sibling to Logs.xml
                                using (File.CreateText(entryPath));

                                if (File.Exists(entryPath))
                                {
                                    m_StreamWriter = File.AppendText(entryPath);
                                    XmlWriterSettings settings = new XmlWriterSettings();
                                    settings.ConformanceLevel = ConformanceLevel.Fragment;
                                    settings.Indent = true;
                                    settings.OmitXmlDeclaration = true;

                                    // Two blank lines separate entries appended in this session
                                    // from earlier content.
                                    m_StreamWriter.WriteLine();
                                    m_StreamWriter.WriteLine();

                                    m_Writer = XmlWriter.Create(m_StreamWriter, settings);
                                    m_IsOpen = true;

                                    FileInfo log_file = new FileInfo(entryPath);
                                    // The length is read after the two blank lines have been
                                    // written to the buffer, so it may not yet include them.
                                    m_CurrentSystemLogLength = log_file.Length;
                                    log_file = null;

                                    using (File.CreateText(archivePath));
                                }
                            }
                            else
                            {
                                m_StreamWriter = File.AppendText(entryPath);
                                XmlWriterSettings settings = new XmlWriterSettings();
                                settings.ConformanceLevel = ConformanceLevel.Fragment;
                                settings.Indent = true;
                                settings.OmitXmlDeclaration = true;

                                m_StreamWriter.WriteLine();
                                m_StreamWriter.WriteLine();

                                m_Writer = XmlWriter.Create(m_StreamWriter, settings);
                                m_IsOpen = true;

                                FileInfo log_file = new FileInfo(entryPath);
                                m_CurrentSystemLogLength = log_file.Length;
                                log_file = null;

                                if (File.Exists(archivePath) == false)
                                {
                                    using (File.Create(archivePath));
                                }
                            }
                        }
                    }
                    catch (Exception){this.ShutdownSystemLogFile();}
                }
            }
        }

        /// <summary>
        /// Shutdown the currently open systemlog.
        /// Used by Initialize/Configure and the likes to
        /// ensure log files are free to be moved, deleted,
        /// extracted, etc.
        /// </summary>
        private void ShutdownSystemLogFile()
        {
            lock(m_LockSystem)
            {
                // Each close is wrapped on its own so one failing step does not stop the others,
                // and the field is always set to null.
                if (m_Writer != null)
                {
                    // Close current file in use in case it is already open
                    // Note that any buffered contents are written to disk too.
                    try{m_Writer.Close();}catch{}
                    try{m_Writer.Dispose();}catch{}
                    finally{m_Writer = null;}
                }

                if (m_StreamWriter != null)
                {
                    // Close the underlying stream in case it is still open
                    try{m_StreamWriter.Close();}catch{}
                    try{m_StreamWriter.Dispose();} catch {}
                    finally{m_StreamWriter = null;}
                }
                m_IsOpen = false;
            }
        }

        /// <summary>
        /// Initialize User Access Log file to which logs are written to the
        /// LogEntries.xml file in the user access private data store.
        /// </summary>
        private void InitializeUserAccessLogFile(bool flush)
        {
            string logPath = null;
            string entryPath = null;
            string archivePath = null;

            lock(m_LockUserAccess)
            {
                // Unlike the system log there is no second lookup, so a null path leaves the audit
                // log closed.
                m_UserAccessPrivateStorePath = EnvironmentInfo.GetPrivateDataStoreDirectory(m_UserAccessPrivateStoreId, false);

                if (m_UserAccessPrivateStorePath != null)
                {
                    logPath = Path.Combine(m_UserAccessPrivateStorePath.FullName, ms_MainFileName);
                    entryPath = Path.Combine(m_UserAccessPrivateStorePath.FullName, ms_EntriesFileName);
                    archivePath = entryPath + ".archive";

                    try
                    {
                        if (m_UserAccessWriter != null)
                        {
                            // Teardown (e.g. storage is changing)
                            this.ShutdownUserAccessLogFile();
                        }

                        if (flush == true)
                        {
                            File.Delete(logPath);
                            File.Delete(entryPath);
                            File.Delete(archivePath);
                        }

                        if (m_UserAccessPrivateStorePath.Exists == false)
                        {
                            Directory.CreateDirectory(m_UserAccessPrivateStorePath.FullName);
                            m_UserAccessPrivateStorePath.Refresh();
                        }

                        if (m_UserAccessPrivateStorePath.Exists)
                        {
                            if (File.Exists(logPath) == false)
                            {
                                // Create the Logs.xml file only if it doesn't already exist
                                using (StreamWriter sw = File.CreateText(logPath))
                                {
                                    //Start
                                    sw.WriteLine("<logs destination='useraccess' "+
                                                         "xmlns:xi='http://www.w3.org/2003/XInclude'>");
                                    sw.WriteLine("  <xi:include href='LogEntries.xml.archive' parse='text'/>");
                                    sw.WriteLine("  <xi:include href='LogEntries.xml' parse='text'/>");
                                    sw.WriteLine("</logs>");
                                }

                                // Create the entries as a sibling to Logs.xml
                                using (File.CreateText(entryPath));

                                if (File.Exists(entryPath))
                                {
                                    m_UserAccessStreamWriter = File.AppendText(entryPath);
                                    XmlWriterSettings settings = new XmlWriterSettings();
                                    settings.ConformanceLevel = ConformanceLevel.Fragment;
                                    settings.Indent = true;
                                    settings.OmitXmlDeclaration = true;

                                    // No blank lines are written before the audit writer starts,
                                    // and its entry counter is not reset here.
                                    m_UserAccessWriter = XmlWriter.Create(m_UserAccessStreamWriter, settings);
                                    m_UserAccessIsOpen = true;

                                    using (File.CreateText(archivePath));
                                }
                            }
                            else
                            {
                                m_UserAccessStreamWriter = File.AppendText(entryPath);
                                XmlWriterSettings settings = new XmlWriterSettings();
                                settings.ConformanceLevel = ConformanceLevel.Fragment;
                                settings.Indent = true;
                                settings.OmitXmlDeclaration = true;

                                m_UserAccessWriter = XmlWriter.Create(m_UserAccessStreamWriter, settings);
                                m_UserAccessIsOpen = true;

                                if (File.Exists(archivePath) == false)
                                {
                                    using (File.Create(archivePath));
                                }
                            }
                        }
                    }
                    catch (Exception){this.ShutdownUserAccessLogFile();}
                }
            }
        }

        /// <summary>
        /// Shutdown the currently open user access log.
        /// Used by Initialize/Configure and the likes to
        /// ensure log files are free to be moved, deleted,
        /// extracted, etc.
        /// </summary>
        private void ShutdownUserAccessLogFile()
        {
            lock (m_LockUserAccess)
            {
                if (m_UserAccessWriter != null)
                {
                    // Close current file in use in case it is already open
                    // Note that any buffered contents are written to disk too.
                    try { m_UserAccessWriter.Close(); }
                    catch { }
                    try{m_UserAccessWriter.Dispose();}catch{}
                    finally{m_UserAccessWriter = null;}
                }

                if (m_UserAccessStreamWriter != null)
                {
                    // Close the underlying stream in case it is still open
                    try { m_UserAccessStreamWriter.Close(); }
                    catch { }
                    try{m_UserAccessStreamWriter.Dispose();}catch{}
                    finally { m_UserAccessStreamWriter = null; }
                }
                m_UserAccessIsOpen = false;

            }
        }
        /// <summary>
        /// Log to Network.
        /// </summary>
        void LogNetwork(DateTime timestamp, TraceModule module, TraceLevel level, string msg)
        {
            string mod = TraceNames.Of(module).PadRight(Constants.MaxLogModuleName, ' ');
            string thd = string.Empty;
            string lvl = TraceNames.Of(level);
            lock (m_NetLogsQueue)
            {
                // Milliseconds since midnight of the timestamp, e.g. 01:02:03.004 gives 4 + (3 +
                // 2*60 + 1*3600) * 1000 = 3723004. Kept as uint so the delta below wraps instead
                // of going negative.
                uint logTime = (uint)timestamp.Millisecond + ((uint)timestamp.Second +
                                                              (uint)timestamp.Minute*60 +
                                                              (uint)timestamp.Hour*3600)
                                                              * 1000;

                // Roll the timer by an hour seems reasonable to detect non-linear rollbackiness
                uint deltaTime = logTime - ms_LastLogTime;
                // Only one hour is taken off, so a wrapped delta stays large; the check only trims
                // values over 3600000 ms once.
                if (deltaTime > (uint)3600 * 1000)
                {
                    deltaTime -= (uint)3600 * 1000;
                }

                // When the queue already holds NET_LOG_MAX_COUNT entries the new line is dropped,
                // not the oldest, and ms_LastLogTime is not advanced.
                if (m_NetLogsQueue.Count < IonLogger.NET_LOG_MAX_COUNT)
                {
                    if (Thread.CurrentThread.Name != null)
                    {
                        if (Thread.CurrentThread.Name.Length > 10)
                        {
                            thd = Thread.CurrentThread.Name.Substring(0, 10);
                        }
                        else
                        {
                            thd = Thread.CurrentThread.Name;
                        }
                    }
                    // Thread name is cut or padded to exactly 10 characters so columns line up; an
                    // unnamed thread gives 10 spaces.
                    thd = thd.PadRight(10, ' ');

                    string line = string.Empty;

                    // Line layout is "seconds.millis module thread L message", e.g. a delta of
                    // 2345 ms gives " 2.345" followed by the padded module and thread and the
                    // first letter of the level.
                    line = string.Format("{0}.{1} {2} {3} {4} {5}",
                                        (deltaTime / 1000).ToString().PadLeft(2, ' ') ,
                                        (deltaTime % 1000).ToString().PadLeft(3, '0'),
                                        mod,
                                        thd,
                                        lvl[0],
                                        msg);

                    /* Inject carriage-return */
                    if (EnvironmentInfo.IsUnixPlatform())
                    {
                        int nextCR = 0;

                        // On Unix each bare '\n' becomes "\r\n"; nextCR skips past the inserted
                        // pair so the same newline is not found again.
                        while (line.IndexOf('\n', nextCR) != -1)
                        {
                            int found = line.IndexOf('\n', nextCR);
                            line = line.Substring(0, found) + "\r\n" + line.Substring(found + 1);
                            nextCR = found + 2;
                        }
                    }

                    // Every queued line ends in CR LF, and SendNetLogs sends at most 549 bytes of
                    // it, so a long line loses its terminator.
                    line += "\r\n";
                    m_NetLogsQueue.Enqueue(line);


                    // Updated only after a successful enqueue, so the next delta is measured from
                    // the last line actually queued.
                    ms_LastLogTime = logTime;
                }
            }
        }

        /// <summary>
        /// Log to Console.
        /// </summary>
        void LogConsole(DateTime timestamp, TraceModule module, TraceLevel level, string msg)
        {
            StringBuilder sb = new StringBuilder(256);
            string modifiedLogFile;

            // The console file is opened on the first console write after the flag is set; any
            // earlier ion.log is kept as ion.log.bak first.
            if(m_ForceLogConsoleToFile == true && null == m_LogConsoleStreamWriter)
            {
                modifiedLogFile = Path.Combine(EnvironmentInfo.GetIonDataDirectory().FullName
                        ,"ion.log");
                if(File.Exists(modifiedLogFile))
                {
                    File.Copy(modifiedLogFile, modifiedLogFile + ".bak", true );
                }
                /* Initialize stream to ensure clean file handle. */
                m_LogConsoleStreamWriter = File.CreateText(modifiedLogFile);
                m_LogConsoleStreamWriter.AutoFlush=true;
            }

            /* Extract information about module and tracelevel. */
            string mod = TraceNames.Of(module).PadRight(Constants.MaxLogModuleName, ' ');
            string lvl = TraceNames.Of(level).PadRight(Constants.MaxLogLevelName, ' ');

            // The date is printed only on the first line and when the day of year changes; the
            // separator then also goes straight to the console.
            if (timestamp.DayOfYear != m_LastLog.DayOfYear || (m_LastLog == DateTime.MinValue))
            {
                sb.Append(timestamp.ToString("yyyy-MM-dd"));
                sb.Append(Constants.LogFieldSeparator);
                Console.Write(Constants.LogFieldSeparator);
            }
            m_LastLog = timestamp;

            sb.Append(timestamp.ToString("HH:mm:ss.fff"));
            sb.Append(Constants.LogFieldSeparator);

            // Thread name is padded or cut to MaxLogThreadName characters so columns line up.
            if (Thread.CurrentThread.Name == null)
            {
                sb.Append(string.Empty.PadRight(Constants.MaxLogThreadName,' '));
            }
            else if (Thread.CurrentThread.Name.Length < Constants.MaxLogThreadName)
            {
                sb.Append((Thread.CurrentThread.Name.PadRight(Constants.MaxLogThreadName,' ')));
            }
            else
            {
                //trim to create necessary space.
                sb.Append((Thread.CurrentThread.Name.Substring(0,(Constants.MaxLogThreadName))));
            }
            sb.Append(Constants.LogFieldSeparator);

            sb.Append(mod);
            sb.Append(Constants.LogFieldSeparator);

            sb.Append(lvl);
            sb.Append(Constants.LogFieldSeparator);

            sb.Append(msg);
            string fullMsg = sb.ToString();

            if( m_ForceLogConsoleToFile == true && null != m_LogConsoleStreamWriter)
            {
                m_LogConsoleStreamWriter.WriteLine(fullMsg);
            }
            Console.WriteLine(fullMsg);
        }

        /// <summary>
        /// Log to Volatile Queue.
        /// </summary>
        void LogVolatile(DateTime timestamp, string logger, TraceLevel level, string message)
        {
            LogItem logItem = new LogItem();
            logItem.m_TimeStamp = timestamp;
            logItem.m_LoggerName = logger;
            logItem.m_TraceLevel = level;
            logItem.m_Message = message;
            logItem.m_ThreadId = Thread.CurrentThread.ManagedThreadId;
            logItem.m_ThreadName = Thread.CurrentThread.Name;

            lock (m_LockVolatile)
            {
                if (m_VolatileQueueLogs == null)
                {
                    InitializeVolatileLogQueue(false);
                }
                try
                {
                    // Ring behaviour: at the limit the oldest entry is dropped before the new one
                    // is added.
                    if (m_VolatileQueueLogs.Count == m_VolatileQueueMaxLength)
                    {
                        m_VolatileQueueLogs.Dequeue();
                    }
                    m_VolatileQueueLogs.Enqueue(logItem);
                }
                catch {}
            }
      }

        /// <summary>
        /// Used to log messages to the system file.
        /// </summary>
        /// <param name="timestamp">Time the log was emitted.</param>
        /// <param name="logger">Module that emitted log.</param>
        /// <param name="level">Trace level that was emitted for the log.</param>
        /// <param name="message">Log to write to the file.</param>
        void LogSystem(DateTime timestamp, string logger, TraceLevel level, string message)
        {
            /* Processing module concerns */
            string archiveLog;

            lock(m_LockSystem)
            {
                try
                {
                    /* Initialize logs */
                    if (m_IsOpen == false) {this.InitializeSystemLogFile(false);}

                    if (m_Writer != null)
                    {
                        /* Leverage XmlWriter to output to file */
                        m_Writer.WriteStartElement("log");
                        m_Writer.WriteAttributeString("time", timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                        m_Writer.WriteAttributeString("thread.name", Thread.CurrentThread.Name);
                        m_Writer.WriteAttributeString("thread.id", Thread.CurrentThread.ManagedThreadId.ToString());
                        m_Writer.WriteAttributeString("logger", logger);
                        m_Writer.WriteAttributeString("trace.level", TraceNames.Of(level));
                        m_Writer.WriteCData(message);
                        m_Writer.WriteEndElement();

                        m_Writer.Flush();

                        /* Count Entry Size */
                        this.m_CurrentSystemLogLength += (125 + message.Length);
                    }

                    // Rollover: the current entries replace the single archive, so at most two
                    // generations are kept and anything older is overwritten.
                    if (this.m_CurrentSystemLogLength >= this.m_SystemLogMaxLength)
                    {
                        /* Archive Logs.xml to Log.n.xml
                         * create new Logs.xml */
                        m_Writer.Flush();
                        m_Writer.Close();
                        m_Writer.Dispose();
                        m_Writer = null;

                        m_StreamWriter.Close();
                        m_StreamWriter.Dispose();
                        m_StreamWriter = null;

                        this.m_IsOpen = false;

                        /* copy to archive */
                        archiveLog = Path.Combine(m_PrivateStorePath.FullName, ms_EntriesFileName);
                        File.Copy(archiveLog, archiveLog + ".archive", true);
                        File.Delete(archiveLog);

                        // The length counter is not reset here; it is reset only when
                        // InitializeSystemLogFile reopens an existing entries file.
                        this.InitializeSystemLogFile(false);
                    }
                }
                catch(Exception) { this.ShutdownSystemLogFile(); }
            }
        }

        /// <summary>
        /// Log to Bootup logs.
        /// </summary>
        void LogBootup(DateTime timestamp, string logger, TraceLevel level, string message)
        {
            lock(m_LockBootup)
            {
                if (m_PersistBootupLogs == true)
                {
                    // A missing writer is reopened on demand while bootup logging is still wanted.
                    if (m_BootupWriter == null)
                    {
                        this.ActivateBootupLogs = true;
                    }

                    if (m_BootupWriter != null)
                    {
                        try
                        {
                            m_BootupWriter.WriteStartElement("log");
                            m_BootupWriter.WriteAttributeString("time", timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            m_BootupWriter.WriteAttributeString("thread.name", Thread.CurrentThread.Name);
                            m_BootupWriter.WriteAttributeString("thread.id", Thread.CurrentThread.ManagedThreadId.ToString());
                            m_BootupWriter.WriteAttributeString("logger", logger);
                            m_BootupWriter.WriteAttributeString("trace.level", TraceNames.Of(level));
                            m_BootupWriter.WriteString(message);
                            m_BootupWriter.WriteEndElement();
                        }
                        catch  (Exception) {
                            // On a write failure the bootup files are closed and dropped; the next
                            // entry will open a fresh, truncated file.
                            lock(m_LockLogger)
                            {
                                try
                                {
                                m_BootupWriter.Close();
                                m_BootupStreamWriter.Close();
                                m_BootupStreamWriter.Dispose();
                                }
                                catch {}
                                m_BootupWriter = null;
                                m_BootupStreamWriter = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Log to Internal Logs.
        /// </summary>
        void LogInternal(DateTime timestamp, string logger, TraceLevel level, string message)
        {
            lock(m_LockInternal)
            {
                if (m_PersistInternalLogs == true)
                {
                    if (m_InternalWriter == null)
                    {
                        this.ActivateInternalLogs = true;
                    }

                    if (m_InternalWriter != null)
                    {
                        try
                        {
                            m_InternalWriter.WriteStartElement("log");
                            m_InternalWriter.WriteAttributeString("time", timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            m_InternalWriter.WriteAttributeString("thread.name", Thread.CurrentThread.Name);
                            m_InternalWriter.WriteAttributeString("thread.id", Thread.CurrentThread.ManagedThreadId.ToString());
                            m_InternalWriter.WriteAttributeString("logger", logger);
                            m_InternalWriter.WriteAttributeString("trace.level", TraceNames.Of(level));
                            m_InternalWriter.WriteString(message);
                            m_InternalWriter.WriteEndElement();
                        }
                        catch  (Exception) {
                            // Same recovery as the bootup log: close, drop and let the next entry
                            // reopen a truncated file.
                            lock(m_LockLogger)
                            {
                            try
                            {
                                m_InternalWriter.Close();
                                m_InternalStreamWriter.Close();
                                m_InternalStreamWriter.Dispose();
                            }
                            catch {}
                            finally
                            {
                                m_InternalWriter = null;
                                m_InternalStreamWriter = null;
                            }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes an entry to the user access log and archives it when full.
        /// </summary>
        void InternalLogUserAccess(DateTime timestamp, string logger, string message)
        {
            string archivePath;
            lock(m_LockUserAccess)
            {
                if (m_UserAccessIsOpen == false) {this.InitializeUserAccessLogFile(false);}

                    try
                    {
                        if (m_UserAccessWriter != null)
                        {
                            m_UserAccessWriter.WriteStartElement("log");
                            m_UserAccessWriter.WriteAttributeString("time", timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            m_UserAccessWriter.WriteAttributeString("logger", logger);
                            // Records the identity of the calling thread's principal with each
                            // audit entry.
                            m_UserAccessWriter.WriteAttributeString("username", Thread.CurrentPrincipal.Identity.Name);
                            m_UserAccessWriter.WriteCData(message);
                            m_UserAccessWriter.WriteEndElement();

                            m_UserAccessWriter.Flush();
                            /* Count Entry Size */
                            this.m_CurrentUserAccessLogLength++;
                        }

                        // The audit log counts entries, not characters, against
                        // m_UserAccessLogMaxLength.
                        if (this.m_CurrentUserAccessLogLength >= this.m_UserAccessLogMaxLength)
                        {
                            /* Archive Logs.xml to Log.n.xml
                             * create new Logs.xml */
                            m_UserAccessWriter.Close();
                            m_UserAccessWriter.Dispose();
                            m_UserAccessWriter = null;

                            m_UserAccessStreamWriter.Close();
                            m_UserAccessStreamWriter.Dispose();
                            m_UserAccessStreamWriter = null;

                            this.m_UserAccessIsOpen = false;

                            /* copy to archive */
                            archivePath = Path.Combine(m_UserAccessPrivateStorePath.FullName, ms_EntriesFileName);
                            File.Copy(archivePath, archivePath + ".archive", true);
                            File.Delete(archivePath);

                            this.InitializeUserAccessLogFile(false);
                            /* CurrentUserAccessLogLength must be reset at this point */
                            this.m_CurrentUserAccessLogLength = 0;
                        }
                    }
                    catch(Exception){ this.ShutdownUserAccessLogFile(); }
            }
        }

        void LogCritical(DateTime timestamp, string logger, TraceLevel level, string message)
        {
            EventManagerArgs args = new EventManagerArgs(timestamp, logger);
            args["level"] = level;
            args["message"] = message;
            // Subscribers receive the level and message under the "level" and "message" keys.
            EventManager.GetInstance().Fire(this, "System/OnCriticalLog", args);
        }
        #endregion

        #region Export Methods
        private string FormatLog(string msgFmt, object[] msgParams)
        {
            string msg = string.Empty;

            // A null format or null parameter array gives an empty message rather than the format
            // text.
            if ((msgFmt != null) && (msgParams != null))
            {
                msg = string.Format(msgFmt, msgParams);
            }

            return msg;
        }

        private bool TraceAllowed(TraceDestination destination,
                                  TraceModule traceModule, TraceLevel traceLevel)
        {
            // The module must be fully covered by the mask; for a combined module value every bit
            // must be enabled.
            if ((m_TraceModuleMask & traceModule) == traceModule)
            {
                if (destination == TraceDestination.Console)
                {
                    // Levels compare numerically: an entry passes when its level is at or below
                    // the destination level.
                    if (m_TraceConsoleLevel >= traceLevel)
                    {
                        return true;
                    }
                }
                else
                if (destination == TraceDestination.System)
                {
                    if (m_TraceSystemLevel >= traceLevel)
                    {
                        return true;
                    }
                }
                else
                if (destination == TraceDestination.Volatile)
                {
                    if (m_TraceVolatileLevel >= traceLevel)
                    {
                        return true;
                    }
                }
                else
                if (destination == TraceDestination.Bootup)
                {
                    if (m_TraceBootupLevel >= traceLevel)
                    {
                        return true;
                    }
                }
                else
                if (destination == TraceDestination.UserAccess)
                {
                    if (m_TraceUserAccessLevel >= traceLevel)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the network log entries still queued, without removing them.
        /// </summary>
        public void ExportNetLogs(TextWriter writer)
        {
            string[] entries;
            lock (m_NetLogsQueue)
            {
                entries = m_NetLogsQueue.ToArray();
            }
            foreach (string entry in entries)
            {
                writer.Write(entry);
            }
        }

        /// <summary>
        /// Sends network Log entries (if any) to the socket Sock
        /// </summary>
        /// <param name="Sock">Socket to use for sending logs to the network</param>
        public void SendNetLogs(Socket Sock)
        {
            int nbEntries;
            string anEntry;
            // Locking the shared static buffer serialises all senders, since every instance fills
            // and sends from the same array.
            lock(IonLogger.ms_NetLogByteArray)
            {
                lock (m_NetLogsQueue)
                {
                    // The count is taken once up front, so entries added while sending wait for
                    // the next call, and the loop never runs longer than this snapshot.
                    nbEntries = m_NetLogsQueue.Count;
                }
                while(nbEntries > 0)
                {
                    lock (m_NetLogsQueue)
                    {
                        anEntry = m_NetLogsQueue.Dequeue();
                        if (anEntry != null)
                        {
                            // One byte of the 550-byte buffer is always kept back; entries over
                            // 549 characters are cut to 549 bytes before sending.
                            int sendCount = anEntry.Length>ms_NetLogByteArray.Length-1?ms_NetLogByteArray.Length-1:anEntry.Length;
                            // ASCII encoding maps every non-ASCII character to '?', so the byte
                            // count equals the character count.
                            Encoding.ASCII.GetBytes(anEntry, 0, sendCount, IonLogger.ms_NetLogByteArray, 0);
                            Sock.Send(IonLogger.ms_NetLogByteArray, sendCount, SocketFlags.None);
                        }
                    }
                    nbEntries--;
                }
            }
        }

        /// <summary>
        /// Writes the volatile log entries, managed and unmanaged, to the
        /// supplied TextWriter
        /// </summary>
        /// <param name="tw">TextWriter used to write the Logs</param>
        private void ExportVolatileLogs(string xpath, TextWriter tw)
        {
            lock(m_LockVolatile)
            {
                /* Use StringBuilder class here for performance increase */
                StringBuilder sb = new StringBuilder(m_VolatileQueueLogs.Count * 100);
                foreach (LogItem logItem in this.m_VolatileQueueLogs)
                {
                    sb.AppendFormat("<log time=\"{0}\" thread.id=\"{1}\" thread.name=\"{2}\" logger=\"{3}\" trace.level=\"{4}\"><![CDATA[{5}]]></log>\r\n",
                                    logItem.m_TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                    logItem.m_ThreadId.ToString(),
                                    logItem.m_ThreadName,
                                    logItem.m_LoggerName,
                                    TraceNames.Of(logItem.m_TraceLevel),
                                    logItem.m_Message);
                }
                // Native entries follow the managed ones in the same output.
                sb.Append(ms_UnmanagedLogger.ExportVolatileLogs(xpath));
                /* Write out in one shot */
                tw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Writes the Log and Logs (actually a LogEntries file) to the supplied
        /// TextWriter
        /// </summary>
        /// <param name="tw">TextWriter used to write the Logs</param>
        private void ExportSystemLogs(string xpath, TextWriter tw)
        {
            // Files are copied in 128K-character blocks.
            Char[] buffer = new Char[0x20000];

            try
            {
                lock (m_LockSystem)
                {
                    //Force buffer to disk and release resources.
                    string archiveLog = Path.Combine(m_PrivateStorePath.FullName, ms_EntriesFileNameArchive);

                    /* Flush and kill file handle before reading from it. */
                    if (this.m_Writer != null)
                    {
                        this.m_Writer.Close();
                        this.m_Writer.Dispose();
                        this.m_Writer = null;
                        this.m_StreamWriter.Close();
                        this.m_StreamWriter.Dispose();
                        this.m_StreamWriter = null;
                    }
                    m_IsOpen = false;

                    // Archive is written before current entries so the output stays in time order.
                    if (System.IO.File.Exists(archiveLog))
                    {
                        using (StreamReader reader = File.OpenText(archiveLog))
                        {
                            while (reader.EndOfStream == false)
                            {
                                int amount = reader.ReadBlock(buffer, 0, buffer.Length);
                                tw.Write(buffer, 0, amount);
                            }
                        }
                    }

                    archiveLog = Path.Combine(m_PrivateStorePath.FullName, ms_EntriesFileName);

                    if (File.Exists(archiveLog))
                    {
                        using (StreamReader reader = File.OpenText(archiveLog))
                        {
                            while (reader.EndOfStream == false)
                            {
                                int amount = reader.ReadBlock(buffer, 0, buffer.Length);
                                tw.Write(buffer, 0, amount);
                            }
                        }
                    }
                }
            }
            catch(Exception){}
        }

        /// <summary>
        /// Writes the bootup log file to the supplied TextWriter
        /// </summary>
        /// <param name="tw">TextWriter used to write the Logs</param>
        private void ExportBootupLogs(string xpath, TextWriter tw)
        {
            string logPath;

            lock (m_LockLogger)
            {
                if (m_BootupPrivateStorePath != null)
                {
                    logPath = Path.Combine(m_BootupPrivateStorePath.FullName, ms_BootupFileName);

                    try
                    {
                        // Exporting turns bootup logging off and closes its file; it stays off
                        // until reactivated.
                        this.ActivateBootupLogs = false;

                        if (System.IO.File.Exists(logPath))
                        {
                            using (StreamReader reader = File.OpenText(logPath))
                            {
                                while (reader.EndOfStream == false)
                                {
                                    tw.WriteLine(reader.ReadLine());
                                }
                            }
                        }
                    }
                    catch(Exception){}
                }
            }
        }

        /// <summary>
        /// Writes the internal log file to the supplied TextWriter
        /// </summary>
        /// <param name="tw">TextWriter used to write the Logs</param>
        private void ExportInternalLogs(string xpath, TextWriter tw)
        {
            string logPath;

            lock (m_LockLogger)
            {
                if (m_InternalPrivateStorePath != null)
                {
                    logPath = Path.Combine(m_InternalPrivateStorePath.FullName, ms_InternalFileName);

                    try
                    {
                        // Exporting turns internal logging off and closes its file.
                        this.ActivateInternalLogs = false;

                        if (System.IO.File.Exists(logPath))
                        {
                            using (StreamReader reader = File.OpenText(logPath))
                            {
                                while (reader.EndOfStream == false)
                                {
                                    tw.WriteLine(reader.ReadLine());
                                }
                            }
                        }
                    }
                    catch(Exception){}
                }
            }
        }

        /// <summary>
        /// Writes the Log and Logs (actually a LogEntries file) to the supplied
        /// TextWriter
        /// </summary>
        /// <param name="tw">TextWriter used to write the Logs</param>
        private void ExportUserAccessLogs(string xpath, TextWriter tw)
        {
            string archiveLog;

            lock (m_LockUserAccess)
            {
                // Reads the path before the try, so a null store path throws out of this method.
                archiveLog = Path.Combine(m_UserAccessPrivateStorePath.FullName, ms_EntriesFileNameArchive);

                try
                {
                    /* Flush and kill file handle before reading from it. */
                    if (this.m_UserAccessWriter != null)
                    {
                        this.m_UserAccessWriter.Close();
                        this.m_UserAccessWriter.Dispose();
                        this.m_UserAccessWriter = null;
                        this.m_UserAccessStreamWriter.Close();
                        this.m_UserAccessStreamWriter.Dispose();
                        this.m_UserAccessStreamWriter = null;
                    }
                    m_UserAccessIsOpen = false;

                    if (System.IO.File.Exists(archiveLog))
                    {
                        using (StreamReader reader = File.OpenText(archiveLog))
                        {
                            while (reader.EndOfStream == false)
                            {
                                tw.WriteLine(reader.ReadLine());
                            }
                        }
                    }

                    archiveLog = Path.Combine(m_UserAccessPrivateStorePath.FullName, ms_EntriesFileName);

                    if (File.Exists(archiveLog))
                    {
                        using (StreamReader reader = File.OpenText(archiveLog))
                        {
                            while (reader.EndOfStream == false)
                            {
                                tw.WriteLine(reader.ReadLine());
                            }
                        }
                    }
                }
                catch{}
            }
        }
        #endregion

        #region Deterministic Dispose Pattern & Class Destructor

        bool m_Disposed = false;

        /// <summary>
        /// Only the system log and console file are closed here; bootup, internal and audit writers
        /// are left as they are.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (m_Disposed == false)
            {
                if (disposing == true)
                {
                    lock(m_LockSystem)
                    {
                        try
                        {
                            if (m_Writer != null)
                            {
                                // Close current file in use in case it is already open
                                // Note that any buffered contents are written to disk too.
                                m_Writer.Flush();
                                m_Writer.Close();
                                m_Writer.Dispose();
                                m_Writer = null;
                                this.m_StreamWriter.Close();
                                this.m_StreamWriter.Dispose();
                                this.m_StreamWriter = null;
                                m_IsOpen = false;
                            }

                            if(m_LogConsoleStreamWriter != null)
                            {
                                m_LogConsoleStreamWriter.Close();
                                m_LogConsoleStreamWriter.Dispose();
                                m_LogConsoleStreamWriter = null;
                            }
                        }
                        catch(Exception){}
                    }

                    lock(m_LockVolatile)
                    {
                        // Throws if the queue was never initialised, since no null check guards
                        // it.
                        m_VolatileQueueLogs.Clear();
                    }
                }
                m_Disposed = true;
            }
        }

        /// <summary>
        /// Closes any open resources.
        /// Each added resource requires a corresponding
        /// modification of Dispose and ShutdownSystemLogFile.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
