using Ion.Framework;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Represents an VideoSensorHitachiDisc231t device within Ion.
    /// </summary>
    public class VideoSensorHitachiDisc231t : VideoSensorHitachiDisc231
    {
        /// <summary>
        /// Gets current list of possible values of  sensor format.
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                string result = null;

                return result;
            }
        }
        /// <summary>
        /// Method to update the default Sensor configuration
        /// </summary>
        public static void UpdateDefaultConfiguration(Data.VideoSensorConfiguration vsConfiguration)
        {
            vsConfiguration.SensorFormat = "1920x1080 50.0Hz (16:9)";
            vsConfiguration.ShutterSpeed = "1/60";
        }
    }
}
