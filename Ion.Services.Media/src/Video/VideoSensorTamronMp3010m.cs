/*
 * Describes a sensor model built on VideoSensorTamronMp1110m that keeps that class's digital zoom
 * behavior and default property list and reports narrower gain ranges.
 */
using Ion.Framework;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Tamron Mp3010m
    /// </summary>
    public class VideoSensorTamronMp3010m : VideoSensorTamronMp1110m
    {
        public VideoSensorTamronMp3010m(VideoSensorBase videoSensorBase)
            : base(videoSensorBase) 
        {
        }
        #region Config

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            
            // Builds the same default list as VideoSensorTamronMp1110m, with DigitalZoomLevel
            // added only while digital zoom is enabled; a list from the caller is passed on
            // unchanged.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();

                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("AutoFocus");
                propNameList.AddPropertyName("WideDynamicRange");
                propNameList.AddPropertyName("UseTransparentSerialPort");

                propNameList.AddPropertyName("ZoomLevel");
                propNameList.AddPropertyName("ColorGain");
                propNameList.AddPropertyName("NoiseReduction");
                propNameList.AddPropertyName("ImageStabilization");
                propNameList.AddPropertyName("Defog");

                propNameList.AddPropertyName("DigitalZoomEnable");
                propNameList.AddPropertyName("BacklightCompensation");
                if (DigitalZoomEnable)
                    propNameList.AddPropertyName("DigitalZoomLevel");
            }
            // The list passed on is never null, so the null branch in
            // VideoSensorTamronMp1110m.SetConfigToDestination does not run.
            base.SetConfigToDestination(propNameList);
        }

        #endregion // Config
        public override string GainPossibleValues
        {
            // Ranges are reported as text in the form "min - max"; the gain limit range below
            // starts at 4 rather than 0.
            get { return "0 - 28"; }
        }

        public override string GainLimitPossibleValues
        {
            get { return "4 - 28"; }
        }

    }
}
