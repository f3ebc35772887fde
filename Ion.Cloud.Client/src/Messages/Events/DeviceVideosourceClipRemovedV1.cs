/*
 * CloudEvent message whose Type is fixed to EventName; any payload goes in the inherited Data.
 */
namespace Ion.Cloud.Client.Messages.Events
{
    public class DeviceVideoSourceClipRemovedV1 : EventCloud
    {
        public const string EventName = "device.videosource.clip.removed.v1";

        public DeviceVideoSourceClipRemovedV1() : base(EventName)
        {
        }
    }
}
