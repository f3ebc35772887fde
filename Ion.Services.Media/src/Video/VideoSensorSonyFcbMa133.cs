/*
 * Declares a sensor that behaves exactly like VideoSensorSonyFcbMa132, only passing the shared
 * sensor base through to it.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;


namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbMa133 : VideoSensorSonyFcbMa132
    {
        public VideoSensorSonyFcbMa133(VideoSensorBase videoSensorBase)
                : base(videoSensorBase)
        {
        }
    }
}
