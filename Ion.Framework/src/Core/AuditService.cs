using System;
using System.Collections.Generic;
using Ion.Framework.Logging;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Weight of an audit entry.
    /// </summary>
    public enum AuditLevel
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Writes audit entries (what the unit did on its own, such as a wifi fallback) to the audit
    /// log that Troubleshooting.GetAudit reads back.
    /// </summary>
    public sealed class AuditService
    {
        private static readonly AuditService s_Instance = new AuditService();

        public static AuditService GetInstance()
        {
            return s_Instance;
        }

        /// <summary>
        /// One audit entry per item: the interface, the network it fell back to, and the value
        /// that was set (the last is not written).
        /// </summary>
        public void AddAudit(List<Tuple<string, string, string>> items, AuditLevel level)
        {
            foreach (Tuple<string, string, string> item in items)
            {
                ((IUserAccessLogger)IonLogger.GetInstance()).Log(TraceModule.System, "{0}: {1} {2}", level, item.Item1, item.Item2);
            }
        }
    }
}
