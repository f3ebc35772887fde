/*
 * Discovers, creates, refreshes and tears down the video inputs of a board, and watches their
 * sensors for zoom, focus and iris motion. CreateVideoInput builds one VideoInput for each input
 * the board reports, either from a stored configuration record or from a new default record, all
 * inside one transaction. UpdateSensor rebuilds the sensor of inputs whose sensor setting changed,
 * and RemoveVideoInput detaches every child object of an input from the manager's collections and
 * disposes it. ZoomSendThread polls sensor position events in a loop and reports moving or idle
 * status. Event handlers push streaming settings into video sources and P2P connections, and mark
 * stream descriptions dirty at end of stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Transactions;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;
using Ion.Framework.Service;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Helpers;

using Ion.Services.Core.Common;
using Ion.Services.Core;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Ports.Common;


namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IImagingControl
    {
        #region Methods

        /// <summary>
        /// Runs until m_ZoomSendThreadRunning is cleared. Each pass waits up to 500 ms for any
        /// sensor's PositionChangeEvent, then reads the precise zoom, focus and iris of each
        /// signalled, live sensor. A position that differs from the last one recorded reports the
        /// input as moving. A position that matches it reports idle and clears the event. The
        /// result is that motion ends once two readings taken about 500 ms apart agree. Any
        /// exception is logged, and the loop pauses 60 seconds before it tries again.
        /// </summary>
        private void ZoomSendThread()
        {
            // special case for ION 150 24 Zoom
            bool isIon150_24ZoomCamModel = false;
            // The model check runs once, when the thread starts. Board, OEM or product values that
            // change later have no effect on a running thread.
            if (m_BoardType == BoardInfoBoardType.Ion_150 && m_OemId == BoardInfoOemId.IonVu)
            {
                if (m_ProductId == BoardInfoProductId.ProductId_1 ||
                    m_ProductId == BoardInfoProductId.ProductId_2)
                {
                    isIon150_24ZoomCamModel = true;
                }
            }

            // Holds the last position seen for each sensor, keyed by sensor object. Entries are
            // added the first time a sensor is seen, and this loop never removes them.
            Dictionary<IVideoSensor, SensorPositionInfo> sensorPositionDict = new Dictionary<IVideoSensor, SensorPositionInfo>();

            // Set after a wait times out, so that the next successful wait logs one "Running"
            // trace instead of one per pass.
            bool prevMultipleNotResp = false;

            while (m_ZoomSendThreadRunning)
            {
                try
                {
                    Thread.Sleep(1);
                    // Holds the add/remove lock for the whole scan, so inputs and sensors cannot
                    // be added or torn down between collecting the handles and reading the
                    // sensors.
                    lock (m_AddRemLockObj)
                    {
                        List<ManualResetEvent> mreList = new List<ManualResetEvent>();

                        foreach (IVideoInput vi in VideoInputList)
                        {
                            IVideoSensor isns = vi.Base.GetVideoSensor();

                            if (isns != null)
                            {
                                if (!sensorPositionDict.TryGetValue(isns, out SensorPositionInfo info))
                                {
                                    // A start value of -1 for every axis means the first real
                                    // reading differs from the record and counts as movement,
                                    // unless a sensor actually reports -1.
                                    info = new SensorPositionInfo() { oldZoom = -1, oldFocus = -1, oldIris = -1, counter = 0 };
                                    sensorPositionDict.Add(isns, info);
                                }

                                // WaitHandle.WaitAny accepts at most 64 handles. With more sensors
                                // than that the call throws, and the pass falls into the 60 second
                                // catch below.
                                mreList.Add(isns.Base.PositionChangeEvent);
                            }
                        }

                        if (mreList.Count > 0)
                        {
                            int waitAnyError = WaitHandle.WaitTimeout;
                            WaitHandle[] mres = mreList.ToArray();

                            // A timeout means no sensor signalled. The continue skips the 500 ms
                            // sleep at the end of the pass and goes straight back to the 1 ms
                            // sleep and a fresh wait.
                            if (waitAnyError == WaitHandle.WaitAny(mres, 500))
                            {
                                prevMultipleNotResp = true;
                                continue;
                            }

                            if (prevMultipleNotResp)
                            {
                                m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Verbose, "ZoomSendThread Running");
                                prevMultipleNotResp = false;
                            }

                            foreach (IVideoInput vi in VideoInputList)
                            {
                                IVideoSensor isns = vi.Base.GetVideoSensor();
                                IVideoPtz iptz = vi.Base.GetVideoPtz(String.Empty);

                                // WaitOne(0) tests the event without blocking. Only sensors whose
                                // event is still set and that are alive get queried. The event
                                // stays set until the position settles, so a moving sensor is
                                // polled again on every pass.
                                if (isns != null && isns.Base.PositionChangeEvent.WaitOne(0) && isns.IsAlive)
                                {
                                    // The three keys start as null. GetConfigFromDestination fills
                                    // in the values it can fetch, and a key still null afterwards
                                    // means the zoom was not returned.
                                    Dictionary<MediaProviderRpcSensorConfig, object> request =
                                        new Dictionary<MediaProviderRpcSensorConfig, object>
                                        {
                                            { MediaProviderRpcSensorConfig.PRECISE_ZOOM, null },
                                            { MediaProviderRpcSensorConfig.PRECISE_FOCUS, null },
                                            { MediaProviderRpcSensorConfig.PRECISE_IRIS, null }
                                        };

                                    isns.GetConfigFromDestination(ref request);

                                    object zoom = request[MediaProviderRpcSensorConfig.PRECISE_ZOOM];
                                    // Only the Ion 150 product variants flagged at thread start
                                    // forward zoom readings to the PTZ manager. The input must
                                    // also have a PTZ object, and it must be enabled.
                                    if (zoom != null && iptz!= null && isIon150_24ZoomCamModel)
                                    {
                                        IPtzControl ptzManager = m_SvcMgr.GetService("PtzManager") as IPtzControl;
                                        if (ptzManager != null && iptz.Enabled)
                                        {
                                            ptzManager.ZoomQueryResponse(vi.ToString(),isns.PreciseZoom);
                                        }
                                    }
                                    SensorPositionInfo info = sensorPositionDict[isns];
                                    // A match on all three axes means the sensor has stopped. Any
                                    // single axis that differs from the stored reading keeps the
                                    // input in the moving state.
                                    if( isns.PreciseZoom == info.oldZoom &&
                                        isns.PreciseFocus == info.oldFocus &&
                                        isns.PreciseIris == info.oldIris )
                                    {
                                        ++info.counter;
                                        // Counter starts at 0 and is reset to 0 on every change,
                                        // so this test passes on the first unchanged reading.
                                        // Example: zoom reads 100, then 120, then 120, giving
                                        // moving, moving, idle.
                                        if( info.counter >= 1 )
                                        {
                                            // Resetting the event is what stops this sensor from
                                            // being polled until the next position change sets it
                                            // again.
                                            isns.Base.PositionChangeEvent.Reset();

                                            // Resetting the record to -1 makes the first reading
                                            // of the next movement count as a change.
                                            info.oldZoom = info.oldFocus = info.oldIris = -1;
                                            info.counter = 0;

                                            UpdateZoomMoveStatus(vi.ToString(),PtzMoveStatus.idle);

                                            // Only sensors that support RestoreLastPosition and
                                            // have BootLastZoomLevel set get their zoom restored,
                                            // and only once the sensor has settled.
                                            if( isns.SupportedImagingFeatures.HasFlag(ImagingFeatures.RestoreLastPosition)
                                                && isns.BootLastZoomLevel)
                                            {
                                                isns.SetLastZoomPosition();
                                            }

                                            m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Verbose, "ZoomSendThread done from Sensor {0}", vi.VideoInputId);
                                        }
                                    }
                                    else
                                    {
                                        // Storing the new reading here gives the next pass a value
                                        // to compare against. The next pass is about 500 ms later
                                        // because of the sleep at the end of the loop.
                                        info.oldZoom = isns.PreciseZoom;
                                        info.oldFocus = isns.PreciseFocus;
                                        info.oldIris = isns.PreciseIris;

                                        info.counter = 0;

                                        UpdateZoomMoveStatus(vi.ToString(), PtzMoveStatus.moving);
                                    }
                                }
                            }
                        }
                    }

                    Thread.Sleep(500);
                }
                catch( Exception e )
                {
                    m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.System, e.ToString());
                    // A long back-off keeps a repeating failure from flooding the log on every
                    // pass.
                    Thread.Sleep(60000);
                }
            }
        }

        /// <summary>
        /// Reports true only on an Ion 150 board whose product is ProductId_1 or ProductId_2. The
        /// board type comes from the Board argument, but the product id comes from the service-wide
        /// m_ProductId field.
        /// </summary>
        private bool UsePtzPrivacyZone(BoardInfoBoard Board)
        {
            bool usePtzPraivacyZone = false;

            if (BoardInfoWrapper.GetBoardType(Board) == BoardInfoBoardType.Ion_150)
            {
                if (m_ProductId == BoardInfoProductId.ProductId_1 ||
                    m_ProductId == BoardInfoProductId.ProductId_2)
                {
                    usePtzPraivacyZone = true;
                }
            }

            return usePtzPraivacyZone;
        }

        /// <summary>
        /// Same test as UsePtzPrivacyZone but over a wider product set: ProductId_1, 2, 3 and 7 on
        /// an Ion 150 board.
        /// </summary>
        private bool UseSensorText(BoardInfoBoard Board)
        {
            bool useSensorText = false;

            if (BoardInfoWrapper.GetBoardType(Board) == BoardInfoBoardType.Ion_150)
            {
                if (m_ProductId == BoardInfoProductId.ProductId_1 ||
                    m_ProductId == BoardInfoProductId.ProductId_2 ||
                    m_ProductId == BoardInfoProductId.ProductId_3 ||
                    m_ProductId == BoardInfoProductId.ProductId_7)
                {
                    useSensorText = true;
                }
            }

            return useSensorText;
        }

        // Function for setting still image mode.
        public void SetStillImgMode(string videoInputName, MediaProviderRpcStillImgMode mode)
        {
            // Names that do not resolve to a concrete VideoInput are ignored without any log
            // entry.
            if (GetVideoInput(videoInputName) is VideoInput input)
            {
                input.StillImgMode = mode;
            }
        }

        /// <summary>
        /// Applies a still image mode to the fixed input "videoinput_1:0", based on three body
        /// camera properties. Privacy takes precedence over charging. Charging applies only when
        /// the camera is docked and RTSP streaming is not allowed. Every other case sets DISABLED.
        /// Nothing happens before m_sd has started.
        /// </summary>
        public void ManageStillImgMode()
        {
            if (!m_sd.IsStarted)
                return;

            try
            {
                // A missing property gives a null Value, which Convert.ToBoolean turns into false.
                // A value that is not a valid boolean throws, and the catch below logs it without
                // changing any mode.
                bool privacyMode = Convert.ToBoolean(m_SvcMgr.GetPropertyDescription("bodycamera.isprivacymodeenabled")?.Value);
                bool isDocked = Convert.ToBoolean(m_SvcMgr.GetPropertyDescription("bodycamera.isdocked")?.Value);
                bool canRecord = Convert.ToBoolean(m_SvcMgr.GetPropertyDescription("bodycamera.allowrtspstream")?.Value);

                if (privacyMode)
                    SetStillImgMode("videoinput_1:0", MediaProviderRpcStillImgMode.PRIVACY);
                else if (isDocked && !canRecord)
                    SetStillImgMode("videoinput_1:0", MediaProviderRpcStillImgMode.CHARGING);
                else
                    SetStillImgMode("videoinput_1:0", MediaProviderRpcStillImgMode.DISABLED);
            }
            catch( Exception e)
            {
                m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Error, e.ToString());
            }
        }

        #region Event Subscription Methods

        #region SystemService Event Handling
        // Handles updating MulticastTTL and P2P port ranges when streaming configuration changes.
        [EventSubscriber("System/StreamingConfigurationChanged")]
        public void OnStreamingConfigurationChanged(object sender, string topicName, EventArgs e)
        {
            // The keys in the incoming Args name the settings that changed. Each check below
            // refreshes only the values tied to a key that is present.
            EventManagerArgs eventManagerArgs = e as EventManagerArgs;
            SystemService systemService = m_SvcMgr.GetService("SystemService") as SystemService;
            // get read/write lock to m_VideoInputs
            lock (m_VideoInputs)
            {
                // need to update video sources
                foreach (KeyValuePair<string, IVideoInput> pair in m_VideoInputs)
                {
                    // A notification is fired for every video source, even when none of its values
                    // changed, so listeners always see the event.
                    foreach (IVideoSource vs in pair.Value.Base.VideoSourceList)
                    {
                        // signal common event so that services, instances, and RTSP Servers can get updated.
                        // if nothing changed just forward notification
                        EventManagerArgs eventManagerArgs1 = new EventManagerArgs(vs.FullName);
                        // Only sources with automatic multicast get a new address or port from
                        // SystemService. Manually configured sources keep their own values.
                        if (vs.MulticastAuto)
                        {
                            if (eventManagerArgs.Args.ContainsKey("MulticastStartIPAddress"))
                            {
                                vs.Base.MulticastIPAddress = systemService.GetMulticastIPAddress();
                                eventManagerArgs1.Args["MulticastIPAddress"] = vs.MulticastIPAddress;
                            }

                            // update ipv6 on demand
                            if (eventManagerArgs.Args.ContainsKey("MulticastIPv6Scope"))
                            {
                                // The IPv6 address is derived for each stream, using the source's
                                // stream manager id.
                                vs.Base.MulticastIPv6Address = systemService.GetMulticastIPv6Address(vs.StreamManagerStreamId);
                                eventManagerArgs1.Args["MulticastIPv6Address"] = vs.MulticastIPv6Address;
                            }

                            // A change to either end of the port range makes the source pick its
                            // port again.
                            if (eventManagerArgs.Args.ContainsKey("MulticastStartPort") || eventManagerArgs.Args.ContainsKey("MulticastEndPort"))
                            {
                                vs.RefreshMulticastPort();
                                eventManagerArgs1.Args["MulticastPort"] = vs.MulticastPort;
                            }
                        }

                        // update ttl if this changed
                        if (eventManagerArgs.Args.ContainsKey("MulticastTTL"))
                        {
                            // Unlike the address and port, TTL is copied to every source, whether
                            // or not multicast is automatic.
                            vs.MulticastTTL = systemService.MulticastTTL;
                            eventManagerArgs1.Args["MulticastTTL"] = vs.MulticastTTL;
                        }

                        EventManager.GetInstance().Fire(vs, "VideoInput/VideoSource/StreamingConfigurationChanged", eventManagerArgs1);
                    } // fe video sources
                } // fe video inputs

                // need to update P2P connections
                if (eventManagerArgs.Args.ContainsKey("StreamingMtu") || eventManagerArgs.Args.ContainsKey("MulticastTTL"))
                {
                    // udpdate our TTL and MTU values
                    foreach (P2PVideoInputConnection conn in m_P2PVideoConnections.Cast<P2PVideoInputConnection>())
                    {
                        // The MTU, TTL and SPS/PPS marker setting are all copied together whenever
                        // either of the two keys is present. The port range refresh then runs
                        // across all boards.
                        conn.Mtu = systemService.StreamingMtu;
                        conn.Ttl = (uint)systemService.MulticastTTL;
                        conn.AddSpsPpsRtpMarker = systemService.AddSpsPpsRtpMarker;
                    }
                    // do update of port ranges etc
                    UpdateP2PConnections(BoardInfoBoard.All, P2PUpdateReason.MulticastPortRangeChanged);
                }
            }
        }
        #endregion SystemService Event Handling

        #region VideoInput Event Handling

        /// <summary>
        /// Matches the stream id in the event against each video source and marks its SDP dirty, so
        /// the session description is rebuilt for that stream. A missing "streamId" key does
        /// nothing. A malformed id or argument type is logged by the catch.
        /// </summary>
        [EventSubscriber("MediaInput/EndOfStream")]
        public void OnEndOfStream(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventManagerArgs = e as EventManagerArgs;
            try
            {
                if (eventManagerArgs.Args.ContainsKey("streamId"))
                {
                    // The id arrives as a hexadecimal string. For example, "1A" becomes 26. A
                    // value that is not valid hex throws, and the catch below logs it.
                    uint streamId = Convert.ToUInt32((String)eventManagerArgs.Args["streamId"], 16);
                    m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Verbose,
                        "OnEndOfStream x{0:X08}", streamId);

                    foreach (IVideoSource vs in m_VideoSources)
                    {
                        // Every source with a matching id is marked, not just the first one.
                        if (vs.StreamManagerStreamId == streamId)
                        {
                            vs.Base.SetDirtySdp();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.System,
                    "VideoInputManagerService:OnEndOfStream() exception {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Finds the input's first video source whose type name equals videoSourceName, ignoring
        /// case. It then runs that source's brightness filter trigger on a separate managed thread,
        /// so the caller does not block. A missing source and a source that is not a brightness
        /// filter both end in the same warning.
        /// </summary>
        private void TriggerBrightnessFilter(string videoInputName, string videoSourceName, bool trigger)
        {
            VideoInputObjects vidInputObjs = GetVideoInputObjects(videoInputName);
            if (vidInputObjs.VIInstance != null)
            {
                // FirstOrDefault yields null when nothing matches. The type test on the next line
                // then fails, and the warning is logged.
                IVideoSource vs = vidInputObjs.VIInstance.VideoSourceList.FirstOrDefault(v => String.Compare(v.VideoSourceType.ToString(), videoSourceName, true) == 0);
                if (vs is IBrightnessFilter bf)
                {
                    ThreadManager.GetInstance().CreateThread("BrightnessFilterTrigger", () => { bf.BrightnessFilterTrigger(trigger); }, true);
                }
                else
                {
                    m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Warning, "TriggerBrightnessFilter: Video source {0} on input {1} is not a brightness filter", videoSourceName, videoInputName);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Warning, "TriggerBrightnessFilter: GetVideoInputObjects {0} returned null", videoInputName);
            }
        }

        #endregion VideoInputObject Event Handling

        #endregion Event Subscription Methods

        #region Private Methods

        /// <summary>
        /// For each input, tears down the current sensor and builds a new one from the input's
        /// HdSensor setting. It then checks the digital input format against its allowed values. A
        /// configuration that parses to sensor type none leaves the input with no sensor and logs
        /// no failure.
        /// </summary>
        private void UpdateSensor(List<VideoInput> inputsSensorChanges)
        {
            // The sensor configuration list is read once and shared by every input in the batch.
            List<VideoSensorConfiguration> videoSensorConfigurations = Configuration.RetrieveList<VideoSensorConfiguration>("VideoSensor");

            foreach (VideoInput inp in inputsSensorChanges)
            {
                // force release and clean up all we can now
                VideoSensorCommon vsen = inp.Base.GetVideoSensor() as VideoSensorCommon;
                if (vsen != null)
                {
                    // Teardown order: delete the sensor, clean up its components, detach it from
                    // the input, drop it from the manager list, then shut it down. This happens
                    // before a replacement is created, so two sensors never coexist on one input.
                    vsen.Base.DeleteSensor();
                    vsen.CleanUpComponents();
                    inp.Base.SetVideoSensor(null);
                    m_VideoSensors.Remove(vsen);
                    vsen.Base.Shutdown();
                }

                // Now attempt to find sensor in attribute
                if (!VideoSensorBase.ParseSensorType(inp, inp.HdSensor, inp.HdSensorValues, out VideoSensorType hdsensor, out int hSensorInstance))
                {
                    // An unparsable sensor setting falls back to none. CreateVideoInternal then
                    // decides whether a none sensor yields an object at all.
                    hdsensor = VideoSensorType.none;
                    // log "input 1 Sensor ('none') not found in possible values ('hdsixmeg,hdfivepointoneMeg,hdtwohalfMeg,hdtwoMeg,none'), using none"
                    m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.System, "Set Properties  Sensor {0} not found in possible values, using none", inp.HdSensor);
                }

                IVideoSensor vs = CreateVideoSensorInternal(videoSensorConfigurations, (BoardInfoBoard)inp.BoardId, hdsensor, hSensorInstance, inp, false);
                if (vs != null)
                {
                    inp.Base.SetVideoSensor(vs);
                    m_VideoSensors.Add(vs);
                }
                else if (hdsensor != VideoSensorType.none)
                {
                    // Failure is logged only when a real sensor type was requested. Getting no
                    // object back for none is expected.
                    m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Critical, "VideoInputManagerService.UpdateSensor: Failed to create sensor for input " + inp.ComponentName);
                }

                // check value validity
                if (!AttributeValidation.CheckStringPossibleValue(inp.DigitalInputFormat, inp.DigitalInputFormatValues))
                {
                    string sdigitalinputformatsave = inp.DigitalInputFormat;
                    // The default is the first entry in the comma-separated list of allowed
                    // values. For example, "a,b,c" gives "a".
                    string def = inp.DigitalInputFormatValues.Split(new char[] { ',' })[0];
                    m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Warning, "Invalid digital format ({0} -> {1}) ({2})", sdigitalinputformatsave, def, inp.DigitalInputFormatValues);
                    if (!inp.FormatAutoDetect)  // Save auto-detected value
                    {
                        inp.DigitalInputFormat = inp.DigitalInputFormatValues.Split(new char[] { ',' })[0];
                    }
                    else  //User attemted to manually change the value, ignore change.
                    {
                        (inp.Base as VideoInputBase).DigitalInputFormat = def;
                    }
                }
                else
                {
                    inp.DigitalInputFormat = inp.DigitalInputFormat;
                }
            }
        }

        /// <summary>
        /// Builds one VideoInput for each video input the board reports, or a single one when
        /// UseOnlyOneInput is set. Each input comes from a stored record when one exists, and from
        /// a new default record otherwise. Returns the new list, or null on any exception. An error
        /// in the loop abandons the transaction without completing it, so no partial set of records
        /// is committed.
        /// </summary>
        private List<IVideoInput> CreateVideoInput(BoardInfoBoard BoardId)
        {
            List<IVideoInput> newVideoInputsList = new List<IVideoInput>();

            try
            {
                BoardInfoBoardCpuInfo boardInfo;
                boardInfo.BoardId = BoardId;
                boardInfo.CpuId = BoardInfoCpu.All;

                //? No boardinfo query wrapper to obtain BPT number. Use video input count to 
                //indicate what we flash and use that to create inputs and get count
                int compCount = (int)BoardInfoWrapper.GetVideoInputCount(boardInfo);

                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(boardInfo.BoardId);
                IonVersion boardVersion = BoardInfoWrapper.GetBoardVersion(boardInfo.BoardId);

                var defLockState = new InputLockState();

                BoardInfoCarrierType castype = BoardInfoCarrierType.Unknown;
                BoardInfoWrapper.GetBoardCarrierType(boardInfo.BoardId, ref castype);
                IonVersion carVer = new IonVersion(0);
                // The image version is read from the local CPU, not from the board passed in.
                IonVersion imgVer = new IonVersion(BoardInfoWrapper.GetImageVersion(BoardInfoWrapper.GetLocalCpuId()));

                BoardInfoWrapper.GetBoardCarrierVersion(boardInfo.BoardId, ref carVer);

                // The identity is shared by all inputs of this board. Only LocalInst and Location
                // are overwritten inside the loop, once per input.
                VideoInput.IdentityInfo identityInfo = new VideoInput.IdentityInfo
                {
                    BoardType = boardType,
                    BoardVersion = boardVersion,
                    CarrierType = castype,
                    CarrierVersion = carVer,
                    Oem = m_OemId,
                    ProductId = m_ProductId,
                    ImageVersion = imgVer
                };

                // Hack dual head to only use one input
                if (UseOnlyOneInput)
                {
                    compCount = 1;
                }

                List<VideoInputConfiguration> videoInputConfigurations = Configuration.RetrieveList<VideoInputConfiguration>("VideoInput");
                // We need to ensure that the last even in a locked group didn't go away since our indexes are based on that
                if (!m_UpdatedInputUniqueId)
                {
                    // With no configuration entries there is no stored id to track, so the update
                    // is skipped. The flag is set only after success, so this runs once per
                    // service lifetime.
                    if (videoInputConfigurations.Count > 0)
                        VideoInputBase.UpdateMaxUniqueId(videoInputConfigurations.Max(ds => ds.GetUniqueIdInt()));
                    // The flag is set even when there are no records, so the max id update is
                    // attempted only once.
                    m_UpdatedInputUniqueId = true;
                }

                // TransactionScopeOption.Required joins any ambient transaction or starts a new
                // one. Leaving the using block without Complete() rolls back the records created
                // here.
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        // An unrecognised VideoInputMode string falls back to Normal, and does not
                        // fail the creation.
                        if (!Enum.TryParse(VideoInputMode, out VideoInputModeEnum vim))
                        {
                            vim = VideoInputModeEnum.Normal;
                        }

                        for (int i = 0; i < compCount; i++)
                        {
                            VideoInput videoInput = null;
                            // Pn:Board
                            var ocName = string.Format("{0}:{1}", i + 1, (int)BoardId);

                            // The lock state is looked up by the one-based input number and the
                            // board id. For example, input 0 on board 2 uses the key "1:2". Inputs
                            // with no entry share the default state object.
                            if (!m_VideoInputLockStates.TryGetValue(ocName, out InputLockState vilState))
                                vilState = defLockState;

                            // Check for DB Entries
                            VideoInputConfiguration dataStore = (from VideoInputConfiguration cfg in videoInputConfigurations
                                                                 where (cfg.GetUniqueIdInt() > 0 &&
                                                                 Convert.ToInt32(cfg["BoardId"]) == (int)BoardId &&
                                                                 Convert.ToInt32(cfg["BoardInput"]) == i)
                                                                 select cfg).FirstOrDefault();
                            
                            if (dataStore != null)
                            {
                                BoardInfoMediaIoLocation location = new BoardInfoMediaIoLocation();
                                BoardInfoWrapper.ResolveVideoInput(BoardId, (uint)i, ref location);
                                identityInfo.LocalInst = i;
                                identityInfo.Location = location;

                                // ForceValues writes identity-derived values into the stored
                                // record. The configured video standard is then stamped on top, so
                                // the current standard wins over any stored one.
                                VideoInput.ForceValues(dataStore, identityInfo);

                                dataStore["Standard"] = VideoStandard;

                                videoInput = new VideoInput(new VideoInputBase(dataStore), vilState, vim);
                            }

                            if (videoInput == null)
                            {
                                // Retrieving id "-1" with the create flag yields a new
                                // configuration record, which is then filled with this board's id
                                // and the standard.
                                VideoInputConfiguration newStore = Configuration.Retrieve<VideoInputConfiguration>("-1", "VideoInput", true);

                                newStore["BoardId"] = (int)boardInfo.BoardId;
                                newStore["Standard"] = VideoStandard;

                                BoardInfoMediaIoLocation location = new BoardInfoMediaIoLocation();
                                BoardInfoWrapper.ResolveVideoInput(BoardId, (uint)i, ref location);
                                identityInfo.LocalInst = i;
                                identityInfo.Location = location;

                                VideoInput.UpdateDefaultValues(newStore, identityInfo, vim);

                                VideoInputBase vib = new VideoInputBase(newStore);
                                videoInput = new VideoInput(new VideoInputBase(i, vib), vilState, vim);
                                m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Verbose, "CreateVideoInput boot detected sensor {0}", videoInput.BootDetectedSensor);

                                // A sensor detected at boot overrides the default HdSensor name.
                                // When none was detected, the default from UpdateDefaultValues
                                // stays.
                                if (videoInput.BootDetectedSensor != VideoSensorType.none)
                                {
                                    videoInput.HdSensor = VideoSensorBase.SensorTypeString(videoInput.BootDetectedSensor, identityInfo);
                                }
                            }

                            if (videoInput != null)
                            {
                                m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Verbose, "CreateVideoInput detected HD sensor {0}", videoInput.HdSensor);
                                // This check runs for both stored and new inputs. An invalid
                                // sensor name is replaced with the default boot sensor, and the
                                // input is persisted at once so the correction is stored.
                                if( videoInput.CheckBootSensorValidity(videoInput.HdSensor) == false)
                                {
                                    string newSensorType = videoInput.GetDefaultBootSensorName();
                                    m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Warning, "CreateVideoInput invalid sensor type, changing {0} -> {1}",
                                        videoInput.HdSensor, newSensorType);
                                    videoInput.HdSensor = newSensorType;
                                    videoInput.Persist();
                                }

                                // An invalid InputSelect is corrected to the first allowed value.
                                // Unlike the sensor fix, it is not persisted here.
                                if (!AttributeValidation.CheckStringPossibleValue(videoInput.InputSelect, videoInput.InputSelectValues))
                                {
                                    string defInputSelect = videoInput.InputSelectValues.Split(new char[] { ',' })[0];
                                    m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Warning, "CreateVideoInput invalid InputSelect, changing {0} -> {1}",
                                        videoInput.InputSelect, defInputSelect);
                                    videoInput.InputSelect = defInputSelect;
                                }

                                videoInput.ColorSpace = m_ColorSpace;
                                videoInput.UseOnlyOneInput = UseOnlyOneInput;

                                newVideoInputsList.Add(videoInput);
                            }
                        }
                        // Complete() is reached only after every input was built. Any earlier
                        // exception skips it, and the scope rolls back.
                        transaction.Complete();
                    }
                    catch (Exception H032BDEBUG)
                    {
                        m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Error, "H032BDEBUG " + H032BDEBUG);
                        // Returning null, rather than an empty list, signals failure. A board that
                        // reports zero inputs still returns an empty list.
                        return null;
                    }
                }
                return newVideoInputsList;
            }
            catch (Exception H032BDEBUG)
            {
                m_Logger.Log(TraceModule.MEDIA_INPUT, TraceLevel.Error, "H032BDEBUG " + H032BDEBUG);
                return null;
            }
        }

        /// <summary>
        /// Removes every input on the given board, or on all boards when BoardInfoBoard.All is
        /// passed. Each of the input's child objects is dropped from the matching manager
        /// collection and disposed. The board's hardware control objects are removed the same way.
        /// Everything runs under m_LockObject.
        /// </summary>
        private void RemoveVideoInput(BoardInfoBoard BoardId)
        {
            lock (m_LockObject)
            {
                // The keys are copied into an array first, because removing entries from
                // m_VideoInputsUID while enumerating its Keys would throw.
                int[] key = new int[m_VideoInputsUID.Keys.Count];
                m_VideoInputsUID.Keys.CopyTo(key, 0);

                foreach (int k in key)
                {
                    IVideoInput r = m_VideoInputsUID[k];
                    if (r.BoardId == (int)BoardId || (int)BoardId == (int)BoardInfoBoard.All)
                    {
                        m_VideoInputsUID.Remove(k);
                        m_VideoInputs.Remove(r.VideoInputId);

                        // Video sources are shut down before they are disposed. Sensors get the
                        // same treatment further down. The other child objects are only disposed.
                        foreach (IVideoSource vs in r.VideoSourceList)
                        {
                            m_VideoSources.Remove(vs);
                            vs.Base.Shutdown();
                            vs?.Dispose();
                        }

                        foreach (IVideoMotionRoi vmroi in r.Base.VideoMotionRoiList)
                        {
                            m_VideoMotionRois.Remove(vmroi);
                            (vmroi as IDisposable)?.Dispose();
                        }

                        foreach (IP2PMediaInputConnection p2pconn in r.Base.P2PConnectionList)
                        {
                            m_P2PVideoConnections.Remove(p2pconn);
                            (p2pconn as IDisposable)?.Dispose();
                        }

                        foreach (IVideoSensor vsen in r.Base.VideoSensorList)
                        {
                            m_VideoSensors.Remove(vsen);
                            vsen.Base.Shutdown();
                            (vsen as IDisposable)?.Dispose();
                        }

                        foreach (IVideoText vt in r.Base.VideoTextList)
                        {
                            m_VideoTexts.Remove(vt);
                            (vt as IDisposable)?.Dispose();
                        }

                        foreach (IVideoPrivacy vp in r.Base.VideoPrivacyList)
                        {
                            m_VideoPrivacys.Remove(vp);
                            (vp as IDisposable)?.Dispose();
                        }

                        foreach (IVideoPtz vptz in r.Base.VideoPtzList)
                        {
                            m_VideoPtzs.Remove(vptz);
                            // PTZ objects are also unregistered through UnregisterPtzVideoInput
                            // before disposal, so that registration is undone for each removed
                            // PTZ.
                            UnregisterPtzVideoInput(vptz);
                            (vptz as IDisposable)?.Dispose();
                        }

                        foreach (IVideoPtzPrivacy vptp in r.Base.VideoPtzPrivacyList)
                        {
                            m_VideoPtzPrivacies.Remove(vptp);
                            (vptp as IDisposable)?.Dispose();
                        }

                        foreach (IVideoSensorText vst in r.Base.VideoSensorTextList)
                        {
                            m_VideoSensorTexts.Remove(vst);
                            (vst as IDisposable)?.Dispose();
                        }

                        foreach (IVideoPtzCustomCommand vptz in r.Base.VideoPtzCustomCommandList)
                        {
                            m_VideoPtzCustomCommands.Remove(vptz);
                            (vptz as IDisposable)?.Dispose();
                        }

                        foreach (IVideoInputIveMarking vivem in r.Base.VideoInputIveMarkingList)
                        {
                            m_VideoInputIveMarking.Remove(vivem);
                            (vivem as IDisposable)?.Dispose();
                        }

                        (r as IDisposable)?.Dispose();
                    }
                }

                // ToList takes a snapshot of the matching controls, so removing them from
                // m_VideoInputHwCtrl inside the loop does not break the enumeration.
                foreach (var vivhw in m_VideoInputHwCtrl.Where(vivhw => vivhw.BoardId == (int)BoardId || BoardId == BoardInfoBoard.All).ToList())
                {
                    m_VideoInputHwCtrl.Remove(vivhw);
                    // The dictionary is keyed by each control's ToString() value, so the same
                    // string is used to remove it.
                    m_VideoInputHwCtrlDict.Remove(vivhw.ToString());
                    (vivhw as IDisposable)?.Dispose();
                }
            }
        }

        #endregion Private Methods

        #endregion Methods
    }
}
