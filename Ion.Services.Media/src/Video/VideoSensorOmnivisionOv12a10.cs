/*
 * Adapts the shared sensor wrapper for this sensor according to the board type. The constructor
 * reads the board from the referenced video input. On Atlas and Helios it looks up a Linux thermal
 * zone and, if one is found, enables temperature reporting and subscribes to health-check changes.
 * On Atlas it also enables AutoLowLight, and on boards with a known range it resets an
 * out-of-range stored sharpness. The feature, format and range properties instead look up the
 * current board on each read and return null ranges for unlisted boards. The static
 * UpdateDefaultConfiguration seeds per-board defaults. GetConfigFromDestination asks the base
 * object for gain and exposure readings but fills in temperature from the thermal zone itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

using Ion.Services.Media.Common;
using Ion.Services.Media.VideoInput;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    internal class VideoSensorOmnivisionOv12a10 : VideoSensorOmnivisionOv12a10Common
    {
        /// <summary>
        /// Assigned only in the constructor, and only on Atlas or Helios. m_HasTemperature is set
        /// true only when this zone was found.
        /// </summary>
        readonly LinuxThermalZone m_ThermalZone;

        public VideoSensorOmnivisionOv12a10(VideoSensorBase videoSensorBase)
            : base(videoSensorBase)
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)videoSensorBase.ReferencedVideoInput().BoardId);

            if (boardType == BoardInfoBoardType.Atlas || boardType == BoardInfoBoardType.Helios)
            {
                // The zone is matched by the name "ov12a10". If none is found, temperature support
                // stays off and no health-check handler is attached.
                m_ThermalZone = LinuxThermalZone.FindZone("ov12a10");
                if (m_ThermalZone != null)
                {
                    m_HasTemperature = true;
                    m_VideoTemperatureSensor = new VideoTemperatureSensor(this);
                    AddPropertyRegInfo("Temperature");
                    // Subscribes UpdateThreatLevel so health-check condition changes reach this
                    // sensor.
                    HealthCheckManager.GetInstance().HealthCheckConditionChanged += new HealthConditionChanged(UpdateThreatLevel);
                }
            }

            if (boardType == BoardInfoBoardType.Atlas)
            {
                m_HasAutoLowLight = true;
                // Registers and configures AutoLowLight property.
                AddPropertyRegInfo("AutoLowLight");
                // Pushes the current AutoLowLight value to the manager right after the property is
                // registered.
                AutoLowLightManager.GetInstance().UpdateStatus(AutoLowLight);
            }

            if (boardType == BoardInfoBoardType.Atlas || boardType == BoardInfoBoardType.Helios || boardType == BoardInfoBoardType.Themis)
            {
                // An out-of-range value is set to the range maximum rather than clamped to the
                // nearer bound, so a value below Min also becomes Max.
                if (m_base.Sharpness < ms_PerceptSharpnessRange.Min || m_base.Sharpness > ms_PerceptSharpnessRange.Max)
                {
                    m_base.Sharpness = ms_PerceptSharpnessRange.Max;
                }
            }
            else if(boardType == BoardInfoBoardType.Rennedor)
            {
                // Same reset rule, but using the Rennedor range.
                if (m_base.Sharpness < ms_RennedorMicroSharpnessRange.Min || m_base.Sharpness > ms_RennedorMicroSharpnessRange.Max)
                {
                    m_base.Sharpness = ms_RennedorMicroSharpnessRange.Max;
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                // AutoNight is reported on every board. The other flags depend on the board.
                ImagingFeatures imagingFeatures = ImagingFeatures.AutoNight;

                // Uses the current board, whereas the constructor uses the referenced video
                // input's board id.
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Current);

                // Atlas = 0x41
                if (boardType == BoardInfoBoardType.Atlas)
                {
                    imagingFeatures |= ImagingFeatures.LowLightDetection;
                }

                if (boardType == BoardInfoBoardType.Atlas || boardType == BoardInfoBoardType.Helios || boardType == BoardInfoBoardType.Themis)
                {
                    imagingFeatures |= (ImagingFeatures.Sharpness | ImagingFeatures.GainLimit) |
                                (ImagingFeatures.BoostGainLevel | ImagingFeatures.FlickerFreeFrameRate);
                }
                else if(boardType == BoardInfoBoardType.Rennedor)
                {
                    imagingFeatures |= ImagingFeatures.Sharpness | ImagingFeatures.GainLimit;
                }

                // Set only by the constructor, and only on Atlas.
                if (m_HasAutoLowLight)
                {
                    imagingFeatures |= ImagingFeatures.AutoLowLight;
                }
                return imagingFeatures;
            }
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Current);
                BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
                // Helios without the PTZOmniFus product id, and Themis, get two formats. Helios
                // with PTZOmniFus gets three square formats. Rennedor gets four formats at p30.
                // Any other board falls through to the last list.
                if ((boardType == BoardInfoBoardType.Helios && productId != BoardInfoProductId.PTZOmniFus) || boardType == BoardInfoBoardType.Themis)
                {
                    return "2096x1936,1680x1544";
                }
                else if (boardType == BoardInfoBoardType.Helios && productId == BoardInfoProductId.PTZOmniFus)
                {
                    return "2880x2880,2448x2448,1536x1536";
                }
                else if(boardType == BoardInfoBoardType.Rennedor)
                {
                    return "4096x3072p30,3264x2448p30,2048x1536p30,1920x1440p30";
                }

                return "2880x2880,2448x2448,2048x2048,1536x1536";
            }
        }

        public override string SharpnessRangeStr
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Current);
                if (boardType == BoardInfoBoardType.Atlas || boardType == BoardInfoBoardType.Helios || boardType == BoardInfoBoardType.Themis)
                {
                    return ms_PerceptSharpnessRange.ToString("-");
                }
                else if (boardType == BoardInfoBoardType.Rennedor)
                {
                    return ms_RennedorMicroSharpnessRange.ToString("-");
                }
                // Returns null on boards other than the four listed. GainLevelRange and
                // ExposuretimeRange do the same.
                return null;
            }
        }

        public override string AutomaticExposurePossibleValues
        {
            get
            {
                // Only these two exposure modes are offered, on every board.
                return String.Format("{0},{1}", ExposureMode.AutoIris, ExposureMode.shutter);
            }
        }

        public override Int32Range GainLevelRange
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Current);
                if (boardType == BoardInfoBoardType.Atlas || boardType == BoardInfoBoardType.Helios || boardType == BoardInfoBoardType.Themis)
                {
                    return ms_PerceptGainLevelRange;
                }
                else if (boardType == BoardInfoBoardType.Rennedor)
                {
                    return ms_RennedorMicroGainLevelRange;
                }
                return null;
            }
        }

        public override Int64Range ExposuretimeRange
        {
            get
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Current);
                if (boardType == BoardInfoBoardType.Atlas || boardType == BoardInfoBoardType.Helios || boardType == BoardInfoBoardType.Themis)
                {
                    return ms_PerceptExposureTimeRange;
                }
                else if (boardType == BoardInfoBoardType.Rennedor)
                {
                    return ms_RennedorMicroExposureTimeRange;
                }
                return null;
            }
        }

        /// <summary>
        /// Static, so it works from the sensor info rather than an instance. It overwrites entries
        /// in the given configuration, with the board-specific ones first and then fixed values
        /// that apply to every board.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorBase.SensorInfo sensorInfo, VideoSensorConfiguration vsConfiguration)
        {
            // Default AutoLowLight is 'true' for Atlas = 0x41
            if (sensorInfo.BoardType != BoardInfoBoardType.Atlas)
            {
                // Only Atlas keeps its AutoLowLight default. Every other board is forced to false.
                vsConfiguration["AutoLowLight"] = false;
            }
            if ((sensorInfo.BoardType == BoardInfoBoardType.Atlas) && (sensorInfo.OemId == BoardInfoOemId.Milavo))
            {
                // Only the combination of Atlas and this OEM id forces 25 fps.
                vsConfiguration["Force25Fps"] = true;
            }

            if (sensorInfo.BoardType == BoardInfoBoardType.Helios)
            {
                // Picks the first entry of the matching Helios format list, "2880x2880" for
                // PTZOmniFus and "2096x1936" otherwise.
                vsConfiguration["SensorFormat"] = (BoardInfoWrapper.GetProductId() == BoardInfoProductId.PTZOmniFus) ? "2880x2880" : "2096x1936";
            }

            vsConfiguration["BoostGainLevel"] = 100;
            vsConfiguration["Sharpness"] = 36;
            vsConfiguration["AEExposureCompensation"] = 0;
            vsConfiguration["TonemapMode"] = "auto";
            vsConfiguration["TonemapShadowContrast"] = 50;
            vsConfiguration["TonemapHighlightContrast"] = 50;
            vsConfiguration["TonemapBlackPoint"] = 50;
            vsConfiguration["TonemapWhitePoint"] = 50;
            vsConfiguration["TonemapBrightness"] = 50;
        }

        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            try
            {
                bool hasTemperature = false;

                // A null list means request everything. Temperature is included only when this
                // sensor has a thermal zone.
                if (valuesList == null)
                {
                    valuesList = new Dictionary<MediaProviderRpcSensorConfig, object>();
                    if (m_HasTemperature)
                    {
                        valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, null);
                    }
                }
                // Temperature is taken out before the base fetch and added back afterwards, so its
                // value comes from the local thermal zone rather than from
                // GetStatusFromDestination.
                if (valuesList.ContainsKey(MediaProviderRpcSensorConfig.TEMPERATURE))
                {
                    hasTemperature = true;
                    valuesList.Remove(MediaProviderRpcSensorConfig.TEMPERATURE);
                }
                // Dictionary.Add throws if the key already exists, so a caller-supplied list must
                // not already contain GAIN_LEVEL or EXPOSURE_TIME. Because the list is passed by
                // ref, these entries end up in the caller's dictionary.
                valuesList.Add(MediaProviderRpcSensorConfig.GAIN_LEVEL, null);
                valuesList.Add(MediaProviderRpcSensorConfig.EXPOSURE_TIME, null);
                m_base.GetStatusFromDestination(valuesList);
                if (hasTemperature)
                {
                    // The reading is multiplied by 100 and cast to int, so 41.5 becomes 4150.
                    valuesList.Add(MediaProviderRpcSensorConfig.TEMPERATURE, (int)(m_ThermalZone.Temperature * 100));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
