/*
 * Drives one image sensor on a video input. It keeps the sensor's settings in a
 * VideoSensorConfiguration, turns requested property names into lists of
 * MediaProviderRpcSensorConfig entries, and sends each list to the input's CPU through LibWrap. A
 * constructor binds the configuration and reads the board type. Initialize or MinimalInitialize
 * then fills the handler table that SetConfigToDestination walks, and CreateSensor sends the setup
 * and checks detection. Direct lens commands, privacy zones and text lines each build their own
 * lists and end in DoConfigureSensor, while GetStatusFromDestination reads positions back and
 * caches them for relative moves in GotoPosition. Static helpers map sensor names and RPC types in
 * both directions and apply per-model default configuration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;

using Ion.Services.Media.Data;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Base for one image sensor behind a video input. The handler table built in Initialize turns
    /// property names received by the service into MediaProviderRpcSensorConfig entries, which are
    /// sent to the input's CPU through LibWrap. Status reads come back the same way. Every device
    /// call is skipped when this is not the boot sensor or when the input is not internal.
    /// </summary>
    public class VideoSensorBase : IVideoSensorBase
    {
        #region [ Sensor Detection ]
        /// <summary>
        /// Guards s_Id, which every instance shares, so two constructors never hand out the same
        /// id.
        /// </summary>
        protected static object s_LockObject = new object();
        /// <summary>
        /// Logger for the instance methods below. The static helpers and the constructor's template
        /// fallback call IonLogger.GetInstance() themselves, so no static code depends on this
        /// field.
        /// </summary>
        protected ILogger ms_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Board and sensor facts passed to UpdateDefaultConfiguration. ForceConfiguration reads
        /// only BoardType and Product, and SensorType selects the per-model defaults. Some model
        /// helpers receive the whole struct, so OemId and BoardVersion matter only to those
        /// helpers.
        /// </summary>
        public struct SensorInfo
        {
            /// <summary>
            /// Selects the case in UpdateDefaultConfiguration's switch. A type without a case there
            /// gets only the board rules from ForceConfiguration.
            /// </summary>
            public VideoSensorType SensorType;
            public BoardInfoBoardType BoardType;
            public BoardInfoProductId Product;
            public BoardInfoOemId OemId;
            public IonVersion BoardVersion;
        }

        /// <summary>
        /// Next id for a sensor created with a negative UniqueId. UpdateMaxUniqueId pushes it past
        /// ids already in use.
        /// </summary>
        private static int s_Id = 0;

        /// <summary>
        /// Local board queried by SensorFormatSetConfigInsert when it chooses between SensorFormat
        /// and SensorFormatInternal. It does not depend on m_BoardId, which comes from the
        /// referenced video input, so the two can name different boards.
        /// </summary>
        private const BoardInfoBoard VIDEO_INPUT_MANAGER_BOARD_ID = BoardInfoBoard.BOARDINFO_BOARD_LOCAL;

        /// <summary>
        /// Backing store for almost every property below. Plain getters convert by key: a missing
        /// int reads as 0, a missing bool as false and a missing string as empty. The enum getters
        /// use Enum.Parse instead and throw when the entry is missing.
        /// </summary>
        protected VideoSensorConfiguration m_VSConfiguration;
        /// <summary>
        /// Either passed to the three-argument constructor or filled lazily by
        /// ReferencedVideoInput. Once it is non-null it is kept for the life of the instance and
        /// never looked up again, so a sensor stays bound to the input it first resolved.
        /// </summary>
        protected IVideoInput m_VideoInput;

        /// <summary>
        /// Service registry used to find VideoInputManagerService in ReferencedVideoInput and
        /// SerialPortManager for the transparent serial port. Every constructor sets it first,
        /// because GetBoardType can reach it before the constructor returns.
        /// </summary>
        private readonly IServiceManager m_ServiceManager;

        /// <summary>
        /// The -1 casts mark these as unset until GetBoardType runs at the end of each constructor.
        /// UpdateTransparentSerial and SensorFormatInternal read them later without asking the
        /// board again, so a board change after construction is not seen.
        /// </summary>
        private BoardInfoBoard m_BoardId = (BoardInfoBoard)(-1);
        private BoardInfoBoardType m_Board = (BoardInfoBoardType)(-1);
        private BoardInfoOemId m_OemId = (BoardInfoOemId)(-1);

        /// <summary>
        /// Positions behind ZoomLevel, DigitalZoomLevel, FocusLevel and IrisLevel. They live only
        /// in memory. Initialize seeds them from the Boot properties and the handlers send them,
        /// but nothing in this class writes them back to configuration.
        /// </summary>
        protected int m_CurrentZoom;
        protected int m_CurrentDigitalZoom;
        protected int m_CurrentFocus;
        protected int m_CurrentIris;
        /// <summary>
        /// Backing field of Temperature. Only its setter writes it, and no status read in this
        /// class updates it.
        /// </summary>
        protected double m_Temperature;
        /// <summary>
        /// Last rate returned by CaptureRateInternal, kept only so that getter logs when the rate
        /// changes. It starts at 0, so the first nonzero rate read is always logged once.
        /// </summary>
        protected int m_PrevCaptureRateInternal;
        /// <summary>
        /// -1 means no slow capture rate. Any other value is sent instead of the managed rate by
        /// CaptureRateSetConfigInsert.
        /// </summary>
        protected int m_SlowCapRate = -1;
        //cache the latest commands for comparison with new ones
        protected int m_LastPreciseZoom;
        /// <summary>
        /// DateTime.MinValue makes the first relative GotoPosition treat the cached zoom, focus and
        /// iris as stale and read them from the device.
        /// </summary>
        protected DateTime m_LastPreciseZoomTs = DateTime.MinValue;
        /// <summary>
        /// Last focus position read from the device, with its read time on the line below.
        /// GotoPosition adds relative focus offsets to this value and reuses it for up to two
        /// seconds before requesting a new reading.
        /// </summary>
        protected int m_LastPreciseFocus;
        protected DateTime m_LastPreciseFocusTs = DateTime.MinValue;
        /// <summary>
        /// Iris counterpart of the zoom and focus caches. GetStatusFromDestination refreshes it
        /// whenever PRECISE_IRIS is part of the request, whoever made the request.
        /// </summary>
        protected int m_LastPreciseIris;
        protected DateTime m_LastPreciseIrisTs = DateTime.MinValue;

        /// <summary>
        /// Raised by GetStatusFromDestination with the names whose device position changed
        /// ("ZoomLevel", "FocusLevel", "IrisLevel"), and by FireConfigurationUpdated.
        /// </summary>
        public event Action<List<string>, bool> ConfigurationUpdated;

        /// <summary>
        /// Starts false. CreateSensor and the DETECTION_STATUS reply set it, DeleteSensor clears
        /// it, and any exception inside GetStatusFromDestination clears it too. IsAlive requires it
        /// together with m_SensorAlive.
        /// </summary>
        private bool m_SensorDetected = false;
        /// <summary>
        /// Feature flags given through SupportedImagingFeatures. ManualExposureSetConfigInsert
        /// checks AGC_LIMIT and GAIN in these flags to decide which stored limit, if any, goes out
        /// under GAIN_LIMIT.
        /// </summary>
        private ImagingFeatures m_ImagingFeatures;

        /// <summary>
        /// Starts signaled. This class only ever calls Set, whenever a zoom, focus, iris, preset or
        /// home move is queued. Resetting it is left to holders of PositionChangeEvent. Closed in
        /// Shutdown.
        /// </summary>
        private readonly ManualResetEvent m_SensorMovingEvent = new ManualResetEvent(true);

        /// <summary>
        /// An empty curve makes the TonemapCurve handler send no entries.
        /// </summary>
        public virtual float[] TonemapCurve { get; set; } = Array.Empty<float>();

        /// <summary>
        /// Loads the stored configuration for this id from the "VideoSensor" section. No video
        /// input is given, so ReferencedVideoInput later finds it through VideoInputManagerService,
        /// using the VideoInputUniqueId held in the loaded configuration.
        /// </summary>
        public VideoSensorBase(int id, bool IsBootSensor)
        {
            // Fetched before anything else, because GetBoardType calls ReferencedVideoInput, which
            // needs this registry while m_VideoInput is still null.
            m_ServiceManager = ServiceManager.GetInstance();

            m_IsBootSensor = IsBootSensor;
            // Configuration must be loaded before GetBoardType, because ReferencedVideoInput may
            // need VideoInputUniqueId from it.
            m_VSConfiguration = (VideoSensorConfiguration)Configuration.Retrieve(Convert.ToString(id), "VideoSensor", typeof(VideoSensorConfiguration));
            GetBoardType();
        }

        /// <summary>
        /// Uses a configuration already built by the caller, as it is. As with the id constructor,
        /// the video input is found later through the configuration's VideoInputUniqueId.
        /// </summary>
        public VideoSensorBase(VideoSensorConfiguration vsConfiguration, bool IsBootSensor)
        {
            m_ServiceManager = ServiceManager.GetInstance();

            m_IsBootSensor = IsBootSensor;
            // Stored by reference, since the configuration is a class, so changes made through
            // this sensor's properties are visible to anyone else holding the same configuration
            // object.
            m_VSConfiguration = vsConfiguration;
            GetBoardType();
        }

        // the vi reference may be set after construction, not part of the configuration.
        public VideoSensorBase(IVideoInput vi, VideoSensorConfiguration vsConfiguration, bool IsBootSensor)
        {
            m_ServiceManager = ServiceManager.GetInstance();

            m_IsBootSensor = IsBootSensor;
            // Kept before GetBoardType runs below, so the board is read from this input without a
            // service lookup through VideoInputUniqueId.
            m_VideoInput = vi;

            // A negative UniqueId asks for a fresh id. Int32.Parse throws on a non-numeric
            // UniqueId. In that path vi must not be null, since vi.Id is stored as the relation.
            if (Int32.Parse(vsConfiguration.UniqueId) >= 0)
            {
                // With a non-negative UniqueId the caller's configuration is kept untouched.
                // VideoInputUniqueId is not rewritten from vi in this branch, so the stored
                // relation and vi can name different inputs.
                m_VSConfiguration = vsConfiguration;
            }
            else
            {
                int id;
                // Taken under the shared lock so concurrent constructions get distinct ids. The id
                // is consumed even if creating the configuration fails.
                lock (s_LockObject) { id = s_Id++; }
                // An exception from Retrieve, from CreateNewFromTemplate or from writing the
                // relation switches to the plain configuration in the catch below, under the same
                // newly taken id.
                try
                {
                    // An existing configuration under the new id is reused as is. Only a newly
                    // created one gets VideoInputUniqueId written.
                    m_VSConfiguration = Configuration.Retrieve(Convert.ToString(id), "VideoSensor", typeof(VideoSensorConfiguration)) as VideoSensorConfiguration;
                    // Null means Retrieve found no configuration under the new id or returned one
                    // of another type, because the as-cast gives null in both cases. Both lead to
                    // a fresh configuration built from the template.
                    if (m_VSConfiguration == null)
                    {
                        // The new configuration is copied from the template stored under "-1".
                        m_VSConfiguration = Configuration.CreateNewFromTemplate(Convert.ToString(id), "-1", "VideoSensor", typeof(VideoSensorConfiguration)) as VideoSensorConfiguration;
                        // This relation is what VideoInputUniqueId reads back, and what
                        // ReferencedVideoInput would use to look up the input if m_VideoInput were
                        // ever null.
                        m_VSConfiguration["VideoInputUniqueId"] = vi.Id;
                    }
                }
                catch
                {
                    // Logged as a warning only. Construction continues with a fresh configuration
                    // under the same id.
                    IonLogger.GetInstance().Log(
                        TraceModule.TRACE_CORE_PROVIDERS,
                        TraceLevel.TRACE_WARNING,
                        "VideoSensorBase: Unable to create VideoSensorConfiguration from template. Using default configuration.");

                    // Fallback when the template cannot be read: a plain configuration without
                    // template values, still bound to vi.
                    m_VSConfiguration = Configuration.CreateNew(Convert.ToString(id), "VideoSensor", typeof(VideoSensorConfiguration)) as VideoSensorConfiguration;
                    // Written again here, because CreateNew gives a configuration that does not
                    // hold the relation.
                    m_VSConfiguration["VideoInputUniqueId"] = vi.Id;
                }

            }
            // Runs last so that m_VideoInput and m_VSConfiguration are both in place for
            // ReferencedVideoInput.
            GetBoardType();
        }

        /// <summary>
        /// Applies per-model defaults to a configuration, then ForceConfiguration, so board rules
        /// override whatever a model's defaults set. Models without a case only get the board
        /// rules.
        /// </summary>
        internal static void UpdateDefaultConfiguration(SensorInfo sensorInfo, VideoSensorConfiguration vsConfiguration)
        {
            // The switch also decides the helper's signature. Only some model helpers take the
            // full SensorInfo, and the rest receive the configuration alone.
            switch (sensorInfo.SensorType)
            {
                case VideoSensorType.hitachi_disc120r:
                    VideoSensorHitachiDisc120r.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.hitachi_disc210:
                    VideoSensorHitachiDisc210.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.hitachi_disc231:
                    VideoSensorHitachiDisc231.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.hitachi_disc231t:
                    VideoSensorHitachiDisc231t.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.hitachi_disc233:
                    VideoSensorHitachiDisc233.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.sony_fcb_ma130:
                    VideoSensorSonyFcbMa130.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.sony_imx298:
                    VideoSensorSonyImx298.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                // This type and the next use helper classes whose names carry other model numbers.
                // The RPC conversions below pair the same types with those other names, so a
                // change to one pairing has to be made in all three places.
                case VideoSensorType.hitachi_dcc750:
                    VideoSensorHitachiRd550r.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.hitachi_dcc740:
                    VideoSensorHitachiRd530g.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                // Another type whose helper class name differs from the type name.
                // ConvertSensorTypeToRpc pairs the type with the RPC member of the same other
                // name, and SensorTypeString shows it under the type's own number.
                case VideoSensorType.boson_320:
                    VideoSensorBoson240.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                // These three models share the FCB-ES8230 defaults.
                case VideoSensorType.sony_fcb_er8530:
                case VideoSensorType.sony_fcb_er8550:
                case VideoSensorType.sony_fcb_es8230:
                    VideoSensorSonyFcbEs8230.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.omnivision_ov12a10:
                    VideoSensorOmnivisionOv12a10.UpdateDefaultConfiguration(sensorInfo, vsConfiguration);
                    break;
                case VideoSensorType.omnivision_ov12a10_dual:
                    VideoSensorOmnivisionOv12a10Dual.UpdateDefaultConfiguration(sensorInfo, vsConfiguration);
                    break;
                case VideoSensorType.sony_imx415:
                    VideoSensorSonyImx415.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.sony_imx675:
                    VideoSensorSonyImx675.UpdateDefaultConfiguration(sensorInfo, vsConfiguration);
                    break;
                case VideoSensorType.drs_tenum_640:
                    VideoSensorDrsTenum640.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                case VideoSensorType.drs_tenum_1280:
                    VideoSensorDrsTenum1280.UpdateDefaultConfiguration(vsConfiguration);
                    break;
                // Several parseable types fall here, among them every type that has only a display
                // string and no defaults helper. They keep whatever the configuration already
                // holds, apart from the board rule applied below.
                default:
                    // Written at TRACE_DUMP level only. Nothing else is done for these types
                    // before ForceConfiguration runs.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_DUMP, string.Format("SensorType {0} does not have an UpdateDefaultConguration", sensorInfo.SensorType));
                    break;
            }
            ForceConfiguration(sensorInfo, vsConfiguration);
        }

        /// <summary>
        /// NoSensorControl may stay true only on a CORE2EDGE board with product P2. On any other
        /// board a stored true is reset to false. A missing entry is left missing.
        /// </summary>
        public static void ForceConfiguration(SensorInfo sensorInfo, VideoSensorConfiguration vsConfiguration)
        {
            // The flag may stay only when both board type and product match. A CORE2EDGE board
            // with any other product still has it reset, and so does a P2 product on another board
            // type.
            if ((sensorInfo.BoardType != BoardInfoBoardType.CORE2EDGE) || (sensorInfo.Product != BoardInfoProductId.P2))
            {
                // The null check leaves a missing entry missing. Convert.ToBoolean parses a stored
                // string such as "True"; a string it cannot parse throws FormatException out of
                // this method, before UpdateDefaultConfiguration returns.
                if ((vsConfiguration["NoSensorControl"] != null) && (Convert.ToBoolean(vsConfiguration["NoSensorControl"]) == true))
                {
                    // Only a stored true is overwritten, so the entry is written only when it
                    // actually changes.
                    vsConfiguration["NoSensorControl"] = false;
                }
            }
        }

        /// <summary>
        /// Display name for a sensor type. It must stay the inverse of the strings ParseSensorType
        /// accepts. Several names differ from the enum member, such as BOSON_240 shown as
        /// "BOSON-320" and KTNC_KT1000 as "KT1080". Types without a case, such as NONE or
        /// CUSTOM_SERIAL, give "None".
        /// </summary>
        internal static string SensorTypeString(VideoSensorType type, VideoInput.IdentityInfo vi)
        {
            // Every case assigns ret before the single return below, so no path returns an
            // unassigned value.
            string ret;
            // Only the one case that depends on board type reads vi. For every other type the
            // content of vi plays no part in the result.
            switch (type)
            {
                case VideoSensorType.sony_fcb_eh6300:
                    ret = "FCB-EH6300";
                    break;
                case VideoSensorType.sony_fcb_eh6500:
                    ret = "FCB-EH6500";
                    break;
                case VideoSensorType.sony_fcb_eh3150:
                    ret = "FCB-EH3150";
                    break;
                case VideoSensorType.sony_fcb_ev7100:
                    ret = "FCB-EV7100";
                    break;
                case VideoSensorType.sony_fcb_ev5500:
                    ret = "FCB-EV5500";
                    break;
                case VideoSensorType.sony_fcb_ev7500:
                    ret = "FCB-EV7500";
                    break;
                case VideoSensorType.sony_fcb_ev7520:
                    ret = "FCB-EV7520";
                    break;
                case VideoSensorType.sony_fcb_ev5300:
                    ret = "FCB-EV5300";
                    break;
                case VideoSensorType.hitachi_disc120r:
                    ret = "DI-SC120R";
                    break;
                case VideoSensorType.hitachi_dcc750:
                    ret = "DCC-750";
                    break;
                case VideoSensorType.hitachi_dcc740:
                    ret = "DCC-740";
                    break;
                case VideoSensorType.sony_fcb_ma130:
                    ret = "FCB-MA130";
                    break;
                case VideoSensorType.sony_fcb_ma132:
                    ret = "FCB-MA132";
                    break;
                case VideoSensorType.sony_fcb_ma133:
                    ret = "FCB-MA133";
                    break;
                case VideoSensorType.sony_imx298:
                    ret = "IMX298";
                    break;
                case VideoSensorType.hitachi_disc210:
                    ret = "DI-SC210";
                    break;
                case VideoSensorType.hitachi_disc231:
                    ret = "DI-SC231";
                    break;
                case VideoSensorType.hitachi_disc231t:
                    ret = "DI-SC231T";
                    break;
                case VideoSensorType.hitachi_disc233:
                    ret = "DI-SC233";
                    break;
                case VideoSensorType.ktnc_xbckz10:
                    ret = "XBC-KZ10";
                    break;
                case VideoSensorType.tamron_mp1010m:
                    ret = "MP1010M";
                    break;
                // "Custom" round-trips through ParseSensorType. custom_serial has no display
                // string and falls to the default below.
                case VideoSensorType.custom:
                    ret = "Custom";
                    break;
                // The display string keeps this type's own number, while ConvertSensorTypeToRpc
                // sends it under the RPC member with the other number. ParseSensorType matches
                // this exact string.
                case VideoSensorType.boson_320:
                    ret = "BOSON-320";
                    break;
                case VideoSensorType.kt1080:
                    ret = "KT1080";
                    break;
                case VideoSensorType.boson_640:
                    ret = "BOSON-640";
                    break;
                case VideoSensorType.boson_640_plus:
                    ret = "BOSON-640-PLUS";
                    break;
                case VideoSensorType.ktnc_atc_hz7833:
                    ret = "ATC-HZ7833";
                    break;
                case VideoSensorType.sony_fcb_ev7520a:
                    ret = "FCB-EV7520A";
                    break;
                case VideoSensorType.tamron_mp1110m:
                    ret = "MP1110M";
                    break;
                case VideoSensorType.videology_24z21w10x:
                    ret = "24Z21W-10X";
                    break;
                case VideoSensorType.sony_fcb_er8530:
                    ret = "FCB-ER8530";
                    break;
                case VideoSensorType.sony_fcb_er8550:
                    ret = "FCB-ER8550";
                    break;
                case VideoSensorType.sony_fcb_es8230:
                    ret = "FCB-ES8230";
                    break;
                case VideoSensorType.ktnc_atc_hz5533:
                    ret = "ATC-HZ5533";
                    break;
                case VideoSensorType.ktnc_atc_hz5510:
                    // With no board type the same sensor is shown as "ATC-CUSTOM". ParseSensorType
                    // maps both strings back to KTNC_ATC_HZ5510.
                    if (vi.BoardType == BoardInfoBoardType.NONE)
                        ret = "ATC-CUSTOM";
                    else
                        ret = "ATC-HZ5510";
                    break;
                case VideoSensorType.ktnc_atc_hz5512w:
                    ret = "ATC-HZ5512W";
                    break;
                case VideoSensorType.sony_imx386:
                    ret = "IMX386";
                    break;
                case VideoSensorType.omnivision_ov12a10:
                    ret = "OV12A10";
                    break;
                case VideoSensorType.omnivision_ov12a10_dual:
                    ret = "OV12A10_DUAL";
                    break;
                case VideoSensorType.drs_tenum_640:
                    ret = "TENUM-640";
                    break;
                case VideoSensorType.drs_tenum_1280:
                    ret = "TENUM-1280";
                    break;
                case VideoSensorType.sony_fcb_ev9500l:
                    ret = "FCB-EV9500L";
                    break;
                case VideoSensorType.sony_fcb_ev9520l:
                    ret = "FCB-EV9520L";
                    break;
                case VideoSensorType.tamron_mp3010m:
                    ret = "MP3010M";
                    break;
                case VideoSensorType.sony_imx415:
                    ret = "IMX415";
                    break;
                case VideoSensorType.sony_imx675:
                    ret = "IMX675";
                    break;
                case VideoSensorType.alliedvision_alvium_1800c291:
                    ret = "ALVIUM_1800C291";
                    break;
                // A type shown as "None" parses back only to none, so its real identity is lost if
                // this display string is stored and parsed again.
                default:
                    ret = "None";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns false with Type NONE when SensorStr is not among PossibleVals. A string that
        /// passes validation but has no case below still returns true with Type NONE. Comparisons
        /// are case-sensitive. romVersion is nonzero only through the auto-detect strings.
        /// </summary>
        public static bool ParseSensorType(IVideoInput vin, string SensorStr, string PossibleVals, out VideoSensorType Type, out int romVersion)
        {
            // Both out values are set before validation, so they are defined on every return,
            // including the early false.
            Type = VideoSensorType.none;
            romVersion = 0;

            // Validity is decided entirely by PossibleVals. A string that is valid there but
            // matches none of the literals below still returns true, with Type left at none.
            bool res = AttributeValidation.CheckStringPossibleValue(SensorStr, PossibleVals);

            if (res)
            {
                // Each check compares against one literal and returns on the first match. Adding a
                // new type means a new check here, a case in SensorTypeString and cases in both
                // RPC conversions, or the type cannot round-trip.
                if (SensorStr.CompareTo("FCB-EH6300") == 0)
                {
                    Type = VideoSensorType.sony_fcb_eh6300;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EH6500") == 0)
                {
                    Type = VideoSensorType.sony_fcb_eh6500;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EH3150") == 0)
                {
                    Type = VideoSensorType.sony_fcb_eh3150;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EV7100") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ev7100;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EV5500") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ev5500;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EV7500") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ev7500;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EV7520") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ev7520;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EV5300") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ev5300;
                    return res;
                }
                if (SensorStr.CompareTo("DI-SC120R") == 0)
                {
                    Type = VideoSensorType.hitachi_disc120r;
                    return res;
                }
                if (SensorStr.CompareTo("DCC-750") == 0)
                {
                    Type = VideoSensorType.hitachi_dcc750;
                    return res;
                }
                if (SensorStr.CompareTo("DCC-740") == 0)
                {
                    Type = VideoSensorType.hitachi_dcc740;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-MA130") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ma130;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-MA132") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ma132;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-MA133") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ma133;
                    return res;
                }
                if (SensorStr.CompareTo("IMX298") == 0)
                {
                    Type = VideoSensorType.sony_imx298;
                    return res;
                }
                if (SensorStr.CompareTo("DI-SC210") == 0)
                {
                    Type = VideoSensorType.hitachi_disc210;
                    return res;
                }
                if (SensorStr.CompareTo("DI-SC231") == 0)
                {
                    Type = VideoSensorType.hitachi_disc231;
                    return res;
                }
                if (SensorStr.CompareTo("DI-SC231T") == 0)
                {
                    Type = VideoSensorType.hitachi_disc231t;
                    return res;
                }
                if (SensorStr.CompareTo("DI-SC233") == 0)
                {
                    Type = VideoSensorType.hitachi_disc233;
                    return res;
                }
                if (SensorStr.CompareTo("XBC-KZ10") == 0)
                {
                    Type = VideoSensorType.ktnc_xbckz10;
                    return res;
                }
                if (SensorStr.CompareTo("MP1010M") == 0)
                {
                    Type = VideoSensorType.tamron_mp1010m;
                    return res;
                }
                // custom_serial has no string here. A sensor can only get that type from a stored
                // enum name or from auto-detection through ConvertSensorTypeFromRpc.
                if (SensorStr.CompareTo("Custom") == 0)
                {
                    Type = VideoSensorType.custom;
                    return res;
                }
                // The auto-detect strings query the hardware. A failed probe gives Type NONE while
                // the method still returns true.
                if (SensorStr.CompareTo("AutoVisca") == 0)
                {
                    // DetectType contacts the device even for a sensor that is not the boot
                    // sensor. It is static, takes vin's CPU and input directly and bypasses the
                    // boot check in GetStatusFromDestination.
                    Type = DetectType(vin, MediaProviderRpcSensorAutoDetectProtocol.VISCA, out romVersion);
                    return res;
                }
                if (SensorStr.CompareTo("AutoAfp") == 0)
                {
                    Type = DetectType(vin, MediaProviderRpcSensorAutoDetectProtocol.AFP, out romVersion);
                    return res;
                }
                // Matches the display string that SensorTypeString gives this type, not the type's
                // enum name and not the RPC member name.
                if (SensorStr.CompareTo("BOSON-320") == 0)
                {
                    Type = VideoSensorType.boson_320;
                    return res;
                }
                if (SensorStr.CompareTo("KT1080") == 0)
                {
                    Type = VideoSensorType.kt1080;
                    return res;
                }
                if (SensorStr.CompareTo("BOSON-640") == 0)
                {
                    Type = VideoSensorType.boson_640;
                    return res;
                }

                if (SensorStr.CompareTo("BOSON-640-PLUS") == 0)
                {
                    Type = VideoSensorType.boson_640_plus;
                    return res;
                }
                if (SensorStr.CompareTo("ATC-HZ7833") == 0)
                {
                    Type = VideoSensorType.ktnc_atc_hz7833;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EV7520A") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ev7520a;
                    return res;
                }
                if (SensorStr.CompareTo("MP1110M") == 0)
                {
                    Type = VideoSensorType.tamron_mp1110m;
                    return res;
                }
                if (SensorStr.CompareTo("24Z21W-10X") == 0)
                {
                    Type = VideoSensorType.videology_24z21w10x;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-ER8530") == 0)
                {
                    Type = VideoSensorType.sony_fcb_er8530;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-ER8550") == 0)
                {
                    Type = VideoSensorType.sony_fcb_er8550;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-ES8230") == 0)
                {
                    Type = VideoSensorType.sony_fcb_es8230;
                    return res;
                }
                if (SensorStr.CompareTo("ATC-HZ5533") == 0)
                {
                    Type = VideoSensorType.ktnc_atc_hz5533;
                    return res;
                }
                if (SensorStr.CompareTo("ATC-HZ5510") == 0 || SensorStr.CompareTo("ATC-CUSTOM") == 0)
                {
                    Type = VideoSensorType.ktnc_atc_hz5510;
                    return res;
                }
                if (SensorStr.CompareTo("ATC-HZ5512W") == 0)
                {
                    Type = VideoSensorType.ktnc_atc_hz5512w;
                    return res;
                }
                if (SensorStr.CompareTo("IMX386") == 0)
                {
                    Type = VideoSensorType.sony_imx386;
                    return res;
                }
                if (SensorStr.CompareTo("OV12A10") == 0)
                {
                    Type = VideoSensorType.omnivision_ov12a10;
                    return res;
                }
                if (SensorStr.CompareTo("OV12A10_DUAL") == 0)
                {
                    Type = VideoSensorType.omnivision_ov12a10_dual;
                    return res;
                }
                if (SensorStr.CompareTo("TENUM-640") == 0)
                {
                    Type = VideoSensorType.drs_tenum_640;
                    return res;
                }
                if (SensorStr.CompareTo("TENUM-1280") == 0)
                {
                    Type = VideoSensorType.drs_tenum_1280;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EV9500L") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ev9500l;
                    return res;
                }
                if (SensorStr.CompareTo("FCB-EV9520L") == 0)
                {
                    Type = VideoSensorType.sony_fcb_ev9520l;
                    return res;
                }
                if (SensorStr.CompareTo("MP3010M") == 0)
                {
                    Type = VideoSensorType.tamron_mp3010m;
                    return res;
                }
                if (SensorStr.CompareTo("IMX415") == 0)
                {
                    Type = VideoSensorType.sony_imx415;
                    return res;
                }
                if (SensorStr.CompareTo("IMX675") == 0)
                {
                    Type = VideoSensorType.sony_imx675;
                    return res;
                }
                if (SensorStr.CompareTo("ALVIUM_1800C291") == 0)
                {
                    Type = VideoSensorType.alliedvision_alvium_1800c291;
                    return res;
                }
            }

            return res;
        }

        /// <summary>
        /// Asks the input which sensor answers on the given protocol. The reply packs the RPC
        /// sensor type in the upper 16 bits and the ROM version in the lower 16: 0x00070102 gives
        /// type 7 and ROM version 0x0102 (258). Any failure, including a missing reply key, gives
        /// NONE with romVersion 0.
        /// </summary>
        internal static VideoSensorType DetectType(IVideoInput vin, MediaProviderRpcSensorAutoDetectProtocol proto, out int romVersion)
        {
            // Assigned on both the success path and the exception path before the return.
            VideoSensorType sensor;
            romVersion = 0;

            // The protocol travels as an int, which GetStatusFromDestinationInternal sends as the
            // request value. The same key carries the answer back.
            var eventArgs = new Dictionary <MediaProviderRpcSensorConfig, object>
            {
                { MediaProviderRpcSensorConfig.AUTO_DETECT_TYPE, (int)proto }
            };

            try
            {
                // Any exception here, including one caused by a null vin, is caught below and
                // reported as none with romVersion 0.
                GetStatusFromDestinationInternal(vin.RemoteCpu, vin.BoardInput, eventArgs);

                // Convert.ToUInt32 throws on a negative or non-numeric reply value, and the catch
                // below turns that into none as well.
                System.UInt32 u32 = Convert.ToUInt32(eventArgs[MediaProviderRpcSensorConfig.AUTO_DETECT_TYPE]);
                System.UInt32 u32MSWord = (u32 >> 16);
                MediaProviderRpcSensorType rpcSensorType = (MediaProviderRpcSensorType)u32MSWord;

                // Logged at debug level before the mapping, so an RPC type that has no mapping
                // still shows up in the trace by its RPC name.
                IonLogger.GetInstance().Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_DEBUG, $"SensorType {rpcSensorType}");

                // An RPC type with no mapping becomes NONE here without raising.
                sensor = ConvertSensorTypeFromRpc(rpcSensorType);

                // Get rom version
                romVersion = (int)u32 & 0x0000FFFF;
            }
            catch (Exception ex)
            {
                // The full exception text is logged at debug level under the "ParseSensorType"
                // tag, because this method is reached through that parser.
                IonLogger.GetInstance().Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_DEBUG, $"ParseSensorType {proto} ex: {ex.ToString()}");
                sensor = VideoSensorType.none;
            }

            return sensor;
        }
        #endregion [ Sensor Detection ]

        /// <summary>
        /// VideoSensorBase initialization. To be called after creation and
        /// and after having set UniqueId.
        /// </summary>
        public void Initialize()
        {
            //Main Zoom Level
            if (BootLastZoomLevel)
            {
                // int.MaxValue means "keep the zoom the sensor already has": the ZoomLevel and
                // DigitalZoomLevel handlers send nothing while it is set. The digital zoom stays
                // at 0 in this case.
                m_CurrentZoom = int.MaxValue;
            }
            else
            {
                // Reading BootDigitalZoomLevel can write 0 back to configuration when digital zoom
                // is disabled, so Initialize can change stored data as a side effect.
                m_CurrentZoom = BootZoomLevel;
                m_CurrentDigitalZoom = BootDigitalZoomLevel;
            }

            //Focus
            m_CurrentFocus = BootFocusLevel;

            //Iris
            m_CurrentIris = BootIrisLevel;

            // GetProperty works on the runtime type, so the handlers read the overridden
            // properties of derived sensors.
            Type thisType = this.GetType();

            // Keys are the property names looked up in the incoming PropertyNameList.
            // Dictionary.Add throws on a duplicate key, so Initialize runs once per instance and
            // cannot follow MinimalInitialize.
            m_SetConfigHandlers.Add("Create", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.CREATE, SetAction = CreateSensorSetConfigInsert });
            // The Delete handler queues SENSOR_SELECT with value 0, so the DELETE id given here is
            // carried in the table but never sent.
            m_SetConfigHandlers.Add("Delete", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.DELETE, SetAction = DeleteSensorSetConfigInsert });
            // SensorFormatSetConfigInsert chooses between SensorFormat and SensorFormatInternal by
            // board type itself, so no PropInfo is needed.
            m_SetConfigHandlers.Add("SensorFormat", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.SENSOR_FORMAT, SetAction = SensorFormatSetConfigInsert });
            // SensorMaster goes through the dedupe cache. Sending the same mode twice puts it on
            // the wire once, until CacheCommandClear forgets the recorded value.
            m_SetConfigHandlers.Add("SensorMaster", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.SENSOR_MASTER, SetAction = SensorMasterSetConfigInsert });
            // Entries with DefaultSetConfigInsert read their value through PropInfo and send it
            // unsigned under PropEnum. GetProperty gives null when the runtime type has no such
            // property; the handler then throws on use, and SetConfigToDestination logs and skips
            // that one entry.
            m_SetConfigHandlers.Add("Brightness", new SetConfigActionData { PropInfo = thisType.GetProperty("Brightness"),
                    PropEnum = MediaProviderRpcSensorConfig.BRIGHTNESS, SetAction = DefaultSetConfigInsert });
            // Mirror is sent as one of four mode numbers chosen from its stored string, so the
            // handler reads the property itself and needs no PropInfo.
            m_SetConfigHandlers.Add("Mirror", new SetConfigActionData {  PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.MIRROR, SetAction = MirrorSetConfigInsert });
            // Bool entries send 1 for true and 0 for false on every request. They are not
            // deduplicated, unlike AutoFocus further down.
            m_SetConfigHandlers.Add("SlowShutter", new SetConfigActionData { PropInfo = thisType.GetProperty("SlowShutter"),
                    PropEnum = MediaProviderRpcSensorConfig.SLOW_SHUTTER, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("SlowShutterFrAdjust", new SetConfigActionData { PropInfo = thisType.GetProperty("SlowShutterFrAdjust"),
                    PropEnum = MediaProviderRpcSensorConfig.SLOW_SHUTTER_FR_ADJUST, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("Sharpness", new SetConfigActionData { PropInfo = thisType.GetProperty("Sharpness"),
                    PropEnum = MediaProviderRpcSensorConfig.SHARPNESS, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("DetailEnhancement", new SetConfigActionData { PropInfo = thisType.GetProperty("DetailEnhancement"),
                    PropEnum = MediaProviderRpcSensorConfig.DETAIL_ENHAN, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("BrightnessSupression", new SetConfigActionData { PropInfo = thisType.GetProperty("BrightnessSupression"),
                    PropEnum = MediaProviderRpcSensorConfig.BRIGHTNESS_SUPRESSION, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("DayNight", new SetConfigActionData { PropInfo = thisType.GetProperty("DayNight"),
                    PropEnum = MediaProviderRpcSensorConfig.DAY_NIGHT, SetAction = DefaultBoolSetConfigInsert });
            // The two day/night gains use separate ids and are sent unsigned. A negative stored
            // value throws in Convert.ToUInt32, and only that entry is dropped from the batch.
            m_SetConfigHandlers.Add("DayNightGain1", new SetConfigActionData { PropInfo = thisType.GetProperty("DayNightGain1"), PropEnum = MediaProviderRpcSensorConfig.DAY_NIGHT_GAIN1, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("DayNightGain2", new SetConfigActionData { PropInfo = thisType.GetProperty("DayNightGain2"), PropEnum = MediaProviderRpcSensorConfig.DAY_NIGHT_GAIN2, SetAction = DefaultSetConfigInsert });
            // Reads the in-memory ZoomLevel (the current position), not the stored boot value
            // under the same configuration key.
            m_SetConfigHandlers.Add("ZoomLevel", new SetConfigActionData { PropInfo = thisType.GetProperty("ZoomLevel"),
                    PropEnum = MediaProviderRpcSensorConfig.ZOOM_LEVEL, SetAction = DefaultZoomSetConfigInsert });
            // Deduplicated through the AUTOMATIC_EXPOSURE cache entry, which
            // SendCommandsToDestination and its GotoIris path also update. A mode set by either
            // path can therefore suppress the same mode from the other.
            m_SetConfigHandlers.Add("AutomaticExposure", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.AUTOMATIC_EXPOSURE, SetAction = AutoExposureSetConfigInsert });
            m_SetConfigHandlers.Add("AutoICR", new SetConfigActionData { PropInfo = thisType.GetProperty("AutoICR"),
                    PropEnum = MediaProviderRpcSensorConfig.AUTO_ICR, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("ICR", new SetConfigActionData { PropInfo = thisType.GetProperty("ICR"),
                    PropEnum = MediaProviderRpcSensorConfig.ICR, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("AutoICRThresholdLevel", new SetConfigActionData { PropInfo = thisType.GetProperty("AutoICRThresholdLevel"),
                    PropEnum = MediaProviderRpcSensorConfig.AUTO_ICR_THRESHOLD, SetAction = DefaultSetConfigInsert });
            // Deduplicated: the value goes out only when it differs from the last AUTO_FOCUS value
            // queued through CacheCommandIfNotEqual.
            m_SetConfigHandlers.Add("AutoFocus", new SetConfigActionData { PropInfo = thisType.GetProperty("AutoFocus"),
                    PropEnum = MediaProviderRpcSensorConfig.AUTO_FOCUS, SetAction = DefaultBoolCachedSetConfigInsert });
            m_SetConfigHandlers.Add("SpotFocus", new SetConfigActionData { PropInfo = thisType.GetProperty("SpotFocus"),
                    PropEnum = MediaProviderRpcSensorConfig.SPOT_FOCUS, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("SpotFocusOsd", new SetConfigActionData { PropInfo = thisType.GetProperty("SpotFocusOsd"),
                    PropEnum = MediaProviderRpcSensorConfig.SPOT_FOCUS_OSD, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("SpotFocusArea", new SetConfigActionData { PropInfo = thisType.GetProperty("SpotFocusArea"),
                    PropEnum = MediaProviderRpcSensorConfig.SPOT_FOCUS_AREA, SetAction = SpotFocusAreaSetConfigInsert });
            // White balance is mapped from a name compared ignoring case; the handler reads
            // WhiteBalance itself.
            m_SetConfigHandlers.Add("WhiteBalance", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.WHITE_BALANCE, SetAction = WhiteBalanceSetConfigInsert });
            // The FocusLevel name sends the in-memory focus position, not BootFocusLevel, and
            // sends it only while AutoFocus reads false.
            m_SetConfigHandlers.Add("FocusLevel", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.FOCUS_LEVEL, SetAction = FocusLevelSetConfigInsert });
            // IrisLevel, ShutterSpeed, GainLevel, BrightLevel, ExposureTime, AgcLimit and
            // GainLimit all go through ManualExposureSetConfigInsert. It switches on PropEnum, so
            // the id given here selects the branch, and the current exposure mode may leave the
            // value unsent.
            m_SetConfigHandlers.Add("IrisLevel", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.IRIS_LEVEL, SetAction = ManualExposureSetConfigInsert });
            m_SetConfigHandlers.Add("ShutterSpeed", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.SHUTTER_SPEED, SetAction = ManualExposureSetConfigInsert });
            m_SetConfigHandlers.Add("GainLevel", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.GAIN_LEVEL, SetAction = ManualExposureSetConfigInsert });
            m_SetConfigHandlers.Add("BrightLevel", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.BRIGHT, SetAction = ManualExposureSetConfigInsert });
            m_SetConfigHandlers.Add("WideDynamicRange", new SetConfigActionData { PropInfo = thisType.GetProperty("WideDynamicRange"),
                    PropEnum = MediaProviderRpcSensorConfig.WIDE_DYNAMIC_RANGE, SetAction = WideDynamicRangeSetConfigInsert });
            // Reset queues RESET with value 0 whenever its name arrives; no property is read.
            m_SetConfigHandlers.Add("Reset", new SetConfigActionData { PropInfo = null, PropEnum = MediaProviderRpcSensorConfig.RESET, SetAction = ResetConfigInsert });
            // Only the enable flag is sent here. DigitalZoomSetConfigInsert also reads this flag
            // before it sends a level.
            m_SetConfigHandlers.Add("DigitalZoomEnable", new SetConfigActionData { PropInfo = thisType.GetProperty("DigitalZoomEnable"),
                    PropEnum = MediaProviderRpcSensorConfig.DIGITAL_ZOOM_ENABLE, SetAction = DefaultBoolSetConfigInsert });
            // The level handler reads DigitalZoomLevel, DigitalZoomEnable and ZoomLevel directly,
            // so a change to any of them affects whether the level is sent.
            m_SetConfigHandlers.Add("DigitalZoomLevel", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL, SetAction = DigitalZoomSetConfigInsert });
            m_SetConfigHandlers.Add("ImageStabilization", new SetConfigActionData { PropInfo = thisType.GetProperty("ImageStabilization"),
                    PropEnum = MediaProviderRpcSensorConfig.IMAGE_STABILIZATION, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("ImageStabilizationLevel", new SetConfigActionData { PropInfo = thisType.GetProperty("ImageStabilizationLevel"),
                    PropEnum = MediaProviderRpcSensorConfig.IMAGE_STABILIZATION_LEVEL, SetAction = ImageStabilizationLevelSetConfigInsert });
            // Defog reads the value stored under "Defog_1" and maps a numbered and a named
            // spelling to each level.
            m_SetConfigHandlers.Add("Defog", new SetConfigActionData
            {
                PropInfo = thisType.GetProperty("Defog"),
                PropEnum = MediaProviderRpcSensorConfig.DEFOG_LEVEL,
                SetAction = DefogSetConfigInsert
            });
            m_SetConfigHandlers.Add("WDBrightLevel", new SetConfigActionData { PropInfo = thisType.GetProperty("WDBrightLevel"),
                    PropEnum = MediaProviderRpcSensorConfig.WD_BRIGHT_LEVEL, SetAction =  DefaultSetConfigInsert});
            m_SetConfigHandlers.Add("WDBrightCompensation", new SetConfigActionData { PropInfo = thisType.GetProperty("WDBrightCompensation"),
                    PropEnum = MediaProviderRpcSensorConfig.WD_BRIGHT_COMPENSATION, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("WDBrightCompensationLevel", new SetConfigActionData {PropInfo = thisType.GetProperty("WDBrightCompensationLevel"),
                    PropEnum = MediaProviderRpcSensorConfig.WD_BRIGHT_COMPENSATION_LEVEL, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("NoiseReduction", new SetConfigActionData { PropInfo = thisType.GetProperty("NoiseReduction"),
                    PropEnum = MediaProviderRpcSensorConfig.NOISE_REDUCTION, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("NoiseReductionIndependent2d3d", new SetConfigActionData { PropInfo = thisType.GetProperty("NoiseReductionIndependent2d3d"),
                    PropEnum = MediaProviderRpcSensorConfig.NOISE_REDUCTION_IND_2D3D, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("NoiseReduction2d", new SetConfigActionData { PropInfo = thisType.GetProperty("NoiseReduction2d"),
                    PropEnum = MediaProviderRpcSensorConfig.NOISE_REDUCTION_2D, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("NoiseReduction3d", new SetConfigActionData { PropInfo = thisType.GetProperty("NoiseReduction3d"),
                    PropEnum = MediaProviderRpcSensorConfig.NOISE_REDUCTION_3D, SetAction = DefaultSetConfigInsert });

            m_SetConfigHandlers.Add("HighlightCorrectionLevel", new SetConfigActionData { PropInfo = thisType.GetProperty("HighlightCorrectionLevel"),
                    PropEnum = MediaProviderRpcSensorConfig.HLC_LEVEL, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("HighlightCorrectionMaskLevel", new SetConfigActionData { PropInfo = thisType.GetProperty("HighlightCorrectionMaskLevel"),
                    PropEnum = MediaProviderRpcSensorConfig.HLC_MASK_LEVEL, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("Exposure", new SetConfigActionData { PropInfo = thisType.GetProperty("Exposure"),
                    PropEnum = MediaProviderRpcSensorConfig.EXPOSURE, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("ExposureTime", new SetConfigActionData { PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.EXPOSURE_TIME, SetAction = ManualExposureSetConfigInsert });
            m_SetConfigHandlers.Add("HighSensitivity", new SetConfigActionData { PropInfo = thisType.GetProperty("HighSensitivity"),
                    PropEnum = MediaProviderRpcSensorConfig.HIGH_SENSITIVITY, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("WbRGain", new SetConfigActionData { PropInfo = thisType.GetProperty("WbRGain"),
                    PropEnum = MediaProviderRpcSensorConfig.WB_R_GAIN, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("WbBGain", new SetConfigActionData { PropInfo = thisType.GetProperty("WbBGain"),
                    PropEnum = MediaProviderRpcSensorConfig.WB_B_GAIN, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("Saturation", new SetConfigActionData { PropInfo = thisType.GetProperty("Saturation"),
                    PropEnum = MediaProviderRpcSensorConfig.SATURATION, SetAction = DefaultSetConfigInsert });
            // Hue uses the signed insert, so a negative hue is sent instead of throwing as the
            // unsigned path would.
            m_SetConfigHandlers.Add("Hue", new SetConfigActionData { PropInfo = thisType.GetProperty("Hue"),
                    PropEnum = MediaProviderRpcSensorConfig.HUE, SetAction = DefaultSignedSetConfigInsert });
            m_SetConfigHandlers.Add("Contrast", new SetConfigActionData { PropInfo = thisType.GetProperty("Contrast"),
                    PropEnum = MediaProviderRpcSensorConfig.CONTRAST, SetAction = DefaultSetConfigInsert });
            // The lens type string maps to MANUAL or AUTO_DC; the handler does not use the
            // reflected value.
            m_SetConfigHandlers.Add("LensType", new SetConfigActionData { PropInfo = thisType.GetProperty("LensType"),
                    PropEnum = MediaProviderRpcSensorConfig.LENS_TYPE, SetAction = LensTypeConfigInsert });
            // "AgcLimit" and "GainLimit" both resolve to GAIN_LIMIT through
            // ManualExposureSetConfigInsert. That method picks GainLimit or AgcLimit by the
            // supported features, not by which name arrived.
            m_SetConfigHandlers.Add("AgcLimit", new SetConfigActionData { PropInfo = thisType.GetProperty("AgcLimit"),
                    PropEnum = MediaProviderRpcSensorConfig.GAIN_LIMIT, SetAction = ManualExposureSetConfigInsert });
            m_SetConfigHandlers.Add("CoarseIntegTime", new SetConfigActionData { PropInfo = thisType.GetProperty("CoarseIntegTime"),
                    PropEnum = MediaProviderRpcSensorConfig.COARSE_INTEG_TIME, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("AnalogGain", new SetConfigActionData { PropInfo = thisType.GetProperty("AnalogGain"),
                    PropEnum = MediaProviderRpcSensorConfig.ANALOG_GAIN, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("DigitalGain", new SetConfigActionData { PropInfo = thisType.GetProperty("DigitalGain"),
                    PropEnum = MediaProviderRpcSensorConfig.DIGITAL_GAIN, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("ColorGain", new SetConfigActionData { PropInfo = thisType.GetProperty("ColorGain"),
                    PropEnum = MediaProviderRpcSensorConfig.COLOR_GAIN, SetAction = DefaultSetConfigInsert });
            // Color table names are compared exactly. The handler reads ColorLut itself and falls
            // back to WHITEHOT.
            m_SetConfigHandlers.Add("ColorLut", new SetConfigActionData { PropInfo = thisType.GetProperty("ColorLut"),
                    PropEnum = MediaProviderRpcSensorConfig.COLOR_LUT, SetAction = ColorLutSetConfigInsert });
            m_SetConfigHandlers.Add("IceEnable", new SetConfigActionData { PropInfo = thisType.GetProperty("IceEnable"),
                    PropEnum = MediaProviderRpcSensorConfig.ICE_ENABLE, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("IceStrength", new SetConfigActionData { PropInfo = thisType.GetProperty("IceStrength"),
                    PropEnum = MediaProviderRpcSensorConfig.ICE_STRENGTH, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("AutoCalibrationEnable", new SetConfigActionData { PropInfo = thisType.GetProperty("AutoCalibrationEnable"),
                    PropEnum = MediaProviderRpcSensorConfig.AUTOMATIC_CALIBRATION_ENABLE, SetAction = DefaultBoolSetConfigInsert });
            // The shutter state is open unless the stored string is exactly "close".
            m_SetConfigHandlers.Add("ShutterState", new SetConfigActionData {  PropInfo = thisType.GetProperty("ShutterState"),
                    PropEnum = MediaProviderRpcSensorConfig.SHUTTER_STATE, SetAction = ShutterStateSetConfigInsert });
            m_SetConfigHandlers.Add("FrameAverager", new SetConfigActionData { PropInfo = thisType.GetProperty("FrameAverager"),
                    PropEnum = MediaProviderRpcSensorConfig.FRAME_AVERAGER, SetAction = DefaultBoolSetConfigInsert });
            // Day/night mode is mapped from "day" or "night"; anything else sends DAY.
            m_SetConfigHandlers.Add("DayNightMode", new SetConfigActionData { PropInfo = thisType.GetProperty("DayNightMode"),
                    PropEnum = MediaProviderRpcSensorConfig.DAY_NIGHT_MODE, SetAction = DayNightModeSetConfigInsert });
            // Registered with a null PropInfo, unlike "AgcLimit". The handler does not use
            // PropInfo for GAIN_LIMIT, so the two entries behave the same.
            m_SetConfigHandlers.Add("GainLimit", new SetConfigActionData {  PropInfo = null,
                    PropEnum = MediaProviderRpcSensorConfig.GAIN_LIMIT, SetAction = ManualExposureSetConfigInsert});
            m_SetConfigHandlers.Add("BacklightCompensation", new SetConfigActionData { PropInfo = thisType.GetProperty("BacklightCompensation"),
                    PropEnum = MediaProviderRpcSensorConfig.BACKLIGHT_COMPENSATION, SetAction = DefaultBoolSetConfigInsert });
            m_SetConfigHandlers.Add("MaxAnalogGain", new SetConfigActionData { PropInfo = thisType.GetProperty("MaxAnalogGain"), PropEnum = MediaProviderRpcSensorConfig.MAX_ANALOG_GAIN, SetAction = DefaultSetConfigInsert });
            m_SetConfigHandlers.Add("BlackLevel", new SetConfigActionData {  PropInfo = thisType.GetProperty("BlackLevel"),
                    PropEnum = MediaProviderRpcSensorConfig.BLACK_LEVEL, SetAction = DefaultSetConfigInsert});
            // The handler derives its value from AutoICR and ICR itself. PropInfo is unused.
            m_SetConfigHandlers.Add("KtncICR", new SetConfigActionData { PropInfo = thisType.GetProperty("ICR"),
                    PropEnum = MediaProviderRpcSensorConfig.KTNC_ICR, SetAction = KtncIcrSetConfigInsert });
            // Sends the rate computed by the video input, or SlowCapRate when one is set.
            m_SetConfigHandlers.Add("ManagedCaptureRate", new SetConfigActionData { PropInfo = thisType.GetProperty("CaptureRateInternal"),
                    PropEnum = MediaProviderRpcSensorConfig.CAPTURE_RATE, SetAction = CaptureRateSetConfigInsert });
            // Sends the stored boost gain. SendCommandsToDestination can also send
            // BOOST_GAIN_LEVEL directly, without storing the value.
            m_SetConfigHandlers.Add("BoostGainLevel", new SetConfigActionData { PropInfo = thisType.GetProperty("BoostGainLevel"), PropEnum = MediaProviderRpcSensorConfig.BOOST_GAIN_LEVEL, SetAction = DefaultSetConfigInsert });

            // The mode string is read through PropInfo and mapped to OFF or FAST before sending.
            m_SetConfigHandlers.Add("NoiseReductionMode", new SetConfigActionData { PropInfo = thisType.GetProperty("NoiseReductionMode"),
                    PropEnum = MediaProviderRpcSensorConfig.NOISE_REDUCTION_MODE, SetAction = NoiseReductionModeInsert });
            // The anti-banding string maps to OFF, 50 Hz, 60 Hz or, for anything else, AUTO.
            m_SetConfigHandlers.Add("AntiBandingMode", new SetConfigActionData { PropInfo = thisType.GetProperty("AntiBandingMode"),
                    PropEnum = MediaProviderRpcSensorConfig.ANTI_BANDING_MODE, SetAction = AntiBandingModeInsert });
            m_SetConfigHandlers.Add("RegionOfInterestEnable", new SetConfigActionData { PropInfo = thisType.GetProperty("RegionOfInterestEnable"),
                    PropEnum = MediaProviderRpcSensorConfig.REGION_OF_INTEREST_EN, SetAction = DefaultBoolSetConfigInsert });
            // X and Y share one handler that always queues both offsets, X first, so either name
            // sends the pair.
            m_SetConfigHandlers.Add("RegionOfInterestOffsetX", new SetConfigActionData
            {
                PropInfo = thisType.GetProperty("RegionOfInterestOffsetX"),
                PropEnum = MediaProviderRpcSensorConfig.REGION_OF_INTEREST_OFFSET,
                SetAction = RegionOfInterestOffsetSetConfigInsert
            });
            m_SetConfigHandlers.Add("RegionOfInterestOffsetY", new SetConfigActionData
            {
                PropInfo = thisType.GetProperty("RegionOfInterestOffsetY"),
                PropEnum = MediaProviderRpcSensorConfig.REGION_OF_INTEREST_OFFSET,
                SetAction = RegionOfInterestOffsetSetConfigInsert
            });
            // Uses the signed insert, so a negative compensation is sent as it is instead of being
            // rejected.
            m_SetConfigHandlers.Add("AEExposureCompensation", new SetConfigActionData
            {
                PropInfo = thisType.GetProperty("AEExposureCompensation"),
                PropEnum = MediaProviderRpcSensorConfig.AE_EXPOSUTE_COMPENSATION,
                SetAction = DefaultSignedSetConfigInsert
            });
            // Tonemap mode names are compared ignoring case; the handler reads TonemapMode itself.
            m_SetConfigHandlers.Add("TonemapMode", new SetConfigActionData
            {
                PropInfo = thisType.GetProperty("TonemapMode"),
                PropEnum = MediaProviderRpcSensorConfig.TONEMAP_MODE,
                SetAction = TonemapModeSetConfigInsert
            });
            // The curve is read from the TonemapCurve property, which derived sensors may override
            // to supply their own points.
            m_SetConfigHandlers.Add("TonemapCurve", new SetConfigActionData
            {
                PropInfo = thisType.GetProperty("TonemapCurve"),
                PropEnum = MediaProviderRpcSensorConfig.TONEMAP_CURVE,
                SetAction = TonemapCurveSetConfigInsert
            });

        }

        /// <summary>
        /// Registers only Create and Delete, so SetConfigToDestination ignores every other property
        /// name for this sensor. Use instead of Initialize, not alongside it.
        /// </summary>
        public void MinimalInitialize()
        {
            m_SetConfigHandlers.Add("Create", new SetConfigActionData
            {
                PropInfo = null,
                PropEnum = MediaProviderRpcSensorConfig.CREATE,
                SetAction = CreateSensorSetConfigInsert
            });
            m_SetConfigHandlers.Add("Delete", new SetConfigActionData
            {
                PropInfo = null,
                PropEnum = MediaProviderRpcSensorConfig.DELETE,
                SetAction = DeleteSensorSetConfigInsert
            });

        }

        /// <summary>
        /// Needs to be set before any gain-limit name is applied. ManualExposureSetConfigInsert
        /// reads these flags on every call instead of copying them, so a later change takes effect
        /// on the next request.
        /// </summary>
        public ImagingFeatures SupportedImagingFeatures
        {
            get { return m_ImagingFeatures; }
            set { m_ImagingFeatures = value; }
        }

        /// <summary>
        /// VideoSensorBase de-initialization. To be called before deletion.
        /// To be used to stop timers and perform specific cleanups.
        /// </summary>
        public void Shutdown()
        {
            // Closes the event without clearing the field, so no move command may be issued after
            // Shutdown: the ?.Set() calls would reach a closed handle.
            UpdateTransparentSerial(false);
            // The handle is closed but the field still holds it, and PositionChangeEvent keeps
            // returning the closed object to any holder.
            m_SensorMovingEvent?.Close();
        }


        /// <summary>
        /// Non-boot sensors are reported undetected and return true without touching the device. On
        /// boards other than CORE2 the device reports detection, and an undetected or failing
        /// sensor is demoted to non-boot, which turns later Set/Get calls into no-ops. CORE2 boards
        /// are taken as detected without asking. Returns false only when an exception occurred.
        /// </summary>
        public bool CreateSensor()
        {
            // Stays true unless an exception occurs. A sensor that is not detected still returns
            // true, after having been demoted.
            bool ret = true;

            if (!m_IsBootSensor)
            {
                m_SensorDetected = false;
                return ret;
            }

            try
            {
                // "Create" matches only the Create handler, so this batch carries just the
                // SENSOR_SETUP entry.
                PropertyNameList item = new PropertyNameList();
                item.AddPropertyName("Create");

                // Runs while m_IsBootSensor is still true, so the setup batch goes out before
                // detection is checked and before any demotion.
                SetConfigToDestination(item);

                // The board family comes from the referenced input's board id here, not from the
                // m_BoardId read at construction, although both come from the same input.
                if (BoardInfoWrapper.GetBoardFamily(ReferencedVideoInput().BoardId) != BoardInfoBoardFamily.CORE2)
                {
                    // The request value is null, so 0 goes out with DETECTION_STATUS. The reply
                    // sets m_SensorDetected inside GetStatusFromDestination before the check below
                    // reads it.
                    GetStatusFromDestination(new Dictionary<MediaProviderRpcSensorConfig, object> { { MediaProviderRpcSensorConfig.DETECTION_STATUS, null } } );

                    if (!m_SensorDetected)
                    {
                        m_IsBootSensor = false;
                    }
                }
                else
                {
                    // Taken as detected without a status read, so IsAlive then depends only on the
                    // last PING reply.
                    m_SensorDetected = true;
                }
            }
            catch (Exception ex)
            {
                // The full exception is logged as a warning; the caller sees only the false
                // return.
                ms_Logger.Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_WARNING, ex.ToString());
                ret = false;
                m_IsBootSensor = false;
            }

            return ret;
        }

        /// <summary>
        /// Sends the delete as a one-name batch through SetConfigToDestination, so it takes the
        /// same boot and internal-input checks as any other property.
        /// </summary>
        public void DeleteSensor()
        {
            // Only a boot sensor sends the delete, as SENSOR_SELECT 0. The detected flag is
            // cleared either way.
            if (m_IsBootSensor)
            {
                PropertyNameList names = new PropertyNameList();
                names.AddPropertyName("Delete");
                SetConfigToDestination(names);
            }
            m_SensorDetected = false;
        }

        /// <summary>
        /// Raises the next free id above an id already in use and never lowers it. With s_Id at 3,
        /// a call with 7 makes it 8, and a call with 2 changes nothing.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_LockObject)
            {
                if (NewMaxUniqId >= s_Id)
                    s_Id = NewMaxUniqId + 1;
            }
        }

        #region [ Property Helpers - Bool, Unsigned, Signed Insertions ]

        /// <summary>
        /// Convert.ToUInt32 throws on a negative value. SetConfigToDestination logs that and drops
        /// only this property.
        /// </summary>
        private void DefaultSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            // propNameList[propString] gives null when the name was not requested. Every handler
            // makes this test and queues nothing when it fails.
            if (propNameList[propString] != null)
            {
                // The property is read by reflection on this instance, so a derived sensor's
                // override supplies the value.
                configList.Insert(Convert.ToUInt32(propInfo.GetValue(this, null)), (uint)prop);
            }
        }

        /// <summary>
        /// Signed variant for properties that can be negative, such as Hue and
        /// AEExposureCompensation.
        /// </summary>
        private void DefaultSignedSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Convert.ToInt32 keeps negative values, and the int overload of Insert is used
                // instead of the uint one.
                configList.Insert(Convert.ToInt32(propInfo.GetValue(this, null)), (uint)prop);
            }
        }

        /// <summary>
        /// Converts the reflected value with Convert.ToBoolean, which also accepts a numeric value
        /// and treats any nonzero number as true.
        /// </summary>
        private void DefaultBoolSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                bool val = Convert.ToBoolean(propInfo.GetValue(this, null));
                configList.Insert(val ? 1u : 0, (uint)prop);
            }
        }

        /// <summary>
        /// Same reading as DefaultBoolSetConfigInsert, but the value goes through the dedupe cache
        /// instead of straight into the list.
        /// </summary>
        private void DefaultBoolCachedSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                bool val = Convert.ToBoolean(propInfo.GetValue(this, null));

                // Example: with AutoFocus true and 1 already recorded as the last AUTO_FOCUS
                // queued, nothing is added to this batch.
                CacheCommandIfNotEqual((uint)prop, val ? 1u : 0, configList);
            }
        }

        /// <summary>
        /// Sends the in-memory zoom position. A value set by GotoPosition's ZoomLevel path is
        /// already in 0..100.
        /// </summary>
        private void DefaultZoomSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            // Skips the int.MaxValue "keep current zoom" marker set by Initialize.
            if ((propNameList[propString] != null) && (Convert.ToInt32(propInfo.GetValue(this, null)) != int.MaxValue))
            {
                // The event is set as soon as the zoom is queued, before DoConfigureSensor runs,
                // so it is set even if the call then fails.
                m_SensorMovingEvent?.Set();
                //Insert the zoom Level Value, need not convert to string.
                configList.Insert(Convert.ToUInt32(propInfo.GetValue(this, null)), (uint)prop);
            }
        }

        /// <summary>
        /// Builds the setup word from the current SensorType and NoSensorControl values, so both
        /// have to be right in configuration before CreateSensor runs.
        /// </summary>
        private void CreateSensorSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Packs the SENSOR_SETUP value: the RPC sensor type in the low 24 bits, and bit 24
                // set when NoSensorControl is true. Type 0x21 with NoSensorControl gives
                // 0x01000021. Any type bits above bit 23 are dropped. The entry is sent under
                // SENSOR_SETUP, not CREATE.
                uint sensorTypeLsb = (uint)ConvertSensorTypeToRpc(this.SensorType);
                sensorTypeLsb = sensorTypeLsb & 0xFFFFFF;
                uint capDevice = 0;

                // NoSensorControl reads false when the entry is missing, which leaves bit 24
                // clear.
                if (NoSensorControl == true)
                {
                    capDevice = 0x01000000;
                }
                // The two parts cannot overlap, because the type was masked to its low 24 bits
                // above.
                uint FourByteVariant = capDevice | sensorTypeLsb;
                configList.Insert(FourByteVariant, (uint)MediaProviderRpcSensorConfig.SENSOR_SETUP);
            }
        }

        /// <summary>
        /// Public so owners can raise the same event that GetStatusFromDestination raises. force is
        /// passed on unchanged and defaults to false.
        /// </summary>
        public void FireConfigurationUpdated(List<string> propertyNames, bool force = false)
        {
            // With no subscribers the null-conditional call does nothing.
            ConfigurationUpdated?.Invoke(propertyNames, force);
        }

        private void DeleteSensorSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Sent under SENSOR_SELECT with value 0, not under the DELETE id in prop, which
                // this handler ignores.
                configList.Insert(0, (uint)MediaProviderRpcSensorConfig.SENSOR_SELECT);
            }
        }

        /// <summary>
        /// Maps the chosen format string to an RPC format number. Both the board query and the
        /// property read happen before the name check below.
        /// </summary>
        private void SensorFormatSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            // Read before the name check, so SensorFormat is read on every SetConfigToDestination
            // call, even when the name is absent.
            string sensorFormat = SensorFormat;
            // MONDELLO2 and MONDELLO_GARMETRA_STIX boards use SensorFormatInternal, which can fall
            // back to a degraded format depending on board health.
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(VIDEO_INPUT_MANAGER_BOARD_ID);

            if (type == BoardInfoBoardType.MONDELLO2 || type == BoardInfoBoardType.MONDELLO_GARMETRA_STIX)
                sensorFormat = SensorFormatInternal;

            // The board query and the format choice above run even when this name is absent and
            // nothing is sent.
            if (propNameList[propString] != null)
            {
                // An unrecognised format string is sent as 720p. Portrait strings such as
                // "2448x3264", "1536x2048" and "3000x4000" are sent as their landscape formats.
                MediaProviderRpcSensorFormat val = MediaProviderRpcSensorFormat.FORMAT_720p;

                // Exact string matches in a fixed chain. "1080p" and "1080p30" are separate
                // formats, so the stored string must carry the rate suffix whenever one is wanted.
                if (sensorFormat.CompareTo("720p") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_720p;
                else if (sensorFormat.CompareTo("720p50") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_720p50;
                else if (sensorFormat.CompareTo("720p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_720p30;
                else if (sensorFormat.CompareTo("720p25") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_720p25;
                else if (sensorFormat.CompareTo("1080p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1080p30;
                else if (sensorFormat.CompareTo("1080p25") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1080p25;
                else if (sensorFormat.CompareTo("1080p") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1080p;
                else if (sensorFormat.CompareTo("1080p50") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1080p50;
                else if (sensorFormat.CompareTo("1080i") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1080i;
                else if (sensorFormat.CompareTo("1080i50") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1080i50;
                else if (sensorFormat.CompareTo("1600x1200p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1600x1200p30;
                else if (sensorFormat.CompareTo("1600x1200p25") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1600x1200p25;
                else if (sensorFormat.CompareTo("2592x1944") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2592x1944;
                else if (sensorFormat.CompareTo("3264x2448") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3264x2448;
                else if (sensorFormat.CompareTo("4128x3096") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_4128x3096;
                else if (sensorFormat.CompareTo("1080p15") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1080p15;
                else if (sensorFormat.CompareTo("2096x1744") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2096x1744;
                else if (sensorFormat.CompareTo("3840x2160") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3840x2160;
                else if (sensorFormat.CompareTo("3840x2160p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3840x2160p30;
                else if (sensorFormat.CompareTo("3840x2160p29") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3840x2160p29;
                else if (sensorFormat.CompareTo("3840x2160p25") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3840x2160p25;
                else if (sensorFormat.CompareTo("3040x2528") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3040x2528;
                else if (sensorFormat.CompareTo("960x720") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_960x720;
                else if (sensorFormat.CompareTo("2048x1536") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2048x1536;
                else if (sensorFormat.CompareTo("2048x1536p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2048x1536p30;
                else if (sensorFormat.CompareTo("2448x3264") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3264x2448;
                else if (sensorFormat.CompareTo("1536x2048") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2048x1536;
                else if (sensorFormat.CompareTo("3000x4000") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_4000x3000;
                else if (sensorFormat.CompareTo("4000x3000") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_4000x3000;
                else if (sensorFormat.CompareTo("4000x3000p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_4000x3000p30;
                else if (sensorFormat.CompareTo("4096x3072p30") == 0)
                {
                    val = MediaProviderRpcSensorFormat.FORMAT_4096x3072p30;
                }
                else if (sensorFormat.CompareTo("3072x3072") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3072x3072;
                else if (sensorFormat.CompareTo("2880x2880") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2880x2880;
                else if (sensorFormat.CompareTo("2448x2448") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2448x2448;
                else if (sensorFormat.CompareTo("2048x2048") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2048x2048;
                else if (sensorFormat.CompareTo("1536x1536") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1536x1536;
                else if (sensorFormat.CompareTo("2096x1936") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2096x1936;
                else if (sensorFormat.CompareTo("1680x1544") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1680x1544;
                else if (sensorFormat.CompareTo("4096x2160p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_4096x2160p30;
                else if (sensorFormat.CompareTo("3840x1440p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_3840x1440p30;
                else if (sensorFormat.CompareTo("1936x1472p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1936x1472p30;
                else if (sensorFormat.CompareTo("1936x1472p60") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1936x1472p60;
                else if (sensorFormat.CompareTo("1408x1056p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1408x1056p30;
                else if (sensorFormat.CompareTo("1408x1056p60") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1408x1056p60;
                else if (sensorFormat.CompareTo("1280x1024p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1280x1024p30;
                else if (sensorFormat.CompareTo("1280x960p30") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1280x960p30;
                else if (sensorFormat.CompareTo("1280x960p60") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1280x960p60;
                else if (sensorFormat.CompareTo("2592x1458") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_2592x1458;
                else if (sensorFormat.CompareTo("1296x972") == 0)
                    val = MediaProviderRpcSensorFormat.FORMAT_1296x972;

                configList.Insert((uint)val, (uint)MediaProviderRpcSensorConfig.SENSOR_FORMAT);
            }
        }


        /// <summary>
        /// Casts the SensorMaster enum to the RPC enum by number, without a lookup table.
        /// </summary>
        private void SensorMasterSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Deduplicated through CacheCommandIfNotEqual. The SensorMasterMode number is sent
                // as the RPC value, so the two enums must keep matching numbers.
                MediaProviderRpcSensorMaster sensorMaster = (MediaProviderRpcSensorMaster)SensorMaster;
                CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.SENSOR_MASTER, (uint)sensorMaster, configList);
            }
        }


        /// <summary>
        /// Maps the stored mirror string to one of four mode numbers and always queues exactly one
        /// MIRROR entry when the name arrives.
        /// </summary>
        private void MirrorSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                uint val = 0;
                // Case-sensitive. Any other string sends 0.
                if (Mirror.CompareTo("none") == 0)
                    val = (uint)MediaProviderRpcSensorMirrorMode.NONE;
                else if (Mirror.CompareTo("horizontal") == 0)
                    val = (uint)MediaProviderRpcSensorMirrorMode.HORIZONTAL;
                else if (Mirror.CompareTo("vertical") == 0)
                    val = (uint)MediaProviderRpcSensorMirrorMode.VERTICAL;
                else if (Mirror.CompareTo("both") == 0)
                    val = (uint)MediaProviderRpcSensorMirrorMode.BOTH;

                configList.Insert(val, (uint)MediaProviderRpcSensorConfig.MIRROR);
            }
        }

        /// <summary>
        /// Sends the stored exposure mode number through the dedupe cache rather than through
        /// AUTO_EXPOSURE_LUT.
        /// </summary>
        private void AutoExposureSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // AutomaticExposure uses Enum.Parse, so an empty or unknown stored name throws
                // here, and SetConfigToDestination drops only this entry.
                var aeMode = AutomaticExposure;
                // The ExposureMode number is sent as is. Elsewhere it is read back as
                // MediaProviderRpcSensorAutomaticExposureMode, so both enums must keep the same
                // numbers. This shares its dedupe entry with the "AutomaticExposure" command in
                // SendCommandsToDestination.
                CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.AUTOMATIC_EXPOSURE, (uint)aeMode, configList);
            }
        }

        /// <summary>
        /// Maps the tonemap mode name to AUTO or MANUAL and queues one TONEMAP_MODE entry.
        /// </summary>
        private void TonemapModeSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-insensitive. Anything other than "manual" sends AUTO.
                var tonemapMode = MediaProviderRpcSensorTonemapMode.AUTO;
                // A missing TonemapMode entry reads as an empty string and ends as AUTO.
                if (string.Compare(TonemapMode, "auto", true) == 0)
                {
                    tonemapMode = MediaProviderRpcSensorTonemapMode.AUTO;
                }
                else if (string.Compare(TonemapMode, "manual", true) == 0)
                {
                    tonemapMode = MediaProviderRpcSensorTonemapMode.MANUAL;
                }
                configList.Insert((uint)tonemapMode, (uint)MediaProviderRpcSensorConfig.TONEMAP_MODE);
            }
        }
        /// <summary>
        /// Sends the curve points as a run of entries under one id. The device sees as many entries
        /// as the array has points.
        /// </summary>
        private void TonemapCurveSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Read through the property, so a derived sensor's override supplies the curve.
                var curve = TonemapCurve;
                // One TONEMAP_CURVE entry per point, in array order. All entries share one
                // identifier, so only their order tells the points apart. Each float goes as its
                // IEEE-754 bit pattern, 1.0f as 0x3F800000. GetBytes and ToUInt32 use the same
                // byte order, so the bits are kept.
                for (int i = 0; i < curve.Length; i++)
                {
                    configList.Insert(BitConverter.ToUInt32(BitConverter.GetBytes(curve[i]), 0), (uint)MediaProviderRpcSensorConfig.TONEMAP_CURVE);
                }
            }
        }

        /// <summary>
        /// Maps the white balance name to an RPC mode and always queues one WHITE_BALANCE entry
        /// when the name arrives.
        /// </summary>
        private void WhiteBalanceSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-insensitive. An unrecognised mode sends AUTO.
                MediaProviderRpcSensorWhiteBalanceMode wbMode = MediaProviderRpcSensorWhiteBalanceMode.AUTO;

                // A missing WhiteBalance entry reads as an empty string and also sends AUTO.
                if (string.Compare(WhiteBalance, "auto", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.AUTO;
                }
                else if (string.Compare(WhiteBalance, "indoor", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.INDOOR;
                }
                else if (string.Compare(WhiteBalance, "outdoor", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.OUTDOOR;
                }
                else if (string.Compare(WhiteBalance, "outdoorauto", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.OUTDOOR_AUTO;
                }
                else if (string.Compare(WhiteBalance, "sodiumlampauto", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.SODIUM_LAMP_AUTO;
                }
                else if (string.Compare(WhiteBalance, "sodiumlamp", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.SODIUM_LAMP;
                }
                else if (string.Compare(WhiteBalance, "lightbulb", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.LIGHT_BULB;
                }
                else if (string.Compare(WhiteBalance, "outdoorclear", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.OUTDOOR_CLEAR;
                }
                else if (string.Compare(WhiteBalance, "outdoorcloudy", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.OUTDOOR_CLOUDY;
                }
                else if (string.Compare(WhiteBalance, "neutralfluo", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.NEUTRAL_FLUO;
                }
                else if (string.Compare(WhiteBalance, "daylightfluo", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.DAYLIGHT_FLUO;
                }
                else if (string.Compare(WhiteBalance, "bulbfluo", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.BULB_FLUO;
                }
                else if (string.Compare(WhiteBalance, "mercurylamp", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.MERCURY_LAMP;
                }
                else if (string.Compare(WhiteBalance, "shade", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.SHADE;
                }
                else if (string.Compare(WhiteBalance, "incandescent", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.INCANDESCENT;
                }
                else if (string.Compare(WhiteBalance, "warmfluo", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.WARM_FLUO;
                }
                else if (string.Compare(WhiteBalance, "twilight", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.TWILIGHT;
                }
                else if (string.Compare(WhiteBalance, "atw", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.ATW;
                }
                else if (string.Compare(WhiteBalance, "trigger", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.TRIGGER;
                }
                else if (string.Compare(WhiteBalance, "manual", true) == 0)
                {
                    wbMode = MediaProviderRpcSensorWhiteBalanceMode.MANUAL;
                }

                configList.Insert((uint)wbMode, (uint)MediaProviderRpcSensorConfig.WHITE_BALANCE);
            }
        }

        /// <summary>
        /// Reads the mode through the reflected PropInfo and sends OFF or FAST under the handler's
        /// own id.
        /// </summary>
        private void NoiseReductionModeInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-insensitive. Only "fast" selects FAST; everything else sends OFF.
                MediaProviderRpcSensorNoiseReductionMode outputVal = MediaProviderRpcSensorNoiseReductionMode.OFF;
                // Convert.ToString gives an empty string for a null value, which maps to OFF.
                string val = Convert.ToString(propInfo.GetValue(this, null));

                if (string.Compare(val, "off", true) == 0)
                {
                    outputVal = MediaProviderRpcSensorNoiseReductionMode.OFF;
                }
                else if (string.Compare(val, "fast", true) == 0)
                {
                    outputVal = MediaProviderRpcSensorNoiseReductionMode.FAST;
                }

                configList.Insert((uint)outputVal, (uint)prop);
            }
        }

        /// <summary>
        /// Same read path as NoiseReductionModeInsert, with a four-way mapping.
        /// </summary>
        private void AntiBandingModeInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-insensitive. Unlike most modes here, an unrecognised value falls back to
                // AUTO, not OFF.
                MediaProviderRpcSensorAntiBandingMode outputVal;
                // An empty value, such as a missing entry, ends as AUTO here.
                string val = Convert.ToString(propInfo.GetValue(this, null));

                if (string.Compare(val, "off", true) == 0)
                {
                    outputVal = MediaProviderRpcSensorAntiBandingMode.OFF;
                }
                else if (string.Compare(val, "50hz", true) == 0)
                {
                    outputVal = MediaProviderRpcSensorAntiBandingMode.MODE_50HZ;
                }
                else if (string.Compare(val, "60hz", true) == 0)
                {
                    outputVal = MediaProviderRpcSensorAntiBandingMode.MODE_60HZ;
                }
                else
                {
                    outputVal = MediaProviderRpcSensorAntiBandingMode.AUTO;
                }

                configList.Insert((uint)outputVal, (uint)prop);
            }
        }

        /// <summary>
        /// Sends the in-memory focus position, not the stored boot focus, so it reflects the last
        /// position set through FocusLevel.
        /// </summary>
        private void FocusLevelSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Nothing is sent while autofocus is on. The level goes out as PRECISE_FOCUS, not
                // FOCUS_LEVEL.
                if (!AutoFocus)
                {
                    // Movement is signaled only when a focus value is actually queued, not when
                    // autofocus blocks it.
                    m_SensorMovingEvent?.Set();
                    //Even if keeping it as an int, it will be unsigned in when serializing.
                    configList.Insert((uint)FocusLevel, (uint)MediaProviderRpcSensorConfig.PRECISE_FOCUS);
                }
            }
        }

        /// <summary>
        /// Packs a four-value area string into one 32-bit SPOT_FOCUS_AREA value.
        /// </summary>
        private void SpotFocusAreaSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Expects four comma-separated decimals. Any other count sends nothing.
                // decimal.Parse uses the invariant culture, so '.' is the decimal point.
                string[] SpotFocusAreaFloats = SpotFocusArea.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                //must be 4 normalized floats in the string
                if (SpotFocusAreaFloats.Length == 4)
                {
                    //each value goes into a byte
                    uint spotZone = 0;
                    // Each value is scaled by 100 into one byte, with the first value in the top
                    // byte. "0.1,0.2,0.5,0.6" gives 10, 20, 50, 60, i.e. 0x0A14323C. Values of
                    // 2.56 and above wrap (2.56 gives 0). A negative value throws
                    // OverflowException on the decimal-to-uint conversion, and the whole area is
                    // dropped.
                    spotZone |= (((uint)(decimal.Parse(SpotFocusAreaFloats[0], CultureInfo.InvariantCulture) * 100)) & 0xFF) << 24;
                    spotZone |= (((uint)(decimal.Parse(SpotFocusAreaFloats[1], CultureInfo.InvariantCulture) * 100)) & 0xFF) << 16;
                    spotZone |= (((uint)(decimal.Parse(SpotFocusAreaFloats[2], CultureInfo.InvariantCulture) * 100)) & 0xFF) << 8;
                    spotZone |= ((uint)(decimal.Parse(SpotFocusAreaFloats[3], CultureInfo.InvariantCulture) * 100)) & 0xFF;

                    // Reached only when all four fields parsed. Split drops empty fields, so
                    // "0.1,,0.2,0.5,0.6" still counts four. A FormatException from decimal.Parse
                    // drops the whole area through the caller's catch.
                    configList.Insert(spotZone, (uint)MediaProviderRpcSensorConfig.SPOT_FOCUS_AREA);
                }

            }
        }

        /// <summary>
        /// Sends a manual exposure value only when the current AutomaticExposure mode leaves that
        /// value under manual control. Otherwise the value stays stored but is not sent. The mode
        /// is read from configuration at the time of the call, so a mode change in the same update
        /// is already visible.
        /// </summary>
        private void ManualExposureSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                //This is the only place that we can be sure what the current AE mode is and if it's changing its value
                MediaProviderRpcSensorAutomaticExposureMode aeMode = (MediaProviderRpcSensorAutomaticExposureMode)AutomaticExposure;

                //Current AE mode overrides these confs
                switch (prop)
                {
                    // Iris moves the lens, so it signals the moving event. The other exposure
                    // values do not.
                    case MediaProviderRpcSensorConfig.IRIS_LEVEL:
                        // Example: in mode SHUTTER an IrisLevel request sends nothing, while a
                        // ShutterSpeed request in the same batch goes out.
                        if ((aeMode == MediaProviderRpcSensorAutomaticExposureMode.IRIS) ||
                            (aeMode == MediaProviderRpcSensorAutomaticExposureMode.MANUAL))
                        {
                            m_SensorMovingEvent?.Set();
                            configList.Insert((uint)IrisLevel, (uint)MediaProviderRpcSensorConfig.IRIS_LEVEL);
                        }
                        break;
                    case MediaProviderRpcSensorConfig.SHUTTER_SPEED:
                        // Shutter speed goes out in SHUTTER or MANUAL mode.
                        if ((aeMode == MediaProviderRpcSensorAutomaticExposureMode.SHUTTER) ||
                            (aeMode == MediaProviderRpcSensorAutomaticExposureMode.MANUAL))
                        {
                            configList.Insert((uint)ShutterSpeed, (uint)MediaProviderRpcSensorConfig.SHUTTER_SPEED);
                        }
                        break;
                    case MediaProviderRpcSensorConfig.GAIN_LEVEL:
                        // Gain level goes out in MANUAL or GAIN mode.
                        if ((aeMode == MediaProviderRpcSensorAutomaticExposureMode.MANUAL) ||
                            (aeMode == MediaProviderRpcSensorAutomaticExposureMode.GAIN))
                        {
                            configList.Insert((uint)GainLevel, (uint)MediaProviderRpcSensorConfig.GAIN_LEVEL);
                        }
                        break;
                    case MediaProviderRpcSensorConfig.EXPOSURE_TIME:
                        // Exposure time goes out only in full MANUAL mode.
                        if (aeMode == MediaProviderRpcSensorAutomaticExposureMode.MANUAL)
                        {
                            // ExposureTime is a long and is passed without a cast, unlike the
                            // other values in this switch.
                            configList.Insert(ExposureTime, (uint)prop);
                        }
                        break;
                    case MediaProviderRpcSensorConfig.BRIGHT:
                        // Bright level goes out only in BRIGHT mode, not in MANUAL.
                        if (aeMode == MediaProviderRpcSensorAutomaticExposureMode.BRIGHT)
                        {
                            configList.Insert((uint)BrightLevel, (uint)MediaProviderRpcSensorConfig.BRIGHT);
                        }
                        break;
                    // With AGC_LIMIT support, GainLimit is sent in every mode. With only GAIN
                    // support, AgcLimit is sent outside MANUAL and GAIN modes. With neither
                    // feature, nothing is sent.
                    case MediaProviderRpcSensorConfig.GAIN_LIMIT:

                        // case AGC LIMIT for all cars [uint16]
                        if (SupportedImagingFeatures.HasFlag(ImagingFeatures.AGC_LIMIT))
                        {
                            // With AGC_LIMIT support, GainLimit goes out whatever the exposure
                            // mode is.
                            configList.Insert((uint)GainLimit, (uint)MediaProviderRpcSensorConfig.GAIN_LIMIT);
                        }
                        // case Gain for some sensors [uint16]
                        else if (SupportedImagingFeatures.HasFlag(ImagingFeatures.GAIN))
                        {
                            if ((aeMode != MediaProviderRpcSensorAutomaticExposureMode.MANUAL) &&
                                (aeMode != MediaProviderRpcSensorAutomaticExposureMode.GAIN))
                            {
                                configList.Insert((uint)AgcLimit, (uint)MediaProviderRpcSensorConfig.GAIN_LIMIT);
                            }
                        }
                        break;
                    // Any other id routed to this handler sends nothing.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Queues a fixed RESET entry whenever the Reset name is requested.
        /// </summary>
        private void ResetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                configList.Insert(0, (uint)MediaProviderRpcSensorConfig.RESET);
            }
        }

        /// <summary>
        /// Sends the in-memory digital zoom level only under the conditions below.
        /// </summary>
        private void DigitalZoomSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            // Digital zoom is sent only when it is enabled and the optical zoom sits at exactly
            // 100, the top of its 0..100 range. The int.MaxValue marker also blocks it.
            if ((propNameList[propString] != null) && (DigitalZoomEnable) && (ZoomLevel != int.MaxValue) && (ZoomLevel == 100))
            {
                m_SensorMovingEvent?.Set();
                // Example: with DigitalZoomEnable true and ZoomLevel at 99, a DigitalZoomLevel
                // request queues nothing; at 100 it queues the level.
                configList.Insert((uint)DigitalZoomLevel, (uint)MediaProviderRpcSensorConfig.DIGITAL_ZOOM_LEVEL);
            }
        }

        /// <summary>
        /// Maps the WideDynamicRange string to OFF, ON or VE_ON.
        /// </summary>
        private void WideDynamicRangeSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-sensitive. Unrecognised strings send OFF. The value is stored under the
                // configuration key "WideDynamicRange_1".
                MediaProviderRpcSensorWideDynamicRangeMode val = MediaProviderRpcSensorWideDynamicRangeMode.OFF;

                // A missing entry reads as an empty string and sends OFF.
                if (String.Compare(WideDynamicRange, "on") == 0)
                    val = MediaProviderRpcSensorWideDynamicRangeMode.ON;
                else if (String.Compare(WideDynamicRange, "off") == 0)
                    val = MediaProviderRpcSensorWideDynamicRangeMode.OFF;
                else if (String.Compare(WideDynamicRange, "veon") == 0)
                    val = MediaProviderRpcSensorWideDynamicRangeMode.VE_ON;

                configList.Insert((uint)val, (uint)MediaProviderRpcSensorConfig.WIDE_DYNAMIC_RANGE);
            }
        }

        /// <summary>
        /// Maps the stabilization level string to an RPC level.
        /// </summary>
        private void ImageStabilizationLevelSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-sensitive. Anything other than "super" or "superplus" sends INVALID.
                MediaProviderRpcSensorStabilizationLevel val;

                // INVALID is sent, not skipped, so an empty value still produces an entry.
                if (String.Compare(ImageStabilizationLevel, "super") == 0)
                    val = MediaProviderRpcSensorStabilizationLevel.SUPER;
                else if (String.Compare(ImageStabilizationLevel, "superplus") == 0)
                    val = MediaProviderRpcSensorStabilizationLevel.SUPER_PLUS;
                else
                    val = MediaProviderRpcSensorStabilizationLevel.INVALID;

                configList.Insert((uint)val, (uint)MediaProviderRpcSensorConfig.IMAGE_STABILIZATION_LEVEL);
            }
        }

        /// <summary>
        /// Maps the defog string to an RPC level.
        /// </summary>
        private void DefogSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-sensitive. Each level accepts a numbered and a named form. An unrecognised
                // string sends OFF.
                MediaProviderRpcSensorDefogLevel val = MediaProviderRpcSensorDefogLevel.OFF;

                // Example: "mid" and "level2" both send DEFOG_2, while "Mid" sends OFF because the
                // comparison is case-sensitive.
                if (String.Compare(Defog,"off") == 0)
                    val = MediaProviderRpcSensorDefogLevel.OFF;
                else if ( (String.Compare(Defog,"level1") == 0) || (String.Compare(Defog,"low") == 0) )
                    val = MediaProviderRpcSensorDefogLevel.DEFOG_1;
                else if ( (String.Compare(Defog,"level2") == 0) || (String.Compare(Defog,"mid") == 0) )
                    val = MediaProviderRpcSensorDefogLevel.DEFOG_2;
                else if ( (String.Compare(Defog,"level3") == 0) || (String.Compare(Defog,"high") == 0) )
                    val = MediaProviderRpcSensorDefogLevel.DEFOG_3;
                else if (String.Compare(Defog, "auto") == 0)
                    val = MediaProviderRpcSensorDefogLevel.AUTO;
                else if (String.Compare(Defog, "on") == 0)
                    val = MediaProviderRpcSensorDefogLevel.ON;


                configList.Insert((uint)val, (uint)MediaProviderRpcSensorConfig.DEFOG_LEVEL);
            }
        }

        /// <summary>
        /// Maps the lens type string to an RPC lens type.
        /// </summary>
        private void LensTypeConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-sensitive. Anything but "autodc" sends MANUAL.
                MediaProviderRpcSensorLensType val = MediaProviderRpcSensorLensType.MANUAL;

                // "manual" and any unrecognized string both send MANUAL.
                if (string.Compare(LensType, "manual") == 0)
                    val = MediaProviderRpcSensorLensType.MANUAL;
                else if (string.Compare(LensType, "autodc") == 0)
                    val = MediaProviderRpcSensorLensType.AUTO_DC;

                configList.Insert((uint)val, (uint)prop);
            }
        }


        /// <summary>
        /// Maps the color table name to an RPC lookup table.
        /// </summary>
        private void ColorLutSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-sensitive. An unrecognised table sends WHITEHOT. The accepted string for
                // GRADEDFIRE is "gradefire".
                MediaProviderRpcSensorColorLut val = MediaProviderRpcSensorColorLut.WHITEHOT;

                // Example: "blackhot" sends BLACKHOT, while "BlackHot" falls back to WHITEHOT.
                if (string.Compare(ColorLut, "whitehot") == 0)
                    val = MediaProviderRpcSensorColorLut.WHITEHOT;
                else if (string.Compare(ColorLut, "blackhot") == 0)
                    val = MediaProviderRpcSensorColorLut.BLACKHOT;
                else if (string.Compare(ColorLut, "rainbow") == 0)
                    val = MediaProviderRpcSensorColorLut.RAINBOW;
                else if (string.Compare(ColorLut, "rainbowhc") == 0)
                    val = MediaProviderRpcSensorColorLut.RAINBOW_HC;
                else if (string.Compare(ColorLut, "ironbow") == 0)
                    val = MediaProviderRpcSensorColorLut.IRONBOW;
                else if (string.Compare(ColorLut, "lava") == 0)
                    val = MediaProviderRpcSensorColorLut.LAVA;
                else if (string.Compare(ColorLut, "arctic") == 0)
                    val = MediaProviderRpcSensorColorLut.ARCTIC;
                else if (string.Compare(ColorLut, "globow") == 0)
                    val = MediaProviderRpcSensorColorLut.GLOBOW;
                else if (string.Compare(ColorLut, "gradefire") == 0)
                    val = MediaProviderRpcSensorColorLut.GRADEDFIRE;
                else if (string.Compare(ColorLut, "hottest") == 0)
                    val = MediaProviderRpcSensorColorLut.HOTTEST;
                else if (string.Compare(ColorLut, "inferno") == 0)
                    val = MediaProviderRpcSensorColorLut.INFERNO;
                else if (string.Compare(ColorLut, "softlight") == 0)
                    val = MediaProviderRpcSensorColorLut.SOFTLIGHT;
                else if (string.Compare(ColorLut, "arcus") == 0)
                    val = MediaProviderRpcSensorColorLut.ARCUS;
                else if (string.Compare(ColorLut, "fullspectrum") == 0)
                    val = MediaProviderRpcSensorColorLut.FULLSPECTRUM;
                else if (string.Compare(ColorLut, "memoriam") == 0)
                    val = MediaProviderRpcSensorColorLut.MEMORIAM;
                else if (string.Compare(ColorLut, "ocean") == 0)
                    val = MediaProviderRpcSensorColorLut.OCEAN;
                else if (string.Compare(ColorLut, "redlight") == 0)
                    val = MediaProviderRpcSensorColorLut.REDLIGHT;
                else if (string.Compare(ColorLut, "sunset") == 0)
                    val = MediaProviderRpcSensorColorLut.SUNSET;
                else if (string.Compare(ColorLut, "flamma") == 0)
                    val = MediaProviderRpcSensorColorLut.FLAMMA;
                else if (string.Compare(ColorLut, "rain") == 0)
                    val = MediaProviderRpcSensorColorLut.RAIN;

                configList.Insert((uint)val, (uint)prop);
            }
        }

        /// <summary>
        /// Sends a three-way infrared-cut value computed from two bool properties.
        /// </summary>
        private void KtncIcrSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // AutoICR takes precedence: 2 when AutoICR is on, else 0 when ICR is on, else 1.
                uint property;
                // Example: AutoICR false with ICR true gives 0, and both false give 1. PropInfo is
                // never read.
                if (AutoICR)
                {
                    property = 2;
                }
                else if (ICR)
                {
                    property = 0;
                }
                else
                {
                    property = 1;
                }

                configList.Insert(property, (uint)prop);
            }
        }

        /// <summary>
        /// Maps ShutterState to OPEN or CLOSE.
        /// </summary>
        private void ShutterStateSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Only the exact string "close" closes. Anything else sends OPEN.
                MediaProviderRpcSensorShutterState val = MediaProviderRpcSensorShutterState.OPEN;

                // Example: "Close" with a capital letter sends OPEN.
                if (String.Compare(ShutterState, "close") == 0)
                    val = MediaProviderRpcSensorShutterState.CLOSE;

                configList.Insert((uint)val, (uint)prop);
            }
        }

        /// <summary>
        /// Maps DayNightMode to DAY or NIGHT.
        /// </summary>
        private void DayNightModeSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Case-sensitive. Anything but "night" sends DAY.
                MediaProviderRpcSensorDayNightMode val = MediaProviderRpcSensorDayNightMode.DAY;

                if (String.Compare(DayNightMode, "day") == 0)
                    val = MediaProviderRpcSensorDayNightMode.DAY;
                else if (String.Compare(DayNightMode, "night") == 0)
                    val = MediaProviderRpcSensorDayNightMode.NIGHT;

                configList.Insert((uint)val, (uint)prop);
            }
        }

        /// <summary>
        /// Chooses between the manual slow rate and the managed rate.
        /// </summary>
        private void CaptureRateSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                //Slow Capture Rate is manual not managed
                if (-1 != m_SlowCapRate)
                {
                    // A slow capture rate set through SlowCapRate replaces the managed rate. Set
                    // it back to -1 to return to the managed rate.
                    configList.Insert((uint)m_SlowCapRate, (uint)prop);
                    // Returning here skips CaptureRateInternal, so the video input is not asked
                    // for its optimal rate.
                    return;
                }

                //while Capture Rate is managed
                //It's CaptureRateInternal (not CaptureRate) - returned value
                //expecting type of value integer
                configList.Insert(Convert.ToUInt32(propInfo.GetValue(this, null)), (uint)prop);
            }
        }

        /// <summary>
        /// Queues both region-of-interest offsets, whichever offset name arrived.
        /// </summary>
        private void RegionOfInterestOffsetSetConfigInsert(PropertyNameList propNameList, string propString, MediaProviderRpcSensorConfig prop, PropertyInfo propInfo, VariantList configList)
        {
            if (propNameList[propString] != null)
            {
                // Both offsets share one identifier, so the order X then Y is what tells them
                // apart.
                configList.Insert(RegionOfInterestOffsetX, (uint)MediaProviderRpcSensorConfig.REGION_OF_INTEREST_OFFSET);
                configList.Insert(RegionOfInterestOffsetY, (uint)MediaProviderRpcSensorConfig.REGION_OF_INTEREST_OFFSET);
            }
        }

        #endregion [ Property Helpers - Bool, Unsigned, Signed Insertions ]

        #region [ Sensor Controls ]

        /// <summary>
        /// -1 means no text worker is running. These three fields are static: one worker and one
        /// pending table serve every instance, and pending entries are keyed by line number only.
        /// </summary>
        private static int s_SetTextConfigThreadId = -1;
        /// <summary>
        /// Guards s_TextCommands and the start of the text worker.
        /// </summary>
        private static readonly object s_SetTextConfigThreadLock = new object();
        /// <summary>
        /// Pending command sets keyed by line. A newer set for a line overwrites one the worker has
        /// not taken yet, so intermediate texts for that line are never sent.
        /// </summary>
        private static readonly Dictionary<int, TextConfigurationInfo> s_TextCommands = new Dictionary<int, TextConfigurationInfo>();

        private int SerialId
        {
            get
            {
                // Serial port id for this sensor: BoardInput 2 gives 52, and
                // TransparentSerialPortInstance names it "serialport_53".
                return this.ReferencedVideoInput().BoardInput + 50;
            }

        }

        private void GetBoardType()
        {
            // ReferencedVideoInput must be resolvable here. In constructors without a vi argument
            // that goes through VideoInputManagerService.
            m_BoardId = (BoardInfoBoard)ReferencedVideoInput().BoardId;
            // The board type is read once here and kept in m_Board for later use.
            m_Board = BoardInfoWrapper.GetBoardType(m_BoardId);
            // GetOemId takes no board argument, so every sensor gets the same OEM id.
            m_OemId = BoardInfoWrapper.GetOemId();
        }

        public object this[string name]
        {
            // Raw configuration access, bypassing the typed properties and their conversions.
            get { return m_VSConfiguration[name]; }
            set { m_VSConfiguration[name] = value; }
        }

        /// <summary>
        /// Returns the same configuration object, so writes through it change what this sensor's
        /// properties read.
        /// </summary>
        public IConfiguration DataConfiguration
        {
            get { return m_VSConfiguration; }
        }

        /// <summary>
        /// UniqueId is stored as a string, and Convert.ToInt32 throws FormatException on a
        /// non-numeric one.
        /// </summary>
        public virtual int Id
        {
            get { return Convert.ToInt32(m_VSConfiguration.UniqueId); }
        }

        /*!
         * Not an attribute, but a relation with the video input.
         */
        public virtual int VideoInputUniqueId
        {
            // A missing entry converts to 0, so a sensor without the relation reports input 0.
            get { return Convert.ToInt32(m_VSConfiguration["VideoInputUniqueId"]); }
        }

        public virtual VideoSensorType SensorType
        {
            // Stored as the enum member name. Enum.Parse throws when the entry is empty or names
            // no member.
            get { return (VideoSensorType)Enum.Parse(typeof(VideoSensorType), Convert.ToString(m_VSConfiguration["SensorType"])); }
            // Stored as the enum name, which the getter parses back with Enum.Parse.
            set { m_VSConfiguration["SensorType"] = value.ToString(); }
        }

        public virtual bool SensorDetected
        {
            // Reflects only the last detection outcome, not whether the sensor still answers;
            // IsAlive adds the PING result.
            get { return m_SensorDetected; }
        }

        public virtual bool IsAlive
        {
            // m_SensorAlive starts true and follows the last PING answer. A failed status read
            // clears both flags.
            get { return (m_SensorDetected && m_SensorAlive); }
        }

        public virtual string Version
        {
            get
            {
                var version = m_FwVersion;
                while (version.StartsWith("0."))
                {
                    version = version.Substring(2);
                }
                return version;
            }
            set
            {
                // Stored untrimmed; only the getter removes leading zero groups.
                m_FwVersion = value;
            }
        }

        /// <summary>
        /// Brightness goes out unsigned through DefaultSetConfigInsert, so a negative stored value
        /// throws there and is dropped with a logged message.
        /// </summary>
        public virtual int Brightness
        {
            get { return Convert.ToInt32(m_VSConfiguration["Brightness"]); }
            set { m_VSConfiguration["Brightness"] = value; }
        }

        /// <summary>
        /// Expected to hold one of the lowercase names MirrorSetConfigInsert matches.
        /// </summary>
        public virtual string Mirror
        {
            get { return Convert.ToString(m_VSConfiguration["Mirror"]); }
            set { m_VSConfiguration["Mirror"] = value; }
        }

        /// <summary>
        /// Sent as 1 or 0 by the bool handler.
        /// </summary>
        public virtual bool SlowShutter
        {
            get { return Convert.ToBoolean(m_VSConfiguration["SlowShutter"]); }
            set { m_VSConfiguration["SlowShutter"] = value; }
        }

        public virtual int SlowShutterFrAdjust
        {
            get { return Convert.ToInt32(m_VSConfiguration["SlowShutterFrAdjust"]); }
            set { m_VSConfiguration["SlowShutterFrAdjust"] = value; }
        }

        public virtual int DetailEnhancement
        {
            get { return Convert.ToInt32(m_VSConfiguration["DetailEnhancement"]); }
            set { m_VSConfiguration["DetailEnhancement"] = value; }
        }

        public virtual int Sharpness
        {
            get { return Convert.ToInt32(m_VSConfiguration["Sharpness"]); }
            set { m_VSConfiguration["Sharpness"] = value; }
        }

        public virtual int BrightnessSupression
        {
            get { return Convert.ToInt32(m_VSConfiguration["BrightnessSupression"]); }
            set { m_VSConfiguration["BrightnessSupression"] = value; }
        }

        public virtual bool DayNight
        {
            get { return Convert.ToBoolean(m_VSConfiguration["DayNight"]); }
            set { m_VSConfiguration["DayNight"] = value; }
        }

        public virtual int DayNightGain1
        {
            get { return Convert.ToInt32(m_VSConfiguration["DayNightGain1"]); }
            set { m_VSConfiguration["DayNightGain1"] = value; }
        }

        public virtual int DayNightGain2
        {
            get { return Convert.ToInt32(m_VSConfiguration["DayNightGain2"]); }
            set { m_VSConfiguration["DayNightGain2"] = value; }
        }

        /// <summary>
        /// Plain stored format. On two board types SensorFormatSetConfigInsert sends
        /// SensorFormatInternal instead of this value.
        /// </summary>
        public virtual string SensorFormat
        {
            get { return Convert.ToString(m_VSConfiguration["SensorFormat"]); }
            set
            {
                m_VSConfiguration["SensorFormat"] = value;
            }

        }
        /// <summary>
        /// Starts true, so IsAlive depends only on detection until a PING reply arrives.
        /// </summary>
        private bool m_SensorAlive = true;
        /// <summary>
        /// Raw version string; Version strips leading "0." groups when read. It starts empty.
        /// </summary>
        private string m_FwVersion = string.Empty;
        //Internal sensorformat used when windowing is needed
        private string m_InternalSensorFormat = "2448x2448";
        /// <summary>
        /// Degraded formats returned by SensorFormatInternal. Unlike the normal internal format
        /// they have no setter.
        /// </summary>
        private readonly string m_InternalDegradedSensorFormat_ov12a10 = "1536x1536";
        private readonly string m_InternalDegradedSensorFormat_imx675 = "1296x972";
        /// <summary>
        /// Set by the constructors. After construction only CreateSensor changes it, and only by
        /// clearing it on failure or when no sensor is detected.
        /// </summary>
        private bool m_IsBootSensor = true;

        public virtual string SensorFormatInternal
        {
            get
            {
                // Read on every access, so the format sent follows the board's health at that
                // moment. A Warning, Fault, Lost or GenericFailure state switches OV12A10 sensors
                // to 1536x1536 and IMX675 to 1296x972. Other sensors keep the normal internal
                // format.
                HealthCondition hcMondello = HealthCheckManager.GetInstance().CurrentHealthCondition(new List<HealthConditionType> { HealthConditionType.BoardConditionOverall, HealthConditionType.Temperature });

                if (hcMondello == HealthCondition.Defcon_3 || hcMondello == HealthCondition.Defcon_1 || hcMondello == HealthCondition.Defcon_0 ||
                    hcMondello == HealthCondition.Defcon_0)
                {
                    // The degraded formats are skipped only when both the board type and the OEM
                    // id are GARMETRA STIX.
                    if ((m_Board != BoardInfoBoardType.MONDELLO_GARMETRA_STIX) || (m_OemId != BoardInfoOemId.GARMETRA_STIX))
                    {
                        if (SensorType == VideoSensorType.omnivision_ov12a10 || SensorType == VideoSensorType.omnivision_ov12a10_dual)
                        {
                            return m_InternalDegradedSensorFormat_ov12a10;
                        }
                        else if ( SensorType == VideoSensorType.sony_imx675 )
                        {
                            return m_InternalDegradedSensorFormat_imx675;
                        }
                        else
                        {
                            // Logged at info level on every read while the board is degraded, for
                            // sensor types that have no degraded format.
                            ms_Logger.Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_INFO, $"SensorFormatInternal: No Defcon degraded sensor format selected.");
                        }
                    }
                }

                // The setter changes only this normal format, not the degraded ones.
                return m_InternalSensorFormat;
            }
            set
            {
                m_InternalSensorFormat = value;
            }
        }

        public virtual SensorMasterMode SensorMaster
        {
            // Enum.Parse throws when the entry is empty or names no member. The setter stores the
            // enum, and Convert.ToString turns it back into its name on read.
            get { return (SensorMasterMode)Enum.Parse(typeof(SensorMasterMode), Convert.ToString(m_VSConfiguration["SensorMaster"])); }
            set { m_VSConfiguration["SensorMaster"] = value; }
        }

        /// <summary>
        /// Also read by KtncIcrSetConfigInsert, where it takes precedence over ICR.
        /// </summary>
        public virtual bool AutoICR
        {
            get { return Convert.ToBoolean(m_VSConfiguration["AutoICR"]); }
            set { m_VSConfiguration["AutoICR"] = value; }
        }

        public virtual bool ICR
        {
            get { return Convert.ToBoolean(m_VSConfiguration["ICR"]); }
            set { m_VSConfiguration["ICR"] = value; }
        }

        public virtual int AutoICRThresholdLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["AutoICRThresholdLevel"]); }
            set { m_VSConfiguration["AutoICRThresholdLevel"] = value; }
        }

        /// <summary>
        /// Read by FocusLevelSetConfigInsert to block manual focus, and stored as false by a
        /// GotoFocus command.
        /// </summary>
        public virtual bool AutoFocus
        {
            get { return Convert.ToBoolean(m_VSConfiguration["AutoFocus"]); }
            set { m_VSConfiguration["AutoFocus"] = value; }
        }

        public virtual bool SpotFocus
        {
            get { return Convert.ToBoolean(m_VSConfiguration["SpotFocus"]); }
            set { m_VSConfiguration["SpotFocus"] = value; }
        }

        public virtual bool SpotFocusOsd
        {
            get { return Convert.ToBoolean(m_VSConfiguration["SpotFocusOsd"]); }
            set { m_VSConfiguration["SpotFocusOsd"] = value; }
        }

        /// <summary>
        /// Expected as four comma-separated decimals; see SpotFocusAreaSetConfigInsert.
        /// </summary>
        public virtual string SpotFocusArea
        {
            get { return Convert.ToString(m_VSConfiguration["SpotFocusArea"]); }
            set { m_VSConfiguration["SpotFocusArea"] = value; }
        }

        public virtual string WhiteBalance
        {
            get { return Convert.ToString(m_VSConfiguration["WhiteBalance"]); }
            set { m_VSConfiguration["WhiteBalance"] = value; }
        }


        /// <summary>
        /// Enum.Parse here is case-sensitive, so a stored "Manual" throws while
        /// ConvertAutomaticExposure would accept it.
        /// </summary>
        public virtual ExposureMode AutomaticExposure
        {
            get { return (ExposureMode)Enum.Parse(typeof(ExposureMode), Convert.ToString(m_VSConfiguration["AutomaticExposure"])); }
            // GotoIris in SendCommandsToDestination may rewrite this to iris or manual.
            set { m_VSConfiguration["AutomaticExposure"] = value; }
        }

        public virtual int BootZoomLevel
        {
            // Boot values live under the plain keys "ZoomLevel", "FocusLevel", "IrisLevel" and
            // "DigitalZoomLevel". The ZoomLevel, FocusLevel, IrisLevel and DigitalZoomLevel
            // properties are in-memory positions that Initialize only seeds from them.
            get { return Convert.ToInt32(m_VSConfiguration["ZoomLevel"]); }
            set { m_VSConfiguration["ZoomLevel"] = value; }
        }

        /// <summary>
        /// When true, Initialize marks the zoom as unknown instead of loading BootZoomLevel.
        /// </summary>
        public virtual bool BootLastZoomLevel
        {
            get { return Convert.ToBoolean(m_VSConfiguration["BootLastZoomLevel"]); }
            set { m_VSConfiguration["BootLastZoomLevel"] = value; }
        }

        public virtual int ZoomLevel
        {
            // Current zoom position, 0..100 when set from GotoPosition. int.MaxValue means unknown
            // and keeps the sensor's zoom.
            get { return m_CurrentZoom; }
            set { m_CurrentZoom = value; }
        }

        /// <summary>
        /// Seeds FocusLevel in Initialize.
        /// </summary>
        public virtual int BootFocusLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["FocusLevel"]); }
            set { m_VSConfiguration["FocusLevel"] = value; }
        }

        /// <summary>
        /// Current actual focus used within the Video Sensor provider.
        /// Necessary to support manual focus when "Auto Focus" is set to true.
        /// </summary>
        public virtual int FocusLevel
        {
            get
            {
                // Not persisted. Initialize seeds it from BootFocusLevel.
                return m_CurrentFocus;
            }
            set
            {
                m_CurrentFocus = value;
            }
        }

        public virtual int BootIrisLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["IrisLevel"]); }
            set { m_VSConfiguration["IrisLevel"] = value; }
        }

        /// <summary>
        /// Current iris position, seeded from BootIrisLevel and sent by the IrisLevel handler.
        /// </summary>
        public virtual int IrisLevel
        {
            get { return m_CurrentIris; }
            set { m_CurrentIris = value; }
        }

        /// <summary>
        /// Sent by the ShutterSpeed handler only in SHUTTER or MANUAL mode.
        /// </summary>
        public virtual int ShutterSpeed
        {
            get { return Convert.ToInt32(m_VSConfiguration["ShutterSpeed"]); }
            set { m_VSConfiguration["ShutterSpeed"] = value; }
        }

        /// <summary>
        /// Sent by the GainLevel handler only in MANUAL or GAIN mode.
        /// </summary>
        public virtual int GainLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["GainLevel"]); }
            set { m_VSConfiguration["GainLevel"] = value; }
        }

        public virtual int BoostGainLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["BoostGainLevel"]); }
            set { m_VSConfiguration["BoostGainLevel"] = value; }
        }

        /// <summary>
        /// Separate from AgcLimit. ManualExposureSetConfigInsert sends one or the other under the
        /// same GAIN_LIMIT id.
        /// </summary>
        public virtual int GainLimit
        {
            get { return Convert.ToInt32(m_VSConfiguration["GainLimit"]); }
            set { m_VSConfiguration["GainLimit"] = value; }
        }

        /// <summary>
        /// Sent only while the exposure mode is BRIGHT.
        /// </summary>
        public virtual int BrightLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["BrightLevel"]); }
            set { m_VSConfiguration["BrightLevel"] = value; }
        }

        public virtual string WideDynamicRange
        {
            // The configuration key differs from the property name.
            get { return Convert.ToString(m_VSConfiguration["WideDynamicRange_1"]); }
            set { m_VSConfiguration["WideDynamicRange_1"] = value; }
        }

        /// <summary>
        /// Applied only when "UseTransparentSerialPort" appears in a list given to
        /// SetConfigToDestination. Shutdown unregisters the port without changing this flag.
        /// </summary>
        public virtual bool UseTransparentSerialPort
        {
            get { return Convert.ToBoolean(m_VSConfiguration["UseTransparentSerialPort"]); }
            set { m_VSConfiguration["UseTransparentSerialPort"] = value; }
        }

        public virtual string TransparentSerialPortInstance
        {
            get
            {
                // SerialId plus one: BoardInput 0 gives "serialport_51".
                return String.Format("serialport_{0}", SerialId + 1);
            }
        }

        /// <summary>
        /// Also decides GotoPosition's zoom path: a raw 16-bit GotoZoom when true, a 0..100
        /// ZoomLevel when false.
        /// </summary>
        public virtual bool DigitalZoomEnable
        {
            get { return Convert.ToBoolean(m_VSConfiguration["DigitalZoomEnable"]); }
            set { m_VSConfiguration["DigitalZoomEnable"] = value; }
        }

        public virtual int BootDigitalZoomLevel
        {
            get
            {
                // Reading this has a side effect: with digital zoom disabled, a nonzero stored
                // level is written back as 0.
                int boot_value = Convert.ToInt32(m_VSConfiguration["DigitalZoomLevel"]);

                if (!DigitalZoomEnable && boot_value != 0)
                {
                    BootDigitalZoomLevel = 0;
                    boot_value           = 0;
                }

                return boot_value;
            }
            set
            {
                m_VSConfiguration["DigitalZoomLevel"] = value;
            }
        }

        /// <summary>
        /// Seeded from BootDigitalZoomLevel unless BootLastZoomLevel is set, in which case it stays
        /// 0.
        /// </summary>
        public virtual int DigitalZoomLevel
        {
            get { return m_CurrentDigitalZoom; }
            set { m_CurrentDigitalZoom = value; }
        }

        public virtual bool ImageStabilization
        {
            get { return Convert.ToBoolean(m_VSConfiguration["ImageStabilization"]); }
            set { m_VSConfiguration["ImageStabilization"] = value; }
        }

        /// <summary>
        /// Expected to hold "super" or "superplus".
        /// </summary>
        public virtual string ImageStabilizationLevel
        {
            get { return Convert.ToString(m_VSConfiguration["ImageStabilizationLevel"]); }
            set { m_VSConfiguration["ImageStabilizationLevel"] = value; }
        }

        public virtual string Defog
        {
            // The configuration key differs from the property name.
            get { return Convert.ToString(m_VSConfiguration["Defog_1"]); }
            set { m_VSConfiguration["Defog_1"] = value; }
        }

        public virtual int WDBrightLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["WDBrightLevel"]); }
            set { m_VSConfiguration["WDBrightLevel"] = value; }
        }

        public virtual int WDBrightCompensation
        {
            get { return Convert.ToInt32(m_VSConfiguration["WDBrightCompensation"]); }
            set { m_VSConfiguration["WDBrightCompensation"] = value; }
        }

        public virtual int WDBrightCompensationLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["WDBrightCompensationLevel"]); }
            set { m_VSConfiguration["WDBrightCompensationLevel"] = value; }
        }

        /// <summary>
        /// Stored as a name such as "off" or "fast". SendCommandsToDestination instead takes a
        /// number under the same command name.
        /// </summary>
        public virtual string NoiseReductionMode
        {
            get { return Convert.ToString(m_VSConfiguration["NoiseReductionMode"]); }
            set { m_VSConfiguration["NoiseReductionMode"] = value; }
        }

        public virtual int NoiseReduction
        {
            get { return Convert.ToInt32(m_VSConfiguration["NoiseReduction"]); }
            set { m_VSConfiguration["NoiseReduction"] = value; }
        }

        public virtual bool NoiseReductionIndependent2d3d
        {
            get { return Convert.ToBoolean(m_VSConfiguration["NoiseReductionIndependent2d3d"]); }
            set { m_VSConfiguration["NoiseReductionIndependent2d3d"] = value; }
        }

        public virtual int NoiseReduction2d
        {
            get { return Convert.ToInt32(m_VSConfiguration["NoiseReduction2d"]); }
            set { m_VSConfiguration["NoiseReduction2d"] = value; }
        }

        public virtual int NoiseReduction3d
        {
            get { return Convert.ToInt32(m_VSConfiguration["NoiseReduction3d"]); }
            set { m_VSConfiguration["NoiseReduction3d"] = value; }
        }

        /// <summary>
        /// Stored as a name; SendCommandsToDestination takes a number under the same command name.
        /// </summary>
        public virtual string AntiBandingMode
        {
            get { return Convert.ToString(m_VSConfiguration["AntiBandingMode"]); }
            set { m_VSConfiguration["AntiBandingMode"] = value; }
        }

        public virtual int HighlightCorrectionLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["HighlightCorrectionLevel"]); }
            set { m_VSConfiguration["HighlightCorrectionLevel"] = value; }
        }

        public virtual int HighlightCorrectionMaskLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["HighlightCorrectionMaskLevel"]); }
            set { m_VSConfiguration["HighlightCorrectionMaskLevel"] = value; }
        }

        public virtual int Exposure
        {
            get { return Convert.ToInt32(m_VSConfiguration["Exposure"]); }
            set { m_VSConfiguration["Exposure"] = value; }
        }

        public virtual bool HighSensitivity
        {
            get { return Convert.ToBoolean(m_VSConfiguration["HighSensitivity"]); }
            set { m_VSConfiguration["HighSensitivity"] = value; }
        }

        public virtual int WbRGain
        {
            get { return Convert.ToInt32(m_VSConfiguration["WbRGain"]); }
            set { m_VSConfiguration["WbRGain"] = value; }
        }

        public virtual int WbBGain
        {
            get { return Convert.ToInt32(m_VSConfiguration["WbBGain"]); }
            set { m_VSConfiguration["WbBGain"] = value; }
        }

        public virtual int Saturation
        {
            get { return Convert.ToInt32(m_VSConfiguration["Saturation"]); }
            set { m_VSConfiguration["Saturation"] = value; }
        }

        /// <summary>
        /// Sent through the signed insert, so negative values are valid.
        /// </summary>
        public virtual int Hue
        {
            get { return Convert.ToInt32(m_VSConfiguration["Hue"]); }
            set { m_VSConfiguration["Hue"] = value; }
        }

        public virtual int Contrast
        {
            get { return Convert.ToInt32(m_VSConfiguration["Contrast"]); }
            set { m_VSConfiguration["Contrast"] = value; }
        }

        public virtual string LensType
        {
            get { return Convert.ToString(m_VSConfiguration["LensType"]); }
            set { m_VSConfiguration["LensType"] = value; }
        }

        /// <summary>
        /// Sent under GAIN_LIMIT only with GAIN support and outside MANUAL and GAIN modes.
        /// </summary>
        public virtual int AgcLimit
        {
            get { return Convert.ToInt32(m_VSConfiguration["AgcLimit"]); }
            set { m_VSConfiguration["AgcLimit"] = value; }
        }

        public virtual int CoarseIntegTime
        {
            get { return Convert.ToInt32(m_VSConfiguration["CoarseIntegTime"]); }
            set { m_VSConfiguration["CoarseIntegTime"] = value; }
        }

        public virtual int AnalogGain
        {
            get { return Convert.ToInt32(m_VSConfiguration["AnalogGain"]); }
            set { m_VSConfiguration["AnalogGain"] = value; }
        }

        public virtual int DigitalGain
        {
            get { return Convert.ToInt32(m_VSConfiguration["DigitalGain"]); }
            set { m_VSConfiguration["DigitalGain"] = value; }
        }

        public virtual int ColorGain
        {
            get { return Convert.ToInt32(m_VSConfiguration["ColorGain"]); }
            set { m_VSConfiguration["ColorGain"] = value; }
        }

        /// <summary>
        /// Expected to hold one of the names ColorLutSetConfigInsert compares against.
        /// </summary>
        public virtual string ColorLut
        {
            get { return Convert.ToString(m_VSConfiguration["ColorLut"]); }
            set { m_VSConfiguration["ColorLut"] = value; }
        }

        public virtual bool IceEnable
        {
            get { return Convert.ToBoolean(m_VSConfiguration["IceEnable"]); }
            set { m_VSConfiguration["IceEnable"] = value; }
        }

        public virtual int IceStrength
        {
            get { return Convert.ToInt32(m_VSConfiguration["IceStrength"]); }
            set { m_VSConfiguration["IceStrength"] = value; }
        }

        public virtual bool AutoCalibrationEnable
        {
            get { return Convert.ToBoolean(m_VSConfiguration["AutoCalibrationEnable"]); }
            set { m_VSConfiguration["AutoCalibrationEnable"] = value; }
        }

        public virtual string ShutterState
        {
            get { return Convert.ToString(m_VSConfiguration["ShutterState"]); }
            set { m_VSConfiguration["ShutterState"] = value; }
        }

        public virtual bool FrameAverager
        {
            get { return Convert.ToBoolean(m_VSConfiguration["FrameAverager"]); }
            set { m_VSConfiguration["FrameAverager"] = value; }
        }

        /// <summary>
        /// Expected to hold "day" or "night".
        /// </summary>
        public virtual string DayNightMode
        {
            get { return Convert.ToString(m_VSConfiguration["DayNightMode"]); }
            set { m_VSConfiguration["DayNightMode"] = value; }
        }

        public virtual bool BacklightCompensation
        {
            get { return Convert.ToBoolean(m_VSConfiguration["BacklightCompensation"]); }
            set { m_VSConfiguration["BacklightCompensation"] = value; }
        }

        public virtual int MaxAnalogGain
        {
            get { return Convert.ToInt32(m_VSConfiguration["MaxAnalogGain"]); }
            set { m_VSConfiguration["MaxAnalogGain"] = value; }
        }

        public virtual int BlackLevel
        {
            get { return Convert.ToInt32(m_VSConfiguration["BlackLevel"]); }
            set { m_VSConfiguration["BlackLevel"] = value; }
        }

        /// <summary>
        /// Stored rate. The ManagedCaptureRate handler sends CaptureRateInternal or SlowCapRate,
        /// never this value.
        /// </summary>
        public virtual int CaptureRate
        {
            get { return Convert.ToInt32(m_VSConfiguration["CaptureRate"]); }
            set { m_VSConfiguration["CaptureRate"] = value; }
        }

        /// <summary>
        /// Returns the same value as CaptureRateInternal, so every read asks the video input.
        /// </summary>
        public virtual int ManagedCaptureRate => CaptureRateInternal;

        public virtual int CaptureRateInternal
        {
            get {
                // Recomputed from the video input's optimal rate on every read. The cast throws
                // InvalidCastException if the input does not implement IManagedVideoAttribute.
                ComputedVideoRate result = ((IManagedVideoAttribute)ReferencedVideoInput()).GetOptimalVideoRate();
                int actualSetCaptureRate = result.VideoRateToApply.CaptureRate;

                // Logs only when the rate changes, so repeated reads stay quiet.
                if (m_PrevCaptureRateInternal != actualSetCaptureRate)
                {
                    m_PrevCaptureRateInternal = actualSetCaptureRate;
                    ms_Logger.Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_DEBUG, $"CaptureRateInternal: New CaptureRate: {result.VideoRateToApply.CaptureRate} for: {this.ToString()}");
                }

                return result.VideoRateToApply.CaptureRate;
            }
        }

        /// <summary>
        /// Lives only in memory, so each new instance starts at -1 and uses the managed rate.
        /// </summary>
        public virtual int SlowCapRate
        {
            get { return m_SlowCapRate; }
            set { m_SlowCapRate = value;}
        }

        /// <summary>
        /// Read by CreateSensorSetConfigInsert for bit 24 of SENSOR_SETUP. ForceConfiguration
        /// resets it on boards that do not allow it.
        /// </summary>
        public virtual bool NoSensorControl
        {
            get { return Convert.ToBoolean(m_VSConfiguration["NoSensorControl"]); }
            set { m_VSConfiguration["NoSensorControl"] = value; }
        }

        /// <summary>
        /// Only stored in memory; nothing in this class sends it.
        /// </summary>
        public virtual double Temperature
        {
            get { return m_Temperature; }
            set { m_Temperature = value; }
        }

        /// <summary>
        /// A long, passed to Insert uncast by ManualExposureSetConfigInsert.
        /// </summary>
        public virtual long ExposureTime
        {
            get { return Convert.ToInt64(m_VSConfiguration["ExposureTime"]); }
            set { m_VSConfiguration["ExposureTime"] = value; }
        }

        public virtual bool AutoLowLight
        {
            get { return Convert.ToBoolean(m_VSConfiguration["AutoLowLight"]); }
            set { m_VSConfiguration["AutoLowLight"] = value; }
        }

        public virtual  bool Force25Fps
        {
            get { return Convert.ToBoolean(m_VSConfiguration["Force25Fps"]); }
            set { m_VSConfiguration["Force25Fps"] = value; }
        }

        public virtual bool RegionOfInterestEnable
        {
            get { return Convert.ToBoolean(m_VSConfiguration["RegionOfInterestEnable"]); }
            set { m_VSConfiguration["RegionOfInterestEnable"] = value; }
        }

        /// <summary>
        /// Convert.ToUInt32 throws on a negative stored offset.
        /// </summary>
        public virtual uint RegionOfInterestOffsetX
        {
            get { return Convert.ToUInt32(m_VSConfiguration["RegionOfInterestOffsetX"]); }
            set { m_VSConfiguration["RegionOfInterestOffsetX"] = value; }
        }

        public virtual uint RegionOfInterestOffsetY
        {
            get { return Convert.ToUInt32(m_VSConfiguration["RegionOfInterestOffsetY"]); }
            set { m_VSConfiguration["RegionOfInterestOffsetY"] = value; }
        }

        public virtual int AEExposureCompensation
        {
            get { return Convert.ToInt32(m_VSConfiguration["AEExposureCompensation"]); }
            set { m_VSConfiguration["AEExposureCompensation"] = value; }
        }

        /// <summary>
        /// Compared ignoring case by TonemapModeSetConfigInsert.
        /// </summary>
        public virtual string TonemapMode
        {
            get { return Convert.ToString(m_VSConfiguration["TonemapMode"]); }
            set { m_VSConfiguration["TonemapMode"] = value; }
        }

        public virtual int TonemapShadowContrast
        {
            get { return Convert.ToInt32(m_VSConfiguration["TonemapShadowContrast"]); }
            set { m_VSConfiguration["TonemapShadowContrast"] = value; }
        }

        public virtual int TonemapHighlightContrast
        {
            get { return Convert.ToInt32(m_VSConfiguration["TonemapHighlightContrast"]); }
            set { m_VSConfiguration["TonemapHighlightContrast"] = value; }
        }

        public virtual int TonemapBlackPoint
        {
            get { return Convert.ToInt32(m_VSConfiguration["TonemapBlackPoint"]); }
            set { m_VSConfiguration["TonemapBlackPoint"] = value; }
        }

        public virtual int TonemapWhitePoint
        {
            get { return Convert.ToInt32(m_VSConfiguration["TonemapWhitePoint"]); }
            set { m_VSConfiguration["TonemapWhitePoint"] = value; }
        }

        public virtual int TonemapBrightness
        {
            get { return Convert.ToInt32(m_VSConfiguration["TonemapBrightness"]); }
            set { m_VSConfiguration["TonemapBrightness"] = value; }
        }

        /// <summary>
        /// Sends every registered property whose name is in propNameList as one batch. A handler
        /// that throws is logged and skipped. Errors reported by the device come back from
        /// DoConfigureSensor as InvalidRangeException.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            try
            {
                // Non-boot sensors and a null list send nothing, but the finally block below still
                // runs.
                if ((propNameList != null) && (m_IsBootSensor))
                {
                    // One list per call. Every handler appends to it, so the whole request becomes
                    // a single DoConfigureSensor call.
                    VariantList configList = new VariantList();

                    if (ReferencedVideoInput().IsInternal == false)
                    {
                        //No setup possible on DRV Hardware
                        return;
                    }

                    // propNameList is a list of PropertyNames that were received on the network IAPI
                    // m_SetConfigHandlers is a list of VideoSensorBase.xxx configuration names and the corresponding method to invoke if that property is found in the propNameList
                    // Items in the SetConfigHandler list (m_SetConfigHandlers) are added by Initialize()

                    var test = new List<string>( m_SetConfigHandlers.Keys);

                    // Handlers run in the dictionary's enumeration order, not in the order of
                    // propNameList. Each handler checks for its own name.
                    for (int i=0; i<test.Count; i++)
                    {
                        // Each handler has its own try, so one failing property leaves the other
                        // entries in the batch.
                        try
                        {
                            string propString = test[i];

                            var handlerData = m_SetConfigHandlers[propString];

                            // Every registered handler runs on every call and tests for its own
                            // name. Example: a list holding "Brightness" and "Hue" gives two
                            // entries, in table order, in one DoConfigureSensor call.
                            handlerData.SetAction(propNameList, propString, handlerData.PropEnum, handlerData.PropInfo, configList);
                        }
                        catch (Exception ex)
                        {
                            // Logged at info level with the property key.
                            ms_Logger.Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_INFO, "SetConfigToDestination {0} {1}", test[i], ex.ToString());

                            //Continue if single attributes fail
                        }
                    }

                    // After parsing the propNameList each property was mapped to a MediaProviderRpcSensorConfig enum in the m_SetConfigHandler
                    // that was used to call the corresponding VideoSensorBase method (e.g. CreateSensorSetConfigInsert).
                    // The method serialized the MediaProviderRpcSensorConfig enum into the configList

                    // Tell the destination to execute the configuration
                    if (configList.Count > 0)
                    {
                        // No RPC is made when no handler queued anything.
                        DoConfigureSensor(configList);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged; the try exists for the finally block.
                throw;
            }
            finally
            {
                //Special UseTransparentSerialPort case
                if ((propNameList != null) && (propNameList["UseTransparentSerialPort"] != null))
                {
                    // Runs even for non-boot sensors, external inputs and after a failure. The
                    // serial pass-through therefore follows the stored flag whenever
                    // "UseTransparentSerialPort" is in the list.
                    UpdateTransparentSerial(this.UseTransparentSerialPort);
                }
            }
        }

        /// <summary>
        /// Each entry carries the zone in the top 8 bits and the value in the low 24. The entries
        /// go out in this order: the values, then PRIVACY_SET_SPEC if width or height changed, then
        /// PRIVACY_SET if pan, tilt or zoom changed, then the enable flag, then the
        /// current-position values followed by PRIVACY_SET_CURR. Errors are logged and rethrown.
        /// </summary>
        public void SetPrivacyConfigToDestination(int Zone, Dictionary<string, object> Commands)
        {
            if (m_IsBootSensor == false)
            {
                return;
            }

            try
            {
                if (Commands != null)
                {
                    // These flags decide which apply commands follow the values. Size, position
                    // and current position each have their own apply entry.
                    bool doSetPrivacy = false;
                    bool doSetPrivacySpec = false;
                    bool doSetPrivacyCurrent = false;
                    VariantList configList = new VariantList();

                    if (ReferencedVideoInput().IsInternal == false)
                    {
                        //No setup possible on DRV Hardware
                        return;
                    }

                    // Setup Zone
                    object Val;
                    // Example: zone 1 with {Pan: 5, Enabled: true} queues PRIVACY_PAN 0x01000005,
                    // then PRIVACY_APPLY_PTZ 1, then PRIVACY_ENABLE 0x01000001.
                    if (Commands.TryGetValue("Pan", out Val))
                    {
                        doSetPrivacy = true;
                        // A negative pan keeps its 24-bit two's complement: zone 3 with pan -10
                        // gives 0x03FFFFF6. Zones above 255 lose their upper bits in the shift.
                        uint pan = (uint)(Zone << 24);
                        pan |= (uint)((Convert.ToInt32(Val) & 0xFFFFFF));
                        configList.Insert(pan, (uint)MediaProviderRpcSensorConfig.PRIVACY_PAN);
                    }

                    if (Commands.TryGetValue("Tilt", out Val))
                    {
                        doSetPrivacy = true;
                        uint tilt = (uint)(Zone << 24);
                        tilt |= (uint)((Convert.ToInt32(Val) & 0xFFFFFF));
                        configList.Insert(tilt, (uint)MediaProviderRpcSensorConfig.PRIVACY_TILT);
                    }

                    if (Commands.TryGetValue("Zoom", out Val))
                    {
                        doSetPrivacy = true;
                        // Zoom, width and height use Convert.ToUInt32, which throws on a negative
                        // value. Pan and tilt accept negatives.
                        uint zoom = (uint)(Zone << 24) | ((Convert.ToUInt32(Val) & 0xFFFFFF));
                        configList.Insert(zoom, (uint)MediaProviderRpcSensorConfig.PRIVACY_ZOOM);
                    }

                    if (Commands.TryGetValue("Width", out Val))
                    {
                        doSetPrivacySpec = true;
                        uint width = (uint)(Zone << 24) | ((Convert.ToUInt32(Val) & 0xFFFFFF));
                        configList.Insert(width, (uint)MediaProviderRpcSensorConfig.PRIVACY_WIDTH);
                    }

                    if (Commands.TryGetValue("Height", out Val))
                    {
                        doSetPrivacySpec = true;
                        uint height = (uint)(Zone << 24) | ((Convert.ToUInt32(Val) & 0xFFFFFF));
                        configList.Insert(height, (uint)MediaProviderRpcSensorConfig.PRIVACY_HEIGHT);
                    }

                    // Config Zone
                    if (doSetPrivacySpec == true)
                    {
                        // The apply entries carry the bare zone number, not shifted into the top
                        // byte.
                        uint SetPrivacySpec = (uint)Zone;
                        configList.Insert(SetPrivacySpec, (uint)MediaProviderRpcSensorConfig.PRIVACY_APPLY_SIZE);
                    }

                    // Apply Zone
                    if (doSetPrivacy == true)
                    {
                        uint SetPrivacy = (uint)Zone;
                        configList.Insert(SetPrivacy, (uint)MediaProviderRpcSensorConfig.PRIVACY_APPLY_PTZ);
                    }

                    // Activate/Deactivate
                    if (Commands.TryGetValue("Enabled", out Val))
                    {
                        // Bit 0 enables the zone. The value bits are otherwise 0.
                        uint setStatus = (uint)Zone << 24;

                        // Convert.ToBoolean accepts a bool or a parseable string such as "true".
                        if (Convert.ToBoolean(Val) == true)
                        {
                            setStatus |= 0x01;
                        }

                        configList.Insert(setStatus, (uint)MediaProviderRpcSensorConfig.PRIVACY_ENABLE);
                    }

                    // Apply current position
                    if (Commands.TryGetValue("CurrentPan", out Val))
                    {
                        // Uses the same packing as pan and tilt, under its own ids.
                        doSetPrivacyCurrent = true;
                        uint pan = (uint)(Zone << 24);
                        pan |= (uint)((Convert.ToInt32(Val) & 0xFFFFFF));
                        configList.Insert(pan, (uint)MediaProviderRpcSensorConfig.PRIVACY_CURRENT_PAN);
                    }

                    if (Commands.TryGetValue("CurrentTilt", out Val))
                    {
                        doSetPrivacyCurrent = true;
                        uint tilt = (uint)(Zone << 24);
                        tilt |= (uint)((Convert.ToInt32(Val) & 0xFFFFFF));
                        configList.Insert(tilt, (uint)MediaProviderRpcSensorConfig.PRIVACY_CURRENT_TILT);
                    }

                    if (doSetPrivacyCurrent == true)
                    {
                        // PRIVACY_SET_CURR carries 0, not the zone.
                        uint SetPrivacyCurr = 0;
                        configList.Insert(SetPrivacyCurr, (uint)MediaProviderRpcSensorConfig.PRIVACY_APPLY_CURRENT_POS);
                    }

                    // An empty Commands map, or one with none of the known keys, queues nothing
                    // and makes no call.
                    if (configList.Count > 0)
                    {
                        DoConfigureSensor(configList);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and then rethrown, so the caller still sees the error.
                ms_Logger.Log(TraceModule.TRACE_CORE_PROVIDERS, ex );
                throw;
            }
        }

        /// <summary>
        /// Queues one text line, keeping only the latest command set per line. The first caller
        /// starts a pool worker that drains the table. Later callers only add to it while the
        /// worker runs.
        /// </summary>
        public void SetTextConfigToDestination(int line, Dictionary<string, object> commands)
        {
            if (m_IsBootSensor == false)
            {
                return;
            }

            try
            {
                if (s_SetTextConfigThreadId == -1)
                {
                    // A null commands map is not queued when no worker is running.
                    if (commands != null)
                    {
                        lock (s_SetTextConfigThreadLock)
                        {
                            // Replace the entry for this line with the most recent command set.
                            s_TextCommands[line] = new TextConfigurationInfo { Commands = commands, Line = line };

                            // The returned id marks the worker as running until SetTextThread's
                            // finally resets it to -1.
                            s_SetTextConfigThreadId = ThreadManager.GetInstance().GetPoolThread(
                                ThreadManager.GetInstance().SystemThreadPoolId, "SetText", SetTextThread,
                                true, null);
                        }
                    }
                }
                else
                {
                    lock (s_SetTextConfigThreadLock)
                    {
                        // Just add the command sets to the list for the running thread to discover.
                        s_TextCommands[line] = new TextConfigurationInfo { Commands = commands, Line = line };

                    }
                }
            }
            catch (Exception ex)
            {
                ms_Logger.Log(TraceModule.TRACE_CORE_PROVIDERS, ex);
                throw;
            }
        }

        private void SetTextThread()
        {
            try
            {
                // Each pass drains the table, sends the sets, and repeats while new sets arrived
                // during sending.
                while (true)
                {
                    // The pending table is drained under the lock and sent outside it, so callers
                    // can keep queuing while a device call is in progress.
                    List<TextConfigurationInfo> commandSets = new List<TextConfigurationInfo>();
                    lock (s_SetTextConfigThreadLock)
                    {
                        // Values come out in dictionary order, so lines are not necessarily sent
                        // in ascending order.
                        commandSets.AddRange(s_TextCommands.Values);
                        s_TextCommands.Clear();
                    }

                    for (int i = 0; i < commandSets.Count; i++)
                    {
                        TextConfigurationInfo commandSet = commandSets[i];
                        if (commandSet != null)
                        {
                            VariantList configList = new VariantList();

                            // Returning here ends the worker. The finally block clears the thread
                            // id so the next call starts a new one.
                            if (ReferencedVideoInput().IsInternal == false)
                            {
                                //No setup possible on DRV Hardware
                                return;
                            }

                            Dictionary<string, object> commands = commandSet.Commands;
                            int line = commandSet.Line;

                            object val;

                            if (commands.TryGetValue("Enabled", out val))
                            {
                                // The line number fills the top byte.
                                uint enabled = (uint)(line << 24);

                                if (Convert.ToBoolean(val) == true)
                                {
                                    enabled |= 1;
                                }

                                configList.Insert(enabled, (uint)MediaProviderRpcSensorConfig.TEXT_ENABLE);
                            }

                            if (commands.TryGetValue("HorizontalOffset", out val))
                            {
                                uint offset = (uint)(line << 24);

                                // The offset is kept as 24-bit two's complement below the line
                                // number.
                                offset |= (uint)((Convert.ToInt32(val) & 0xFFFFFF));
                                configList.Insert(offset, (uint)MediaProviderRpcSensorConfig.TEXT_HORIZONTAL_OFFSET);
                            }

                            if (commands.TryGetValue("String", out val))
                            {
                                uint chars = (uint)(line << 24);
                                string text = Convert.ToString(val);

                                // The header entry with the line number must come immediately
                                // before the string, both under TEXT_CHARS.
                                configList.Insert(chars, (uint)MediaProviderRpcSensorConfig.TEXT_STRING);
                                configList.InsertAsciiString(text, (uint)MediaProviderRpcSensorConfig.TEXT_STRING);
                            }

                            if (configList.Count > 0)
                            {
                                // One call per line. An exception here leaves the loop, ends the
                                // worker, and drops any sets already taken from the table in this
                                // pass.
                                DoConfigureSensor(configList);
                            }
                        }
                    }

                    // After sending the necessary messages, check under the lock whether new command sets arrived.
                    // We only get out of here when no more command sets are pending, so the test is protected by the lock.
                    lock (s_SetTextConfigThreadLock)
                    {
                        if ( s_TextCommands.Count == 0 )
                            break;
                    }
                }
            }
            finally
            {
                // Resets even on exceptions, so a later call can start a new worker.
                s_SetTextConfigThreadId = -1;
            }
        }

        /// <summary>
        /// Sends direct lens and exposure commands from a name/value map. "Zoom", "Zoom_W_Speed",
        /// "AutomaticExposure", "AutoFocus", "Focus", "Focus_W_Speed" and "Iris" are deduplicated:
        /// repeating the last value sends nothing until CacheCommandClear. The other commands are
        /// sent every time.
        /// </summary>
        public void SendCommandsToDestination(Dictionary<string, object> Commands)
        {
            if (m_IsBootSensor == false)
            {
                return;
            }

            try
            {
                if (Commands != null)
                {
                    VariantList configList = new VariantList();

                    if (ReferencedVideoInput().IsInternal == false)
                    {
                        //No setup possible on DRV Hardware
                        return;
                    }

                    object val;
                    // The moving event is set before the dedupe check, so a repeated zoom still
                    // signals movement even when nothing is queued.
                    if (Commands.TryGetValue("Zoom", out val))
                    {
                        m_SensorMovingEvent?.Set();
                        CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.ZOOM_LEVEL, Convert.ToUInt32(val), configList);
                    }

                    // A speed of 0 is queued without signaling movement.
                    if (Commands.TryGetValue("Zoom_W_Speed", out val))
                    {
                        if (Convert.ToUInt32(val) != 0)
                        {
                            m_SensorMovingEvent?.Set();
                        }
                        CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.ZOOM_W_SPEED, Convert.ToUInt32(val), configList);
                    }

                    if (Commands.TryGetValue("AutomaticExposure", out val))
                    {
                        // The string is mapped through ConvertAutomaticExposure, so an unknown
                        // name sends AUTO. The stored AutomaticExposure is not changed by this
                        // command.
                        CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.AUTOMATIC_EXPOSURE, (uint)ConvertAutomaticExposure(Convert.ToString(val)), configList);
                    }

                    if (Commands.TryGetValue("AutoFocus", out val))
                    {
                        // Convert.ToBoolean accepts a bool or a string such as "false".
                        CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.AUTO_FOCUS, Convert.ToBoolean(val) ? 1u : 0u, configList);
                    }

                    if (Commands.TryGetValue("Focus", out val))
                    {
                        m_SensorMovingEvent?.Set();
                        // Sent under FOCUS_LEVEL here, while the FocusLevel property handler sends
                        // PRECISE_FOCUS.
                        CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.FOCUS_LEVEL, Convert.ToUInt32(val), configList);
                    }

                    if (Commands.TryGetValue("Focus_W_Speed", out val))
                    {
                        if (Convert.ToUInt32(val) != 0)
                        {
                            m_SensorMovingEvent?.Set();
                        }
                        CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.FOCUS_W_SPEED, Convert.ToUInt32(val), configList);
                    }

                    if (Commands.TryGetValue("Iris", out val))
                    {
                        m_SensorMovingEvent?.Set();
                        CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.IRIS_LEVEL, Convert.ToUInt32(val), configList);
                    }

                    if (Commands.TryGetValue("GotoPreset", out val))
                    {
                        m_SensorMovingEvent?.Set();
                        // Presets and home commands are never deduplicated, so each request is
                        // queued.
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.GOTO_PRESET);
                    }

                    if (Commands.TryGetValue("SetPreset", out val))
                    {
                        // Among the preset commands only GotoPreset and GotoHome signal movement.
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.SET_PRESET);
                    }

                    if (Commands.TryGetValue("ClearPreset", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.CLEAR_PRESET);
                    }

                    if (Commands.TryGetValue("GotoHome", out val))
                    {
                        m_SensorMovingEvent?.Set();
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.GOTO_HOME);
                    }

                    if (Commands.TryGetValue("SetHome", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.SET_HOME);
                    }

                    if (Commands.TryGetValue("ClearHome", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.CLEAR_HOME);
                    }

                    if (Commands.TryGetValue("TriggerFocus", out val))
                    {
                        m_SensorMovingEvent?.Set();
                        // Signals movement like the goto commands.
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.TRIGGER_FOCUS);
                    }

                    if (Commands.TryGetValue("GotoZoom", out val))
                    {
                        m_SensorMovingEvent?.Set();
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.GOTO_ZOOM);
                    }

                    // Unlike "Zoom", this bypasses the dedupe cache and leaves it unchanged.
                    if (Commands.TryGetValue("ZoomLevel", out val))
                    {
                        m_SensorMovingEvent?.Set();
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.ZOOM_LEVEL);
                    }

                    if (Commands.TryGetValue("GotoFocus", out val))
                    {
                        m_SensorMovingEvent?.Set();

                        // Moving to a focus position turns autofocus off in the stored
                        // configuration and queues AUTO_FOCUS 0 ahead of GOTO_FOCUS.
                        if (this.AutoFocus == true)
                        {
                            // The setter stores false, so the entry queued next carries 0.
                            this.AutoFocus = false;
                            configList.Insert((AutoFocus ? 1u : 0u), (uint)MediaProviderRpcSensorConfig.AUTO_FOCUS);
                        }

                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.GOTO_FOCUS);
                    }

                    if (Commands.TryGetValue("GotoIris", out val))
                    {
                        m_SensorMovingEvent?.Set();

                        // Iris can only be driven in IRIS or MANUAL mode. AUTO becomes IRIS, and
                        // any other mode becomes MANUAL. The new mode is stored and queued before
                        // GOTO_IRIS.
                        MediaProviderRpcSensorAutomaticExposureMode aeMode = (MediaProviderRpcSensorAutomaticExposureMode)this.AutomaticExposure;
                        // Example: in mode AUTO, GotoIris 500 stores iris, queues
                        // AUTOMATIC_EXPOSURE with iris's number, then GOTO_IRIS 500.
                        if ((aeMode != MediaProviderRpcSensorAutomaticExposureMode.IRIS) && (aeMode != MediaProviderRpcSensorAutomaticExposureMode.MANUAL))
                        {
                            if (aeMode == MediaProviderRpcSensorAutomaticExposureMode.AUTO)
                            {
                                this.AutomaticExposure = ExposureMode.iris;
                            }
                            else
                            {
                                this.AutomaticExposure = ExposureMode.manual;
                            }

                            // Goes through the dedupe cache, so if AUTOMATIC_EXPOSURE last queued
                            // already held this value, only GOTO_IRIS goes out.
                            CacheCommandIfNotEqual((uint)MediaProviderRpcSensorConfig.AUTOMATIC_EXPOSURE, (uint)AutomaticExposure, configList);
                        }

                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.GOTO_IRIS);
                    }

                    if (Commands.TryGetValue("ShutterSpeed", out val))
                    {
                        // Sent directly, without the exposure-mode checks that
                        // ManualExposureSetConfigInsert applies to the stored value.
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.SHUTTER_SPEED);
                    }

                    if (Commands.TryGetValue("GainLevel", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.GAIN_LEVEL);
                    }

                    if (Commands.TryGetValue("BoostGainLevel", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.BOOST_GAIN_LEVEL);
                    }

                    if (Commands.TryGetValue("GainLimit", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.GAIN_LIMIT);
                    }

                    if (Commands.TryGetValue("BrightLevel", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.BRIGHT);
                    }

                    if (Commands.TryGetValue("TriggerWhiteBalance", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.TRIGGER_WHITE_BALANCE);
                    }

                    if (Commands.TryGetValue("TriggerImageCalibration", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.TRIGGER_CALIBRATION);
                    }

                    if (Commands.TryGetValue("NoiseReductionMode", out val))
                    {
                        // NoiseReductionMode and AntiBandingMode take numeric RPC values here, not
                        // the names their property handlers map.
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.NOISE_REDUCTION_MODE);
                    }

                    if (Commands.TryGetValue("AntiBandingMode", out val))
                    {
                        configList.Insert(Convert.ToUInt32(val), (uint)MediaProviderRpcSensorConfig.ANTI_BANDING_MODE);
                    }


                    // Tell the destination to execute the configuration
                    if (configList.Count > 0)
                    {
                        DoConfigureSensor(configList);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Counts failed status calls across all sensors for the life of the process and is never
        /// reset. From the fourth failure on, each failure throws.
        /// </summary>
        private static int s_GetSensorStatusErrCnt = 0; //Allow up to 3 errors before throwing

        // Enabled Static To allow FindNewHardware to check sensor status
        private static void GetStatusFromDestinationInternal(BoardInfoBoardCpuInfo TargetCpu, int InputId, Dictionary<MediaProviderRpcSensorConfig, object> ValuesList)
        {
            // Fills ValuesList in place. Each key goes out with its value when that value is an
            // int, and with 0 otherwise. Every identifier in the reply must be one of the
            // requested keys, or this throws. After a failed call below the error limit, the
            // dictionary keeps its request values (null for a fresh request).
            if (ValuesList != null)
            {
                VariantList getStatusList = new VariantList();

                foreach (var kvScan in ValuesList)
                {
                    var key = kvScan.Key;
                    uint val = 0;

                    object valObj = kvScan.Value;

                    if (valObj != null)
                    {
                        // Only boxed ints are sent. A uint, long or bool value goes out as 0;
                        // DetectType passes its protocol as an int, which meets this rule.
                        if (valObj is int variable)
                        {
                            val = (uint)variable;
                        }
                    }

                    getStatusList.Insert(val, (uint)key);
                }

                if (getStatusList.Count > 0)
                {
                    IntPtr configOutput = IntPtr.Zero;
                    IntPtr unmanagedGetStatusList;
                    // The request is serialized to an unmanaged buffer that is released with
                    // VariantListReleaseStream on the success and failure paths below.
                    getStatusList.SerializeToUnmanaged(out unmanagedGetStatusList);

                    int ret = LibWrap.VideoInputManagerGetSensorStatus(
                                                                            TargetCpu.BoardId,
                                                                            TargetCpu.CpuId,
                                                                            InputId,
                                                                            unmanagedGetStatusList,
                                                                            ref configOutput);
                    // Reply values replace the dictionary entries in place, so callers read
                    // results from the dictionary they passed.
                    if (ret == 0)
                    {
                        VariantList valList = new VariantList();
                        valList.DeserializeFromUnmanaged(configOutput);

                        // Buffers are released here and the handles zeroed, so the release below
                        // does not free them a second time.
                        if (unmanagedGetStatusList != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(unmanagedGetStatusList);
                            unmanagedGetStatusList = IntPtr.Zero;
                        }

                        if (configOutput != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(configOutput);
                            configOutput = IntPtr.Zero;
                        }

                        foreach (Variant val in valList)
                        {
                            MediaProviderRpcSensorConfig retIdx = (MediaProviderRpcSensorConfig)val.Identifier;

                            if (ValuesList.ContainsKey(retIdx))
                            {
                                ValuesList[retIdx] = val.Value;
                            }
                            else
                            {
                                // Both buffers are already released here, and entries before the
                                // unknown one are already written into ValuesList.
                                throw new Exception("Identifier not present in request " + val.Identifier.ToString());
                            }
                        }
                    }
                    else
                    {
                        s_GetSensorStatusErrCnt++;
                        if (s_GetSensorStatusErrCnt > 3)
                            throw new Exception("Repeated Error in LibWrap.VideoInputManagerGetSensorStatus ");
                        
                        // Failures below the limit are logged as warnings and leave ValuesList
                        // unchanged.
                        IonLogger.GetInstance().Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_WARNING, "VideoSensorBase::GetStatusFromDestinationInternal:  VideoInputManagerGetSensorStatus returned error {0}.", ret);
                    }

                    // Releases the request buffer when the call failed.
                    if (unmanagedGetStatusList != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(unmanagedGetStatusList);
                    }

                    if (configOutput != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(configOutput);
                        configOutput = IntPtr.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// Boot sensors only. Reads the requested status and refreshes the cached zoom, focus and
        /// iris positions with a timestamp. ConfigurationUpdated fires only for the positions that
        /// changed. Any error marks the sensor undetected and not alive, then rethrows.
        /// </summary>
        public void GetStatusFromDestination(Dictionary<MediaProviderRpcSensorConfig, object> ValuesList)
        {
            if (m_IsBootSensor == false)
            {
                return;
            }

            try
            {
                if (ValuesList != null)
                {
                    // The static helper does the device call. This method adds the boot check and
                    // the bookkeeping below.
                    GetStatusFromDestinationInternal(this.ReferencedVideoInput().RemoteCpu, this.ReferencedVideoInput().BoardInput, ValuesList);

                    List<string> changedConfigs = new List<string>();

                    object valObj;

                    if (ValuesList.TryGetValue(MediaProviderRpcSensorConfig.PRECISE_ZOOM, out valObj))
                    {
                        // A value left null by a failed call converts to 0 and is stored as the
                        // new position.
                        int newVal = Convert.ToInt32(valObj);
                        // Example: a cached zoom of 400 and a reply of 420 add "ZoomLevel" to the
                        // list and store 420.
                        if (newVal != m_LastPreciseZoom)
                        {
                            changedConfigs.Add("ZoomLevel");
                        }
                        m_LastPreciseZoom = newVal;
                        // The timestamp is refreshed even when the value is unchanged.
                        // GotoPosition uses it to skip reads.
                        m_LastPreciseZoomTs = DateTime.Now;
                    }

                    if (ValuesList.TryGetValue(MediaProviderRpcSensorConfig.PRECISE_FOCUS, out valObj))
                    {
                        int newVal = Convert.ToInt32(valObj);
                        if (newVal != m_LastPreciseFocus)
                        {

                            changedConfigs.Add("FocusLevel");
                        }
                        m_LastPreciseFocus = newVal;
                        m_LastPreciseFocusTs = DateTime.Now;
                    }
                    if (ValuesList.TryGetValue(MediaProviderRpcSensorConfig.PRECISE_IRIS, out valObj))
                    {
                        int newVal = Convert.ToInt32(valObj);
                        if (newVal != m_LastPreciseIris)
                        {

                            changedConfigs.Add("IrisLevel");
                        }
                        m_LastPreciseIris = newVal;
                        m_LastPreciseIrisTs = DateTime.Now;
                    }

                    if (ValuesList.TryGetValue(MediaProviderRpcSensorConfig.DETECTION_STATUS, out valObj))
                    {
                        // Nonzero means detected.
                        m_SensorDetected = (Convert.ToInt32(valObj) != 0);
                    }

                    if (ValuesList.TryGetValue(MediaProviderRpcSensorConfig.PING, out valObj))
                    {
                        // A nonzero numeric reply counts as alive.
                        m_SensorAlive = Convert.ToBoolean(valObj);
                    }

                    if (changedConfigs.Count != 0)
                    {
                        // Raised on the calling thread with force false, after all caches are
                        // updated.
                        FireConfigurationUpdated(changedConfigs );
                    }
                }
            }
            catch (Exception ex)
            {
                ms_Logger.Log(TraceModule.TRACE_CORE_PROVIDERS, ex);
                m_SensorDetected = false;
                m_SensorAlive = false;
                throw;
            }
        }

        /// <summary>
        /// Relative moves add the given offsets to the last read zoom, focus and iris positions,
        /// clamped to 0..65535. The result is written back into Values, the caller's dictionary.
        /// Absolute values pass through unchanged.
        /// </summary>
        public void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        {
            if (relative)
            {
                // Only stale positions are requested, so the request may be empty and skip the
                // device read entirely.
                var scanRequest = new Dictionary<MediaProviderRpcSensorConfig, object>();

                // Positions read within the last 2 seconds are reused. Quick successive relative
                // moves therefore add to the cached value rather than to a fresh reading.
                if ((DateTime.Now - m_LastPreciseZoomTs).TotalSeconds > 2)
                {
                    scanRequest.Add(MediaProviderRpcSensorConfig.PRECISE_ZOOM, null);
                }
                if ((DateTime.Now - m_LastPreciseFocusTs).TotalSeconds > 2)
                {
                    scanRequest.Add(MediaProviderRpcSensorConfig.PRECISE_FOCUS, null);
                }
                if ((DateTime.Now - m_LastPreciseIrisTs).TotalSeconds > 2)
                {
                    scanRequest.Add(MediaProviderRpcSensorConfig.PRECISE_IRIS, null);
                }

                if (scanRequest.Count > 0)
                {
                    // Goes through GetStatusFromDestination, so a non-boot sensor reads nothing
                    // and keeps its cached values. This call may also raise ConfigurationUpdated.
                    GetStatusFromDestination(scanRequest);
                }

                int v;
                if (Values.TryGetValue(VideoSensorCommand.Zoom_W, out v))
                {
                    // Clamped to the 16-bit range: a cached 65000 plus 1000 gives 65535, and a
                    // cached 100 minus 500 gives 0.
                    v += m_LastPreciseZoom;
                    Values[VideoSensorCommand.Zoom_W] = Math.Min(0xFFFF, Math.Max(0, v));
                }
                if (Values.TryGetValue(VideoSensorCommand.Focus_W, out v))
                {
                    v += m_LastPreciseFocus;
                    Values[VideoSensorCommand.Focus_W] = Math.Min(0xFFFF, Math.Max(0, v));
                }
                if (Values.TryGetValue(VideoSensorCommand.Iris, out v))
                {
                    v += m_LastPreciseIris;
                    Values[VideoSensorCommand.Iris] = Math.Min(0xFFFF, Math.Max(0, v));
                }
            }

            // Absolute and relative moves share the path from here on.
            Dictionary<string, object> setRequest = new Dictionary<string, object>();

            int val;
            if (Values.TryGetValue(VideoSensorCommand.Zoom_W, out val))
            {
                // With digital zoom the raw 16-bit value spans the optical and digital range.
                // Without it the value is scaled to 0..100 by integer division: 32768 gives
                // 32768*100/65535 = 50.
                if (DigitalZoomEnable == true)
                {
                    // Zoom amount traverse both optical and digital
                    setRequest.Add("GotoZoom", (uint)val);
                }
                else
                {
                    // Zoom amount [0, 100]
                    setRequest.Add("ZoomLevel", (uint)(val * 100 / 65535));
                }

            }
            if (Values.TryGetValue(VideoSensorCommand.Focus_W, out val))
            {
                // GotoFocus turns autofocus off; see SendCommandsToDestination.
                setRequest.Add("GotoFocus", (uint)val);
            }
            if (Values.TryGetValue(VideoSensorCommand.Iris, out val))
            {
                // Setting GotoIris will enable manual exposure and iris mode
                setRequest.Add("GotoIris", (uint)val);
            }

            // Nothing is sent when Values holds none of the three commands.
            if (setRequest.Count > 0)
            {
                // None of the commands built here use the dedupe cache, so the same target is sent
                // again on each call.
                SendCommandsToDestination(setRequest);
            }
        }

        /// <summary>
        /// Cached positions from the last read, returned without contacting the device.
        /// </summary>
        internal int PreciseZoom { get { return m_LastPreciseZoom; } }

        internal int PreciseFocus { get { return m_LastPreciseFocus; } }

        internal int PreciseIris { get { return m_LastPreciseIris; } }

        /// <summary>
        /// Signaled whenever a move command is queued; see m_SensorMovingEvent.
        /// </summary>
        public ManualResetEvent PositionChangeEvent { get { return m_SensorMovingEvent; } }
        #endregion [ Sensor Controls ]

        #region [ Configuration Management ]
        /// <summary>
        /// Export current sensor configuration
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="memory"></param>
        public void Export(System.IO.StreamWriter writer, bool memory)
        {
            // Delegates entirely to the configuration; memory is passed on unchanged.
            m_VSConfiguration.Export(writer, memory);
        }

        /// <summary>
        /// Reloads the named entries, then assigns each successfully refreshed property to itself
        /// so that setters in derived sensors run with the new stored value. This relies on Refresh
        /// returning one state per name in the same order. Names with no writable property are
        /// skipped. For ZoomLevel, FocusLevel, IrisLevel and DigitalZoomLevel, this reassigns the
        /// in-memory position, not the refreshed boot value.
        /// </summary>
        public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            // The statuses come back as a list parallel to propertyNames.
            List<PropertyDescription> propertyStates = m_VSConfiguration.Refresh(propertyNames);

            int i = 0;

            foreach (PropertyName name in propertyNames)
            {
                if (propertyStates[i].Status == AttributeStatus.ok)
                {
                    // GetType() gives the runtime type, so properties added by derived sensors are
                    // found.
                    PropertyInfo propertyInfo = GetType().GetProperty(name.Name);

                    // Must be after config refresh to get right value
                    if (propertyInfo != null && propertyInfo.CanWrite)
                    {
                        // Example: a refreshed "Brightness" of 40 is read and written back as 40,
                        // running any setter override.
                        propertyInfo.SetValue(this, propertyInfo.GetValue(this, null), null);
                    }
                }
                i++;
            }

            return propertyStates;
        }

        public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            // Persists through the configuration only. In-memory positions such as ZoomLevel are
            // not written by this call.
            return m_VSConfiguration.Persist(propertyNames);
        }

        #endregion [ Configuration Management ]

        #region [ Executing/Storage Helpers ]
        /*!
         *  Get a reference to the VideoInput object corresponding to
         *  the VideoSensor. If not already acquired, resolve the
         *  Unique id by calling VideoInputManager on the corresponding
         *  VideoInputUniqueId. Since this is called at each sendConfigToDestination,
         *  the provider is insured of staying synchronized.
         */
        public IVideoInput ReferencedVideoInput()
        {
            // Resolved once and cached. When the service or the input is missing, this returns
            // null and tries again on the next call.
            VideoInputManagerService videoInputManagerService;
            if (m_VideoInput == null)
            {
                // The cast throws InvalidCastException if the registered service is of another
                // type.
                videoInputManagerService = (VideoInputManagerService)m_ServiceManager.GetService("VideoInputManagerService");
                if (videoInputManagerService != null)
                    m_VideoInput = videoInputManagerService.GetVideoInput(VideoInputUniqueId);
            }
            return m_VideoInput;
        }

        /// <summary>
        /// Case-insensitive. Unknown or unmapped names give AUTO. Enum.TryParse also accepts
        /// numeric strings, which give AUTO unless the number is a mapped mode.
        /// </summary>
        public static MediaProviderRpcSensorAutomaticExposureMode ConvertAutomaticExposure(string str)
        {
            MediaProviderRpcSensorAutomaticExposureMode mode = MediaProviderRpcSensorAutomaticExposureMode.AUTO;

            ExposureMode exposureMode;
            // Example: "Manual" parses ignoring case to manual and returns MANUAL, while "bogus"
            // returns AUTO.
            if (Enum.TryParse(str, true, out exposureMode))
            {
                // A linear search on the value side of the 13-entry table.
                foreach (var kvLut in AUTO_EXPOSURE_LUT)
                {
                    if (kvLut.Value == exposureMode)
                    {
                        mode = kvLut.Key;
                        break;
                    }
                }
            }

            return mode;
        }

        /// <summary>
        /// An unmapped RPC mode gives default(ExposureMode), numeric 0.
        /// </summary>
        public static ExposureMode ConvertBackAutomaticExposure(MediaProviderRpcSensorAutomaticExposureMode ae)
        {
            // TryGetValue leaves val at its default when the mode is missing.
            AUTO_EXPOSURE_LUT.TryGetValue(ae, out var val);
            return val;
        }

        /// <summary>
        /// Single table for both directions. A mode missing here converts to AUTO one way and to
        /// default(ExposureMode) the other.
        /// </summary>
        private static readonly Dictionary<MediaProviderRpcSensorAutomaticExposureMode, ExposureMode> AUTO_EXPOSURE_LUT = new Dictionary<MediaProviderRpcSensorAutomaticExposureMode, ExposureMode>
        {
            { MediaProviderRpcSensorAutomaticExposureMode.AUTO,         ExposureMode.auto        },
            { MediaProviderRpcSensorAutomaticExposureMode.SHUTTER,      ExposureMode.shutter     },
            { MediaProviderRpcSensorAutomaticExposureMode.IRIS,         ExposureMode.iris        },
            { MediaProviderRpcSensorAutomaticExposureMode.MANUAL,       ExposureMode.manual      },
            { MediaProviderRpcSensorAutomaticExposureMode.BRIGHT,       ExposureMode.bright      },
            { MediaProviderRpcSensorAutomaticExposureMode.AUTO_IR1,     ExposureMode.autoir1    },
            { MediaProviderRpcSensorAutomaticExposureMode.AUTO_IR2,     ExposureMode.autoir2    },
            { MediaProviderRpcSensorAutomaticExposureMode.AUTO_PLUS,    ExposureMode.autoplus   },
            { MediaProviderRpcSensorAutomaticExposureMode.AUTO_PLUS_IR1,ExposureMode.autoplusir1 },
            { MediaProviderRpcSensorAutomaticExposureMode.AUTO_PLUS_IR2,ExposureMode.autoplusir2 },
            { MediaProviderRpcSensorAutomaticExposureMode.AUTO_PLUS_IR3,ExposureMode.autoplusir3 },
            { MediaProviderRpcSensorAutomaticExposureMode.EXPOSURE,     ExposureMode.exposure    },
            { MediaProviderRpcSensorAutomaticExposureMode.GAIN,         ExposureMode.gain        }
        };

        /// <summary>
        /// Sends one batch to the input's CPU. A nonzero return means the device rejected
        /// something. The reply's first entry is a count, and any further entries name the rejected
        /// configuration ids with their result codes. An InvalidRangeException carrying them is
        /// thrown after the buffers are freed. A nonzero return with an empty reply throws nothing.
        /// </summary>
        public void DoConfigureSensor(VariantList configList)
        {
            IntPtr configOutput = IntPtr.Zero;
            string errorStr = string.Empty;

            // Every entry is logged at dump level before sending.
            foreach (Variant conf in configList)
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_CORE_PROVIDERS, TraceLevel.TRACE_DUMP,
                    $"SetConfigToDestination:VideoSensor: Configuration: {(MediaProviderRpcSensorConfig)conf.Identifier} : {conf.Value}");
            }

            configList.SerializeToUnmanaged(out var unmanagedList);

            // There is no boot-sensor or internal-input check here; the public callers make those
            // checks first.
            if (LibWrap.VideoInputManagerConfigureSensor(ReferencedVideoInput().RemoteCpu.BoardId, 
                                                         ReferencedVideoInput().RemoteCpu.CpuId, 
                                                         ReferencedVideoInput().BoardInput,
                                                         unmanagedList,
                                                         ref configOutput) != 0)
            {
                VariantList valList = new VariantList();
                valList.DeserializeFromUnmanaged(configOutput);

                // Released and zeroed here, so the release after this block does not free them
                // twice.
                if (unmanagedList != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(unmanagedList);
                    unmanagedList = IntPtr.Zero;
                }

                if (configOutput != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(configOutput);
                    configOutput = IntPtr.Zero;
                }

                if (valList.Count == 1)
                { 
                    // if we got back one value (the count at the end) there was an parsing error
                    errorStr = "VideoInputManagerConfigureSensor: Error in parsing data";
                }
                else if (valList.Count > 1) // if we got back more than count, there were errors
                {
                    // Example: a count entry plus two rejected entries give a header line naming
                    // the sensor type and one line per rejected id with its Result code.
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.AppendLine("Error on Parameters VideoSensor " + this.SensorType.ToString() + " :");
                    var ie = valList.GetEnumerator();
                    // Skips the leading count entry.
                    ie.MoveNext();
                    while (ie.MoveNext())
                    {
                        string conf = ((MediaProviderRpcSensorConfig)ie.Current.Identifier).ToString();

                        sb.AppendLine("\t" + conf + " Code " + ie.Current.Result.ToString());
                    }
                    errorStr += sb.ToString();
                }
            }

            // Reached on success too, and releases the buffers the error branch did not.
            if (unmanagedList != IntPtr.Zero)
            {
                LibWrap.VariantListReleaseStream(unmanagedList);
            }

            if (configOutput != IntPtr.Zero)
            {
                LibWrap.VariantListReleaseStream(configOutput);
            }

            if (errorStr != String.Empty)
            {
                throw new InvalidRangeException(errorStr);
            }
        }

        /// <summary>
        /// Types without a case, including NONE, map to TYPE_NONE. Keep in step with
        /// ConvertSensorTypeFromRpc.
        /// </summary>
        private static MediaProviderRpcSensorType ConvertSensorTypeToRpc(VideoSensorType SensorType)
        {
            MediaProviderRpcSensorType rpcSensorType;

            switch (SensorType)
            {
                // Covers more types than ParseSensorType accepts, including types that only
                // detection or a stored enum name can produce.
                case VideoSensorType.SONY_E100_HD:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_E100_HD;
                    break;
                case VideoSensorType.sony_fcb_h11:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_H11;
                    break;
                case VideoSensorType.sony_fcb_eh6300:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EH6300;
                    break;
                case VideoSensorType.sony_fcb_eh6500:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EH6500;
                    break;
                case VideoSensorType.sony_fcb_eh3150:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EH3150;
                    break;
                case VideoSensorType.sony_fcb_ev7100:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EV7100;
                    break;
                case VideoSensorType.sony_fcb_ev5500:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EV5500;
                    break;
                case VideoSensorType.sony_fcb_ev7500:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EV7500;
                    break;
                case VideoSensorType.sony_fcb_ma130:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_MA130;
                    break;
                case VideoSensorType.sony_fcb_ma132:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_MA132;
                    break;
                case VideoSensorType.hitachi_disc120r:
                    rpcSensorType = MediaProviderRpcSensorType.HITACHI_DISC120R;
                    break;
                case VideoSensorType.sony_fcb_ev7520:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EV7520;
                    break;
                case VideoSensorType.sony_fcb_ev5300:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EV5300;
                    break;
                case VideoSensorType.sony_fcb_ma133:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_MA133;
                    break;
                case VideoSensorType.hitachi_disc210:
                    rpcSensorType = MediaProviderRpcSensorType.HITACHI_DISC210;
                    break;
                case VideoSensorType.hitachi_disc231:
                    rpcSensorType = MediaProviderRpcSensorType.HITACHI_DISC231;
                    break;
                case VideoSensorType.hitachi_disc231t:
                    rpcSensorType = MediaProviderRpcSensorType.HITACHI_DISC231T;
                    break;
                case VideoSensorType.hitachi_disc233:
                    rpcSensorType = MediaProviderRpcSensorType.HITACHI_DISC233;
                    break;
                case VideoSensorType.sony_imx298:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_IMX298;
                    break;
                // Pairs whose names differ occur here and must match their reverse cases in
                // ConvertSensorTypeFromRpc.
                case VideoSensorType.hitachi_dcc750:
                    rpcSensorType = MediaProviderRpcSensorType.HITACHI_RD550R;
                    break;
                case VideoSensorType.hitachi_dcc740:
                    rpcSensorType = MediaProviderRpcSensorType.HITACHI_RD530G;
                    break;
                case VideoSensorType.sony_imx274:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_IMX274;
                    break;
                case VideoSensorType.ktnc_xbckz10:
                    rpcSensorType = MediaProviderRpcSensorType.KTNC_XBCKZ10;
                    break;
                case VideoSensorType.tamron_mp1010m:
                    rpcSensorType = MediaProviderRpcSensorType.TAMRON_MP1010M;
                    break;
                case VideoSensorType.visca_generic:
                    rpcSensorType = MediaProviderRpcSensorType.VISCA_GENERIC;
                    break;
                case VideoSensorType.boson_320:
                    rpcSensorType = MediaProviderRpcSensorType.BOSON_240;
                    break;
                case VideoSensorType.boson_640:
                    rpcSensorType = MediaProviderRpcSensorType.BOSON_640;
                    break;
                case VideoSensorType.boson_640_plus:
                    rpcSensorType = MediaProviderRpcSensorType.BOSON_640_PLUS;
                    break;
                case VideoSensorType.kt1080:
                    rpcSensorType = MediaProviderRpcSensorType.KTNC_KT1000;
                    break;
                case VideoSensorType.ktnc_atc_hz7833:
                    rpcSensorType = MediaProviderRpcSensorType.KTNC_ATC_HZ7833;
                    break;
                case VideoSensorType.sony_fcb_ev7520a:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EV7520A;
                    break;
                case VideoSensorType.tamron_mp1110m:
                    rpcSensorType = MediaProviderRpcSensorType.TAMRON_MP1110M;
                    break;
                case VideoSensorType.videology_24z21w10x:
                    rpcSensorType = MediaProviderRpcSensorType.VIDEOLOGY_24Z21W_10X;
                    break;
                case VideoSensorType.sony_fcb_er8530:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_ER8530;
                    break;
                case VideoSensorType.sony_fcb_er8550:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_ER8550;
                    break;
                case VideoSensorType.sony_fcb_es8230:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_ES8230;
                    break;
                case VideoSensorType.ktnc_atc_hz5533:
                    rpcSensorType = MediaProviderRpcSensorType.KTNC_ATC_HZ5533;
                    break;
                case VideoSensorType.ktnc_atc_hz5510:
                    rpcSensorType = MediaProviderRpcSensorType.KTNC_ATC_HZ5510;
                    break;
                case VideoSensorType.ktnc_atc_hz5512w:
                    rpcSensorType = MediaProviderRpcSensorType.KTNC_ATC_HZ5512W;
                    break;
                case VideoSensorType.sony_imx386:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_IMX386;
                    break;
                case VideoSensorType.omnivision_ov12a10:
                    rpcSensorType = MediaProviderRpcSensorType.OMNIVISION_OV12A10;
                    break;
                case VideoSensorType.omnivision_ov12a10_dual:
                    rpcSensorType = MediaProviderRpcSensorType.OMNIVISION_OV12A10_DUAL;
                    break;
                case VideoSensorType.drs_tenum_640:
                    rpcSensorType = MediaProviderRpcSensorType.DRS_TENUM_640;
                    break;
                case VideoSensorType.drs_tenum_1280:
                    rpcSensorType = MediaProviderRpcSensorType.DRS_TENUM_1280;
                    break;
                case VideoSensorType.sony_fcb_ev9500l:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EV9500L;
                    break;
                case VideoSensorType.sony_fcb_ev9520l:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_FCB_EV9520L;
                    break;
                case VideoSensorType.tamron_mp3010m:
                    rpcSensorType = MediaProviderRpcSensorType.TAMRON_MP3010M;
                    break;
                case VideoSensorType.sony_imx415:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_IMX415;
                    break;
                case VideoSensorType.sony_imx675:
                    rpcSensorType = MediaProviderRpcSensorType.SONY_IMX675;
                    break;
                case VideoSensorType.alliedvision_alvium_1800c291:
                    rpcSensorType = MediaProviderRpcSensorType.ALLIEDVISION_ALVIUM_1800C291;
                    break;
                case VideoSensorType.custom:
                    rpcSensorType = MediaProviderRpcSensorType.CUSTOM;
                    break;
                case VideoSensorType.custom_serial:
                    rpcSensorType = MediaProviderRpcSensorType.CUSTOM_SERIAL;
                    break;
                //NONE & default
                default:
                    // TYPE_NONE here is what CreateSensor sends in SENSOR_SETUP for an unmapped
                    // type.
                    rpcSensorType = MediaProviderRpcSensorType.TYPE_NONE;
                    break;
            }

            return rpcSensorType;
        }

        /// <summary>
        /// Unknown RPC types map to NONE. Keep in step with ConvertSensorTypeToRpc.
        /// </summary>
        private static VideoSensorType ConvertSensorTypeFromRpc(MediaProviderRpcSensorType SensorType)
        {
            VideoSensorType type;

            switch (SensorType)
            {
                case MediaProviderRpcSensorType.SONY_E100_HD:
                    type = VideoSensorType.SONY_E100_HD;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_H11:
                    type = VideoSensorType.sony_fcb_h11;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EH6300:
                    type = VideoSensorType.sony_fcb_eh6300;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EH6500:
                    type = VideoSensorType.sony_fcb_eh6500;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EH3150:
                    type = VideoSensorType.sony_fcb_eh3150;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EV7100:
                    type = VideoSensorType.sony_fcb_ev7100;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EV5500:
                    type = VideoSensorType.sony_fcb_ev5500;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EV7500:
                    type = VideoSensorType.sony_fcb_ev7500;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_MA130:
                    type = VideoSensorType.sony_fcb_ma130;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_MA132:
                    type = VideoSensorType.sony_fcb_ma132;
                    break;
                case MediaProviderRpcSensorType.HITACHI_DISC120R:
                    type = VideoSensorType.hitachi_disc120r;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EV7520:
                    type = VideoSensorType.sony_fcb_ev7520;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EV5300:
                    type = VideoSensorType.sony_fcb_ev5300;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_MA133:
                    type = VideoSensorType.sony_fcb_ma133;
                    break;
                case MediaProviderRpcSensorType.HITACHI_DISC210:
                    type = VideoSensorType.hitachi_disc210;
                    break;
                case MediaProviderRpcSensorType.HITACHI_DISC231:
                    type = VideoSensorType.hitachi_disc231;
                    break;
                case MediaProviderRpcSensorType.HITACHI_DISC231T:
                    type = VideoSensorType.hitachi_disc231t;
                    break;
                case MediaProviderRpcSensorType.HITACHI_DISC233:
                    type = VideoSensorType.hitachi_disc233;
                    break;
                case MediaProviderRpcSensorType.SONY_IMX298:
                    type = VideoSensorType.sony_imx298;
                    break;
                case MediaProviderRpcSensorType.HITACHI_RD550R:
                    type = VideoSensorType.hitachi_dcc750;
                    break;
                case MediaProviderRpcSensorType.HITACHI_RD530G:
                    type = VideoSensorType.hitachi_dcc740;
                    break;
                case MediaProviderRpcSensorType.SONY_IMX274:
                    type = VideoSensorType.sony_imx274;
                    break;
                case MediaProviderRpcSensorType.KTNC_XBCKZ10:
                    type = VideoSensorType.ktnc_xbckz10;
                    break;
                case MediaProviderRpcSensorType.TAMRON_MP1010M:
                    type = VideoSensorType.tamron_mp1010m;
                    break;
                case MediaProviderRpcSensorType.VISCA_GENERIC:
                    type = VideoSensorType.visca_generic;
                    break;
                case MediaProviderRpcSensorType.BOSON_240:
                    type = VideoSensorType.boson_320;
                    break;
                case MediaProviderRpcSensorType.BOSON_640:
                    type = VideoSensorType.boson_640;
                    break;
                case MediaProviderRpcSensorType.BOSON_640_PLUS:
                    type = VideoSensorType.boson_640_plus;
                    break;
                case MediaProviderRpcSensorType.KTNC_KT1000:
                    type = VideoSensorType.kt1080;
                    break;
                case MediaProviderRpcSensorType.KTNC_ATC_HZ7833:
                    type = VideoSensorType.ktnc_atc_hz7833;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EV7520A:
                    type = VideoSensorType.sony_fcb_ev7520a;
                    break;
                case MediaProviderRpcSensorType.TAMRON_MP1110M:
                    type = VideoSensorType.tamron_mp1110m;
                    break;
                case MediaProviderRpcSensorType.VIDEOLOGY_24Z21W_10X:
                    type = VideoSensorType.videology_24z21w10x;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_ER8530:
                    type = VideoSensorType.sony_fcb_er8530;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_ER8550:
                    type = VideoSensorType.sony_fcb_er8550;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_ES8230:
                    type = VideoSensorType.sony_fcb_es8230;
                    break;
                case MediaProviderRpcSensorType.KTNC_ATC_HZ5533:
                    type = VideoSensorType.ktnc_atc_hz5533;
                    break;
                case MediaProviderRpcSensorType.KTNC_ATC_HZ5510:
                    type = VideoSensorType.ktnc_atc_hz5510;
                    break;
                case MediaProviderRpcSensorType.KTNC_ATC_HZ5512W:
                    type = VideoSensorType.ktnc_atc_hz5512w;
                    break;
                case MediaProviderRpcSensorType.SONY_IMX386:
                    type = VideoSensorType.sony_imx386;
                    break;
                case MediaProviderRpcSensorType.OMNIVISION_OV12A10:
                    type = VideoSensorType.omnivision_ov12a10;
                    break;
                case MediaProviderRpcSensorType.OMNIVISION_OV12A10_DUAL:
                    type = VideoSensorType.omnivision_ov12a10_dual;
                    break;
                case MediaProviderRpcSensorType.DRS_TENUM_640:
                    type = VideoSensorType.drs_tenum_640;
                    break;
                case MediaProviderRpcSensorType.DRS_TENUM_1280:
                    type = VideoSensorType.drs_tenum_1280;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EV9500L:
                    type = VideoSensorType.sony_fcb_ev9500l;
                    break;
                case MediaProviderRpcSensorType.SONY_FCB_EV9520L:
                    type = VideoSensorType.sony_fcb_ev9520l;
                    break;
                case MediaProviderRpcSensorType.TAMRON_MP3010M:
                    type = VideoSensorType.tamron_mp3010m;
                    break;
                case MediaProviderRpcSensorType.SONY_IMX415:
                    type = VideoSensorType.sony_imx415;
                    break;
                case MediaProviderRpcSensorType.SONY_IMX675:
                    type = VideoSensorType.sony_imx675;
                    break;
                case MediaProviderRpcSensorType.ALLIEDVISION_ALVIUM_1800C291:
                    type = VideoSensorType.alliedvision_alvium_1800c291;
                    break;
                case MediaProviderRpcSensorType.CUSTOM:
                    type = VideoSensorType.custom;
                    break;
                case MediaProviderRpcSensorType.CUSTOM_SERIAL:
                    type = VideoSensorType.custom_serial;
                    break;
                //NONE & default
                default:
                    // DetectType relies on this fallback for RPC types it does not know.
                    type = VideoSensorType.none;
                    break;
            }

            return type;
        }
        #endregion [ Executing/Storage Helpers ]
        #region Transparent Serial Port

        /// <summary>
        /// Always unregisters first, so applying the flag again never leaves a stale port under
        /// this SerialId. The SerialId lookup also resolves m_VideoInput, which the branches below
        /// read directly. CUSTOM sensors get a raw device node; all others get a
        /// SensorSerialTerminal on the local CPU. Board and input combinations without a branch
        /// leave no port registered.
        /// </summary>
        private void UpdateTransparentSerial(bool active)
        {
            //always unregister
            UnregisterTransparentSerial(this.SerialId);

            if (active)
            {
                ISerialPortPhysical physical = null;
                string portName = string.Empty;

                // Family and version come from m_BoardId, which was fixed at construction.
                BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(m_BoardId);
                IonVersion boardVersion = BoardInfoWrapper.GetBoardVersion(m_BoardId);

                // These keep their initial values if the ref queries leave them unchanged.
                BoardInfoCarrierType boardCarrierType = (BoardInfoCarrierType)(-1);
                IonVersion boardCarrierVersion = new IonVersion(0);

                BoardInfoWrapper.GetBoardCarrierType(m_BoardId, ref boardCarrierType);
                BoardInfoWrapper.GetBoardCarrierVersion(m_BoardId, ref boardCarrierVersion);

                // Any board of the CORE2 family takes this branch, whatever its type.
                if (family == BoardInfoBoardFamily.CORE2)
                {
                    // Custom sensors get a raw device node; every other type gets a terminal bound
                    // to the input on the local CPU.
                    if (this.SensorType == VideoSensorType.custom)
                    {
                        portName = "/dev/ttyS1";
                    }
                    else
                    {
                        physical = new SensorSerialTerminal(new BoardInfoBoardCpuInfo(ReferencedVideoInput().BoardId, BoardInfoCpu.LOCAL), ReferencedVideoInput().BoardInput);
                    }
                }
                else if (m_Board == BoardInfoBoardType.CORE2EDGE && boardVersion.Revision == 2)
                {
                    if (this.SensorType == VideoSensorType.custom)
                    {
                        portName = "/dev/ttyS3";
                    }
                    else
                    {
                        physical = new SensorSerialTerminal(new BoardInfoBoardCpuInfo(ReferencedVideoInput().BoardId, BoardInfoCpu.LOCAL), ReferencedVideoInput().BoardInput);
                    }
                }
                else if (m_Board == BoardInfoBoardType.CORE2EDGE_XT)
                {
                    if (boardVersion.Revision == 1 || boardVersion.Revision == 2)
                    {
                        if (this.SensorType == VideoSensorType.custom)
                        {
                            portName = "/dev/ttyS3";
                        }
                        else
                        {
                            physical = new SensorSerialTerminal(new BoardInfoBoardCpuInfo(ReferencedVideoInput().BoardId, BoardInfoCpu.LOCAL), ReferencedVideoInput().BoardInput);
                        }
                    }
                }
                else if (m_Board == BoardInfoBoardType.NONE)
                {
                    // On this board only input 0 gets a terminal. Other inputs get a node only for
                    // custom sensors on the revision the mask below selects.
                    if (this.m_VideoInput.BoardInput == 0)
                    {
                        if (this.SensorType == VideoSensorType.custom)
                        {
                            portName = "/dev/ttyS3";
                        }
                        else
                        {
                            physical = new SensorSerialTerminal(new BoardInfoBoardCpuInfo(ReferencedVideoInput().BoardId, BoardInfoCpu.LOCAL), ReferencedVideoInput().BoardInput);
                        }
                    }

                    // Board revision A on ttyS2
                    else if ((boardVersion.Subrevision & 0x18) == 0 && SensorType == VideoSensorType.custom)
                    {
                        portName = "/dev/ttyS2";
                    }
                }
                else if (m_Board == BoardInfoBoardType.MONDELLO2_XT)
                {
                    // Only input 0 on the EX1 carrier gets a port.
                    if (boardCarrierType == BoardInfoCarrierType.EX1 && this.m_VideoInput.BoardInput == 0)
                    {
                        if (this.SensorType == VideoSensorType.custom)
                        {
                            portName = "/dev/ttySC0";
                        }
                        else
                        {
                            physical = new SensorSerialTerminal(new BoardInfoBoardCpuInfo(ReferencedVideoInput().BoardId, BoardInfoCpu.LOCAL), ReferencedVideoInput().BoardInput);
                        }
                    }
                }
                else if (m_Board == BoardInfoBoardType.CANDELA && this.m_VideoInput.BoardInput == 0)
                {
                    if (this.SensorType == VideoSensorType.custom)
                    {
                        portName = "/dev/ttyHSL2";
                    }
                    else
                    {
                        physical = new SensorSerialTerminal(new BoardInfoBoardCpuInfo(ReferencedVideoInput().BoardId, BoardInfoCpu.LOCAL), ReferencedVideoInput().BoardInput);
                    }
                }

                // Registers only when a branch picked a device node or a terminal.
                if (physical != null || (false == string.IsNullOrEmpty(portName)))
                {
                    // portName stays empty when a terminal is passed, and physical stays null when
                    // a device node is passed.
                    RegisterTransparentSerial(this.SerialId, portName, physical);
                }
            }
        }

        private void RegisterTransparentSerial(int id, string portName, ISerialPortPhysical physical)
        {
            // Unlike the delete path, an exception from CreateExternalSerialPort reaches the
            // caller.
            IService service_manager = m_ServiceManager.GetService("SerialPortManager");
            if (service_manager != null)
                service_manager.Invoke("CreateExternalSerialPort", new object[] { id, portName, physical });
        }

        private void UnregisterTransparentSerial(int id)
        {
            // A missing SerialPortManager makes both register and unregister do nothing.
            IService service_manager = m_ServiceManager.GetService("SerialPortManager");
            if (service_manager != null)
            {
                try
                {
                    // Errors are written to the console and ignored, so they cannot block the
                    // registration that follows.
                    service_manager.Invoke("DeleteExternalSerialPort", new object[] { id });
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    //Ignore exception
                }
            }
        }
        #endregion End Transparent Serial Port

        #region [ Pulse Sensor Commands ]
        /// <summary>
        /// Queues the value only when it differs from the last value queued for this command id.
        /// The first value for an id always goes out. The value is recorded when queued, before
        /// DoConfigureSensor runs. The lock guards the cache against concurrent callers.
        /// </summary>
        private void CacheCommandIfNotEqual(uint command, uint value, VariantList varList)
        {
            lock (m_LockObjectLastSentCommands)
            {
                // Example: with AUTO_FOCUS last queued as 1, queuing 1 adds nothing, and queuing 0
                // adds the entry and records 0.
                if (m_LastSentCommands.ContainsKey(command))
                {
                    var lastValue = m_LastSentCommands[command];

                    if (lastValue != value)
                    {
                        // If the RPC later fails, this value stays recorded and is suppressed
                        // until it changes or CacheCommandClear runs.
                        m_LastSentCommands[command] = value;
                        varList.Insert(value, command);
                    }
                }
                else
                {
                    m_LastSentCommands[command] = value;
                    varList.Insert(value, command);
                }
            }
        }
        /// <summary>
        /// Forgets all recorded values, so the next deduplicated command of each id is sent even if
        /// unchanged.
        /// </summary>
        public void CacheCommandClear()
        {
            lock (m_LockObjectLastSentCommands)
            {
                m_LastSentCommands.Clear();
            }
        }
        #endregion [ Pulse Sensor Commands ]

        /// <summary>
        /// An instance lock, so the dedupe state is kept per sensor.
        /// </summary>
        private readonly object m_LockObjectLastSentCommands = new object();
        /// <summary>
        /// Keyed by RPC config id and shared by the property handlers and
        /// SendCommandsToDestination.
        /// </summary>
        private readonly Dictionary<uint, uint> m_LastSentCommands = new Dictionary<uint, uint>();
        /// <summary>
        /// Filled by Initialize or MinimalInitialize and walked by SetConfigToDestination.
        /// </summary>
        private readonly Dictionary<string, SetConfigActionData> m_SetConfigHandlers = new Dictionary<string, SetConfigActionData>();

        /// <summary>
        /// One handler table entry: the RPC id, the property to read (null when the handler reads
        /// properties itself), and the insert method.
        /// </summary>
        private sealed class SetConfigActionData
        {
            /// <summary>
            /// Null for handlers that read their properties directly.
            /// </summary>
            public  PropertyInfo PropInfo;
            public  MediaProviderRpcSensorConfig PropEnum;
            /// <summary>
            /// Signature shared by every handler: the requested names, the handler's own key, its
            /// RPC id, its property and the list to append to.
            /// </summary>
            public  Action<PropertyNameList, string, MediaProviderRpcSensorConfig, PropertyInfo, VariantList> SetAction;
        }
    }
}
