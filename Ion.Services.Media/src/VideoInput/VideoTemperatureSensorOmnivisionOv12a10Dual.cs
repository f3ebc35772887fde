/*
 * Reports the temperature of one sensor within a dual sensor. The number passed at construction
 * selects which reading GetVideoSensorTemperature returns and also forms the published id, while
 * the base class handles registration.
 */
using Ion.Services.Core.Common;
using Ion.Services.Media.Video;

namespace Ion.Services.Media.VideoInput
{
    /// <summary>
    /// Represents the sensor temperature of the pipeline responsible for ISP processing
    /// </summary> 
    internal class VideoTemperatureSensorOmnivisionOv12a10Dual: VideoTemperatureSensor
    {
        private readonly VideoSensorOmnivisionOv12a10Dual m_VideoSensorOmnivisionOv12A10Dual;
        private readonly int m_VideoSensorNumber;

        public VideoTemperatureSensorOmnivisionOv12a10Dual(VideoSensorOmnivisionOv12a10Dual videoSensorOmnivisionOv12a10Dual, int videoSensorNumber)
            :base(videoSensorOmnivisionOv12a10Dual)
        {
            m_VideoSensorOmnivisionOv12A10Dual = videoSensorOmnivisionOv12a10Dual;
            m_VideoSensorNumber = videoSensorNumber;
        }

        public override double GetTemperature()
        {
            // The reading is cut to whole degrees toward zero before it is returned as a double;
            // for example, 45.7 becomes 45.0 and -3.2 becomes -3.0.
            return (int)m_VideoSensorOmnivisionOv12A10Dual.GetVideoSensorTemperature(m_VideoSensorNumber);
        }

        protected override string GetTemperatureSensorId()
        {
            // The id uses the sensor number instead of the input's unique id used by the base
            // class; for example, number 1 gives "VideoSensorTemperature_1".
            return "VideoSensorTemperature_" + m_VideoSensorNumber;
        }
    }
}
