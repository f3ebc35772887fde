/*
 * Adjusts the inherited sensor class for this camera. Its constructor drops five property
 * registrations unconditionally, BRIGHTNESS is cleared from the feature mask, and several
 * possible-value strings are replaced with fixed lists. SetConfigToDestination builds a default
 * property list when given null. Then, whenever AutoFocus is in the list and auto focus is
 * currently off, it adds FocusLevel so the focus position is sent along with it. HasTemperature is
 * false.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    ///<remarks>
    /// This component does not support following features
    /// 
    /// all swithced off becauseof being downstream cam
    ////// Brightness
    ////// BrightLevel
    ////// WDBrightLevel
    ////// WDBrightCompensation
    ////// WDBrightCompensationLevel
    ////// Temperature
    ///</remarks>
    public class VideoSensorKtncAtcHz7833 : VideoSensorSonyFcbEv7100
    {
        public VideoSensorKtncAtcHz7833(VideoSensorBase videoSourceBase)
            :
            base(videoSourceBase)
        {
            // Unlike the 5510 class in this document, these removals do not depend on
            // NoSensorControl.
            RemovePropertyRegInfo("BrightLevel");
            RemovePropertyRegInfo("WDBrightLevel");
            RemovePropertyRegInfo("WDBrightCompensation");
            RemovePropertyRegInfo("WDBrightCompensationLevel");
            RemovePropertyRegInfo("Temperature");
        }

        /////////////////////////////////////////////////////////////////////////////
        // Method Name      : SupportedImagingFeatures
        // Description      :	Returns imaging features that are supports by device(bit high)
        // Inputs Param     : None
        // Returns          : Returns imaging features
        //////////////////////////////////////////////////////////////////////////////
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                // AND with the complement clears only the BRIGHTNESS bit; all other inherited
                // feature bits remain.
                return (base.SupportedImagingFeatures & ~ImagingFeatures.BRIGHTNESS);
            }
        }

        public override string WideDynamicRangePossibleValues
        {
            get
            {

                return "on,off";
            }
        }

        public override string AutomaticExposurePossibleValues
        {
            get
            {
                // Four exposure modes are offered here, in this order: auto, shutter, iris,
                // manual.
                return string.Format("{0},{1},{2},{3}",
                       ExposureMode.auto,
                    ExposureMode.shutter,
                    ExposureMode.iris,
                    ExposureMode.manual);
            }
        }

        public override string DefogPossibleValues
        {
            get
            {
                return "off,low,mid,high";
            }
        }

        public override string GainLimitPossibleValues
        {
            get
            {
                return "0 - 15";
            }
        }

        protected override bool HasTemperature
        {
            get { return false; }
        }

        public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
        {
            // A null list means everything should be sent. FocusLevel is not in the default list;
            // the check below adds it when needed.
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
                propNameList.AddPropertyName("UseTransparentSerialPort");
                propNameList.AddPropertyName("DigitalZoomEnable");
                propNameList.AddPropertyName("ZoomLevel");
                // The level is sent only while digital zoom is currently enabled.
                if (DigitalZoomEnable)
                {
                    propNameList.AddPropertyName("DigitalZoomLevel");
                }
                propNameList.AddPropertyName("Defog");
                propNameList.AddPropertyName("WideDynamicRange");
                propNameList.AddPropertyName("NoiseReduction");
                propNameList.AddPropertyName("HighSensitivity");
                propNameList.AddPropertyName("ColorGain");
            }

            // This runs for caller-supplied lists as well as the default one. For example, a list
            // holding only AutoFocus, with AutoFocus currently false, goes out as AutoFocus plus
            // FocusLevel; with AutoFocus true nothing is added.
            if (propNameList["AutoFocus"] != null)
            {
                if (!AutoFocus)//if auto focus was set and the case of manual focus need the FocusLevel
                {
                    propNameList.AddPropertyName("FocusLevel");
                }
            }


            // The possibly extended list is handed to the base class.
            base.SetConfigToDestination(propNameList);
        }
    }
}
