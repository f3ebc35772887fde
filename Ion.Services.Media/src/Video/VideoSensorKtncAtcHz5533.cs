/*
 * Narrows the inherited sensor class: it registers NoSensorControl and drops the white balance,
 * digital zoom and exposure registrations when sensor control is on. It forces digital zoom off on
 * every construction. The feature and move-option masks clear the focus and white-balance bits,
 * and the sensor format, exposure mode and focus range values are replaced with fixed lists.
 */
using Ion.Framework;
using Ion.Services.Media.Common;
using System;
namespace Ion.Services.Media.Video
{
    public class VideoSensorKtncAtcHz5533 : VideoSensorHitachiDisc120r
    {
        public VideoSensorKtncAtcHz5533(VideoSensorBase videoSourceBase)
            :
            base(videoSourceBase)
        {
            AddPropertyRegInfo("NoSensorControl");

          // The flag is read from m_base; the registrations are removed only when sensor control
          // is on.
          if (!m_base.NoSensorControl)
            {            
            RemovePropertyRegInfo("WhiteBalance");
            RemovePropertyRegInfo("DigitalZoomEnable");
            RemovePropertyRegInfo("BootDigitalZoomLevel");
            RemovePropertyRegInfo("DigitalZoomLevel");
            RemovePropertyRegInfo("Exposure");
          }

            // Runs on every construction, whatever the sensor-control setting.
            m_base.DigitalZoomEnable = false;
         }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {

                // AND with the complement clears just these two bits; every other inherited
                // feature bit passes through unchanged.
                return ((base.SupportedImagingFeatures) & (~(ImagingFeatures.OPTICAL_FOCUS | ImagingFeatures.WHITE_BALANCE)));
            }
        }


        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                // Clears both focus move options and keeps all other inherited move options.
                return (base.SupportedImagingMoveOptions) & (~(ImagingMoveOptions.FOCUS_CONTINUOUS_MOVE | ImagingMoveOptions.FOCUS_ONE_PUSH_MOVE));
            }
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                return String.Format("{0},{1}",
                    SensorFormats.Format720p30,
                    SensorFormats.Format720p25);
            }
        }

        public override string AutomaticExposurePossibleValues
        {
            get
            {
                return String.Format("{0},{1},{2},{3},{4},{5},{6},{7}",
                   ExposureMode.auto,
                   ExposureMode.SHUTTER_PRIORITY,
                   ExposureMode.APERTURE_PRIORITY,
                   ExposureMode.AGC,
                   ExposureMode.TV,
                   ExposureMode.AV,
                   ExposureMode.BRIL,
                   ExposureMode.shutter
                   );
            }
        }

        public override string FocusRange
        {
            get
            {
                // A range written as text, not a list of discrete values.
                return "0 - 23";
            }
        }

    }
}
