/*
 * Maps an event onto CloudEvents 1.0 attribute names, exposing the message code as Type and the
 * creation time as Time, while the code itself is hidden from JSON.
 */
using System;
using System.Globalization;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Messages.Events
{
    public abstract class EventCloud : Event
    {
        private protected EventCloud(string messageCode)
        {
            MessageCode = messageCode;
        }

        /// <summary>
        /// Returns a new GUID on every read, so two serializations of the same event carry
        /// different ids.
        /// </summary>
        public string Id => Guid.NewGuid().ToString();

        public string Source { get; set; }

        public string Subject { get; set; }

        public string Type => MessageCode;

        public string SpecVersion => "1.0";

        /// <summary>
        /// Written with a literal Z and no fractional seconds, which assumes DateTimeCreatedUtc
        /// holds a UTC value.
        /// </summary>
        public string Time => DateTimeCreatedUtc.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

        [JsonIgnore]
        public override string MessageCode { get; internal set; }

        [JsonIgnore]
        public string MessageFormat => "CloudEvent";

        public string DataContentType => "application/json";

        public object Data { get; set; }
    }
}
