/*
 * Extends its parent sensor class for a camera whose supported features depend on a ROM version
 * number. If no version is passed in, the constructor reads one from the device and hands it to
 * UpdateVersion. That version then decides whether AutoICR is registered, reported as a feature
 * and pushed as configuration. The class adds noise-reduction and high-sensitivity properties that
 * forward to the shared base sensor object. It also widens the sensor-format list and narrows the
 * white-balance and gain-limit choices. When pushing configuration, it folds AutoICR and ICR into
 * a single KtncICR entry on ROM versions that support AutoICR.
 */
using Ion.Services.Core.Common;
using System;
using System.Linq;

using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Core;

using Ion.Services.Media.Data;
using Ion.Services.Media.Common;
using Ion.Services.Media.VideoInput;

namespace Ion.Services.Media.Video
{
    public class VideoSensorKtncXbcKz10 : VideoSensorSonyFcbEh6300
    {
        /// <summary>
        /// Lowest ROM version with AutoICR support: 535 drops AutoICR from registration, features
        /// and configuration, while 536 keeps it.
        /// </summary>
        private readonly int AUTO_ICR_MIN_VER = 536;
        private int m_RomVersion;

        public VideoSensorKtncXbcKz10(VideoSensorBase videoSourceBase, int romVersion)
            : base(videoSourceBase)
        {
            m_RomVersion = romVersion;
            // Zero means the caller did not know the version, so it is read from the device
            // instead.
            if (m_RomVersion == 0)
            {
                m_RomVersion = GetRomVersion();
                UpdateVersion(m_RomVersion);
            }

            AddPropertyRegInfo("NoiseReduction");
            AddPropertyRegInfo("HighSensitivity");

            // Removed regardless of ROM version, unlike AutoICR below.
            RemovePropertyRegInfo("AutoICRThresholdLevel");

            // If ROM Version is lower than KtncAutoICRMinVer, then Remove AutoICR from registry info
            if (m_RomVersion < AUTO_ICR_MIN_VER)
            {
                RemovePropertyRegInfo("AutoICR");
            }
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                ImagingFeatures retVal = base.SupportedImagingFeatures;

                // These two flags are added on top of whatever the parent reports.
                retVal |= ImagingFeatures.NoiseReduction | ImagingFeatures.HighSensitivity;

                // If ROM Version is lower than KtncAutoICRMinVer, then Remove AutoICR Supported Imaging Features
                if (m_RomVersion < AUTO_ICR_MIN_VER)
                {
                    // Clears the AutoICR bit even when the parent set it.
                    retVal &= ~ImagingFeatures.AutoICR;
                }

                return retVal;
            }
        }

        public override string SensorFormatPossibleValues
        {
            get {
                // Appends to the parent's comma-separated list. A parent value "A" gives
                // "A,720p30,720p25", and on an XBC board "A,720p30,720p25,1080p,1080p50".
                string possibleValues = base.SensorFormatPossibleValues + String.Format(",{0},{1}", "720p30", "720p25");

                // The board type is looked up from the referenced video input's board id on every
                // read.
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)m_base.ReferencedVideoInput().BoardId);

                if (boardType == BoardInfoBoardType.XBC)
                {
                    possibleValues += String.Format(",{0},{1}", "1080p", "1080p50");
                }

                return possibleValues;
            }
        }

        public override string WhiteBalancePossibleValues
        {
            get
            {
                return "auto,indoor,outdoor";
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.noisereduction",
            MinValue = 0,
            MaxValue = 5,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public virtual int NoiseReduction
        {
            get
            {
                return m_base.NoiseReduction;
            }
            set
            {
                // The value is checked against the attribute metadata, which declares 0 to 5,
                // before it is stored on the base object.
                AttributeValidation.Validate(this, this.ComponentName + ".noisereduction", value);
                m_base.NoiseReduction = value;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.highsensitivity",
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.User,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public virtual bool HighSensitivity
        {
            get
            {
                return m_base.HighSensitivity;
            }
            set
            {
                // Stored directly with no validation call, unlike NoiseReduction.
                m_base.HighSensitivity = value;
            }
        }

        public override string GainLimitPossibleValues
        {
            get
            {
                return "0 - 15";
            }
        }

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // A null list means push the full default set of properties.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("SensorFormat");
                propNameList.AddPropertyName("Mirror");
                // Only configure AutoICR for ROM version KtncAutoICRMinVer and higher.
                // Lower versions of KtncRom don't have support for AutoICR property.
                if (m_RomVersion >= AUTO_ICR_MIN_VER)
                {
                    propNameList.AddPropertyName("AutoICR");
                }
                propNameList.AddPropertyName("ICR");
                propNameList.AddPropertyName("WhiteBalance");
                propNameList.AddPropertyName("AutomaticExposure");
                propNameList.AddPropertyName("AutoFocus");
                propNameList.AddPropertyName("WideDynamicRange");
                propNameList.AddPropertyName("UseTransparentSerialPort");
                propNameList.AddPropertyName("DigitalZoomEnable");
                propNameList.AddPropertyName("ZoomLevel");
                // DigitalZoomLevel is only pushed while digital zoom is enabled.
                if (DigitalZoomEnable)
                {
                    propNameList.AddPropertyName("DigitalZoomLevel");
                }
                propNameList.AddPropertyName("NoiseReduction");
                propNameList.AddPropertyName("HighSensitivity");
                propNameList.AddPropertyName("ColorGain");
            }

            // Only configure AutoICR for ROM version KtncAutoICRMinVer and higher.
            // Lower versions of KtncRom don't have support for AutoICR property.
            if (m_RomVersion >= AUTO_ICR_MIN_VER)
            {
                // Applies to both caller-supplied and default lists. If either name is present,
                // both are removed and replaced by one KtncICR entry, so {Mirror, ICR} becomes
                // {Mirror, KtncICR}. Below the threshold the names pass through unchanged.
                if (propNameList["AutoICR"] != null || propNameList["ICR"] != null)
                {
                    if (propNameList["AutoICR"] != null)
                    {
                        propNameList.RemovePropertyName("AutoICR");
                    }
                    if (propNameList["ICR"] != null)
                    {
                        propNameList.RemovePropertyName("ICR");
                    }
                    propNameList.AddPropertyName("KtncICR");
                }
            }

            base.SetConfigToDestination(propNameList);
        }
    }
}
