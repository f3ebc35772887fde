/*
 * Adds a NoSensorControl property registration on top of everything the inherited sensor class
 * already does.
 */
using Ion.Framework;

namespace Ion.Services.Media.Video
{
    public class VideoSensorKtncAtcHz5512w : VideoSensorKtncAtcHz5510
    {

        public VideoSensorKtncAtcHz5512w(VideoSensorBase videoSourceBase)
            : 
            base(videoSourceBase)
        {
                       AddPropertyRegInfo("NoSensorControl");
        }


    }
}
