using Ion.Services.Core.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Each instance is the DataObject named "videoinput_" plus VideoInputId, the same text
    /// ToString returns, and most persisted attribute values live in m_base. Attribute metadata
    /// refers to members of this class by name through IsAttributeActiveProperty, PossibleValues,
    /// DynamicReadOnly, DynamicIsRebootRequired and PublicValueDynamic. Renaming any of those
    /// methods or properties therefore needs the matching attribute string changed as well.
    /// </summary>
    public class VideoInput : DataObject, IVideoInput, ITemporaryText, IManagedVideoAttribute
    {
        /*  =================================================================================================================
            =
            =   VARIABLES
            =   VARS definition only
            =================================================================================================================
        */
        #region variables definition
        private readonly VideoInputBase m_base;
        /// <summary>
        /// False until the first full push, SetConfigToDestination with a null list, has finished.
        /// While it is false, HorizontalOffset and VerticalOffset are sent, Deinterlacing is sent
        /// on MICRO, and Standard or DigitalInputFormat are allowed on the board types that send
        /// them only at initialisation. Once true, those sends stop for the life of the instance,
        /// because nothing clears the flag again.
        /// </summary>
        private bool m_InitialSetupCompleted;
        /// <summary>
        /// Written only by RefreshAlive and read by IsAlive. It tells whether CaptureCount moved
        /// between the last two RefreshAlive calls; it is not a live query of the hardware.
        /// </summary>
        private bool m_IsRunning;
        /// <summary>
        /// CaptureCount seen by the previous RefreshAlive call. It starts at 0, so the first call
        /// reports the input as alive whenever the destination already reports a non-zero count.
        /// </summary>
        private uint m_LastCapCount;
        /// <summary>
        /// Pan, tilt and zoom are staging values only. The Set methods write them and then push a
        /// list that names only these properties, and SetConfigToDestination reads them from here.
        /// They are never refreshed from the hardware; GetPtzPosition and GetPtzZoom query the
        /// destination instead.
        /// </summary>
        private int m_Pan;
        private int m_Tilt;
        private int m_Zoom;
        /// <summary>
        /// CPU that hosts this input, resolved from the board and the zero-based input index in the
        /// constructor. The quad, tiler and HD add-on probes use this CPU, while the FHEPLUS25
        /// add-on checks and all LibWrap calls use RemoteCpu from m_base.
        /// </summary>
        private readonly BoardInfoCpu m_CpuId;
        /// <summary>
        /// Replaced wholesale by UpdateLockState. Selecting SD on RENNEDOR_IOT resets it to UNLOCK in
        /// place.
        /// </summary>
        private InputLockState m_LockState;
        /// <summary>
        /// Sensor type found by the boot-time auto-detect in the constructor. Only one of the three
        /// detection branches writes it; on boards that take none of them it keeps the enum's
        /// default value. It is exposed read-only through BootDetectedSensor.
        /// </summary>
        private readonly VideoSensorType m_BootSensorDetect;
        /// <summary>
        /// The four add-on flags are probed once in the constructor and never refreshed, so an
        /// add-on change is seen only by a new instance. They steer availability, possible values,
        /// boot detection and creation mode across the class.
        /// </summary>
        private readonly bool m_HasQuadSd;
        private readonly bool m_HasQuadSdTiling;
        private readonly bool m_HasHDComponent;
        private readonly bool m_HasAhdHdTvi;
        /// <summary>
        /// Last value passed to SetQrCodeProcessing. It is sent as 1 or 0 whenever a push names
        /// "QRCode".
        /// </summary>
        private bool m_QrCodeRunning;
        /// <summary>
        /// Changed only through the StillImgMode setter, which ignores a repeated value. It is sent
        /// as its numeric enum value whenever a push names "StillImgMode".
        /// </summary>
        private MediaProviderRpcStillImgMode m_StillImgMode;
        /// <summary>
        /// Input mode supplied by the creator. It chooses the RENNEDOR_IOT_MINI format and sensor
        /// lists, the read-only format rule, and the default and valid boot sensor names.
        /// </summary>
        private readonly VideoInputModeEnum m_InputMode;
        /// <summary>
        /// Cleared for RENNEDOR_L4DB. Then the capture counters always report 0 and IsAlive stays
        /// false.
        /// </summary>
        private readonly bool m_HasStats = true;
        /// <summary>
        /// Identity snapshot, filled field by field in the constructor. Most availability and
        /// value-list members read the board type, family, version, carrier and LocalInst from
        /// here. Several members instead query BoardInfoWrapper again with BoardId or with the
        /// LOCAL or CURRENT board, and those answers can differ from this snapshot.
        /// </summary>
        readonly IdentityInfo m_IdInfo = new IdentityInfo();

        #endregion variables definition


        /*  =================================================================================================================
            =
            =   VARIABLES
            =   VARS initialisation only
            =================================================================================================================
        */
        #region variables initialisation
        private readonly List<VideoRate> m_VideoRates = new List<VideoRate>();
        /// <summary>
        /// Used in place of m_VideoRates when the sensor reports Force25Fps. It has the same layout
        /// with rates built around 25 instead of 30, and none of its entries is flagged against
        /// degraded use.
        /// </summary>
        private readonly List<VideoRate> m_VideoRatesForce25Fps = new List<VideoRate>();

        /// <summary>
        /// RennedorReducedMode compares these by exact string match with DigitalInputFormat. A
        /// format with a suffix, such as "3264x2448p30", is not in the list and does not trigger
        /// reduced mode.
        /// </summary>
        private static readonly List<string> m_RennedorReducedModeInputFormats = new List<string>() { "2592x1944", "3264x2448", "4128x3096" };

        #endregion variables initialisation


        /*  =================================================================================================================
            =
            =   CONSTRUCTORS
            =   
            =================================================================================================================
        */
        #region constructors

        public VideoInput(VideoInputBase videoInputBase
                           , InputLockState InitialLockState
                           , VideoInputModeEnum inputMode)
            : base(String.Format("videoinput_{0}", videoInputBase.VideoInputId), videoInputBase.BoardId, videoInputBase.DataConfiguration, false)
        {
            // Logger used by instance members for warnings and info; the static helpers fetch
            // IonLogger.GetInstance() themselves.
            m_Logger = IonLogger.GetInstance();

            // Must be assigned before anything below reads m_base, starting with
            // CreationInputSelect on the next lines.
            m_base = videoInputBase;

            // Captured once. SetConfigToDestination uses this, not InputSelect, to choose between
            // the SD and HD settings. Only the RENNEDOR_IOT InputSelect setter changes it
            // afterwards.
            this.CreationInputSelect = m_base.InputSelect;
            // ColorSpace is part of the full push only on EVIVS boards with the WESCO720 product,
            // and 0 is what goes out unless something sets the property.
            this.ColorSpace = 0;
            // UseOnlyOneInput is only read by callers that pass it to GetInputCreationMode. There,
            // on MICRO, it takes precedence over every other mode choice.
            this.UseOnlyOneInput = false;

            // The lock state must be in place before SetConfigFromLockState runs below, because
            // that method reads it to decide the select, the format or the standard.
            m_LockState = InitialLockState;


            #region VideoRate handlig
            //initialize parameters
            m_VideoRates.Add(new VideoRate { Index = 0, LCM = 30, CaptureRate = 30, FrameRateList = new List<double> { 30, 15, 10, 6, 5, 3, 2, 1 } });
            // Rate table shared by the rate methods. Each entry's Index equals its position, and
            // GetOptimalVideoRate relies on this when it steps away from a default index by a
            // health-driven offset. LCM is the capture target matched against source rates, and
            // CaptureRate is what the low-light search compares; it can exceed LCM in the slow
            // entries. FrameRateList runs from fastest to slowest, and each source gets the first
            // value in it that is not above its own rate. A higher index means a slower capture.
            m_VideoRates.Add(new VideoRate { Index = 1, LCM = 20, CaptureRate = 20, FrameRateList = new List<double> { 20, 10, 5, 4, 2, 1 } });
            m_VideoRates.Add(new VideoRate { Index = 2, LCM = 15, CaptureRate = 15, FrameRateList = new List<double> { 15, 8, 5, 3, 1 } });
            m_VideoRates.Add(new VideoRate { Index = 3, LCM = 10, CaptureRate = 10, FrameRateList = new List<double> { 10, 5, 2, 1 } });
            m_VideoRates.Add(new VideoRate { Index = 4, LCM = 8, CaptureRate = 8, FrameRateList = new List<double> { 8, 4, 2, 1 } });
            m_VideoRates.Add(new VideoRate { Index = 5, LCM = 6, CaptureRate = 6, FrameRateList = new List<double> { 6, 3, 2, 1 } });
            m_VideoRates.Add(new VideoRate { Index = 6, LCM = 5, CaptureRate = 5, FrameRateList = new List<double> { 5, 1 } });
            m_VideoRates.Add(new VideoRate { Index = 7, LCM = 4, CaptureRate = 4, FrameRateList = new List<double> { 4, 2, 1 } });
            // IsDegradedSupported is false here, so the degradation loop in GetOptimalVideoRate
            // never stops on this entry; it steps one further or one back instead. CaptureRate 6
            // is twice the LCM of 3.
            m_VideoRates.Add(new VideoRate { Index = 8, LCM = 3, CaptureRate = 6, FrameRateList = new List<double> { 3, 1 }, IsDegradedSupported = false });
            m_VideoRates.Add(new VideoRate { Index = 9, LCM = 2, CaptureRate = 4, FrameRateList = new List<double> { 2, 1 } });
            // The last entry is the floor. GetOptimalVideoRate selects it for Defcon_0 and
            // whenever the default index plus the degrade offset reaches the end of the table.
            // GetDefaultVideoRate also lands here when every source is disabled.
            m_VideoRates.Add(new VideoRate { Index = 10, LCM = 1, CaptureRate = 4, FrameRateList = new List<double> { 1 } });

            // First entry of the 25-based table. Its LCM values 25, 13, 8, 6 and so on are the
            // candidates GetDefaultVideoRate matches against whenever Force25Fps is set.
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 0, LCM = 25, CaptureRate = 25, FrameRateList = new List<double> { 25, 13, 8, 6, 5, 4, 3, 2, 1 } });
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 1, LCM = 13, CaptureRate = 13, FrameRateList = new List<double> { 13, 8, 6, 5, 4, 3, 2, 1 } });
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 2, LCM = 8, CaptureRate = 8, FrameRateList = new List<double> { 8, 6, 5, 4, 3, 2, 1 } });
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 3, LCM = 6, CaptureRate = 6, FrameRateList = new List<double> { 6, 5, 4, 3, 2, 1 } });
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 4, LCM = 5, CaptureRate = 5, FrameRateList = new List<double> { 5, 4, 3, 2, 1 } });
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 5, LCM = 4, CaptureRate = 4, FrameRateList = new List<double> { 4, 3, 2, 1 } });
            // As in the 30-based table, the slowest entries capture faster than their LCM: LCM 3
            // captures at 6, and LCM 2 and 1 capture at 4.
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 6, LCM = 3, CaptureRate = 6, FrameRateList = new List<double> { 3, 2, 1 } });
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 7, LCM = 2, CaptureRate = 4, FrameRateList = new List<double> { 2, 1 } });
            m_VideoRatesForce25Fps.Add(new VideoRate { Index = 8, LCM = 1, CaptureRate = 4, FrameRateList = new List<double> { 1 } });

            #endregion

            // Resolve where this input sits from its board and its zero-based instance, Id - 1.
            // The result fills m_CpuId and m_IdInfo.Location.
            BoardInfoMediaIoLocation WhereIsVin = new BoardInfoMediaIoLocation();
            BoardInfoWrapper.ResolveVideoInput((BoardInfoBoard)videoInputBase.BoardId, (uint)(videoInputBase.Id - 1), ref WhereIsVin);

            m_CpuId = WhereIsVin.Cpu.CpuId;

            // Runs with DoSet false. When FormatAutoDetect holds it only rewrites InputSelect,
            // DigitalInputFormat or Standard in m_base to match the initial lock state, with no
            // hardware push.
            this.SetConfigFromLockState(false);

            // Board identity is read for BoardId, the board of this DataObject, while ImageVersion
            // below comes from the local CPU's image.
            BoardInfoBoard currentBoard = (BoardInfoBoard)BoardId;
            m_IdInfo.BoardType = BoardInfoWrapper.GetBoardType(currentBoard);
            m_IdInfo.BoardFamily = BoardInfoWrapper.GetBoardFamily(currentBoard);
            m_IdInfo.BoardVersion = BoardInfoWrapper.GetBoardVersion(currentBoard);
            BoardInfoWrapper.GetBoardCarrierType(currentBoard, ref m_IdInfo.CarrierType);
            BoardInfoWrapper.GetBoardCarrierVersion(currentBoard, ref m_IdInfo.CarrierVersion);
            m_IdInfo.Oem = BoardInfoWrapper.GetOemId();
            m_IdInfo.ProductId = BoardInfoWrapper.GetProductId();
            // LocalInst is Id minus one, while other checks use m_base.BoardInput; members below
            // use one or the other when comparing with Video.VideoInputId values.
            m_IdInfo.LocalInst = videoInputBase.Id - 1;
            m_IdInfo.Location = WhereIsVin;
            // ImageVersion belongs to the local CPU (GetLocalCpuId), not necessarily to the
            // input's CPU. Its Subrevision picks the RENNEDOR_IOT_MINI boot sensor in
            // GetDefaultBootSensorName, CheckBootSensorValidity and UpdateDefaultValues.
            m_IdInfo.ImageVersion = new IonVersion(BoardInfoWrapper.GetImageVersion(BoardInfoWrapper.GetLocalCpuId()));

            // The twin SD and SD tiler add-ons are handled as one quad path. They hide the HD-side
            // attributes on RENNEDOR_4K and RENNEDOR_L4DB, enable the analog controls on
            // RENNEDOR_4K, and select the QUAD creation mode on RENNEDOR_L4DB input 2.
            m_HasQuadSd = BoardInfoWrapper.IsAddonBoardPresent(
                (BoardInfoBoard)BoardId, m_CpuId, BoardInfoAddonType.BOARD_ADDON_HALO_TWIN_SD);
            m_HasQuadSdTiling = BoardInfoWrapper.IsAddonBoardPresent(
                (BoardInfoBoard)BoardId, m_CpuId, BoardInfoAddonType.BOARD_ADDON_SD_TILER);

            // The HD component and AHD/TVI add-ons matter on RENNEDOR_IOT input 3. Either one
            // stops boot detection and removes the sensor list there, and the component add-on
            // alone enables the SD/HD choice.
            m_HasHDComponent = BoardInfoWrapper.IsAddonBoardPresent(
                (BoardInfoBoard)BoardId, m_CpuId, BoardInfoAddonType.BOARD_ADDON_HD_COMPONENT);
            m_HasAhdHdTvi = BoardInfoWrapper.IsAddonBoardPresent(
                (BoardInfoBoard)BoardId, m_CpuId, BoardInfoAddonType.BOARD_ADDON_HD_AHD_TVI);

            // The board checks below set at most one of these three flags, and the detection chain
            // further down tests them in this order.
            bool infiniteLoopBootDetection = false;
            bool rennedorL4dbBootDetection = false;
            bool alviumUsb = false;

            m_InputMode = inputMode;

            // BWC_PLUS boards other than revision 0x02, and not the MP1110Mfish product, take the
            // first detection protocol. The remote-CPU add-on check further down can still skip
            // it.
            if (m_IdInfo.BoardType == BoardInfoBoardType.BWC_PLUS
                && m_IdInfo.BoardVersion.Revision != 0x02 && m_IdInfo.ProductId != BoardInfoProductId.MP1110Mfish)
            {
                infiniteLoopBootDetection = true;
            }
            else if (m_IdInfo.BoardType == BoardInfoBoardType.BEAGLEPLUS
                  && m_IdInfo.BoardVersion.Revision == 0x00
                  && m_IdInfo.ProductId != BoardInfoProductId.ClearStrike)
            {
                infiniteLoopBootDetection = true;
            }
            else if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_4K && videoInputBase.BoardInput == (uint)Video.VideoInputId.VideoInput2)
            {
                // we're using only a I2C-Micro sensor daughterboard and no HJ over HDMI or ALVIUM
                bool isRevF = ((m_IdInfo.BoardVersion.Subrevision & 0xe0) == 0x00 || (m_IdInfo.BoardVersion.Subrevision & 0xe0) == 0x40);
                // Bits 3-4 of Subrevision must be zero, and bits 5-7 must be 000 or 010. Example:
                // Subrevision 0x40 gives 0x40 & 0xe0 = 0x40 and 0x40 & 0x18 = 0, so detection
                // runs. Subrevision 0x48 gives 0x48 & 0x18 = 0x08, so it is skipped.
                if (((m_IdInfo.BoardVersion.Subrevision & 0x18) == 0x00) && isRevF)
                {
                    rennedorL4dbBootDetection = true;
                }
            }
            else if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_L4DB)
            {
                m_HasStats = false;
                // On input 2, detection runs only when the stored select is exactly "HD" (a
                // case-sensitive compare) and neither quad add-on is present.
                if (videoInputBase.BoardInput == (uint)Video.VideoInputId.VideoInput2
                    && string.Compare(m_base.InputSelect, "HD") == 0
                    && false == m_HasQuadSd && false == m_HasQuadSdTiling)
                {
                    // only R2 sensors are at HD inputs, allows to detect TENUM-1280 production boards
                    rennedorL4dbBootDetection = true;
                }
            }
            else if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
            {
                // On input 3, detection runs only when neither HD add-on is present. On input 2
                // the choice follows the stored HdSensor text and its prefix, so it reflects
                // configuration rather than a hardware probe.
                if (videoInputBase.BoardInput == (uint)Video.VideoInputId.VideoInput3)
                {
                    if (false == m_HasHDComponent && false ==
                        m_HasAhdHdTvi)
                    {
                        rennedorL4dbBootDetection = true;
                    }
                }
                else if (videoInputBase.BoardInput == (uint)Video.VideoInputId.VideoInput2)
                {
                    // For Rennedor IOT we are booting with the secondary ALVIUM 1800C make sure this is only the case in
                    // dual ALVIUM boards..
                    alviumUsb = HdSensor.StartsWith("ALVIUM");
                }
            }

            // The first flag that is set decides the protocol. The first branch is also skipped
            // when the remote CPU carries the FHEPLUS25 add-on; the other flags are false on those
            // boards, so nothing is detected in that case.
            if (infiniteLoopBootDetection && !BoardInfoWrapper.IsAddonBoardPresent(RemoteCpu.BoardId, RemoteCpu.CpuId, BoardInfoAddonType.BOARD_ADDON_FHEPLUS25))
            {
                bool hasInfiniteLoop = BoardInfoWrapper.IsAddonBoardPresent(currentBoard, m_CpuId, BoardInfoAddonType.BOARD_ADDON_BWCPLUS_INFINITE_LOOP);
                int error;
                // The error code is not inspected; only the returned type is kept.
                m_BootSensorDetect = VideoSensorBase.DetectType(this, MediaProviderRpcSensorAutoDetectProtocol.SONY_I2C_MICRO, out error);

                // When the infinite-loop add-on is present, a BOSON320 result is recorded as its
                // WLOOP variant instead.
                if (hasInfiniteLoop && VideoSensorType.SONY_BOSON320 == m_BootSensorDetect)
                {
                    m_BootSensorDetect = VideoSensorType.SONY_BOSON320_WLOOP;
                }
            }
            else if (rennedorL4dbBootDetection)
            {
                int error;
                // Two protocols are tried in order. If the first finds nothing
                // (VideoSensorType.none) the second is tried, and its result is kept even when it
                // is none as well.
                m_BootSensorDetect = VideoSensorBase.DetectType(this, MediaProviderRpcSensorAutoDetectProtocol.TENUM, out error);
                if (m_BootSensorDetect == VideoSensorType.none)
                {
                    m_BootSensorDetect = VideoSensorBase.DetectType(this, MediaProviderRpcSensorAutoDetectProtocol.FLIR_BOSON, out error);
                }
            }
            else if (alviumUsb)
            {
                int error;
                m_BootSensorDetect = VideoSensorBase.DetectType(this, MediaProviderRpcSensorAutoDetectProtocol.ALVIUM, out error);
            }

            // Constant properties that will be reflected in GUI's dynamically built websites
            AddPropertyRegInfo("VideoInputId");
            AddPropertyRegInfo("Name");
            AddPropertyRegInfo("Enabled");

            // Persisted properties
            AddPropertyRegInfo("MediaAssociation");

            // Custom properties
            AddPropertyRegInfo("Codecs");
            // These custom properties are computed from m_base.VideoSourceList or fixed rules on
            // every read; nothing is stored for them.
            AddPropertyRegInfo("MjpegCount");
            AddPropertyRegInfo("H264Count");
            AddPropertyRegInfo("Mpeg4Count");
            AddPropertyRegInfo("H265Count");
            AddPropertyRegInfo("MjpegConnectionType");
            AddPropertyRegInfo("H264ConnectionType");
            AddPropertyRegInfo("H265ConnectionType");

            // Conditional properties
            AddPropertyRegInfo("Brightness", BCSControlAvailable);
            AddPropertyRegInfo("Contrast", BCSControlAvailable);
            AddPropertyRegInfo("Saturation", BCSControlAvailable);
            AddPropertyRegInfo("Hue", AnalogControlAvailable);
            AddPropertyRegInfo("Standard", IsStandardAvailable);
            AddPropertyRegInfo("Deinterlacing", AnalogControlAvailable);

            AddPropertyRegInfo("MotionEncoder", MotionEncoderAvailable);
            AddPropertyRegInfo("WidescreenConversion", WidescreenConversionAvailable);
            AddPropertyRegInfo("SecondEncoderSelect", SecondEncoderSelectAvailable);
            AddPropertyRegInfo("DigitalInputFormat", DigitalInputFormatAvailable);
            AddPropertyRegInfo("DigitalInputAspectRatio", DigitalInputAspectRatioAvailable);
            // InputSelect passes its predicate in a different argument position from the others,
            // and its attribute names InputSelectAvailable as PublicValueDynamic, not as
            // IsAttributeActiveProperty.
            AddPropertyRegInfo("InputSelect", null, null, InputSelectAvailable);
            AddPropertyRegInfo("HdSensor", HdSensorAvailable);
            AddPropertyRegInfo("HorizontalOffset", OffsetAvailable);
            AddPropertyRegInfo("VerticalOffset", OffsetAvailable);
            AddPropertyRegInfo("NoiseReduction", NoiseReductionAvailable);
            AddPropertyRegInfo("NoiseReductionStrength", AdvanceInputParamtersAvailable);
            AddPropertyRegInfo("EdgeEnhance", AdvanceInputParamtersAvailable);
            AddPropertyRegInfo("EdgeEnhanceStrength", AdvanceInputParamtersAvailable);
            AddPropertyRegInfo("LoopbackEnable", LoopbackEnableAvailable);
            AddPropertyRegInfo("AnalogConnector", AnalogConnectorAvailable);

            // Dynamic properties
            AddPropertyRegInfo("InputLockState");
            AddPropertyRegInfo("SourceFrameRate");

            AddPropertyRegInfo("InputLockStateChangeCount", InputLockStateChangeCountAvailable);
            AddPropertyRegInfo("FormatAutoDetect");
            AddPropertyRegInfo("MotionSupported");
            AddPropertyRegInfo("RoiCount");
            AddPropertyRegInfo("TargetLuminance", TargetLuminanceAvailable);
            AddPropertyRegInfo("WhiteBalance", WhiteBalanceAvailable);
            AddPropertyRegInfo("CaptureCount", CaptureStatsAvailable);
            AddPropertyRegInfo("CaptureFailureCount", CaptureStatsAvailable);
            AddPropertyRegInfo("CaptureOverflowCount", CaptureStatsAvailable);
            AddPropertyRegInfo("CaptureInputDropCount", CaptureStatsAvailable);
            // IsAlive is registered on every board, but its value only changes when something
            // calls RefreshAlive.
            AddPropertyRegInfo("IsAlive");
            AddPropertyRegInfo("UseSensorMotionDetection", UseSensorMotionDetectionAvailable);
            AddPropertyRegInfo("CalibrationSupported");
            AddPropertyRegInfo("CustomName");
            AddPropertyRegInfo("BoardInput");

            // EncoderMirror, DewarpingEnabled and DistortionRatio are gated only here, because
            // their attributes carry no IsAttributeActiveProperty.
            AddPropertyRegInfo("EncoderMirror", IsEncoderMirrorAvailable);
            AddPropertyRegInfo("DewarpingEnabled", IsBwc2025);
            AddPropertyRegInfo("DistortionRatio", IsBwc2025);

            // IsCalibrated is added only for the board and carrier pair for which
            // CalibrationSupported reports true.
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_L4DB
             && m_IdInfo.CarrierType == BoardInfoCarrierType.ARD)
            {
                AddPropertyRegInfo("IsCalibrated");
            }

            // Runs after every AddPropertyRegInfo call above, the conditional IsCalibrated
            // included.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
            // Only these two board types listen for health-check changes. Dispose removes the
            // handler under the same condition, so the two checks must stay identical or the
            // handler would stay attached.
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO || m_IdInfo.BoardType == BoardInfoBoardType.MICRO_12_OEM)
            {
                HealthCheckManager.GetInstance().HealthCheckConditionChanged += UpdateThreatLevel;
            }
        }

        #endregion constructors

        /// <summary>
        /// Detaches the health-check handler added by the constructor before the base class
        /// disposes.
        /// </summary>
        public override void Dispose()
        {
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO || m_IdInfo.BoardType == BoardInfoBoardType.MICRO_12_OEM)
            {
                HealthCheckManager.GetInstance().HealthCheckConditionChanged -= UpdateThreatLevel;
            }
            base.Dispose();
        }
        #region properties and wrapped methods

        public IVideoInputBase Base
        {
            get
            {
                return m_base;
            }
        }

        /// <summary>
        /// Reset handler. It re-reads the VideoInput configuration and writes board defaults and
        /// forced values into it through UpdateDefaultValues, which ends in ForceValues. It then
        /// passes the resulting HdSensor to HandleHdSensorChange, so the RENNEDOR_IOT camera
        /// configuration property follows the reset value. Nothing is pushed to the video input
        /// itself.
        /// </summary>
        public void OnResetConfiguration(object sender, string topicName, EventArgs e)
        {
            VideoInputConfiguration cfg = Configuration.Retrieve<VideoInputConfiguration>("-1", "VideoInput", true);
            VideoInput.UpdateDefaultValues(cfg, m_IdInfo, m_InputMode);
            HandleHdSensorChange((string)cfg["HdSensor"]);
        }

        #region rennedor and microsand attributes

        /// <summary>
        /// Hides the base VideoInputId with the value from m_base. The DataObject name built in the
        /// constructor uses the same value.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.id", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public new string VideoInputId
        {
            get
            {
                return m_base.VideoInputId;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.boardinput", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public int BoardInput
        {
            get
            {
                return m_base.BoardInput;
            }
        }

        /// <summary>
        /// Name is derived, not stored: it is "videoinput_" plus VideoInputId.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = IonRole.User, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public new string Name
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// Before storing, the setter hands the value to AttributeValidation.Validate under the key
        /// ToString() plus ".customname". Every Validate call in this class builds its key the same
        /// way.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.customname", ReadAccess = IonRole.User, WriteAccess = IonRole.Administrator, MaxSize = 32, MinSize = 0, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public string CustomName
        {
            get
            {
                return m_base.CustomName;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".customname", value);
                m_base.CustomName = value;
            }
        }

        /// <summary>
        /// Whether enabling needs a reboot is decided at run time by InputEnableRequiresReboot,
        /// which the attribute names in DynamicIsRebootRequired.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", DynamicIsRebootRequired = "InputEnableRequiresReboot", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        public bool InputEnableRequiresReboot()
        {
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
            {
                // Rennedor IOT needs to also enable CSI input at board-bringup for HD Component attach
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stored as a normalised, comma-joined list. PossibleValues is read from
        /// MediaAssociationPossibleValues at call time, because the audio ports it lists can
        /// change.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.mediaassociation", PossibleValues = "MediaAssociationPossibleValues", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPossibleValuesDynamic = true)]
        public string MediaAssociation
        {
            get
            {
                return m_base.MediaAssociation;
            }
            set
            {
                // Normalise before validating: lower-case the text, split on commas and drop empty
                // items, cut each item ending in ":0" at its first ":0", then drop duplicates.
                // Example: "AudioInput_1:0,audioinput_1,,audiooutput_1" becomes "audioinput_1" and
                // "audiooutput_1".
                IEnumerable<string> mediaAssocList = value.ToLower().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(s => s.EndsWith(":0") ? s.Remove(s.IndexOf(":0")) : s).Distinct();

                // Any item not among the current possible values is rejected, and so is "none"
                // unless it is the only item. An empty input passes and stores an empty string.
                if (!ValidateMediaAssociation(mediaAssocList))
                {
                    throw new InvalidRangeException();
                }

                m_base.MediaAssociation = string.Join(",", mediaAssocList);
            }
        }

        /// <summary>
        /// Starts with "none", then adds every enabled audio input and output by its ToString()
        /// name. A trailing ":0" is cut the same way the setter cuts it, so stored names and
        /// offered names compare equal. A missing audio service adds nothing.
        /// </summary>
        public string MediaAssociationPossibleValues
        {
            get
            {
                StringBuilder possibleVal = new StringBuilder();
                possibleVal.Append("none");

                IEnumerable<IDataObject> inputObjects = Enumerable.Empty<IDataObject>();
                Audio.AudioInputManagerService audioInputMgr = ServiceManager.GetInstance().GetService("AudioInputManagerService") as Audio.AudioInputManagerService;
                if (audioInputMgr != null)
                    inputObjects = inputObjects.Union(audioInputMgr.AudioInputList);
                Audio.AudioOutputManagerService audioOutputMgr = ServiceManager.GetInstance().GetService("AudioOutputManagerService") as Audio.AudioOutputManagerService;
                if (audioOutputMgr != null)
                    inputObjects = inputObjects.Union(audioOutputMgr.AudioOutputList);

                foreach (var inputObject in inputObjects)
                {
                    // Disabled ports are left out, so an association with a port that is later
                    // disabled fails validation on the next write.
                    if (inputObject.Enabled)
                    {
                        possibleVal.Append(",");
                        string audioPortId = inputObject.ToString();
                        if (audioPortId.EndsWith(":0"))
                        {
                            audioPortId = audioPortId.Remove(audioPortId.IndexOf(":0"));
                        }
                        possibleVal.Append(audioPortId);
                    }
                }

                return possibleVal.ToString();
            }
        }

        /// <summary>
        /// Comma-separated types of the enabled video sources, each listed once, in source-list
        /// order. A type is skipped when its name already appears anywhere in the text built so
        /// far.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.codecs", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public string Codecs
        {
            get
            {
                StringBuilder AllCodecsList = new StringBuilder();
                bool firstElement = true;
                foreach (VideoSource vs in m_base.VideoSourceList.Cast<VideoSource>())
                {
                    if (vs.Enabled)
                    {
                        if (!AllCodecsList.ToString().Contains(vs.VideoSourceType.ToString()))
                        {
                            if (firstElement)
                            {
                                firstElement = false;
                            }
                            else
                            {
                                AllCodecsList.Append(",");
                            }
                            AllCodecsList.Append(vs.VideoSourceType.ToString());
                        }
                    }
                }
                return AllCodecsList.ToString();
            }
        }

        /// <summary>
        /// Reports presence, not a count: 1 if any enabled MJPEG source exists, otherwise 0. The
        /// counters below instead count every enabled match.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.mjpegcount", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public int MjpegCount
        {
            get
            {
                foreach (VideoSource vs in m_base.VideoSourceList.Cast<VideoSource>())
                {
                    if (vs.VideoSourceType == VideoSourceType.mjpeg && vs.Enabled)
                    {
                        return 1;
                    }
                }
                return 0;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.h264count", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public int H264Count
        {
            get
            {
                int count = 0;
                foreach (VideoSource vs in m_base.VideoSourceList.Cast<VideoSource>())
                {
                    if (vs.VideoSourceType == VideoSourceType.h264 && vs.Enabled)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mpeg4count", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public int Mpeg4Count
        {
            get
            {
                int count = 0;
                foreach (VideoSource vs in m_base.VideoSourceList.Cast<VideoSource>())
                {
                    if (vs.VideoSourceType == VideoSourceType.mpeg && vs.Enabled)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.h265count", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public int H265Count
        {
            get
            {
                int count = 0;
                foreach (VideoSource vs in m_base.VideoSourceList.Cast<VideoSource>())
                {
                    if (vs.VideoSourceType == VideoSourceType.h265 && vs.Enabled)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.mjpegconnectiontype", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public string MjpegConnectionType
        {
            get
            {
                return StreamingConnectionType.ANY.ToString();
            }
        }

        /// <summary>
        /// EXAR_DX810 boards running the Tenum_1280 product offer RTP only. The check uses the
        /// LOCAL board and the product id, not this input's board.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.h264connectiontype", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public string H264ConnectionType
        {
            get
            {
                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.LOCAL) == BoardInfoBoardType.EXAR_DX810
                 && BoardInfoWrapper.GetProductId() == BoardInfoProductId.Tenum_1280)
                {
                    // Tenum 1280 H.264 must be RTP
                    return StreamingConnectionType.RTP.ToString();
                }
                else
                {
                    // string.Join writes each enum name, giving "UDP,RTP,TCP,multicast_udp".
                    List<StreamingConnectionType> h264connList = new List<StreamingConnectionType>() { StreamingConnectionType.UDP, StreamingConnectionType.RTP, StreamingConnectionType.TCP, StreamingConnectionType.multicast_udp };
                    return string.Join(",", h264connList);
                }
            }
        }

        /// <summary>
        /// H.265 is offered over UDP and RTP only, on every board.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.h265connectiontype", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false)]
        public string H265ConnectionType
        {
            get
            {
                return StreamingConnectionType.UDP.ToString() + "," + StreamingConnectionType.RTP.ToString();
            }
        }

        /// <summary>
        /// Brightness, contrast and saturation share this predicate. The first group of board types
        /// always answers true. The others depend on the select, the product, the subrevision bits,
        /// the add-ons or the carrier, as in the cases below.
        /// </summary>
        public bool BCSControlAvailable()
        {
            bool res = false;
            switch (m_IdInfo.BoardType)
            {
                case BoardInfoBoardType.BWC_PLUS_DP:
                case BoardInfoBoardType.RENNEDOR:
                case BoardInfoBoardType.MICRO:
                case BoardInfoBoardType.BWC_PLUS_2025:
                    res = true;
                    break;
                case BoardInfoBoardType.EVIVS_OEM:
                    if (string.Compare(InputSelect, "SD", true) == 0)
                        res = true;
                    break;
                case BoardInfoBoardType.BEAGLEPLUS:
                    if (BoardInfoProductId.ClearStrike == BoardInfoWrapper.GetProductId())
                        res = true;
                    break;
                // if subrevision B or C
                case BoardInfoBoardType.RENNEDOR_4K:
                    // Bits 3-4 of Subrevision pick which inputs use the analog path. Example:
                    // Subrevision 0x08 gives (0x08 >> 3) & 3 = 1, so every input except
                    // VideoInput1 qualifies. 0x10 gives 2, so every input qualifies. 0x00 gives 0
                    // and 0x18 gives 3; both fall through to the quad check.
                    byte inputsSupport = (byte)((m_IdInfo.BoardVersion.Subrevision >> 3) & 0x03);
                    if ((inputsSupport == 0x01
                        && m_base.BoardInput != (uint)Video.VideoInputId.VideoInput1)
                        || inputsSupport == 0x02)
                    {
                        res = true;
                        break;
                    }

                    // If using one of the Quads instead of the normal SD chip.
                    if (m_HasQuadSd || m_HasQuadSdTiling)
                    {
                        res = true;
                        break;
                    }

                    res = false;
                    break;
                // On RENNEDOR_L4DB, only input 2 of an ARD_PLUS carrier with SD selected (compared
                // ignoring case) has these controls.
                case BoardInfoBoardType.RENNEDOR_L4DB:
                    if (m_IdInfo.CarrierType == BoardInfoCarrierType.ARD_PLUS
                        && BoardInput == (int)Video.VideoInputId.VideoInput2
                        && string.Compare(InputSelect, "SD", true) == 0)
                        res = true;
                    break;

                default:
                    res = false;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Range 0-100 is declared in the attribute. The setter checks the value through
        /// AttributeValidation.Validate before writing m_base; Contrast and Saturation below work
        /// the same way.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.brightness", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "BCSControlAvailable")]
        public int Brightness
        {
            get
            {
                return m_base.Brightness;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".brightness", value);
                m_base.Brightness = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.contrast", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "BCSControlAvailable")]
        public int Contrast
        {
            get
            {
                return m_base.Contrast;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".contrast", value);
                m_base.Contrast = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.saturation", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "BCSControlAvailable")]
        public int Saturation
        {
            get
            {
                return m_base.Saturation;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".saturation", value);
                m_base.Saturation = value;
            }
        }

        /// <summary>
        /// Hue has no fixed range in its attribute. The range comes from HueRange, which depends on
        /// the decoder chip found for this input.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.hue", PossibleValues = "HueRange", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "AnalogControlAvailable", IsPossibleValuesDynamic = true)]
        public int Hue
        {
            get
            {
                return m_base.Hue;
            }
            set
            {
                // Turns the HueRange text into bounds. Splitting "-180 - 179" on '-' and ' ' with
                // empty entries removed gives "180" and "179". The first is negated because the
                // text starts with '-', so the bounds are -180 and 179. Only the first bound can
                // come out negative.
                string[] split = HueRange.Split("- ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                int[] HueMinMax = new int[split.Length];
                for (int index = 0; index < split.Length; index++)
                {
                    HueMinMax[index] = Convert.ToInt32(split[index]);
                    if (index == 0 && '-' == HueRange[0])
                    {
                        HueMinMax[index] = -HueMinMax[index];
                    }
                }

                // Both bounds are inclusive. With "-35 - 36", both -35 and 36 are accepted and 37
                // throws InvalidRangeException.
                if (value < HueMinMax[0] || value > HueMinMax[1])
                {
                    throw new InvalidRangeException();
                }

                m_base.Hue = value;
            }
        }

        /// <summary>
        /// Looks up the decoder for this input and maps its type to a range in the "min - max" form
        /// the Hue setter parses. Decoder types not listed keep "-180 - 179". The lookup passes
        /// BoardInput as the instance, while the constructor resolves with Id - 1.
        /// </summary>
        public string HueRange
        {
            get
            {
                string range = "-180 - 179";

                BoardInfoMediaIoLocation WhereIsVin = new BoardInfoMediaIoLocation();
                BoardInfoWrapper.ResolveVideoInput((BoardInfoBoard)BoardId, (uint)(this.BoardInput), ref WhereIsVin);

                BoardInfoEncDecId encdecId = new BoardInfoEncDecId();
                encdecId.Cpu = WhereIsVin.Cpu;
                encdecId.CodecId = WhereIsVin.CodecId;
                encdecId.Media = BoardInfoEncDecMediaType.ENCDEC_MEDIA_VIDEO;
                encdecId.Dir = BoardInfoEncDecDir.ENCDEC_DIR_DEC;

                BoardInfoEncDecType decodType = BoardInfoWrapper.GetEncDecType(ref encdecId, WhereIsVin.DecoderId);
                if (BoardInfoEncDecType.POET == decodType || BoardInfoEncDecType.RICOH == decodType)
                {
                    range = "-35 - 36";
                }
                else if (BoardInfoEncDecType.TW2968 == decodType)
                {
                    range = "-45 - 45";
                }
                else if (BoardInfoEncDecType.TW5865 == decodType || BoardInfoEncDecType.TVI_HI3521_A == decodType || BoardInfoEncDecType.SEMIFAB_TW2865 == decodType)
                {
                    range = "-90 - 90";
                }

                return range;
            }
        }

        /// <summary>
        /// Same rules as BCSControlAvailable, except that BEAGLEPLUS has no case here and so
        /// answers false. It gates Hue and Deinterlacing, and IsStandardAvailable and
        /// IsStandardReadOnly fall back to it.
        /// </summary>
        public bool AnalogControlAvailable()
        {
            bool res = false;
            switch (m_IdInfo.BoardType)
            {
                case BoardInfoBoardType.BWC_PLUS_DP:
                case BoardInfoBoardType.RENNEDOR:
                case BoardInfoBoardType.MICRO:
                case BoardInfoBoardType.BWC_PLUS_2025:
                    res = true;
                    break;
                case BoardInfoBoardType.EVIVS_OEM:
                    if (string.Compare(InputSelect, "SD", true) == 0)
                        res = true;
                    break;
                case BoardInfoBoardType.RENNEDOR_4K:
                    // subrevision B or C
                    byte inputsSupport = (byte)((m_IdInfo.BoardVersion.Subrevision >> 3) & 0x03);
                    if ((inputsSupport == 0x01 && m_base.BoardInput != (uint)Video.VideoInputId.VideoInput1) || inputsSupport == 0x02)
                    {
                        res = true;
                        break;
                    }

                    // If using one of the Quads instead of the normal SD chip.
                    if (m_HasQuadSd || m_HasQuadSdTiling)
                    {
                        res = true;
                        break;
                    }

                    res = false;
                    break;
                case BoardInfoBoardType.RENNEDOR_L4DB:
                    if (m_IdInfo.CarrierType == BoardInfoCarrierType.ARD_PLUS && BoardInput == (int)Video.VideoInputId.VideoInput2
                        && string.Compare(InputSelect, "SD", true) == 0)
                        res = true;
                    break;

                default:
                    res = false;
                    break;
            }

            return res;
        }

        public bool IsStandardAvailable()
        {
            // The third RENNEDOR_IOT input with the HD component add-on exposes the standard even
            // though AnalogControlAvailable is false there.
            if ((m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT) &&
                (m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput3) && (m_HasHDComponent))
                return true;

            return AnalogControlAvailable();
        }

        /// <summary>
        /// On boards other than RENNEDOR_IOT, Standard is reported read-only exactly where
        /// AnalogControlAvailable is true.
        /// </summary>
        public bool IsStandardReadOnly()
        {
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
            {
                // Rennedor IOT is always PAL if it even matters
                return true;
            }
            return AnalogControlAvailable();
        }

        /// <summary>
        /// The value is NTSC or PAL. The setter refuses any change while FormatAutoDetect is true;
        /// in that mode SetConfigFromLockState writes the standard directly into m_base.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.standard", PossibleValues = "NTSC,PAL", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", DynamicReadOnly = "IsStandardReadOnly", IsAttributeActiveProperty = "IsStandardAvailable")]
        public string Standard
        {
            get
            {
                return m_base.Standard;
            }
            set
            {
                if (FormatAutoDetect)
                {
                    throw new ConfigurationException("Parameter Standard cannot be changed in the current configuration");
                }
                // The value is upper-cased before the check, so "pal" is accepted and stored as
                // "PAL".
                string val = value.ToUpper();

                if (val != "NTSC" && val != "PAL")
                {
                    throw new InvalidRangeException();
                }

                m_base.Standard = val;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.deinterlacing", PossibleValues = "DeinterlacingValues", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "AnalogControlAvailable", IsPossibleValuesDynamic = true)]
        public string Deinterlacing
        {
            get
            {
                return m_base.Deinterlacing;
            }
            set
            {
                uint temp;

                // The list check uses the lower-cased value, while the branches below compare the
                // text as given. For example, "None" passes the list check and is then rejected by
                // the final else.
                List<string> strList = new List<string>(DeinterlacingValues.Split(new char[] { ',' }));
                if (!strList.Contains(value.ToLower()))
                {
                    throw new InvalidRangeException();
                }

                if (value == "none")
                {
                    temp = (uint)MediaProviderRpcDeinterlacing.DEINTERLACING_NONE;
                    // nothing more to do. proceed further.
                }
                else if (value == "deinterlaced")  // this would be either FIELD or FRAME
                {
                    temp = (uint)MediaProviderRpcDeinterlacing.DEINTERLACING;
                }
                else
                {
                    throw new InvalidRangeException();
                }

                // First of all find out if frame format is FIELD or FRAME for the video-sources
                // which are associated with this inputport. When deinterlacing is enabled for inputport,
                // the associated video-sources must have frame-format as "FRAME".
                foreach (VideoSource vsrc in m_base.VideoSourceList.Cast<VideoSource>())
                {
                    // frame-format doesn't correlate if the codec-type is JPEG, so use only
                    // the other video codecs.
                    if ((vsrc.VideoSourceType != VideoSourceType.mjpeg) &&
                            (1 == temp) && (vsrc.FrameFormat != "FRAME"))
                    {
                        // A rejection leaves m_base.Deinterlacing unchanged. MJPEG sources are
                        // exempt from the FRAME requirement.
                        throw new InvalidRangeException();
                    }
                }

                m_base.Deinterlacing = value;
            }
        }

        /// <summary>
        /// BWC_PLUS_DP boards at revision 2 offer only "deinterlaced", so "none" is refused there,
        /// and every other board offers both. The board is queried again here rather than read from
        /// m_IdInfo.
        /// </summary>
        public string DeinterlacingValues
        {
            get
            {
                string deinterlacingList;
                if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)BoardId) == BoardInfoBoardType.BWC_PLUS_DP)
                {
                    if (BoardInfoWrapper.GetBoardVersion((BoardInfoBoard)BoardId).Revision == 2)
                    {
                        deinterlacingList = "deinterlaced";
                    }
                    else
                    {
                        deinterlacingList = "none,deinterlaced";
                    }
                }
                else
                {
                    deinterlacingList = "none,deinterlaced";
                }

                return deinterlacingList;
            }
        }

        /// <summary>
        /// The value names a source as type_index. SetConfigToDestination turns it into 1 for the
        /// legacy mpeg_1 name and into 0 for anything else.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.motionencoder", PossibleValues = "MotionEncoderValues", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "MotionEncoderAvailable", IsPossibleValuesDynamic = true)]
        public string MotionEncoder
        {
            get
            {
                return m_base.MotionEncoder;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, this.MotionEncoderValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.MotionEncoder = value;
            }
        }

        /// <summary>
        /// Decided by a live board-family lookup, not by m_IdInfo.
        /// </summary>
        public bool MotionEncoderAvailable()
        {
            // Only valid on Tenum boards
            return BoardInfoBoardFamily.TENUM == BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)BoardId);
        }

        /// <summary>
        /// Lists every H.264 and H.265 source, enabled or not, by its type name, an underscore and
        /// its VideoSourceIndex.
        /// </summary>
        public string MotionEncoderValues
        {
            get
            {
                bool first = true;
                StringBuilder veList = new StringBuilder();
                foreach (VideoSource vs in m_base.VideoSourceList.Cast<VideoSource>())
                {
                    if (vs.VideoSourceType == VideoSourceType.h264 || vs.VideoSourceType == VideoSourceType.h265)
                    {
                        if (first)
                        {
                            first = false;
                            veList.Append(vs.VideoSourceType.ToString() + "_" + vs.VideoSourceIndex.ToString() + ",");
                        }
                        else
                            veList.Append("," + vs.VideoSourceType.ToString() + "_" + vs.VideoSourceIndex.ToString());
                    }
                }
                return veList.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.widescreenconversion", PossibleValues = "WidescreenConversionValues", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "WidescreenConversionAvailable", IsPossibleValuesDynamic = true)]
        public string WidescreenConversion
        {
            get
            {
                return m_base.WidescreenConversion;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, WidescreenConversionValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.WidescreenConversion = value;
            }
        }

        /// <summary>
        /// EVIVS, BWC_PLUS and BEAGLEPLUS share the RENNEDOR_4K section, so the subrevision bits
        /// and quad add-on flags can switch this control off on those boards too. On RENNEDOR_4K
        /// the result is the opposite of BCSControlAvailable: off on analog-path inputs and quad
        /// set-ups.
        /// </summary>
        public bool WidescreenConversionAvailable()
        {
            bool res = false;
            switch (m_IdInfo.BoardType)
            {
                case BoardInfoBoardType.EVIVS:
                case BoardInfoBoardType.BWC_PLUS:
                case BoardInfoBoardType.BEAGLEPLUS:
                case BoardInfoBoardType.RENNEDOR_4K:
                    // Control exists, second chip on Rennedor 4K board also controlled by this check
                    byte inputsSupport = (byte)((m_IdInfo.BoardVersion.Subrevision >> 3) & 0x03);
                    if ((inputsSupport == 0x01 && m_base.BoardInput != (uint)Video.VideoInputId.VideoInput1) || inputsSupport == 0x02)
                    {
                        res = false;
                        break;
                    }
                    // If using one of the Quads instead of the normal HD chip.
                    if (m_HasQuadSd || m_HasQuadSdTiling)
                    {
                        res = false;
                        break;
                    }
                    res = true;
                    break;
                case BoardInfoBoardType.EVIVS_OEM:
                    if (string.Compare(InputSelect, "HD", true) == 0)
                        res = true;
                    break;
                case BoardInfoBoardType.RENNEDOR_L4DB:
                    res = true;
                    break;

                default:
                    res = false;
                    break;
            }

            return res;
        }

        public static string WidescreenConversionValues
        {
            get
            {
                return "stretch,crop";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.secondencoderselect", PossibleValues = "SecondEncoderSelectValues", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "SecondEncoderSelectAvailable", IsPossibleValuesDynamic = true)]
        public string SecondEncoderSelect
        {
            get
            {
                return m_base.SecondEncoderSelect;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, SecondEncoderSelectValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.SecondEncoderSelect = value;
            }
        }

        /// <summary>
        /// Reads the board type live through BoardInfoWrapper instead of m_IdInfo. EVIVS_OEM offers
        /// the choice only while HD is selected.
        /// </summary>
        public bool SecondEncoderSelectAvailable()
        {
            bool res = false;
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)BoardId);

            switch (boardType)
            {
                case BoardInfoBoardType.RENNEDOR:
                case BoardInfoBoardType.MICRO:
                case BoardInfoBoardType.EVIVS:
                    res = true;
                    break;
                case BoardInfoBoardType.EVIVS_OEM:
                    if (string.Compare(InputSelect, "HD", true) == 0)
                        res = true;
                    break;
                default:
                    res = false;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Two legacy encoder names. GetInputCreationMode compares SecondEncoderSelect with mpeg_1
        /// to pick the H264_2 modes, so any other value gives the MJPEG mode.
        /// </summary>
        public static string SecondEncoderSelectValues
        {
            get
            {
                return string.Format("{0},{1}", VideoSourceTypeLegacy.mpeg_1.ToString(), VideoSourceTypeLegacy.mjpeg_1.ToString());
            }
        }

        /// <summary>
        /// The stored HD format. Its read-only state, reboot need and possible values are all
        /// resolved at run time through the members named in the attribute.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.digitalinputformat", PossibleValues = "DigitalInputFormatValues", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "DigitalInputFormatAvailable", IsPossibleValuesDynamic = true, DynamicReadOnly = "IsDigitalInputFormatReadOnly", DynamicIsRebootRequired = "IsDigitalInputFormatRebootRequired")]
        public string DigitalInputFormat
        {
            get
            {
                return m_base.DigitalInputFormat;
            }
            set
            {
                // While FormatAutoDetect is on, only a write of the value already stored is
                // accepted, so re-applying unchanged configuration does not fail.
                if (FormatAutoDetect && m_base.DigitalInputFormat != value)
                {
                    throw new ConfigurationException("Parameter DigitalInputFormat cannot be changed in the current configuration");
                }

                if (!AttributeValidation.CheckStringPossibleValue(value, this.DigitalInputFormatValues))
                {
                    throw new InvalidRangeException();
                }

                // When a sensor is present it gets the same format text before m_base stores it,
                // so the sensor's SensorFormat and the stored format match.
                IVideoSensor videoSensor = m_base.GetVideoSensor();
                if (videoSensor != null)
                {
                    videoSensor.SensorFormat = value;
                }
                m_base.DigitalInputFormat = value;
            }
        }

        public bool DigitalInputAspectRatioAvailable()
        {
            // Offered only where the format itself is read-only, on RENNEDOR_IOT_MICRO board major
            // version 3. There the aspect ratio, not the format, is what an admin can change.
            bool res = false;

            // Currently only used for product 3
            //    If touchscreen is connected to rennedor iot, make this available and either indicate which is going to be mapped
            //  or give ability to toggle input pin independent of format.
            if (IsDigitalInputFormatReadOnly() &&
                m_IdInfo.BoardType == Ion.Framework.BoardInfoBoardType.RENNEDOR_IOT_MICRO &&
                m_IdInfo.BoardVersion.Major == 3)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Only RENNEDOR_IOT_MICRO at major version 3 has real choices. Everywhere else the list is
        /// "na", which matches DigitalInputAspectRatioAvailable being false there.
        /// </summary>
        public string DigitalInputAspectRatioPossibleValues
        {
            get
            {
                if (m_IdInfo.BoardType == Ion.Framework.BoardInfoBoardType.RENNEDOR_IOT_MICRO &&
                    m_IdInfo.BoardVersion.Major == 3)
                    return "4_3,16_9";
                else
                    return "na";
            }
        }

        /// <summary>
        /// Shares IsDigitalInputFormatRebootRequired with the format, and that method is false for
        /// RENNEDOR_IOT_MICRO, the only board type on which this attribute is available.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.digitalinputaspectratio", PossibleValues = "DigitalInputAspectRatioPossibleValues", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "DigitalInputAspectRatioAvailable", IsPossibleValuesDynamic = true, DynamicIsRebootRequired = "IsDigitalInputFormatRebootRequired")]
        public string DigitalInputAspectRatio
        {
            get
            {
                return m_base.DigitalInputAspectRatio;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, this.DigitalInputAspectRatioPossibleValues))
                {
                    throw new InvalidRangeException();
                }
                // Writing the current value does nothing. A real change reruns
                // ComputeOptimalManagedVideoAttributes, which can pick a new sensor resolution and
                // push new capture and skip rates.
                if (m_base.DigitalInputAspectRatio != value)
                {
                    m_base.DigitalInputAspectRatio = value;

                    //  Recompute optimal sensor resolution given new resolution data
                    this.ComputeOptimalManagedVideoAttributes();
                }
            }
        }

        public bool IsDigitalInputFormatRebootRequired()
        {
            bool res;
            // Only RENNEDOR_IOT_MINI needs a reboot for a format change.
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MINI)
            {
                // Resolution is board attached so will always require changing.
                res = true;
            }
            else
            {

                // Unknown boards types are not reboot, this property shouldn't be available anyway
                res = false;
            }

            return res;
        }

        /// <summary>
        /// The first group of board types always offers the format. RENNEDOR_4K hides it on
        /// analog-path inputs and quad set-ups, the opposite of BCSControlAvailable there.
        /// EVIVS_OEM needs HD selected, and board types not listed log a message and answer false.
        /// </summary>
        public bool DigitalInputFormatAvailable()
        {
            bool res = false;
            switch (m_IdInfo.BoardType)
            {
                case BoardInfoBoardType.EVIVS:
                case BoardInfoBoardType.BWC_PLUS:
                case BoardInfoBoardType.BEAGLEPLUS:
                case BoardInfoBoardType.RENNEDOR_DUAL:
                case BoardInfoBoardType.MICRO_OEM:
                case BoardInfoBoardType.RENNEDOR_IOT_MICRO:
                case BoardInfoBoardType.RENNEDOR_IOT_MINI:
                case BoardInfoBoardType.MICRO_12_OEM:
                case BoardInfoBoardType.RENNEDOR_IOT:
                    res = true;
                    break;

                case BoardInfoBoardType.RENNEDOR_4K:
                    res = true;

                    // subrevision B or C
                    byte inputsSupport = (byte)((m_IdInfo.BoardVersion.Subrevision >> 3) & 0x03);
                    if ((inputsSupport == 0x01 && m_base.BoardInput != (uint)Video.VideoInputId.VideoInput1) || inputsSupport == 0x02)
                    {
                        res = false;
                        break;
                    }
                    // If using one of the Quads instead of the normal SD chip.
                    if (m_HasQuadSd || m_HasQuadSdTiling)
                    {
                        res = false;
                        break;
                    }

                    res = true;
                    break;

                case BoardInfoBoardType.EVIVS_OEM:
                    if (string.Compare(InputSelect, "HD", true) == 0)
                        res = true;
                    break;
                // On an ARD_PLUS carrier, input 2 offers the format only with HD selected, while
                // other inputs always offer it. Any other carrier always offers it.
                case BoardInfoBoardType.RENNEDOR_L4DB:
                    if (m_IdInfo.CarrierType == BoardInfoCarrierType.ARD_PLUS)
                    {
                        if (BoardInput != (int)Video.VideoInputId.VideoInput2 || string.Compare(InputSelect, "HD", true) == 0)
                        {
                            res = true;
                        }
                    }
                    else
                    {
                        res = true;
                    }
                    break;

                default:
                    Ion.Framework.Logging.IonLogger.GetInstance().Log(Ion.Framework.Logging.TraceModule.MEDIA, Ion.Framework.Logging.TraceLevel.INFO, "VideoInput::DigitalInputFormatAvailable: boardId not found!");
                    res = false;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Chooses the allowed format list. A real sensor, meaning anything other than VIRTUAL or
        /// ALVIUM_USB, supplies its own list and wins over every board table. Otherwise the board
        /// type, input, carrier, add-ons, product or input mode pick one of the lists below. The
        /// wesco list is the fallback, returned also when a board branch matches but none of its
        /// inner cases do, for example an input other than VideoInput1 or VideoInput2 on
        /// RENNEDOR_4K.
        /// </summary>
        public string DigitalInputFormatValues
        {
            get
            {

                // The chosen list is what the DigitalInputFormat setter checks against, so a
                // format must appear here or in the sensor's list to be stored.
                // ConvertDigitalInputFormat must also know it, or it is sent as 720p.
                string wesco = "720p,720p50,1080p30,1080i";
                string redmundo = "720p,720p50,1080p30,1080p25";
                string rennedor = "720p,720p50,720p30,720p25,1080p30,1080p25,1080p,1080p50,1600x1200p30,1600x1200p25";
                string rennedorIp = "720p,720p50,1080p30,1080p25,1080p,1080p50,640x512p60,640x512p50,640x512p30,640x512p25,640x480p60,640x480p50,640x480p30,640x480p25";
                string rennedorOther = "720p,720p50,720p30,720p25,1080p30,1080p25,1600x1200p30,1600x1200p25";
                string hjPlus = "3040x2528,2096x1744,960x720";
                string sony4250 = "3840x2160p29,3840x2160p25";
                string rennedor4K = "2880x2880,2448x2448,2048x2048,1536x1536";
                string rennedor4KSnimg = "2096x1936,1680x1544";
                string cmosOem = "720p,720p50,720p30,720p25,1080p30,1080p25,1080p50,1080p";
                string hdComponentFormats = "720p,720p50,1080p30";
                string rennedorLite4MP = "1920x1440p30,2048x1536p30,3264x2448p30,4096x3072p30";
                string rennedorLite4MP933 = "1920x1440p30";
                string rennedorLite4MP540 = "1920x1440p30";

                string formatsList = wesco;
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)this.BoardId);
                BoardInfoProductId product = BoardInfoWrapper.GetProductId();
                IVideoSensor videoSensor = m_base.GetVideoSensor();

                bool hasVideoSensor = false;

                // VIRTUAL and ALVIUM_USB sensors do not count here, so the board tables still
                // apply to them.
                if (videoSensor != null &&
                    videoSensor.SensorType != VideoSensorType.VIRTUAL &&
                    videoSensor.SensorType != VideoSensorType.ALVIUM_USB)
                {
                    hasVideoSensor = true;
                }

                if (hasVideoSensor)
                {
                    formatsList = videoSensor.SensorFormatPossibleValues;
                }
                else if (boardType == BoardInfoBoardType.EVIVS_OEM)
                {
                    formatsList = redmundo;
                }
                else if (boardType == BoardInfoBoardType.BWC_PLUS || boardType == BoardInfoBoardType.BEAGLEPLUS)
                {
                    if (boardType == BoardInfoBoardType.BEAGLEPLUS && product == BoardInfoProductId.Micro_GD_Dual_IMX)
                    {
                        formatsList = rennedorIp;
                    }
                    else
                    {
                        formatsList = rennedor;
                    }
                }
                else if (boardType == BoardInfoBoardType.RENNEDOR_4K)
                {
                    if (BoardInput == (uint)Video.VideoInputId.VideoInput1)
                    {
                        formatsList = rennedorOther;
                    }
                    else if (BoardInput == (uint)Video.VideoInputId.VideoInput2)
                    {
                        formatsList = "640x512p60";
                    }
                }
                else if (boardType == BoardInfoBoardType.RENNEDOR_L4DB)
                {
                    // RENNEDOR_L4DB input 1 depends on the carrier. ARD uses its own list, and
                    // ARD_PLUS uses another only when bit 1 of the carrier subrevision is set;
                    // otherwise the wesco fallback stays.
                    if (BoardInput == (uint)Video.VideoInputId.VideoInput1)
                    {
                        if (m_IdInfo.CarrierType == BoardInfoCarrierType.ARD)
                        {
                            formatsList = hjPlus;
                        }
                        else if (m_IdInfo.CarrierType == BoardInfoCarrierType.ARD_PLUS && (m_IdInfo.CarrierVersion.Subrevision & 0x02) == 0x02)  // IMX290
                        {
                            formatsList = sony4250;
                        }
                    }
                    else if (BoardInput == (uint)Video.VideoInputId.VideoInput2
                        && BoardInfoCarrierType.ARD_PLUS == m_IdInfo.CarrierType)
                    {
                        // With a quad add-on, input 2 carries the interlaced SD formats only.
                        if (m_HasQuadSd || m_HasQuadSdTiling)
                        {
                            formatsList = "480i,576i";
                        }
                        else
                        {
                            formatsList = "640x512p60";
                        }
                    }
                }
                else if (boardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO || boardType == BoardInfoBoardType.MICRO_OEM)
                {
                    formatsList = rennedor4K;
                }
                else if (boardType == BoardInfoBoardType.MICRO_12_OEM)
                {
                    if (product == BoardInfoProductId.Micro_GD_Dual_IMX)
                    {
                        formatsList = rennedor4K;
                    }
                    else
                    {
                        formatsList = rennedor4KSnimg;
                    }
                }
                else if (boardType == BoardInfoBoardType.RENNEDOR_IOT)
                {
                    if (BoardInput == (uint)Video.VideoInputId.VideoInput1)
                    {
                        formatsList = cmosOem;
                    }
                    else if (BoardInput == (uint)Video.VideoInputId.VideoInput2)
                    {
                        formatsList = rennedor4KSnimg;
                    }
                    else if (BoardInput == (uint)Video.VideoInputId.VideoInput3)
                    {
                        if (m_HasHDComponent)
                        {
                            formatsList = hdComponentFormats;
                        }
                        else if (m_HasAhdHdTvi)
                        {
                            formatsList = "1080p30";
                        }
                        else
                        {
                            formatsList = "640x512p60";
                        }
                    }
                }
                else if (boardType == BoardInfoBoardType.RENNEDOR_IOT_MINI)
                {
                    // In both the dewarping and the side-by-side modes a single format is offered,
                    // and IsDigitalInputFormatReadOnly marks the format read-only in exactly those
                    // two modes.
                    if(m_InputMode == VideoInputModeEnum.InCameraDewarping)
                    {
                        formatsList = rennedorLite4MP933;
                    }
                    else if (m_InputMode == VideoInputModeEnum.SideBySideCamera)
                    {
                        formatsList = rennedorLite4MP540;
                    }
                    else
                    {
                        formatsList = rennedorLite4MP;
                    }
                }
                else
                {
                    Ion.Framework.Logging.IonLogger.GetInstance().Log(Ion.Framework.Logging.TraceModule.MEDIA, Ion.Framework.Logging.TraceLevel.INFO, "VideoInput::DigitalInputFormatValues: boardId not found!");
                }

                return formatsList;
            }
        }

        /// <summary>
        /// Read-only on every RENNEDOR_IOT_MICRO input, and on RENNEDOR_IOT_MINI in the dewarping
        /// and side-by-side modes. DigitalInputAspectRatioAvailable builds on this result.
        /// </summary>
        public bool IsDigitalInputFormatReadOnly()
        {
            bool readOnly = false;

            if ( // Rennedor IOT Micro's resolution is set by image, not admin control
                m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO ||
                (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MINI && 
                    (m_InputMode == VideoInputModeEnum.InCameraDewarping || m_InputMode == VideoInputModeEnum.SideBySideCamera)))

            {
                readOnly = true;
            }
            return readOnly;
        }

        /// <summary>
        /// Fixed list used both as the attribute's PossibleValues and by the WhiteBalance setter's
        /// check.
        /// </summary>
        public static string WhiteBalanceConfig
        {
            get
            {
                return "auto,indoor,outdoor";
            }
        }

        public bool IsInputSelectRebootRequired()
        {
            // Input selection, on Atomasl 104 Series is IR control, on IOT it's reboot.
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
            {
                // RENNEDOR_IOT applies an input select change without a reboot; every other board
                // reboots.
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Holds "SD" or "HD". The reboot rule and the possible values are resolved per board.
        /// Other members compare this text, some ignoring case and some exactly.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.inputselect", PossibleValues = "InputSelectValues", DynamicIsRebootRequired = "IsInputSelectRebootRequired", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPossibleValuesDynamic = true, PublicValueDynamic = "InputSelectAvailable")]
        public string InputSelect
        {
            get
            {
                return m_base.InputSelect;
            }
            set
            {
                // Checked against InputSelectValues. On RENNEDOR_IOT that allows only HD, except on
                // the third input with the HD component add-on.
                if (!AttributeValidation.CheckStringPossibleValue(value, this.InputSelectValues))
                {
                    throw new InvalidRangeException();
                }

                // The new select is stored first, so the RENNEDOR_IOT follow-up below derives
                // AnalogConnector and CreationInputSelect from the stored value.
                m_base.InputSelect = value;

                // Rennedor IOT Boards need additional work done when Component is detected for HD support as well
                //  as set variant
                if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
                {
                    // On RENNEDOR_IOT the creation-time select follows the new one, so later full
                    // pushes choose the SD or HD settings to match.
                    CreationInputSelect = m_base.InputSelect;

                    // On RENNEDOR_IOT, selecting SD switches the connector to cvbs, drops the lock
                    // state to UNLOCK and returns. While FormatAutoDetect holds, a later push that
                    // names LockState therefore sends an unlock first.
                    if (string.Compare(m_base.InputSelect, "SD", true) == 0)
                    {
                        // Set analog MUX in else to component, under 4k, does nothing because two sensors are
                        //  hardwired
                        this.AnalogConnector = "cvbs";

                        // Set to unlock state
                        m_LockState.LockState = InputLockStateEnum.UNLOCK;
                        return;
                    }

                    // Any other accepted select, which in practice is HD, maps to the component
                    // connector.
                    if (string.Compare(m_base.InputSelect, "HD", true) == 0)
                    {
                        this.AnalogConnector = "component";
                    }
                }
            }
        }

        /// <summary>
        /// RENNEDOR_IOT offers the choice only on input 3 with the HD component add-on, the same
        /// case in which InputSelectValues returns "SD,HD".
        /// </summary>
        public bool InputSelectAvailable()
        {
            bool res = false;
            switch (m_IdInfo.BoardType)
            {
                case BoardInfoBoardType.EVIVS_OEM:
                    // EVIVS_OEM offers it on any board other than LOCAL, and on LOCAL only with
                    // the WESCO720 product.
                    if ((BoardInfoBoard)this.BoardId != BoardInfoBoard.LOCAL || BoardInfoWrapper.GetProductId() == BoardInfoProductId.WESCO720)
                        res = true;
                    break;
                case BoardInfoBoardType.RENNEDOR_L4DB:
                    if (m_IdInfo.CarrierType == BoardInfoCarrierType.ARD_PLUS && (uint)Video.VideoInputId.VideoInput2 == this.BoardInput)
                        res = true;
                    break;
                case BoardInfoBoardType.RENNEDOR_IOT:
                    if (m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput3 && m_HasHDComponent)
                    {
                        res = true;
                    }
                    break;

                default:
                    break;
            }

            return res;
        }

        /// <summary>
        /// Both values are allowed on every other board, even where InputSelectAvailable hides the
        /// attribute.
        /// </summary>
        public string InputSelectValues
        {
            get
            {
                if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
                {
                    if (m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput3 && m_HasHDComponent)
                    {
                        return "SD,HD";
                    }
                    return "HD";
                }
                return "SD,HD";
            }
        }

        /// <summary>
        /// For RENNEDOR_IOT_MINI the default comes from the image subrevision and the input mode.
        /// Everywhere else it is the first entry of HdSensorValues, so the order of those lists
        /// matters.
        /// </summary>
        public string GetDefaultBootSensorName()
        {
            // Here the name is chosen from the image subrevision and the input mode. Unexpected
            // values log a warning and give "None".
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MINI)
            {
                if (m_IdInfo.ImageVersion.Subrevision == 1)
                {
                    if (m_InputMode == VideoInputModeEnum.SideBySideCamera ||
                        m_InputMode == VideoInputModeEnum.InCameraDewarping)
                    {
                        return "OV12A10_DUAL";
                    }
                    else if (m_InputMode == VideoInputModeEnum.Normal)
                    {
                        return "OV12A10";
                    }
                    else
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.WARN,
                            $"VideoInput::GetDefaultSensorName: Unimplemented productId for RennedorIOTMicro: {m_IdInfo.ProductId}");
                        return "None";
                    }
                }
                else if (m_IdInfo.ImageVersion.Subrevision == 2)
                {
                    return "IMX415";
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.WARN,
                        $"VideoInput::GetDefaultSensorName: Unimplemented subrevision for RennedorIOTMicro: {m_IdInfo.BoardVersion.Subrevision}");
                    return "None";
                }
            }

            // Example: when HdSensorValues is "A,B,None" the default is "A". Board types with no
            // list get "None", the initial value of that list.
            return HdSensorValues.Split(new char[] { ',' })[0];
        }

        /// <summary>
        /// Mirrors GetDefaultBootSensorName for RENNEDOR_IOT_MINI: the only valid name there is the
        /// one that method would return.
        /// </summary>
        public bool CheckBootSensorValidity(string bootSensor)
        {
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MINI)
            {
                if (m_IdInfo.ImageVersion.Subrevision == 1)
                {
                    if (m_InputMode == VideoInputModeEnum.SideBySideCamera ||
                        m_InputMode == VideoInputModeEnum.InCameraDewarping)
                    {
                        return bootSensor == "OV12A10_DUAL";
                    }
                    else if (m_InputMode == VideoInputModeEnum.Normal)
                    {
                        return bootSensor == "OV12A10";
                    }
                    else
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.WARN,
                            $"VideoInput::CheckBootSensorValidity: Unimplemented productId for RennedorIOTMicro: {m_IdInfo.ProductId}");
                        return false;
                    }
                }
                else if (m_IdInfo.ImageVersion.Subrevision == 2)
                {
                    return bootSensor == "IMX415";
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.WARN,
                        $"VideoInput::CheckBootSensorValidity: Unimplemented subrevision for RennedorIOTMicro: {m_IdInfo.BoardVersion.Subrevision}");
                    return false;
                }
            }

            // Outside RENNEDOR_IOT_MINI, any entry of HdSensorValues passes, "None" included
            // wherever it is listed. On RENNEDOR_IOT_MINI "None" never passes, because only the
            // computed name is accepted.
            return AttributeValidation.CheckStringPossibleValue(bootSensor, this.HdSensorValues);
        }

        /// <summary>
        /// A change needs a reboot, and the sensor is exported first (ExportOrder 1). The setter
        /// validates against HdSensorValues, logs the old and new names, stores the value, and then
        /// lets HandleHdSensorChange update the RENNEDOR_IOT camera configuration property at once.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.hdsensor", PossibleValues = "HdSensorValues", IsRebootRequired = true, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "HdSensorAvailable", IsPossibleValuesDynamic = true, ExportOrder = 1)]
        public string HdSensor
        {
            get
            {
                return m_base.HdSensor;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, this.HdSensorValues))
                {
                    throw new InvalidRangeException();
                }

                m_Logger.Log(TraceModule.MEDIA, TraceLevel.INFO, "Changing HdSensor {0} -> {1}", m_base.HdSensor, value);
                m_base.HdSensor = value;
                HandleHdSensorChange(value);
            }
        }

        /// <summary>
        /// The first group of board types always shows the sensor. RENNEDOR_4K hides it on
        /// analog-path inputs and quad set-ups. EVIVS_OEM needs HD plus either a remote board or
        /// the WESCO720 product on LOCAL. RENNEDOR_L4DB hides it only on input 2 with SD, and board
        /// types not listed log a message and answer false.
        /// </summary>
        public bool HdSensorAvailable()
        {
            bool res = false;
            BoardInfoBoard myId = (BoardInfoBoard)BoardId;

            switch (m_IdInfo.BoardType)
            {
                case BoardInfoBoardType.BWC_PLUS:
                case BoardInfoBoardType.BEAGLEPLUS:
                case BoardInfoBoardType.MICRO_OEM:
                case BoardInfoBoardType.RENNEDOR_IOT_MICRO:
                case BoardInfoBoardType.RENNEDOR_IOT_MINI:
                case BoardInfoBoardType.MICRO_12_OEM:
                    res = true;
                    break;

                case BoardInfoBoardType.RENNEDOR_4K:
                    // subrevision B or C
                    byte inputsSupport = (byte)((m_IdInfo.BoardVersion.Subrevision >> 3) & 0x03);
                    if ((inputsSupport == 0x01 && m_base.BoardInput != (uint)Video.VideoInputId.VideoInput1) || inputsSupport == 0x02)
                    {
                        res = false;
                        break;
                    }

                    // If using one of the Quads instead of the normal SD chip.
                    if (m_HasQuadSd || m_HasQuadSdTiling)
                    {
                        res = false;
                        break;
                    }

                    res = true;
                    break;

                case BoardInfoBoardType.EVIVS_OEM:
                    if (string.Compare(InputSelect, "HD", true) == 0)
                    {
                        if (myId == BoardInfoBoard.LOCAL && m_IdInfo.ProductId == BoardInfoProductId.WESCO720)
                            res = true;
                        else if (myId != BoardInfoBoard.LOCAL)
                            res = true;
                    }
                    break;

                case BoardInfoBoardType.RENNEDOR_L4DB:
                    res = true;
                    // An exact, case-sensitive compare with "SD", unlike the EVIVS_OEM case above,
                    // which ignores case.
                    if (m_base.BoardInput == (uint)Video.VideoInputId.VideoInput2 && string.Compare(m_base.InputSelect, "SD") == 0)
                    {
                        res = false;
                    }
                    break;

                case BoardInfoBoardType.RENNEDOR_IOT:
                    // RENNEDOR_IOT offers the sensor on every input except the third. On the third
                    // it is offered only when neither HD add-on is present.
                    res = m_IdInfo.LocalInst != (int)Video.VideoInputId.VideoInput3 || (!m_HasHDComponent && !m_HasAhdHdTvi);
                    break;

                default:
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.INFO, "!!!!!!!!!! VideoInput::HdSensorAvailable: Board family wasn't found, did you forget to add it !!!!!!!!!!");
                    res = false;
                    break;
            }

            return res;
        }

        /// <summary>
        /// The default is "None". The remote CPU's FHEPLUS25 add-on removes the sensor list for
        /// BWC_PLUS boards other than revision 2 and for BEAGLEPLUS revision 0, which leaves "None"
        /// there.
        /// </summary>
        public string HdSensorValues
        {
            get
            {
                string hdSensorList = "None";
                bool hasFhePlus25 = BoardInfoWrapper.IsAddonBoardPresent(RemoteCpu.BoardId, RemoteCpu.CpuId, BoardInfoAddonType.BOARD_ADDON_FHEPLUS25);
                if ((m_IdInfo.BoardType == BoardInfoBoardType.EVIVS_OEM) || (m_IdInfo.BoardType == BoardInfoBoardType.EVIVS))
                {
                    hdSensorList = "FCB-H11,FCB-EH6300,FCB-EH6500,FCB-EH3150,FCB-EV5500,FCB-EV7100,FCB-EV7500,Custom,None";
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.BWC_PLUS)
                {
                    if (m_IdInfo.BoardVersion.Revision == 0x02)
                    {
                        hdSensorList = "DI-SC120R,DCC-750,DCC-740,ATC-HZ5533,ATC-HZ5512W,None";
                    }
                    else if (m_IdInfo.ProductId != BoardInfoProductId.MP1110Mfish && !hasFhePlus25)
                    {
                        hdSensorList = "FCB-MA130,FCB-MA132,FCB-MA133,KT1080,None";
                    }
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.BEAGLEPLUS)
                {
                    switch (m_IdInfo.BoardVersion.Revision)
                    {
                        case 0x02:
                            hdSensorList = "DI-SC210,DI-SC233,AutoAfp,Custom,None";
                            break;
                        case 0x01:
                            // A BEAGLEPLUS revision-1 board whose subrevision has 0x3 as its top
                            // nibble offers only "None". Other revision-1 boards choose their list
                            // by comparing the whole board version.
                            if ((m_IdInfo.BoardVersion.Subrevision & 0xf0) == 0x30)  // DCC-780 with 6-bit IPA232
                            {
                                hdSensorList = "None";
                            }
                            else
                            {
                                // Board versions below the one built from (2, 1, 0, 0) get the
                                // shorter list; equal or higher versions get the list with the
                                // extra entries.
                                IonVersion DoubleAxisSupport = new IonVersion(0x02, 0x01, 0x00, 0x00);
                                if (m_IdInfo.BoardVersion < DoubleAxisSupport)  // JRV Card
                                    hdSensorList = "FCB-EH6300,FCB-EH6500,FCB-EH3150,FCB-EV5500,FCB-EV5300,FCB-EV7100,FCB-EV7500,FCB-EV7520,FCB-EV7520A,FCB-EV9500L,FCB-EV9520L,XBC-KZ10,ATC-HZ7833,24Z21W-10X,ATC-HZ5510,ATC-HZ5512W,AutoVisca,Custom,None";
                                else  //Floating I2C Card
                                    hdSensorList = "FCB-EH6300,FCB-EH6500,FCB-EH3150,FCB-EV5500,FCB-EV5300,FCB-EV7100,FCB-EV7500,FCB-EV7520,FCB-EV7520A,FCB-EV9500L,FCB-EV9520L,XBC-KZ10,ATC-HZ7833,MP1010M,MP1110M,MP3010M,24Z21W-10X,ATC-HZ5510,ATC-HZ5512W,AutoVisca,Custom,None";
                            }
                            break;
                        case 0x00:
                            // In the emulator, BEAGLEPLUS revision 0 lists a fixed set whatever
                            // the product.
                            if (ConfigurationSettings.GetInstance().IsEmulator)
                            {
                                hdSensorList = "FCB-EH6300,FCB-EH6500,FCB-EH3150,FCB-EV5500,FCB-EV5300,FCB-EV7100,FCB-EV7500,FCB-EV7520,XBC-KZ10,MP1010M,ATC-HZ5510,AutoVisca,Custom,None";
                            }
                            else if (m_IdInfo.ProductId == BoardInfoProductId.ClearStrike)
                            {
                                hdSensorList = "IMX298";
                            }
                            else if (!hasFhePlus25)
                            {
                                hdSensorList = "FCB-MA130,FCB-MA132,FCB-MA133,KT1080,None";
                            }
                            break;
                    }
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_4K)
                {
                    if (BoardInput == (uint)Video.VideoInputId.VideoInput1)
                    {
                        hdSensorList = "FCB-EH6300,FCB-EH6500,FCB-EH3150,FCB-EV5500,FCB-EV5300,FCB-EV7100,FCB-EV7500,FCB-EV7520,FCB-EV7520A,ATC-CUSTOM,AutoVisca,Custom,None";
                    }
                    else if (BoardInput == (uint)Video.VideoInputId.VideoInput2)
                    {
                        // Masks bits 3-4 of the whole version converted to uint, not of
                        // Subrevision alone. A result of 0x08 gives "None", 0x00 gives a list
                        // chosen by version, and 0x10 or 0x18 keep the default "None".
                        if (((uint)m_IdInfo.BoardVersion & 0x18) == 0x08)
                        {
                            hdSensorList = "None";
                        }
                        else if (((uint)m_IdInfo.BoardVersion & 0x18) == 0x00)
                        {
                            // Boards at or above the version built from (1, 2, 1, 0) also list the
                            // TENUM-640 entry.
                            IonVersion tenumSupport = new IonVersion(0x01, 0x02, 0x01, 0x00);
                            if (m_IdInfo.BoardVersion >= tenumSupport)
                            {
                                hdSensorList = "BOSON-320,BOSON-640,TENUM-640,None";
                            }
                            else
                            {
                                hdSensorList = "BOSON-320,BOSON-640,None";
                            }
                        }
                    }
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_L4DB)
                {
                    if (m_IdInfo.CarrierType == BoardInfoCarrierType.ARD)
                    {
                        hdSensorList = "IMX298";
                    }
                    else if (m_IdInfo.CarrierType == BoardInfoCarrierType.ARD_PLUS)
                    {
                        if (BoardInput == (uint)Video.VideoInputId.VideoInput1)
                        {
                            hdSensorList = "FCB-ER8530,FCB-ER8550,FCB-ES8230,AutoVisca,Custom,None";
                        }
                        else if (BoardInput == (uint)Video.VideoInputId.VideoInput2)
                        {
                            if (m_HasQuadSd || m_HasQuadSdTiling)
                            {
                                hdSensorList = "None";
                            }
                            else
                            {
                                hdSensorList = "BOSON-320,BOSON-640,None";
                            }
                        }
                    }
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO)
                {
                    // Chosen by the board's major version; any major other than 1, 2 or 3 keeps
                    // "None".
                    if (m_IdInfo.BoardVersion.Major == 1)
                    {
                        hdSensorList = "IMX386";
                    }
                    else if (m_IdInfo.BoardVersion.Major == 2)
                    {
                        hdSensorList = "OV12A10";
                    }
                    else if (m_IdInfo.BoardVersion.Major == 3)
                    {
                        hdSensorList = "IMX675";
                    }
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.MICRO_12_OEM)
                {
                    // The Micro_GD_Dual_IMX product gets the single-sensor name, and every other
                    // product gets the dual name.
                    if (BoardInfoWrapper.GetProductId() == BoardInfoProductId.Micro_GD_Dual_IMX)
                    {
                        hdSensorList = "OV12A10";
                    }
                    else
                    {
                        hdSensorList = "OV12A10_DUAL";
                    }
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
                {
                    if (BoardInput == (uint)Video.VideoInputId.VideoInput1)
                    {
                        hdSensorList = "FCB-EH6300,FCB-EH6500,FCB-EH3150,FCB-EV5500,FCB-EV5300,FCB-EV7100,FCB-EV7500,FCB-EV7520,FCB-EV7520A,FCB-EV9500L,FCB-EV9520L,XBC-KZ10,ATC-HZ7833,MP1010M,MP1110M,MP3010M,24Z21W-10X,ATC-HZ5510,ATC-HZ5512W,AutoVisca,Custom,None";
                    }
                    else if (BoardInput == (uint)Video.VideoInputId.VideoInput2)
                    {
                        hdSensorList = "OV12A10,ALVIUM_1800C291";
                    }
                    else if (BoardInput == (uint)Video.VideoInputId.VideoInput3)
                    {
                        // Input 3 offers sensors only without either HD add-on, matching
                        // HdSensorAvailable.
                        if (m_HasHDComponent || m_HasAhdHdTvi)
                        {
                            hdSensorList = "None";
                        }
                        else
                        {
                            hdSensorList = "BOSON-320,BOSON-640,BOSON-640-PLUS,TENUM-640,TENUM-1280,None";
                        }
                    }
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MINI)
                {
                    // The dual and dewarping modes offer only the dual sensor, matching
                    // GetDefaultBootSensorName for image subrevision 1.
                    if (m_InputMode == VideoInputModeEnum.SideBySideCamera ||
                        m_InputMode == VideoInputModeEnum.InCameraDewarping)
                    {
                        hdSensorList = "OV12A10_DUAL,None";
                    }
                    else
                    {
                        hdSensorList = "OV12A10,IMX415,None";
                    }
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.INFO, "!!!!!!!!!! VideoInput::HdSensorValues: Board family wasn't found, did you forget to add it !!!!!!!!!!");
                }

                return hdSensorList;
            }
        }

        /// <summary>
        /// Only VideoInput2 on RENNEDOR_IOT does anything here. It points the persistent camera
        /// configuration property at a file that matches the new sensor.
        /// </summary>
        private void HandleHdSensorChange(string newSensor)
        {
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
            {
                if (m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput2)
                {
                    // Any sensor other than the two recognised names keeps the default
                    // camera_config.xml.
                    string cameraConfigFileName = "camera_config.xml";
                    if (newSensor == "ALVIUM_1800C291")
                    {
                        cameraConfigFileName = "camera_config_cam2_alvium.xml";
                    }
                    else if (newSensor == "OV12A10")
                    {
                        cameraConfigFileName = "camera_config_cam2_ov12a10.xml";
                    }

                    string stdOut = "";
                    string stdErr = "";

                    // If the configuration file doesn't exist in the vendor (typically due to nonIMMEPRIVAREN
                    // bootloader) then just use camera_config.xml and hope for the best.
                    string cmd = $"[ -e /vendor/etc/camera/{cameraConfigFileName} ] && setprop persist.vendor.camera.customer.config {cameraConfigFileName}";
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.TRACE, "Executing {0}", cmd);
                    // The command joins the file test and the property set with &&, so a missing
                    // file makes it return non-zero. The fallback then sets the default file name,
                    // and its own exit code is not checked.
                    if (LinuxHelper.ExecuteLinuxCommandEx(cmd, ref stdOut, ref stdErr) != 0)
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.ERROR, "Fatal error executing {0}.  Falling back to default camera_config.xml", cmd);
                        cmd = $"setprop persist.vendor.camera.customer.config camera_config.xml";
                        LinuxHelper.ExecuteLinuxCommandEx(cmd, ref stdOut, ref stdErr);
                    }
                }
            }
        }

        /// <summary>
        /// Range 0-20. The value is sent only before initial setup completes, so later changes are
        /// stored but not pushed until a new instance does its first full push. VerticalOffset
        /// works the same way.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.horizontaloffset", MinValue = 0, MaxValue = 20, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "OffsetAvailable")]
        public int HorizontalOffset
        {
            get
            {
                return m_base.HorizontalOffset;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".horizontaloffset", value);
                m_base.HorizontalOffset = value;
            }
        }

        /// <summary>
        /// Only EVIVS boards, read live from BoardId.
        /// </summary>
        public bool OffsetAvailable()
        {
            return BoardInfoWrapper.GetBoardType((BoardInfoBoard)BoardId) == BoardInfoBoardType.EVIVS;
        }

        [PropertyAttribute(ComponentAttributeName = "#.verticaloffset", MinValue = 0, MaxValue = 20, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "OffsetAvailable")]
        public int VerticalOffset
        {
            get
            {
                return m_base.VerticalOffset;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".verticaloffset", value);
                m_base.VerticalOffset = value;
            }
        }

        /// <summary>
        /// North is kept in m_base as hundredths of a degree. The getter divides by 100 and prints
        /// two decimals. The setter parses with the current culture, accepts 0 up to but not
        /// including 360, and truncates. Example: "123.456" is stored as 12345 and reads back as
        /// "123.45", while "360" throws InvalidRangeException.
        /// </summary>
        public string North
        {
            get
            {
                return (Convert.ToDecimal(m_base.North) / 100).ToString("0.00");
            }
            set
            {
                decimal northD;
                if (!Decimal.TryParse(value, out northD))
                {
                    throw new InvalidRangeException();
                }

                if (northD >= 360 || northD < 0)
                {
                    throw new InvalidRangeException();
                }

                m_base.North = (int)(northD * 100);
            }
        }

        public static string NorthPossibleValues
        {
            get
            {
                return "0 - 359.99";
            }
        }

        /// <summary>
        /// The getter reports "2D" when the stored value is not in the current list. Example: a
        /// RENNEDOR input stored with "3D" whose format becomes "4128x3096" enters reduced mode and
        /// its list shrinks to "2D,None". The property then reads "2D" while m_base still holds
        /// "3D", and SetConfigToDestination sends the "2D" because it reads this property.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.noisereduction", PossibleValues = "NoiseReductionValues", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "NoiseReductionAvailable", IsPossibleValuesDynamic = true)]
        public string NoiseReduction
        {
            get
            {
                string isUncertain = m_base.NoiseReduction;

                if (!AttributeValidation.CheckStringPossibleValue(isUncertain, NoiseReductionValues))
                {
                    isUncertain = "2D";
                }

                return isUncertain;
            }
            set
            {
                // The setter checks through AttributeValidation.Validate, not directly against
                // NoiseReductionValues.
                AttributeValidation.Validate(this, ToString() + ".noisereduction", value);
                m_base.NoiseReduction = value;
            }
        }

        /// <summary>
        /// Limits the strength and edge-enhance attributes to the RENNEDOR family, read live from
        /// BoardId.
        /// </summary>
        public bool AdvanceInputParamtersAvailable()
        {
            BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId);
            return (BoardInfoBoardFamily.RENNEDOR == boardFamily);
        }

        /// <summary>
        /// Noise reduction itself is also offered on the MICRO family, whose list holds only "2D"
        /// and "None".
        /// </summary>
        public bool NoiseReductionAvailable()
        {
            return ((m_IdInfo.BoardFamily == BoardInfoBoardFamily.RENNEDOR) ||
                    (m_IdInfo.BoardFamily == BoardInfoBoardFamily.MICRO));
        }

        public string NoiseReductionValues
        {
            get
            {
                string noiseRedList = "None";

                if (m_IdInfo.BoardFamily == BoardInfoBoardFamily.RENNEDOR)
                {
                    // Reduced mode comes from the large sensor formats in
                    // m_RennedorReducedModeInputFormats.
                    if (RennedorReducedMode)
                    {
                        noiseRedList = "2D,None";
                    }
                    else
                    {
                        noiseRedList = "2D,3D,Strong,Blend,None";
                    }
                }
                else if (m_IdInfo.BoardFamily == BoardInfoBoardFamily.MICRO)
                {
                    noiseRedList = "2D,None";
                }

                return noiseRedList;
            }
        }

        /// <summary>
        /// Range 0-168. SetConfigToDestination skips it on TENUM boards.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.noisereductionstrength", MinValue = 0, MaxValue = 168, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "AdvanceInputParamtersAvailable")]
        public int NoiseReductionStrength
        {
            get
            {
                return m_base.NoiseReductionStrength;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".noisereductionstrength", value);
                m_base.NoiseReductionStrength = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.edgeenhance", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "AdvanceInputParamtersAvailable")]
        public bool EdgeEnhance
        {
            get
            {
                return m_base.EdgeEnhance;
            }
            set
            {
                m_base.EdgeEnhance = value;
            }
        }

        /// <summary>
        /// Range 0-31, checked through AttributeValidation.Validate, and likewise never sent to
        /// TENUM boards.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.edgeenhancestrength", MinValue = 0, MaxValue = 31, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "AdvanceInputParamtersAvailable")]
        public int EdgeEnhanceStrength
        {
            get
            {
                return m_base.EdgeEnhanceStrength;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".edgeenhancestrength", value);
                m_base.EdgeEnhanceStrength = value;
            }
        }

        /// <summary>
        /// The attribute declares no WriteAccess role. The full push includes the value only when
        /// LoopbackEnableAvailable is true.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.loopbackenable", ReadAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "LoopbackEnableAvailable")]
        public bool LoopbackEnable
        {
            get
            {
                return m_base.LoopbackEnable;
            }
            set
            {
                m_base.LoopbackEnable = value;
            }
        }

        /// <summary>
        /// True when the remote CPU has the FHEPLUS25 add-on, the same add-on that turns on
        /// FormatAutoDetect for BWC_PLUS and BEAGLEPLUS and skips the first boot-detection path.
        /// </summary>
        public bool LoopbackEnableAvailable()
        {
            bool res = false;

            if (BoardInfoWrapper.IsAddonBoardPresent(RemoteCpu.BoardId, RemoteCpu.CpuId, BoardInfoAddonType.BOARD_ADDON_FHEPLUS25))
            {
                res = true;
            }

            return res;
        }

        [PropertyAttribute(ComponentAttributeName = "#.analogconnector", PossibleValues = "AnalogConnectorValues", ReadAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "AnalogConnectorAvailable", IsPossibleValuesDynamic = true)]
        public string AnalogConnector
        {
            get
            {
                return m_base.AnalogConnector;
            }
            set
            {
                m_base.AnalogConnector = value;
            }
        }

        public bool AnalogConnectorAvailable()
        {
            bool res = false;
            // Only the analog-path inputs of RENNEDOR_4K offer a connector choice.
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_4K)
            {
                // subrevision B or C
                byte inputsSupport = (byte)((m_IdInfo.BoardVersion.Subrevision >> 3) & 0x03);
                if ((inputsSupport == 0x01 && m_base.BoardInput != (uint)Video.VideoInputId.VideoInput1) || inputsSupport == 0x02)
                {
                    res = true;
                }
            }

            return res;
        }

        public string AnalogConnectorValues
        {
            get
            {
                // At present true for Rennedor IOT boards
                string allowedValues = "cvbs";
                // "component" is listed only on RENNEDOR_IOT, whose InputSelect setter assigns it
                // when HD is selected.
                if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
                {
                    allowedValues = "cvbs,component";
                }
                return allowedValues;
            }
        }

        /// <summary>
        /// Lower-case name of the current InputLockStateEnum value, such as "lock" or "unlock",
        /// taken from m_LockState without querying the destination.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.inputlockstate", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false)]
        public string InputLockState
        {
            get
            {
                return m_LockState.LockState.ToString().ToLower();
            }
        }

        /// <summary>
        /// Precedence: the rate of any non-VIRTUAL sensor comes first, then fixed board values.
        /// EVIVS_OEM and the RENNEDOR family use 30 or 25 from the standard with SD selected, and
        /// the HD format's rate otherwise. Every other board uses the standard. Example: EVIVS_OEM
        /// with SD and "PAL" reports 25.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sourceframerate", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false)]
        public double SourceFrameRate
        {
            get
            {
                double sourceFrameRate;
                IVideoSensor sensor = m_base.GetVideoSensor();
                if (sensor != null && sensor.SensorType != VideoSensorType.VIRTUAL)
                {
                    sourceFrameRate = sensor.SourceFrameRate;
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.BWC_PLUS_DP && m_IdInfo.BoardVersion.Revision == 0x02)
                {
                    // BWC_PLUS_DP at revision 2 reports a fixed 22.5.
                    sourceFrameRate = 22.5;
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.EVIVS)
                {
                    // EVIVS at subrevision 1 reports 60 whatever the format.
                    if (m_IdInfo.BoardVersion.Subrevision == 0x01)
                    {
                        sourceFrameRate = 60;
                    }
                    else
                    {
                        sourceFrameRate = VideoHelper.GetHDSourceFrameRate(DigitalInputFormat);
                    }
                }
                else if (m_IdInfo.BoardType == BoardInfoBoardType.EVIVS_OEM || m_IdInfo.BoardFamily == BoardInfoBoardFamily.RENNEDOR)
                {
                    // SD is tested ignoring case, and any other select is treated as HD.
                    if (0 == string.Compare(InputSelect, "SD", true))
                    {
                        if (Standard == "NTSC")
                            sourceFrameRate = 30;
                        else
                            sourceFrameRate = 25;
                    }
                    else
                    {
                        sourceFrameRate = VideoHelper.GetHDSourceFrameRate(DigitalInputFormat);
                    }
                }
                else
                {
                    if (Standard == "NTSC")
                        sourceFrameRate = 30;
                    else
                        sourceFrameRate = 25;
                }

                return sourceFrameRate;
            }
        }

        /// <summary>
        /// Read from the destination on every access. The emulator, a failed call and a missing
        /// value all read "0"; a null value makes ToString throw, and the catch turns that into "0"
        /// as well.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.inputlockstatechangecount", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPublic = false, IsExportable = false, IsAttributeActiveProperty = "InputLockStateChangeCountAvailable")]
        public string InputLockStateChangeCount
        {
            get
            {
                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    return "0";
                }
                else
                {
                    Dictionary<MediaProviderRpcInputStatus, object> ValuesList = new Dictionary<MediaProviderRpcInputStatus, object>()
                    {
                        {MediaProviderRpcInputStatus.INPUT_LOCK_STATE_CHANGE, null }
                    };

                    try
                    {
                        GetStatusFromDestination(ref ValuesList);
                        return ValuesList[MediaProviderRpcInputStatus.INPUT_LOCK_STATE_CHANGE].ToString();
                    }
                    catch
                    {
                        return "0";
                    }
                }
            }
        }

        public bool InputLockStateChangeCountAvailable()
        {
            BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId);
            return (BoardInfoBoardFamily.TENUM == boardFamily);
        }

        /// <summary>
        /// Private, but FormatAutoDetect's attribute names it in DynamicReadOnly.
        /// </summary>
        private bool IsFormatAutoDetectReadOnly
        {
            get
            {
                // RENNEDOR_IOT reports the flag as read-only. Its value still comes from the switch
                // in FormatAutoDetect.
                if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
                {
                    // Rennedor IOT board is forcing format detect on on Inputs 0 and 2
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Whether the input follows the lock state. It is true for BWC_PLUS or BEAGLEPLUS with the
        /// remote FHEPLUS25 add-on and for RENNEDOR_4K analog-path inputs. On RENNEDOR_L4DB it is
        /// true for input 1 without a detected sensor and for input 2 with SD; on RENNEDOR_IOT, for
        /// input 3 with the HD component add-on and SD. While it is true, Standard refuses changes,
        /// DigitalInputFormat refuses a different value, pushes carry LockState, and
        /// SetConfigFromLockState takes effect.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.formatautodetect", DynamicReadOnly = "IsFormatAutoDetectReadOnly", ReadAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false)]
        public bool FormatAutoDetect
        {
            get
            {
                bool res = false;
                switch (m_IdInfo.BoardType)
                {
                    case BoardInfoBoardType.BWC_PLUS:
                    case BoardInfoBoardType.BEAGLEPLUS:
                        if (BoardInfoWrapper.IsAddonBoardPresent(RemoteCpu.BoardId, RemoteCpu.CpuId, BoardInfoAddonType.BOARD_ADDON_FHEPLUS25))
                        {
                            res = true;
                        }
                        break;
                    case BoardInfoBoardType.RENNEDOR_4K:
                        byte inputsSupport = (byte)((m_IdInfo.BoardVersion.Subrevision >> 3) & 0x03);
                        if ((inputsSupport == 0x01 && m_base.BoardInput != (uint)Video.VideoInputId.VideoInput1) || inputsSupport == 0x02)
                        {
                            res = true;
                        }
                        break;
                    case BoardInfoBoardType.RENNEDOR_L4DB:
                        // On input 1, a missing sensor and a sensor of type none count the same.
                        IVideoSensor sensor = m_base.GetVideoSensor();
                        if ((m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput1 && (sensor == null || sensor.SensorType == VideoSensorType.none)) ||
                            (m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput2 && string.Compare("SD", InputSelect) == 0))
                        {
                            res = true;
                        }
                        break;
                    case BoardInfoBoardType.RENNEDOR_IOT:
                        if (m_HasHDComponent && m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput3 && string.Compare("SD", InputSelect) == 0)
                        {
                            res = true;
                        }
                        break;
                    default:
                        res = false;
                        break;
                }

                return res;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.motionsupported", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false, IsPublic = false)]
        public bool MotionSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The current number of motion ROIs from m_base. SetConfigToDestination uses the same
        /// count to address the ROIs "roi_1" through "roi_n".
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.roicount", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsExportable = false, IsPublic = false)]
        public int RoiCount
        {
            get
            {
                return m_base.GetVideoMotionRoiCount();
            }
        }

        /// <summary>
        /// Range 0-255. It is available only on RENNEDOR_L4DB with the ARD carrier, and a full push
        /// on any RENNEDOR_L4DB names it, but the value is sent only when the board family is
        /// MICRO.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.targetluminance", MinValue = 0, MaxValue = 255, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "TargetLuminanceAvailable" )]
        public int TargetLuminance
        {
            get
            {
                return m_base.TargetLuminance;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".targetluminance", value);
                m_base.TargetLuminance = value;
            }
        }

        public bool TargetLuminanceAvailable()
        {
            bool res = false;
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_L4DB &&
                m_IdInfo.CarrierType == BoardInfoCarrierType.ARD)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// The capture counters are read from the destination on every access. With m_HasStats
        /// false they read 0 without any call.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.capturecount", IsPublic = false, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "CaptureStatsAvailable")]
        public uint CaptureCount
        {
            get
            {
                if (m_HasStats)
                    return GetInputStat(MediaProviderRpcInputStatus.FRAME_CAPTURED);

                return 0;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.capturefailurecount", IsPublic = false, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "CaptureStatsAvailable")]
        public uint CaptureFailureCount
        {
            get
            {
                if (m_HasStats)
                    return GetInputStat(MediaProviderRpcInputStatus.CAPTURE_FAILURES);

                return 0;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.captureoverflowcount", IsPublic = false, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "CaptureStatsAvailable")]
        public uint CaptureOverflowCount
        {
            get
            {
                if (m_HasStats)
                    return GetInputStat(MediaProviderRpcInputStatus.CAPTURE_OVERFLOW);

                return 0;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.captureinputdropcount", IsPublic = false, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "CaptureStatsAvailable")]
        public uint CaptureInputDropCount
        {
            get
            {
                if (m_HasStats)
                    return GetInputStat(MediaProviderRpcInputStatus.INPUT_DROPS);

                return 0;
            }
        }

        /// <summary>
        /// Any failure reads as 0. In the emulator GetStatusFromDestination returns without filling
        /// in the value, and Convert.ToUInt32 of a null object gives 0.
        /// </summary>
        private uint GetInputStat(MediaProviderRpcInputStatus toGet)
        {
            Dictionary<MediaProviderRpcInputStatus, object> ValuesList = new Dictionary<MediaProviderRpcInputStatus, object>()
            {
                {toGet, null }
            };

            try
            {
                GetStatusFromDestination(ref ValuesList);
                return Convert.ToUInt32(ValuesList[toGet]);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Capture counters are shown only for the RENNEDOR family, read live from BoardId.
        /// </summary>
        public bool CaptureStatsAvailable()
        {
            BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId);
            return (BoardInfoBoardFamily.RENNEDOR == boardFamily);
        }

        [PropertyAttribute(ComponentAttributeName = "#.isalive", IsPublic = false, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool IsAlive
        {
            get
            {
                return m_IsRunning;
            }
        }

        /// <summary>
        /// True when the calibration file exists under the data directory's database folder; its
        /// contents are not checked.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.iscalibrated", IsPublic = true, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool IsCalibrated
        {
            get
            {
                // We could have subclassed VideoInput for this one usecase, however it was more
                // effort than just a string check on itself.
                return File.Exists(Path.Combine(EnvironmentInfo.GetIonDataDirectory().FullName, "database/FPNConf.bin"));
            }
        }

        /// <summary>
        /// The same board and carrier test that adds IsCalibrated in the constructor.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.calibrationsupported", IsPublic = true, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool CalibrationSupported
        {
            get
            {
                return (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_L4DB &&
                        m_IdInfo.CarrierType == BoardInfoCarrierType.ARD);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.whitebalanceatomas4k", PossibleValues = "WhiteBalanceConfig", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "WhiteBalanceAvailable", IsPossibleValuesDynamic = true)]
        public string WhiteBalance
        {
            get
            {
                return m_base.WhiteBalance;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, WhiteBalanceConfig))
                {
                    throw new InvalidRangeException();
                }
                m_base.WhiteBalance = value;
            }
        }

        /// <summary>
        /// A change needs a reboot, and values are checked against EncoderMirrorPossibleValues. No
        /// push in this class sends the mirror setting.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.encodermirror", PossibleValues = "EncoderMirrorPossibleValues", IsRebootRequired=true, ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsPossibleValuesDynamic = true)]
        public string EncoderMirror
        {
            get
            {
                return m_base.EncoderMirror;
            }
            set
            {
                if (!AttributeValidation.CheckStringPossibleValue(value, EncoderMirrorPossibleValues))
                {
                    throw new InvalidRangeException();
                }
                m_base.EncoderMirror = value;
            }
        }

        /// <summary>
        /// MICRO_12 family boards other than the MICRO_12_OEM type.
        /// </summary>
        private bool IsEncoderMirrorAvailable()
        {
            return (m_IdInfo.BoardFamily == BoardInfoBoardFamily.MICRO_12 && !(m_IdInfo.BoardType == BoardInfoBoardType.MICRO_12_OEM));
        }

        /// <summary>
        /// Stored in m_base and sent as 1 or 0 when a push names it. The full push names it only on
        /// RENNEDOR_IOT_MICRO at major version 3.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.dewarpingenabled", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool DewarpingEnabled
        {
            get
            {
                return m_base.DewarpingEnabled;
            }
            set
            {
                m_base.DewarpingEnabled = value;
            }
        }

        /// <summary>
        /// Range 0-1000, checked through AttributeValidation.Validate.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.distortionratio", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MinValue = 0, MaxValue = 1000)]
        public int DistortionRatio
        {
            get
            {
                return m_base.DistortionRatio;
            }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".distortionratio", value);
                m_base.DistortionRatio = value;
            }
        }

        public static string EncoderMirrorPossibleValues
        {
            get
            {
                return "none,vertical,horizontal,both";
            }
        }

        public bool WhiteBalanceAvailable()
        {
            bool res = false;
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_L4DB &&
                m_IdInfo.CarrierType == BoardInfoCarrierType.ARD)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Reads true only when a sensor exists, it advertises MOTION_DETECTION, and the stored
        /// flag is set. The setter throws NotSupportedException when there is no such sensor, so
        /// the stored flag cannot be changed through this property for other sensors.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usesensormotiondetection", ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "UseSensorMotionDetectionAvailable")]
        public bool UseSensorMotionDetection
        {
            get
            {
                IImagingFeatures o = m_base.GetVideoSensor();
                return (o != null &&
                        o.SupportedImagingFeatures.HasFlag(ImagingFeatures.MOTION_DETECTION) &&
                        m_base.UseSensorMotionDetection);
            }
            set
            {
                IImagingFeatures o = m_base.GetVideoSensor();
                if (o != null && o.SupportedImagingFeatures.HasFlag(ImagingFeatures.MOTION_DETECTION))
                {
                    m_base.UseSensorMotionDetection = value;
                }
                else
                {
                    throw new NotSupportedException("Video sensor does not support motion detection.");
                }
            }
        }

        public bool UseSensorMotionDetectionAvailable()
        {
            bool res = false;

            // The product feature "video.sensor.motion" must be supported before any board or
            // input check is made.
            if (ProductManager.GetInstance().IsFeatureSupported("video.sensor.motion") == true)
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)this.BoardId);

                if (boardType == BoardInfoBoardType.BEAGLEPLUS &&
                        boardType == BoardInfoBoardType.RENNEDOR_4K &&
                        m_base.BoardInput == (uint)Video.VideoInputId.VideoInput1)
                {
                    res = true;
                }
            }
            return res;
        }

        #endregion

        #region COMMON ATTRIBUTES

        /// <summary>
        /// CPU that owns the input on the media provider side. Every LibWrap call and every
        /// FHEPLUS25 add-on check uses it.
        /// </summary>
        public BoardInfoBoardCpuInfo RemoteCpu
        {
            get
            {
                return m_base.RemoteCpu;
            }
        }

        /// <summary>
        /// Stream id of the first MJPEG source in the list, enabled or not. With no MJPEG source it
        /// logs a warning and returns UInt32.MaxValue as a no-stream value.
        /// </summary>
        public uint JpegStreamId
        {
            get
            {
                foreach (IVideoSource vsrc in VideoSourceList)
                {
                    if (VideoSourceType.mjpeg == vsrc.VideoSourceType)
                    {
                        return StreamIdGenerator.GetVideoInputStreamId(
                            (BoardInfoBoard)this.BoardId,
                            (uint)this.BoardInput,
                            (uint)vsrc.EncoderNo,
                            StreamIdGeneratorVideoCompression.COMPRESSION_JPEGS,
                            StreamIdGeneratorVideoDataType.RAW_OUTPUT_VIDEO_DATA
                        );
                    }
                }

                m_Logger.Log(TraceModule.MEDIA, TraceLevel.WARN, "No MJPEG stream found. Returning max uint value as StreamId.");
                return UInt32.MaxValue;
            }
        }

        /// <summary>
        /// Largest JPEG frame size for the board family. Most families get 256 * 1000 = 256000
        /// bytes. RENNEDOR sizes by the format's width prefix, so "2592..." gives 3145728, and
        /// other formats get 870400. MICRO, MICRO_12 and BIGFOOT get 15 * 1024 * 1024 = 15728640,
        /// and families not listed get 0.
        /// </summary>
        public uint GetJpegMaxFrameSize
        {
            get
            {
                uint maxFrameSize = 0;
                BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId);
                switch (boardFamily)
                {
                    case BoardInfoBoardFamily.UNKNOWN:
                    case BoardInfoBoardFamily.SDI:
                    case BoardInfoBoardFamily.TENUM:
                    case BoardInfoBoardFamily.TVI:
                    case BoardInfoBoardFamily.CX25817:
                    case BoardInfoBoardFamily.EVIVS:
                    case BoardInfoBoardFamily.ATAHUALPA:
                    case BoardInfoBoardFamily.ARD:
                    case BoardInfoBoardFamily.EXAR:
                        maxFrameSize = 256 * 1000;
                        break;
                    case BoardInfoBoardFamily.RENNEDOR:
                        if (DigitalInputFormat.StartsWith("2592"))
                        { //5mpix
                            maxFrameSize = 3145728;
                        }
                        else if (DigitalInputFormat.StartsWith("3264"))
                        { //11mpix
                            maxFrameSize = 3355443;
                        }
                        else if (DigitalInputFormat.StartsWith("4128"))
                        { //17mpix
                            maxFrameSize = 5242880;
                        }
                        else
                        { //wvga=0.41mpix

                            maxFrameSize = 870400;
                        }
                        break;
                    case BoardInfoBoardFamily.MICRO:
                    case BoardInfoBoardFamily.MICRO_12:
                    case BoardInfoBoardFamily.BIGFOOT:
                        maxFrameSize = 15 * 1024 * 1024;
                        break;
                }

                return maxFrameSize;
            }
        }

        public string CreationInputSelect { get; set; }

        public int ColorSpace { get; set; }

        public bool UseOnlyOneInput { get; set; }

        /// <summary>
        /// True for the presidio and rceptz PTZ protocols. Otherwise it is true if any text
        /// overlay, sensor text or PTZ privacy item needs the position. Each check asks m_base for
        /// the PTZ object again.
        /// </summary>
        public bool PositionRequired
        {
            get
            {
                bool positionRequired = false;
                if (m_base.GetVideoPtz(null).ControlProtocol == PtzProtocol.presidio)
                {
                    positionRequired = true;
                }
                else if (m_base.GetVideoPtz(null).ControlProtocol == PtzProtocol.rceptz)
                {
                    positionRequired = true;
                }
                else
                {
                    foreach (IVideoText vt in m_base.VideoTextList)
                    {
                        positionRequired |= vt.PositionRequired;
                    }

                    foreach (IVideoSensorText vt in m_base.VideoSensorTextList)
                    {
                        positionRequired |= vt.PositionRequired;
                    }

                    foreach (IVideoPtzPrivacy vp in m_base.VideoPtzPrivacyList)
                    {
                        positionRequired |= vp.PositionRequired;
                    }
                }

                return positionRequired;
            }
        }

        /// <summary>
        /// True only when DigitalInputFormat exactly matches one of the three large formats.
        /// </summary>
        public bool RennedorReducedMode
        {
            get
            {

                bool isReducedMode = false;
                if (m_RennedorReducedModeInputFormats.Contains(DigitalInputFormat))
                {
                    isReducedMode = true;
                }
                return isReducedMode;
            }
        }

        public VideoSensorType BootDetectedSensor
        {
            get
            {
                return m_BootSensorDetect;
            }
        }

        /// <summary>
        /// False when there is no sensor. It chooses between the 30-based and 25-based rate tables
        /// and is read again on every rate computation.
        /// </summary>
        public bool Force25Fps
        {
            get
            {
                return m_base.GetVideoSensor()?.Force25Fps ?? false;
            }
        }

        /// <summary>
        /// Called once, at the end of the first full push; nothing resets the flag.
        /// </summary>
        private void InitialSetupCompleted()
        {
            m_InitialSetupCompleted = true;
        }

        public bool ValidateSource()
        {
            // Add any additional validation that may be needed for a source module
            return true;
        }

        /// <summary>
        /// Each source first recomputes its skip rate and then raises its frame-rate refresh, in
        /// that order.
        /// </summary>
        public void RefreshVideoSourceFramerate()
        {
            foreach (VideoSource vs in this.VideoSourceList.Cast<VideoSource>())
            {
                vs.UpdateSkiprate();
                vs.RefreshFramerateEvent();
            }
        }

        /// <summary>
        /// On RENNEDOR_IOT_MINI every persist also rewrites the desired variant file from HdSensor,
        /// before the base persist runs.
        /// </summary>
        public override List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            // Always store changes in desiredVariantVersion
            VideoInput.SetDesiredVariantVersion(HdSensor);

            // The variant file is written before base.Persist runs. m_base.Persist, which
            // SetPtzNorth uses, does not pass through this override.
            return base.Persist(propertyNames);
        }

        #endregion

        #endregion properties and wrapped methods

        #region COMMON METHOD

        /*  =======================================================================
            = 
            = GET DEVICE DATA FUNCTIONS
            = 
            =======================================================================
        */
        #region get function

        public virtual void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Fills ValuesList with status values from the destination. Each key is sent as an
        /// identifier with the value 0, and each returned variant writes its value back under the
        /// same key. In the emulator it returns at once, leaving values unset and a null list still
        /// null.
        /// </summary>
        public void GetStatusFromDestination(ref Dictionary<MediaProviderRpcInputStatus, object> ValuesList)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;

            // A null list is replaced by a default request for LOCK_STATE and FRAME_CAPTURED, and
            // the method calls itself once with it. The ref parameter hands that filled dictionary
            // back to the caller.
            if (ValuesList == null)
            {
                ValuesList = new Dictionary<MediaProviderRpcInputStatus, object>()
                {
                    {MediaProviderRpcInputStatus.LOCK_STATE, null },
                    {MediaProviderRpcInputStatus.FRAME_CAPTURED, null }
                };
                GetStatusFromDestination(ref ValuesList);
                return;
            }

            IntPtr requestStream = IntPtr.Zero;
            IntPtr responseStream = IntPtr.Zero;
            String errorString = String.Empty;

            VariantList inputVariantList = new VariantList();
            foreach (KeyValuePair<MediaProviderRpcInputStatus, object> kv in ValuesList)
            {
                // Insert takes the value first and the identifier second, so every request entry
                // carries the value 0 and the status key as its identifier.
                inputVariantList.Insert(0, (uint)kv.Key);
            }

            if (inputVariantList.Count > 0)
            {
                inputVariantList.SerializeToUnmanaged(out requestStream);
                // A return of 0 means success here. SetConfigToDestination handles
                // VideoInputManagerConfigureInput the other way round and takes non-zero as its
                // error path.
                if (LibWrap.VideoInputManagerGetInputStatus(RemoteCpu.BoardId, RemoteCpu.CpuId, this.BoardInput, requestStream, ref responseStream) == 0)
                {
                    VariantList outputVariantList = new VariantList();
                    outputVariantList.DeserializeFromUnmanaged(responseStream);

                    // Both streams are released and zeroed as soon as the response is
                    // deserialised, so the release checks after this block skip them.
                    if (requestStream != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(requestStream);
                        requestStream = IntPtr.Zero;
                    }
                    if (responseStream != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(responseStream);
                        responseStream = IntPtr.Zero;
                    }

                    // A count mismatch only logs a warning. The values stay as they were, so
                    // callers see nulls or old values.
                    if (inputVariantList.Count != outputVariantList.Count)
                    {
                        errorString = "VideoInputManagerGetInputStatus: Bad List Count";
                    }
                    else
                    {
                        // Everything went well, no errors and same number of sent and received variants.
                        foreach (Variant v in outputVariantList)
                        {
                            MediaProviderRpcInputStatus key = (MediaProviderRpcInputStatus)v.Identifier;

                            // A returned identifier that was not requested throws. GetInputStat,
                            // the PTZ getters, the QR getter and InputLockStateChangeCount catch
                            // this, while GetInputStatistics and GetInputAdvanceStatistics do not.
                            if (ValuesList.ContainsKey(key))
                            {
                                ValuesList[key] = v.Value;
                            }
                            else
                            {
                                throw new InvalidOperationException("Identifier not present in request" + v.Identifier);
                            }
                        }
                    }
                }
                else
                {
                    // A failed call throws instead of logging.
                    throw new InvalidOperationException("Error in LibWrap.VideoInputManagerGetInputStatus ");
                }


                if (requestStream != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(requestStream);
                }

                if (responseStream != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(responseStream);
                }

                if (errorString != String.Empty)
                {
                    m_Logger.Log(TraceModule.MEDIA, TraceLevel.WARN, errorString);
                }
            }
        }

        #endregion

        #region ConvertDigitalInputFormat

        /// <summary>
        /// Maps a format string to the RPC enum, ignoring case. Unknown text, and null as well,
        /// gives FORMAT_720p, the initial value, so a format not listed is sent as 720p without any
        /// error.
        /// </summary>
        internal static MediaProviderRpcDigitalInputFormat ConvertDigitalInputFormat(string inFormat)
        {
            MediaProviderRpcDigitalInputFormat digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p;

            if (string.Compare(inFormat, "720p", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p;
            }
            else if (string.Compare(inFormat, "720p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p30;
            }
            else if (string.Compare(inFormat, "720p50", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p50;
            }
            else if (string.Compare(inFormat, "720p25", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p25;
            }
            else if (string.Compare(inFormat, "1080p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p30;
            }
            else if (string.Compare(inFormat, "1080p25", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p25;
            }
            else if (string.Compare(inFormat, "1080i", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080i;
            }
            else if (string.Compare(inFormat, "1080i50", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080i50;
            }
            else if (string.Compare(inFormat, "1080p", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p;
            }
            else if (string.Compare(inFormat, "1080p50", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p50;
            }
            else if (string.Compare(inFormat, "1600x1200p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1600x1200p30;
            }
            else if (string.Compare(inFormat, "1600x1200p25", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1600x1200p25;
            }
            else if (string.Compare(inFormat, "2592x1944", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2592x1944;
            }
            else if (string.Compare(inFormat, "3264x2448", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3264x2448;
            }
            else if (string.Compare(inFormat, "3264x2448p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3264x2448p30;
            }
            else if (string.Compare(inFormat, "4128x3096", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_4128x3096;
            }
            else if (string.Compare(inFormat, "1080p15", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p15;
            }
            else if (string.Compare(inFormat, "2096x1744", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2096x1744;
            }
            else if (string.Compare(inFormat, "640x512p60", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_640x512p60;
            }
            else if (string.Compare(inFormat, "640x512p50", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_640x512p50;
            }
            else if (string.Compare(inFormat, "640x512p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_640x512p30;
            }
            else if (string.Compare(inFormat, "640x512p25", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_640x512p25;
            }
            else if (string.Compare(inFormat, "640x480p60", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_640x480p60;
            }
            else if (string.Compare(inFormat, "640x480p50", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_640x480p50;
            }
            else if (string.Compare(inFormat, "640x480p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_640x480p30;
            }
            else if (string.Compare(inFormat, "640x480p25", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_640x480p25;
            }
            else if (string.Compare(inFormat, "3840x2160", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160;
            }
            else if (string.Compare(inFormat, "3840x2160p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p30;
            }
            else if (string.Compare(inFormat, "3840x2160p29", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p29;
            }
            else if (string.Compare(inFormat, "3840x2160p25", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p25;
            }
            else if (string.Compare(inFormat, "320x256", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_320x256;
            }
            else if (string.Compare(inFormat, "3040x2528", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3040x2528;
            }
            else if (string.Compare(inFormat, "960x720", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_960x720;
            }
            else if (string.Compare(inFormat, "480i", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_480i;
            }
            else if (string.Compare(inFormat, "576i", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_576i;
            }
            else if (string.Compare(inFormat, "2048x1536", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2048x1536;
            }
            else if (string.Compare(inFormat, "2048x1536p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2048x1536p30;
            }
            else if (string.Compare(inFormat, "2448x3264", true) == 0)
            {
                // Portrait spellings map to the landscape enums: "2448x3264" sends
                // FORMAT_3264x2448, "1536x2048" sends FORMAT_2048x1536, and "3000x4000" sends
                // FORMAT_4000x3000.
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3264x2448;
            }
            else if (string.Compare(inFormat, "1536x2048", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2048x1536;
            }
            else if (string.Compare(inFormat, "3000x4000", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_4000x3000;
            }
            else if (string.Compare(inFormat, "4000x3000p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_4000x3000p30;
            }
            else if (string.Compare(inFormat, "4096x3072p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_4096x3072p30;
            }
            else if (string.Compare(inFormat, "2688x1512p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2688x1512p30;
            }
            else if (string.Compare(inFormat, "1920x1440p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1920x1440p30;
            }
            else if (string.Compare(inFormat, "3072x3072", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3072x3072;
            }
            else if (string.Compare(inFormat, "2880x2880", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2880x2880;
            }
            else if (string.Compare(inFormat, "2448x2448", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2448x2448;
            }
            else if (string.Compare(inFormat, "2048x2048", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2048x2048;
            }
            else if (string.Compare(inFormat, "1536x1536", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1536x1536;
            }
            else if (string.Compare(inFormat, "2096x1936", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2096x1936;
            }
            else if (string.Compare(inFormat, "1680x1544", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1680x1544;
            }
            else if (string.Compare(inFormat, "4096x2160p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_4096x2160p30;
            }
            else if (string.Compare(inFormat, "3840x1440p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x1440p30;
            }
            else if (string.Compare(inFormat, "1936x1472p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1936x1472p30;
            }
            else if (string.Compare(inFormat, "1936x1472p60", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1936x1472p60;
            }
            else if (string.Compare(inFormat, "1408x1056p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1408x1056p30;
            }
            else if (string.Compare(inFormat, "1408x1056p60", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1408x1056p60;
            }
            else if (string.Compare(inFormat, "1280x1024p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1280x1024p30;
            }
            else if (string.Compare(inFormat, "1280x960p30", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1280x960p30;
            }
            else if (string.Compare(inFormat, "1280x960p60", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1280x960p60;
            }
            else if (string.Compare(inFormat, "2592x1458", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2592x1458;
            }
            else if (string.Compare(inFormat, "1296x972", true) == 0)
            {
                digInpFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1296x972;
            }

            return digInpFormat;
        }

        #endregion


        /*  =======================================================================
            = 
            = SET DEVICE DATA FUNCTIONS
            = 
            =======================================================================
        */
        #region set function

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            // Pushes the properties named in propNameList to the input on its remote CPU as one
            // VariantList. A null list means a full push: the list is built from the board type
            // and CreationInputSelect and pushed through a recursive call, and then the initial
            // setup is marked complete. The board identity is read live here, not from m_IdInfo.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)this.BoardId);
            BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId);
            BoardInfoProductId product = BoardInfoWrapper.GetProductId();

            // The emulator never pushes, and there a full push never marks the initial setup
            // complete either.
            if (ConfigurationSettings.GetInstance().IsEmulator)
                return;

            if (propNameList == null)
            {
                //connfiguration has updated so refresh local settings
                propNameList = new PropertyNameList();
                propNameList.AddPropertyName("Brightness");
                propNameList.AddPropertyName("Contrast");
                propNameList.AddPropertyName("Hue");
                propNameList.AddPropertyName("Saturation");
                // Whether the full push includes the SD settings (Standard) or the HD settings
                // (DigitalInputFormat) depends on CreationInputSelect, not on the current
                // InputSelect. CreationInputSelect is the select seen at construction, or the last
                // one set on RENNEDOR_IOT.
                if (string.Compare(CreationInputSelect, "SD") == 0)
                {
                    // CreationInputSelect is compared exactly. A value other than "SD" or "HD"
                    // adds neither AnalogConnector, nor Standard, nor DigitalInputFormat.
                    propNameList.AddPropertyName("AnalogConnector");
                    propNameList.AddPropertyName("Standard");
                }
                propNameList.AddPropertyName("Deinterlacing");
                propNameList.AddPropertyName("MotionEncoder");
                propNameList.AddPropertyName("WidescreenConversion");
                if (string.Compare(CreationInputSelect, "HD") == 0)
                {
                    propNameList.AddPropertyName("AnalogConnector");
                    propNameList.AddPropertyName("DigitalInputFormat");
                }
                // InputSelect is not sent as a variant. In the pass with a list it only expands
                // that list with AnalogConnector and with Standard or DigitalInputFormat,
                // according to the current InputSelect.
                propNameList.AddPropertyName("InputSelect");
                propNameList.AddPropertyName("HorizontalOffset");
                propNameList.AddPropertyName("VerticalOffset");
                propNameList.AddPropertyName("North");
                propNameList.AddPropertyName("NoiseReduction");
                propNameList.AddPropertyName("NoiseReductionStrength");
                propNameList.AddPropertyName("EdgeEnhance");
                propNameList.AddPropertyName("EdgeEnhanceStrength");
                if (boardType == BoardInfoBoardType.EVIVS &&
                    product == BoardInfoProductId.WESCO720)
                {
                    propNameList.AddPropertyName("ColorSpace");
                }
                // LockState is named only when the input follows the lock state.
                if (FormatAutoDetect)
                {
                    propNameList.AddPropertyName("LockState");
                }
                if (LoopbackEnableAvailable())
                {
                    propNameList.AddPropertyName("LoopbackEnable");
                }
                // RENNEDOR_L4DB names TargetLuminance and WhiteBalance here, but the sending code
                // below sends them only for the MICRO family.
                if (boardType == BoardInfoBoardType.RENNEDOR_L4DB)
                {
                    propNameList.AddPropertyName("TargetLuminance");
                }
                if (boardType == BoardInfoBoardType.RENNEDOR_L4DB)
                {
                    propNameList.AddPropertyName("WhiteBalance");
                }

                // Dewarping and distortion are part of the full push only on RENNEDOR_IOT_MICRO at
                // major version 3.
                if (IsBwc2025())
                {
                    propNameList.AddPropertyName("DewarpingEnabled");
                    propNameList.AddPropertyName("DistortionRatio");
                }

                SetConfigToDestination(propNameList);

                // Marked after the recursive push, so everything in that first full push is still
                // treated as initialisation.
                InitialSetupCompleted();
                return;
            }

            VariantList inputVariantList = new VariantList();
            if (!IsInternal)              // saves from setting configuration for input ports for destinations other than the remote-cpu owner of the input.
                return;

            // 1 for LOCK, and 0 for any other lock state.
            uint lockStat = (m_LockState.LockState == InputLockStateEnum.LOCK ? (uint)1 : (uint)0);
            // When update configuration is SUBSCRIBER and lock_state is unlock, sensor type is cvbs and format_auto_detect is false,
            // We don't need to set the configuration in the destination, because lock_state by default will set to unlock.
            // put lock-state at front, this needs to be set first.
            if ((propNameList["LockState"] != null) && (lockStat == 0) && FormatAutoDetect)
            {
                // Example: with LockState named and the state UNLOCK, LOCK_STATE = 0 is the first
                // variant in the list. With LOCK, LOCK_STATE = 1 goes last. With FormatAutoDetect
                // false, neither is sent.
                inputVariantList.Insert(lockStat, (uint)MediaProviderRpcInputConfig.LOCK_STATE);
            }

            // On a select change the dependent settings are added here, before any value is read,
            // so the new select's connector and its standard or format go out in the same call.
            if (propNameList["InputSelect"] != null)
            {
                //Change in input-select would result in reconfiguring of the input.
                if (string.Compare(InputSelect, "SD") == 0)
                {
                    propNameList.AddPropertyName("AnalogConnector");
                    propNameList.AddPropertyName("Standard");
                }
                else if (string.Compare(InputSelect, "HD") == 0)
                {
                    propNameList.AddPropertyName("AnalogConnector");
                    propNameList.AddPropertyName("DigitalInputFormat");
                }
            }

            // Values are cast to uint. Hue can be negative, and in the default unchecked context
            // the cast wraps, so -35 becomes 4294967261.
            if (propNameList["Brightness"] != null)
                inputVariantList.Insert((uint)Brightness, (uint)MediaProviderRpcInputConfig.BRIGHTNESS);
            if (propNameList["Contrast"] != null)
                inputVariantList.Insert((uint)Contrast, (uint)MediaProviderRpcInputConfig.CONTRAST);
            if (propNameList["Hue"] != null)
                inputVariantList.Insert((uint)Hue, (uint)MediaProviderRpcInputConfig.HUE);
            if (propNameList["Saturation"] != null)
                inputVariantList.Insert((uint)Saturation, (uint)MediaProviderRpcInputConfig.SATURATION);
            if (propNameList["AnalogConnector"] != null)
            {
                // Unknown connector text falls back to CONNECTOR_CVBS, the initial value.
                MediaProviderRpcAnalogConnector analogConnector = MediaProviderRpcAnalogConnector.CONNECTOR_CVBS;
                if (AnalogConnector.CompareTo("cvbs") == 0)
                {
                    analogConnector = MediaProviderRpcAnalogConnector.CONNECTOR_CVBS;
                }
                else if (AnalogConnector.CompareTo("svideo") == 0)
                {
                    analogConnector = MediaProviderRpcAnalogConnector.CONNECTOR_SVIDEO;
                }
                else if (AnalogConnector.CompareTo("component") == 0)
                {
                    analogConnector = MediaProviderRpcAnalogConnector.CONNECTOR_COMPONENT;
                }
                inputVariantList.Insert((uint)analogConnector, (uint)MediaProviderRpcInputConfig.ANALOG_CONNECTOR);
            }
            if (propNameList["Standard"] != null)
            {
                // Standard is considered only when the creation-time select is SD or the family is
                // MICRO. It is then allowed when the list holds just Standard, or LockState and
                // Standard with at most two names, and refused in larger lists. On MICRO,
                // EVIVS_OEM and ATAHUALPA board types that size rule is replaced: allowed before
                // the initial setup completes, so in the full push, and refused afterwards.
                // RENNEDOR_IOT always sends it.
                if (string.Compare(CreationInputSelect, "SD") == 0 || boardFamily == BoardInfoBoardFamily.MICRO)
                {
                    bool setAllowed = true;
                    bool allowBasedOnStateAtInit = true;
                    // Example: a LockState-driven push listing LockState and Standard has Count 2
                    // and passes. The full push has many names, so on most boards the standard is
                    // not part of it.
                    if (propNameList.Count == 1)
                    {
                        // do nothing
                    }
                    // Allow LockState from EVIVS to use this rule logic to define when to set standard
                    else if (propNameList["LockState"] != null && propNameList.Count <= 2)
                    {
                        // do nothing
                    }
                    else
                    {
                        setAllowed = false;
                    }

                    // Micro is analog, but doesn't require setting at boot.  This needs a more generic solution,
                    // but for now this should be OK.
                    if (BoardInfoBoardType.MICRO == boardType ||
                        BoardInfoBoardType.EVIVS_OEM == boardType ||
                        BoardInfoBoardType.ATAHUALPA == boardType)
                    {
                        allowBasedOnStateAtInit = false;
                    }

                    if (!allowBasedOnStateAtInit && !m_InitialSetupCompleted)
                    {
                        setAllowed = true;
                    }
                    else if (!allowBasedOnStateAtInit)
                    {
                        setAllowed = false;
                    }

                    // Allow NonCaptures
                    if (BoardInfoBoardType.RENNEDOR_IOT == boardType)
                    {
                        // Once the SD or MICRO check above has passed, RENNEDOR_IOT always sends the
                        // standard.
                        setAllowed = true;
                    }

                    if (setAllowed)
                    {
                        MediaProviderRpcStandard standard;
                        // Anything other than exactly "NTSC" is sent as PAL.
                        if (Standard.CompareTo("NTSC") == 0)
                        {
                            standard = MediaProviderRpcStandard.NTSC;
                        }
                        else
                        {
                            standard = MediaProviderRpcStandard.PAL;
                        }

                        inputVariantList.Insert((uint)standard, (uint)MediaProviderRpcInputConfig.STANDARD);
                    }
                }
            }

            if (propNameList["Deinterlacing"] != null)
            {
                bool setAllowed = true;
                // On MICRO boards deinterlacing is pushed only until the initial setup completes.
                if (BoardInfoBoardType.MICRO == boardType && m_InitialSetupCompleted)
                {
                    setAllowed = false;
                }
                if (setAllowed)
                {
                    MediaProviderRpcDeinterlacing deint;
                    // Anything other than "deinterlaced" is sent as DEINTERLACING_NONE.
                    if (Deinterlacing.CompareTo("deinterlaced") == 0)
                    {
                        deint = MediaProviderRpcDeinterlacing.DEINTERLACING;
                    }
                    else
                    {
                        deint = MediaProviderRpcDeinterlacing.DEINTERLACING_NONE;
                    }
                    inputVariantList.Insert((uint)deint, (uint)MediaProviderRpcInputConfig.DEINTERLACING);
                }
            }

            if (propNameList["MotionEncoder"] != null)
            {
                // Example: MotionEncoder "mpeg_1" sends 1. "h264_1", or any other text, including
                // the type_index names MotionEncoderValues builds for H.265 sources, sends 0.
                uint motionEnc = 0;    // not selected
                if (MotionEncoder.CompareTo(VideoSourceTypeLegacy.h264_1.ToString()) == 0)
                {
                    motionEnc = 0;
                }
                else if (MotionEncoder.CompareTo(VideoSourceTypeLegacy.mpeg_1.ToString()) == 0)
                {
                    motionEnc = 1;
                }
                inputVariantList.Insert(motionEnc, (uint)MediaProviderRpcInputConfig.MOTION_ENCODER);
            }

            if (propNameList["WidescreenConversion"] != null)
            {
                // Compared ignoring case; unknown text is sent as stretch.
                MediaProviderRpcWidescreenConversion wideCrop = MediaProviderRpcWidescreenConversion.WIDESCREEN_STRETCH;
                if (string.Compare(WidescreenConversion, "stretch", true) == 0)
                {
                    wideCrop = MediaProviderRpcWidescreenConversion.WIDESCREEN_STRETCH;
                }
                else if (string.Compare(WidescreenConversion, "crop", true) == 0)
                {
                    wideCrop = MediaProviderRpcWidescreenConversion.WIDESCREEN_CROP;
                }
                inputVariantList.Insert((uint)wideCrop, (uint)MediaProviderRpcInputConfig.WIDESCREEN_CONVERSION);
            }

            if (propNameList["DigitalInputFormat"] != null)
            {
                // The format goes out only when the creation-time select is HD. EVIVS_OEM, EVIVS
                // and ATAHUALPA send it only until the initial setup completes; every other board
                // sends it whenever it is named.
                if (string.Compare(CreationInputSelect, "HD") == 0)
                {
                    string diforstring = DigitalInputFormat;
                    IVideoSensor videoSensor = m_base.GetVideoSensor();
                    // On RENNEDOR_IOT_MICRO the sensor's internal format replaces the configured
                    // one. ComputeOptimalManagedVideoAttributes and UpdateThreatLevel rely on this
                    // to apply the resolution the sensor is using.
                    if (videoSensor != null &&
                        boardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO)
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.DEBUG, $"VideoInput.cs::SetConfigToDestination: Ignoring configuration {diforstring} for sensor {videoSensor.SensorType}.  Will forcibly use {videoSensor.SensorFormatInternal}");
                        diforstring = videoSensor.SensorFormatInternal;
                    }
                    // ConvertDigitalInputFormat sends format strings it does not know as
                    // FORMAT_720p.
                    MediaProviderRpcDigitalInputFormat dif = ConvertDigitalInputFormat(diforstring);

                    // Send this regardless.
                    //    In case value gets reset in inputSelect this will set value correctly
                    bool setAllowed = true;
                    bool allowBasedOnStateAtInit = true;
                    if (BoardInfoBoardType.EVIVS_OEM == boardType ||
                        BoardInfoBoardType.EVIVS == boardType ||
                        BoardInfoBoardType.ATAHUALPA == boardType)
                    {
                        allowBasedOnStateAtInit = false;
                    }

                    if (!allowBasedOnStateAtInit && !m_InitialSetupCompleted)
                    {
                        setAllowed = true;
                    }
                    else if (!allowBasedOnStateAtInit)
                    {
                        setAllowed = false;
                    }

                    if (setAllowed)
                    {
                        inputVariantList.Insert((uint)dif, (uint)MediaProviderRpcInputConfig.DIGITAL_FORMAT);
                    }
                }
            }

            if (propNameList["HorizontalOffset"] != null)
            {
                //Send it only during intialization.
                if (!m_InitialSetupCompleted)
                    inputVariantList.Insert((uint)HorizontalOffset, (uint)MediaProviderRpcInputConfig.HORIZONTAL_OFFSET);
            }

            if (propNameList["VerticalOffset"] != null)
            {
                //Send it only during intialization.
                if (!m_InitialSetupCompleted)
                    inputVariantList.Insert((uint)VerticalOffset, (uint)MediaProviderRpcInputConfig.VERTICAL_OFFSET);
            }

            if (propNameList["ColorSpace"] != null)
                inputVariantList.Insert((uint)ColorSpace, (uint)MediaProviderRpcInputConfig.COLOR_SPACE);
            if (propNameList["Pan"] != null)
            {
                // Pan and tilt keep only their low 24 bits, so a pan of -1 is sent as 0x00FFFFFF =
                // 16777215. Zoom is sent as a plain cast.
                uint temp = (uint)(Convert.ToInt32(m_Pan) & 0x00ffffff);
                inputVariantList.Insert(temp, (uint)MediaProviderRpcInputConfig.PTZ_PAN);
            }
            if (propNameList["Tilt"] != null)
            {
                uint temp = (uint)(Convert.ToInt32(m_Tilt) & 0x00ffffff);
                inputVariantList.Insert(temp, (uint)MediaProviderRpcInputConfig.PTZ_TILT);
            }
            if (propNameList["Zoom"] != null)
            {
                uint temp = (uint)(Convert.ToInt32(m_Zoom));
                inputVariantList.Insert(temp, (uint)MediaProviderRpcInputConfig.PTZ_ZOOM);
            }
            // North goes out in hundredths straight from m_base, so 123.45 degrees is sent as
            // 12345.
            if (propNameList["North"] != null)
            {
                inputVariantList.Insert((uint)m_base.North, (uint)MediaProviderRpcInputConfig.PTZ_NORTH);
            }
            // Noise reduction, its strength, edge enhancement and loopback are never sent to TENUM
            // family boards, even when named.
            if (propNameList["NoiseReduction"] != null)
            {
                if (boardFamily != BoardInfoBoardFamily.TENUM)
                {
                    // Compared ignoring case; unknown text is sent as MODE_NONE.
                    MediaProviderRpcNoiseReductionMode noise = MediaProviderRpcNoiseReductionMode.MODE_NONE;
                    if (string.Compare(NoiseReduction, "None", true) == 0)
                    {
                        noise = MediaProviderRpcNoiseReductionMode.MODE_NONE;
                    }
                    else if (string.Compare(NoiseReduction, "2D", true) == 0)
                    {
                        noise = MediaProviderRpcNoiseReductionMode.MODE_2D;
                    }
                    else if (string.Compare(NoiseReduction, "3D", true) == 0)
                    {
                        noise = MediaProviderRpcNoiseReductionMode.MODE_3D;
                    }
                    else if (string.Compare(NoiseReduction, "Strong", true) == 0)
                    {
                        noise = MediaProviderRpcNoiseReductionMode.MODE_STRONG;
                    }
                    else if (string.Compare(NoiseReduction, "Blend", true) == 0)
                    {
                        noise = MediaProviderRpcNoiseReductionMode.MODE_BLEND;
                    }
                    inputVariantList.Insert((uint)noise, (uint)MediaProviderRpcInputConfig.NOISE_REDUCTION);
                }
            }

            if (propNameList["NoiseReductionStrength"] != null)
            {
                if (boardFamily != BoardInfoBoardFamily.TENUM)
                    inputVariantList.Insert((uint)NoiseReductionStrength, (uint)MediaProviderRpcInputConfig.NOISE_REDUCTION_STRENGTH);
            }

            if (propNameList["EdgeEnhance"] != null)
            {
                if (boardFamily != BoardInfoBoardFamily.TENUM)
                    inputVariantList.Insert((uint)(EdgeEnhance ? 1 : 0), (uint)MediaProviderRpcInputConfig.EDGE_ENHANCE);
            }
            if (propNameList["EdgeEnhanceStrength"] != null)
            {
                if (boardFamily != BoardInfoBoardFamily.TENUM)
                    inputVariantList.Insert((uint)EdgeEnhanceStrength, (uint)MediaProviderRpcInputConfig.EDGE_ENHANCE_STRENGTH);
            }
            if (propNameList["LoopbackEnable"] != null)
            {
                if (boardFamily != BoardInfoBoardFamily.TENUM)
                    inputVariantList.Insert((uint)(LoopbackEnable ? 1 : 0), (uint)MediaProviderRpcInputConfig.LOOPBACK_ENABLE);
            }
            if (propNameList["TargetLuminance"] != null)
            {
                // TargetLuminance and WhiteBalance go out only for the MICRO family.
                if (BoardInfoBoardFamily.MICRO == boardFamily)
                {
                    inputVariantList.Insert((uint)TargetLuminance, (uint)MediaProviderRpcInputConfig.TARGET_LUMINANCE);
                }
            }
            if (propNameList["WhiteBalance"] != null)
            {
                if (BoardInfoBoardFamily.MICRO == boardFamily)
                {
                    // Unknown white-balance text is sent as AUTO.
                    MediaProviderRpcSensorWhiteBalanceMode whiteBalance = MediaProviderRpcSensorWhiteBalanceMode.AUTO;
                    if (string.Compare(WhiteBalance, "auto", true) == 0)
                    {
                        whiteBalance = MediaProviderRpcSensorWhiteBalanceMode.AUTO;
                    }
                    else if (string.Compare(WhiteBalance, "indoor", true) == 0)
                    {
                        whiteBalance = MediaProviderRpcSensorWhiteBalanceMode.INDOOR;
                    }
                    else if (string.Compare(WhiteBalance, "outdoor", true) == 0)
                    {
                        whiteBalance = MediaProviderRpcSensorWhiteBalanceMode.OUTDOOR;
                    }
                    inputVariantList.Insert((uint)whiteBalance, (uint)MediaProviderRpcInputConfig.WHITE_BALANCE);
                }
            }
            if (propNameList["QRCode"] != null)
            {

                inputVariantList.Insert((uint)(m_QrCodeRunning ? 1 : 0), (uint)MediaProviderRpcInputConfig.QRCODE_RUNNING);
            }

            if (propNameList["StillImgMode"] != null)
            {
                inputVariantList.Insert((uint)m_StillImgMode, (uint)MediaProviderRpcInputConfig.STILL_IMG_MODE);
            }

            // Sensor motion detection is not an input variant. Each motion ROI from "roi_1" to
            // "roi_<count>" does a full push of its own, and any ROI that is missing is skipped.
            if (propNameList["UseSensorMotionDetection"] != null)
            {
                int count = m_base.GetVideoMotionRoiCount();
                for (int i = 1; i <= count; i++)
                {
                    m_base.GetVideoMotionRoi("roi_" + i.ToString())?.SetConfigToDestination(null);
                }
            }

            // Convert.ToUInt32 of a bool gives 1 or 0.
            if (propNameList["DewarpingEnabled"] != null)
            {
                inputVariantList.Insert(Convert.ToUInt32(DewarpingEnabled), (uint)MediaProviderRpcInputConfig.DEWARPING_ENABLE);
            }

            if (propNameList["DistortionRatio"] != null)
            {
                inputVariantList.Insert(DistortionRatio, (uint)MediaProviderRpcInputConfig.DISTORTION_RATIO);
            }

            // put lock-state at end, allow others to be set first
            // when LockState is set to lock, put LockState at the end of the list, so other parameters
            // will be set first. This is a requirement for HD Sensors.
            if (propNameList["LockState"] != null)
            {
                if ((lockStat == 1) && FormatAutoDetect)
                {
                    inputVariantList.Insert(lockStat, (uint)MediaProviderRpcInputConfig.LOCK_STATE);
                }
            }

            // Nothing is sent when no variant was produced, for example when every named property
            // failed its condition.
            if (inputVariantList.Count > 0)
            {
                foreach (Variant v in inputVariantList)
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.TRACE, string.Format("SetConfigToDestination:VideoInput: Configuration: {0} : {1} for: {2}", (MediaProviderRpcInputConfig)v.Identifier, v.Value, ComponentName));
                }

                IntPtr requestStream = IntPtr.Zero;
                IntPtr responseStream = IntPtr.Zero;
                string errorString = string.Empty;

                inputVariantList.SerializeToUnmanaged(out requestStream);

                // Non-zero is the error path here. The response then holds either one element for
                // a general error, or several, where element 0 is skipped and each further element
                // names a failing parameter and its result code. Errors are only logged; the
                // caller is not told.
                if (LibWrap.VideoInputManagerConfigureInput(RemoteCpu.BoardId, RemoteCpu.CpuId, this.BoardInput, requestStream, ref responseStream) != 0)
                {
                    VariantList outputVariantList = new VariantList();
                    outputVariantList.DeserializeFromUnmanaged(responseStream);

                    if (requestStream != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(requestStream);
                        requestStream = IntPtr.Zero;
                    }
                    if (responseStream != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(responseStream);
                        responseStream = IntPtr.Zero;
                    }

                    if (outputVariantList.Count == 1)
                    {
                        errorString = string.Format("VideoInputManagerConfigureInput: Error, returned element of type {0} and value {1} on {2}.{3}.{4}", outputVariantList[0].VariantType, outputVariantList[0].Value.ToString(), (int)RemoteCpu.BoardId, (int)RemoteCpu.CpuId, this.BoardInput);
                    }
                    else if (outputVariantList.Count > 1)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("Error on Parameters for VideoInput " + this.Id.ToString() + " :");
                        foreach (Variant v in outputVariantList.Skip(1))
                        {
                            string msg = ((MediaProviderRpcInputConfig)v.Identifier).ToString();
                            sb.AppendLine("\t" + msg + " Code " + v.Result.ToString());
                        }
                        errorString += sb.ToString();
                    }
                }

                // These releases act only when the error branch did not run, because that branch
                // zeroes both pointers after releasing them.
                if (requestStream != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(requestStream);
                }
                if (responseStream != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(responseStream);
                }

                if (errorString != string.Empty)
                {
                    m_Logger.Log(TraceModule.MEDIA, TraceLevel.WARN, errorString);
                }
            }
        }

        #endregion


        /*  =======================================================================
            = 
            =  COMMON OPERATION
            = 
            =======================================================================
        */
        #region COMMON OPERATION

        public override string ToString()
        {
            // The same text the constructor passes as the DataObject name, and the prefix of every
            // AttributeValidation key in this class.
            return "videoinput_" + m_base.VideoInputId;
        }

        /// <summary>
        /// Each item must appear among the current possible values, and "none" is accepted only as
        /// the sole item. Example: "none" passes and "none,audioinput_1" fails, while an empty list
        /// passes because the loop never runs.
        /// </summary>
        private bool ValidateMediaAssociation(IEnumerable<string> mediaAssocList)
        {
            string[] _possibleValues = MediaAssociationPossibleValues.ToLower().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            bool isValid = true;

            foreach (var mediaAssoc in mediaAssocList)
            {
                if (!_possibleValues.Contains(mediaAssoc) || (mediaAssoc.Equals("none") && mediaAssocList.Count() != 1))
                {
                    isValid = false;
                    break;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Validate if the min and max quality-ratios are correct, if not correct them
        /// </summary>
        public void ValidateProperties(IVideoInputObjects videoInputObjects)
        {
            // Acts only for video-source objects that carry both a MinQp and a MaxQp description,
            // and only for H.264 and H.265 sources.
            if (videoInputObjects.IsVideoSource)
            {
                PropertyDescription minQpAttrs = videoInputObjects.GetPropDesc("MinQp");
                PropertyDescription maxQpAttrs = videoInputObjects.GetPropDesc("MaxQp");

                if (minQpAttrs != null && maxQpAttrs != null)
                {
                    int minQpVal = (int)Convert.ChangeType(minQpAttrs.Value, typeof(int));
                    int maxQpVal = (int)Convert.ChangeType(maxQpAttrs.Value, typeof(int));

                    if (videoInputObjects.VSInstance.VideoSourceType == VideoSourceType.h264 ||
                        videoInputObjects.VSInstance.VideoSourceType == VideoSourceType.h265)
                    {
                        // An inverted pair, such as MinQp 40 with MaxQp 30, marks both
                        // descriptions invalid and puts back the source's current values. A valid
                        // pair instead copies the source's QpRange into MaxQp and MinQp.
                        if (minQpVal > maxQpVal)
                        {
                            minQpAttrs.Status = AttributeStatus.invalid;
                            maxQpAttrs.Status = AttributeStatus.invalid;
                            minQpAttrs.Value = videoInputObjects.VSInstance.MinQp.ToString();
                            maxQpAttrs.Value = videoInputObjects.VSInstance.MaxQp.ToString();
                        }
                        else
                        {
                            //Update the QP-values using the new Config value
                            Int32Range QpRange = videoInputObjects.VSInstance.QpRange;
                            videoInputObjects.VSInstance.MaxQp = QpRange.Max;
                            videoInputObjects.VSInstance.MinQp = QpRange.Min;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// fills a list with <StatisticElement>s for the "boardinput" 
        /// or "inputlockstate" of this VideoInput Object
        /// </summary>
        public void GetInputStatistics(ref List<StatisticElement> seList, string pathBase)
        {
            // The board-input entry is always added. The lock-state and captured-frame entries are
            // added only on TENUM boards, and only for values present in the reply.
            seList.Add(StatisticElement.CreateValue(pathBase + "/boardinput", this.BoardInput, false, false));
            Dictionary<MediaProviderRpcInputStatus, object> ValuesList = null;

            if (BoardInfoBoardFamily.TENUM == BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId))
            {
                // Passing null lets GetStatusFromDestination build its default LOCK_STATE and
                // FRAME_CAPTURED request.
                GetStatusFromDestination(ref ValuesList);

                object value;
                if (ValuesList.TryGetValue(MediaProviderRpcInputStatus.LOCK_STATE, out value))
                    seList.Add(StatisticElement.CreateValue(pathBase + "/inputlockstate", value, false, true));
                if (ValuesList.TryGetValue(MediaProviderRpcInputStatus.FRAME_CAPTURED, out value))
                    seList.Add(StatisticElement.CreateValue(pathBase + "/framescaptured", value, false, true));
            }
        }

        /// <summary>
        /// fills a list with additional <StatisticElement>s that are not needed 
        /// for the configuration but for diagnostic purposes
        /// </summary>
        public void GetInputAdvanceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
            Dictionary<MediaProviderRpcInputStatus, object> ValuesList = new Dictionary<MediaProviderRpcInputStatus, object>();

            // On TENUM boards six counters are requested from the destination.
            if (BoardInfoBoardFamily.TENUM == BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)this.BoardId))
            {
                ValuesList.Add(MediaProviderRpcInputStatus.FRAME_CAPTURED, null);
                ValuesList.Add(MediaProviderRpcInputStatus.CAPTURE_FAILURES, null);
                ValuesList.Add(MediaProviderRpcInputStatus.CAPTURE_OVERFLOW, null);
                ValuesList.Add(MediaProviderRpcInputStatus.AV_SYNC_DROPS, null);
                ValuesList.Add(MediaProviderRpcInputStatus.AV_SYNC_REPEATS, null);
                ValuesList.Add(MediaProviderRpcInputStatus.INPUT_DROPS, null);

                GetStatusFromDestination(ref ValuesList);
            }
        }

        /// <summary>
        /// gets the serial-number of the physical board
        /// this function only works with remote cpus
        /// </summary>
        /// <returns>the serial number as string</returns>
        public string GetDeviceSerial()
        {
            // Reads the serial number of the CURRENT board, not of BoardId.
            BoardInfoString serialNumber = new BoardInfoString();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.CURRENT, ref serialNumber);
            return serialNumber.value;
        }

        /// <summary>
        /// Get IEnumerable list of all video-source objects associated with this video-input.
        /// </summary>
        /// <returns>IEnumerable list of all video-source objects associated with this video-input</returns>
        public List<IVideoSource> VideoSourceList
        {
            get
            {
                return m_base.VideoSourceList;
            }
        }

        /// <summary>
        /// Is High Speed Position Query supported.
        /// </summary>
        /// <returns></returns>
        public bool HighSpeedPositionQuery() { return m_base.HighSpeedPositionQuery(); }
        /// <summary>
        /// Set the pan-tilt positions for this video-input
        /// </summary>
        /// <param name="Pan">pan </param>
        /// <param name="Tilt">tilt</param>
        public void SetPtzPosition(int Pan, int Tilt)
        {
            // The values are staged in fields and pushed with a list naming only Pan and Tilt, so
            // no other setting is sent again.
            m_Pan = Pan;
            m_Tilt = Tilt;

            PropertyNameList propNameList = new PropertyNameList();
            propNameList.AddPropertyName("Pan");
            propNameList.AddPropertyName("Tilt");
            SetConfigToDestination(propNameList);
        }

        /// <summary>
        /// Get the pan-tilt positions for this video-input
        /// </summary>
        /// <param name="Pan">pan</param>
        /// <param name="Tilt">tilt</param>
        public void GetPtzPosition(out int Pan, out int Tilt)
        {
            // On any failure, a missing value included, both outputs are 0 and a warning is
            // logged.
            Dictionary<MediaProviderRpcInputStatus, object> ValuesList = new Dictionary<MediaProviderRpcInputStatus, object>()
            {
                {MediaProviderRpcInputStatus.PTZ_PAN, null },
                {MediaProviderRpcInputStatus.PTZ_TILT, null }
            };

            try
            {
                GetStatusFromDestination(ref ValuesList);
                Pan = Convert.ToInt32(ValuesList[MediaProviderRpcInputStatus.PTZ_PAN].ToString());
                Tilt = Convert.ToInt32(ValuesList[MediaProviderRpcInputStatus.PTZ_TILT].ToString());
            }
            catch
            {
                m_Logger.Log(TraceModule.MEDIA, TraceLevel.WARN, "VideoInput::GetPtzPosition: Failed to fetch position");
                Pan = 0;
                Tilt = 0;
            }
        }

        /// <summary>
        /// Set the Zoom position for the video-input
        /// </summary>
        /// <param name="Zoom">Zoom</param>
        public void SetPtzZoom(int Zoom)
        {
            m_Zoom = Zoom;

            PropertyNameList propNameList = new PropertyNameList();
            propNameList.AddPropertyName("Zoom");
            SetConfigToDestination(propNameList);
        }

        /// <summary>
        /// Get the Zoom position for the video-input
        /// </summary>
        /// <param name="Zoom">Zoom</param>
        public void GetPtzZoom(out int Zoom)
        {
            // A failed call or an empty reply gives a zoom of 0 and logs a warning.
            Dictionary<MediaProviderRpcInputStatus, object> ValuesList = new Dictionary<MediaProviderRpcInputStatus, object>()
            {
                {MediaProviderRpcInputStatus.PTZ_ZOOM, null }
            };

            try
            {
                GetStatusFromDestination(ref ValuesList);
                Zoom = Convert.ToInt32(ValuesList[MediaProviderRpcInputStatus.PTZ_ZOOM].ToString());
            }
            catch
            {
                m_Logger.Log(TraceModule.MEDIA, TraceLevel.WARN, "VideoInput::GetPtzZoom: Failed to fetch zoom");
                Zoom = 0;
            }
        }

        /// <summary>
        /// Set the PTZ specific parameter "north" for this video-input
        /// </summary>
        /// <param name="Pan">Pan</param>
        public void SetPtzNorth(int Pan)
        {
            // The argument is stored as North in hundredths without the range check the North
            // setter applies, then pushed, and then persisted through m_base.
            m_base.North = Pan;

            PropertyNameList propNameList = new PropertyNameList();
            propNameList.AddPropertyName("North");
            SetConfigToDestination(propNameList);
            m_base.Persist(propNameList);
        }

        public int GetPtzNorth()
        {
            return m_base.North;
        }

        /// <summary>
        /// Get the current lock-state for this video-input
        /// </summary>
        /// <returns></returns>
        public InputLockState GetCurrentLockState()
        {
            return m_LockState;
        }

        /// <summary>
        /// when receiving an asynchronous notification from destination (remote-cpu),
        /// update the lock-state to this new lock-state.
        /// </summary>
        /// <param name="NewLockState">the new InputLockState</param>
        public void UpdateLockState(InputLockState NewLockState)
        {
            // The new state replaces the old one before SetConfigFromLockState(true) derives the
            // select, format or standard from it and pushes them.
            m_LockState = NewLockState;
            this.SetConfigFromLockState(true);
        }

        /// <summary>
        /// Example: CaptureCount 100 and then 130 marks the input running, and 130 again marks it
        /// stopped. With m_HasStats false the count stays 0 and the input never reads as running.
        /// </summary>
        public void RefreshAlive()
        {
            uint curCapCount = CaptureCount;
            if (curCapCount != m_LastCapCount)
            {
                m_IsRunning = true;
            }
            else
            {
                m_IsRunning = false;
            }
            m_LastCapCount = curCapCount;
        }

        public void SetQrCodeProcessing(bool enable)
        {
            m_QrCodeRunning = enable;
            // && binds tighter than ||, so this is RENNEDOR_IOT_MICRO, or MICRO_12_OEM other than
            // Micro_GD_Dual_IMX. On other boards the flag is only stored.
            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO ||
                m_IdInfo.BoardType == BoardInfoBoardType.MICRO_12_OEM &&
                m_IdInfo.ProductId != BoardInfoProductId.Micro_GD_Dual_IMX)
            {
                PropertyNameList propNameList = new PropertyNameList();
                propNameList.AddPropertyName("QRCode");
                SetConfigToDestination(propNameList);
            }
        }

        public MediaProviderRpcStillImgMode StillImgMode
        {
            get
            {
                return m_StillImgMode;
            }
            set
            {
                // Only a changed mode is stored, and only RENNEDOR_IOT_MICRO pushes it to the
                // hardware.
                if (value != m_StillImgMode)
                {
                    m_StillImgMode = value;
                    if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO)
                    {
                        PropertyNameList propNameList = new PropertyNameList();
                        propNameList.AddPropertyName("StillImgMode");
                        SetConfigToDestination(propNameList);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same board condition as SetQrCodeProcessing. id is written only when the reply
        /// holds a non-null value; failures leave it unchanged and return false.
        /// </summary>
        public bool GetQrCodeSocketId(ref string id)
        {
            bool haveId = false;

            if (m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO ||
                m_IdInfo.BoardType == BoardInfoBoardType.MICRO_12_OEM &&
                m_IdInfo.ProductId != BoardInfoProductId.Micro_GD_Dual_IMX)
            {
                Dictionary<MediaProviderRpcInputStatus, object> ValuesList = new Dictionary<MediaProviderRpcInputStatus, object>()
                {
                    {MediaProviderRpcInputStatus.QR_CODE_STREAM_ID, null }
                };

                try
                {
                    GetStatusFromDestination(ref ValuesList);
                    object streamId = ValuesList[MediaProviderRpcInputStatus.QR_CODE_STREAM_ID];
                    if (streamId != null)
                    {
                        id = Convert.ToString(streamId);
                        haveId = true;
                    }
                }
                catch
                {
                    // Do nothing, leave haveId false
                }
            }

            return haveId;
        }

        /// <summary>
        /// This is the "pull function" to directly read out a jpeg image
        /// works only if the device (or the local cpu) has such a hardware capability
        /// unsupported devices and the emulator anyhow return null
        /// </summary>
        /// <returns>Byte Array filled with the bytes of the MJPEG</returns>
        public byte[] RequestJpeg()
        {
            // The first MJPEG source whose RequestJpeg does not throw decides the result, even if
            // it returns null. An exception is logged at DEBUG and the next MJPEG source is tried,
            // and null is returned when none is left.
            foreach (IVideoSource vsrc in VideoSourceList)
            {
                if (vsrc.VideoSourceType == VideoSourceType.mjpeg)
                {
                    try
                    {
                        return vsrc.RequestJpeg();
                    }
                    catch (Exception)
                    {
                        m_Logger.Log(TraceModule.MEDIA, TraceLevel.DEBUG, "Exception requesting jpeg");
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Forwards the move start to every text overlay and sensor-text overlay; MoveStop mirrors
        /// it.
        /// </summary>
        public void MoveStart()
        {
            foreach (IVideoText vt in m_base.VideoTextList)
            {
                vt.MoveStart();
            }

            foreach (IVideoSensorText vt in m_base.VideoSensorTextList)
            {
                vt.MoveStart();
            }
        }

        public void MoveStop()
        {
            foreach (IVideoText vt in m_base.VideoTextList)
            {
                vt.MoveStop();
            }

            foreach (IVideoSensorText vt in m_base.VideoSensorTextList)
            {
                vt.MoveStop();
            }
        }

        /// <summary>
        /// Specify the desired aspect ratio and the new resolution is computed automatically by the encoder.
        /// </summary>
        public void ComputeOptimalManagedVideoAttributes()
        {
            // Both stages check the board this code runs on (CURRENT), not BoardId. The resolution
            // stage runs only on RENNEDOR_IOT_MICRO hardware while power saving is OPERATIONAL, so
            // in any degraded state the sensor format stays as it is.
            BoardInfoBoardType localBoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.CURRENT);
            // Resolution stage. The candidates are the sensor's possible formats, sorted by
            // VideoResolutionComparer for the current standard. The first candidate that no
            // enabled source is bigger than, and whose aspect ratio equals every enabled source's,
            // is applied. With no enabled source the first candidate wins, and when no candidate
            // fits, nothing changes.
            if (BoardInfoBoardType.RENNEDOR_IOT_MICRO == localBoardType &&
                ConfigurationSettings.GetInstance().IsEmulator == false &&
                HealthCheckManager.GetInstance().CurrentHealthCondition(HealthConditionType.EN_POWERSAVINGLEVEL) == HealthCondition.Nothreat)
            {
                // 1. select a different sensor resolution if needed
                string[] resolutionPossibleValues = m_base.GetVideoSensor().SensorFormatPossibleValues.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string standard = Standard;
                Array.Sort(resolutionPossibleValues, new Helpers.VideoResolutionComparer(standard));

                for (int i = 0; i < resolutionPossibleValues.Length; i++)
                {
                    string sensorResolution = resolutionPossibleValues[i];
                    bool isSensorResolutionBigger = true;
                    bool isAspectRatioEqual = true;

                    // Only enabled sources limit the choice.
                    foreach (IVideoSource videoSource in m_base.GetVideoSources())
                    {
                        if (videoSource.Enabled)
                        {
                            if (VideoHelper.IsResolutionBigger(standard, videoSource.Resolution, sensorResolution))
                            {
                                isSensorResolutionBigger = false;
                            }

                            if (!VideoHelper.IsAspectRatioEqual(standard, videoSource.Resolution, sensorResolution))
                            {
                                isAspectRatioEqual = false;
                            }
                        }
                    }

                    if (isSensorResolutionBigger && isAspectRatioEqual)
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.DEBUG, "Optimal sensor resolution: " + sensorResolution);
                        // On RENNEDOR_IOT_MICRO, SetConfigToDestination sends SensorFormatInternal
                        // in place of the configured DigitalInputFormat, so this push applies the
                        // value just set.
                        m_base.GetVideoSensor().SensorFormatInternal = sensorResolution;
                        SetConfigToDestination(new PropertyNameList("DigitalInputFormat"));
                        break;
                    }
                }
            }

            // Rate stage. It runs on RENNEDOR_IOT_MICRO and MICRO_12_OEM outside the emulator,
            // whatever the power-saving state. The sensor gets ManagedCaptureRate first. Then each
            // source whose FrameRateToApply entry is non-zero gets SkipRate, with entry i pushed
            // to source index i + 1.
            if (localBoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO || localBoardType == BoardInfoBoardType.MICRO_12_OEM)
            {
                if (false == ConfigurationSettings.GetInstance().IsEmulator)
                {
                    ComputedVideoRate cvrate = GetOptimalVideoRate();

                    PropertyNameList propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("ManagedCaptureRate");
                    m_base.GetVideoSensor().SetConfigToDestination(propNameList);

                    // The same list object is reused, now naming only SkipRate.
                    propNameList.RemovePropertyName("ManagedCaptureRate");
                    propNameList.AddPropertyName("SkipRate");

                    for (int i = 0; i < cvrate.FrameRateToApply.Count; i++)
                    {
                        if (cvrate.FrameRateToApply[i] != 0)
                        {
                            m_base.GetVideoSource((uint)(i + 1)).SetConfigToDestination(propNameList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In addition of managed capture rate, video source frame-rates are updated as well.
        /// This is required because the codec doesn't manage background thread to deliver
        /// frames at video source frame-rate specified and it assumes same as base capture rate.
        /// </summary>
        public ComputedVideoRate GetOptimalVideoRate()
        {
            // Starts from GetDefaultVideoRate, degrades it by the health condition, then applies
            // the low-light limit. With no threat and low light inactive, selectedVideoRate stays
            // null and the default result is returned unchanged.
            ComputedVideoRate optimalVideoRate = null;
            VideoRate selectedVideoRate = null;
            //Get health check status
            IHealthCheckManager hcm = HealthCheckManager.GetInstance();
            // Uses the combined condition over ALL_HEALTH_COND_LIST, not only power saving.
            HealthCondition healthCondition = hcm.CurrentHealthCondition(HealthCheckManager.ALL_HEALTH_COND_LIST);

            //Create a default base capture rate
            ComputedVideoRate defVideoRate = GetDefaultVideoRate();

            List<VideoRate> VideoRates;
            if (Force25Fps)
            {
                VideoRates = m_VideoRatesForce25Fps;
            }
            else
            {
                VideoRates = m_VideoRates;
            }

            // Without video sources nothing is computed and the result is null.
            if (defVideoRate == null)
            {
                //Cannot compute because no active video source
                return null;
            }

            IAutoLowLightManager allMgr = AutoLowLightManager.GetInstance();

            // Update framerate always takes priority. If the framerate needs
            // to change for some reason, skip over any checks in place for
            // power saving level for the power saving level of the time the
            // lowlight sensor level was enabled.  The sensor level applied
            // will depend on the sensor's version of this function.
            if (HealthCondition.Nothreat == healthCondition)
            {
                // No degrading, as no health condition is triggered
                optimalVideoRate = defVideoRate;
            }
            else
            {
                // Defcon_0 jumps straight to the slowest entry.
                if (HealthCondition.Defcon_0 == healthCondition)
                {
                    selectedVideoRate = VideoRates[VideoRates.Count - 1];
                }
                else
                {
                    // The condition's integer value is the number of steps down from the default
                    // index. Example: a default index of 2 (LCM 15) with a value of 3 gives index
                    // 5 (LCM 6).
                    int ratesChange = (int)healthCondition;
                    bool foundDegradedFormat = false;
                    bool healthCheckRateUpgrading = false;
                    // Upgrading means the previous condition's integer value is larger than the
                    // current one. It decides which way to step past an entry that is not meant
                    // for degraded use.
                    if ((int)hcm.PreviousHealthCondition(HealthCheckManager.ALL_HEALTH_COND_LIST) >
                         (int)hcm.CurrentHealthCondition(HealthCheckManager.ALL_HEALTH_COND_LIST))
                    {
                        healthCheckRateUpgrading = true;
                    }

                    while (false == foundDegradedFormat)
                    {
                        // Reaching or passing the last index clamps to the last entry. Example in
                        // the 30-based table: default index 6 with a step of 2 hits index 8, which
                        // is flagged. While worsening, the step becomes 3 and index 9 is chosen;
                        // while upgrading, it becomes 1 and index 7 is chosen.
                        if ((defVideoRate.VideoRateToApply.Index + ratesChange) >= (VideoRates.Count - 1))
                        {
                            selectedVideoRate = VideoRates[VideoRates.Count - 1];
                            foundDegradedFormat = true;
                        }
                        else if (VideoRates[defVideoRate.VideoRateToApply.Index + ratesChange].IsDegradedSupported == false)
                        {
                            if (healthCheckRateUpgrading)
                            {
                                ratesChange--;
                            }
                            else
                            {
                                ratesChange++;
                            }
                        }
                        else
                        {
                            selectedVideoRate = VideoRates[defVideoRate.VideoRateToApply.Index + ratesChange];
                            foundDegradedFormat = true;
                        }
                    }
                }
            }

            // While the AutoLowLightManager is started, the first entry, fastest first, whose
            // CaptureRate is at most the selected one, at most TargetFrameRate and at least 6
            // replaces the selection. Example: a selected LCM of 15 with target 10 picks index 3
            // (capture 10). When nothing qualifies, as with selected index 9 and capture 4, the
            // selection stays.
            if (allMgr.IsStart())
            {
                //All is active which require minimum of 6 fps
                if (selectedVideoRate == null)
                {
                    selectedVideoRate = defVideoRate.VideoRateToApply;
                }

                // Search all frame rates lesser than or equal to selected
                // rate and find the smallest one that satisfies minimum All
                // framerate.
                VideoRate newRate = null;
                foreach (VideoRate vr in VideoRates)
                {
                    if ((vr.CaptureRate <= selectedVideoRate.CaptureRate) &&
                        (vr.CaptureRate <= allMgr.TargetFrameRate) &&
                        (vr.CaptureRate >= 6))
                    {
                        newRate = vr;
                        break;
                    }
                }

                // Ignore if nothing was found and leave selected video rate unchanged
                if (newRate != null)
                {
                    selectedVideoRate = newRate;
                }
            }

            // Each source, enabled or not, gets the first FrameRateList value that is not above
            // its own FrameRate. Example: list 15, 8, 5, 3, 1 with a source at 10 gives 8. A
            // source below the smallest value gets no entry, so this list can be shorter than the
            // source list.
            if (selectedVideoRate != null)
            {
                List<double> frameRateToApply = new List<double>();
                foreach (IVideoSource vs in m_base.GetVideoSources())
                {
                    foreach (double frameRate in selectedVideoRate.FrameRateList)
                    {
                        if (frameRate <= vs.FrameRate)
                        {
                            frameRateToApply.Add(frameRate);
                            break;
                        }
                    }
                }

                optimalVideoRate = new ComputedVideoRate();
                optimalVideoRate.VideoRateToApply = selectedVideoRate;
                optimalVideoRate.FrameRateToApply = frameRateToApply;
            }

            return optimalVideoRate;
        }

        /// <summary>
        /// Builds the default rate from the per-source rates, with 0 for a disabled source. It then
        /// takes the slowest LCM that every non-zero rate divides closely, and finally the table
        /// entry whose LCM is nearest to it.
        /// </summary>
        private ComputedVideoRate GetDefaultVideoRate()
        {
            ComputedVideoRate defRate = null;
            List<double> frameRateToApply = new List<double>();
            List<VideoRate> VideoRates = null;
            if (Force25Fps)
            {
                VideoRates = m_VideoRatesForce25Fps;
            }
            else
            {
                VideoRates = m_VideoRates;
            }

            // No sources: the result is null, which GetOptimalVideoRate passes on.
            if (m_base.VideoSourceCount == 0)
            {
                return defRate;
            }

            foreach (IVideoSource vs in m_base.GetVideoSources())
            {
                if (vs.Enabled)
                {
                    frameRateToApply.Add(vs.FrameRate);
                }
                else
                {
                    frameRateToApply.Add(0);
                }
            }

            //Calculate the needed capture-rate.
            double needFramerate = frameRateToApply.Max();

            //Search for the tightest matching capture-rate. Search in order from slow-to-fast capture-rate, so if fastest capture-rate also doesn't
            //match, use it anyway
            foreach (double vRate in VideoRates.Select(vrs => (double)vrs.LCM).Reverse())
            {
                // A rate fr fits vRate when vRate divided by the rounded ratio vRate/fr is within
                // 0.5 of fr. Example with sources at 10 and 4: 10 fails for 4 (10/3 is about
                // 3.33), 15 fails for 10 (15/2 = 7.5), and 20 fits both (20/2 = 10 and 20/5 = 4),
                // so needFramerate becomes 20. A ratio that rounds to 0 gives an infinite quotient
                // and fails. With every source disabled the filtered set is empty, All is true,
                // and the first candidate, 1, is taken.
                if (frameRateToApply.Where(fr => fr != 0).All(fr => Math.Abs((vRate / Math.Round(vRate / fr, MidpointRounding.AwayFromZero)) - fr) <= 0.5))
                {
                    needFramerate = vRate;
                    break;
                }
            }

            //Normalize the framerate, i.e. when calculation give 24,88 then use 25, 29,97 -> 30
            if (needFramerate > 30 || needFramerate <= 0)
            {
                // A value above 30 or at most 0, for instance when no candidate fits and a source
                // runs above 30, becomes 30. Any other value is rounded half away from zero.
                needFramerate = 30;
            }
            else
            {
                needFramerate = Convert.ToInt32(Math.Round(needFramerate, MidpointRounding.AwayFromZero));
            }

            //Search for the closest matching video-rate
            defRate = new ComputedVideoRate();
            // The nearest LCM wins. On a tie the earlier, faster entry stays, because only a
            // strictly smaller distance replaces it. Example: sources at 25 fit no LCM in the
            // 30-based table, and 25 is 5 away from both 30 and 20, so index 0 (LCM 30) is used.
            int match = Int32.MaxValue;
            while (defRate.VideoRateToApply == null)
            {
                foreach (VideoRate vRate in VideoRates)
                {
                    if (Math.Abs(vRate.LCM - (int)needFramerate) < match)
                    {
                        match = Math.Abs(vRate.LCM - (int)needFramerate);
                        defRate.VideoRateToApply = vRate;
                        defRate.FrameRateToApply = frameRateToApply;
                        if (vRate.LCM == (int)needFramerate)
                        {
                            break;
                        }
                    }
                }
            }

            return defRate;
        }

        #endregion

        #endregion

        #region C++ support functions

        /// <summary>
        /// Identity snapshot of one input: board type, family, product, OEM, versions, carrier,
        /// location and zero-based instance. The VideoInput constructor fills it, and it is passed
        /// to the static default helpers.
        /// </summary>
        internal class IdentityInfo
        {
            public BoardInfoBoardType BoardType;
            public BoardInfoBoardFamily BoardFamily;
            public BoardInfoProductId ProductId;
            public BoardInfoOemId Oem;
            public IonVersion BoardVersion;
            public int LocalInst;
            public BoardInfoMediaIoLocation Location;
            public BoardInfoCarrierType CarrierType;
            public IonVersion CarrierVersion;
            public IonVersion ImageVersion;
        };

        /// <summary>
        /// Writes board-specific defaults into cfg, then always runs ForceValues, whose assignments
        /// overwrite these. Example: on RENNEDOR_IOT_MICRO at major version 2 the HdSensor default
        /// written here is replaced by "None" in ForceValues, and the format becomes "2880x2880".
        /// </summary>
        internal static void UpdateDefaultValues(VideoInputConfiguration cfg, IdentityInfo idInfo, VideoInputModeEnum inputMode)
        {
            if (idInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT)
            {
                if (idInfo.LocalInst == (int)Video.VideoInputId.VideoInput1)
                {
                    cfg["DigitalInputFormat"] = "1080p30";
                    cfg["HdSensor"] = "AutoVisca";
                }
                else if (idInfo.LocalInst == (int)Video.VideoInputId.VideoInput2)
                {
                    cfg["DigitalInputFormat"] = "2448x2448";
                    cfg["HdSensor"] = "OV12A10";
                }
                else if (idInfo.LocalInst == (int)Video.VideoInputId.VideoInput3)
                {
                    // Static, so the add-on is probed again through the input's CPU location
                    // instead of being read from instance flags.
                    if (BoardInfoWrapper.IsAddonBoardPresent(idInfo.Location.Cpu.BoardId, idInfo.Location.Cpu.CpuId, BoardInfoAddonType.BOARD_ADDON_HD_COMPONENT))
                    {
                        cfg["DigitalInputFormat"] = "720p";
                        cfg["HdSensor"] = "None";
                    }
                    else if (BoardInfoWrapper.IsAddonBoardPresent(idInfo.Location.Cpu.BoardId, idInfo.Location.Cpu.CpuId, BoardInfoAddonType.BOARD_ADDON_HD_AHD_TVI))
                    {
                        cfg["DigitalInputFormat"] = "1080p";
                        cfg["HdSensor"] = "None";
                    }
                    else
                    {
                        cfg["DigitalInputFormat"] = "640x512p60";
                        cfg["HdSensor"] = "BOSON-320";
                    }
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.WARN,
                        "VideoInput::UpdateDefaultValues - Rennedor IOT Dual, invalid Video Input instance {0}",
                        idInfo.LocalInst);
                }
            }
            else if (idInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MINI)
            {
                if (idInfo.ImageVersion.Subrevision == 1)
                {
                    if (inputMode == VideoInputModeEnum.SideBySideCamera ||
                        inputMode == VideoInputModeEnum.InCameraDewarping)
                    {
                        cfg["HdSensor"] = "OV12A10_DUAL"; /* IOT Mini dual */
                    }
                    else
                    {
                        cfg["HdSensor"] = "OV12A10"; /* Default to OV12A10 */
                    }
                }
                else if (idInfo.ImageVersion.Subrevision == 2)
                {
                    cfg["HdSensor"] = "IMX415";
                }
            }
            else if (idInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO)
            {
                if (idInfo.BoardVersion.Major == 2)
                {
                    cfg["HdSensor"] = "OV12A10";
                }
                else if (idInfo.BoardVersion.Major == 3)
                {
                    cfg["HdSensor"] = "IMX675";
                }
            }
            else if (idInfo.BoardType != BoardInfoBoardType.MICRO_12_OEM)
            {
                // Board types with no defaults here log a message, except MICRO_12_OEM, which has
                // none here but still gets its forced values.
                IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.INFO, "!!!!!!!!!! VideoInput::UpdateDefaultValues Board family wasn't found, did you forget to add it !!!!!!!!!!");
            }

            ForceValues(cfg, idInfo);
        }

        /// <summary>
        /// Overrides the select, sensor, format and association values that a board or product
        /// fixes. At most one board branch runs, and RENNEDOR_IOT has no branch and is left as it
        /// is.
        /// </summary>
        internal static void ForceValues(VideoInputConfiguration cfg, IdentityInfo idInfo)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                // In the emulator only BEAGLEPLUS and RENNEDOR_4K keep their select. Every other
                // board is forced to SD with sensor "None" unless the sensor is already "None" or
                // "Custom", and no other rule runs.
                if (idInfo.BoardType != BoardInfoBoardType.BEAGLEPLUS
                    && idInfo.BoardType != BoardInfoBoardType.RENNEDOR_4K)
                {
                    cfg["InputSelect"] = "SD";
                    if ((string)cfg["HdSensor"] != "None" && (string)cfg["HdSensor"] != "Custom")
                    {
                        cfg["HdSensor"] = "None";
                    }
                }
                return;
            }

            // The EVIVS_OEM products in this list are forced to HD and get a product-specific
            // sensor name.
            if ((idInfo.BoardType == BoardInfoBoardType.EVIVS_OEM) &&
                (idInfo.ProductId == BoardInfoProductId.Tenum_1280 ||
                    idInfo.ProductId == BoardInfoProductId.Micro_GD_Dual_IMX ||
                    idInfo.ProductId == BoardInfoProductId.MP1110Mfish ||
                    idInfo.ProductId == BoardInfoProductId.ClearStrike ||
                    idInfo.ProductId == BoardInfoProductId.EV7100Fish))
            {
                cfg["InputSelect"] = "HD";
                if (idInfo.ProductId == BoardInfoProductId.Tenum_1280 || idInfo.ProductId == BoardInfoProductId.Micro_GD_Dual_IMX)
                {
                    cfg["HdSensor"] = "FCB-EH6300";
                }
                else if (idInfo.ProductId == BoardInfoProductId.MP1110Mfish)
                {
                    cfg["HdSensor"] = "FCB-EH3150";
                }
                else if (idInfo.ProductId == BoardInfoProductId.ClearStrike)
                {
                    cfg["HdSensor"] = "Custom";
                }
                else if (idInfo.ProductId == BoardInfoProductId.EV7100Fish)
                {
                    cfg["HdSensor"] = "FCB-EV7100";
                }
            }
            else if ((idInfo.BoardType == BoardInfoBoardType.EVIVS_OEM) &&
               (idInfo.ProductId == BoardInfoProductId.Tracker ||
                    idInfo.ProductId == BoardInfoProductId.Arrow ||
                    idInfo.ProductId == BoardInfoProductId.AD1f))
            {
                // These EVIVS_OEM products are forced to SD with no sensor.
                cfg["InputSelect"] = "SD";
                cfg["HdSensor"] = "None";
            }
            else if (idInfo.BoardType == BoardInfoBoardType.EVIVS_OEM && idInfo.Oem == BoardInfoOemId.BAYER)
            {
                // EVIVS_OEM for the BAYER OEM keeps its select and uses the Custom sensor.
                cfg["HdSensor"] = "Custom";
            }
            else if (idInfo.BoardType == BoardInfoBoardType.ATAHUALPA)
            {
                cfg["InputSelect"] = "SD";
                cfg["HdSensor"] = "None";
            }
            else if (idInfo.BoardType == BoardInfoBoardType.EVIVS)
            {
                cfg["InputSelect"] = "HD";
            }
            else if (idInfo.BoardType == BoardInfoBoardType.BWC_PLUS)
            {
                cfg["InputSelect"] = "HD";
            }
            else if (idInfo.BoardType == BoardInfoBoardType.BEAGLEPLUS)
            {
                cfg["InputSelect"] = "HD";
                if (idInfo.ProductId == BoardInfoProductId.MP1110Mfish)
                {
                    cfg["HdSensor"] = "None";
                }
            }
            else if (idInfo.BoardType == BoardInfoBoardType.RENNEDOR_4K)
            {
                // The same subrevision test as the availability checks: analog-path inputs and
                // quad-sensor set-ups are forced to SD with no sensor, and everything else to HD.
                // Example: Subrevision 0x28 gives (0x28 >> 3) & 3 = 1, so every instance other
                // than 0 is forced to SD.
                byte subRev = (byte)((idInfo.BoardVersion.Subrevision >> 3) & 0x03);

                // The quad test needs Subrevision bits 5-7 equal to 001 or 011, plus the twin SD
                // add-on on the input's CPU.
                bool hasQuadSensor = ((idInfo.BoardVersion.Subrevision & 0xe0) == 0x20 || (idInfo.BoardVersion.Subrevision & 0xe0) == 0x60) && BoardInfoWrapper.IsAddonBoardPresent(idInfo.Location.Cpu.BoardId, idInfo.Location.Cpu.CpuId, BoardInfoAddonType.BOARD_ADDON_HALO_TWIN_SD);

                if ((subRev == 0x1 && idInfo.LocalInst != 0x0) || subRev == 0x2)
                {
                    cfg["InputSelect"] = "SD";
                    cfg["HdSensor"] = "None";
                }
                else if (hasQuadSensor)
                {
                    cfg["InputSelect"] = "SD";
                    cfg["HdSensor"] = "None";
                }
                else
                {
                    cfg["InputSelect"] = "HD";
                }
            }
            else if (idInfo.BoardType == BoardInfoBoardType.RENNEDOR_L4DB || idInfo.BoardType == BoardInfoBoardType.RENNEDOR_DUAL)
            {
                // Only instance 0 is forced to HD; other instances keep their stored select.
                if (idInfo.LocalInst == 0x0)
                {
                    cfg["InputSelect"] = "HD";
                }
            }
            else if (idInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO)
            {
                // Forced to HD with sensor "None" and format "2880x2880", overriding what
                // UpdateDefaultValues wrote.
                cfg["InputSelect"] = "HD";
                cfg["HdSensor"] = "None";
                cfg["DigitalInputFormat"] = "2880x2880";

                // One OEM also gets a fixed audio association.
                if (idInfo.Oem == BoardInfoOemId.Torviza_Intl)
                {
                    cfg["MediaAssociation"] = "audioinput_1,audiooutput_1";
                }
            }
            else if (idInfo.BoardType == BoardInfoBoardType.MICRO_12_OEM)
            {
                cfg["InputSelect"] = "HD";
                cfg["HdSensor"] = "None";
                if (idInfo.ProductId == BoardInfoProductId.Micro_GD_Dual_IMX)
                {
                    cfg["DigitalInputFormat"] = "2880x2880";
                }
            }
            else if (idInfo.BoardType != BoardInfoBoardType.RENNEDOR_IOT)
            {
                // RENNEDOR_IOT is left untouched. Unlisted boards other than EVIVS_OEM fall back to
                // SD, and EVIVS_OEM with an unlisted product or OEM only logs.
                if (idInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MINI)
                {
                    cfg["InputSelect"] = "HD";
                }
                else if (idInfo.BoardType != BoardInfoBoardType.EVIVS_OEM)
                {
                    cfg["InputSelect"] = "SD";
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.INFO, "!!!!!!!!!! VideoInput::ForceValues Board family wasn't found, did you forget to add it !!!!!!!!!!");
                }
            }
        }

        /// <summary>
        /// Chooses how the input is created on the media provider, from the board type, version,
        /// product and stored settings. NORMAL is the result for every case not matched below,
        /// EVIVS_OEM with SD included.
        /// </summary>
        internal static MediaProviderRpcInputCreationMode GetInputCreationMode(IVideoInput vi
            , BoardInfoBoardType boardType
            , IonVersion boardVer
            , BoardInfoProductId product
            , bool UseOnlyOneInput)
        {
            // The as-cast matters only for RENNEDOR_L4DB and RENNEDOR_IOT, which read private fields
            // through it. On those boards vi must be a VideoInput.
            VideoInput vidInput = vi as VideoInput;
            MediaProviderRpcInputCreationMode inpMode = MediaProviderRpcInputCreationMode.NORMAL;

            // RENNEDOR with deinterlacing "none" stays NORMAL.
            if (boardType == BoardInfoBoardType.RENNEDOR && vi.Deinterlacing.CompareTo("none") != 0)
            {
                if (vi.SecondEncoderSelect.CompareTo(VideoSourceTypeLegacy.mpeg_1.ToString()) == 0)
                {
                    inpMode = MediaProviderRpcInputCreationMode.AVENC4_DEINTERLACED_H264_2;
                }
                else
                {
                    inpMode = MediaProviderRpcInputCreationMode.AVENC4_DEINTERLACED_MJPEG;
                }
            }
            else if (boardType == BoardInfoBoardType.MICRO)
            {
                // MICRO precedence: a single input first, then any deinterlacing other than
                // "none", then the second-encoder choice.
                if (UseOnlyOneInput)
                {
                    inpMode = MediaProviderRpcInputCreationMode.E400_SINGLE_INPUT;
                }
                else if (vi.Deinterlacing.CompareTo("none") != 0)
                {
                    inpMode = MediaProviderRpcInputCreationMode.E400_DEINTERLACED;
                }
                else if (vi.SecondEncoderSelect.CompareTo(VideoSourceTypeLegacy.mpeg_1.ToString()) == 0)
                {
                    inpMode = MediaProviderRpcInputCreationMode.E400_NORMAL_H264_2;
                }
                else
                {
                    inpMode = MediaProviderRpcInputCreationMode.E400_NORMAL_MJPEG;
                }
            }

            else if (boardType == BoardInfoBoardType.EVIVS_OEM)
            {
                if (vi.InputSelect.CompareTo("SD") != 0)
                {
                    // Example: "720p30" gives the 720p mode, while "1080p" is not listed and
                    // leaves NORMAL.
                    if (vi.DigitalInputFormat.CompareTo("720p") == 0 || vi.DigitalInputFormat.CompareTo("720p50") == 0
                        || vi.DigitalInputFormat.CompareTo("720p30") == 0 || vi.DigitalInputFormat.CompareTo("720p25") == 0)
                    {
                        inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_720p;
                    }
                    else if (vi.DigitalInputFormat.CompareTo("1080p30") == 0 || vi.DigitalInputFormat.CompareTo("1080p25") == 0)
                    {
                        if (vi.SecondEncoderSelect.CompareTo(VideoSourceTypeLegacy.mpeg_1.ToString()) == 0)
                        {
                            inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_1080p_H264_2;
                        }
                        else
                        {
                            inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_1080p_MJPEG;
                        }
                    }
                    else if (vi.DigitalInputFormat.CompareTo("1080i") == 0 || vi.DigitalInputFormat.CompareTo("1080i50") == 0)
                    {
                        if (vi.SecondEncoderSelect.CompareTo(VideoSourceTypeLegacy.mpeg_1.ToString()) == 0)
                        {
                            inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_1080i_H264_2;
                        }
                        else
                        {
                            inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_1080i_MJPEG;
                        }
                    }
                }
            }
            else if (boardType == BoardInfoBoardType.EVIVS)
            {
                if (vi.DigitalInputFormat.CompareTo("720p") == 0 || vi.DigitalInputFormat.CompareTo("720p50") == 0
                    || vi.DigitalInputFormat.CompareTo("720p30") == 0 || vi.DigitalInputFormat.CompareTo("720p25") == 0)
                {
                    inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_720p;
                }
                else if (vi.DigitalInputFormat.CompareTo("1080p30") == 0 || vi.DigitalInputFormat.CompareTo("1080p25") == 0)
                {
                    if (vi.SecondEncoderSelect.CompareTo(VideoSourceTypeLegacy.mpeg_1.ToString()) == 0)
                    {
                        inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_1080p_H264_2;
                    }
                    else
                    {
                        inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_1080p_MJPEG;
                    }
                }
                else if (vi.DigitalInputFormat.CompareTo("1080i") == 0 || vi.DigitalInputFormat.CompareTo("1080i50") == 0)
                {
                    if (vi.SecondEncoderSelect.CompareTo(VideoSourceTypeLegacy.mpeg_1.ToString()) == 0)
                    {
                        inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_1080i_H264_2;
                    }
                    else
                    {
                        inpMode = MediaProviderRpcInputCreationMode.E100_MINI_HD_1080i_MJPEG;
                    }
                }
            }
            else if (boardType == BoardInfoBoardType.BEAGLEPLUS)
            {
                if (product == BoardInfoProductId.ClearStrike)
                {
                    inpMode = MediaProviderRpcInputCreationMode.BAYER;
                }
            }
            else if (boardType == BoardInfoBoardType.RENNEDOR_4K)
            {
                // Check if SD addon board is detected
                if (((boardVer.Subrevision & 0xe0) == 0x20 || (boardVer.Subrevision & 0xe0) == 0x60) && BoardInfoWrapper.IsAddonBoardPresent(vi.RemoteCpu.BoardId, vi.RemoteCpu.CpuId, BoardInfoAddonType.BOARD_ADDON_HALO_TWIN_SD))
                {
                    // The same bit test as the quad check in ForceValues, but the add-on is probed
                    // on vi.RemoteCpu.
                    inpMode = MediaProviderRpcInputCreationMode.QUAD;
                }
            }
            else if (boardType == BoardInfoBoardType.RENNEDOR_L4DB)
            {
                // Reads private fields through vidInput. On ARD_PLUS input 2 the quad add-ons take
                // precedence over an SD select.
                if (vidInput.m_IdInfo.CarrierType == BoardInfoCarrierType.ARD_PLUS && vidInput.m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput2)
                {
                    if (vidInput.m_HasQuadSd || vidInput.m_HasQuadSdTiling)
                    {
                        inpMode = MediaProviderRpcInputCreationMode.QUAD;
                    }
                    else if (vi.InputSelect.CompareTo("SD") == 0)
                    {
                        inpMode = MediaProviderRpcInputCreationMode.SD;
                    }
                }
            }
            else if (boardType == BoardInfoBoardType.RENNEDOR_IOT_MINI)
            {
                // Only the Tenum_1280 product gets the plugin mode on RENNEDOR_IOT_MINI.
                if (product == (BoardInfoProductId.Tenum_1280))
                {
                    inpMode = MediaProviderRpcInputCreationMode.RENNEDOR_MICRO_DOUBLE_CAMERA_IMMEPRIVAREN_PLUGIN;
                }
            }
            else if (boardType == BoardInfoBoardType.RENNEDOR_IOT)
            {
                // Check if SD addon board is detected
                if ((vidInput.m_IdInfo.LocalInst == (int)Video.VideoInputId.VideoInput3) &&
                    (BoardInfoWrapper.IsAddonBoardPresent(vi.RemoteCpu.BoardId, vi.RemoteCpu.CpuId, BoardInfoAddonType.BOARD_ADDON_HD_COMPONENT)) &&
                    (vi.InputSelect.CompareTo("SD") == 0))
                {
                    // RENNEDOR_IOT input 3 is created in SD mode only with the HD component add-on
                    // present and SD selected.
                    inpMode = MediaProviderRpcInputCreationMode.SD;
                }
            }

            return inpMode;
        }
        /// <summary>
        /// OV12A10 and OV12A10_DUAL both write "1", and IMX415 writes "2". Any other sensor leaves
        /// the file as it is and returns "None". Only RENNEDOR_IOT_MINI writes anything.
        /// </summary>
        internal static string SetDesiredVariantVersion(string sensorType)
        {
            // This function saves the Desired Variant Version in file desired_variant_version_device_config
            // for boards with onboard storage.

            string desiredVariantVersionSet = "";
            // Checks the CURRENT board, not the input's board.
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.CURRENT) == BoardInfoBoardType.RENNEDOR_IOT_MINI)
            {
                if (sensorType == "OV12A10" || sensorType == "OV12A10_DUAL")
                {
                    desiredVariantVersionSet = "OV12A10";
                    File.WriteAllText(Constants.RennedorMicroDesiredVariantVersionFile, "1");
                }
                else if (sensorType == "IMX415")
                {
                    desiredVariantVersionSet = "IMX415";
                    File.WriteAllText(Constants.RennedorMicroDesiredVariantVersionFile, "2");
                }
                else
                {
                    desiredVariantVersionSet = "None";
                }
            }

            // Returns an empty string on other boards; Persist ignores the result.
            return desiredVariantVersionSet;
        }

        /// <summary>
        /// Reads back what SetDesiredVariantVersion wrote. Only the first character counts, so "1"
        /// and "12" both give the name written as 1, and "2" gives the name written as 2. An empty,
        /// missing or other file gives "None". The dual name reads back as the non-dual name,
        /// because both are written as 1.
        /// </summary>
        internal static string GetSensorTypeFromDesiredVariantVersion()
        {
            string result;
            if (File.Exists(Constants.RennedorMicroDesiredVariantVersionFile))
            {
                string variantDesired = File.ReadAllText(Constants.RennedorMicroDesiredVariantVersionFile);
                if (variantDesired.Length == 0)
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.DEBUG, "VidoInput:GetSensorTypeFromDesiredVariantVersion found Empty file {0}", Constants.RennedorMicroDesiredVariantVersionFile);
                    variantDesired = "0";
                }
                else
                {
                    variantDesired = variantDesired.Substring(0, 1);
                }

                if (variantDesired.Equals("1"))
                {
                    result = "OV12A10";
                }
                else if (variantDesired.Equals("2"))
                {
                    result = "IMX415";
                }
                else
                {
                    result = "None";
                }
            }
            else
            {
                result = "None";
            }

            return result;
        }

        private bool IsBwc2025()
        {
            // RENNEDOR_IOT_MICRO with board major version 3. This gates the dewarping and distortion
            // attributes and their pushes.
            return m_IdInfo.BoardType == BoardInfoBoardType.RENNEDOR_IOT_MICRO && m_IdInfo.BoardVersion.Major == 3;
        }

        /// <summary>
        /// Handler for the health-check event on RENNEDOR_IOT_MICRO and MICRO_12_OEM. A null
        /// "overheat" value converts to false and counts as not overheating.
        /// </summary>
        private void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            // Power-saving changes not caused by overheating re-send the input format. On
            // RENNEDOR_IOT_MICRO that sends the sensor's internal format.
            if (type == HealthConditionType.EN_POWERSAVINGLEVEL && !Convert.ToBoolean(args["overheat"]))
            {
                SetConfigToDestination(new PropertyNameList("DigitalInputFormat"));
            }
        }

        /// <summary>
        /// Acts only while FormatAutoDetect holds, and LockState is always named. On LOCK, the HD
        /// or SD branch aligns the select and the format or standard with what the hardware
        /// reports, and collects follow-up names for each source. Other states change nothing else.
        /// With DoSet, the input is pushed first, then each source with a non-empty list.
        /// </summary>
        private void SetConfigFromLockState(bool DoSet)
        {
            if (FormatAutoDetect)
            {
                PropertyNameList propNameList = new PropertyNameList();
                // One list per source, keyed by VideoSourceIndex, so the source updates can follow
                // the input update.
                Dictionary<uint, PropertyNameList> sourcePropNameLists = new Dictionary<uint, PropertyNameList>();
                foreach (IVideoSource vsrc in m_base.VideoSourceList)
                {
                    sourcePropNameLists.Add(vsrc.VideoSourceIndex, new PropertyNameList());
                }

                try
                {
                    propNameList.AddPropertyName("LockState");
                    if (m_LockState.LockState == InputLockStateEnum.LOCK)
                    {
                        if (m_LockState.IsHd)
                        {
                            // Going through the InputSelect setter applies its validation and its
                            // RENNEDOR_IOT side effects. A value outside InputSelectValues throws,
                            // and the catch below abandons the rest of the update, the push
                            // included.
                            if (InputSelect != "HD")
                            {
                                InputSelect = "HD";
                                propNameList.AddPropertyName("InputSelect");
                            }

                            if (!m_LockState.DigialFormatUnknown)
                            {
                                string format = DigitalInputFormat;
                                // Reported formats with no case here keep the current
                                // DigitalInputFormat, so nothing changes or is pushed for them;
                                // FORMAT_480i and FORMAT_640x512p60 are examples.
                                switch (m_LockState.DigitalFormat)
                                {
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_720p:
                                        format = "720p";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_720p30:
                                        format = "720p30";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_720p25:
                                        format = "720p25";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_720p50:
                                        format = "720p50";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_1080p:
                                        format = "1080p";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_1080p30:
                                        format = "1080p30";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_1080p50:
                                        format = "1080p50";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_1080p25:
                                        format = "1080p25";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_1080p15:
                                        format = "1080p15";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_2096x1744:
                                        format = "2096x1744";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160:
                                        format = "3840x2160";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p30:
                                        format = "3840x2160p30";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p29:
                                        format = "3840x2160p29";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p25:
                                        format = "3840x2160p25";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_3040x2528:
                                        format = "3040x2528";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_3264x2448p30:
                                        format = "3264x2448p30";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_960x720:
                                        format = "960x720";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_2688x1512p30:
                                        format = "2688x1512p30";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_1920x1440p30:
                                        format = "1920x1440p30";
                                        break;
                                    case MediaProviderRpcDigitalInputFormat.FORMAT_3840x1440p30:
                                        format = "3840x1440p30";
                                        break;
                                }

                                if (DigitalInputFormat != format)
                                {
                                    // Written straight to m_base, which skips both the setter's
                                    // auto-detect refusal and its possible-value check.
                                    m_base.DigitalInputFormat = format;
                                    propNameList.AddPropertyName("DigitalInputFormat");

                                    foreach (IVideoSource vsrc in m_base.VideoSourceList)
                                    {
                                        // After a format change, every source gets "Enabled" named
                                        // for its follow-up push. A source whose resolution is no
                                        // longer allowed is switched to the first allowed
                                        // resolution and also gets "Resolution" named.
                                        sourcePropNameLists[vsrc.VideoSourceIndex].AddPropertyName("Enabled");
                                        if (!AttributeValidation.CheckStringPossibleValue(vsrc.Resolution, vsrc.ResolutionPossibleValues))
                                        {
                                            string resolution = vsrc.ResolutionPossibleValues.Split(new char[] { ',' })[0];
                                            m_Logger.Log(TraceModule.MEDIA, TraceLevel.DEBUG, "Invalid resolution on lock change, switching to {0}", resolution);
                                            vsrc.Resolution = resolution;
                                            sourcePropNameLists[vsrc.VideoSourceIndex].AddPropertyName("Resolution");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (InputSelect != "SD")
                            {
                                InputSelect = "SD";
                                propNameList.AddPropertyName("InputSelect");
                            }

                            string standard;
                            // A Standard of 0 is NTSC, and any other value is PAL.
                            if (m_LockState.Standard == 0)
                            {
                                standard = "NTSC";
                            }
                            else
                            {
                                standard = "PAL";
                            }

                            if (standard != Standard)
                            {
                                m_base.Standard = standard;
                                propNameList.AddPropertyName("Standard");
                                // A standard change names Resolution for every source's follow-up
                                // push.
                                foreach (IVideoSource vsrc in m_base.VideoSourceList)
                                {
                                    sourcePropNameLists[vsrc.VideoSourceIndex].AddPropertyName("Resolution");
                                }
                            }
                        }
                    }

                    // With DoSet false, as in the constructor, the changes stay in m_base and
                    // nothing is pushed.
                    if (DoSet)
                    {
                        SetConfigToDestination(propNameList);
                        foreach (uint sourceIndex in sourcePropNameLists.Keys)
                        {
                            PropertyNameList sourcePropNameList = sourcePropNameLists[sourceIndex];
                            if (sourcePropNameList.Count > 0)
                            {
                                m_base.GetVideoSource(sourceIndex).SetConfigToDestination(sourcePropNameList);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, from a setter or from a push, is logged at DEBUG and
                    // swallowed. Changes already written to m_base stay.
                    m_Logger.Log(TraceModule.MEDIA, TraceLevel.DEBUG, ex.ToString());
                }
            }
        }
        #endregion
    }
}
