/*
 * Adapts the shared video sensor handler to one camera module, reached through Base cast to
 * IVideoSensorOptical or IVideoSensorDrsTenum640. It advertises fixed PTZ, imaging and zoom
 * capabilities. It converts zoom between a 0..100 percent scale and device positions, and maps
 * colour LUT and mirror strings to device values. For modules other than TenumV21, the colour LUT
 * is applied through a timed sequence of register writes. Application-wide state from
 * MediaApp.Instance decides the frame rate, the format list and the defaults that
 * UpdateDefaultConfiguration writes into a sensor configuration. SetConfigToDestination replays
 * ZoomLevel and hands other property names to the image CDB update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using Ion.Framework.Backup;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.ServiceIntegration;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video.Domain;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public partial class VideoSensorDrsTenum640 : VideoSensorCommon
    {

        /// <summary>
        /// The static constructor assigns the static PTZ command list once, before the type is
        /// first used, so every instance shares the same single-entry list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorDrsTenum640()
        {
            // Only pan/tilt is listed, so every other PTZ capability check fails.
            m_SupportedPtzCommands = new List<PtzCommandType>()
            {
                PtzCommandType.SetPanTilt
            };
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // These flags are combined, so a caller can test each feature on its own. Zoom,
                // iris and focus are reported, but SupportedImagingMoveOptions allows only zoom
                // moves.
                return   ImagingFeatures.Zoom |
                         ImagingFeatures.Iris |
                         ImagingFeatures.Focus;
            }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only Zoom is allowed as a move option, even though iris and focus appear among
                // the imaging features.
                return ImagingMoveOptions.Zoom;
            }
        }

        public override double SourceFrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A 50Hz neutral match gives 25 fps and a 60Hz neutral match gives 30 fps. Primary
                // is checked before secondary.
                if (Base.StandardFramerate_50Hz == MediaApp.Instance.PrimarySensor.StandardFramerateNeutral_50Hz)
                {
                    return 25.0;
                }
                if (Base.StandardFramerate_60Hz == MediaApp.Instance.PrimarySensor.StandardFramerateNeutral_60Hz)
                {
                    return 30.0;
                }

                if (Base.StandardFramerate_50Hz == MediaApp.Instance.SecondarySensor.StandardFramerateNeutral_50Hz)
                {
                    return 25.0;
                }
                if (Base.StandardFramerate_60Hz == MediaApp.Instance.SecondarySensor.StandardFramerateNeutral_60Hz)
                {
                    return 30.0;
                }

                // If neither the primary nor the secondary sensor matches a neutral standard, the
                // property falls back to 30 fps, the same as the 60Hz result.
                return 30.0;
            }
        }

        public override string SensorFormatPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // In high-speed capture at the 480/576_22 maximum, the 2D1w_22 and 2D1_22 formats
                // are removed. The test does not depend on the entry, so the loop acts at most
                // once.
                string[] formats = SensorFormat.Split(";".ToCharArray()); ;

                for (int index = 0; index < formats.Length; index++)
                {
                    // The mode name is compared case-insensitively, so "high speed capture" also
                    // matches. The format names at the inner test are compared case-sensitively.
                    if (String.Compare(MediaApp.Instance.PrimarySensorMode, "High Speed Capture", true) == 0 && 
                        Base.StandardResolution_480_576_22 == Base.StandardResolution_Max)
                    {
                        ArrayList listOfFormats = new ArrayList();
                        for (int subFormatCnt = 0; subFormatCnt < formats.Length; subFormatCnt++)
                        {
                            // Example: with SensorFormat "CIF;2D1_22;4CIF" in high-speed capture
                            // at the maximum resolution, only "2D1_22" is dropped and "CIF" and
                            // "4CIF" remain.
                            if (String.Compare(formats[subFormatCnt], "2D1w_22") != 0 && String.Compare(formats[subFormatCnt], "2D1_22") != 0)
                            {
                                listOfFormats.Add(formats[subFormatCnt]);
                            }
                        }

                        // The kept entries are copied from the ArrayList into a new string array
                        // that replaces formats, so the Join below sees only the filtered list.
                        string[] formatsCleaned = new string[listOfFormats.Count];
                        listOfFormats.CopyTo(formatsCleaned);
                        formats = formatsCleaned;

                        break;
                    }
                }

                // An empty SensorFormat splits into one empty entry and joins back to an empty
                // string. Outside the high-speed case, the input comes back unchanged.
                return String.Join(";", formats);
            }
        }

        /// <summary>
        /// The declared range of 0..100 for "#.initialzoomlevel" matches the clamp in the setter,
        /// so an out-of-range write is pulled to the nearest bound rather than rejected.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialzoomlevel", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", IsCodeDefined = true, ServiceName = "VideoInputManagerService", MinValue = 0, MaxValue = 100)]
        public virtual int BootZoomLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The neutral zoom fraction is shown as 0 to 100.
                return Convert.ToInt32((Base as IVideoSensorOptical).NeutralZoomPositionPercentage * 100);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The input is clamped to 0..100 and scaled to the operating maximum. Example: 50
                // with a maximum of 1000 gives 500. Integer division truncates before the
                // conversion.
                int newInitialZoomLevel = (value < 0) ? 0 : (value > 100) ? 100 : value;
                (Base as IVideoSensorOptical).NeutralZoomPositionValue = Convert.ToInt32(newInitialZoomLevel * Base.AutomaticZoomOperatingResolutionPositionMaxValue / 100);
            }
        }

        /// <summary>
        /// Exposed as "#.currentzoomlevel" with the same 0..100 range and administrator-only access
        /// as BootZoomLevel.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentzoomlevel", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", IsCodeDefined = true, ServiceName = "VideoInputManagerService", MinValue = 0, MaxValue = 100)]
        public override int ZoomLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Convert.ToInt32 on a double rounds to the nearest integer, with halves going to
                // the even neighbour. For example, 0.125 × 100 = 12.5 reads as 12, and 0.135 × 100
                // = 13.5 reads as 14.
                return Convert.ToInt32((Base as IVideoSensorOptical).ZoomPositionPercentage * 100);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same clamp and scaling as BootZoomLevel, applied to the live zoom position.
                int newZoomLevel = (value < 0) ? 0 : (value > 100) ? 100 : value;
                (Base as IVideoSensorOptical).ZoomPositionValue = Convert.ToInt32(newZoomLevel * Base.AutomaticZoomOperatingResolutionPositionMaxValue / 100);
            }
        }
        

        /// <summary>
        /// PossibleValues names the ColorLutPossibleValues property, so the allowed strings are
        /// fetched at run time and their order drives the index tests in the setter.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.colorlut", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", PossibleValues = "ColorLutPossibleValues", IsPossibleValuesDynamic = true, IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public string ColorLut
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The saturation is returned as a decimal string. The setter only ever writes 0x40
                // or 0x38, so a value it wrote reads back as "64" or "56", matching
                // ColorLutPossibleValues.
                return (Base as IVideoSensorDrsTenum640).ColorSaturation.ToString();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A TenumV21 module takes the saturation directly. Other modules need the register
                // sequence below.
                if (Base.SensorModule == Ion.Services.Core.BoardInfoModuleDigitalZoomSensor.TenumV21)
                {
                    // Index 1 of ColorLutPossibleValues is "64" and index 0 is "56". Any other
                    // value is ignored without error.
                    if (String.Compare(value, ColorLutPossibleValues.Split(';')[1]) == 0)
                    {
                        (Base as IVideoSensorDrsTenum640).ColorSaturation = 0x40;
                    }
                    else if (String.Compare(value, ColorLutPossibleValues.Split(';')[0]) == 0)
                    {
                        (Base as IVideoSensorDrsTenum640).ColorSaturation = 0x38;
                    }
                    else
                    {
                        // For an unrecognised string, the setter returns without touching the
                        // sensor and without raising any error.
                        return;
                    }
                }
                // V2 OTP
                else
                {
                    UInt32 PSRNG = 0;
                    UInt32 PSRW = 0;
                    // Selecting "64" gives NG 0xB0 with W 0x40, and "56" gives NG 0xB8 with W
                    // 0x38. The W value equals the saturation that is finally stored.
                    if (String.Compare(value, ColorLutPossibleValues.Split(';')[1]) == 0)
                    {
                        PSRNG = 0xB0;
                        PSRW = 0x40;
                    }
                    else if (String.Compare(value, ColorLutPossibleValues.Split(';')[0]) == 0)
                    {
                        PSRNG = 0xB8;
                        PSRW = 0x38;
                    }
                    else
                    {
                        return;
                    }
                    // Each register pair is selected first and then written, with a 200 ms wait
                    // after each access. The order matters: first the W value, then the NG value.
                    UInt32 rWData = (0x13F << 7) | 0x00b;
                    // Each address word is built by shifting the upper part left by 7 bits and
                    // ORing in a low field that fits in those 7 bits. ToString() later formats the
                    // result in decimal.
                    UInt32 wrData = (0x151 << 7) | 0x039;
                    // There are four sleeps of this length after the register calls, so a
                    // successful write blocks the calling thread for about 800 ms.
                    UInt32 accessDelay = 200;

                    Logger.TraceInfo(Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Constants.MediaId,
                                     "VideoSensorDrsTenum640.ColorLut.set() colorlut: {0} PSRG:{1} PSRW:{2}", value, PSRNG, PSRW);

                    // The first and third calls reuse rWData, with the fixed suffixes 0xFFFFFF81
                    // and 0xFFFFFF80 and the flag "yes". The two data calls use wrData with "no".
                    Old_ReadWriteTsmcRegister(rWData.ToString() + " 0x0 0x0 0x0 0x0 0xFFFFFF81 yes");
                    Thread.Sleep((int)accessDelay);

                    // ToString("X") gives uppercase hex without a prefix, so PSRW 0x40 produces
                    // the field "0xFFFFFF40" and 0x38 produces "0xFFFFFF38".
                    Old_ReadWriteTsmcRegister(wrData.ToString() + " 0x0 0x0 0x0 0x0 0xFFFFFF" + PSRW.ToString("X") + " no");
                    Thread.Sleep((int)accessDelay);

                    Old_ReadWriteTsmcRegister(rWData.ToString() + " 0x0 0x0 0x0 0x0 0xFFFFFF80 yes");
                    Thread.Sleep((int)accessDelay);

                    // PSRNG 0xB0 becomes "0xFFFFFFB0" here. Saturation is set to PSRW only after
                    // this fourth call, so the getter reports the new LUT only once the register
                    // sequence has been issued.
                    Old_ReadWriteTsmcRegister(wrData.ToString() + " 0x0 0x0 0x0 0x0 0xFFFFFF" + PSRNG.ToString("X") + " no");
                    (Base as IVideoSensorDrsTenum640).ColorSaturation = (int)PSRW; //this is to set colour saturation to the default to create effect in colour bars

                    Thread.Sleep((int)accessDelay);
                }
            }
        }

        /// <summary>
        /// The order "56;64" matters: the setter treats index 0 as 56 and index 1 as 64. Swapping
        /// or adding entries changes which register values are written.
        /// </summary>
        public string ColorLutPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "56;64";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mirror", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", PossibleValues = "MirrorValues", IsPossibleValuesDynamic = true, IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public string Mirror
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Codes 1 to 3 map to Mirror, Flip and Mirror & Flip. Any other code reads as Off.
                int mirrorValue = (Base as IVideoSensorDrsTenum640).Mirror;
                // "Off" is the starting value, so code 0 and any unknown code both read as "Off".
                string mirror = "Off";
                if (mirrorValue == 1)
                    mirror = "Mirror";
                else if (mirrorValue == 2)
                    mirror = "Flip";
                else if (mirrorValue == 3)
                    mirror = "Mirror & Flip";
                return mirror;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The try covers the cast and the device writes. Any exception they throw is
                // forwarded below and is not rethrown, so the setter returns normally.
                try
                {
                    // Only the four exact, case-sensitive names from MirrorValues are accepted.
                    // Anything else is reported as an invalid parameter.
                    if (String.Compare(value, "Off") == 0)
                    {
                        (Base as IVideoSensorDrsTenum640).Mirror = 0;
                    }
                    else if (String.Compare(value, "Mirror") == 0)
                    {
                        (Base as IVideoSensorDrsTenum640).Mirror = 1;
                    }
                    else if (String.Compare(value, "Flip") == 0)
                    {
                        (Base as IVideoSensorDrsTenum640).Mirror = 2;
                    }
                    else if (String.Compare(value, "Mirror & Flip") == 0)
                    {
                        (Base as IVideoSensorDrsTenum640).Mirror = 3;
                    }
                    else
                    {
                        // The counter is the sensor's position in MediaApp.Instance.VideoSensors
                        // plus one, so the first sensor is reported as 1.
                        ExceptionFramework.Instance.ForwardException(ExceptionCode.InvalidParameter, Constants.MediaId, string.Format("http://testing:131/Mirror(string value): Counter '{0}': Sensor handler: '{1}': Invalid parameter value for PK3561 image mirror configuration '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), value), true);
                    }
                }
                catch (Exception e)
                {
                    // Failures while writing the mirror code are forwarded as InvalidState with
                    // the caught exception attached. The invalid-value case above uses
                    // InvalidParameter instead.
                    ExceptionFramework.Instance.ForwardException(ExceptionCode.InvalidState, Constants.MediaId, string.Format("http://testing:132/Mirror(string value): Counter '{0}': Sensor handler: '{1}': An error occurred when trying to set PK3561 image mirror configuration '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), value), e, true);
                }
            }
        }

        /// <summary>
        /// These strings must match the getter's names and the setter's exact comparisons.
        /// Otherwise a value offered to clients would be rejected on write.
        /// </summary>
        public string MirrorValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "Off;Mirror;Flip;Mirror & Flip";
            }
        }

        public override bool UseForPtz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This handler always reports itself as usable for PTZ.
                return true;
            }
        }

        /// <summary>
        /// Fills in the Tenum640 defaults. The TenumV21 module is limited to a neutral resolution
        /// of 1, while other modules use 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // ZOOM OPERATING RES
            if (MediaApp.Instance.BoardInfoModuleDigitalZoomSensor == Ion.Services.Core.BoardInfoModuleDigitalZoomSensor.TenumV21)
            {
                // The configuration is modified in place through its indexer, so the caller's
                // object carries these defaults after the call.
                vsConfiguration[MediaProviderRpcSensorConfig.StandardResolutionNeutral].Value = 1;  // supports only CIF mode
            }
            else
            {
                vsConfiguration[MediaProviderRpcSensorConfig.StandardResolutionNeutral].Value = 0;  //  supports 2D1 and 4CIF mode
            }
            // The maximum and minimum standard resolutions are the same for both module types.
            // Only the neutral value depends on the module.
            vsConfiguration[MediaProviderRpcSensorConfig.StandardResolutionMax].Value = 2;     // maximum supported mode is 4CIF
            vsConfiguration[MediaProviderRpcSensorConfig.StandardResolutionMin].Value = 1;     // minimum supported mode is CIF


            // ZOOM MODE
            vsConfiguration[MediaProviderRpcSensorConfig.OnChipZoomCapabilityNeutral].Value = true;    //  Default is ON Chip Zoom Mode
            // On-chip zoom is locked on, because neutral, minimum and maximum are all true.
            // Optical zoom is locked off in the same way below.
            vsConfiguration[MediaProviderRpcSensorConfig.OnChipZoomCapabilityMin].Value = true;
            vsConfiguration[MediaProviderRpcSensorConfig.OnChipZoomCapabilityMax].Value = true;
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomCapabilityNeutral].Value = false;
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomCapabilityMin].Value = false;
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomCapabilityMax].Value = false;

            // The optical zoom operating resolution is on for neutral and minimum but off for
            // maximum.
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomOperatingResolutionNeutral].Value = true;
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomOperatingResolutionMin].Value = true;
            vsConfiguration[MediaProviderRpcSensorConfig.OpticalZoomOperatingResolutionMax].Value = false;

            // DIGITAL ZOOM
            vsConfiguration[MediaProviderRpcSensorConfig.EnableDigitalZoom].Value = true;
            // The maximum digital zoom ratio is copied from the application-wide default at the
            // moment this method runs, and is not linked to it afterwards.
            vsConfiguration[MediaProviderRpcSensorConfig.MAXDigitalZoomRatio].Value = MediaApp.Instance.DefaultDigitalZoomRatio;
            vsConfiguration[MediaProviderRpcSensorConfig.EnablePrecisionZoomRatioConfigurations].Value = true;

            // TELE LIMIT
            vsConfiguration[MediaProviderRpcSensorConfig.TelePosition].Value = 1;
            // The tele limit is 1 and the wide limit below is 0 for both stills and video. This
            // matches the precise zoom ratio range of 0..1.
            vsConfiguration[MediaProviderRpcSensorConfig.TelePositionVideo].Value = 1;
            // WIDE LIMIT
            vsConfiguration[MediaProviderRpcSensorConfig.WidePosition].Value = 0;
            vsConfiguration[MediaProviderRpcSensorConfig.WidePositionVideo].Value = 0;

            vsConfiguration[MediaProviderRpcSensorConfig.PreciseZoomRatioMin].Value = 0;
            // The precise zoom ratio is limited to the range 0..1.
            vsConfiguration[MediaProviderRpcSensorConfig.PreciseZoomRatioMax].Value = 1;

            // Automatic zoom ratio resolution is fixed at 101 for both neutral and maximum.
            vsConfiguration[MediaProviderRpcSensorConfig.MaxAutomaticZoomRatioResolutionNeutral].Value = 101;
            // The maximum value is set equal to the neutral value, so there is no room to raise
            // it.
            vsConfiguration[MediaProviderRpcSensorConfig.MaxAutomaticZoomRatioResolutionMax].Value = 101;

            // NEUTRAL POINT
            vsConfiguration[MediaProviderRpcSensorConfig.NeutralZoomPositionPercentageNeutral].Value = 0;
            // Neutral, minimum and maximum are all zero, which pins the neutral zoom percentage
            // and value at 0.
            vsConfiguration[MediaProviderRpcSensorConfig.NeutralZoomPositionPercentageMin].Value = 0;
            vsConfiguration[MediaProviderRpcSensorConfig.NeutralZoomPositionPercentageMax].Value = 0;
            vsConfiguration[MediaProviderRpcSensorConfig.NeutralZoomPositionValueNeutral].Value = 0;
            vsConfiguration[MediaProviderRpcSensorConfig.NeutralZoomPositionValueMin].Value = 0;
            vsConfiguration[MediaProviderRpcSensorConfig.NeutralZoomPositionValueMax].Value = 0;

            // IMAGE PROCESSING
            vsConfiguration[MediaProviderRpcSensorConfig.DefaultSharpnessValueNeutral].Value = 0x00;
            // Sharpness is pinned at 0 for neutral, minimum and maximum.
            vsConfiguration[MediaProviderRpcSensorConfig.DefaultSharpnessValueMin].Value = 0x00;
            vsConfiguration[MediaProviderRpcSensorConfig.DefaultSharpnessValueMax].Value = 0x00;

            // CLEAR AREA
            try
            {
                // Contrast defaults are read from the first video sensor. If it is missing or not
                // ready, the exception is forwarded and the contrast defaults keep their previous
                // values.
                vsConfiguration[MediaProviderRpcSensorConfig.ContrastValueClearAreaNeutral].Value = MediaApp.Instance.VideoSensors[0].Base.StandardContrast_Neutral;
                vsConfiguration[MediaProviderRpcSensorConfig.ContrastValueClearAreaMin].Value = MediaApp.Instance.VideoSensors[0].Base.StandardContrast_Min;
                vsConfiguration[MediaProviderRpcSensorConfig.ContrastValueClearAreaMax].Value = MediaApp.Instance.VideoSensors[0].Base.StandardContrast_Max;
                // ContrastMode is inside the try, so a failure on an earlier contrast line skips
                // it as well.
                vsConfiguration[MediaProviderRpcSensorConfig.ContrastMode].Value = 0x00;
            }
            catch(Exception ex)
            {
                // Forwarding does not end the method, so the "Negative" effect default below is
                // still written after a contrast failure.
                ExceptionFramework.Instance.ForwardException(ExceptionCode.ObjectNotAvailable, Constants.MediaId, string.Format("http://testing:133/UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration): An error occurred when updating tenum sensor contrast defaults"), ex, true);
            }
            
            // EFFECTS
            vsConfiguration["Negative"].Value = 1;
        }

        /// <summary>
        /// The ZoomValue entry is overwritten with the 0..100 zoom level read from the device, and
        /// any other entries in the dictionary are left as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            valuesList[MediaProviderRpcSensorConfig.ZoomValue] = this.ZoomLevel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            foreach (string propName in propNameList.PropertyNames)
            {
                // Property names are matched case-sensitively, and each name in the list is
                // handled in list order.
                if (String.Compare(propName, "ZoomLevel") == 0)
                {
                    // Re-sends the current zoom to the sensor. Other properties go to the image
                    // CDB when the persistence service exists.
                    this.ZoomLevel = this.ZoomLevel;
                }
                else
                {
                    // Without a Base or a persistence service, other property names are skipped
                    // silently.
                    if (this.Base != null && this.Base.HttpSensorImageConfigPersistenceService != null)
                    {
                        UpdateSensorImageCdbConfigurations(propName);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            // Reset only re-derives high-speed capture from the application's slow-shutter flag.
            // Zoom, LUT and mirror keep their current values.
            this.CaptureHighSpeed = MediaApp.Instance.SlowShutterEnabledAndEffective;
        }

        public override global::Ion.Services.Media.Common.VideoSensorAvailableZoomModes AvailableZoomModes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Dual zoom and on-chip zoom are reported as flags, which is consistent with the
                // on-chip zoom defaults.
                return VideoSensorAvailableZoomModes.DualZoom | VideoSensorAvailableZoomModes.OnChipZoom ;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        {
            // Positioning is passed through unchanged to the shared implementation.
            base.GotoPosition(relative, Values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetSensorValue()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSensorValues()
        {
        }
    }
}
