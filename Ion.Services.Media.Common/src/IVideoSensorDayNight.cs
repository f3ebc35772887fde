using Ion.OnVif.Client;

namespace Ion.Services.Media.Common
{
    /// <summary>
    /// gets / sets the Day / Night mode of the sensor
    /// </summary>
    public interface IVideoSensorDayNight
    {
        /// <summary>
        /// set the Day / Night mode of the sensor
        /// </summary>
        void SetDayNightMode(VideoSensorDayNightMode mode);

        /// <summary>
        /// sget the Day / Night mode of the sensor
        /// </summary>
        VideoSensorDayNightMode GetDayNightMode();
    }
}
