/*
 * Declares a sensor type that adds no members and inherits everything from VideoSensorBoson240.
 */
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorBoson640 : VideoSensorBoson240
    {
    }
}
