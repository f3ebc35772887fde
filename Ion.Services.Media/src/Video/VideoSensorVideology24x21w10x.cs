/*
 * Describes a sensor model built on VideoSensorSonyFcbEh6500 that drops color gain, gain limit,
 * temperature and focus level support and reports its own value ranges. The constructor removes
 * those property registrations. The SupportedImagingFeatures, SupportedImagingMoveOptions and
 * HasTemperature overrides clear the matching capabilities. SetConfigToDestination builds its own
 * default property list, which includes the ICR settings. Before handing any list to the parent,
 * it removes AutoICR from the list while AutoICR is off.
 */
using System;
using Ion.Framework;

namespace Ion.Services.Media.Video
{
    #region Class VideoSensorVideology24x21w10x

    /// <summary>
    /// Videology 24x21w10x
    /// </summary>
    public class VideoSensorVideology24x21w10x : VideoSensorSonyFcbEh6500
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="videoSourceBase"></param>
        public VideoSensorVideology24x21w10x(VideoSensorBase videoSourceBase)
            : base(videoSourceBase)
        {
            // Removes these five property registrations after the parent constructor has run.
            RemovePropertyRegInfo("ColorGain");
            RemovePropertyRegInfo("GainLimit");
            
            RemovePropertyRegInfo("Temperature");
            RemovePropertyRegInfo("BootFocusLevel");
            RemovePropertyRegInfo("FocusLevel");           
        }

        /// <summary>
        /// SupportedImagingFeatures
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            // Clears only the ColorGain bit; every other feature bit the parent reports is kept.
            get { return base.SupportedImagingFeatures & ~(ImagingFeatures.ColorGain); }
        }

        /// <summary>
        /// SupportedImagingMoveOptions
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            // Clears only the Temperature bit and keeps the parent's other move options.
            get { return base.SupportedImagingMoveOptions & ~(ImagingMoveOptions.Temperature); }
        }

        /// <summary>
        /// BrightLevelPossibleValues
        /// </summary>
        public override string BrightLevelPossibleValues
        {
            get { return "0 - 27"; }
        }

        /// <summary>
        /// GainPossibleValues
        /// </summary>
        public override string GainPossibleValues
        {
            get { return "0 - 10"; }
        }

        /// <summary>
        /// HasTemperature
        /// </summary>
        protected override bool HasTemperature
        {
            get { return false; }
        }

        /// <summary>
        /// SensorFormatPossibleValues
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                // Appends two formats to the parent's list; for a parent value of "720p,720p50"
                // the result is "720p,720p50,1080p,1080p50".
                return String.Format("{0},{1},{2}",
                    base.SensorFormatPossibleValues,
                    "1080p", "1080p50");
            }
        }

        /// <summary>
        /// WhiteBalancePossibleValues
        /// </summary>
        public override string WhiteBalancePossibleValues
        {
            get { return "auto,indoor,outdoor,trigger"; }
        }

        /// <summary>
        /// SetConfigToDestination
        /// </summary>
        /// <param name="propNameList"></param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // A null list is replaced by this model's full default set, which includes
            // DigitalZoomLevel only while digital zoom is enabled.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();

                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("AutoICR");
                propNameList.AddPropertyName("ICR");
                propNameList.AddPropertyName("AutoICRThresholdLevel");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("AutoFocus");
                propNameList.AddPropertyName("WideDynamicRange");
                propNameList.AddPropertyName("UseTransparentSerialPort");

                propNameList.AddPropertyName("DigitalZoomEnable");
                propNameList.AddPropertyName("ZoomLevel");
                if (DigitalZoomEnable)
                    propNameList.AddPropertyName("DigitalZoomLevel");

                propNameList.AddPropertyName("ImageStabilization");
                propNameList.AddPropertyName("BacklightCompensation");
            }

            // This applies to a caller's list and to the default list alike: AutoICR is sent only
            // when it is true, and every other name in the list stays.
            if (propNameList["AutoICR"] != null && !AutoICR)
                propNameList.RemovePropertyName("AutoICR");

            base.SetConfigToDestination(propNameList);
        }

    }

    #endregion // Class VideoSensorVideology24x21w10x
}
