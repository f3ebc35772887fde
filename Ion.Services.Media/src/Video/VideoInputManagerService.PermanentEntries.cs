/*
 * Builds the overlay text, privacy, PTZ custom command and point-to-point streaming objects for a
 * batch of newly added video inputs. Each object comes from a matching stored configuration entry,
 * or else from a default entry stored under the key "-1". Every method follows the same path:
 * check product features, check the board type of the first input, load the default entry and the
 * full stored list, then build one object per input or per slot inside a TransactionScope and
 * attach it to the input's Base. Text and sensor text are complementary, and so are privacy and
 * PTZ privacy: an input gets the sensor-backed kind when its sensor reports support and the board
 * check returns true, and the plain kind otherwise. Each method returns true when the features or
 * the board rule out any work, and false when the default entry is missing or an exception is
 * logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media.Point_to_Point;
using Ion.Services.Ports.Common;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IBaseVideoInputManager, IEventSubscribers, IStatisticProviders, IImagingControl, IMediaProvider
    {
        #region Permanent Entry Creation

        /// <summary>
        /// Attaches a VideoText to each input that won't carry sensor-drawn text. It uses the
        /// stored entry whose VideoInputUniqueId equals the input's Id, or else the default entry.
        /// It returns true when the overlay feature is off or the board type is coLinux, so skipped
        /// work counts as success for the caller.
        /// </summary>
        private bool CreateVideoText(List<IVideoInput> newInputs)
        {
            // The result is compared with != true, so any value other than true skips the method;
            // with the feature off there is nothing to build, and the call reports success.
            if (ProductManager.GetInstance().IsFeatureSupported("video.encoder.overlay") != true)
                return true;

            try
            {
                // The first input's board type decides for the whole batch. An empty list throws
                // here, and the outer catch turns that into false.
                if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)newInputs[0].BoardId) == BoardInfoBoardType.coLinux)
                    return true;

                // The entry keyed "-1" is the template for inputs that have no stored entry;
                // without it nothing can be built, so the else branch below returns false.
                VideoTextConfiguration config = Configuration.Retrieve<VideoTextConfiguration>(@"-1", @"VideoText", false);

                if (config != null)
                {
                    VideoTextBase defaultConfig = new VideoTextBase(config);

                    // All stored VideoText entries are loaded once and then searched in memory for
                    // each input.
                    List<VideoTextConfiguration> collection = Configuration.RetrieveList<VideoTextConfiguration>(@"VideoText");

                    // UpdateMaxUniqueId receives the highest unique id among the stored entries on
                    // the first call only; the flag keeps later batches from repeating the call.
                    if (!this.m_UpdatedTextUniqueId)
                    {
                        VideoTextBase.UpdateMaxUniqueId(collection.Max(x => x.GetUniqueIdInt()));
                        this.m_UpdatedTextUniqueId = true;
                    }

                    // Required joins an ambient transaction if one exists, or starts a new one. If
                    // an exception skips Complete, disposing the scope aborts the transaction.
                    using (TransactionScope blockScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            for (int i = 0; i < newInputs.Count; i++)
                            {
                                // Starts as true, so an input without a sensor still gets a
                                // VideoText.
                                bool createNewVideoTextItem = true;
                                IVideoInput newInput = newInputs[i];
                                IVideoSensor videoSensorInt = newInput.Base.GetVideoSensor();

                                if (videoSensorInt != null)
                                {
                                    // When the sensor supports text and UseSensorText returns true
                                    // for this board, CreateVideoSensorText covers the input
                                    // instead, so no VideoText is made here.
                                    if (videoSensorInt.SupportText() && UseSensorText((BoardInfoBoard)newInput.BoardId))
                                    {
                                        createNewVideoTextItem = false;
                                    }
                                }

                                if (createNewVideoTextItem)
                                {
                                    VideoText videoText = null;
                                    // The stored entry's VideoInputUniqueId is converted to int
                                    // and compared with the input's Id; if several entries match,
                                    // FirstOrDefault takes the first one.
                                    VideoTextConfiguration videoTextConfig = collection.Where(x => Convert.ToInt32(x["VideoInputUniqueId"]) == newInput.Id).FirstOrDefault();

                                    if (videoTextConfig != null)
                                    {
                                        videoText = new VideoText(new VideoTextBase(newInput, videoTextConfig));
                                    }

                                    if (videoText == null)
                                    {
                                        // InternalId is reset to 0 on the shared default before
                                        // each fallback build, so every default-built VideoText
                                        // gets slot value 0.
                                        defaultConfig.InternalId = 0;
                                        videoText = new VideoText(new VideoTextBase(newInput, defaultConfig));
                                    }

                                    if (videoText != null)
                                    {
                                        newInput.Base.SetVideoText(videoText);
                                    }
                                }
                            }

                            // Complete is reached only after every input has been processed, so a
                            // failure on any input leaves the whole transaction uncommitted.
                            blockScope.Complete();
                        }
                        catch (Exception e)
                        {
                            // Returning false from inside the using block disposes the scope
                            // without Complete.
                            base.m_Logger.Log(TraceModule.TraceError, e);
                            return false;
                        }
                    }
                }
                else
                {
                    // There is no default entry, so the method reports failure without touching
                    // any input.
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Catches failures outside the transaction, such as the board lookup or the
                // configuration loading.
                base.m_Logger.Log(TraceModule.TraceError, e);
                return false;
            }
        }

        /// <summary>
        /// Attaches one VideoSensorText per sensor text line to each input whose sensor supports
        /// text and whose board makes UseSensorText return true. These are exactly the inputs that
        /// CreateVideoText skips. The feature gate, board gate and return values follow
        /// CreateVideoText.
        /// </summary>
        private bool CreateVideoSensorText(List<IVideoInput> newInputs)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("video.encoder.overlay") != true)
                return true;

            try
            {
                if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)newInputs[0].BoardId) == BoardInfoBoardType.coLinux)
                    return true;

                VideoSensorTextConfiguration config = Configuration.Retrieve<VideoSensorTextConfiguration>(@"-1", @"VideoSensorText", false);

                if (config != null)
                {
                    VideoSensorTextBase defaultConfig = new VideoSensorTextBase(config);

                    List<VideoSensorTextConfiguration> collection = Configuration.RetrieveList<VideoSensorTextConfiguration>(@"VideoSensorText");

                    if (!this.m_UpdatedSensorTextUniqueId)
                    {
                        VideoSensorTextBase.UpdateMaxUniqueId(collection.Max(x => x.GetUniqueIdInt()));
                        this.m_UpdatedSensorTextUniqueId = true;
                    }

                    using (TransactionScope blockScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            for (int i = 0; i < newInputs.Count; i++)
                            {
                                // Starts as false, so an input without a sensor gets no sensor
                                // text.
                                bool createVideoSensorText = false;
                                IVideoInput newInput = newInputs[i];
                                IVideoSensor videoSensorInt = newInput.Base.GetVideoSensor();

                                if (videoSensorInt != null)
                                {
                                    createVideoSensorText = videoSensorInt.SupportText() && UseSensorText((BoardInfoBoard)newInput.BoardId);
                                }

                                if (createVideoSensorText)
                                {
                                    int textLineCount = videoSensorInt.TextLineCount();
                                    for (int j = 0; j < textLineCount; j++)
                                    {
                                        VideoSensorText videoSensorText = null;
                                        // This lookup matches the VideoInputId field, not
                                        // VideoInputUniqueId as the other kinds do, together with
                                        // the line index j.
                                        VideoSensorTextConfiguration videoSensorTextConfig = collection.Where(x => Convert.ToInt32(x["VideoInputId"]) == newInput.Id && Convert.ToInt32(x["LineId"]) == j).FirstOrDefault();

                                        if (videoSensorTextConfig != null)
                                        {
                                            videoSensorText = new VideoSensorText(new VideoSensorTextBase(newInput, videoSensorTextConfig), videoSensorInt);
                                        }

                                        if (videoSensorText == null)
                                        {
                                            // LineId is set to the current line on the shared
                                            // default, so each default-built line carries its own
                                            // index; for example, j = 1 yields LineId 1.
                                            defaultConfig.LineId = j;
                                            videoSensorText = new VideoSensorText(new VideoSensorTextBase(newInput, defaultConfig), videoSensorInt);
                                        }

                                        if (videoSensorText != null)
                                        {
                                            // This is called once per line, so one input receives
                                            // textLineCount sensor text objects.
                                            newInput.Base.SetVideoSensorText(videoSensorText);
                                        }
                                    }
                                }
                            }

                            blockScope.Complete();
                        }
                        catch (Exception e)
                        {
                            base.m_Logger.Log(TraceModule.TraceError, e);
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                base.m_Logger.Log(TraceModule.TraceError, e);
                return false;
            }
        }

        /// <summary>
        /// Attaches a VideoPrivacy to each input that won't use sensor PTZ privacy zones. It is
        /// gated by the video.privacy feature, and its structure and return values match
        /// CreateVideoText.
        /// </summary>
        private bool CreateVideoPrivacy(List<IVideoInput> newInputs)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("video.privacy") != true)
                return true;

            try
            {
                if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)newInputs[0].BoardId) == BoardInfoBoardType.coLinux)
                    return true;

                VideoPrivacyConfiguration config = Configuration.Retrieve<VideoPrivacyConfiguration>(@"-1", @"VideoPrivacy", false);

                if (config != null)
                {
                    VideoPrivacyBase defaultConfig = new VideoPrivacyBase(config);

                    List<VideoPrivacyConfiguration> collection = Configuration.RetrieveList<VideoPrivacyConfiguration>(@"VideoPrivacy");

                    if (!this.m_UpdatedPrivacyUniqueId)
                    {
                        VideoPrivacyBase.UpdateMaxUniqueId(collection.Max(x => x.GetUniqueIdInt()));
                        this.m_UpdatedPrivacyUniqueId = true;
                    }

                    using (TransactionScope blockScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            for (int i = 0; i < newInputs.Count; i++)
                            {
                                // Starts as true, so an input without a sensor still gets a
                                // VideoPrivacy.
                                bool createVideoPrivacyItem = true;
                                IVideoInput newInput = newInputs[i];
                                IVideoSensor videoSensorInt = newInput.Base.GetVideoSensor();

                                if (videoSensorInt != null)
                                {
                                    // This is true unless both SupportPtzPrivacy and
                                    // UsePtzPrivacyZone hold. That is the exact negation of the
                                    // condition in CreateVideoPtzPrivacy, so each input with a
                                    // sensor gets one kind of privacy or the other.
                                    createVideoPrivacyItem = !videoSensorInt.SupportPtzPrivacy() || !UsePtzPrivacyZone((BoardInfoBoard)newInput.BoardId);
                                }

                                if (createVideoPrivacyItem)
                                {
                                    VideoPrivacy videoPrivacy = null;
                                    // Matches the stored entry's VideoInputUniqueId against the
                                    // input's Id; if several entries match, the first one wins.
                                    VideoPrivacyConfiguration videoPrivacyConfig = collection.Where(x => Convert.ToInt32(x["VideoInputUniqueId"]) == newInput.Id).FirstOrDefault();

                                    if (videoPrivacyConfig != null)
                                    {
                                        videoPrivacy = new VideoPrivacy(new VideoPrivacyBase(newInput, videoPrivacyConfig));
                                    }

                                    if (videoPrivacy == null)
                                    {
                                        // InternalId is reset to 0 on the shared default before
                                        // each fallback build.
                                        defaultConfig.InternalId = 0;
                                        videoPrivacy = new VideoPrivacy(new VideoPrivacyBase(newInput, defaultConfig));
                                    }

                                    if (videoPrivacy != null)
                                    {
                                        newInput.Base.SetVideoPrivacy(videoPrivacy);
                                    }
                                }
                            }

                            blockScope.Complete();
                        }
                        catch (Exception e)
                        {
                            base.m_Logger.Log(TraceModule.TraceError, e);
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                base.m_Logger.Log(TraceModule.TraceError, e);
                return false;
            }
        }

        /// <summary>
        /// Adds one VideoPtzPrivacy per sensor privacy zone to each input whose sensor supports PTZ
        /// privacy and whose board makes UsePtzPrivacyZone return true. It shares the video.privacy
        /// feature gate with CreateVideoPrivacy.
        /// </summary>
        private bool CreateVideoPtzPrivacy(List<IVideoInput> newInputs)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("video.privacy") != true)
                return true;

            try
            {
                if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)newInputs[0].BoardId) == BoardInfoBoardType.coLinux)
                    return true;

                VideoPtzPrivacyConfiguration config = Configuration.Retrieve<VideoPtzPrivacyConfiguration>(@"-1", @"VideoPtzPrivacy", false);

                if (config != null)
                {
                    VideoPtzPrivacyBase defaultConfig = new VideoPtzPrivacyBase(config);

                    List<VideoPtzPrivacyConfiguration> collection = Configuration.RetrieveList<VideoPtzPrivacyConfiguration>(@"VideoPtzPrivacy");

                    if (!this.m_UpdatedPtzPrivacyUniqueId)
                    {
                        VideoPtzPrivacyBase.UpdateMaxUniqueId(collection.Max(x => x.GetUniqueIdInt()));
                        this.m_UpdatedPtzPrivacyUniqueId = true;
                    }

                    using (TransactionScope blockScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            for (int i = 0; i < newInputs.Count; i++)
                            {
                                // Starts as false: without a sensor there are no zones to create.
                                bool createPtzPrivacyItems = false;
                                IVideoInput newInput = newInputs[i];
                                IVideoSensor videoSensorInt = newInput.Base.GetVideoSensor();

                                if (videoSensorInt != null)
                                {
                                    createPtzPrivacyItems = videoSensorInt.SupportPtzPrivacy() && UsePtzPrivacyZone((BoardInfoBoard)newInput.BoardId);
                                }

                                if (createPtzPrivacyItems)
                                {
                                    // PrivacyZoneCount fixes the number of slots. For example, 4
                                    // zones give InternalId 0 to 3, and each slot is matched on
                                    // VideoInputUniqueId and InternalId.
                                    int privacyZoneCount = videoSensorInt.PrivacyZoneCount();
                                    for (int j = 0; j < privacyZoneCount; j++)
                                    {
                                        VideoPtzPrivacy videoPtzPrivacy = null;
                                        VideoPtzPrivacyConfiguration videoPtzPrivacyConfig = collection.Where(x => Convert.ToInt32(x["VideoInputUniqueId"]) == newInput.Id && Convert.ToInt32(x["InternalId"]) == j).FirstOrDefault();

                                        if (videoPtzPrivacyConfig != null)
                                        {
                                            videoPtzPrivacy = new VideoPtzPrivacy(new VideoPtzPrivacyBase(newInput, videoPtzPrivacyConfig), videoSensorInt);
                                        }

                                        if (videoPtzPrivacy == null)
                                        {
                                            // The default takes the zone index j as its
                                            // InternalId, so a default-built zone still maps to
                                            // its own slot.
                                            defaultConfig.InternalId = j;
                                            videoPtzPrivacy = new VideoPtzPrivacy(new VideoPtzPrivacyBase(newInput, defaultConfig), videoSensorInt);
                                        }

                                        if (videoPtzPrivacy != null)
                                        {
                                            // An adder is used rather than a setter, since one
                                            // input carries several zones.
                                            newInput.Base.AddVideoPtzPrivacy(videoPtzPrivacy);
                                        }
                                    }
                                }
                            }

                            blockScope.Complete();
                        }
                        catch (Exception e)
                        {
                            base.m_Logger.Log(TraceModule.TraceError, e);
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                base.m_Logger.Log(TraceModule.TraceError, e);
                return false;
            }
        }

        /// <summary>
        /// Adds 16 PTZ custom command slots to each input, using stored entries matched by
        /// VideoInputUniqueId and InternalId and defaults for the rest. It runs only when custom
        /// commands, ptz and serial.port are all supported. Unlike the other methods, it accepts
        /// coLinux boards.
        /// </summary>
        private bool CreateVideoPtzCustomCommand(List<IVideoInput> newInputs)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("video.ptz.custom.commands") != true)
                return true;

            // Both ptz and serial.port must be supported; if either is missing, the method is
            // skipped with success.
            if (ProductManager.GetInstance().IsFeatureSupported("ptz") != true ||
                ProductManager.GetInstance().IsFeatureSupported("serial.port") != true)
                return true;

            try
            {
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)newInputs[0].BoardId);

                // Only coLinux, hArch and iArch boards get commands; any other board type returns
                // true with nothing built.
                if (boardType != BoardInfoBoardType.coLinux &&
                    boardType != BoardInfoBoardType.hArch &&
                    boardType != BoardInfoBoardType.iArch)
                    return true;

                VideoPtzCustomCommandConfiguration config = Configuration.Retrieve<VideoPtzCustomCommandConfiguration>(@"-1", @"VideoPtzCustomCommand", false);

                if (config != null)
                {
                    VideoPtzCustomCommandBase defaultConfig = new VideoPtzCustomCommandBase(config);

                    List<VideoPtzCustomCommandConfiguration> collection = Configuration.RetrieveList<VideoPtzCustomCommandConfiguration>(@"VideoPtzCustomCommand");

                    if (!this.m_UpdatedPtzCustomCommandUniqueId)
                    {
                        VideoPtzCustomCommandBase.UpdateMaxUniqueId(collection.Max(x => x.GetUniqueIdInt()));
                        this.m_UpdatedPtzCustomCommandUniqueId = true;
                    }

                    using (TransactionScope blockScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            for (int newInputIndex = 0; newInputIndex < newInputs.Count; newInputIndex++)
                            {
                                IVideoInput newInput = newInputs[newInputIndex];

                                // Slots 0 to 15 are added for each input, whether or not entries
                                // are stored for them.
                                for (int index = 0; index < 16; index++)
                                {
                                    VideoPtzCustomCommand videoPtzCustomCommand = null;
                                    VideoPtzCustomCommandConfiguration videoPtzCustomCommandConfig = collection.Where(x => Convert.ToInt32(x["VideoInputUniqueId"]) == newInput.Id && Convert.ToInt32(x["InternalId"]) == index).FirstOrDefault();

                                    if (videoPtzCustomCommandConfig != null)
                                    {
                                        videoPtzCustomCommand = new VideoPtzCustomCommand(new VideoPtzCustomCommandBase(newInput, videoPtzCustomCommandConfig));
                                    }

                                    if (videoPtzCustomCommand == null)
                                    {
                                        // Each fallback command gets its slot index as InternalId
                                        // on the shared default before it is built.
                                        defaultConfig.InternalId = index;
                                        videoPtzCustomCommand = new VideoPtzCustomCommand(new VideoPtzCustomCommandBase(newInput, defaultConfig));
                                        // A default command is named from its Id plus one; for
                                        // example, Id 0 gives "Command 1". Commands built from
                                        // stored entries are not renamed here.
                                        videoPtzCustomCommand.Name = String.Format(@"Command {0}", videoPtzCustomCommand.Id + 1);
                                    }

                                    if (videoPtzCustomCommand != null)
                                    {
                                        newInput.Base.AddVideoPtzCustomCommand(videoPtzCustomCommand);
                                    }
                                }
                            }

                            blockScope.Complete();
                        }
                        catch (Exception e)
                        {
                            base.m_Logger.Log(TraceModule.TraceError, e);
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                base.m_Logger.Log(TraceModule.TraceError, e);
                return false;
            }
        }

        /// <summary>
        /// Builds point-to-point video connections for instances 1 to 3 of each input, each from a
        /// stored P2PMediaInputConnection entry or from the default entry. It then derives each
        /// connection's stream type, stream id and network settings. It has no inner catch: any
        /// exception leaves the scope uncompleted, and the outer catch sets result to false.
        /// </summary>
        private bool CreateP2PVideoConnection(List<IVideoInput> newInputs)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("video.encoder.p2p") != true)
                return true;

            // result stays true unless the default entry or the list is missing, or an exception
            // is caught.
            bool result = true;

            try
            {
                // The as cast yields null if the service is not a SystemService; the later
                // StreamingMtu read would then throw into the outer catch.
                SystemService systemService = base.m_SvcMgr.GetService("SystemService") as SystemService;
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType((BoardInfoBoard)newInputs[0].BoardId);
                if (boardType == BoardInfoBoardType.coLinux)
                    return true;

                P2PMediaInputConnectionConfiguration defaultConfig = Configuration.Retrieve<P2PMediaInputConnectionConfiguration>(@"-1", "P2PMediaInputConnection", false);
                List<P2PMediaInputConnectionConfiguration> collection = Configuration.RetrieveList<P2PMediaInputConnectionConfiguration>("P2PMediaInputConnection");

                // Both the default entry and the stored list must be present before anything is
                // built.
                if ((defaultConfig != null) && collection != null)
                {
                    using (TransactionScope blockScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        for (int i = 0; i < newInputs.Count; i++)
                        {
                            IVideoInput newInput = newInputs[i];

                            // Instances are one-based, running from 1 to 3, and index is also the
                            // value matched against the stored Instance field.
                            for (int index = 1; index <= 3; index++)
                            {
                                P2PVideoInputConnection con = null;
                                // A stored entry matches when its MediaType parses
                                // case-insensitively to Video, its SrcInput string equals the
                                // input's VideoInputId, and its Instance equals index. A MediaType
                                // that fails to parse throws and ends the method with false.
                                P2PMediaInputConnectionConfiguration conConfig = collection.Where(x => (P2PConnectionMediaType)Enum.Parse(typeof(P2PConnectionMediaType), x["MediaType"] as string, true) == P2PConnectionMediaType.Video &&
                                                                                                                                       (x["SrcInput"] as string) == newInput.VideoInputId &&
                                                                                                                                       Convert.ToInt32(x["Instance"]) == index).FirstOrDefault();

                                if (conConfig != null)
                                {
                                    con = new P2PVideoInputConnection(newInput, conConfig);
                                }

                                if (con == null)
                                {
                                    // A fallback connection takes a fresh id from
                                    // GetNextConnectionId, along with the instance number index.
                                    int conId = P2PMediaInputConnection.GetNextConnectionId();
                                    con = new P2PVideoInputConnection(newInput, defaultConfig, conId, index);

                                    // For iArch boards with this OEM id, the first default-built
                                    // instance gets a fixed description, source index 1, and a
                                    // fixed destination address and port. Instances 2 and 3 keep
                                    // the default values.
                                    if (boardType == BoardInfoBoardType.iArch && this.m_OemId == BoardInfoOemId.RaltalixTelvisTVD)
                                    {
                                        if (index == 1)
                                        {
                                            con.Description = @"Main";
                                            con.SrcVideoSourceIndex = 1;
                                            con.DstAddress = @"239.10.194.1";
                                            con.DstPort = 10200;
                                        }
                                    }
                                }

                                // Compression stays Undefined for capture sources and when no
                                // source matches.
                                StreamIdGeneratorVideoCompression vtype = StreamIdGeneratorVideoCompression.Undefined;

                                // The source whose VideoSourceIndex equals the connection's
                                // SrcVideoSourceIndex decides the stream media type and
                                // compression; for example, an h264 source gives H264Compression
                                // with H264.
                                foreach (IVideoSource videoSource in newInput.VideoSourceList)
                                {
                                    if (videoSource.VideoSourceIndex == con.SrcVideoSourceIndex)
                                    {
                                        switch (videoSource.VideoSourceType)
                                        {
                                            case VideoSourceType.Capture:
                                                con.StreamMediaType = MediaBufferMediaType.VideoCapture;
                                                vtype = StreamIdGeneratorVideoCompression.Undefined;
                                                break;
                                            case VideoSourceType.h264:
                                                con.StreamMediaType = MediaBufferMediaType.H264Compression;
                                                vtype = StreamIdGeneratorVideoCompression.H264;
                                                break;
                                            case VideoSourceType.mjpeg:
                                                con.StreamMediaType = MediaBufferMediaType.MJpegCompression;
                                                vtype = StreamIdGeneratorVideoCompression.MJpeg;
                                                break;
                                            default:
                                                con.StreamMediaType = MediaBufferMediaType.None;
                                                vtype = StreamIdGeneratorVideoCompression.Undefined;
                                                // Any other source type sets None and then throws,
                                                // which aborts the whole batch.
                                                throw new Exception("P2P connection uses an invalid video source type.");
                                        }

                                        // Stops at the first matching source.
                                        break;
                                    }
                                }

                                // If the media type is None after the loop, for example when no
                                // source matched and it was already None, the connection is
                                // rejected by throwing.
                                if (con.StreamMediaType == MediaBufferMediaType.None)
                                {
                                    throw new Exception("P2P connection uses an invalid video source video source index.");
                                }

                                // SrcVideoSourceIndex is one-based while the stream id takes a
                                // zero-based index, hence the minus one: source index 1 becomes 0.
                                // The call also takes the board, the board input, the compression
                                // and the Live data type.
                                con.StreamId = StreamIdGenerator.GetVideoInputStreamId((BoardInfoBoard)con.VideoInput.BoardId,
                                    (uint)con.VideoInput.BoardInput,
                                    con.SrcVideoSourceIndex - 1,
                                    vtype,
                                    StreamIdGeneratorVideoDataType.Live);

                                // The MTU, the TTL (cast to uint) and the SPS/PPS marker flag are
                                // taken from the system service.
                                con.Mtu = systemService.StreamingMtu;
                                con.Ttl = (uint)systemService.MulticastTTL;
                                con.AddSpsPpsRtpMarker = systemService.AddSpsPpsRtpMarker;

                                // Every instance, stored or default, is added, so each input gets
                                // three connections unless an exception stops the batch.
                                newInput.Base.AddP2PConnection(con);
                            }
                        }

                        // Reached only when all inputs have been processed without an exception.
                        blockScope.Complete();
                    }
                }
                else
                {
                    // The default entry or the list is missing, so the method reports failure
                    // without building anything.
                    result = false;
                }
            }
            catch (Exception e)
            {
                this.m_Logger.Log(TraceModule.TraceError, e);
                result = false;
            }

            return result;
        }

        #endregion
    }
}
