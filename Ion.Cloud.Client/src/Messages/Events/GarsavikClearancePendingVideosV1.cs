/*
 * CloudEvent under a fixed integration event name. The nested ClearancePendingVideo class holds a
 * single pending video count and is not referenced here.
 */
namespace Ion.Cloud.Client.Messages.Events
{
    public class GarsavikClearancePendingVideosV1 : EventCloud
    {
        public const string EventName = "integration.garsavik-clearanceV1.device.session.uploaded.v1";

        public class ClearancePendingVideo
        {
            public int PendingVideos { get; set; }
        }

        public GarsavikClearancePendingVideosV1() : base(EventName)
        {
        }
    }
}
