/*
 * Generic base for alerts whose derived types fill Body with a message code and typed parameters;
 * device and organization ids start empty and the sent time starts null.
 */
using System;

namespace Ion.Cloud.Client.Messages.Alerts
{
    public abstract class Alert<TParams>
    {
        public string DeviceId { get; set; } = "";
        public string OrganizationId { get; set; } = "";

        /// <summary>
        /// The internal constructor limits derivation to this assembly, and each instance stamps
        /// its creation time in UTC.
        /// </summary>
        internal Alert()
        {
            DateTimeCreatedUtc = DateTime.UtcNow;
        }

        public DateTime? DateTimeCreatedUtc { get; internal set; }
        public DateTime? DateTimeSentUtc { get; internal set; }
        public AlertBody<TParams> Body { get; internal set; }
    }

    public class AlertBody<TParams>
    {
        public string MessageCode { get; internal set; }
        public TParams MessageParameters { get; internal set; }
    }
}
