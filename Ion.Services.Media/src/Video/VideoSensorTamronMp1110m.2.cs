using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.OnVif.Client;
using Ion.OnVif.Client.PtzService;
using Ion.OnVif.Client.DeviceIOService;
using Ion.Services.Ports.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Tamron IP1010-MA Hddl Sd PAN/TILT
    /// </summary>
    public class VideoSensorTamronMp1110m : VideoSensorTamronMp1010m
    {
        #region Capabilities
        public override string SensorFormatPossibleValues
        {
            get { return default(string); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets DigitalZoomEnable
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.digitalzoomenable", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public override bool DigitalZoomEnable
        {
            get { return default(bool); }
            set { }
        }
        /// <summary>
        /// Gets/Sets Boot digital Zoom Level
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialdigitalzoomlevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 100)]
        public virtual int BootDigitalZoomLevel
        {
            get { return 0; } set { }
        }
        /// <summary>
        /// Gets/Sets Digital Zoom Level
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentdigitalzoomlevel", ReadAccess = 4, WriteAccess = 4, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MinValue = 0, MaxValue = 100)]
        public virtual int DigitalZoomLevel
        {
            get { return 0; } set { }
        }
        #endregion
        #region Operations
        /// <summary>
        /// A combination of flags set to indicate for which PTZ ZOOM modes this sensor supports
        /// </summary>
        public override VideoSensorAvailableZoomModes AvailableZoomModes
        {
            get { return default(VideoSensorAvailableZoomModes); }
        }
        /// <summary>
        /// Sends Config to the Destination device
        /// </summary>
        /// <param name="propNameList">PropertyNameList that shall be sent to the destination device</param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        { }
       
        #endregion
    }

}
