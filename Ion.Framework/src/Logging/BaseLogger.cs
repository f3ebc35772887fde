/*
 * Provides no-op defaults for every logger member, so a subclass overrides only what it supports,
 * above all the formatted Log overload that the other logging overloads end in. The LogOnce
 * overloads add rate limiting on top: each message gets an integer key, and NeedToLogOnce lets a
 * key through at most once per frequency window. The map of keys to last-log times is trimmed to
 * VolatileMaximumLogItems entries, never fewer than one.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ion.Framework.Logging
{
    /// <summary>
    /// Base Logger provides default implementations of the logger members and
    /// suppresses repeated log messages within a given time span.
    /// </summary>
    public class BaseLogger : ILogger, IDisposable
    {
        #region Member Variables
        protected bool m_Disposed = false;
        /// <summary>
        /// Maps each dedup key to the UTC time it was last logged; guarded by m_LogDedupLock.
        /// </summary>
        private readonly Dictionary<int, DateTime> m_LastLogTimes = new Dictionary<int, DateTime>();
        private readonly object m_LogDedupLock = new object();
        #endregion

        // Trace configurations
        public virtual TraceLevel TraceUserAccessLevel { get; set; } = TraceLevel.Info;
        public virtual TraceLevel TraceBootupLevel { get; set; } = TraceLevel.Info;
        public virtual TraceLevel TraceNetLogLevel { get; set; } = TraceLevel.Verbose;
        public virtual TraceLevel TraceSystemLevel { get; set; } = TraceLevel.Error;
        public virtual TraceLevel TraceUserInterfaceLevel { get; set; } = TraceLevel.Warn;
        public virtual int SystemMaximumLogLength { get; set; } = Constants.MaxSystemLogLength;
        public virtual int UserInterfaceMaximumLogLength { get; set; } = Constants.MaxUserInterfaceLogLength;

        public bool ForceDiagnosticLevel { get; set; }
        public virtual bool ForceLogConsoleToFile { get; set; }
        public virtual bool ActivateBootupLogs { get; set; }
        public virtual bool ActivateInternalLogs { get; set; }

        public virtual TraceModule TraceModuleMask { get; set; }
        public virtual TraceLevel TraceConsoleLevel { get; set; }
        public virtual TraceLevel TraceVolatileLevel { get; set; }

        /// <summary>
        /// Also caps the number of keys the LogOnce dedup map keeps; at its default of 0 the cap is
        /// one key.
        /// </summary>
        public virtual int VolatileMaximumLogItems { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual void CreateUserDefinedLogger(string name, bool isActive)
        {
        }

        public virtual string ExportLogs(TraceDestination destination, string xpath)
        {
            // Collects the TextWriter overload's output into a string; in this base class that
            // overload writes nothing, so the result is empty.
            StringBuilder sb = new StringBuilder();

            StringWriter sw = new StringWriter(sb);
            ExportLogs(sw, destination, xpath);

            return sb.ToString();
        }

        public virtual void ExportLogs(TextWriter writer, TraceDestination destination, string xpath)
        {
        }

        public virtual void ExportNetLogs(TextWriter tw)
        {
        }

        public virtual bool IsUserDefinedLoggerActive(string name)
        {
            return false;
        }

        public int LogOnce(TraceModule module, TimeSpan frequency, Exception ex)
        {
            return LogOnce(module, frequency, string.Empty, ex);
        }

        public int LogOnce(TraceModule module, int id, TimeSpan frequency, Exception ex)
        {
            return LogOnce(module, id, frequency, string.Empty, ex);
        }

        public int LogOnce(TraceModule module, TimeSpan frequency, string message, Exception ex)
        {
            // Message and exception text become the format string with no arguments. The hashed
            // key therefore changes whenever the exception text, including its stack trace,
            // changes.
            return LogOnce(module, TraceLevel.Error, frequency, message + Environment.NewLine + ex.ToString());
        }

        public int LogOnce(TraceModule module, int id, TimeSpan frequency, string message, Exception ex)
        {
            return LogOnce(module, TraceLevel.Error, id, frequency, message + Environment.NewLine + ex.ToString());
        }

        public int LogOnce(TraceModule module, TraceLevel level, TimeSpan frequency, string msgFmt, params object[] msgParams)
        {
            return LogOnce(module, level, 0, frequency, msgFmt, msgParams);
        }

        public int LogOnce(TraceModule module, TraceLevel level, int id, TimeSpan frequency, string msgFmt, params object[] msgParams)
        {
            // A nonzero id is used as the key directly. With 0 the key is hashed from module,
            // level and the unformatted format string, so calls differing only in msgParams share
            // one window, as do two messages whose hashes collide. .NET Core and later randomize
            // string hashes per process, so a hashed key means nothing outside this run.
            int key = id;
            if (key == 0)
            {
                key = string.Format("{0}_{1}_{2}", module, level, msgFmt).GetHashCode();
            }

            if (NeedToLogOnce(key, frequency))
            {
                Log(module, level, msgFmt, msgParams);
            }

            // Returning the key lets a caller pass it back as id and share the same window.
            return key;
        }

        private bool NeedToLogOnce(int key, TimeSpan frequency)
        {
            DateTime now = DateTime.UtcNow;

            lock (m_LogDedupLock)
            {
                // With a one-minute frequency, a key logged at 0 s is refused at 30 s and allowed
                // at 60 s, which restarts the window; refused calls do not move it. A zero
                // frequency never refuses.
                if (m_LastLogTimes.TryGetValue(key, out DateTime lastKnownTime))
                {
                    if (now - lastKnownTime < frequency)
                    {
                        return false;
                    }
                }

                m_LastLogTimes[key] = now;
                // Trimming runs only when a key is accepted and removes at most one entry, the one
                // logged longest ago.
                RemoveOldestLogDedupEntry();
                return true;
            }
        }

        private void RemoveOldestLogDedupEntry()
        {
            // With a cap of 1, logging key B evicts key A, so two alternating messages are never
            // suppressed.
            if (m_LastLogTimes.Count == 0 || m_LastLogTimes.Count <= Math.Max(1, VolatileMaximumLogItems))
            {
                return;
            }

            KeyValuePair<int, DateTime> oldest = m_LastLogTimes.OrderBy(x => x.Value).First();
            m_LastLogTimes.Remove(oldest.Key);
        }

        /// <summary>
        /// The base implementation discards the entry.
        /// </summary>
        public virtual void Log(TraceModule module, TraceLevel level, string msgFmt, params object[] msgParams)
        {
        }

        public virtual void Log(TraceModule module, Exception ex)
        {
            Log(module, string.Empty, ex);
        }

        public virtual void Log(TraceModule module, string message, Exception ex)
        {
            // Exception text is appended to the message, and the result is logged at Error level
            // as a format string without arguments.
            Log(module, TraceLevel.Error, message + Environment.NewLine + ex.ToString());
        }

        public virtual bool ResetAuditLogs()
        {
            return false;
        }

        public virtual bool ResetSystemLogs()
        {
            return false;
        }

        public virtual bool ResetUserInterfaceLogs()
        {
            return false;
        }

        public virtual bool ResetVolatileLogs()
        {
            return false;
        }

        public virtual void SendNetLogs(Socket sock)
        {
        }

        public virtual void SendUINetLogs(Socket sock)
        {
        }

        public virtual void SetUserDefinedLoggerStatus(string name, bool isActive)
        {
        }

        #region IDisposable Implementation
        /// <summary>
        /// This is used to cleanup local instances.
        /// </summary> 
        public virtual void Dispose()
        {              
            // Subclasses release their resources in Dispose(bool); GC.SuppressFinalize then keeps
            // any finalizer from running for this object.
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
