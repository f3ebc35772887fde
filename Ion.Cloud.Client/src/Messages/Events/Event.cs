/*
 * Abstract root of event messages, holding a UTC creation time, an abstract message code and
 * internal parameters that are never serialized. The private protected constructor limits
 * subclasses to this assembly.
 */
using System;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Messages.Events
{
    public abstract class Event
    {
        private protected Event()
        {
        }

        [JsonIgnore]
        public DateTime DateTimeCreatedUtc { get; set; } = DateTime.UtcNow;

        public abstract string MessageCode { get; internal set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
        internal object MessageParameters { get; set; }
    }
}
