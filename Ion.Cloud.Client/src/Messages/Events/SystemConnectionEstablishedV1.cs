/*
 * Plain Event, not a CloudEvent, whose message code defaults to EventName and can still be changed
 * inside the assembly.
 */
namespace Ion.Cloud.Client.Messages.Events
{
    public class SystemConnectionEstablishedV1 : Event
    {
        public const string EventName = "system.connection.established.v1";

        public override string MessageCode { get; internal set; } = EventName;

        public SystemConnectionEstablishedV1()
        {
        }
    }
}
