/*
 * Extends the Disc120r sensor with an image stabilization setting and its own tables: a single
 * "1080p" format, an 18-entry shutter label table, and five defog choices. ImageStabilization is
 * registered in the constructor, added to SupportedImagingFeatures, read and written through
 * m_base, included in the static defaults, and appended to the default list of properties sent to
 * the device. Shutter labels are listed from one static table whatever the sensor format is.
 * VideoSensorHitachiDisc210 and VideoSensorHitachiDisc231 hide UpdateDefaultConfiguration with
 * their own copies instead of calling this one.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;

using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Common;
using Ion.Services.Core.Common;


namespace Ion.Services.Media.Video
{
    public class VideoSensorHitachiDisc233 : VideoSensorHitachiDisc120r
    {
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="videoSensorBase"></param>
        public VideoSensorHitachiDisc233(VideoSensorBase videoSensorBase)
            : base(videoSensorBase)
        {
            // Registers only the new property; the inherited registrations come from the base
            // constructor.
            AddPropertyRegInfo("ImageStabilization");
        }

        #region Attributes

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                // ORs the flag into the inherited set, so base features stay reported and one more
                // is added.
                return base.SupportedImagingFeatures | ImagingFeatures.ImageStabilization;
            }
        }

        /// <summary>
        /// Returns the inherited options unchanged.
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return base.SupportedImagingMoveOptions;
            }
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                return string.Format("{0}", "1080p");
            }
        }

        /// <summary>
        /// Dictionary for "ShutterSpeed"
        /// </summary>
        protected static readonly Dictionary<string, int> s_ShutterSpeedLut233 = new Dictionary<string, int>
        {
            { "1/30000", 17 },
            { "1/10000", 16 },
            { "1/4000", 15 },
            { "1/2000", 14 },
            { "1/1000", 13 },
            { "1/500", 12 },
            { "1/250", 11 },
            { "1/180", 10 },
            { "1/120", 9 },
            { "1/100", 8 },
            { "1/60", 7 },
            { "1/50", 18 },
            { "1/30", 6 },
            { "1/15", 5 },
            { "1/8", 4 },
            { "1/4", 3 },
            { "1/2", 2 },
            { "1", 1 },
        };

        /// <summary>
        /// Joins the keys of s_ShutterSpeedLut233 with commas, adding a separator before every
        /// entry except the first (the builder is still empty then), so there is no trailing comma.
        /// The integer codes in the table do not follow key order ("1/50" maps to 18, between 7 and
        /// 6), so a label's position in this string says nothing about its code.
        /// </summary>
        public override string ShutterSpeedPossibleValues
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Reads the static table directly instead of through a virtual lookup, so
                // subclasses inherit this exact list unless they override the property.
                foreach (string Name in VideoSensorHitachiDisc233.s_ShutterSpeedLut233.Keys)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(Name);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Fixed list with no format dependence. The default configuration writes "off" under the
        /// key "Defog_1".
        /// </summary>
        public override string DefogLevelPossibleValues
        {
            get
            {
                return "off,level1,level2,level3,auto";
            }
        }

        /// <summary>
        /// Stores the value on m_base without validation; the bool type already limits it to two
        /// values.
        /// </summary>
        [Property(ComponentAttributeName = "#.imagestabilization", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual bool ImageStabilization
        {
            get
            {
                return m_base.ImageStabilization;
            }
            set
            {
                m_base.ImageStabilization = value;
            }
        }
        #endregion

        /// <summary>
        /// This method updates the Default values of video sensor configuration
        /// </summary>
        /// <param name="vsConfiguration"></param>
        public static new void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // Video Sensor
            vsConfiguration["Mirror"] = "none";
            vsConfiguration["SensorFormat"] = "1080p";
            vsConfiguration["ZoomLevel"] = 0;
            vsConfiguration["ICR"] = false;
            vsConfiguration["AutoICRThresholdLevel"] = 0;
            vsConfiguration["AutoFocus"] = true;
            vsConfiguration["WhiteBalance"] = "auto";
            vsConfiguration["AutomaticExposure"] = "autoplusir2";
            vsConfiguration["FocusLevel"] = 0;
            vsConfiguration["ShutterSpeed"] = 12;
            vsConfiguration["DigitalZoomEnable"] = false;
            vsConfiguration["DigitalZoomLevel"] = 0;
            vsConfiguration["Defog_1"] = "off";
            vsConfiguration["Exposure"] = 6;
            // The only default this class adds beyond the keys its subclasses write.
            vsConfiguration["ImageStabilization"] = false;
        }

        /// <summary>
        /// This method sets the values to destination sensor/device
        /// </summary>
        /// <param name="propNameList"></param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // A null list means "send everything". A caller-supplied list is forwarded as given,
            // so ImageStabilization reaches the device only if the caller named it.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("UseTransparentSerialPort");
                propNameList.AddPropertyName("Mirror");
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("ICR");
                propNameList.AddPropertyName("AutoICRThresholdLevel");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("AutomaticExposure");

                propNameList.AddPropertyName("ZoomLevel");
                propNameList.AddPropertyName("DigitalZoomEnable");
                propNameList.AddPropertyName("ZoomLevel");
                propNameList.AddPropertyName("Defog");
                // DigitalZoomEnable is read when the list is built, so DigitalZoomLevel is sent
                // only if digital zoom is already enabled at that moment.
                if (DigitalZoomEnable)
                {
                    propNameList.AddPropertyName("DigitalZoomLevel");
                }

                propNameList.AddPropertyName("ImageStabilization");
            }

            // Hands the list, whether built here or supplied, to the Disc120r implementation,
            // which does the actual sending.
            base.SetConfigToDestination(propNameList);
        }
    }
}
