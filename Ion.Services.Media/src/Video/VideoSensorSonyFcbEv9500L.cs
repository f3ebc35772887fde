/*
 * Exposes extra camera settings on top of the VideoSensorSonyFcbEv7520a behaviour: an image
 * stabilization level, spot focus on/off, the spot focus on-screen display and the spot focus
 * area. Each property reads and writes straight through to the shared m_base sensor state, and the
 * constructor registers the four new names with the framework. SetConfigToDestination supplies a
 * full default property list when it is given null, then hands the list to the parent override.
 * VideoSensorSonyFcbEv9520L reuses all of this unchanged.
 */
using System;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEv9500L : VideoSensorSonyFcbEv7520a
    {
        /// <summary>
        /// The parent constructor runs first, so these four registrations are added after whatever
        /// the parent registered.
        /// </summary>
        public VideoSensorSonyFcbEv9500L(VideoSensorBase videoSourceBase)
            : base(videoSourceBase)
        {
            AddPropertyRegInfo("ImageStabilizationLevel");
            AddPropertyRegInfo("SpotFocus");
            AddPropertyRegInfo("SpotFocusOsd");
            AddPropertyRegInfo("SpotFocusArea");
        }

        /// <summary>
        /// This is a range text rather than a comma list, and it replaces the parent's text for
        /// this model.
        /// </summary>
        public override string IrisLevelPossibleValues
        {
            get
            {
                return "5 - 17";
            }
        }


        /// <summary>
        /// This comma list is read through the PossibleValues attribute below; because the property
        /// is virtual, a subclass can change the accepted set.
        /// </summary>
        public virtual string ImageStabilizationLevelPossibleValues
        {
            get
            {
                return "super,superplus";
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.imagestabilizationlevel",
            PossibleValues = "ImageStabilizationLevelPossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public virtual string ImageStabilizationLevel
        {
            get
            {
                return m_base.ImageStabilizationLevel;
            }
            set
            {
                // Validate runs before the store, so when it throws, the value in m_base stays as
                // it was.
                Ion.Framework.Helpers.AttributeValidation.Validate(this, ComponentName + ".imagestabilizationlevel", value);
                m_base.ImageStabilizationLevel = value;
            }
        }


        [Ion.Framework.Property(
            ComponentAttributeName = "#.spotfocus",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public virtual bool SpotFocus
        {
            get
            {
                return m_base.SpotFocus;
            }
            set
            {
                m_base.SpotFocus = value;
            }
        }

        [Ion.Framework.Property(
            ComponentAttributeName = "#.spotfocusosd",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public virtual bool SpotFocusOsd
        {
            get
            {
                return m_base.SpotFocusOsd;
            }
            set
            {
                m_base.SpotFocusOsd = value;
            }
        }


        [Ion.Framework.Property(
            ComponentAttributeName = "#.spotfocusarea",
            MaxSize = 32,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Superuser,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public string SpotFocusArea
        {
            get
            {
                return m_base.SpotFocusArea;
            }
            set
            {
                // Validation comes before the store, so an area that fails any check never reaches
                // m_base.
                ValidateSpotFocusArea(value);
                m_base.SpotFocusArea = value;
            }
        }

        /// <summary>
        /// Accepts four comma-separated decimals, each between 0 and 1 inclusive, where the first
        /// is below the third and the second is below the fourth. For example, "0.1,0.2,0.6,0.8"
        /// passes, "0.5,0,0.5,1" fails the first-versus-third check, and "0,0,1.5,1" fails the
        /// range check. A null area throws from Split before any check runs.
        /// </summary>
        private void ValidateSpotFocusArea(string area)
        {
            // Empty entries are dropped, so "0.1,,0.2,0.6,0.8" still counts as four parts;
            // NumberStyles.Number also allows spaces around each part.
            string[] p = area.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (p.Length != 4)
            {
                // A wrong part count or a parse failure raises ArgumentException; only a parsed
                // value outside 0..1 raises InvalidRangeException.
                throw new System.ArgumentException();
            }

            decimal[] c = new decimal[4];
            for (int i = 0; i < 4; i++)
            {
                // decimal.TryParse uses the invariant culture, so '.' is always the decimal point
                // whatever the current culture is.
                if (!decimal.TryParse(p[i], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out c[i]))
                {
                    throw new System.ArgumentException();
                }
                if ((c[i] < 0) || (c[i] > 1))
                {
                    throw new Ion.Framework.InvalidRangeException();
                }
            }

            // The comparison is strict, so equal first and third values, which give a zero-width
            // span, are rejected too.
            if (c[0] >= c[2])
            {
                throw new System.ArgumentException();
            }

            if (c[1] >= c[3])
            {
                throw new System.ArgumentException();
            }
        }

        /// <summary>
        /// A list from the caller is only forwarded; with null, the method first builds the full
        /// set of this model's properties.
        /// </summary>
        public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
        {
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
                propNameList.AddPropertyName("SpotFocus");
                propNameList.AddPropertyName("SpotFocusOsd");
                propNameList.AddPropertyName("SpotFocusArea");
                propNameList.AddPropertyName("UseTransparentSerialPort");
                propNameList.AddPropertyName("DigitalZoomEnable");
                propNameList.AddPropertyName("ZoomLevel");
                // DigitalZoomLevel is pushed only while digital zoom is enabled, judged by the
                // current DigitalZoomEnable value at the time of the call.
                if (DigitalZoomEnable)
                {
                    propNameList.AddPropertyName("DigitalZoomLevel");
                }
                propNameList.AddPropertyName("Defog");
                propNameList.AddPropertyName("ImageStabilization");
                propNameList.AddPropertyName("ImageStabilizationLevel");
                propNameList.AddPropertyName("WideDynamicRange");
                propNameList.AddPropertyName("WDBrightLevel");
                propNameList.AddPropertyName("WDBrightCompensation");
                propNameList.AddPropertyName("WDBrightCompensationLevel");
                propNameList.AddPropertyName("NoiseReduction");
                propNameList.AddPropertyName("NoiseReductionIndependent2d3d");
                propNameList.AddPropertyName("NoiseReduction2d");
                propNameList.AddPropertyName("NoiseReduction3d");
                propNameList.AddPropertyName("HighSensitivity");
                propNameList.AddPropertyName("ColorGain");
                propNameList.AddPropertyName("GainLimit");
                propNameList.AddPropertyName("BacklightCompensation");
            }
            // The parent override always receives a non-null list here, so any default list it
            // would build for null is not used.
            base.SetConfigToDestination(propNameList);
        }
    }

    /// <summary>
    /// Adds no members and behaves exactly like VideoSensorSonyFcbEv9500L.
    /// </summary>
    public class VideoSensorSonyFcbEv9520L : VideoSensorSonyFcbEv9500L
    {
        public VideoSensorSonyFcbEv9520L(VideoSensorBase videoSourceBase)
            : base(videoSourceBase)
        {
        }
    }
}
