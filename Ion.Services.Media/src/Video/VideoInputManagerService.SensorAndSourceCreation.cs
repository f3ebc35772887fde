/*
 * Builds the video objects for a list of newly added inputs: one sensor, up to three sources and
 * four motion regions of interest per input, all using the board of the first input in the list.
 * Each creator first looks for a stored configuration tied to the input's Id. When none matches,
 * it falls back to a shared default record, adjusted for board type, product, OEM id and version,
 * and then attaches the result to the input. The three list-based creators set a service field so
 * that the highest stored unique id is pushed to the matching base class only on their first call.
 * Each does its work inside a TransactionScope that is completed only when no exception escapes.
 * CreateVideoSensor decides which sensor type to build and whether it counts as the boot sensor,
 * and delegates construction to CreateVideoSensorInternal. GetSourceDefaultId picks the default
 * source record for a board family and source index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Timers;
using System.Transactions;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;


using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

using Ion.Services.Ports.Common;

using Ion.Services.Core;
using Ion.Services.Core.Common;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager, Ion.Services.Media.Common.IBaseVideoInputManager, IEventSubscribers, IStatisticProviders, IImagingControl, IMediaProvider
    {
        /// <summary>
        /// Builds one sensor for input. It returns null when sensorType is none, when the final
        /// type has no case in the switch below, or when any step throws; the exception is logged
        /// and the transaction is not completed. A stored configuration for this input and type
        /// wins. Otherwise the "-1" default record is adjusted and, for a boot sensor on certain
        /// boards, the type may be replaced by the one detected at boot. romVersion reaches every
        /// sensor through UpdateVersion and one type's constructor as well.
        /// </summary>
        private IVideoSensor CreateVideoSensorInternal(List<VideoSensorConfiguration> vscList, BoardInfoBoard currBoard, VideoSensorType sensorType, int romVersion, VideoInput input, bool IsBootSensor)
        {
            IVideoSensor videoSensor = null;
            // Board type and version come from currBoard, not from input, and are copied into
            // sensorInfo below.
            BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(currBoard);
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(currBoard);
            IonVersion version = BoardInfoWrapper.GetBoardVersion(currBoard);

            if (sensorType != VideoSensorType.none)
            {
                // Required joins an ambient transaction if one exists and otherwise starts a new
                // one; nothing done inside commits unless Complete is reached.
                using (TransactionScope tx = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        VideoSensorBase base_sensor = null;
                        VideoSensorCommon sensor = null;
                        // Carries the board, product and OEM context that ForceConfiguration or
                        // UpdateDefaultConfiguration use to adjust a configuration before a sensor
                        // is built from it.
                        var sensorInfo     =  new VideoSensorBase.SensorInfo
                        {
                            SensorType     = sensorType,
                            BoardType      = type,
                            BoardVersion   = version,
                            Product        = m_ProductId,
                            OemId          = m_OemId,
                        };
                        // Takes the last matching record, not the first: its unique id must be
                        // non-negative, its SensorType string must equal the enum name and its
                        // VideoInputUniqueId must equal input.Id. Negative-id default records
                        // never match here. If two records for this input and type exist, the one
                        // later in vscList is used.
                        var defaultConfig = vscList.Where(x =>
                            x.GetUniqueIdInt() >= 0 && Convert.ToString(x["SensorType"]) == sensorType.ToString()
                            && Convert.ToInt32(x["VideoInputUniqueId"]) == input.Id).LastOrDefault();

                        if (defaultConfig != null) {
                            // On this path sensorType is left as passed in, so the switch below
                            // builds that class, and none of the per-type defaults set in the
                            // fallback branch are applied.
                            VideoSensorBase.ForceConfiguration(sensorInfo, defaultConfig);
                            base_sensor = new VideoSensorBase(input, defaultConfig, IsBootSensor);
                        }

                        // Reached only when no stored record matched, so the sensor is built from
                        // the shared "-1" default record.
                        if (base_sensor == null)
                        {
                            VideoSensorConfiguration vsDefault = Configuration.Retrieve<VideoSensorConfiguration>("-1", "VideoSensor", true);
                            // Only for the boot sensor, and only on the board types and board
                            // inputs tested below, the requested type is replaced by
                            // input.BootDetectedSensor when detection found something. If
                            // detection reported none, the requested type is kept; on any other
                            // board it is always kept.
                            if (IsBootSensor)
                            {
                                // Only the top three bits (mask 0xE0) of the subrevision are
                                // tested. For subrevision 0x1F, 0x1F & 0xE0 is 0x00, so the flag
                                // is true, but 0x1F & 0x18 is 0x18, so the first input-1 condition
                                // below still fails for that board.
                                bool isV2RevisionBoard = (version.Subrevision & 0xE0) == 0x00 || (version.Subrevision & 0xE0) == 0x04;

                                if (type == BoardInfoBoardType.MIP20m_Co || (type == BoardInfoBoardType.MIP50m && version.Revision == 0 && m_ProductId != BoardInfoProductId.HardwareRedundancy))
                                {
                                    // Skip MIP sensor detect, OPR-9054 is sensor is wrongly detected
                                    if (input.BootDetectedSensor != VideoSensorType.none)
                                    {
                                        sensorType = input.BootDetectedSensor;
                                    }
                                }
                                else if ((type == BoardInfoBoardType.MIP40m_Co && input.BoardInput == 1 && (version.Subrevision & 0x18) == 0x00 && isV2RevisionBoard) ||
                                    (type == BoardInfoBoardType.MIP40m_Combo && input.BoardInput == 1) ||
                                    (type == BoardInfoBoardType.MIP50m_Co && input.BoardInput == 2))
                                {
                                    // MIP40m_CO rev2.0(Subrev 0x00 or 0x04) the sensor detect is disabled in SENSE β7 board. To use the sensor detect with ADV7402 addresses we don't detect HD/SD signals end up wrong sensor detected.
                                    // MIP40m_Combo the HD/SD signals and sensor detection was disabled, since only 3.3V demands for SD cameras.
                                    // MIP50m_CO input 2 has a build board Analog issue in SENSE β10, where Band3 band is CVBS even if AV is enabled. Hence skip creating CVBS sensors, this issue will be fixed from SENSE β11.
                                    if (input.BootDetectedSensor != VideoSensorType.none)
                                    {
                                        sensorType = input.BootDetectedSensor;
                                    }

                                }
                                else if (type == BoardInfoBoardType.MIP50m_Co && input.BoardInput == 1)
                                {
                                    // MIP50m_CO input 1 does not need detection for cameras connected
                                    // DVI - AV enabled in board
                                    if (input.BootDetectedSensor != VideoSensorType.none)
                                    {
                                        sensorType = input.BootDetectedSensor;
                                    }
                                }

                            }
                            // Pass updated sensor info so the default config can be adjusted before updating db
                            sensorInfo.SensorType = sensorType;
                            VideoSensorBase.UpdateDefaultConfiguration(sensorInfo, vsDefault);

                            // SensorType is set explicitly so the sensor carries the type chosen
                            // above.
                            base_sensor = new VideoSensorBase(input, vsDefault, IsBootSensor) { SensorType = sensorType };

                            // Only this board type combined with this OEM id switches the sensor
                            // to a transparent serial port.
                            if (type == BoardInfoBoardType.MIP32m_Com && m_OemId == BoardInfoOemId.NorneDex)
                            {
                                base_sensor.UseTransparentSerialPort = true;
                            }

                            if (type == BoardInfoBoardType.MIP32m_Com && m_OemId == BoardInfoOemId.NorneDex)
                            {
                                base_sensor.UseTransparentSerialPort = true;
                            }
                            // These per-type settings apply only to sensors built from the default
                            // record; a sensor built from a stored configuration keeps that
                            // record's values.
                            if ((sensorType == VideoSensorType.sony_fcb_ma130) || (sensorType == VideoSensorType.sony_fcb_ma132) || (sensorType == VideoSensorType.sony_fcb_ma133))
                            {
                                base_sensor.ImageStabilization = false;
                            }
                            if (sensorType == VideoSensorType.sony_fcb_ma130)
                            {
                                // The ma130 type also gets a focus level and a boot focus level of
                                // 50, on top of stabilization being turned off above.
                                base_sensor.FocusLevel = 50;
                                base_sensor.BootFocusLevel = 50;
                            }

                            if (sensorType == VideoSensorType.sony_imx274 || sensorType == VideoSensorType.sony_imx298)
                            {
                                // Both types get the 3840x2160 format string as their default.
                                base_sensor.SensorFormat = "3840x2160";
                            }
                        }

                        // Maps the final type to its sensor class. Any type without a case, such
                        // as none or ot2206, leaves sensor null, so nothing is initialized and
                        // null is returned although Complete is still called.
                        switch (sensorType)
                        {
                            case VideoSensorType.sony_fcb_eh6300: sensor = new VideoSensorSonyFcbEh6300(base_sensor); break;
                            case VideoSensorType.sony_fcb_eh6500: sensor = new VideoSensorSonyFcbEh6500(base_sensor); break;
                            case VideoSensorType.sony_fcb_eh3150: sensor = new VideoSensorSonyFcbEh3150(base_sensor); break;
                            case VideoSensorType.sony_fcb_ev7100: sensor = new VideoSensorSonyFcbEv7100(base_sensor); break;
                            case VideoSensorType.sony_fcb_ev5500: sensor = new VideoSensorSonyFcbEv5500(base_sensor); break;
                            case VideoSensorType.sony_fcb_ev7500: sensor = new VideoSensorSonyFcbEv7500(base_sensor); break;
                            case VideoSensorType.sony_fcb_ma130: sensor = new VideoSensorSonyFcbMa130(base_sensor); break;
                            case VideoSensorType.sony_fcb_ma132: sensor = new VideoSensorSonyFcbMa132(base_sensor); break;
                            case VideoSensorType.sony_fcb_ma133: sensor = new VideoSensorSonyFcbMa133(base_sensor); break;
                            case VideoSensorType.hitachi_disc120r: sensor = new VideoSensorHitachiDisc120r(base_sensor); break;
                            case VideoSensorType.hitachi_disc210: sensor = new VideoSensorHitachiDisc210(base_sensor); break;
                            case VideoSensorType.hitachi_disc231: sensor = new VideoSensorHitachiDisc231(base_sensor); break;
                            case VideoSensorType.hitachi_disc231t: sensor = new VideoSensorHitachiDisc231t(base_sensor); break;
                            case VideoSensorType.hitachi_disc233: sensor = new VideoSensorHitachiDisc233(base_sensor); break;
                            case VideoSensorType.sony_fcb_ev7520: sensor = new VideoSensorSonyFcbEv7520(base_sensor); break;
                            case VideoSensorType.sony_fcb_ev7520a: sensor = new VideoSensorSonyFcbEv7520a(base_sensor); break;
                            case VideoSensorType.sony_fcb_ev5300: sensor = new VideoSensorSonyFcbEv5300(base_sensor); break;
                            case VideoSensorType.sony_imx298: sensor = new VideoSensorSonyImx298(base_sensor); break;
                            case VideoSensorType.hitachi_dcc750: sensor = new VideoSensorHitachiRd550r(base_sensor); break;
                            case VideoSensorType.hitachi_dcc740: sensor = new VideoSensorHitachiRd530g(base_sensor); break;
                            case VideoSensorType.sony_imx274: sensor = new VideoSensorSonyImx274(base_sensor); break;
                            // Only this type receives romVersion in its constructor; every created
                            // sensor also gets it through UpdateVersion below.
                            case VideoSensorType.ktnc_xbckz10: sensor = new VideoSensorKtncXbcKz10(base_sensor, romVersion); break;
                            case VideoSensorType.tamron_mp1010m: sensor = new VideoSensorTamronMp1010m(base_sensor); break;
                            case VideoSensorType.visca_generic: sensor = new VideoSensorViscaGeneric(base_sensor); break;

                            case VideoSensorType.custom: sensor = new VideoSensorCustom(base_sensor); break;
                            case VideoSensorType.boson_320: sensor = new VideoSensorBoson240(base_sensor); break;
                            case VideoSensorType.kt1080: sensor = new VideoSensorKtncKt1080(base_sensor); break;
                            case VideoSensorType.boson_640: sensor = new VideoSensorBoson640(base_sensor); break;
                            case VideoSensorType.boson_640_plus: sensor = new VideoSensorBoson640Plus(base_sensor); break;
                            case VideoSensorType.ktnc_atc_hz7833: sensor = new VideoSensorKtncAtcHz7833(base_sensor); break;
                            case VideoSensorType.tamron_mp1110m: sensor = new VideoSensorTamronMp1110m(base_sensor); break;
                            case VideoSensorType.videology_24z21w10x: sensor = new VideoSensorVideology24x21w10x(base_sensor); break;
                            case VideoSensorType.sony_fcb_er8530: sensor = new VideoSensorSonyFcbEr8530(base_sensor); break;
                            case VideoSensorType.sony_fcb_er8550: sensor = new VideoSensorSonyFcbEr8550(base_sensor); break;
                            case VideoSensorType.sony_fcb_es8230: sensor = new VideoSensorSonyFcbEs8230(base_sensor); break;
                            case VideoSensorType.ktnc_atc_hz5533: sensor = new VideoSensorKtncAtcHz5533(base_sensor); break;
                            case VideoSensorType.ktnc_atc_hz5510: sensor = new VideoSensorKtncAtcHz5510(base_sensor); break;
                            case VideoSensorType.ktnc_atc_hz5512w: sensor = new VideoSensorKtncAtcHz5512w(base_sensor); break;
                            case VideoSensorType.sony_imx386: sensor = new VideoSensorSonyImx386(base_sensor); break;
                            case VideoSensorType.omnivision_ov12a10: sensor = new VideoSensorOmnivisionOv12a10(base_sensor); break;
                            case VideoSensorType.omnivision_ov12a10_dual: sensor = new VideoSensorOmnivisionOv12a10Dual(base_sensor); break;
                            case VideoSensorType.drs_tenum_640: sensor = new VideoSensorDrsTenum640(base_sensor); break;
                            case VideoSensorType.drs_tenum_1280: sensor = new VideoSensorDrsTenum1280(base_sensor); break;
                            case VideoSensorType.sony_fcb_ev9500l: sensor = new VideoSensorSonyFcbEv9500L(base_sensor); break;
                            case VideoSensorType.sony_fcb_ev9520l: sensor = new VideoSensorSonyFcbEv9520L(base_sensor); break;
                            case VideoSensorType.tamron_mp3010m: sensor = new VideoSensorTamronMp3010m(base_sensor); break;
                            case VideoSensorType.sony_imx415 : sensor = new VideoSensorSonyImx415(base_sensor); break;
                            case VideoSensorType.alliedvision_alvium_1800c291: sensor = new VideoSensorAlvium1800C291(base_sensor); break;
                            case VideoSensorType.sony_imx675: sensor = new VideoSensorSonyImx675(base_sensor); break;
                        }

                        if (sensor != null)
                        {
                            // The version is applied before Initialize, and properties are
                            // registered only after initialization. videoSensor is assigned last,
                            // so an exception in any of these three calls makes the method return
                            // null.
                            sensor.UpdateVersion(romVersion);
                            sensor.Initialize();
                            sensor.RegisterProperties();
                            videoSensor = sensor;
                        }

                        // Reached only without an exception; a failure anywhere above skips
                        // Complete, so the transaction is not committed when the scope is
                        // disposed.
                        tx.Complete();
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.VIDEOMGRAPI, e);
                    }
                }
            }
            return videoSensor;
        }

        /// <summary>
        /// Creates and attaches a sensor for each input in newInputs and returns false only when an
        /// exception is thrown, for example from an empty list at newInputs[0] or from an element
        /// that is not a VideoInput, where the as cast gives null. The type comes from parsing the
        /// input's HdSensor string and may be forced to none. It is then compared with the type
        /// detected at boot to decide whether the new sensor is marked as the boot sensor.
        /// </summary>
        private bool CreateVideoSensor(List<IVideoInput> newInputs)
        {
            bool successful = true;
            try
            {
                //We're getting all configuration because the main case where we're creating VSMs is when someone disconnects the sensor
                //In that scenario we can't load just the VSMs with an as known configuration
                var boardInfo = (BoardInfoBoard)newInputs[0].BoardId;
                BoardInfoBoardCpuInfo boardInfoCpu = new BoardInfoBoardCpuInfo()
                {
                    BoardId = boardInfo,
                    CpuId   = BoardInfoCpu.MainCpu
                };
                var board_type = BoardInfoWrapper.GetBoardType(boardInfoCpu.BoardId);
                var board_version = BoardInfoWrapper.GetBoardVersion(boardInfoCpu.BoardId);
                // The two add-on checks only matter for the combo-board case inside the loop.
                var activeDigitalCamera = BoardInfoWrapper.IsAddonBoardPresent(boardInfoCpu.BoardId, boardInfoCpu.CpuId, BoardInfoAddonType.ExtendedC3_ActiveDigitalCam);
                var activeAnalogCamera = BoardInfoWrapper.IsAddonBoardPresent(boardInfoCpu.BoardId, boardInfoCpu.CpuId, BoardInfoAddonType.ExtendedC3_ActiveAnalogCam);

                VideoSensorType defaultBootSensor = VideoSensorType.none;
                if (board_type == BoardInfoBoardType.MIP_Single3G && BoardInfoWrapper.GetBoardVersion(boardInfoCpu.BoardId).Revision == 2)
                {
                    defaultBootSensor = VideoSensorType.ot2206;
                }

                // The full list is loaded once and reused for every input;
                // CreateVideoSensorInternal filters it by input id and sensor type.
                List<VideoSensorConfiguration> vscList = Configuration.RetrieveList<VideoSensorConfiguration>("VideoSensor");

                // The flag is a service field, so the highest stored unique id is pushed to
                // VideoSensorBase only on the first call; later calls skip the scan.
                if (!m_UpdatedSensorUniqueId)
                {
                    VideoSensorBase.UpdateMaxUniqueId(vscList.Max(x => x.GetUniqueIdInt()));
                    m_UpdatedSensorUniqueId = true;
                }

                for (int i = 0; successful && i < newInputs.Count; i++)
                {
                    bool isBootSensorDifferent = false;
                    var vi = newInputs[i] as VideoInput;
                    // Both out values are assigned by the call; when parsing fails the type falls
                    // back to none, and romVersion keeps whatever the call assigned.
                    if (!VideoSensorBase.ParseSensorType(vi, vi.HdSensor, vi.HdSensorValues, out defaultBootSensor, out int romVersion))
                    {
                        defaultBootSensor = VideoSensorType.none;
                        m_Logger.Log(TraceModule.VIDEOMGRAPI, TraceLevel.Verbose, "Sensor {0} not found in possible values, using none", vi.HdSensor);
                    }

                    // An input set to "SD" gets no sensor, because with type none
                    // CreateVideoSensorInternal returns null and no error is logged below.
                    // string.Compare here is case-sensitive, so "sd" does not take this branch.
                    if (string.Compare(vi.InputSelect, "SD") == 0)
                    {
                        defaultBootSensor = VideoSensorType.none;
                    }
                    else if (board_type == BoardInfoBoardType.MIP40m_Combo && 1 == vi.BoardInput && (activeDigitalCamera || activeAnalogCamera))
                    {
                        /* MIP40m-CO V2 we have SDI sensor detection enabled for first BTM, if MIP40m Combo is detected with VideoMezzanine and Hd camera connected,
                         * MIP40m CO continues to detect SD Analog camera Hence to protect VSM from upgrading to SD analog sensor, we set it to VideoSensorType.None */
                        defaultBootSensor = VideoSensorType.none;
                    }

                    // When boot detection found nothing, only the listed types count as a
                    // mismatch; any other selected type is still created as the boot sensor.
                    if (vi.BootDetectedSensor == VideoSensorType.none)
                    {
                        if ((defaultBootSensor == VideoSensorType.sony_fcb_ma130) || (defaultBootSensor == VideoSensorType.sony_fcb_ma132) || (defaultBootSensor == VideoSensorType.sony_fcb_ma133) || (defaultBootSensor == VideoSensorType.boson_320) || (defaultBootSensor == VideoSensorType.kt1080) || (defaultBootSensor == VideoSensorType.boson_640) || (defaultBootSensor == VideoSensorType.drs_tenum_640) || (defaultBootSensor == VideoSensorType.boson_640_plus) || (defaultBootSensor == VideoSensorType.alliedvision_alvium_1800c291) || (defaultBootSensor == VideoSensorType.drs_tenum_1280))
                        {
                            isBootSensorDifferent = true;
                            m_Logger.Log(TraceModule.VIDEOMGRAPI, TraceLevel.Verbose, "Sensor of type {0} selected, but detected {1}, showing only configuration", defaultBootSensor, vi.BootDetectedSensor);
                        }
                    }
                    else if (vi.BootDetectedSensor != defaultBootSensor)
                    {
                        // A detected ma132 is accepted for a selected ma130, ma132 or ma133, so
                        // those pairs are not a mismatch; any other difference is. Example:
                        // selected ma130 with detected ma132 gives no mismatch, while selected
                        // ma132 with detected ma130 does.
                        if (vi.BootDetectedSensor != VideoSensorType.sony_fcb_ma132 || (defaultBootSensor != VideoSensorType.sony_fcb_ma130 && defaultBootSensor != VideoSensorType.sony_fcb_ma132 && defaultBootSensor != VideoSensorType.sony_fcb_ma133))
                        {
                            isBootSensorDifferent = true;
                            m_Logger.Log(TraceModule.VIDEOMGRAPI, TraceLevel.Verbose, "Sensor of type {0} selected, but detected {1}, showing only configuration", defaultBootSensor, vi.BootDetectedSensor);
                        }
                    }

                    m_Logger.Log(TraceModule.VIDEOMGRAPI, TraceLevel.Verbose, "Creating sensor of type {0} from string {1}", defaultBootSensor.ToString(), vi.HdSensor);
                    // A mismatch passes IsBootSensor as false, which also keeps
                    // CreateVideoSensorInternal from replacing the type with the detected one.
                    var newSensor = CreateVideoSensorInternal(vscList, boardInfo, defaultBootSensor, romVersion, vi, !isBootSensorDifferent);
                    if (newSensor != null)
                    {
                        // SetVideoSensor is called only with a non-null sensor; an input whose
                        // sensor could not be built gets no call.
                        newInputs[i].Base.SetVideoSensor(newSensor);
                    }
                    else if (defaultBootSensor != VideoSensorType.none)
                    {
                        // An error is logged only when a real type was requested, because a null
                        // result for type none is expected.
                        m_Logger.Log(TraceModule.VIDEOMGRAPI, TraceLevel.Error, "VideoInputManagerService.CreateVideoSensor: Failed to create sensor for input " + vi.ComponentName);
                    }

                }

            }
            catch
            {
                // Any exception ends the whole pass, inputs not yet reached get no sensor, and the
                // exception is not logged here.
                successful = false;
            }
            return successful;
        }

        /// <summary>
        /// Maps a 1-based source index to the id of a default VideoSource record. On Arrow boards,
        /// 1, 2 and 3 give "-3", "-2" and "-1". On every other family, 1 and 2 share "-2" and 3
        /// gives "-1". Any other index, including 0, gives "-2".
        /// </summary>
        private string GetSourceDefaultId(BoardInfoBoardFamily family, uint sourceIdx)
        {
            string defaultId = "-2";

            if (BoardInfoBoardFamily.Arrow != family)
            {
                switch (sourceIdx)
                {
                    case 1:
                        {
                            defaultId = "-2";
                            break;
                        }
                    case 2:
                        {
                            defaultId = "-2";
                            break;
                        }
                    case 3:
                        {
                            defaultId = "-1";
                            break;
                        }
                }
            }
            else
            {
                switch (sourceIdx)
                {
                    case 1:
                        {
                            defaultId = "-3";
                            break;
                        }
                    case 2:
                        {
                            defaultId = "-2";
                            break;
                        }
                    case 3:
                        {
                            defaultId = "-1";
                            break;
                        }
                }
            }
            return defaultId;
        }

        /// <summary>
        /// Gives each input up to three video sources, indexes 1 to 3, from a stored record for
        /// that input and index or else from a default record chosen by GetSourceDefaultId. It
        /// returns false when anything throws. Exceptions inside the transaction leave it
        /// uncommitted; those before it, such as an empty newInputs, are caught by the outer
        /// handler.
        /// </summary>
        private bool CreateVideoSource(List<IVideoInput> newInputs)
        {
            // Used only to copy MulticastTTL onto sources built from a default record.
            var systemService = m_SvcMgr.GetService("SystemService") as Ion.Services.Core.SystemService;
            try
            {
                var type = BoardInfoWrapper.GetBoardType(newInputs[0].BoardId);
                var family = BoardInfoWrapper.GetBoardFamily(newInputs[0].BoardId);
                var version = BoardInfoWrapper.GetBoardVersion(newInputs[0].BoardId);

                var vscList = Configuration.RetrieveList<VideoSourceConfiguration>("VideoSource");

                // cache default source configurations by id
                var defaultSourcesMap = new Dictionary<string, VideoSourceConfiguration>();

                if (!m_UpdatedSourceUniqueId)
                {
                    VideoSourceBase.UpdateMaxUniqueId(vscList.Max(x => x.GetUniqueIdInt()));
                    m_UpdatedSourceUniqueId = true;
                }
                using (TransactionScope tx = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        for (int i = 0; i < newInputs.Count; i++)
                        {
                            var vi = newInputs[i];
                            uint sCount;

                            // Both branches set three, so every input gets indexes 1, 2 and 3
                            // unless the board check below skips some.
                            if (BoardInfoBoardFamily.Arrow != family)
                            {
                                sCount = 3;     // mip appliances always have 3 sources configured
                            }
                            else
                            {
                                sCount = 3;
                            }

                            for (uint sourceIdx = 0; sourceIdx < sCount; sourceIdx++)
                            {
                                IVideoSource videoSource = null;
                                // Source numbering is 1-based: loop index 0 becomes source 1,
                                // which is the index stored in VideoSourceIndex.
                                uint videoSourceIndex = (sourceIdx + 1);

                                var defaultInputMode = VideoInputModeEnum.Normal;

                                // In case not exported by subclass, default to VideoInputModeEnum.Normal
                                if (!Enum.TryParse<VideoInputModeEnum>(VideoInputMode, out defaultInputMode))
                                {
                                    defaultInputMode = VideoInputModeEnum.Normal;
                                }

                                // On MIP15m_Eco boards only source 1 is created; indexes 2 and 3
                                // are skipped for every input.
                                if (!((type == BoardInfoBoardType.MIP15m_Eco) && (videoSourceIndex != 1)))
                                {
                                    // Unlike the sensor lookup, this takes the first matching
                                    // record and applies no unique-id filter.
                                    var defaultConfig = vscList.Where(x => Convert.ToInt32(x["VideoInputUniqueId"]) == vi.Id && Convert.ToUInt32(x["VideoSourceIndex"]) == videoSourceIndex).FirstOrDefault();

                                    if (defaultConfig != null)
                                    {
                                        // Force updated configuration to new source instance
                                        VideoSource.ForceValues(defaultConfig, type, family, version);
                                        videoSource = new VideoSource(new VideoSourceBase(vi, defaultConfig), defaultInputMode);
                                    }

                                    if (videoSource == null)
                                    {
                                        // Check for cached default for given source type, new instance if not found
                                        var defaultSourceId = GetSourceDefaultId(family, videoSourceIndex);
                                        VideoSourceConfiguration defaultSource;
                                        // The cache lives for one call only, so each default id is
                                        // retrieved at most once per call. The same object is then
                                        // reused for every input and index that maps to that id.
                                        if (!defaultSourcesMap.TryGetValue(defaultSourceId, out defaultSource))
                                        {
                                            defaultSource = Configuration.Retrieve<VideoSourceConfiguration>(defaultSourceId, "VideoSource", false);
                                            defaultSourcesMap.Add(defaultSourceId, defaultSource);
                                        }

                                        // Called on every use, cache hits included, so the default
                                        // record is adjusted for the current input and index
                                        // before a VideoSourceBase is built from it.
                                        VideoSource.UpdateDefaultValues(defaultSource, type, m_ProductId, family, m_OemId, version, vi, videoSourceIndex);

                                        var dsc = new VideoSourceBase(defaultSource);
                                        // Default-based sources wrap two bases, one built from the
                                        // default record and one tying that to the input. Only
                                        // these sources get MulticastTTL from the system service.
                                        videoSource = new VideoSource(new VideoSourceBase(vi, dsc), defaultInputMode) { MulticastTTL = systemService.MulticastTTL };

                                        // An empty multicast address or a port of -1 is only
                                        // logged as a warning; the source is still initialized and
                                        // attached below.
                                        if (videoSource.MulticastIPAddress.Equals(string.Empty))
                                        {
                                            m_Logger.Log(TraceModule.VIDEOMGRAPI, TraceLevel.Warning, "No more multicast addresses available for video source {0}.", videoSource.Uri);
                                        }

                                        if (videoSource.MulticastPort == -1)
                                        {
                                            m_Logger.Log(TraceModule.VIDEOMGRAPI, TraceLevel.Warning, "No more multicast ports available for video source {0}.", videoSource.Uri);
                                        }
                                    }

                                    if (videoSource != null)
                                    {
                                        var boardVersion = BoardInfoWrapper.GetBoardVersion(videoSource.Base.ReferencedVideoInput().BoardId);
                                        // Initialize receives the source's stream manager stream
                                        // id before the source is added to its input.
                                        videoSource.Base.Initialize(videoSource.StreamManagerStreamId);
                                        vi.Base.AddVideoSource(videoSource);
                                    }
                                }
                            }
                        }
                        // Commits only after every input and index has been processed; a throw on
                        // any of them returns false with the transaction not completed.
                        tx.Complete();
                        return true;
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.VIDEOMGRAPI, e);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.VIDEOMGRAPI, e);
                return false;
            }
        }

        /// <summary>
        /// Gives each input four motion regions of interest with InternalId 0 to 3, from a stored
        /// record for that input and InternalId or else from the "-1" default record. It returns
        /// true without creating anything when the "video.motion" feature is not reported as true
        /// or the board is MIP15m_Eco. It returns false when the default record is missing or
        /// anything throws.
        /// </summary>
        private bool CreateVideoMotionRoi(List<IVideoInput> newInputs)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("video.motion") != true)
            {
                return true;
            }

            try
            {
                var type = BoardInfoWrapper.GetBoardType(newInputs[0].BoardId);
                if (BoardInfoBoardType.MIP15m_Eco == type)
                {
                    return true;
                }
                // Fixed count, so every input that reaches the loop gets exactly four regions.
                int maxRois = 4;
                // Checked before the loop, so a missing default fails the call without touching
                // any input.
                var defaultMotion = Configuration.Retrieve<VideoMotionRoiConfiguration>("-1", "VideoMotionRoi", false);
                if (defaultMotion == null)
                {
                    return false;
                }
                // One base object is built from the default and shared across all inputs and
                // indexes; its InternalId is overwritten before each use below.
                var defaultMotionBase = new VideoMotionRoiBase(defaultMotion);
                var vmrcList = Configuration.RetrieveList<VideoMotionRoiConfiguration>("VideoMotionRoi");

                // Same first-call-only pattern as for sensors and sources, driven by its own
                // service field.
                if (!m_UpdatedMotionUniqueId)
                {
                    VideoMotionRoiBase.UpdateMaxUniqueId(vmrcList.Max(x => x.GetUniqueIdInt()));
                    m_UpdatedMotionUniqueId = true;
                }

                using (TransactionScope tx = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        for (int i = 0; i < newInputs.Count; i++)
                        {
                            var vi = newInputs[i];

                            int index = 0;
                            for (index = 0; index < maxRois; index++)
                            {
                                VideoMotionRoi videoMotionRoi = null;
                                // Takes the first stored record whose VideoInputUniqueId and
                                // InternalId both match; InternalId here is the 0-based loop
                                // index.
                                var defaultConfig = vmrcList.Where(x => Convert.ToInt32(x["VideoInputUniqueId"]) == vi.Id && Convert.ToInt32(x["InternalId"]) == index).FirstOrDefault();
                                if (defaultConfig != null)
                                {
                                    videoMotionRoi = new VideoMotionRoi(new VideoMotionRoiBase(vi, defaultConfig));
                                }

                                //try to find default configuration
                                if (null == videoMotionRoi)
                                {
                                    // InternalId is set before VideoMotionRoiBase is constructed
                                    // from the shared default, so each fallback region is built
                                    // with its own index; for index 2 the region is built with
                                    // InternalId 2.
                                    defaultMotionBase.InternalId = index;
                                    var vmrc = new VideoMotionRoiBase(vi, defaultMotionBase);
                                    videoMotionRoi = new VideoMotionRoi(vmrc);
                                }

                                // if motion roi created, associate it to the input
                                if (null != videoMotionRoi)
                                {
                                    vi.Base.AddVideoMotionRoi(videoMotionRoi);
                                }
                            }
                        }
                        // Committed only after all four regions of every input are attached; a
                        // throw returns false with the transaction not completed.
                        tx.Complete();
                        return true;
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.VIDEOMGRAPI, e);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Catches failures raised before the transaction opens, such as an empty newInputs
                // where newInputs[0] throws.
                m_Logger.Log(TraceModule.VIDEOMGRAPI, e);
                return false;
            }
        }

    }
}
