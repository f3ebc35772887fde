/*
 * Removes video inputs when a board goes away and keeps point-to-point video connections in step
 * with their source inputs, regenerating stream ids and starting, stopping or restarting streams.
 * It resolves slash- or dot-separated property names to a video input or to one of its
 * sub-objects, and uses that lookup to assign each property its owner. A periodic timer pings
 * detected sensors, refreshes the alive state of every input and then reschedules itself. The EDID
 * methods build an EDID structure from local board data, write it to bytes and pass it to the
 * native layer, then re-push the hot-plug state under a lock. The last methods start and stop a
 * pool thread for zoom sending on board types other than three excluded ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Framework.Point_to_Point;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Video.Edid;
using Constants = Ion.Services.Media.Video.Edid.Constants;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IBaseVideoInputManager, IEventSubscribers, IStatisticProviders, IImagingControl, IMediaProvider
    {
        /// <summary>
        /// context is unboxed to BoardInfoBoard, so anything else raises InvalidCastException. With
        /// deleted false, inputs keep their sources and only get the unregister event; with deleted
        /// true, sources and inputs are also removed first.
        /// </summary>
        private void RemoveVideo(object context, bool deleted)
        {
            BoardInfoBoard board = (BoardInfoBoard)context;

            // Runs before any input is touched, so each connection can still read its VideoInput's
            // board, sources and index while it is updated with the removal reason.
            UpdateP2PConnections(board, P2PUpdateReason.INPUT_AUDIO_VIDEO_REMOVED);

            Dictionary<string, IVideoInput>.Enumerator inputsIt = m_VideoInputs.GetEnumerator();
            while (inputsIt.MoveNext())
            {
                IVideoInput input = inputsIt.Current.Value;
                // BOARDINFO_BOARD_ALL matches every input regardless of its BoardId.
                if (input.BoardId == (int)board || board == BoardInfoBoard.BOARDINFO_BOARD_ALL)
                {
                    if (deleted)
                    {
                        // Each source is removed before its owning input.
                        foreach (IVideoSource source in input.VideoSourceList)
                            source.Remove();
                        input.Remove();
                    }

                    // The event fires whether or not the input was deleted; the "delete" argument
                    // tells subscribers which case applies.
                    EventManagerArgs eventArgs = new EventManagerArgs(input.ToString());
                    eventArgs.Args.Add("videoinput", input);
                    eventArgs.Args.Add("delete", deleted);
                    EventManager.GetInstance().Fire(this, "VideoInput/UnregisterVideoSource", eventArgs);
                }
            }
            // Runs after the loop, once every matching input has been processed and announced.
            RemoveVideoInput(board);
        }

        /// <summary>
        /// For each connection on the board (or on all boards), this recomputes the media type and
        /// StreamId from the source the connection points at. It then asks the P2P manager how the
        /// change affects the connection. A positive status starts a stream, a negative one
        /// releases the old stream, and zero restarts an enabled stream whose source index moved.
        /// Exceptions thrown for a bad source type or media type are not caught here, so they end
        /// the whole pass.
        /// </summary>
        public void UpdateP2PConnections(BoardInfoBoard boardId, P2PUpdateReason reason)
        {
            IP2PConnectionManager manager = P2PConnectionManager.GetInstance();
            ILedManager ledMan = LedManager.GetInstance();
            // Cast is lazy and throws InvalidCastException on the first element that is not a
            // P2PVideoInputConnection.
            var p2pVideoConnections = m_P2PVideoConnections.Cast<P2PVideoInputConnection>();
            foreach (P2PVideoInputConnection connection in p2pVideoConnections)
            {
                if (connection.VideoInput.BoardId == (int)boardId || boardId == BoardInfoBoard.BOARDINFO_BOARD_ALL)
                {
                    uint srcStreamIndex;
                    StreamIdGeneratorVideoCompression svgStreamCompression;
                    var videoInputSource = connection.VideoInput.VideoSourceList;
                    VideoSourceType videoSourceType = VideoSourceType.VIDEOSOURCE_SVGSTREAM_INDEX;

                    // Taken from the StreamId the connection had before this update, and made
                    // 1-based like SrcVideoSourceIndex so the two can be compared. For example, an
                    // old StreamId whose source index is 0 gives srcStreamIndex 1.
                    srcStreamIndex = StreamIdGenerator.GetVideoSourceIndex(connection.StreamId) + 1;
                    svgStreamCompression = StreamIdGeneratorVideoCompression.YUV;

                    // Only the first source whose index equals SrcVideoSourceIndex is used. If
                    // none matches, StreamMediaType keeps the value it had before this call, and
                    // the compression stays YUV.
                    foreach (IVideoSource videoSource in videoInputSource)
                    {
                        if (videoSource.VideoSourceIndex == connection.SrcVideoSourceIndex)
                        {
                            videoSourceType = videoSource.VideoSourceType;

                            switch (videoSourceType)
                            {
                                case VideoSourceType.VIDEOSOURCE_HDMIIN_INDEX:
                                    connection.StreamMediaType = MediaBufferMediaType.MEDIA_TYPE_RAW_UNCOMPRESSED;
                                    svgStreamCompression = StreamIdGeneratorVideoCompression.YUV;
                                    break;
                                case VideoSourceType.VIDEOSOURCE_SVGIN_INDEX:
                                    connection.StreamMediaType = MediaBufferMediaType.MEDIA_TYPE_SVG_UNCOMPRESSED;
                                    svgStreamCompression = StreamIdGeneratorVideoCompression.RGB;
                                    break;
                                case VideoSourceType.VIDEOSOURCE_STREAM_INDEX:
                                    connection.StreamMediaType = MediaBufferMediaType.MEDIA_TYPE_H264;
                                    svgStreamCompression = StreamIdGeneratorVideoCompression.H264;
                                    break;
                                // Any other source type marks the connection NONE and throws, so
                                // the StreamId is not regenerated.
                                default:
                                    connection.StreamMediaType = MediaBufferMediaType.MEDIA_TYPE_NONE;
                                    svgStreamCompression = StreamIdGeneratorVideoCompression.YUV;
                                    throw new Exception("P2P connection uses an invalid video source type.");
                            }
                            break;
                        }
                    }

                    // Raised only when no source matched and the connection's earlier media type
                    // was already NONE.
                    if (connection.StreamMediaType == MediaBufferMediaType.MEDIA_TYPE_NONE)
                        throw new Exception("P2P connection uses an invalid video source video source index.");

                    // The generator expects a 0-based source index, so SrcVideoSourceIndex 2 is
                    // passed as 1.
                    connection.StreamId = StreamIdGenerator.GetVideoInputStreamId((BoardInfoBoard)connection.VideoInput.BoardId,
                                                (uint)connection.VideoInput.BoardInput,
                                                connection.SrcVideoSourceIndex - 1, //Our implementation sets this to start at 1 which adding 1 does not work.
                                                svgStreamCompression,
                                                StreamIdGeneratorVideoDataType.RECTANGULAR);
                    // The sign of the status picks one of the three branches below.
                    int status = manager.UpdateMediaInputConnection(connection, reason);
                    if (status > 0)
                    {
                        // Request a stream if the status is positive.
                        RequestStream(connection.VideoInput.ToString(), VideoSourceType.VIDEOSOURCE_SVGSTREAM_INDEX, connection.SrcVideoSourceIndex);
                        ledMan.AddStreamer();
                    }
                    else if (status < 0)
                    {
                        // Release the stream if the status is negative.
                        try
                        {
                            // Releases the stream under the index taken from the old StreamId, not
                            // the current SrcVideoSourceIndex. If the release throws, it is logged
                            // and the LED streamer count is left unchanged.
                            ReleaseStream(connection.VideoInput.ToString(), VideoSourceType.VIDEOSOURCE_SVGSTREAM_INDEX, srcStreamIndex);
                            ledMan.RemoveStreamer();
                        }
                        catch (Exception exc)
                        {
                            m_Logger.Log(TraceModule.RCLMODULE_MASK_IONSERVICES, TraceLevel.INFO, "ReleaseStream Exception: {0}", exc.Message);
                            continue;
                        }
                    }
                    else // Update only
                    {
                        // Example: old index 1 with SrcVideoSourceIndex 2 releases stream 1 and
                        // requests stream 2. Equal indexes, or a disabled connection, leave the
                        // stream running untouched.
                        if (connection.Enabled) // Need this to restart the stream when something else was changed.
                            if (srcStreamIndex != connection.SrcVideoSourceIndex) // Only restart stream if the index changed
                                try
                                {
                                    ReleaseStream(connection.VideoInput.ToString(), VideoSourceType.VIDEOSOURCE_SVGSTREAM_INDEX, srcStreamIndex);
                                    RequestStream(connection.VideoInput.ToString(), VideoSourceType.VIDEOSOURCE_SVGSTREAM_INDEX, connection.SrcVideoSourceIndex);
                                }
                                catch (Exception exc)
                                {
                                    m_Logger.Log(TraceModule.RCLMODULE_MASK_IONSERVICES, TraceLevel.INFO, "Restart Exception: {0}", exc.Message);
                                    continue;
                                }
                    }
                }
            }
        }

        /// <summary>
        /// The name has the form [/]prefix_N[:M] followed by '/' or '.' and then an optional
        /// sub-object name and property. Example: "/videoinput_1:0/roi1/x" loses its leading slash,
        /// splits on '/' into ["videoinput_1:0","roi1","x"], gives instance "1:0" and resolves the
        /// roi1 motion ROI. If a stage fails, the returned object keeps whatever was resolved up to
        /// that point.
        /// </summary>
        private VideoInputObjects GetVideoInputObjects(String alternatePropertyName)
        {
            VideoInputObjects input = new VideoInputObjects();

            // Only one leading slash is removed; stripping it lets the IndexOf check below treat
            // any remaining slash as a separator.
            if (alternatePropertyName.StartsWith("/"))
                alternatePropertyName = alternatePropertyName.Remove(0, 1);

            string[] result;
            // The name is split on '/' if it contains a slash after the first character, and on
            // '.' otherwise. This means "videoinput_1.roi1.x" resolves the same way as its slash
            // form.
            if (alternatePropertyName.IndexOf('/') > 0)
                result = alternatePropertyName.Split('/');
            else
                result = alternatePropertyName.Split('.');
            // At least one underscore is needed, because the instance text is the part after the
            // first one. A name without an underscore returns an empty result.
            string[] videoStrings = result[0].Split('_');

            if (videoStrings == null || videoStrings.Length <= 1)
                return input;

            string[] instanceStrings;
            // Without a colon the instance defaults to ":0", so "videoinput_1" looks up "1:0".
            // With extra colons, only the first two parts are kept.
            if (videoStrings[1].Contains(":"))
                instanceStrings = videoStrings[1].Split(':');
            else
            {
                instanceStrings = new string[2];
                instanceStrings[0] = videoStrings[1];
                instanceStrings[1] = "0";
            }
            // The key is rebuilt as "N:M" to match the m_VideoInputs keys.
            String instance = instanceStrings[0] + ":" + instanceStrings[1];

            if (!m_VideoInputs.ContainsKey(instance))
                return input;

            input.VIInstance = m_VideoInputs[instance];

            if (input.VIInstance == null) return input;

            // At least three parts are needed to treat result[1] as a sub-object name. With two
            // parts, as in "videoinput_1:0/x", the name refers to the input itself.
            if (result.Length >= 3)
            {
                input.InstanceName = instance + "." + result[1];
                // Prefix order matters. "sensortextline" is tested before "sensor", "ptzprivacy"
                // before "ptz", and "ptz" explicitly excludes "ptzrawcommand" so that the later
                // branch can catch it. Each getter may return null, which leaves that field unset.
                if (result[1].StartsWith("roi"))
                {
                    input.VMInstance = input.VIInstance.Base.GetVideoMotionRoi(result[1]);
                }
                else if (result[1].StartsWith("sensortextline"))
                {
                    input.VSTInstance = input.VIInstance.Base.GetVideoSensorText(result[1]);
                }
                else if (result[1].StartsWith("sensor"))
                {
                    input.VSensorInstance = input.VIInstance.Base.GetVideoSensor();
                }
                else if (result[1].StartsWith("text"))
                {
                    input.VTInstance = input.VIInstance.Base.GetVideoText(result[1]);
                }
                else if (result[1].StartsWith("ptzprivacy"))
                {
                    input.VPtzPInstance = input.VIInstance.Base.GetVideoPtzPrivacy(result[1]);
                }
                else if (result[1].StartsWith("ptz") && !result[1].StartsWith("ptzrawcommand"))
                {
                    input.VPTZInstance = input.VIInstance.Base.GetVideoPtz(result[1]);
                }
                else if (result[1].StartsWith("privacy"))
                {
                    input.VPInstance = input.VIInstance.Base.GetVideoPrivacy(result[1]);
                }
                else if (result[1].StartsWith("p2pconnection"))
                {
                    input.VP2PInstance = input.VIInstance.Base.GetP2PConnection(result[1]);
                }
                else if (result[1].StartsWith("ptzrawcommand"))
                {
                    input.VPtzCCInstance = input.VIInstance.Base.GetVideoPtzCustomCommand(result[1]);
                }
                else if (result[1].StartsWith("ivemarking"))
                {
                    input.VIIMInstance = input.VIInstance.Base.GetVideoInputIveMarking(result[1]);
                }
                else
                {
                    // Any unmatched sub-name is taken as a video source. If no source has that
                    // name, VIInstance is cleared so that nothing on the result is resolved.
                    input.VSInstance = input.VIInstance.Base.GetVideoSource(result[1]);
                    if (input.VSInstance == null)
                    {
                        input.VIInstance = null;
                    }
                }
            }
            else
            {
                // With fewer than three parts, the name refers to the input itself.
                input.InstanceName = instance;
            }
            return input;
        }

        /// <summary>
        /// Owners are chosen by a fixed priority among the resolved sub-objects, with the video
        /// input as the fallback. PTZ, PTZ privacy, PTZ raw command and IVE marking objects are not
        /// among them, so those names get the video input as owner. When nothing resolves, the
        /// owner is set to null.
        /// </summary>
        private void SetPropertyOwner(PropertyNameList propertyNames)
        {
            List<PropertyName>.Enumerator propertyNamesIt = propertyNames.GetEnumerator();
            while (propertyNamesIt.MoveNext())
            {
                VideoInputObjects inputObj = GetVideoInputObjects(propertyNamesIt.Current.AlternateName);

                // GetVideoInputObjects sets at most one of these sub-object fields per name, so
                // the order decides only which field is checked first.
                if (inputObj.VSInstance != null)
                {
                    propertyNamesIt.Current.Owner = inputObj.VSInstance;
                }
                else if (inputObj.VMInstance != null)
                {
                    propertyNamesIt.Current.Owner = inputObj.VMInstance;
                }
                else if (inputObj.VSensorInstance != null)
                {
                    propertyNamesIt.Current.Owner = inputObj.VSensorInstance;
                }
                else if (inputObj.VTInstance != null)
                {
                    propertyNamesIt.Current.Owner = inputObj.VTInstance;
                }
                else if (inputObj.VSTInstance != null)
                {
                    propertyNamesIt.Current.Owner = inputObj.VSTInstance;
                }
                else if ((inputObj.VPInstance != null))
                {
                    propertyNamesIt.Current.Owner = inputObj.VPInstance;
                }
                else if ((inputObj.VP2PInstance != null))
                {
                    propertyNamesIt.Current.Owner = inputObj.VP2PInstance;
                }
                else
                {
                    propertyNamesIt.Current.Owner = inputObj.VIInstance;
                }
            }
        }

        /// <summary>
        /// Timer callback that pings sensors and refreshes inputs. Each run ends by scheduling the
        /// next one, so runs never overlap.
        /// </summary>
        private void AliveCheckTimer_ExpirationCallback(object context, TimerEventArgs args)
        {
            // Iterating over a copy means sensors added or removed during a ping do not invalidate
            // the enumeration. The input list below is copied for the same reason.
            List<IVideoSensor> list = new List<IVideoSensor>(m_VideoSensors);
            foreach (IVideoSensor sensor in list)
            {
                if (sensor.SensorDetected)
                {
                    Dictionary<MediaProviderRpcSensorConfig, object> rpcSensorProperties =
                        new Dictionary<MediaProviderRpcSensorConfig, object>() {
                            {MediaProviderRpcSensorConfig.PING, null} };

                    // A dictionary holding only PING with a null value is passed by ref, and the
                    // sensor may replace it with the destination's reply. The reply is not used
                    // here.
                    sensor.GetConfigFromDestination(ref rpcSensorProperties);
                }
            }

            List<IVideoInput> listVideoInput = new List<IVideoInput>(m_VideoInputs.Values);
            foreach (IVideoInput input in listVideoInput)
            {
                input.RefreshAlive();
            }

            // If an exception escaped from the loops above, this line would not run and the alive
            // check would not be rescheduled.
            m_AliveCheckTimer.ScheduleTaskInSeconds(m_AliveCheckTimerInterval);
        }

        /// <summary>
        /// Builds a fixed EDID that advertises a 3840x2160 preferred timing, whatever the input.
        /// The base block and one extension are written to at most 256 bytes and handed to the
        /// native layer for input 0 of Board/Cpu. Serial and product name come from the local
        /// board, not from Board. Exceptions are logged and swallowed, so a failure skips sending
        /// the EDID and the hot-plug update.
        /// </summary>
        private void SetEdidDataA300(BoardInfoBoard Board, BoardInfoCpu Cpu)
        {
            try
            {
                BoardInfoSerialNumber strSerNum = new BoardInfoSerialNumber();
                BoardInfoString strModel = new BoardInfoString();

                BoardInfoWrapper.GetBoardSerialNumber(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, ref strSerNum);
                BoardInfoWrapper.GetProductName(ref strModel);

                var edid = GetEdidStruct(strSerNum);


                // The active plus blanking lengths give a total raster of 3840+560 = 4400 by
                // 2160+90 = 2250.
                DescriptorBlockTimmingInfo dbtb = new DescriptorBlockTimmingInfo
                {

                    PixelClock = 29700,
                    HorizontalActive = 3840,
                    HorizontalBlank = 560,
                    HorizontalOffset = 176,
                    HorizontalPulseWidth = 88,
                    HorizontalBorder = 0,
                    HorizontalImgSize = 600,
                    VerticalActive = 2160,
                    VerticalBlank = 90,
                    VerticalOffset = 8,
                    VerticalPulseWidth = 10,
                    VerticalBorder = 0,
                    VerticalImgSize = 340,
                    Stereo = 0,
                    Interlaced = false,
                    SeparateSync1 = true,
                    SeparateSync2 = true,
                    VerticalSync = true,
                    HorizontalSync = true,
                    StereoMode = false,
                };
                // The descriptor slots are filled in order: detailed timing, range limits, serial
                // string, then monitor name.
                edid.DescBlocks[0] = dbtb;

                DescriptorBlockMonitorRangeLimit dbmr = new DescriptorBlockMonitorRangeLimit
                {
                    MinVerFreq = 30,
                    MaxVerFreq = 61,
                    MinHorFreq = 30,
                    MaxHorFreq = 135,
                    PixelClk = 30,
                    SecondaryGTF = 0,
                };
                edid.DescBlocks[1] = dbmr;

                // Characters at offsets 3 to 15 give 13 characters, which is the most an EDID
                // descriptor string holds.
                var dsg = new DescriptorBlockString(Constants.DescriptionBlockType.MonSerial);
                var dsgString = new StringBuilder();
                // strSerNum includes manufacturing service tag and mfr part number.
                // Serial number starts at offset 3.
                // Serial number ends at offset 16.
                for (int i = 3; i < 16; i++)
                    dsgString.Append(strSerNum.data[i]);
                dsg.m_String = dsgString.ToString();
                edid.DescBlocks[2] = dsg;

                // The product name from the board info becomes the monitor name string.
                var dsn = new DescriptorBlockString(Constants.DescriptionBlockType.MonitorName) { m_String = (string)strModel };
                edid.DescBlocks[3] = dsn;

                var ext = new EdidExtension
                {
                    SupportUnderscan = false,
                    SupportAudio = true,
                    Support422 = true,
                    Support444 = true,
                };

                var ad = new AudioDataBlockDetail();
                var ai = new AudioDataBlockAudioInfo
                {
                    AudioFormat = 1,
                    Sampling = 7,
                    ChannelCount = 2,
                    Bitrate = 7
                };
                ad.AudioInfo[0] = ai;
                ext.BlockDetail[0] = ad;

                // Two short video descriptors are listed, 2160p30 then 2160p25, and neither is
                // marked native.
                var vd = new VideoDataBlockDetail();
                var vs = new VideoDataBlockSdv
                {
                    IsNative = false,
                    ResolutionCode = Constants.SvdCodes._2160p30
                };
                vd.VideoSdv[0] = vs;
                vs = new VideoDataBlockSdv
                {
                    IsNative = false,
                    ResolutionCode = Constants.SvdCodes._2160p25
                };
                vd.VideoSdv[1] = vs;
                ext.BlockDetail[1] = vd;

                var dv = new VendorDataBlockDetail
                {
                    Identifier = 0x00000C03,
                    PhyAddr = 0x0010,
                    IsUsed = true
                };
                ext.BlockDetail[2] = dv;

                // ExtFlag 1 declares one extension block, so the written data is a 128-byte base
                // block plus a 128-byte extension and fits the 256-byte buffer.
                edid.Extension = ext;
                edid.ExtFlag = 1;
                var data = new byte[256];
                int length = 0;
                // Write reports through length how many bytes it produced, and only that many are
                // copied and sent.
                edid.Write(data, ref length);

                // The native call takes a pointer, so the bytes are copied into unmanaged memory,
                // passed to the call and then freed.
                IntPtr buf = System.Runtime.InteropServices.Marshal.AllocHGlobal(length);
                System.Runtime.InteropServices.Marshal.Copy(data, 0, buf, length);
                LibWrap.VideoInputManagerSetEdidData(Board, Cpu, 0, buf, length);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buf);

                // The flag update and the hot-plug state check happen as one step with respect to
                // other code that locks this object. The stored hot-plug state is pushed again
                // only when it equals 1.
                lock (this)
                {
                    m_HdmiEdidSent = true;
                    if (1 == m_HdmiHpdState)
                    {
                        m_Logger.Log(TraceModule.RCLMODULE_MASK_IONSERVICES, TraceLevel.INFO, "SetEdidData VideoInputManagerChangeHpdState");
                        LibWrap.VideoInputManagerChangeHpdState(Board, Cpu, 0, m_HdmiHpdState);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.RCLMODULE_MASK_IONSERVICES, ex);
            }
        }

        /// <summary>
        /// Does the same as SetEdidDataA300, but with a 1280x720 preferred timing, narrower range
        /// limits and at most one native short video descriptor. That descriptor is chosen from
        /// Input.DigitalInputFormat. The same exception handling applies: on failure, nothing is
        /// sent and the hot-plug state is not pushed.
        /// </summary>
        private void SetEdidData(BoardInfoBoard Board, BoardInfoCpu Cpu, IVideoInput Input)
        {
            try
            {
                BoardInfoSerialNumber strSerNum = new BoardInfoSerialNumber();
                BoardInfoString strModel = new BoardInfoString();

                BoardInfoWrapper.GetBoardSerialNumber(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, ref strSerNum);
                BoardInfoWrapper.GetProductName(ref strModel);

                var edid = GetEdidStruct(strSerNum);

                DescriptorBlockTimmingInfo dbtb = new DescriptorBlockTimmingInfo
                {
                    PixelClock = 7425,
                    HorizontalActive = 1280,
                    HorizontalBlank = 370,
                    HorizontalOffset = 110,
                    HorizontalPulseWidth = 40,
                    HorizontalBorder = 0,
                    HorizontalImgSize = 100,
                    VerticalActive = 720,
                    VerticalBlank = 30,
                    VerticalOffset = 5,
                    VerticalPulseWidth = 5,
                    VerticalBorder = 0,
                    VerticalImgSize = 100,
                    Stereo = 0,
                    Interlaced = false,
                    SeparateSync1 = true,
                    SeparateSync2 = true,
                    VerticalSync = true,
                    HorizontalSync = true,
                    StereoMode = false,
                };
                edid.DescBlocks[0] = dbtb;

                DescriptorBlockMonitorRangeLimit dbmr = new DescriptorBlockMonitorRangeLimit
                {
                    MinVerFreq = 30,
                    MaxVerFreq = 60,
                    MinHorFreq = 28,
                    MaxHorFreq = 45,
                    PixelClk = 8,
                    SecondaryGTF = 0,
                };
                edid.DescBlocks[1] = dbmr;

                var dsg = new DescriptorBlockString(Constants.DescriptionBlockType.MonSerial);
                var dsgString = new StringBuilder();
                // strSerNum includes manufacturing service tag and mfr part number.
                // Serial number starts at offset 3.
                // Serial number ends at offset 16.
                for (int i = 3; i < 16; i++)
                    dsgString.Append(strSerNum.data[i]);
                dsg.m_String = dsgString.ToString();
                edid.DescBlocks[2] = dsg;

                var dsn = new DescriptorBlockString(Constants.DescriptionBlockType.MonitorName) { m_String = (string)strModel };
                edid.DescBlocks[3] = dsn;

                var ext = new EdidExtension
                {
                    SupportUnderscan = false,
                    SupportAudio = true,
                    Support422 = true,
                    Support444 = true,
                };

                var ad = new AudioDataBlockDetail();
                var ai = new AudioDataBlockAudioInfo
                {
                    AudioFormat = 1,
                    Sampling = 7,
                    ChannelCount = 2,
                    Bitrate = 7
                };
                ad.AudioInfo[0] = ai;
                ext.BlockDetail[0] = ad;

                var vd = new VideoDataBlockDetail();
                // "720p" falls through the separate if below without matching, so it keeps this
                // entry.
                if (Input.DigitalInputFormat == "720p")
                {
                    var vs = new VideoDataBlockSdv
                    {
                        IsNative = true,
                        ResolutionCode = Constants.SvdCodes._720p
                    };
                    vd.VideoSdv[0] = vs;
                }

                // Only "720p", "720p50", "1080p30" and "1080i" produce a short video descriptor,
                // and any other format leaves the video data block empty. The comparisons are
                // exact and case-sensitive.
                if (Input.DigitalInputFormat == "720p50")
                {
                    var vs = new VideoDataBlockSdv
                    {
                        IsNative = true,
                        ResolutionCode = Constants.SvdCodes._720p50
                    };
                    vd.VideoSdv[0] = vs;
                }
                else if (Input.DigitalInputFormat == "1080p30")
                {
                    var vs = new VideoDataBlockSdv
                    {
                        IsNative = true,
                        ResolutionCode = Constants.SvdCodes._1080p30
                    };
                    vd.VideoSdv[0] = vs;
                }
                else if (Input.DigitalInputFormat == "1080i")
                {
                    var vs = new VideoDataBlockSdv
                    {
                        IsNative = true,
                        ResolutionCode = Constants.SvdCodes._1080i
                    };
                    vd.VideoSdv[0] = vs;
                }

                // The video data block is attached even when no descriptor was added.
                ext.BlockDetail[1] = vd;

                var dv = new VendorDataBlockDetail
                {
                    Identifier = 0x00000C03,
                    PhyAddr = 0x0010,
                    IsUsed = true
                };
                ext.BlockDetail[2] = dv;

                edid.Extension = ext;
                edid.ExtFlag = 1;
                var data = new byte[256];
                int length = 0;
                edid.Write(data, ref length);

                IntPtr buf = System.Runtime.InteropServices.Marshal.AllocHGlobal(length);
                System.Runtime.InteropServices.Marshal.Copy(data, 0, buf, length);
                LibWrap.VideoInputManagerSetEdidData(Board, Cpu, 0, buf, length);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buf);

                lock (this)
                {
                    m_HdmiEdidSent = true;
                    if (1 == m_HdmiHpdState)
                    {
                        m_Logger.Log(TraceModule.RCLMODULE_MASK_IONSERVICES, TraceLevel.INFO, "SetEdidData VideoInputManagerChangeHpdState");
                        LibWrap.VideoInputManagerChangeHpdState(Board, Cpu, 0, m_HdmiHpdState);
                    }
                }

            }
            catch (Exception excp)
            {
                m_Logger.Log(TraceModule.RCLMODULE_MASK_IONSERVICES, excp);
            }
        }

        /// <summary>
        /// Fills the EDID base fields shared by both EDID builders, leaving the descriptor blocks
        /// and extension to the caller. Manufacture year and week come from the local board's
        /// production date string.
        /// </summary>
        private Edid.EdidClass GetEdidStruct(BoardInfoSerialNumber serialNum)
        {
            BoardInfoString prodDate = default(BoardInfoString);
            BoardInfoWrapper.GetBoardProductionDate(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, ref prodDate);
            DateTime mfgDate;
            // The success result is not checked, and the string is parsed with the invariant
            // culture.
            DateTime.TryParse((string)prodDate, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out mfgDate);

            // ProductId puts the board type in the high byte and the product id in the low byte,
            // so board type 2 with product 5 gives 0x0205. SerialNumber reads characters 10 to 15
            // of the serial as three hex pairs. For example, "1A2B3C" gives 0x1A2B3C. A non-hex
            // character throws FormatException, which the callers' catch blocks log.
            Edid.EdidClass retVal = new Edid.EdidClass
            {
                EdidVersion = 1,
                EdidRevision = 3,
                MfgId = new char[3] { 'Z', 'Z', 'Z' },
                ProductId = (ushort)((int)m_BoardType << 8 | (int)m_ProductId),
                SerialNumber = (uint)(Int32.Parse(serialNum.data[10].ToString() + serialNum.data[11].ToString(),
                        System.Globalization.NumberStyles.HexNumber) << 16 |
                    Int32.Parse(serialNum.data[12].ToString() + serialNum.data[13].ToString(),
                        System.Globalization.NumberStyles.HexNumber) << 8 |
                    Int32.Parse(serialNum.data[14].ToString() + serialNum.data[15].ToString(),
                        System.Globalization.NumberStyles.HexNumber)),
                YearOfMfg = (byte)(mfgDate.Year - 1990),
                WeekOfMfg = (byte)System.Globalization.DateTimeFormatInfo.InvariantInfo.Calendar.GetWeekOfYear(mfgDate,
                    System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Sunday),
                InputDef = new DigitalInputDef() { DFPCompatible = false },
                MaxHorSize = 0,
                MaxVerSize = 0,
                Gamma = 120,
                Standby = false,
                Suspend = false,
                ActiveOff = false,
                DisplayType = 1,
                StdColorSpace = false,
                PreferedTimming = true,
                DefaultGTF = false,
                RedX = 656,
                RedY = 344,
                BlueX = 300,
                BlueY = 614,
                GreenX = 156,
                GreenY = 70,
                WhiteX = 321,
                WhiteY = 337,
            };

            // Each of the eight standard timing slots gets a default StdTiming instance.
            for (int i = 0; i < 8; i++)
                retVal.aStdTiming[i] = new StdTiming();

            return retVal;
        }

        /// <summary>
        /// Returns true without creating a thread for IONA, IONE and INSTANT boards. Otherwise it
        /// returns the result of StartThread.
        /// </summary>
        private bool StartZoomSendThread()
        {
            bool startstatus = true;
            if (m_BoardType != BoardInfoBoardType.IONA_BOARD &&
                m_BoardType != BoardInfoBoardType.IONE_BOARD &&
                m_BoardType != BoardInfoBoardType.INSTANT_BOARD)
            {
                IThreadManager threadMan = ThreadManager.GetInstance();
                m_ZoomSendThreadId = threadMan.GetPoolThread(threadMan.SystemThreadPoolId, "ZoomSendThread", ZoomSendThread, false, StopZoomSendStopHandler);
                // The flag is set before StartThread, so the thread and the stop handler see it as
                // running from the first moment.
                m_ZoomSendThreadRunning = true;
                startstatus = threadMan.StartThread(m_ZoomSendThreadId);
            }
            return startstatus;
        }

        /// <summary>
        /// Does nothing while m_ZoomSendThreadId is -1. Otherwise it clears the running flag and
        /// then asks the thread manager to stop the thread, passing a wait of 1000.
        /// </summary>
        private void StopZoomSendThread()
        {
            if (-1 != m_ZoomSendThreadId)
            {
                m_ZoomSendThreadRunning = false;
                ThreadManager.GetInstance().StopThread(m_ZoomSendThreadId, 1000);
            }
        }

        /// <summary>
        /// Returns true only when the running flag is clear, which happens after StopZoomSendThread
        /// or before the thread was started. threadId and exception are not used.
        /// </summary>
        private bool StopZoomSendStopHandler(int threadId, Exception exception)
        {
            if (m_ZoomSendThreadRunning == false)
                return true;
            return false;
        }
    }
}
