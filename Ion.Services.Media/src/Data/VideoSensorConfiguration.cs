/*
 * Builds the video sensor configuration from its XML data. When the root node has any child
 * elements, it passes a fixed list of sensor keys to GenericConfigurationGuard, each with a
 * default value. In three places among those calls it rewrites stored values: it caps ZoomLevel at
 * 100, and it fills WideDynamicRange_1 and Defog_1 from older keys when they are absent. Each
 * rewrite runs inside a TransactionScope that first calls Enlist(true), throws if that returns
 * false, and completes the scope only after its writes.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;
using System.Transactions;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoSensorConfiguration.xml", "configuration.xsd")]
    public class VideoSensorConfiguration : Configuration
    {
        public VideoSensorConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            // An empty root node returns before any key is guarded or migrated, so none of the
            // defaults or rewrites below apply to it.
            if (!info.RootNode.HasElements)
            {
                return;
            }

            // Board type and OEM id are read once here and used only to pick the AntiBandingMode
            // and Force25Fps defaults further down.
            var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.PRODUCT);
            var oemId = BoardInfoWrapper.GetOemId();

            GenericConfigurationGuard<string>("SensorFormat", "720p");
            GenericConfigurationGuard<string>("SensorMaster", "masternone");

            // ZoomLevel
            GenericConfigurationGuard<int>("ZoomLevel", 0);
            // ZoomLevel is guarded first so this read has a value to convert. A value above 100 is
            // written back as 100, so 250 becomes 100 while 0 through 100 stay as they are.
            // Convert.ToUInt32 throws OverflowException on a negative value.
            if (Convert.ToUInt32(this["ZoomLevel"]) > 100u)
            {
                // Required joins an ambient transaction if one exists and otherwise starts a new
                // one. Complete is reached only after the write, so any exception before it leaves
                // the scope uncompleted.
                using (var transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // A false result from Enlist stops construction with an exception before
                    // anything is written.
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    this["ZoomLevel"] = 100;
                    transactionScope.Complete();
                }
            }

            GenericConfigurationGuard<bool>("AutoICR", true);
            GenericConfigurationGuard<bool>("ICR", false);
            GenericConfigurationGuard<int>("AutoICRThresholdLevel", 5);
            GenericConfigurationGuard<bool>("AutoFocus", true);
            GenericConfigurationGuard<bool>("SpotFocus", true);
            GenericConfigurationGuard<bool>("SpotFocusOsd", true);
            GenericConfigurationGuard<string>("SpotFocusArea", "0.15,0.25,0.85,0.75");
            GenericConfigurationGuard<string>("WhiteBalance", "auto");
            GenericConfigurationGuard<string>("AutomaticExposure", "auto");
            GenericConfigurationGuard<int>("FocusLevel", 20);
            GenericConfigurationGuard<int>("IrisLevel", 16);
            GenericConfigurationGuard<int>("ShutterSpeed", 8);
            GenericConfigurationGuard<int>("GainLevel", 1);
            GenericConfigurationGuard<int>("BoostGainLevel", 100);
            GenericConfigurationGuard<int>("BrightLevel", 16);
            // Migration runs only while WideDynamicRange_1 is missing; once it holds a value, this
            // whole block is skipped.
            if (this["WideDynamicRange_1"] == null)
            {
                using (var transactionScope2 = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    var oldWideDynamicRangeUnusedOption = this["WideDynamicRange"];
                    var wideDynamicRangeFcbEvOption = this["WideDynamicRangeFcbEv"];
                    var spanEqualNull = true;
                    // First rule: a WideDynamicRangeFcbEv value other than "off" is copied
                    // unchanged. The comparison ignores case, so "OFF" or "Off" falls through to
                    // the next rule like "off" does.
                    if (wideDynamicRangeFcbEvOption != null && string.Compare(Convert.ToString(wideDynamicRangeFcbEvOption), "off", true) != 0)
                    {
                        this["WideDynamicRange_1"] = wideDynamicRangeFcbEvOption;
                        spanEqualNull = false;
                    }
                    // Second rule, reached only if the first set nothing: a true WideDynamicRange
                    // gives "on". For example, WideDynamicRangeFcbEv "off" with WideDynamicRange
                    // true yields "on".
                    if (spanEqualNull && oldWideDynamicRangeUnusedOption != null && Convert.ToBoolean(oldWideDynamicRangeUnusedOption))
                    {
                        this["WideDynamicRange_1"] = "on";
                        spanEqualNull = false;
                    }
                    // Neither source applied, which includes both keys being missing, so the
                    // result is "off".
                    if (spanEqualNull)
                    {
                        this["WideDynamicRange_1"] = "off";
                    }

                    transactionScope2.Complete();
                }
            }

            GenericConfigurationGuard<bool>("UseTransparentSerialPort", false);
            GenericConfigurationGuard<bool>("DigitalZoomEnable", true);
            GenericConfigurationGuard<int>("DigitalZoomLevel", 0);
            GenericConfigurationGuard<bool>("ImageStabilization", true);
            GenericConfigurationGuard<string>("ImageStabilizationLevel", "super");
            // Defog_1 follows the same three-step migration as WideDynamicRange_1. A DefogLevel
            // other than "off" (case-insensitive) is copied, otherwise a true Defog gives "on",
            // otherwise the result is "off".
            if (this["Defog_1"] == null)
            {
                using (var transactionScope3 = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                    {
                        throw new Exception("");
                    }
                    var oldDefogUnusedOption = this["Defog"];
                    var defogLevelOption = this["DefogLevel"];
                    var spanEqualNull2 = true;
                    if (defogLevelOption != null && string.Compare(Convert.ToString(defogLevelOption), "off", true) != 0)
                    {
                        this["Defog_1"] = defogLevelOption;
                        spanEqualNull2 = false;
                    }
                    if (spanEqualNull2 && oldDefogUnusedOption != null && Convert.ToBoolean(oldDefogUnusedOption))
                    {
                        this["Defog_1"] = "on";
                        spanEqualNull2 = false;
                    }
                    if (spanEqualNull2)
                    {
                        this["Defog_1"] = "off";
                    }

                    transactionScope3.Complete();
                }
            }

            GenericConfigurationGuard<int>("WDBrightLevel", 3);
            GenericConfigurationGuard<int>("WDBrightCompensation", 2);
            GenericConfigurationGuard<int>("WDBrightCompensationLevel", 1);
            GenericConfigurationGuard<int>("NoiseReduction", 0);
            GenericConfigurationGuard<bool>("NoiseReductionIndependent2d3d", false);
            GenericConfigurationGuard<int>("NoiseReduction2d", 0);
            GenericConfigurationGuard<int>("NoiseReduction3d", 0);
            GenericConfigurationGuard<string>("NoiseReductionMode", "fast");
            // AntiBandingMode defaults to "off" only for one specific board type paired with one
            // specific OEM id; every other combination defaults to "auto".
            GenericConfigurationGuard<string>("AntiBandingMode", (boardType == BoardInfoBoardType.THERMAL_OFF_TBOSD_SLAVE_WITH_THERMAL_MODULE && oemId == BoardInfoOemId.SOLTENIX) ? "off" : "auto");
            GenericConfigurationGuard<int>("HighlightCorrectionLevel", 0);
            GenericConfigurationGuard<int>("HighlightCorrectionMaskLevel", 0);
            GenericConfigurationGuard<int>("Exposure", 1);
            GenericConfigurationGuard<bool>("HighSensitivity", false);
            GenericConfigurationGuard<int>("WbRGain", 0);
            GenericConfigurationGuard<int>("WbBGain", 0);
            GenericConfigurationGuard<int>("Saturation", 10);
            GenericConfigurationGuard<int>("Hue", 0);
            GenericConfigurationGuard<int>("Contrast", 10);
            GenericConfigurationGuard<string>("LensType", "manual");
            GenericConfigurationGuard<int>("AgcLimit", 5);
            GenericConfigurationGuard<int>("CoarseIntegTime", 1769);
            GenericConfigurationGuard<int>("AnalogGain", 40);
            GenericConfigurationGuard<int>("DigitalGain", 800);
            GenericConfigurationGuard<int>("ColorGain", 4);
            GenericConfigurationGuard<string>("ColorLut", "whitehot");
            GenericConfigurationGuard<bool>("IceEnable", false);
            GenericConfigurationGuard<int>("IceStrength", 3);
            GenericConfigurationGuard<bool>("AutoCalibrationEnable", true);
            GenericConfigurationGuard<string>("ShutterState", "open");
            GenericConfigurationGuard<bool>("FrameAverager", false);
            GenericConfigurationGuard<string>("DayNightMode", "day");
            GenericConfigurationGuard<int>("GainLimit", 15);
            GenericConfigurationGuard<bool>("BacklightCompensation", false);
            GenericConfigurationGuard<int>("MaxAnalogGain", 1737);
            GenericConfigurationGuard<int>("BlackLevel", 300);
            GenericConfigurationGuard<bool>("BootLastZoomLevel", false);
            GenericConfigurationGuard<int>("CaptureRate", 30);
            GenericConfigurationGuard<bool>("AutoLowLight", true);

            // Force25Fps defaults to true only when both the board type and the OEM id match; this
            // value is used only as the default passed to the guard.
            var force25fps = (boardType == BoardInfoBoardType.THERMAL_OFF_TBOSD && oemId == BoardInfoOemId.T7500);
            GenericConfigurationGuard<bool>("Force25Fps", force25fps);

            GenericConfigurationGuard<int>("ExposureTime", 16666666);
            GenericConfigurationGuard<bool>("RegionOfInterestEnable", false);
            GenericConfigurationGuard<int>("RegionOfInterestOffsetX", 0);
            GenericConfigurationGuard<int>("RegionOfInterestOffsetY", 0);
            GenericConfigurationGuard<bool>("NoSensorControl", false);
            GenericConfigurationGuard<int>("AEExposureCompensation", 0);
            GenericConfigurationGuard<string>("TonemapMode", "auto");
            GenericConfigurationGuard<int>("TonemapShadowContrast", 50);
            GenericConfigurationGuard<int>("TonemapHighlightContrast", 50);
            GenericConfigurationGuard<int>("TonemapBlackPoint", 50);
            GenericConfigurationGuard<int>("TonemapWhitePoint", 50);
            GenericConfigurationGuard<int>("TonemapBrightness", 50);
        }
    }
}
