/*
 * Wraps a cloud-hosted BranoZo device as a local protocol device. Starting it gets the
 * organization and device helpers, builds one video input per cloud video source, creates a pool
 * of playback sources for each input, and starts an archive and a background monitor thread. Live
 * and playback sessions are held in a two-level dictionary under one lock, which the monitor
 * thread also takes. The outer key is board id plus cloud source id; the inner key is a profile id
 * for live sessions or a cloud session id for playback. Refresh re-reads the cloud configuration
 * and rebuilds only inputs that appeared, changed or disappeared, and StopInternal undoes the
 * start and hands the device helper back.
 */
namespace Ion.BranoZo.Client.Protocol
{
    #region Using Directives

    using Ion.Cloud.Client.VideoServer;
    using Ion.Cloud.Client.VideoServer.Interfaces;
    using Ion.Common.Protocol;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Framework.UnitDiscovery;
    using Ion.Services.Cloud.BranoZo;
    using Ion.Services.Devices.Common;
    using Ion.Services.Media;
    using Ion.Services.Media.Common;
    using Ion.Services.Media.Recorder;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Ion.Services.Core.Common;

    #endregion

    /// <summary>
    /// Protocol device to communicate with BranoZo.
    /// </summary>
    [ProtocolAttribute(DeviceProtocol.BranoZo)]
    public class BranoZoDevice : Device, IBranoZoDevice
    {
        #region Constants

        /// <summary>
        /// Timeout of the suspended playback source monitoring thread.
        /// </summary>
        const int c_MonitorSuspendedPlaybackSourceTimeout = 1000;

        /// <summary>
        /// Timeout in seconds for a playback source to remain suspended.
        /// </summary>
        const int c_SuspendedPlaybackSourceTimeoutSeconds = 30;

        /// <summary>
        /// Maximum playback sources per device (up to 10 concurrent playback sessions).
        /// </summary>
        const int c_MaxConcurrentPlaybackSources = 10;

        #endregion

        #region Private fields

        /// <summary>
        /// Video input manager.
        /// </summary>
        private IVideoInputManager m_VideoInputManager;

        /// <summary>
        /// Video playback service.
        /// </summary>
        private IVideoPlaybackService m_VideoPlaybackService;

        /// <summary>
        /// BranoZo organization client helper.
        /// </summary>
        private IBranoZoOrganizationClientHelper m_BranoZoOrganizationClientHelper;

        /// <summary>
        /// BranoZo device client helper.
        /// </summary>
        private IBranoZoDeviceClientHelper m_BranoZoDeviceClientHelper;

        /// <summary>
        /// List of video inputs of the device.
        /// </summary>
        private readonly Dictionary<string, IVideoInput> m_VideoInputs = new Dictionary<string, IVideoInput>();

        /// <summary>
        /// List of video playback inputs of the device.
        /// </summary>
        private readonly Dictionary<string, IVideoPlaybackInput> m_VideoPlaybackInputs = new Dictionary<string, IVideoPlaybackInput>();

        /// <summary>
        /// Video streaming instances dictionary.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, BranoZoVideoStreamingInstance>> m_VideoStreamingInstanceDictionary = new Dictionary<string, Dictionary<string, BranoZoVideoStreamingInstance>>();
        /// <summary>
        /// All live streaming instances share this session manager, and all playback instances
        /// share the one on the next line; each manager gets its own VideoServer created along with
        /// the device.
        /// </summary>
        private readonly LiveRtcSessionManager m_LiveSessionManager = new LiveRtcSessionManager(new VideoServer());
        private readonly PlaybackRtcSessionManager m_PlaybackSessionManager = new PlaybackRtcSessionManager(new VideoServer());

        /// <summary>
        /// Video streaming instances dictionary lock.
        /// </summary>
        private readonly object m_VideoStreamingInstanceDictionaryLock = new object();

        /// <summary>
        /// BranoZo archive.
        /// </summary>
        private BranoZoArchive m_BranoZoArchive;

        /// <summary>
        /// Flag to report error.
        /// </summary>
        private bool m_ErrorReported;

        /// <summary>
        /// Monitor suspended playback sources thread ID
        /// </summary>
        private int m_MonitorSuspendedPlaybackSourceThreadId = -1;

        /// <summary>
        /// Monitor suspended playback sources reset event
        /// </summary>
        private readonly ManualResetEvent m_MonitorSuspendedPlaybackSourceResetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Device activation info.
        /// </summary>
        private readonly BranoZoDeviceActivationInfo m_ActivationInfo;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="config">Configuration.</param>
        public BranoZoDevice(MemoryConfiguration config, BranoZoDeviceActivationInfo activationInfo)
            : base(config)
        {
            // Only stores the activation info; CloudDeviceId and OrganizationId read from it, so a
            // null value makes both return null instead of throwing.
            m_ActivationInfo = activationInfo;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Start StartInternal.
        /// </summary>
        protected override bool StartInternal()
        {
            try
            {
                // The organization helper is looked up by SecurityKey, so that property has to be
                // set before the device starts; a null helper ends the start with false and
                // nothing is logged.
                m_BranoZoOrganizationClientHelper = BranoZoOrganizationClientHelper.GetOrganizationClientHelperInstance(SecurityKey);
                if (m_BranoZoOrganizationClientHelper == null)
                {
                    return false;
                }

                m_BranoZoDeviceClientHelper = m_BranoZoOrganizationClientHelper.GetDeviceClientHelperInstance(CloudDeviceId);
                if (m_BranoZoDeviceClientHelper == null)
                {
                    return false;
                }

                // All four collections are checked because CreateVideoComponents reads both the
                // configuration list and the property list of video sources.
                if (m_BranoZoDeviceClientHelper.VideoSourceConfiguration == null ||
                    m_BranoZoDeviceClientHelper.VideoSourceConfiguration.VideoSources == null ||
                    m_BranoZoDeviceClientHelper.VideoSourceProperty == null ||
                    m_BranoZoDeviceClientHelper.VideoSourceProperty.VideoSources == null)
                {
                    m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Error, string.Format("BranoZoDevice - Start: {0} failed. VideoSources not found or not supported", BoardId));
                    return false;
                }

                BranoZoDeviceClientHelper.ResetStreamCount(OrganizationId, CloudDeviceId);
                m_Configuration["MacAddress"] = m_BranoZoDeviceClientHelper.MacAddress;
                m_Configuration["Model"] = m_BranoZoDeviceClientHelper.Model;
                m_Configuration["Host"] = "127.0.0.1";
                m_Configuration["SerialNumber"] = m_BranoZoDeviceClientHelper.Serial;
                // The archive has to exist before the loop below, because CreateVideoComponents
                // registers each new input with it.
                m_BranoZoArchive = new BranoZoArchive(m_BranoZoDeviceClientHelper, ComponentName, this);

                foreach (CloudVideoSource cloudVideoSource in m_BranoZoDeviceClientHelper.VideoSourceConfiguration.VideoSources)
                {
                    var cloudVideoSourceId = BranoZoDeviceClientHelper.GetCloudVideoSourceId(cloudVideoSource.Id.Value);
                    // Example: with Id 100 and a cloud source id of 0 the key is "1:100". A stale
                    // input under that key is unregistered, not as deleted, before the input is
                    // created again.
                    string sourceId = string.Format("1:{0}", Id + cloudVideoSourceId); // Since cloudVideoSourceId can be 0 we need to add an offset
                    UnregisterVideoInputSource(sourceId, false);
                    CreateVideoComponents(cloudVideoSource);
                }

                // Playback inputs are derived from m_VideoInputs, so they are built only after all
                // video inputs exist; on failure the partly registered playback sources are
                // removed again, but the start carries on.
                UnregisterVideoPlaybackSources();
                if (!CreateVideoPlaybackComponents())
                {
                    UnregisterVideoPlaybackSources();
                    LogMessage(System.Diagnostics.TraceLevel.Error, "Failed to create video playback components for " + CloudDeviceId + " on organization " + OrganizationId + ".");
                }

                // The archive is started only when at least one video input was created.
                if (m_VideoInputs.Count > 0)
                {
                    m_BranoZoArchive.Start();
                }

                AddPropertyRegInfo("CloudDeviceId");
                AddPropertyRegInfo("MacAddress");
                AddPropertyRegInfo("SerialNumber");
                AddPropertyRegInfo("Model");
                AddPropertyRegInfo("OnvifScopes");
                ServiceManager.GetInstance().RegisterComponentAttributes(this);

                // The -1 sentinel stops a second start from creating a second monitor thread; the
                // event is reset first because a previous stop left it signalled, which would end
                // the new loop at once.
                if (m_MonitorSuspendedPlaybackSourceThreadId == -1)
                {
                    m_MonitorSuspendedPlaybackSourceResetEvent.Reset();
                    m_MonitorSuspendedPlaybackSourceThreadId = ThreadManager.GetInstance().CreateThread("MonitorSuspendedPlaybackSource", MonitorSuspendedPlaybackSourceThread, true, null);
                }

                m_IsStarted = true;
            }
            catch (Exception ex)
            {
                // Only the first exception in a run of failed starts is logged; a successful start
                // clears the flag, so a later failure is reported again.
                if (!m_ErrorReported)
                {
                    LogMessage(System.Diagnostics.TraceLevel.Error, "Exception while starting device " + CloudDeviceId + " on organization " + OrganizationId + ". Exception: " + ex.Message);
                    m_ErrorReported = true;
                }
            }

            if (m_IsStarted)
            {
                m_ErrorReported = false;
            }

            // False after any exception or early return, true only when every step above
            // completed.
            return m_IsStarted;
        }

        /// <summary>
        /// Runs until the reset event is set; WaitOne returns false on each one-second timeout, so
        /// the loop body runs about once a second. Any exception ends only the current pass.
        /// </summary>
        private void MonitorSuspendedPlaybackSourceThread()
        {
            while (!m_MonitorSuspendedPlaybackSourceResetEvent.WaitOne(c_MonitorSuspendedPlaybackSourceTimeout))
            {
                try
                {
                    // Suspended instances are collected first and closed in a second pass because
                    // StopStreamingSession removes entries from the dictionaries being enumerated,
                    // which would break the foreach.
                    var suspendedPlaybackStreams = new List<BranoZoVideoPlaybackStreamingInstance>();

                    lock (m_VideoStreamingInstanceDictionaryLock)
                    {
                        foreach (var streamingInstanceList in m_VideoStreamingInstanceDictionary)
                        {
                            foreach (var streamingInstance in streamingInstanceList.Value)
                            {
                                var playbackStreamingInstance = streamingInstance.Value as BranoZoVideoPlaybackStreamingInstance;
                                if (playbackStreamingInstance != null)
                                {
                                    var cloudVideoSource = playbackStreamingInstance.VideoPlaybackSource as BranoZoVideoPlaybackSource;
                                    // This assumes every playback instance holds a
                                    // BranoZoVideoPlaybackSource. Any other type would throw
                                    // here, the exception would be swallowed, and the scan would
                                    // end for this cycle.
                                    if (cloudVideoSource.StreamingState == StreamingState.Suspended)
                                    {
                                        suspendedPlaybackStreams.Add(streamingInstance.Value as BranoZoVideoPlaybackStreamingInstance);
                                    }
                                }
                            }
                        }

                        // Still inside the lock; StopStreamingSession takes the same lock again,
                        // which a C# lock allows on the same thread. Example: a source suspended
                        // for 31 seconds reaches the 30-second limit and is closed and its session
                        // removed, while one suspended for 12 seconds is only logged.
                        suspendedPlaybackStreams.ForEach((playbackSourceStreamingInstance) =>
                        {

                            BranoZoVideoPlaybackSource playbackSource = playbackSourceStreamingInstance.VideoPlaybackSource as BranoZoVideoPlaybackSource;
                            var suspendedDuration = playbackSource.SuspendedDuration;
                            m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, string.Format("BranoZoDevice - Suspended playback source {0}) to {1} secs", (playbackSourceStreamingInstance.VideoPlaybackSource as BranoZoVideoPlaybackSource).VideoStreamManagerStreamId, suspendedDuration.TotalSeconds));
                            if (suspendedDuration.TotalSeconds >= c_SuspendedPlaybackSourceTimeoutSeconds)
                            {
                                playbackSource.Close();
                                // The instance's own source id and session id are passed, so the
                                // same key is rebuilt that StartPlaybackSession used to store it.
                                StopStreamingSession(playbackSourceStreamingInstance.CloudVideoSourceId, playbackSourceStreamingInstance.SessionId);
                            }
                        });
                    }
                }
                catch
                {
                }
            }
            // Clearing the id lets a later StartInternal create the thread again.
            m_MonitorSuspendedPlaybackSourceThreadId = -1;
        }


        /// <summary>
        /// Start StopInternal.
        /// </summary>
        protected override bool StopInternal(bool deleted)
        {
            m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, string.Format("BranoZoDevice - Stopping: {0}", BoardId));
            // Both flags are cleared before the teardown, and nothing below sets m_IsStarted
            // again, so the method returns false.
            m_IsStarted = false;
            m_ErrorReported = false;

            IServiceManager serviceManager = ServiceManager.GetInstance();
            serviceManager?.UnregisterComponentAttributes(this);

            // Playback sources are removed while m_VideoInputs still holds the keys they are
            // looked up by; UnregisterVideoInputSource below empties that dictionary, after which
            // this call would find nothing.
            UnregisterVideoPlaybackSources();

            // The archive is null if StartInternal stopped before creating it, hence the
            // null-conditional calls.
            m_BranoZoArchive?.Stop();
            m_BranoZoArchive?.Dispose();

            // A null source id unregisters every input; deleted is passed on to the video input
            // manager.
            UnregisterVideoInputSource(null, deleted);

            // Setting the event ends the monitor loop, and StopThread waits up to 2000 ms. The id
            // is cleared here as well, so the next start creates a new thread even if the thread
            // has not reached its own reset.
            if (m_MonitorSuspendedPlaybackSourceThreadId != -1)
            {
                m_MonitorSuspendedPlaybackSourceResetEvent.Set();
                ThreadManager.GetInstance().StopThread(m_MonitorSuspendedPlaybackSourceThreadId, 2000);
                m_MonitorSuspendedPlaybackSourceThreadId = -1;
            }

            // As in StopStreamingSession, each playback source is marked Stopped before its
            // instance is disposed; then the inner and outer dictionaries are emptied.
            lock (m_VideoStreamingInstanceDictionaryLock)
            {
                foreach (var streamingInstanceList in m_VideoStreamingInstanceDictionary)
                {
                    foreach (var streamingInstance in streamingInstanceList.Value)
                    {
                        if ((streamingInstance.Value as BranoZoVideoPlaybackStreamingInstance)?.VideoPlaybackSource != null)
                        {
                            (streamingInstance.Value as BranoZoVideoPlaybackStreamingInstance).VideoPlaybackSource.StreamingState = StreamingState.Stopped;
                        }
                        streamingInstance.Value.Dispose();
                    }
                    streamingInstanceList.Value.Clear();
                }
                m_VideoStreamingInstanceDictionary.Clear();
            }

            // This field is null if StartInternal did not get as far as getting the organization
            // helper; nothing is released then.
            m_BranoZoOrganizationClientHelper?.ReleaseDeviceClientHelperInstance(CloudDeviceId);
            // With both helpers gone, Model, OnvifScopes and IsConnected fall back to their
            // defaults, and the session start methods get no response and fail.
            m_BranoZoDeviceClientHelper = null;
            m_BranoZoOrganizationClientHelper = null;

            return m_IsStarted;
        }

        #endregion

        #region IBranoZoDevice interface implementation

        /// <summary>
        /// Device activation info.
        /// </summary>
        public BranoZoDeviceActivationInfo DeviceActivationInfo
        {
            get
            {
                return m_ActivationInfo;
            }
        }

        /// <summary>
        /// BranoZo device identifier.
        /// </summary>
        [Property(ComponentAttributeName = "#.clouddeviceid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
        public string CloudDeviceId
        {
            get
            {
                // Null when no activation info was passed to the constructor.
                return m_ActivationInfo?.DeviceId;
            }
        }

        /// <summary>
        /// BranoZo device model.
        /// </summary>
        [Property(ComponentAttributeName = "#.model", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
        public override string Model
        {
            get
            {
                // "N/A" before a start, after a stop, or when the helper has no device
                // information.
                if (m_BranoZoDeviceClientHelper != null && m_BranoZoDeviceClientHelper.DeviceInformation != null)
                {
                    return m_BranoZoDeviceClientHelper.DeviceInformation.Model;
                }

                return "N/A";
            }
        }

        /// <summary>
        /// ONVIF scopes.
        /// </summary>
        [Property(ComponentAttributeName = "#.onvifscopes", IsPublic = false, ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
        public List<OnVifScope> OnvifScopes
        {
            get
            {
                // Defaults used in the name and hardware scopes when no device information is
                // available.
                string name = "N/A";
                string hardware = "N/A";

                List<OnVifScope> onVifScopes = new List<OnVifScope>();
                if (m_BranoZoDeviceClientHelper != null && m_BranoZoDeviceClientHelper.DeviceInformation != null)
                {
                    name = m_BranoZoDeviceClientHelper.DeviceInformation.DisplayName;
                    // Spaces become hyphens so the value forms one scope path segment, then the
                    // text goes through StringUtility.ToXml. Example: "Front Door" becomes
                    // "Front-Door" before that step.
                    name = StringUtility.ToXml(name.Replace(" ", "-"));
                    hardware = m_BranoZoDeviceClientHelper.DeviceInformation.Model;
                    hardware = StringUtility.ToXml(hardware.Replace(" ", "-"));
                }

                // Six scopes are added in every case; the two further scopes below depend on
                // product features.
                onVifScopes.Add(new OnVifScope("onvif://www.onvif.org/hardware", true, true));
                onVifScopes.Add(new OnVifScope("onvif://www.onvif.org/type", true, true));
                onVifScopes.Add(new OnVifScope("onvif://www.onvif.org/name/" + name, true, true));
                onVifScopes.Add(new OnVifScope("onvif://www.onvif.org/hardware/" + hardware, true, true));
                onVifScopes.Add(new OnVifScope("onvif://www.onvif.org/type/video_encoder", true, true));
                onVifScopes.Add(new OnVifScope("onvif://www.onvif.org/Profile/Streaming", true, true));

                // Profile G is listed only with the recorder feature, and the audio encoder type
                // only with the audio encoder feature.
                if (ProductManager.GetInstance().IsFeatureSupported("video.recorder") == true)
                {
                    onVifScopes.Add(new OnVifScope("onvif://www.onvif.org/Profile/G", true, false));
                }

                if (ProductManager.GetInstance().IsFeatureSupported("audio.encoder") == true)
                {
                    onVifScopes.Add(new OnVifScope("onvif://www.onvif.org/type/audio_encoder", true, false));
                }

                return onVifScopes;
            }
        }

        /// <summary>
        /// BranoZo organization identifier.
        /// </summary>
        public string OrganizationId
        {
            get
            {
                return m_ActivationInfo?.OrganizationId;
            }
        }

        /// <summary>
        /// Device protocol.
        /// </summary>
        protected override DeviceProtocol CurrentDeviceProtocol
        {
            get
            {
                return DeviceProtocol.BranoZo;
            }
        }

        /// <summary>
        /// Indicate if the device is connected.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                // Case-insensitive match of the connection status against "connected"; false when
                // the helper or its device information is null.
                return m_BranoZoDeviceClientHelper?.DeviceInformation?.ConnectionStatus.Equals("connected", StringComparison.InvariantCultureIgnoreCase) ?? false;
            }
        }

        /// <summary>
        /// Starts at most one live instance per source and profile. Key example: BoardId 100 and
        /// source "2" give "102". A non-numeric source id throws FormatException from
        /// Convert.ToInt32 before the lock is taken.
        /// </summary>
        public bool StartLiveSession(string cloudVideoSourceId, string cloudProfileId)
        {
            bool success = false;
            int sourceId = BoardId + Convert.ToInt32(cloudVideoSourceId);
            string key = sourceId.ToString();

            bool createNew = true;
            bool createEntry = false;

            lock (m_VideoStreamingInstanceDictionaryLock)
            {
                if (m_VideoStreamingInstanceDictionary.TryGetValue(key, out var entries))
                {
                    // When an instance already exists for this profile, nothing is requested and
                    // the method returns false.
                    createNew = !entries.ContainsKey(cloudProfileId);
                }
                else
                {
                    createEntry = true;
                }

                if (createNew)
                {
                    try
                    {
                        // The cloud request runs while the lock is held, so other session starts,
                        // stops and the monitor pass wait for it. A null helper yields a null
                        // response and a false result.
                        string response = m_BranoZoDeviceClientHelper?.StartLiveSession(CloudDeviceId, cloudVideoSourceId, cloudProfileId);
                        if (response != null)
                        {
                            var subscribeStreamResponseObject =
                                StreamResponseHelper.DeserializeCloudLiveStream(response);

                            // The outer entry is added only after a usable response, so a failed
                            // request leaves no empty entry.
                            if (createEntry)
                            {
                                m_VideoStreamingInstanceDictionary.Add(key, new Dictionary<string, BranoZoVideoStreamingInstance>());
                            }

                            // Add would throw on a duplicate profile id, but the check above was
                            // made under the same lock.
                            m_VideoStreamingInstanceDictionary[key].Add(cloudProfileId,
                                new BranoZoVideoLiveStreamingInstance(cloudVideoSourceId, key,
                                    cloudProfileId, subscribeStreamResponseObject, m_LiveSessionManager));
                            m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, "BranoZoDevice - Start a live session for source " + cloudVideoSourceId);
                            // Logs the kind of every instance now held under this key.
                            m_VideoStreamingInstanceDictionary[key].Values.ToList().ForEach(
                                (streamingInstance) =>
                                {
                                    m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, "\tStreaming instance: " +
                                                                                        (streamingInstance is
                                                                                            BranoZoVideoLiveStreamingInstance
                                                                                            ? "live"
                                                                                            : "playback"));
                                });
                            success = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the request, in deserialization or in constructing the
                        // instance is logged, and the method returns false.
                        LogMessage(System.Diagnostics.TraceLevel.Error, string.Format("Could not connect to cloud properly : {0}", ex));
                    }


                }
            }

            return success;
        }

        public bool IsLiveStreamAvailable(string cloudVideoSourceId, string cloudProfileId)
        {
            // Both the configured ids and the requested id go through GetCloudVideoSourceId before
            // they are compared.
            var cloudVideoSource = m_BranoZoDeviceClientHelper?.VideoSourceConfiguration?.VideoSources?.FirstOrDefault(
                (vs) =>
                {
                    return BranoZoDeviceClientHelper.GetCloudVideoSourceId(vs.Id.Value) == BranoZoDeviceClientHelper.GetCloudVideoSourceId(cloudVideoSourceId);
                });

            // A missing source, online flag or enabled flag counts as unavailable.
            if (cloudVideoSource?.IsOnline?.Value == null || cloudVideoSource == null || cloudVideoSource.Enabled?.Value == null)
            {
                return false;
            }

            // Both flags must parse as true; bool.Parse throws for text other than true or false
            // in any letter case.
            return bool.Parse(cloudVideoSource.IsOnline.Value) && bool.Parse(cloudVideoSource.Enabled.Value);
        }

        public string StartPlaybackSession(string cloudVideoSourceId, DateTime startDateTime, uint streamId)
        {
            string sessionId = null;
            // The key is built from the id as passed in, before the "0" substitution below, so it
            // matches the key StopStreamingSession and the monitor compute from the same id.
            string key = (BoardId + Convert.ToInt32(cloudVideoSourceId)).ToString();
            lock (m_VideoStreamingInstanceDictionaryLock)
            {
                // Unlike the live path, the outer entry is created before the cloud request, so a
                // failed request leaves an empty inner dictionary.
                if (!m_VideoStreamingInstanceDictionary.ContainsKey(key))
                {
                    m_VideoStreamingInstanceDictionary.Add(key, new Dictionary<string, BranoZoVideoStreamingInstance>());
                }
                try
                {
                    var sourceId = cloudVideoSourceId;
                    // This is a workaround for the device manager API sending us source id 0 for a single cam system
                    // We need to send the source id videoinput_1:0 to the cloud instead so that the playback request works
                    if (sourceId == "0")
                    {
                        sourceId = "videoinput_1:0";
                    }
                    // A null helper or an empty cloud response leaves sessionId null, which is
                    // what the caller receives.
                    string response = m_BranoZoDeviceClientHelper?.StartPlaybackSession(CloudDeviceId, sourceId, startDateTime);
                    if (response != null)
                    {
                        var playbackInfoResponseObject =
                            StreamResponseHelper.DeserializeCloudPlaybackStream(response);

                        sessionId = playbackInfoResponseObject.SessionId;

                        m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, "SessionID = " + sessionId);
                        // Playback instances are keyed by the session id from the cloud. A session
                        // id that repeats under the same key makes Add throw, as does a failed start
                        // of the instance, and the exception is logged by the catch below, which
                        // returns no session id.
                        m_VideoStreamingInstanceDictionary[key].Add(sessionId,
                            new BranoZoVideoPlaybackStreamingInstance(cloudVideoSourceId, key,
                                playbackInfoResponseObject, m_PlaybackSessionManager, streamId));
                        // This logs the substituted id sent to the cloud, while the instance keeps
                        // the id as passed in.
                        m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, "BranoZoDevice - Start a playback session for source " + sourceId);
                        m_VideoStreamingInstanceDictionary[key].Values.ToList().ForEach(
                            (streamingInstance) =>
                            {
                                m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info,
                                    "\tStreaming instance: " + (streamingInstance is BranoZoVideoLiveStreamingInstance ? "live" : "playback"));
                            });
                    }
                }
                catch (Exception ex)
                {
                    LogMessage(System.Diagnostics.TraceLevel.Error, string.Format("Could not connect to cloud properly : {0}", ex));
                    sessionId = null;
                }
            }

            return sessionId;
        }

        public bool PlaybackPlay(string sessionId, double speed)
        {
            // Play, pause and seek only forward the command with the cloud session id. They do not
            // read the streaming-instance dictionary, and they need the device helper that
            // StartInternal sets.
            return m_BranoZoDeviceClientHelper.SendPlaybackPlayCommand(CloudDeviceId, sessionId, speed);
        }

        public bool PlaybackPause(string sessionId)
        {
            return m_BranoZoDeviceClientHelper.SendPlaybackPauseCommand(CloudDeviceId, sessionId);
        }

        public bool PlaybackSeek(string sessionId, DateTime seekDateTime)
        {
            return m_BranoZoDeviceClientHelper.SendPlaybackSeekCommand(CloudDeviceId, sessionId, seekDateTime);
        }

        /// <summary>
        /// Stops a live session by profile id or a playback session by session id; an unknown key
        /// is ignored. A non-numeric source id throws from Convert.ToInt32 inside the lock, and the
        /// lock is released as the exception leaves.
        /// </summary>
        public void StopStreamingSession(string cloudVideoSourceId, string profileIdOrSessionId)
        {
            lock (m_VideoStreamingInstanceDictionaryLock)
            {
                string key = (BoardId + Convert.ToInt32(cloudVideoSourceId)).ToString();
                if (m_VideoStreamingInstanceDictionary.TryGetValue(key, out var entries)
                    &&
                    entries.TryGetValue(profileIdOrSessionId, out var streamingInstance)
                    )
                {
                    // Marking the playback source Stopped leaves it no longer Suspended, so the
                    // monitor thread does not collect it again.
                    if ((streamingInstance as BranoZoVideoPlaybackStreamingInstance)?.VideoPlaybackSource != null)
                    {
                        (streamingInstance as BranoZoVideoPlaybackStreamingInstance).VideoPlaybackSource.StreamingState = StreamingState.Stopped;
                    }

                    // The entry is removed before the instance is disposed, and the lock is held
                    // throughout, so no other caller can reach the instance during disposal.
                    m_VideoStreamingInstanceDictionary[key].Remove(profileIdOrSessionId);
                    streamingInstance.Dispose();
                    m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, "BranoZoDevice - Stop a streaming session for source " + cloudVideoSourceId + " : " + profileIdOrSessionId);
                    m_VideoStreamingInstanceDictionary[key].Values.ToList().ForEach(
                        (instance) =>
                        {
                            m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, "\tStreaming instance: " + (instance is BranoZoVideoLiveStreamingInstance ? "live" : "playback"));
                        });
                }
            }
        }

        public List<IBranoZoVideoInput> GetVideoInputs()
        {
            // Inputs that are not IBranoZoVideoInput show up as null entries because of the as
            // cast. The input dictionary is read without a lock.
            List<IBranoZoVideoInput> videoSources = new List<IBranoZoVideoInput>();
            foreach (IVideoInput input in m_VideoInputs.Values)
            {
                videoSources.Add(input as IBranoZoVideoInput);
            }

            return videoSources;
        }

        public IBranoZoVideoInput GetVideoInput(string inputId)
        {
            // The indexer throws KeyNotFoundException for an unknown id; an input of another type
            // yields null.
            return m_VideoInputs[inputId] as IBranoZoVideoInput;
        }

        public void Synchronize()
        {
        }
        /// <summary>
        /// Refreshes the cloud data, then compares it with the registered inputs. inputsToRemove
        /// starts with every known key, and each source still in the cloud configuration removes
        /// its own key. The keys left over belong to sources gone from the cloud and are
        /// unregistered as deleted.
        /// </summary>
        public void Refresh()
        {
            var hasChanged = false;

            List<string> inputsToRemove = new List<string>(m_VideoInputs.Keys);

            m_BranoZoDeviceClientHelper?.Refresh();
            // When the helper is null or has no source list, the loop is skipped, so every known
            // input remains in inputsToRemove and is deleted below.
            if (m_BranoZoDeviceClientHelper?.VideoSourceConfiguration?.VideoSources != null)
            {
                foreach (var cloudVideoSource in m_BranoZoDeviceClientHelper.VideoSourceConfiguration.VideoSources)
                {
                    var changed = false;
                    // Same key scheme as in StartInternal: "1:" followed by Id plus the normalized
                    // cloud id.
                    string sourceId = string.Format("1:{0}", Id + BranoZoDeviceClientHelper.GetCloudVideoSourceId(cloudVideoSource.Id.Value)); // Since cloudVideoSourceId can be 0 we need to add an offset
                    if (!m_VideoInputs.ContainsKey(sourceId))
                    {
                        changed = true;
                    }
                    else
                    {
                        // The current profile is the encoder configuration of the input's first
                        // video source, or null when it has none. Any difference from the cloud's
                        // first profile, as judged by CloudVideoProfileComparer, counts as a
                        // change.
                        var cloudVideoProfile = m_VideoInputs[sourceId].VideoSourceList?.Count > 0 ? (m_VideoInputs[sourceId].VideoSourceList[0] as IBranoZoVideoSource)?.CloudVideoEncoderConfiguration : null;
                        if (!CloudVideoProfileComparer.Instance.Equals(cloudVideoProfile, cloudVideoSource.VideoProfiles[0]))
                        {
                            changed = true;
                        }
                    }

                    // A new or changed source is torn down, playback first and then the input, not
                    // as deleted, and rebuilt from the new cloud data.
                    if (changed)
                    {
                        UnregisterVideoPlaybackSources(sourceId);
                        UnregisterVideoInputSource(sourceId, false);
                        CreateVideoComponents(cloudVideoSource);
                        hasChanged = true;
                    }
                    inputsToRemove.Remove(sourceId);
                }
            }

            inputsToRemove.ForEach(input =>
            {
                UnregisterVideoPlaybackSources(input);
                UnregisterVideoInputSource(input, true);
                hasChanged = true;
            });

            // Any addition, change or removal rebuilds the playback inputs and sources for all
            // inputs, since CreateVideoPlaybackComponents creates them as one set.
            if (hasChanged)
            {
                UnregisterVideoPlaybackSources();
                if (!CreateVideoPlaybackComponents())
                {
                    UnregisterVideoPlaybackSources();
                    LogMessage(System.Diagnostics.TraceLevel.Error, "Failed to create video playback components for " + CloudDeviceId + " on organization " + OrganizationId + ".");
                }
            }
        }

        /// <summary>
        /// This method and IsStreamAllowed run the same limit check. AcquireStreamLicense and
        /// ReleaseStreamLicense report a stream start or stop, each passing the organization,
        /// device and input ids to the static helper.
        /// </summary>
        public bool CanAcquireStreamLicense(string inputId)
        {
            return !BranoZoDeviceClientHelper.IsStreamLimitReached(OrganizationId, CloudDeviceId, inputId);
        }

        public bool AcquireStreamLicense(string inputId)
        {
            return BranoZoDeviceClientHelper.StreamStarted(OrganizationId, CloudDeviceId, inputId);
        }

        public void ReleaseStreamLicense(string inputId)
        {
            BranoZoDeviceClientHelper.StreamStopped(OrganizationId, CloudDeviceId, inputId);
        }

        public bool IsStreamAllowed(string inputId)
        {
            return !BranoZoDeviceClientHelper.IsStreamLimitReached(OrganizationId, CloudDeviceId, inputId);
        }

        /// <summary>
        /// Must be set before StartInternal, which uses it to get the organization helper.
        /// </summary>
        public string SecurityKey { get; set; }

        #endregion

        #region Private properties

        /// <summary>
        /// Video input manager.
        /// </summary>
        private IVideoInputManager VideoInputManager
        {
            get
            {
                // Looked up on first use; a null result is not kept, so the lookup runs again on
                // the next access.
                if (m_VideoInputManager == null)
                {
                    m_VideoInputManager = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IVideoInputManager;
                }

                return m_VideoInputManager;
            }
        }

        /// <summary>
        /// Input playback service.
        /// </summary>
        private IVideoPlaybackService VideoPlaybackService
        {
            get
            {
                // Resolved lazily, as VideoInputManager is, and looked up again while the service
                // lookup returns null.
                if (m_VideoPlaybackService == null)
                {
                    m_VideoPlaybackService = ServiceManager.GetInstance().GetService("VideoPlaybackService") as IVideoPlaybackService;
                }

                return m_VideoPlaybackService;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Create video components.
        /// </summary>
        /// <param name="cloudVideoSource">Cloud video source.</param>
        private void CreateVideoComponents(CloudVideoSource cloudVideoSource) 
        {
            // The collected pairs are initialized only after each input and its source exist,
            // inputs before sources, and are registered last.
            List<Tuple<CloudVideoSource, IBranoZoVideoInput>> branoZoVideoInputs = new List<Tuple<CloudVideoSource, IBranoZoVideoInput>>();
            List<Tuple<CloudVideoSource, CloudVideoProfile, IBranoZoVideoSource>> branoZoVideoSources = new List<Tuple<CloudVideoSource, CloudVideoProfile, IBranoZoVideoSource>>();
            Dictionary<string, IVideoInput> videoInputs = new Dictionary<string, IVideoInput>();

            if (m_BranoZoDeviceClientHelper?.VideoSourceConfiguration?.VideoSources == null)
            {
                return;
            }

            // A source without profiles gets no input, because the encoder type and the profile
            // token come from its first profile.
            if (cloudVideoSource.VideoProfiles == null || cloudVideoSource.VideoProfiles.Length == 0)
            {
                return;
            }

            // Copies the online state from the property entry with the matching normalized id into
            // the configuration entry, which IsLiveStreamAvailable reads later.
            if (m_BranoZoDeviceClientHelper?.VideoSourceProperty?.VideoSources != null)
            {
                var vsp = m_BranoZoDeviceClientHelper.VideoSourceProperty.VideoSources.FirstOrDefault(
                x =>
                {
                    return x != null && BranoZoDeviceClientHelper.GetCloudVideoSourceId(x.VideoSourceId) == BranoZoDeviceClientHelper.GetCloudVideoSourceId(cloudVideoSource.Id.Value);
                });

                if (vsp != null)
                {
                    cloudVideoSource.IsOnline.Value = Convert.ToBoolean(vsp.IsOnline).ToString();                   
                }
            }

            // If the property list is missing or differs in length from the configuration list, a
            // warning goes to OpenPlatformService when that service exists, and this source gets
            // no input.
            if (m_BranoZoDeviceClientHelper?.VideoSourceProperty?.VideoSources == null ||
                m_BranoZoDeviceClientHelper.VideoSourceConfiguration.VideoSources.Count() != m_BranoZoDeviceClientHelper.VideoSourceProperty.VideoSources.Count())
            {
                var service = ServiceManager.GetInstance().GetService("OpenPlatformService") as IOPSService;
                if (service == null)
                    return;
                
                LogMessageInfo info = new LogMessageInfo();
                info.TraceLevel = System.Diagnostics.TraceLevel.Warning;
                info.Organization = OrganizationId;
                info.Device = CloudDeviceId;
                info.Message = "Error initializing " + CloudDeviceId + " on organization " + OrganizationId + ". Device property for video sources are not the same as device configuration";
                service.OpenPlatformLogMessage(info);
                return;
            }

            // Example: a cloud id of 3 with a BaseDeviceId of 100 gives the input id "1:103".
            var cloudVideoSourceId = BranoZoDeviceClientHelper.GetCloudVideoSourceId(cloudVideoSource.Id.Value) + m_ActivationInfo.BaseDeviceId; // Since cloudVideoSourceId can be 0 we need to add an offset
            string videoInputId = string.Format("1:{0}", cloudVideoSourceId);
            // The encoder type text of the first profile is parsed into VideoSourceType without
            // regard to letter case; Enum.Parse throws for text that names no value, and the
            // exception reaches the caller.
            VideoSourceType videoSourceType = (VideoSourceType)Enum.Parse(typeof(VideoSourceType), cloudVideoSource.VideoProfiles[0]?.EncoderType?.Value, true);

            IVideoInput videoInput = null;
            // An input already registered under this id is reused; nothing is created for it, and
            // the loops below have nothing to do.
            if (m_VideoInputs.ContainsKey(videoInputId))
            {
                videoInput = m_VideoInputs[videoInputId];
            }

            if (videoInput == null && videoInputs.ContainsKey(videoInputId))
            {
                videoInput = videoInputs[videoInputId];
            }

            if (videoInput == null)
            {
                var splitResult = videoInputId.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // Example: "1:103" splits into "1" and "103". Joining the digits gives the unique
                // id 1103, the adapter is 1 - 1 = 0 and the port is 103.
                int serialNumberPortId = Convert.ToInt32(splitResult[0] + splitResult[1]);
                int adapter = Convert.ToInt32(splitResult[0]) - 1;
                int port = Convert.ToInt32(splitResult[1]);

                videoInput = new BranoZoVideoInput(
                    serialNumberPortId, // Unique Id of the input
                    adapter,// Adapter starts at 0 -- corresponds to first digit of input in web services API
                    port // Port -- corresponds to second digit of input in web services API
                    );
                branoZoVideoInputs.Add(
                    Tuple.Create(
                        cloudVideoSource,
                        videoInput as IBranoZoVideoInput));

                videoInputs.Add(videoInput.VideoInputId, videoInput);

                var profileToken = cloudVideoSource.VideoProfiles[0];
                var videoSource =
                    new BranoZoVideoSource(1, videoInput, videoSourceType);
                branoZoVideoSources.Add(
                    Tuple.Create(
                        cloudVideoSource,
                        profileToken,
                        videoSource as IBranoZoVideoSource)
                );

                // The video source is attached to the input before either of them is initialized.
                videoInput.Base.AddVideoSource(videoSource);
            }

            foreach (var videoInputSource in branoZoVideoInputs)
            {
                videoInputSource.Item2.Initialize(videoInputSource.Item1, this);
            }
            foreach (var videoSource in branoZoVideoSources)
            {
                videoSource.Item3.Initialize(
                    videoSource.Item1,
                    videoSource.Item2,
                    this);
            }
            foreach (var videoInputSource in branoZoVideoInputs)
            {
                videoInput = videoInputSource.Item2 as IVideoInput;
                // Registration with the manager happens for each new input; m_VideoInputs and the
                // archive get the input only when its key is not already present.
                VideoInputManager.RegisterVideoInput(videoInput);
                if (!m_VideoInputs.ContainsKey(videoInput.VideoInputId))
                {
                    m_VideoInputs.Add(videoInput.VideoInputId, videoInput);
                    m_BranoZoArchive.RegisterVideoSource(videoInput);
                }
            }
        }

        /// <summary>
        /// Create video playback components.
        /// </summary>
        private bool CreateVideoPlaybackComponents()
        {
            // Returns false on any exception; the callers then unregister all playback sources.
            try
            {
                List<IVideoPlaybackInput> playbackInputs = new List<IVideoPlaybackInput>();

                foreach (IVideoInput input in m_VideoInputs.Values)
                {
                    // The playback input name is the input's component name with "videoinput"
                    // replaced by "videoplayback"; the unregister methods look playback inputs up
                    // by "videoplayback_" plus the video input key.
                    IVideoPlaybackInput vpi = new BranoZoVideoPlaybackInput(null, input.ComponentName.Replace("videoinput", "videoplayback"));
                    playbackInputs.Add(vpi);
                }

                foreach (IVideoPlaybackInput vpi in playbackInputs)
                {
                    // The service returns the key the input is stored under; a key that is already
                    // present is not added a second time.
                    string key = VideoPlaybackService.RegisterVideoPlaybackInput(vpi);
                    if (!m_VideoPlaybackInputs.ContainsKey(key))
                    {
                        m_VideoPlaybackInputs.Add(key, vpi);
                    }
                }

                // With no video inputs no playback sources are created, and the method still
                // returns true.
                if (playbackInputs.Count > 0)
                {
                    string encryptKey;
                    RecorderService recoderService = ServiceManager.GetInstance().GetService("RecorderService") as RecorderService;
                    // Without a RecorderService, the playback sources get an empty encryption key.
                    encryptKey = recoderService != null ? recoderService.EncryptionKey : string.Empty;

                    // Playback commands are sent to the board/server asynchronously by VideoPlaybackManagerService, 
                    // so we need to register multiple playback sources for the device
                    m_VideoPlaybackInputs.Values.ToList().ForEach((vpi) => {
                        // Construct stream id for playback source by combining playback device id (boardId) and sourceId (here we use iteration from 1 to n)
                        var deviceId = ServiceManager.GetBoardIdFromComponentName(vpi.Input);
                        // Each playback input gets c_MaxConcurrentPlaybackSources sources, whose
                        // stream ids combine the board id with a slot index. Board ids outside 1
                        // to 65535 get no sources and are only logged.
                        if (deviceId > 0 && deviceId <= 0xFFFF) // Board id is a maximum of 16-bit unsigned long
                        {
                            // The board id moves up four bits, and the slot index 0 to 9 fills the
                            // low four bits. Example: board 18 becomes 288, so slots 1 to 10 use
                            // offsets 288 to 297, and two boards in range never share an offset.
                            var deviceIdShifted = deviceId << 4;
                            for (int sourceId = 1; sourceId <= c_MaxConcurrentPlaybackSources; sourceId++)
                            {
                                var offset = deviceIdShifted | (sourceId - 1);
                                // Each offset yields a video stream id and an audio stream id,
                                // using the primary and secondary tracks of the same generator.
                                var playbackStreamId = StreamIdGenerator.GetPlaybackStreamId((uint)offset, StreamIdGeneratorTrackId.Primary); // use video
                                var audioStreamId = StreamIdGenerator.GetPlaybackStreamId((uint)offset, StreamIdGeneratorTrackId.Secondary); // use audio
                                BranoZoVideoPlaybackSource playbackSource = new BranoZoVideoPlaybackSource(vpi, playbackStreamId, audioStreamId, encryptKey);
                                playbackSource.Initialize(this);
                                VideoPlaybackService.AddVideoPlaybackSource(deviceId, playbackSource);
                            }
                        }
                        else
                        {
                            LogMessage(System.Diagnostics.TraceLevel.Error, string.Format("CreateVideoPlaybackComponents: {0} - BoardId exceeds maximum value of 65535: {1}", this.BoardId, deviceId));
                        }

                    });
                }
            }
            catch (Exception e)
            {
                LogMessage(System.Diagnostics.TraceLevel.Error, string.Format("CreateVideoPlaybackComponents: {0} - Exception: {1}", this.BoardId, e));
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null sourceId unregisters every input. The keys are copied to a list first because
        /// entries are removed during the loop, and unknown ids are skipped.
        /// </summary>
        private void UnregisterVideoInputSource(string sourceId, bool deleted)
        {
            List<string> unregisterSourceIds = new List<string>();
            if (sourceId != null)
            {
                unregisterSourceIds.Add(sourceId);
            }
            else
            {
                unregisterSourceIds.AddRange(m_VideoInputs.Keys);
            }

            foreach (string unregisterSourceId in unregisterSourceIds)
            {
                IVideoInput videoInput = null;
                if (m_VideoInputs.TryGetValue(unregisterSourceId, out videoInput))
                {
                    // The archive is null when this runs from StartInternal before the archive is
                    // created, or after a failed start.
                    m_BranoZoArchive?.UnregisterVideoSource(videoInput);
                    VideoInputManager.UnregisterVideoInput(videoInput, deleted);
                    m_VideoInputs.Remove(unregisterSourceId);
                    m_Logger.Log(TraceModule.PROTOCOL, TraceLevel.Info, string.Format("BranoZoVideoInput - Unregister: {0} - deleted: {1}", unregisterSourceId, deleted));
                }
            }
        }

        /// <summary>
        /// Removes the playback input and the board's playback sources for a single input key, as
        /// used by Refresh.
        /// </summary>
        private void UnregisterVideoPlaybackSources(string id)
        {
            string playbackName = "videoplayback_" + id;
            VideoPlaybackService.UnregisterVideoPlaybackInput(playbackName);
            VideoPlaybackService.UnregisterVideoPlaybackSources(ServiceManager.GetBoardIdFromComponentName(id));
            m_VideoPlaybackInputs.Remove(playbackName);
        }

        /// <summary>
        /// Runs the same steps for every current input key, working from a copied list. With no
        /// inputs it does nothing, so it has to run before m_VideoInputs is emptied.
        /// </summary>
        private void UnregisterVideoPlaybackSources()
        {
            List<string> unregisterSourceIds = new List<string>();
            unregisterSourceIds.AddRange(m_VideoInputs.Keys);

            unregisterSourceIds.ForEach((key) =>
            {
                string playbackName = "videoplayback_" + key;
                VideoPlaybackService.UnregisterVideoPlaybackInput(playbackName);

                VideoPlaybackService.UnregisterVideoPlaybackSources(ServiceManager.GetBoardIdFromComponentName(key));

                m_VideoPlaybackInputs.Remove(playbackName);
            });
        }

        private void LogMessage(System.Diagnostics.TraceLevel traceLevel, string message)
        {
            // Messages go through the organization helper and are dropped while it is null, as
            // before the helper is obtained or after StopInternal.
            m_BranoZoOrganizationClientHelper?.LogMessage(new LogMessageInfo { TraceLevel = traceLevel, Organization = OrganizationId, Device = CloudDeviceId, Message = "BranoZoDevice: " + message });
        }

        #endregion
    }
}
