/*
 * Defines a sensor variant that keeps all of VideoSensorHitachiDisc233's behavior and replaces
 * only the static method that fills default configuration values. Because that method is declared
 * with new rather than override, the defaults applied depend on which class name the caller uses
 * to invoke it.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;


using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Common;
using Ion.Services.Core.Common;


namespace Ion.Services.Media.Video
{
    public class VideoSensorHitachiDisc210 : VideoSensorHitachiDisc233
    {
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="videoSensorBase"></param>
        public VideoSensorHitachiDisc210(VideoSensorBase videoSensorBase)
            : base(videoSensorBase)
        {
        }

        /// <summary>
        /// Hides the base static method, so VideoSensorHitachiDisc233.UpdateDefaultConfiguration is
        /// not called from here. The keys and values match the base defaults except that no
        /// ImageStabilization entry is written, so that key keeps whatever the configuration
        /// already held.
        /// </summary>
        public static new void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // Video Sensor
            vsConfiguration["Mirror"] = "none";
            // Matches the single entry the inherited SensorFormatPossibleValues reports ("1080p").
            vsConfiguration["SensorFormat"] = "1080p";
            vsConfiguration["ZoomLevel"] = 0;
            vsConfiguration["ICR"] = false;
            vsConfiguration["AutoICRThresholdLevel"] = 0;
            vsConfiguration["AutoFocus"] = true;
            vsConfiguration["WhiteBalance"] = "auto";
            vsConfiguration["AutomaticExposure"] = "autoplusir2";
            vsConfiguration["FocusLevel"] = 0;
            vsConfiguration["ShutterSpeed"] = 12;
            vsConfiguration["DigitalZoomEnable"] = false;
            vsConfiguration["DigitalZoomLevel"] = 0;
            vsConfiguration["Defog_1"] = "off";
            vsConfiguration["Exposure"] = 6;
        }
    }
}
