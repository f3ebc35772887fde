using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// A video sensor plugin class implementation to support
    /// the Sony FCB-EH3150 camera output format.
    /// </summary>
    public class VideoSensorSonyFcbEh3150 : VideoSensorSonyFcbEh6300
    {
        public VideoSensorSonyFcbEh3150(VideoSensorBase videoSourceBase) : base(videoSourceBase)
        {

        }

        /// <summary>
        /// Gets the supported Sensor Format parameter values.
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                return string.Format("{0},{1}", PlainText.ms_Resolution720P, PlainText.ms_Resolution720P50);
            }
        }

        /// <summary>
        /// Set all configuration options on the device. This is a fall back method when not using
        /// the PropertyNameList based calls.
        /// </summary>
        public override void SetConfigToDestination(PropertyNameList propNameList = null)
        {
            // Unlike the dual sensor, this full push does not clear the command cache before
            // building the list.
            if(null == propNameList)
            {
                propNameList = new PropertyNameList();

                // Format is sent first, then IR-cut, white balance, exposure and focus, and zoom
                // goes last.
                propNameList.AddPropertyName(PROP_SENSORFORMAT);
                propNameList.AddPropertyName(PROP_MIRROR);
                propNameList.AddPropertyName(PROP_AUTOICR);
                propNameList.AddPropertyName(PROP_ICR);
                propNameList.AddPropertyName(PROP_AUTOICRTHRLEVEL);
                propNameList.AddPropertyName(PROP_WHITEBALANCE);
                propNameList.AddPropertyName(PROP_AUTOMATICEXPOSURE);
                propNameList.AddPropertyName(PROP_AUTOFOCUS);
                propNameList.AddPropertyName(PROP_WIDEDYNAMICRANGE);
                propNameList.AddPropertyName(PROP_USETRANSPARENTSERIALPORT);
                propNameList.AddPropertyName(PROP_DIGITAL_ZOOM_ENABLE);
                propNameList.AddPropertyName(PROP_ZOOM_LEVEL);
                // The digital zoom level is pushed only when digital zoom is enabled, and after
                // the enable flag itself.
                if (DigitalZoomEnable == true)
                {
                    propNameList.AddPropertyName(PROP_DIGITAL_ZOOM_LEVEL);
                }
            }

            base.SetConfigToDestination(propNameList);
        }
    } // end of class VideoSensorSonyFcbEh3150
}
