/*
 * Boson 640 Plus sensor inheriting VideoSensorBoson640 unchanged, passing videoSensorBase through.
 */
namespace Ion.Services.Media.Video
{
    public class VideoSensorBoson640Plus : VideoSensorBoson640
    {
        public VideoSensorBoson640Plus(VideoSensorBase videoSensorBase) : base(videoSensorBase) { }
    }
}
