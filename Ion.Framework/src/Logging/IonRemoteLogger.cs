/*
 * Sends each log entry over a named pipe to a local logging process, formatting the message first
 * and serializing the entry with BinaryFormatter. Every call appends its entry to a backlog. When
 * the pipe is connected the call drains the whole backlog in order, so entries logged while no
 * server listened go out with the next successful call. A failed write discards the pipe and
 * creates a fresh unconnected one for the next call to connect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;

namespace Ion.Framework.Logging
{
    /// <summary>
    /// Logger that routes log statements through a named pipe
    /// to the process that writes the logs. Entries are kept
    /// in a backlog while the pipe is not connected.
    /// This class is a singleton.
    /// </summary>
    public sealed class IonRemoteLogger : BaseLogger
    {
        const string c_PipeName = "IonRemoteLogger";
        /// <summary>
        /// NamedPipeClientStream.Connect takes milliseconds, so while no server is connected each
        /// Log call blocks for at most about 10 ms.
        /// </summary>
        const int c_PipeConnectionTimeout = 10;

        private IonRemoteLogger()
        {
            m_NamedPipeClientStream = new NamedPipeClientStream(c_PipeName);
            m_NamedPipeFormatter = new BinaryFormatter();
        }

        public static IonRemoteLogger GetInstance()
        {
            if (m_Logger == null)
            {
                m_Logger = new IonRemoteLogger();
            }

            return m_Logger;
        }
        
        public override void Log(TraceModule module, TraceLevel level, string msgFmt, params object[] msgParams)
        {    
            // Attempt connection
            if(!m_NamedPipeClientStream.IsConnected)
            {
                try
                {
                    // An absent or busy server only leaves the pipe unconnected; the entry still
                    // joins the backlog below.
                    m_NamedPipeClientStream.Connect(c_PipeConnectionTimeout);
                }
                catch (IOException) { }
                catch (TimeoutException) { }
            }

            // Create temp log item and add to backlog
            IonLogger.LogItem logItem = new IonLogger.LogItem();
            logItem.m_TimeStamp = DateTime.UtcNow;
            logItem.m_TraceModule = module;
            
            // Forced to Diagnostic if ForceDiagnosticLevel is set. Otherwise use the given
            // level.
            logItem.m_TraceLevel = ForceDiagnosticLevel ? TraceLevel.Diagnostic : level;
            logItem.m_LoggerName = TraceNames.Of(module);
            try
            {
                if(msgParams != null && msgParams.Length > 0)
                {
                    // Formatting happens only when arguments are given, so text with literal
                    // braces and no arguments, such as exception output, passes through unchanged.
                    logItem.m_Message = string.Format(msgFmt, msgParams);
                }
                else
                {
                    logItem.m_Message = msgFmt;
                }
            }
            // Fail to replace the arguments at args, just print the format
            catch
            {
                logItem.m_Message = msgFmt;
            }

            // The pipe object also serves as the lock for the backlog.
            lock(m_NamedPipeClientStream)
            {
                m_BackLog.Add(logItem);
            }

            // If connected then transmit backlog to pipe
            if(m_NamedPipeClientStream.IsConnected)
            {
                try
                {
                    lock(m_NamedPipeClientStream)
                    {
                        while(m_BackLog.Count > 0)
                        {
                            // Entries leave the backlog oldest first, each removed before it is
                            // written.
                            logItem = m_BackLog[0];
                            m_BackLog.RemoveAt(0);
                            m_NamedPipeFormatter.Serialize(m_NamedPipeClientStream, logItem);
                            m_NamedPipeClientStream.Flush();
                        }
                    }
                }
                catch
                {
                    // After any write failure, entries still in the backlog wait for a later call
                    // that connects.
                    m_NamedPipeClientStream.Close();
                    m_NamedPipeClientStream = new NamedPipeClientStream(c_PipeName);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                if(disposing)
                {
                    if(m_NamedPipeClientStream != null)
                    {
                        m_NamedPipeClientStream.Dispose();
                        m_NamedPipeClientStream = null;
                    }

                    m_NamedPipeFormatter = null;
                }
            }

            m_Disposed = true;
        }

        /// <summary>
        /// Entries not yet written to the pipe, oldest first.
        /// </summary>
        private List<IonLogger.LogItem> m_BackLog = new List<IonLogger.LogItem>();
        private NamedPipeClientStream m_NamedPipeClientStream;
        private BinaryFormatter m_NamedPipeFormatter;
        private static IonRemoteLogger m_Logger;
    }
}
