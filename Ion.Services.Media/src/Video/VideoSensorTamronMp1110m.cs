/*
 * Describes a sensor model that extends VideoSensorTamronMp1010m with digital zoom, defog and a
 * list of video formats that depends on the board type. The constructor registers three digital
 * zoom properties, which are read and written through the shared m_base object. Turning digital
 * zoom off sets the level to 0 before the flag changes, then requests the precise zoom status from
 * the destination. When SetConfigToDestination gets no list, it builds the default property list,
 * adds DigitalZoomLevel only while digital zoom is enabled, and passes the list on to the parent.
 */
using Ion.Services.Core.Common;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Tamron Mp1110m
    /// </summary>
    public class VideoSensorTamronMp1110m : VideoSensorTamronMp1010m
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="videoSensorBase"></param>
        public VideoSensorTamronMp1110m(VideoSensorBase videoSensorBase)
            : base(videoSensorBase)
        {
            GetType();
            // Registers the three digital zoom properties declared below, in addition to whatever
            // the parent constructor registers.
            AddPropertyRegInfo("DigitalZoomEnable");
            AddPropertyRegInfo("BootDigitalZoomLevel");
            AddPropertyRegInfo("DigitalZoomLevel");
        }

        /// <summary>
        /// SensorFormatPossibleValues
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            get
            {
                // The board type decides whether the two extra 1080p formats are offered.
                BoardInfoBoardType eBoardType = BoardInfoWrapper.GetBoardType(m_base.ReferencedVideoInput().BoardId);

                string returnVal = string.Format("{0},{1},{2},{3},{4},{5}",
                    "720p",
                    "720p50",
                    "720p30",
                    "720p25",
                    "1080p30",
                    "1080p25");

                // On a VMC board the result is
                // "720p,720p50,720p30,720p25,1080p30,1080p25,1080p,1080p50"; on any other board it
                // ends at 1080p25.
                if (eBoardType == BoardInfoBoardType.VMC)
                {
                    returnVal += string.Format(",{0},{1}",
                        "1080p",
                        "1080p50");
                }

                return returnVal;
            }
        }

        /// <summary>
        /// SupportedImagingFeatures
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            // Keeps every feature bit the parent reports and adds the Defog bit.
            get { return base.SupportedImagingFeatures | ImagingFeatures.Defog; }
        }

        #region Local properties

        /// <summary>
        /// DigitalZoomEnable
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.digitalzoomenable", ReadAccess = IonRole.Poweruser, WriteAccess = IonRole.Poweruser, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override bool DigitalZoomEnable
        {
            get { return m_base.DigitalZoomEnable; }
            set
            {
                // Disabling goes through the DigitalZoomLevel setter, so the level is validated
                // and set to 0 while the flag is still on; enabling leaves the stored level
                // unchanged.
                if (!value)
                    DigitalZoomLevel = 0;

                m_base.DigitalZoomEnable = value;

                // After a disable, GetStatusFromDestination is called with a PRECISE_ZOOM entry
                // whose value is null.
                if (!value)
                    m_base.GetStatusFromDestination(new Dictionary<MediaProviderRpcSensorConfig, object> { { MediaProviderRpcSensorConfig.PRECISE_ZOOM, null } });
            }
        }

        /// <summary>
        /// BootDigitalZoomLevel
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialdigitalzoomlevel", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.Poweruser, WriteAccess = IonRole.Poweruser, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual int BootDigitalZoomLevel
        {
            get { return m_base.BootDigitalZoomLevel; }
            set
            {
                // The validation key is the component name plus the suffix from the attribute
                // above, which declares the range 0 to 100.
                AttributeValidation.Validate(this, ComponentName + ".initialdigitalzoomlevel", value);
                m_base.BootDigitalZoomLevel = value;
            }
        }

        /// <summary>
        /// DigitalZoomLevel
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentdigitalzoomlevel", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.Poweruser, WriteAccess = IonRole.Poweruser, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual int DigitalZoomLevel
        {
            get
            {
                // GetSensorValue runs on every read, before m_base.DigitalZoomLevel is returned.
                GetSensorValue();

                return m_base.DigitalZoomLevel;
            }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".currentdigitalzoomlevel", value);
                m_base.DigitalZoomLevel = value;
            }
        }

        #endregion // Local properties

        /// <summary>
        /// AvailableZoomModes
        /// </summary>
        public override VideoSensorAvailableZoomModes AvailableZoomModes
        {
            // Reports digital zoom only, whatever the parent reports.
            get { return VideoSensorAvailableZoomModes.Digital; }
        }

        #region Config

        /// <summary>
        /// SetConfigToDestination
        /// </summary>
        /// <param name="propNameList"></param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // A null list is replaced by the full default set; a list from the caller is passed on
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
                // DigitalZoomLevel is sent only while digital zoom is on; when it is off, the
                // DigitalZoomEnable setter has already forced the level to 0.
                if (DigitalZoomEnable)
                    propNameList.AddPropertyName("DigitalZoomLevel");
            }

            // The list passed on is never null at this point.
            base.SetConfigToDestination(propNameList);
        }

        #endregion // Config
    }
}
