/*
 * Plain Event, not a CloudEvent, whose message code defaults to EventName. It is sealed, so
 * nothing derives from it.
 */
namespace Ion.Cloud.Client.Messages.Events
{
    public sealed class SystemConfigurationChangedV1 : Event
    {
        public const string EventName = "system.configuration.changed.v1";

        public override string MessageCode { get; internal set; } = EventName;

        public SystemConfigurationChangedV1()
        {
        }
    }
}
