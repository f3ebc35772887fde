/*
 * Defines a sensor type derived from VideoSensorSonyFcbEh6500 that overrides its capability and
 * possible-value getters, each returning its type's default value (no flags, null or false), and
 * replaces config sending with an empty method.
 */
using Ion.Framework;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorVideology24x21w10x : VideoSensorSonyFcbEh6500
    {
        #region Capabilities

        /// <summary>
        /// default(ImagingFeatures) is the zero enum value, so no capability flag is set.
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            get { return default(ImagingFeatures); }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get { return default(ImagingMoveOptions); }
        }

        public override string BrightLevelPossibleValues
        {
            get { return default(string); }
        }
        /// <summary>
        /// Returns false in place of the base sensor's answer.
        /// </summary>
        protected override bool HasTemperature
        {
            get { return default(bool); }
        }

        /// <summary>
        /// Returns null, as do the other string possible-value getters in this class.
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get { return default(string); }
        }
        public override string WhiteBalancePossibleValues
        {
            get { return default(string); }
        }
        #endregion

        #region Operations
        /// <summary>
        /// Sends Config to the Destination device
        /// </summary>
        /// <param name="propNameList">PropertyNameList that shall be sent to the destination device</param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        { }
        #endregion
    }
}
