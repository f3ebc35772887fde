/*
 * Handles plug-and-play, HDMI hot-plug, stall, configuration reset and external snapshot events
 * for the video inputs, and exposes configuration properties backed by m_Configuration whose
 * availability depends on the board. A packed plug-and-play payload enters OnPlugNPlayChange,
 * which cuts it into video, audio and description blocks and refires each block under its own
 * topic. The video and description handlers decode their block only for one board type and product
 * id pair. The maps m_VideoInputs and m_VideoPtzs are shared with the rest of the class, and the
 * list getters read m_VideoInputs under lock(this). The PTZ helpers look up the PTZ manager
 * lazily, and native settings are pushed through LibWrap calls.
 */
using Ion.Services.Core.Common;
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IBaseVideoInputManager, IEventSubscribers, IStatisticProviders, Ion.Services.Ports.Common.IImagingControl, IMediaProvider
    {
        /// <summary>
        /// Splits the payload using the status bit mask: 0x01 means a video block, 0x02 an audio
        /// block and 0x04 a description block. Present blocks appear in that order, each as one
        /// length byte followed by that many bytes. For example, status 0x05 with data {2,a,b,1,c}
        /// gives video {a,b} and description {c}, and audio is skipped. All parsing finishes before
        /// any event fires. If a length runs past the end, Array.Copy throws, the catch logs it and
        /// no sub-event is sent.
        /// </summary>
        [EventSubscriber("VideoInput/PlugNPlayChange")]
        public void OnPlugNPlayChange(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            try
            {
                // A null args, which happens when e is not an EventManagerArgs, or a missing
                // "status" or "data" key throws into the catch below, and the failure is only
                // logged.
                uint PlugNPlay_Status = Convert.ToUInt32(args.Args["status"]);
                byte[] data = (byte[])args.Args["data"];

                byte[] PlugNPlay_VideoData = null;
                byte[] PlugNPlay_AudioData = null;
                byte[] PlugNPlay_DescriptionData = null;

                int dataLen = data.Length;

                // index walks through data. Each present block advances it by one length byte plus
                // the block length, so the next block's length byte is read from the correct
                // offset.
                int index = 0;
                if ((PlugNPlay_Status & 0x01) == 0x01)
                {
                    // The length is a single unsigned byte, so one block holds at most 255 bytes,
                    // and a zero length yields an empty array that is still fired.
                    int videoDataLen = data[index];
                    ++index;
                    PlugNPlay_VideoData = new byte[videoDataLen];
                    Array.Copy(data, index, PlugNPlay_VideoData, 0, videoDataLen);
                    index += videoDataLen;
                }

                if ((PlugNPlay_Status & 0x02) == 0x02)
                {
                    int audioDataLen = data[index];
                    ++index;
                    PlugNPlay_AudioData = new byte[audioDataLen];
                    Array.Copy(data, index, PlugNPlay_AudioData, 0, audioDataLen);
                    index += audioDataLen;
                }

                if ((PlugNPlay_Status & 0x04) == 0x04)
                {
                    int descDataLen = data[index];
                    ++index;
                    PlugNPlay_DescriptionData = new byte[descDataLen];
                    Array.Copy(data, index, PlugNPlay_DescriptionData, 0, descDataLen);
                    index += descDataLen;
                }

                // Each block goes out as its own event, carrying the original Source and the same
                // sender string. Subscribers to one block type never receive the others. A null
                // sender throws at ToString and is caught below.
                if (PlugNPlay_VideoData != null)
                {
                    EventManagerArgs eventArg = new EventManagerArgs(args.Source);
                    eventArg.Args.Add("data", PlugNPlay_VideoData);
                    Ion.Framework.Core.EventManager.GetInstance().Fire(sender.ToString(), "VideoInput/PlugNPlayChangeVideo", eventArg);
                }

                if (PlugNPlay_AudioData != null)
                {
                    EventManagerArgs eventArg = new EventManagerArgs(args.Source);
                    eventArg.Args.Add("data", PlugNPlay_AudioData);
                    Ion.Framework.Core.EventManager.GetInstance().Fire(sender.ToString(), "VideoInput/PlugNPlayChangeAudio", eventArg);
                }

                if (PlugNPlay_DescriptionData != null)
                {
                    EventManagerArgs eventArg = new EventManagerArgs(args.Source);
                    eventArg.Args.Add("data", PlugNPlay_DescriptionData);
                    Ion.Framework.Core.EventManager.GetInstance().Fire(sender.ToString(), "VideoInput/PlugNPlayChangeDescription", eventArg);
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and swallowed, so the handler returns normally even for
                // a malformed payload.
                m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, exc);
            }
        }

        /// <summary>
        /// Handles the description block split out by OnPlugNPlayChange. It is only decoded on the
        /// double-camera Rennedor_Micro product; on other boards it is ignored.
        /// </summary>
        [EventSubscriber("VideoInput/PlugNPlayChangeDescription")]
        public void OnPlugNPlayDescChange(object sender, string topicName, EventArgs e)
        {
            // data is the block sliced out by OnPlugNPlayChange, without its leading length byte.
            byte[] data = (byte[])(e as EventManagerArgs).Args["data"];
            int dataLen = data.Length;
            int index = 0;

            if (m_BoardType == BoardInfoBoardType.Rennedor_Micro && m_ProductId == BoardInfoProductId.RENNEDOR_MICRO_DOUBLE_CAMERA)
            {
                // The expected layout is 26 (0x1A) bytes, read in this order: one version byte, 8
                // SD info bytes, 16 HD info bytes and one sdi mode byte. Any other size is logged
                // at info level and ignored.
                if (dataLen != 0x1A)
                {
                    m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_INFO, "Invalid VideoInput_PlugNPlayChangeDescription data size {0}", dataLen);
                    return;
                }

                StringBuilder sdInfo = new StringBuilder();
                StringBuilder hdInfo = new StringBuilder();

                // Each following byte is widened directly to a char, so the two info strings are
                // read as single-byte text. NUL padding is stripped only in the logged copy.
                int descVer = data[index]; ++index;

                //SD Video Info
                sdInfo.Append((char)data[index]); ++index;
                sdInfo.Append((char)data[index]); ++index;
                sdInfo.Append((char)data[index]); ++index;
                sdInfo.Append((char)data[index]); ++index;
                sdInfo.Append((char)data[index]); ++index;
                sdInfo.Append((char)data[index]); ++index;
                sdInfo.Append((char)data[index]); ++index;
                sdInfo.Append((char)data[index]); ++index;

                //HD Video Info
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                hdInfo.Append((char)data[index]); ++index;
                // This is the last byte, at offset 25. index is not advanced because nothing
                // follows it.
                int sdiMode = data[index];

                // The decoded values are only logged. Nothing in the service's state changes in
                // this handler.
                m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_INFO, "New HDMI Description ver {0}, sdi {1}, {2} {3}", descVer, sdiMode, sdInfo.ToString().Replace("\0", ""), hdInfo.ToString().Replace("\0", ""));
            }
        }

        /// <summary>
        /// Handles the video block split out by OnPlugNPlayChange; only decoded on the
        /// double-camera Rennedor_Micro product.
        /// </summary>
        [EventSubscriber("VideoInput/PlugNPlayChangeVideo")]
        public void OnPlugNPlayVideoChange(object sender, string topicName, EventArgs e)
        {
            byte[] data = (byte[])(e as EventManagerArgs).Args["data"];
            int dataLen = data.Length;
            int index = 0;

            if (m_BoardType == BoardInfoBoardType.Rennedor_Micro && m_ProductId == BoardInfoProductId.RENNEDOR_MICRO_DOUBLE_CAMERA)
            {
                // The expected layout is 14 bytes: six single-byte fields (version, color, raw,
                // sync, VIC, black), then four 16-bit window bounds.
                if (dataLen != 14)
                {
                    m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_INFO, "Invalid VideoInput_PlugNPlayChangeVideo data size {0}", dataLen);
                    return;
                }

                int videoVer = data[index]; ++index;
                int colorInfo = data[index]; ++index;
                int rawInfo = data[index]; ++index;
                int syncInfo = data[index]; ++index;
                int vicVal = data[index]; ++index;
                int blackInfo = data[index]; ++index;
                int hStart = data[index]; ++index;
                // Each bound is little-endian: the low byte comes first and the high byte is
                // shifted left by 8. For example, bytes 0x80 and 0x07 give 0x0780 = 1920.
                hStart = hStart | (data[index] << 8); ++index;
                int hEnd = data[index]; ++index;
                hEnd = hEnd | (data[index] << 8); ++index;
                int vStart = data[index]; ++index;
                vStart = vStart | (data[index] << 8); ++index;
                int vEnd = data[index]; ++index;
                vEnd = vEnd | (data[index] << 8);

                // The color space is bits 5 and 6 of the color byte. 0x40 gives (0x40 & 0x60) >> 5
                // = 2, 0x20 gives 1, and 0x1F gives 0. The value is cached in m_ColorSpace and
                // sent for input 0 of the local board and cpu before the logging.
                int newColorSpace = (colorInfo & 0x60) >> 5;
                m_ColorSpace = newColorSpace;
                BoardInfoBoardCpuInfo boardInfo = BoardInfoWrapper.GetLocalCpuId();
                LibWrap.VideoInputManagerSetColorSpace(boardInfo.BoardId, boardInfo.CpuId, 0, newColorSpace);
                m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_INFO, "New HDMI Video ver {0}, info {1:X2} {2:X2} {3:X2} {4:X2}, VIC {5}", videoVer, colorInfo, rawInfo, syncInfo, blackInfo, vicVal);
                m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_INFO, "\t Start {0},{1} End {2},{3}", hStart, vStart, hEnd, vEnd);
            }
        }

        /// <summary>
        /// Reads the board and cpu ids from the sender string. The string is split on '/', and in
        /// each of the first two parts the text after the first '_' is parsed as an integer, so a
        /// sender such as "b_2/c_0" yields board 2 and cpu 0. A sender without that shape throws
        /// from the array indexing or from Int32.Parse, and this handler has no catch.
        /// </summary>
        [EventSubscriber("VideoInput/HdmiHpdChange")]
        public void OnHdmiHpdChange(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            // The state must be a boxed int. The unboxing cast throws for any other boxed type,
            // including long or string.
            int newHpdState = (int)args.Args["state"];
            string[] subStrings = Convert.ToString(sender).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            int boardId = Int32.Parse(subStrings[0].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
            int cpuId = Int32.Parse(subStrings[1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);

            // The check of m_HdmiEdidSent and the store into m_HdmiHpdState happen under
            // lock(this), the same lock the input list getters below take.
            lock (this)
            {
                m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_INFO, "OnHdmiHpdChange {0} {1}", m_HdmiEdidSent, newHpdState);
                // Until the EDID has been sent, the new state is only recorded. Once it has been
                // sent, input 0's color space is reset to 0 first, and then the hot-plug state is
                // changed on the parsed board and cpu.
                if (m_HdmiEdidSent)
                {
                    LibWrap.VideoInputManagerSetColorSpace((BoardInfoBoard)boardId, (BoardInfoCpu)cpuId, 0, 0);
                    LibWrap.VideoInputManagerChangeHpdState((BoardInfoBoard)boardId, (BoardInfoCpu)cpuId, 0, newHpdState);
                }
                // The state is stored in both cases, so the latest value is kept even while the
                // native calls are skipped.
                m_HdmiHpdState = newHpdState;
            }
        }

        /// <summary>
        /// Acts only on temperature conditions whose args report no overheat. In that case every
        /// video input is asked to recompute its optimal managed attributes. Overheat reports and
        /// other condition types change nothing, and the old and new condition values are not read.
        /// Cast requires every entry in m_VideoInputs to implement IManagedVideoAttribute,
        /// otherwise the enumeration throws InvalidCastException.
        /// </summary>
        public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            if (type == HealthConditionType.Temperature)
            {
                if (!Convert.ToBoolean(args["overheat"]))
                {
                    foreach (IManagedVideoAttribute managedVideo in m_VideoInputs.Values.Cast<IManagedVideoAttribute>())
                    {
                        managedVideo.ComputeOptimalManagedVideoAttributes();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the stalled flag onto this service's health entry. "on", compared
        /// case-insensitively, marks the entry degraded and adds video_stalled. Any other value
        /// marks it healthy and removes that code. A null flag converts to an empty string, so it
        /// counts as not stalled.
        /// </summary>
        [EventSubscriber("VideoInput/VideoStalled")]
        public void OnVideoStalled(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            if (string.Compare("on", Convert.ToString(args.Args["stalled"]), true) == 0)
            {
                Ion.Framework.Core.HealthCheckManager.GetInstance()[this.Description.Identifier] = Ion.Framework.HealthCheckState.degraded;
                Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.video_stalled);
            }
            else
            {
                Ion.Framework.Core.HealthCheckManager.GetInstance()[this.Description.Identifier] = Ion.Framework.HealthCheckState.healthy;
                Ion.Framework.Core.HealthCheckManager.GetInstance().RemoveErrorCode(this.Description.Identifier, HealthCheckErrorCode.video_stalled);
            }
        }

        [EventSubscriber("System/ResetConfigurationInitiated")]
        public void OnResetConfiguration(object sender, string topicName, EventArgs e)
        {
            // The reset is forwarded to every video input with the same sender, topic and args.
            foreach (IVideoInput videoInput in m_VideoInputs.Values)
            {
                videoInput.OnResetConfiguration(sender, topicName, e);
            }
        }

        /// <summary>
        /// Event handler which specifically handles the triggering of snapshots using external triggers
        /// only. Regular request/trigger reception cases are not handled by here.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="topicName">Topic on which the event was fired.</param>
        /// <param name="e">Additional data associated with the event.</param>
        [EventSubscriber("System/SnapshotExternalTriggerReceived")]
        private void OnSnapshotExternalTriggerReceived(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            string captureMode = Convert.ToString(args.Args["capturemode"]);
            // "individual" passes the event's videoinput name straight through. "synchronized"
            // builds "videoinput_" plus each input's id, so input 3 gives "videoinput_3". Both
            // branches request the "mjpeg" filter with the flag true. The comparison is
            // case-sensitive, so "Individual" falls through to the logged else branch.
            if (captureMode == "individual")
            {
                string videoInput = Convert.ToString(args.Args["videoinput"]);
                TriggerBrightnessFilter(videoInput, "mjpeg", true);
            }
            else if (captureMode == "synchronized")
            {
                foreach (IVideoInput vin in m_VideoInputs.Values)
                {
                    TriggerBrightnessFilter("videoinput_" + vin.VideoInputId, "mjpeg", true);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_NOTICE, "OnSnapshotExternalTriggerReceived: Invalid capture mode " + captureMode);
            }
        }

        /// <summary>
        /// Gets the list of video input interfaces.
        /// </summary>
        /// <value>List of video input interfaces</value>
        public List<IVideoInput> VideoInputList
        {
            get
            {
                // The values are copied into a new list under lock(this). Callers can enumerate or
                // change the returned list without holding the lock and without touching
                // m_VideoInputs.
                List<IVideoInput> result = new List<IVideoInput>();
                lock (this)
                {
                    foreach (IVideoInput vin in m_VideoInputs.Values)
                    {
                        result.Add(vin);
                    }
                }
                return result;
            }
        }

        public List<string> VideoInputNameList
        {
            get
            {
                // Uses the same snapshot pattern as VideoInputList, with each input's ToString as
                // its name, in the map's enumeration order.
                List<string> result = new List<string>();
                lock (this)
                {
                    foreach (IVideoInput vin in m_VideoInputs.Values)
                    {
                        result.Add(vin.ToString());
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Selected video input mode.
        /// </summary>
        /// <value>Current video input mode.</value>
        [Property(ComponentAttributeName = "#.videoinputmode", ReadAccess = IonRole.User, IsRebootRequired = true, IsPublic = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", PossibleValues = "VideoInputModePossibleValues", IsPossibleValuesDynamic = true)]
        public string VideoInputMode
        {
            get 
            {
                return Convert.ToString(m_Configuration["VideoInputMode"]);
            }
            set 
            {
                // Values not in the board's list are dropped silently. When the list is null, as
                // on boards other than Rennedor_Micro_Dual, Split throws.
                bool validValue = Array.Exists(VideoInputModePossibleValues.Split(','), delegate(string element) { return element == value; });
                // The match is exact and case-sensitive, so "normal" is rejected. The property is
                // marked IsRebootRequired, but this setter only stores the value.
                if (validValue)
                {
                    m_Configuration["VideoInputMode"] = value;
                }
            }
        }

        public string VideoInputModePossibleValues
        {
            get
            {
                BoardInfoBoardType myBoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardLocal);

                string videoInputModePossibleValues = null;

                // Nothing is cached. Each read queries the board type, the local cpu's image
                // version and the feature check again.
                IonVersion boardVersion = new IonVersion(BoardInfoWrapper.GetImageVersion(BoardInfoWrapper.GetLocalCpuId()));

                // Only Rennedor_Micro_Dual has modes: subrevision 1 allows side-by-side, plus
                // dewarping when that feature is supported; subrevision 2 allows only Normal.
                // Other boards and subrevisions get null.
                if (myBoardType == BoardInfoBoardType.Rennedor_Micro_Dual)
                {
                    if (boardVersion.Subrevision == 1)
                    {
                        videoInputModePossibleValues = "Normal,SideBySideCamera";
                        if (ProductManager.GetInstance().IsFeatureSupported("video.modes.InCameraDewarping") == true)
                        {
                            videoInputModePossibleValues += ",InCameraDewarping";
                        }
                    }
                    else if (boardVersion.Subrevision == 2)
                    {
                        videoInputModePossibleValues = "Normal";
                    }
                }

                return videoInputModePossibleValues;
            }
        }

        /// <summary>
        /// True only for the same board type that gets a mode list above, whatever its subrevision.
        /// </summary>
        public bool IsVideoInputModeAvailable()
        {
            BoardInfoBoardType myBoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardLocal);
            if (myBoardType == BoardInfoBoardType.Rennedor_Micro_Dual)
            {
                return true;
            }
            return false;
        }

        [Property(ComponentAttributeName = "#.imgtypeselectionbysensor", PossibleValues = "ImgTypeSelectionBySensorValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "EnableImgVariantSelection", IsRebootRequired = true, ExportOrder = 1)]
        public string ImgTypeSelectionBySensor
        {
            get
            {
                // An empty cache is filled on first read from the desired variant version. If that
                // call also returns an empty string, the cache stays empty and the lookup runs
                // again on the next read.
                if (m_ImgTypeSelectionSensor.Length == 0)
                {
                    m_ImgTypeSelectionSensor = VideoInput.GetSensorTypeFromDesiredVariantVersion();
                }
                return m_ImgTypeSelectionSensor;
            }
            set
            {
                // Split(',') with == gives an exact, case-sensitive match, so on boards that offer
                // only "None" only "None" is accepted. The cache stores whatever
                // SetDesiredVariantVersion returns, not value itself.
                if (ImgTypeSelectionBySensorValues.Split(',').Any(x => x == value))
                {
                    m_ImgTypeSelectionSensor = VideoInput.SetDesiredVariantVersion(value);
                }
                else
                {
                    // A rejected value is logged as an error, and the cached selection is left
                    // unchanged.
                    IonLogger.GetInstance().Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_ERROR, "VideoInputManagerService::ImgTypeSelectionBySensor: Invalid selection=[{0}]", value);
                }
            }
        }
        public string ImgTypeSelectionBySensorValues
        {
            get 
            {
                // Boards other than Rennedor_Micro_Dual offer only "None".
                string imgTypeSelectionBySensorValues = "None";
                if (m_BoardType == BoardInfoBoardType.Rennedor_Micro_Dual)
                {
                    // On that board the options come from m_ImgTypeSelectionOptions. The setter
                    // above splits this string, so it has to be a comma-separated list.
                    imgTypeSelectionBySensorValues = m_ImgTypeSelectionOptions;
                }
                return imgTypeSelectionBySensorValues;
            }
        }

        /// <summary>
        /// Named by IsAttributeActiveProperty on ImgTypeSelectionBySensor. Returns true only for
        /// the board type that gets the option list above.
        /// </summary>
        private bool EnableImgVariantSelection()
        {
            if (m_BoardType == BoardInfoBoardType.Rennedor_Micro_Dual)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps each of the three VideoInputModeEnum values one-to-one to an RPC creation mode. Any
        /// other value is logged as a warning and falls back to NORMAL, so callers always get a
        /// defined mode.
        /// </summary>
        public static MediaProviderRpcInputCreationMode ConvertVideoInputToRpc(VideoInputModeEnum inputMode)
        {
            MediaProviderRpcInputCreationMode rpcInputMode;
            switch (inputMode)
            {
                case VideoInputModeEnum.Normal:
                    rpcInputMode = MediaProviderRpcInputCreationMode.NORMAL;
                    break;
                case VideoInputModeEnum.SideBySideCamera:
                    rpcInputMode = MediaProviderRpcInputCreationMode.RENNEDOR_MICRO_DOUBLE_CAMERA_SIDE_BY_SIDE;
                    break;
                case VideoInputModeEnum.InCameraDewarping:
                    rpcInputMode = MediaProviderRpcInputCreationMode.RENNEDOR_MICRO_DOUBLE_CAMERA_IMMEPRIVAREN_PLUGIN;
                    break;
                default:
                    IonLogger.GetInstance().Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_WARNING,
                        $"VideoInputManagerService::ConvertVideoInputToRpc: Could not find a conversion for enum {inputMode}");
                    // Set the rpc input object to normal can't find the conversion.
                    rpcInputMode = MediaProviderRpcInputCreationMode.NORMAL;
                    break;
            }

            return rpcInputMode;
        }

        [Property(ComponentAttributeName = "#.count", ReadAccess = IonRole.User, IsPublic = false, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public int Count
        {
            get
            {
                // Counts the enabled inputs on the caller's board. The board id comes from the
                // call context's "tid" entry read as IListenerBindingInfo, and is 0 when that
                // entry is absent. For example, with inputs on boards 0, 0 and 1 and one board-0
                // input disabled, a call without "tid" returns 1.
                int count = 0;
                int boardId = 0;
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    boardId = (AltetixCallContext.GetInstance()["tid"] as Ion.Framework.IListenerBindingInfo).BoardId;
                }
                foreach (IVideoInput videoInput in m_VideoInputs.Values)
                {
                    if (videoInput.BoardId == boardId && videoInput.Enabled)
                    {
                        ++count;
                    }
                }
                return count;
            }
        }

        [Property(ComponentAttributeName = "#.changeanalogformatsupported", ReadAccess = IonRole.User, IsPublic = false, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool ChangeAnalogFormatSupported
        {
            get
            {
                // Returns false only when the caller is bound to the web server listener and the
                // local board is one of the three listed types or is mobile. Calls without a "tid"
                // entry, or from other module providers, always get true.
                bool isMobile = BoardInfoWrapper.IsMobile();

                if (AltetixCallContext.GetInstance()["tid"] != null &&
                    (AltetixCallContext.GetInstance()["tid"] as IListenerBindingInfo).ModuleProvider == Ion.Framework.ListenerModuleProvider.WebServer)
                {
                    if ((m_BoardType == BoardInfoBoardType.Exceed ||
                         m_BoardType == BoardInfoBoardType.Alpha ||
                         m_BoardType == BoardInfoBoardType.Piranha) | isMobile)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public string VideoStandard
        {
            get 
            {
                return Convert.ToString(m_Configuration["VideoStandard"]);
            }
            set 
            {
                // Only the exact strings "NTSC" and "PAL" are stored. Any other value, including
                // lowercase forms, is dropped without logging.
                List<string> enumValues = new List<string> { "NTSC", "PAL" };
                if (enumValues.Contains(value))
                {
                    m_Configuration["VideoStandard"] = value;
                }
            }
        }

        [Property(ComponentAttributeName = "#.useonlyoneinput", ReadAccess = IonRole.User, IsAttributeActiveProperty = "IsActiveUseOnlyOneInput", HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool UseOnlyOneInput
        {
            get 
            {
                return Convert.ToBoolean(m_Configuration["UseOnlyOneInput"]);
            }
            set 
            {
                // The value is only stored. Unlike DisableVideoWatchdog, nothing is pushed to the
                // native layer here.
                m_Configuration["UseOnlyOneInput"] = value;
            }
        }
        /// <summary>
        /// Named by IsAttributeActiveProperty on UseOnlyOneInput. True for a single board type
        /// only.
        /// </summary>
        private bool IsActiveUseOnlyOneInput()
        {
            bool supported = false;
            if (m_BoardType == BoardInfoBoardType.Alpha)
            {
                supported = true;
            }
            return supported;
        }

        [Property(ComponentAttributeName = "#.hdmispecialmode", ReadAccess = IonRole.User, IsAttributeActiveProperty = "IsActiveHdmiSpecialMode", HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool HdmiSpecialMode
        {
            get 
            {
                return Convert.ToBoolean(m_Configuration["HdmiSpecialMode"]);
            }
            set 
            {
                m_Configuration["HdmiSpecialMode"] = value;
            }
        }
        /// <summary>
        /// Named by IsAttributeActiveProperty on HdmiSpecialMode. True for that board type with any
        /// product id, which is a wider check than the plug-and-play decoders use, since they also
        /// require the double-camera product id.
        /// </summary>
        private bool IsActiveHdmiSpecialMode()
        {
            bool supported = false;
            if (m_BoardType == BoardInfoBoardType.Rennedor_Micro)
            {
                supported = true;
            }
            return supported;
        }

        /// <summary>
        /// Published under the system HTTP service and the SystemService name, but stored in this
        /// service's m_Configuration.
        /// </summary>
        [Property(ComponentAttributeName = "#.resolutionthrottling", ReadAccess = IonRole.User, WriteAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService")]
        public bool ResolutionThrottling
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["ResolutionThrottling"]);
            }
            set
            {
                m_Configuration["ResolutionThrottling"] = value;
            }
        }

        /// <summary>
        /// True only for the checked board family when the emulator setting is off.
        /// </summary>
        private bool ResolutionThrottlingAvailable()
        {
            bool supported = false;
            if (m_BoardFamily == BoardInfoBoardFamily.Narada && !ConfigurationSettings.GetInstance().IsEmulator)
            {
                supported = true;
            }
            return supported;
        }

        [Property(ComponentAttributeName = "#.disablewatchdog", ReadAccess = IonRole.User, IsAttributeActiveProperty = "IsActiveDisableVideoWatchdog", HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool DisableVideoWatchdog
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["DisableVideoWatchdog"]);
            }
            set
            {
                // The value is stored first and then sent to the native video input manager. If
                // that call fails, UpdateDisableWatchdog logs the exception and the stored value
                // stays.
                m_Configuration["DisableVideoWatchdog"] = value;
                UpdateDisableWatchdog(value);
            }
        }
        private bool IsActiveDisableVideoWatchdog()
        {
            bool supported = false;
            // The variant is bits 3 and 4 of the board subrevision. Subrevision 0x10 gives (16 >>
            // 3) & 3 = 2 and is supported, 0x18 gives 3 and is not, and 0x07 gives 0 and is not.
            // The result is also gated on one board type.
            int variant = (m_BoardVersion.Subrevision >> 3) & 0x03;
            if (m_BoardType == BoardInfoBoardType.Ntsc)
            {
                if (variant == 1 || variant == 2)
                {
                    supported = true;
                }
            }
            return supported;
        }

        [Property(ComponentAttributeName = "#.delayedlockprocessing", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool DelayedLockProcessing
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["DelayedLockProcessing"]);
            }
            set
            {
                m_Configuration["DelayedLockProcessing"] = value;
                // Turning the delay off zeroes ChangeTicks on every pending lock update, then
                // restarts the timer with true, all under m_LockStateUpdateLock, the lock that
                // guards m_InProgressLockState here. Turning it on only stores the flag.
                if (value == false)
                {
                    // If we are turning off the lock delay, restart all in progress processing
                    lock (m_LockStateUpdateLock)
                    {
                        if (m_InProgressLockState.Count > 0)
                        {
                            foreach (LockStateUpdate updateTimes in m_InProgressLockState.Values)
                            {
                                updateTimes.ChangeTicks = 0;
                            }
                        }
                        // The timer is restarted even when no updates are pending.
                        RestartLockUpdateTimer(true);
                    }
                }
            }
        }
        /// <summary>
        /// True only for one board type and product id pair.
        /// </summary>
        private bool IsActiveDelayedLockProcessing()
        {
            bool supported = false;
            if (m_BoardType == BoardInfoBoardType.Ntsc && m_ProductId == BoardInfoProductId.NTSC_NTSC_500)
            {
                supported = true;
            }
            return supported;
        }

        private void PtzUpdateForReason(Func<IVideoPtz, bool> Reason, Action<IVideoPtz> PztUpdateAction)
        {
            // Runs the action on each PTZ in m_VideoPtzs, in list order, for which the predicate
            // returns true. The predicate is evaluated once per entry.
            m_VideoPtzs.ForEach(x => { if (Reason(x)) { PztUpdateAction(x); } });
        }

        private void RegisterPtzVideoInput(IVideoPtz videoPtz)
        {
            // The PTZ manager is looked up on first use and cached. If the service is not found,
            // the field stays null and the lookup is tried again on the next call.
            if (m_PtzManager == null)
            {
                m_PtzManager = m_SvcMgr.GetService("PtzManager") as Ion.Services.Ports.Common.IPtzManager;
            }
            if (videoPtz != null)
            {
                // Is our associated VIN attached to us
                bool inputAttachedToVideoPtz = videoPtz.Base.ReferencedVideoInput().Base.VideoPtzList.Contains(videoPtz);
                if (m_PtzManager != null && videoPtz.Enabled && inputAttachedToVideoPtz == true)
                {
                    m_PtzManager.Register(videoPtz);
                }
                else
                {
                    m_PtzManager?.Unregister(videoPtz);
                }
            }
        }

        /// <summary>
        /// Unlike registration, this skips the enabled and attachment checks and unregisters
        /// whenever a manager is available. A null PTZ or a missing manager does nothing.
        /// </summary>
        private void UnregisterPtzVideoInput(IVideoPtz videoPtz)
        {
            if (m_PtzManager == null)
            {
                m_PtzManager = m_SvcMgr.GetService("PtzManager") as Ion.Services.Ports.Common.IPtzManager;
            }
            if (videoPtz != null && m_PtzManager != null)
            {
                m_PtzManager.Unregister(videoPtz);
            }
        }

        /// <summary>
        /// Resolves the manager in the same lazy way, then has it apply its preset-limit override
        /// to the given PTZ. A null PTZ is skipped.
        /// </summary>
        private void OverrideMaximumNumberOfProgrammablePresets(IVideoPtz videoPtz)
        {
            if (m_PtzManager == null)
            {
                m_PtzManager = m_SvcMgr.GetService("PtzManager") as Ion.Services.Ports.Common.IPtzManager;
            }
            if (videoPtz != null)
            {
                m_PtzManager.OverrideMaximumNumberOfProgrammablePresets(videoPtz);
            }
        }

        /// <summary>
        /// Sends one configure entry to the native video input manager on the local board, cpu 0.
        /// The key is the disable-watchdog config id, and the value is 1 when disabled and 0
        /// otherwise.
        /// </summary>
        private void UpdateDisableWatchdog(bool disabled)
        {
            IntPtr streamIn = IntPtr.Zero;
            IntPtr streamOut = IntPtr.Zero;

            try
            {
                VariantList vararg = new VariantList();
                VariantList retVal = new VariantList();
                vararg.Insert(disabled == true ? (uint)1 : (uint)0, (uint)MediaProviderRpcVimConfig_t.MEDIA_RPC_VIM_CONFIG_DISABLE_WATCHDOG);
                // SerializeToUnmanaged allocates streamIn, and the native call may fill streamOut.
                // Both handles start as IntPtr.Zero, so the finally block frees only what was
                // actually allocated, whether or not a step threw.
                vararg.SerializeToUnmanaged(out streamIn);
                LibWrap.VideoInputManagerServiceConfigure(BoardInfoBoard.BoardLocal, BoardInfoCpu.Cpu0, streamIn, ref streamOut);
            }
            catch
            {
                // Any failure is logged at info level and swallowed, and the caller is not told
                // about it.
                m_Logger.Log(TraceModule.MOD_VIDEO_INPUT, TraceLevel.LEVEL_INFO, "UpdateDisableWatchdog exception");
            }
            finally
            {
                if (streamIn != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(streamIn);
                }

                if (streamOut != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(streamOut);
                }
            }
        }

        /// <summary>
        /// Pushes the Standard setting once per board, then the Resolution setting of each source
        /// whose board can change standard on the fly, all under m_StandardChangeLock.
        /// </summary>
        private void ChangeVideoStandard()
        {
            PropertyNameList standard = new PropertyNameList("Standard");
            PropertyNameList resolution = new PropertyNameList("Resolution");

            List<int> lBoardsToSet = new List<int>();

            lock (m_StandardChangeLock)
            {
                foreach (IVideoInput vin in m_VideoInputs.Values)
                {
                    // The first internal input found on each board carries the setting, skipping
                    // inputs in m_VinDoNotChangeStandard. A skipped input does not claim its
                    // board, so another input on the same board can still be chosen. For example,
                    // with internal inputs A and B on board 0 and C on board 1, and A excluded,
                    // the setting goes to B and C.
                    if (vin.IsInternal && !lBoardsToSet.Contains(vin.BoardId) && !m_VinDoNotChangeStandard.Contains(vin))
                    {
                        vin.SetConfigToDestination(standard);
                        lBoardsToSet.Add(vin.BoardId);
                    }
                }

                foreach (IVideoSource source in m_VideoSources)
                {
                    // Sources are checked independently of the first loop, so a board whose
                    // standard was not pushed can still have its sources' resolution pushed.
                    IVideoInput vin = source.Base.ReferencedVideoInput();
                    if (vin.IsInternal && BoardInfoWrapper.BoardSupportsOnTheFlyStandardChange((BoardInfoBoard)vin.BoardId))
                    {
                        source.SetConfigToDestination(resolution);
                    }
                }
            }
        }

        //
        //	SortProperties
        //	Iterates over the given properties, and builds a dictionary of
        //	properties sorted by component & instance. Manager properties are
        //	returned separately.
        //
        private SortedPropList SortProperties(List<Ion.Framework.Service.PropertyDescription> properties, out List<Ion.Framework.Service.PropertyDescription> managerProperties)
        {
            SortedPropList propertyList = new SortedPropList();

            // managerProperties stays null, not empty, when no manager property is found, so
            // callers must check for null.
            managerProperties = null;
            foreach (PropertyDescription pd in properties)
            {
                // The three prefixes videoinputmanager, encoderprofile and inputhwctrl_ are
                // checked in that order before any lookup. Matching properties go to
                // managerProperties without being resolved to an input.
                if (pd.AlternateName.StartsWith("videoinputmanager"))
                {
                    if (managerProperties == null)
                    {
                        managerProperties = new List<PropertyDescription>();
                    }
                    managerProperties.Add(pd);
                    continue;
                }

                if(pd.AlternateName.StartsWith("encoderprofile"))
                {
                    if (managerProperties == null)
                    {
                        managerProperties = new List<PropertyDescription>();
                    }
                    managerProperties.Add(pd);
                    continue;
                }

                if (pd.AlternateName.StartsWith("inputhwctrl_"))
                {
                    if (managerProperties == null)
                    {
                        managerProperties = new List<PropertyDescription>();
                    }
                    managerProperties.Add(pd);
                    continue;
                }

                // Every other property is resolved by its alternate name. Those with no VIInstance
                // are dropped from both outputs.
                VideoInputObjects vo = GetVideoInputObjects(pd.AlternateName);
                if (vo.VIInstance != null)
                {
                    Dictionary<string, MediaObjects> instances = null;
                    // Grouping has two levels: first by the input instance Id, then by
                    // InstanceName within it.
                    if (propertyList.ContainsKey(vo.VIInstance.Id) == false)
                    {
                        instances = new Dictionary<string, MediaObjects>();
                        propertyList[vo.VIInstance.Id] = instances;
                    }
                    else
                    {
                        instances = propertyList[vo.VIInstance.Id];
                    }

                    VideoInputObjects voInstance = null;

                    // The first VideoInputObjects seen for an instance name is kept as the holder,
                    // and later matches only add their descriptor to it, so the properties of one
                    // instance end up in one object. The as cast gives null if a different
                    // MediaObjects type is stored under that name.
                    if (instances.ContainsKey(vo.InstanceName))
                    {
                        voInstance = instances[vo.InstanceName] as VideoInputObjects;
                    }
                    else
                    {
                        voInstance = vo;
                        instances[vo.InstanceName] = voInstance;
                    }

                    voInstance.AddPropDesc(pd);
                }
            }
            return (propertyList);
        }
    }
}
