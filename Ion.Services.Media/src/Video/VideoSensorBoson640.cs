/*
 * Boson 640 sensor reusing VideoSensorBoson240 behavior without adding anything.
 */
namespace Ion.Services.Media.Video
{
    public class VideoSensorBoson640 : VideoSensorBoson240
    {
        public VideoSensorBoson640(VideoSensorBase videoSensorBase) : base(videoSensorBase) { }
    }
}
