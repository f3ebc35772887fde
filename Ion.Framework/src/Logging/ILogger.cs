using System;
using System.IO;

namespace Ion.Framework.Logging
{
    /// <summary>
    /// Console, volatile and system output each have their own threshold. User access logging goes
    /// through IUserAccessLogger instead, which takes no level and cannot be switched through this
    /// interface.
    /// </summary>
    public interface ILogger : IDisposable
    {
        /// <summary>
        /// Logs the message unless the same module, level and format were logged less than
        /// frequency ago; returns the key the message was counted under.
        /// </summary>
        int LogOnce(TraceModule module, TraceLevel level, TimeSpan frequency, string msgFmt, params Object[] msgParams);

        /// <summary>
        /// Creates a logger of its own name, active or not; a second create keeps the first.
        /// </summary>
        void CreateUserDefinedLogger(string name, bool isActive);

        /// <summary>
        /// Whether the logger of that name is active; an unknown name is not.
        /// </summary>
        bool IsUserDefinedLoggerActive(string name);

        /// <summary>
        /// When this flag is set, console window logging will be force logged to the
        /// console log buffer.
        /// </summary>
        bool ForceLogConsoleToFile
        {
            // Only changes where console output is kept, not which messages reach it;
            // TraceConsoleLevel decides that.
            get;
            set;
        }

        /// <summary>
        /// When this flag is set, logs that are logged to volatile or system will be
        /// logged to bootup as well.
        /// </summary>
        bool ActivateBootupLogs
        {
            // With this set, messages going to Volatile or System are also written to Bootup, so
            // Bootup collects entries from both.
            get;
            set;
        }

        /// <summary>
        /// The trace level for the console logger
        /// </summary>
        TraceLevel TraceConsoleLevel
        {
            // Lower TraceLevel values are more severe (Critical is 0), so raising this value lets
            // more detail through to the console.
            get;
            set;
        }

        /// <summary>
        /// The trace level for the logger
        /// </summary>
        TraceLevel TraceVolatileLevel
        {
            // Threshold for the Volatile destination, set independently of the console and system
            // levels.
            get;
            set;
        }

        /// <summary>
        /// Activates the internal log file.
        /// </summary>
        bool ActivateInternalLogs
        {
            get;
            set;
        }

        /// <summary>
        /// Trace level limit of the net logs.
        /// </summary>
        TraceLevel TraceNetLogLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Turns a user-defined logger on or off.
        /// </summary>
        void SetUserDefinedLoggerStatus(string name, bool isActive);

        /// <summary>
        /// The trace level for the system logger
        /// </summary>
        TraceLevel TraceSystemLevel
        {
            // Threshold for the System destination. These logs are cleared separately from
            // volatile logs, through ResetSystemLogs.
            get;
            set;
        }

        /// <summary>
        /// log a message using the ILogger
        /// </summary>
        void Log(TraceModule module, TraceLevel level, String msgFmt, params Object[] msgParams);

        /// <summary>
        /// log an exception
        /// </summary>
        void Log(TraceModule module, Exception ex);

        /// <summary>
        /// log a message and an exception
        /// </summary>
        void Log(TraceModule module, String message, Exception ex);

        /// <summary>
        /// This method exports the log xml to the specified destination. If needed, an xsl filter 
        /// can be applied to filter the export xml data. The known destinations are Console, Volatile, 
        /// System and Botup. This function returns the export xml as a string.
        /// </summary>
        string ExportLogs(TraceDestination destination, string xpath);

        /// <summary>
        /// This method exports the log xml to the specified destination. If needed, an xsl filter 
        /// can be applied to filter the export xml data. The known destinations are Console, Volatile, 
        /// System and Botup. This function writes the export xml to the specified TextWriter.
        /// </summary>
        void ExportLogs(TextWriter writer, TraceDestination destination, string xpath);

        /// <summary>
        /// Reset volatile logs
        /// </summary>
        /// <returns></returns>
        bool ResetVolatileLogs();

        /// <summary>
        /// Used to send bootup, console, user access and volatile logs across network.
        /// </summary>
        void SendNetLogs(System.Net.Sockets.Socket Sock);

        /// <summary>
        /// Reset system logs
        /// </summary>
        /// <returns></returns>
        bool ResetSystemLogs();
    }

    /// <remarks>
    /// User access logging is separated to a separate interface, because of the following reasons
    /// 1. It will provide read-only and write-only constructs, means that a module that is responsible 
    ///    for logging the user access, will have a write-only reference through IUserAccessLogger, while 
    ///    the viewers will have a read-only reference through ILogger.
    ///    
    /// 2. User access logging is static in sense that, it cannot turned on/off through ILogger's interface.
    ///    
    /// 3. Its more meaningful, because it absolutely cosists only user access data.
    /// </remarks>
    public interface IUserAccessLogger
    {
        /// <summary>
        /// log a message using the ILogger
        /// </summary>
        void Log(TraceModule module, String msgFmt, params Object[] msgParams);

        /// <summary>
        /// Logs what a user did (action) with its details.
        /// </summary>
        void Log(TraceModule module, UserAccessAction action, String details);
    }
}
