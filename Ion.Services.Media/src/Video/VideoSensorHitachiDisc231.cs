/*
 * Defines a sensor variant of VideoSensorHitachiDisc233 whose only supported sensor format is
 * "1080p30", with defaults that use that format. Everything else comes from the base class.
 * UpdateDefaultConfiguration hides the base static method, so the class named at the call site
 * decides which defaults are written.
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
    public class VideoSensorHitachiDisc231 : VideoSensorHitachiDisc233
    {
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="videoSensorBase"></param>
        public VideoSensorHitachiDisc231(VideoSensorBase videoSensorBase)
            : base(videoSensorBase)
        {
        }

        /// <summary>
        /// Replaces the inherited "1080p" list with a single entry. The string.Format call with one
        /// placeholder just returns the literal.
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                return string.Format("{0}", "1080p30");
            }
        }

        /// <summary>
        /// Hides the base static method and does not call it. It writes the same keys as the base
        /// except ImageStabilization, which is left untouched.
        /// </summary>
        public static new void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // Video Sensor
            vsConfiguration["Mirror"] = "none";
            // Kept equal to the only value SensorFormatPossibleValues reports.
            vsConfiguration["SensorFormat"] = "1080p30";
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
