/*
 * Exposes a cloud gateway as a local device of the BranoZoGateway protocol. StartInternal builds
 * and initializes a BranoZoGatewayClient with SecurityKey, resets the stream license count, and
 * copies MAC address, model and serial into the configuration. It then creates one video input,
 * video source and playback input per cloud video source and registers them with the video input
 * manager, the playback service and a GatewayArchive. Live and playback sessions live in one
 * two-level dictionary under one lock. StopInternal unregisters the inputs, stops the archive and
 * disposes every session. License calls forward to the gateway client's static counting, keyed by
 * organization and cloud device id.
 */
using System;
using System.Collections.Generic;
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.BranoZo.Client;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Cloud.Client.VideoServer;
using System.Linq;
using Ion.Services.Core.Common;

namespace Ion.BranoZo.Protocol
{
    using IVideoServer = Ion.Cloud.Client.VideoServer.Interfaces.IVideoServer;

    /// <summary>
    /// Ties this class to DeviceProtocol.BranoZoGateway, the same value CurrentDeviceProtocol
    /// returns.
    /// </summary>
    [ProtocolAttribute(DeviceProtocol.BranoZoGateway)]
    public class GatewayDevice : Device, ICloudDevice, IDeviceLicensing, IDeviceSecurity
    {
        /// <summary>
        /// Both service fields are filled lazily by the VideoInputManager and VideoPlaybackService
        /// properties; read them through those properties, not directly.
        /// </summary>
        private IVideoInputManager m_VideoInputManager;
        private IVideoPlaybackService m_VideoPlaybackService;
        /// <summary>
        /// Null before the first start and after a failed client Initialize. OrganizationId, the
        /// session methods and the license methods all dereference it.
        /// </summary>
        private BranoZoGatewayClient m_BranoZoGatewayClient;
        private GatewayArchive m_GatewayArchive;

        /// <summary>
        /// Keyed by VideoInputId. UnregisterVideoInputSource empties it at every start and stop.
        /// </summary>
        private readonly Dictionary<string, IVideoInput> m_VideoInputs =
            new Dictionary<string, IVideoInput>();

        /// <summary>
        /// Keyed by the id the playback service returns on registration; that same id is needed to
        /// unregister.
        /// </summary>
        private readonly Dictionary<string, IVideoPlaybackInput> m_VideoPlaybackInputs =
            new Dictionary<string, IVideoPlaybackInput>();

        /// <summary>
        /// Outer key is the video source id. The inner key is the profile id for live instances and
        /// the cloud session id for playback instances, so one source can hold both kinds at once.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, GatewayVideoStreamingInstance>>
            m_VideoStreamingInstanceDictionary =
                new Dictionary<string, Dictionary<string, GatewayVideoStreamingInstance>>();

        /// <summary>
        /// The live and playback managers each get their own VideoServer instance.
        /// </summary>
        private readonly LiveRtcSessionManager m_LiveSessionManager =
            new LiveRtcSessionManager(new Services.Cloud.BranoZo.VideoServer());

        private readonly PlaybackRtcSessionManager m_PlaybackSessionManager =
            new PlaybackRtcSessionManager(new Services.Cloud.BranoZo.VideoServer());

        /// <summary>
        /// Guards only m_VideoStreamingInstanceDictionary. The input dictionaries are touched only
        /// from start and stop, without this lock.
        /// </summary>
        private readonly object m_VideoStreamingInstanceDictionaryLock = new object();
        /// <summary>
        /// Set once the playback sources have been added to the playback service.
        /// </summary>
        private bool m_PlaybackSourcesAdded;
        /// <summary>
        /// Only the first exception from StartInternal is logged. StopInternal clears this flag, so
        /// repeated failing starts log once per stop cycle.
        /// </summary>
        private bool m_ErrorReported;

        public GatewayDevice(MemoryConfiguration deviceConfiguration)
            : base(deviceConfiguration)
        {
            Initialize();
        }

        protected override bool StartInternal()
        {
            try
            {
                m_BranoZoGatewayClient = new BranoZoGatewayClient(CloudDeviceId);
                // A null or empty SecurityKey makes the client fall back to the "-ci" global
                // argument.
                if (!m_BranoZoGatewayClient.Initialize(SecurityKey))
                {
                    // Dropped so a half-initialized client is not kept; the configuration is left
                    // untouched on this path.
                    m_BranoZoGatewayClient = null;
                    return false;
                }

                // Counts for this organization and device are cleared on every start, before any
                // input can acquire a license.
                BranoZoGatewayClient.ResetStreamCount(m_BranoZoGatewayClient.OrganizationId, CloudDeviceId);

                var configurationSettings = Framework.Core.ConfigurationSettings.GetInstance();
                m_Configuration[Properties.Device.MacAddress] = m_BranoZoGatewayClient.MacAddress;
                m_Configuration[Properties.Device.Model] = m_BranoZoGatewayClient.Model;
                // The host is fixed to loopback; the real endpoint is reached through the cloud
                // client.
                m_Configuration[Properties.Device.Host] = "127.0.0.1";
                m_Configuration[Properties.Device.SerialNumber] = m_BranoZoGatewayClient.Serial;
                // Publishes the serial as the "-sr" global argument for other readers of the
                // global settings.
                Framework.Core.ConfigurationSettings.GetInstance().SetGlobalArgument("-sr", m_BranoZoGatewayClient.Serial);

                // The archive must exist before CreateVideoComponents, which registers each new
                // input with it.
                m_GatewayArchive = new GatewayArchive(m_BranoZoGatewayClient);

                // Clears inputs left from an earlier start, with deleted false, before new ones
                // are built from the freshly loaded configuration.
                UnregisterVideoInputSource(false);
                CreateVideoComponents();
                m_GatewayArchive.Start();

                AddPropertyRegInfo(Properties.Device.CloudDeviceId);

                Framework.Core.ServiceManager.GetInstance().RegisterComponentAttributes(this);

                // Set only when every step above succeeded. After an exception it keeps its
                // previous value.
                m_IsStarted = true;
            }
            catch (Exception ex)
            {
                if (!m_ErrorReported)
                {
                    m_Logger.Log(TraceModule.Device, TraceLevel.Error, String.Format("Exception : {0}", ex));
                    m_ErrorReported = true;
                }
            }

            return m_IsStarted;
        }

        protected override bool StopInternal(bool deleted)
        {
            // Stop order is: unregister inputs, stop the archive, then dispose all sessions under
            // the lock. The method always returns false.
            m_IsStarted = false;
            m_ErrorReported = false;

            UnregisterVideoInputSource(deleted);
            if (m_GatewayArchive != null)
            {
                m_GatewayArchive.Stop();
            }

            lock (m_VideoStreamingInstanceDictionaryLock)
            {
                foreach (var streamingInputToSourceToInstance in m_VideoStreamingInstanceDictionary)
                {
                    foreach (var streamingInstance in streamingInputToSourceToInstance.Value)
                    {
                        streamingInstance.Value.Dispose();
                    }
                    // Each inner dictionary is emptied after its instances are disposed, and then
                    // the outer dictionary is cleared.
                    streamingInputToSourceToInstance.Value.Clear();
                }
                m_VideoStreamingInstanceDictionary.Clear();
            }

            return m_IsStarted;
        }

        [Property(ComponentAttributeName = "#.clouddeviceid"
            , IsPublic = true
            , ReadAccess = IonRole.User
            , HttpServiceName = "device"
            , ServiceName = "DeviceManagerService"
            , IsCodeDefined = true)]
        public string CloudDeviceId
        {
            get
            {
                // Comes from the device configuration, not the cloud; StartInternal builds the
                // gateway client with this id.
                return this.m_Configuration[Properties.Device.CloudDeviceId].ToString();
            }
        }

        /// <summary>
        /// Throws NullReferenceException when no gateway client was started.
        /// </summary>
        public string OrganizationId { get { return m_BranoZoGatewayClient.OrganizationId; } }

        protected override DeviceProtocol CurrentDeviceProtocol
        {
            get
            {
                return DeviceProtocol.BranoZoGateway;
            }
        }

        public override bool IsConnected
        {
            get
            {
                // Always true; the cloud link state is not checked.
                return true;
            }
        }

        /// <summary>
        /// Allows one live instance per source and profile pair. For example, if source "1:2"
        /// already holds profile "p1", a second request returns false without contacting the cloud.
        /// The cloud call runs while the lock is held, so other session calls wait for it.
        /// </summary>
        public bool StartLiveSession(string videoSourceId, string profileId)
        {
            bool success = false;
            bool noStreamsForSourceId = true;
            bool newStreamsSource = false;
            lock (m_VideoStreamingInstanceDictionaryLock)
            {
                Dictionary<string, GatewayVideoStreamingInstance> streamInfo;
                if (m_VideoStreamingInstanceDictionary.TryGetValue(videoSourceId, out streamInfo))
                {
                    noStreamsForSourceId = !streamInfo.ContainsKey(profileId);
                }
                else
                {
                    // Only decides whether an inner dictionary must be created after a successful
                    // cloud response.
                    newStreamsSource = true;
                }
                if (noStreamsForSourceId)
                {
                    try
                    {
                        var jsonResponse = m_BranoZoGatewayClient.StartLiveSession(CloudDeviceId, videoSourceId, profileId);
                        if (jsonResponse != null)
                        {
                            var newStream = new GatewaySubscribeStream();
                            // false marks the response as a live stream, as opposed to playback.
                            newStream.ParseStreamCloudResponse(jsonResponse, false);

                            if (newStreamsSource)
                            {
                                m_VideoStreamingInstanceDictionary.Add(videoSourceId, new Dictionary<string, GatewayVideoStreamingInstance>());
                            }

                            m_VideoStreamingInstanceDictionary[videoSourceId].Add(profileId, new GatewayVideoLiveStreamingInstance(videoSourceId, profileId, newStream, m_LiveSessionManager));
                            success = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure is logged and the method returns false; nothing is added to
                        // the dictionary.
                        m_Logger.Log(TraceModule.Device, TraceLevel.Warning, string.Format("Could not connect to cloud properly : {0}", ex));
                    }
                }
            }
            return success;
        }

        public bool IsLiveStreamAvailable(string videoSourceId, string profileId)
        {
            // Uses the video source configuration loaded at start, which is not refreshed. The raw
            // cloud id is compared here, not the "1:"-prefixed form used when inputs are built.
            var result = m_BranoZoGatewayClient.VideoSourceConfiguration.VideoSources.Where(vs => vs.Id.Value == videoSourceId).FirstOrDefault();
            // A missing source, or a missing IsOnline or Enabled value, counts as unavailable.
            if (result == null || result.IsOnline?.Value == null || result == null || result.Enabled?.Value == null)
            {
                return false;
            }
            // Boolean.Parse accepts "true" or "false" in any case. Any other text throws
            // FormatException, which is not caught here.
            return Boolean.Parse(result.IsOnline.Value) && Boolean.Parse(result.Enabled.Value);
        }

        /// <summary>
        /// Unlike live sessions, there is no check for an existing session: every call starts a new
        /// cloud playback session. The returned session id is later used for the play, pause, seek
        /// and stop calls.
        /// </summary>
        public string StartPlaybackSession(string videoSourceId, DateTime startDateTime, uint videoStreamManagerStreamId)
        {
            string sessionId = null;
            lock (m_VideoStreamingInstanceDictionaryLock)
            {
                try
                {
                    var jsonResponse = m_BranoZoGatewayClient.StartPlaybackSession(CloudDeviceId, videoSourceId, startDateTime);
                    if (jsonResponse != null)
                    {
                        GatewaySubscribeStream newStream = new GatewaySubscribeStream();
                        // true marks the response as playback.
                        newStream.ParseStreamCloudResponse(jsonResponse, true);
                        sessionId = newStream.GetSessionId();

                        m_Logger.Log(TraceModule.Device, TraceLevel.Verbose, "SessionID = " + sessionId);
                        if (!m_VideoStreamingInstanceDictionary.ContainsKey(videoSourceId))
                        {
                            m_VideoStreamingInstanceDictionary.Add(videoSourceId, new Dictionary<string, GatewayVideoStreamingInstance>());
                        }
                        // Keyed by the session id from the cloud response; a repeated session id
                        // or a failed start of the instance throws, which is logged and returns no id.
                        m_VideoStreamingInstanceDictionary[videoSourceId].Add(sessionId, new GatewayVideoPlaybackStreamingInstance(videoSourceId, newStream, m_PlaybackSessionManager, videoStreamManagerStreamId));
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.Device, TraceLevel.Warning, string.Format("Could not connect to cloud properly : {0}", ex));
                    // Cleared so that an id parsed before the failure is not returned.
                    sessionId = null;
                }
            }

            return sessionId;
        }

        /// <summary>
        /// Sent straight through the client without the lock and without checking the session is in
        /// the dictionary.
        /// </summary>
        public bool PlaybackPlay(string sessionId, double speed)
        {
            return m_BranoZoGatewayClient.SendPlaybackPlayCommand(CloudDeviceId, sessionId, speed);
        }

        public bool PlaybackPause(string sessionId)
        {
            return m_BranoZoGatewayClient.SendPlaybackPauseCommand(CloudDeviceId, sessionId);
        }

        public bool PlaybackSeek(string sessionId, DateTime seekDateTime)
        {
            return m_BranoZoGatewayClient.SendPlaybackSeekCommand(CloudDeviceId, sessionId, seekDateTime);
        }

        /// <summary>
        /// id is the profile id for a live instance or the session id for a playback instance. An
        /// unknown pair is ignored. The entry is removed before Dispose, so the instance is no
        /// longer reachable while it shuts down.
        /// </summary>
        public void StopStreamingSession(string videoSourceId, string id)
        {
            lock (m_VideoStreamingInstanceDictionaryLock)
            {
                Dictionary<string, GatewayVideoStreamingInstance> streamInfo;
                GatewayVideoStreamingInstance streamingInstance;
                if (m_VideoStreamingInstanceDictionary.TryGetValue(videoSourceId, out streamInfo) &&
                    streamInfo.TryGetValue(id, out streamingInstance))
                {
                    m_VideoStreamingInstanceDictionary[videoSourceId].Remove(id);
                    streamingInstance.Dispose();
                }
            }
        }

        public bool CanAcquireStreamLicense(string inputId)
        {
            // Inverts IsStreamLimitReached, so true means one more stream may start for this
            // input.
            return !BranoZoGatewayClient.IsStreamLimitReached(m_BranoZoGatewayClient.OrganizationId, CloudDeviceId, inputId);
        }

        public bool AcquireStreamLicense(string inputId)
        {
            // Returns whatever StreamStarted reports; pair every successful acquire with
            // ReleaseStreamLicense.
            return BranoZoGatewayClient.StreamStarted(m_BranoZoGatewayClient.OrganizationId, CloudDeviceId, inputId);
        }

        public void ReleaseStreamLicense(string inputId)
        {
            BranoZoGatewayClient.StreamStopped(m_BranoZoGatewayClient.OrganizationId, CloudDeviceId, inputId);
        }

        /// <summary>
        /// Must be set before StartInternal, which passes it to the client as the application key.
        /// </summary>
        public string SecurityKey { get; set; }

        private IVideoInputManager VideoInputManager
        {
            get
            {
                if (m_VideoInputManager == null)
                {
                    // Looked up by service name on first use and cast; the result is cached for
                    // the device's lifetime.
                    m_VideoInputManager = (IVideoInputManager)Framework.Core.ServiceManager.GetInstance().GetService("VideoInputManagerService");
                }
                return m_VideoInputManager;
            }
        }

        private IVideoPlaybackService VideoPlaybackService
        {
            get
            {
                if (m_VideoPlaybackService == null)
                {
                    m_VideoPlaybackService = (IVideoPlaybackService)Framework.Core.ServiceManager.GetInstance().GetService("VideoPlaybackService");
                }
                return m_VideoPlaybackService;
            }
        }

        /// <summary>
        /// Runs in three phases: build the new components, initialize them, then register them, so
        /// nothing is registered half-initialized. Worked id: cloud id "3" becomes "1:3", giving
        /// video input id 13, installation index 0 and source index 3. Cloud id "2:5" gives video
        /// input id 25, installation index 1 and source index 5.
        /// </summary>
        private void CreateVideoComponents()
        {
            var videoInputMaps = new List<Tuple<CloudVideoSource, IGatewayVideoInput>>();
            var videoSourceMaps = new List<Tuple<CloudVideoSource, CloudVideoProfile, IGatewayVideoSource>>();
            var videoPlaybackInputMaps = new List<IVideoPlaybackInput>();
            var videoInputFromKey = new Dictionary<string, IVideoInput>();
            foreach (var branoZoVideoSource in m_BranoZoGatewayClient.VideoSourceConfiguration.VideoSources)
            {
                // The gateway has no installation number; installation 1 is assumed.
                string sourceId;
                string[] splitVideoInputId = branoZoVideoSource.Id.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (splitVideoInputId.Length == 1)
                {
                    sourceId = "1:" + splitVideoInputId[0];
                }
                else
                {
                    sourceId = branoZoVideoSource.Id.Value;
                }
                // The source type comes from the first profile's encoder type, parsed
                // case-insensitively. A source with no profiles throws here and fails the whole
                // start.
                var cloudSourceType = (VideoSourceType)Enum.Parse(typeof(VideoSourceType), branoZoVideoSource.VideoProfiles[0].EncoderType.Value, true);
                IVideoInput videoInput = null;
                // A source id already tracked, or already built earlier in this pass, is skipped,
                // so a duplicate id yields one input.
                if (m_VideoInputs.ContainsKey(sourceId))
                {
                    videoInput = m_VideoInputs[sourceId];
                }
                if (videoInput == null && videoInputFromKey.ContainsKey(sourceId))
                {
                    videoInput = videoInputFromKey[sourceId];
                }
                if (videoInput == null)
                {
                    splitVideoInputId = sourceId.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // The two parts are joined as text before conversion, so "1:3" becomes 13, not
                    // a sum.
                    var videoInputId = System.Convert.ToInt32(splitVideoInputId[0] + splitVideoInputId[1]);
                    var installationIndex = System.Convert.ToInt32(splitVideoInputId[0]);
                    var sourceIndex = System.Convert.ToInt32(splitVideoInputId[1]);
                    videoInput = new GatewayVideoInput(videoInputId, installationIndex - 1, sourceIndex);
                    videoInputMaps.Add(Tuple.Create(branoZoVideoSource, (IGatewayVideoInput)videoInput));
                    videoInputFromKey.Add(videoInput.VideoInputId, videoInput);
                    var sourceProfile = branoZoVideoSource.VideoProfiles[0];
                    // Each input gets exactly one video source, numbered 1, built from the first
                    // profile.
                    IVideoSource videoSource = new GatewayVideoSource(1, videoInput, cloudSourceType);
                    videoSourceMaps.Add(Tuple.Create(branoZoVideoSource, sourceProfile, (IGatewayVideoSource)videoSource));
                    videoInput.Base.AddVideoSource(videoSource);
                    // The playback component name is the input's name with "videoinput" replaced
                    // by "videoplayback".
                    IVideoPlaybackInput videoPlaybackInput = new GatewayVideoPlaybackInput(null, videoInput.ComponentName.Replace("videoinput", "videoplayback"));
                    videoPlaybackInputMaps.Add(videoPlaybackInput);
                }
            }

            // Initialize the Source.
            foreach (var map in videoInputMaps)
            {
                // Inputs are initialized before sources, since each source was attached to its
                // input during the build.
                map.Item2.Initialize(map.Item1, this);
            }
            foreach (var map in videoSourceMaps)
            {
                map.Item3.Initialize(map.Item1, map.Item2, this);
            }

            // Register Inputs
            foreach (var videoInputMap in videoInputMaps)
            {
                var videoInput = videoInputMap.Item2 as IVideoInput;
                // Every new input is registered with the manager. Only ids not yet tracked are
                // added to m_VideoInputs and registered with the archive.
                VideoInputManager.RegisterVideoInput(videoInput);
                if (!m_VideoInputs.ContainsKey(videoInput.VideoInputId))
                {
                    m_VideoInputs.Add(videoInput.VideoInputId, videoInput);
                    m_GatewayArchive.RegisterVideoSource(videoInput);
                }
            }

            // Register Playback Inputs
            foreach (var videoPlaybackInput in videoPlaybackInputMaps)
            {
                // The playback service assigns the id, and that id becomes the key used later to
                // unregister.
                var videoInputId = VideoPlaybackService.RegisterVideoPlaybackInput(videoPlaybackInput);
                if (!m_VideoPlaybackInputs.ContainsKey(videoInputId))
                {
                    m_VideoPlaybackInputs.Add(videoInputId, videoPlaybackInput);
                }
            }

            // Register the Playback Sources
            var recorderService = ServiceManager.GetInstance().GetService("RecorderService") as Ion.Services.Media.Recorder.RecorderService;
            // With no recorder service, playback sources get an empty encryption key.
            var encryptionKey = (recorderService != null ? recorderService.EncryptionKey : string.Empty);
            // One playback source per allowed concurrent playback connection, each with its own
            // video and audio stream id. These are added on the first start only and are not
            // removed by UnregisterVideoInputSource.
            for (uint i = 0; !m_PlaybackSourcesAdded && i < VideoPlaybackService.MaxConcurrentConnections; ++i)
            {
                // For slot i, the video and audio stream ids both come from the same index with
                // different track ids.
                var videoStreamId = StreamIdGenerator.GetPlaybackStreamId(i, StreamIdGeneratorTrackId.Video);
                var audioStreamId = StreamIdGenerator.GetPlaybackStreamId(i, StreamIdGeneratorTrackId.Audio);
                var videoPlaybackSource = new GatewayVideoPlaybackSource(videoStreamId, audioStreamId, encryptionKey);
                videoPlaybackSource.Initialize(this);
                VideoPlaybackService.AddVideoPlaybackSource(videoPlaybackSource);
            }
            // Set even when MaxConcurrentConnections is zero, so later starts never add sources.
            m_PlaybackSourcesAdded = true;
        }

        private void UnregisterVideoInputSource(bool deleted)
        {
            // ToList copies the keys so entries can be removed during the loop. The archive is
            // released before the manager, and deleted is passed to the manager.
            foreach (var videoSourceId in m_VideoInputs.Keys.ToList())
            {
                var videoInput = m_VideoInputs[videoSourceId];
                m_VideoInputs.Remove(videoSourceId);
                if (m_GatewayArchive != null)
                {
                    m_GatewayArchive.UnregisterVideoSource(videoInput);
                }
                VideoInputManager.UnregisterVideoInput(videoInput, deleted);
            }

            foreach (var videoPlaybackInputId in m_VideoPlaybackInputs.Keys.ToList())
            {
                // Playback sources added in CreateVideoComponents stay registered; only playback
                // inputs are removed here.
                m_VideoPlaybackInputs.Remove(videoPlaybackInputId);
                VideoPlaybackService.UnregisterVideoPlaybackInput(videoPlaybackInputId);
            }
        }
    }
}
