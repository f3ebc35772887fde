/*
 * Holds four strings, each empty by default: an error level, its details, and the video source's
 * id and name.
 */
namespace Ion.Cloud.Client.Messages.Alerts
{
    public class CameraStatusAlert
    {
        public string ErrorLevel { get; set; } = "";
        public string ErrorDetails { get; set; } = "";
        public string VideoSourceId { get; set; } = "";
        public string VideoSourceName { get; set; } = "";
    }
}
