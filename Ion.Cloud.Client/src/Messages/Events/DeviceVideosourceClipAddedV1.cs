/*
 * CloudEvent message whose Type is fixed to EventName; any payload goes in the inherited Data.
 */
namespace Ion.Cloud.Client.Messages.Events
{
    public class DeviceVideoSourceClipAddedV1 : EventCloud
    {
        public const string EventName = "device.videosource.clip.added.v1";

        public DeviceVideoSourceClipAddedV1() : base(EventName)
        {
        }
    }
}
