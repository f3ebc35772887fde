namespace Ion.Services.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;
    using System.Linq;
    using System.Net;
    using System.Xml;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text.RegularExpressions;
    using System.Timers;
    using System.IO.Pipelines;
    using System.Net.Sockets;
    using Ionic.Zip;

    using Ion.Common;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Framework.UnitDiscovery;
    using Ion.Services.Core.Common;
    using Ion.Services.Media;
    using Ion.Services.Media.Common;
    using Ion.Services.Ports;
    using Ion.Services.Ports.Common;
    using Ion.Services.Web.Data;
    using Ion.Framework.Helpers;
    using Ion.Services.Web.OnVif;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Services.Web.OnVif.Search;

    using Ion.Services.Web.OnVif.DeviceIO;

    /// <summary>
    /// OnVif service main class.
    /// </summary>
    [DisplayName("OnVif Service")]
    [Description("OnVif Service Manager")]
    [ServiceIdentifier("OnVifService")]
    [ServiceCategory("B3D26ADF-37E2-4838-95CB-1DB0B55AC951")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration(typeof(OnVifServiceConfiguration))]
    [HealthCheck("OnVifService", "OnVif Service")]
    public partial class OnVifService : BaseService, 
        IOnVifService, 
        IOnVifServiceMedia,
        IOnVifServicePtz, 
        IOnVifServiceRecording, 
        IOnVifServiceIo, 
        IOnVifServiceAnalytic,
        IEventSubscribers
    {
        /// <summary>
        /// An atomic flag for synchronizing the creation of the next profile ID.
        /// </summary>
        private readonly object m_NextVideoProfileIdLock = new object();

        /// <summary>
        /// Namespace of the Media2 (ver20) service, in which its responses are written
        /// </summary>
        public const string MEDIANAMESPACE2 = "http://www.onvif.org/ver20/media/wsdl";

        /// <summary>
        /// Supported Profiles (List of Profiles available)
        /// </summary>
        private readonly List<Profile> m_Profiles = new List<Profile>();

        /// <summary>
        /// Supported Media Profiles (List of Profiles available)
        /// </summary>
        private readonly List<MediaProfile> m_MediaProfiles = new List<MediaProfile>();

        /// <summary>
        /// (list of profiles keyed by profile token keyed by server board id)
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, Profile>> m_ProfilesIndex = new Dictionary<int, Dictionary<string, Profile>>();

        /// <summary>
        /// (list of profiles keyed by profile token keyed by server board id)
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, MediaProfile>> m_MediaProfilesIndex = new Dictionary<int, Dictionary<string, MediaProfile>>();

        /// <summary>
        /// (list of profiles configurations keyed by profile token keyed by server board id)
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, OnVifProfilesConfiguration>> m_ProfilesConfiguration = new Dictionary<int, Dictionary<string, OnVifProfilesConfiguration>>();

        /// <summary>
        /// (list of media profiles configurations keyed by profile token keyed by server board id)
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, OnVifMediaProfilesConfiguration>> m_MediaProfilesConfiguration = new Dictionary<int, Dictionary<string, OnVifMediaProfilesConfiguration>>();

        /// <summary>
        /// OnVif video sources (keyed by token)
        /// </summary>
        private readonly Dictionary<string, VideoSource> m_VideoSources = new Dictionary<string, VideoSource>();
        
        /// <summary>
        /// OnVif video sources configurations (keyed by token)
        /// </summary>
        private readonly Dictionary<string, VideoSourceConfiguration> m_VideoSourcesConfigurations = new Dictionary<string, VideoSourceConfiguration>();

        /// <summary>
        /// OnVif video encoders (keyed by token)
        /// </summary>
        private readonly Dictionary<string, VideoEncoderConfiguration> m_VideoEncoders = new Dictionary<string, VideoEncoderConfiguration>();
        
        /// <summary>
        /// OnVif video encoders 2 (keyed by token)
        /// </summary>
        private readonly Dictionary<string, VideoEncoder2Configuration> m_VideoEncoders2 = new Dictionary<string, VideoEncoder2Configuration>();

        /// <summary>
        /// OnVif audio sources (keyed by token)
        /// </summary>
        private readonly Dictionary<string, AudioSourceConfiguration> m_AudioSources = new Dictionary<string, AudioSourceConfiguration>();

        /// <summary>
        /// OnVif audio encoders (keyed by token)
        /// </summary>
        private readonly Dictionary<string, AudioEncoderConfiguration> m_AudioEncoders = new Dictionary<string, AudioEncoderConfiguration>();

        /// <summary>
        /// OnVif audio encoders 2 (keyed by token)
        /// </summary>
        private readonly Dictionary<string, AudioEncoder2Configuration> m_AudioEncoders2 = new Dictionary<string, AudioEncoder2Configuration>();

        /// <summary>
        /// OnVif audio outputs (keyed by token)
        /// </summary>
        private readonly Dictionary<string, AudioOutputConfiguration> m_AudioOutputs = new Dictionary<string, AudioOutputConfiguration>();

        /// <summary>
        /// OnVif audio decoder (keyed by token)
        /// </summary>
        private readonly Dictionary<string, AudioDecoderConfiguration> m_AudioDecoders = new Dictionary<string, AudioDecoderConfiguration>();

        /// <summary>
        /// OnVif ptz (keyed by token)
        /// </summary>
        private readonly Dictionary<string, PTZConfiguration> m_Ptzs = new Dictionary<string, PTZConfiguration>();

        /// <summary>
        /// OnVif relay outputs (keyed by token)
        /// </summary>
        private readonly Dictionary<string, RelayOutput> m_RelayOutputs = new Dictionary<string, RelayOutput>();

        /// <summary>
        /// OnVif digital input (keyed by token)
        /// </summary>
        private readonly Dictionary<string, DigitalInput> m_DigitalInputs = new Dictionary<string, DigitalInput>();

        /// <summary>
        /// OnVif Serial port (keyed by token)
        /// </summary>
        private readonly Dictionary<string, SerialPort> m_SerialPorts = new Dictionary<string, SerialPort>();

        /// <summary>
        /// OnVif Analytics Engines (keyed by token)
        /// </summary>
        private readonly Dictionary<string, VideoAnalyticsConfiguration> m_VideoAnalytics = new Dictionary<string, VideoAnalyticsConfiguration>();

        /// <summary>
        /// OnVif types.
        /// </summary>
        private readonly Dictionary<string, Type> m_Types = new Dictionary<string, Type>();

        /// <summary>
        /// OnVif Scopes (keyed by token)
        /// </summary>
        private readonly Dictionary<string, OnVifScopesConfiguration> m_ScopesConfiguration = new Dictionary<string, OnVifScopesConfiguration>();
        
        /// <summary>
        /// OnVif OSDs (keyed by video source token)
        /// </summary>
        private readonly Dictionary<string, OSDConfiguration> m_OSDs = new Dictionary<string, OSDConfiguration>();

        /// <summary>
        /// OnVif Recordings (token are in the format recording_{index})
        /// </summary>
        private readonly Dictionary<string, RecordingConfiguration> m_Recordings = new Dictionary<string, RecordingConfiguration>();

        /// <summary>
        /// OnVif Recording Jobs (token are in the format recording_{index}_job_{index})
        /// </summary>
        private readonly Dictionary<string, RecordingJobConfiguration> m_RecordingJobs = new Dictionary<string, RecordingJobConfiguration>();

        /// <summary>
        /// OnVif Recording tracks (first reference by recording token)
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, TrackConfiguration>> m_RecordingTracks = new Dictionary<string, Dictionary<string, TrackConfiguration>>();

        /// <summary>
        /// OnVif Search sessions.
        /// </summary>
        private readonly Dictionary<string, SearchSession> m_SearchSessions = new Dictionary<string, SearchSession>();

        /// <summary>
        /// Onvif metadata configuration.
        /// </summary>
        private OnVif.Common.MetadataConfiguration m_Metadata;

        /// <summary>
        /// Onvif supported event dialects.
        /// </summary>
        private readonly HashSet<string> m_SupportedEventDialects = new HashSet<string>();

        /// <summary>
        /// Onvif topic set.
        /// </summary>
        private XmlDocument m_TopicSet;

        /// <summary>
        /// Onvif available topics for notification.
        /// </summary>
        private readonly Dictionary<string, string> m_TranslateEventTopics = new Dictionary<string, string>();

        /// <summary>
        /// List of subscribers that want to receive notifications.
        /// </summary>
        /// <remarks>
        /// Indexed by socket HashCode
        /// </remarks>
        private readonly Dictionary<int, HttpEventManagerEntry> m_Subscribers = new Dictionary<int, HttpEventManagerEntry>();

        /// <summary>
        /// DNS address for all mapped api request
        /// </summary>
        private readonly Dictionary<string, System.Uri> m_IonApiMappingUri = new Dictionary<string, System.Uri>();

        /// <summary>
        /// Initialize replaces this instance with a fresh cache.
        /// </summary>
        private OnVifResponseCache m_OnVifResponseCache = new OnVifResponseCache();

        private readonly Dictionary<string, SnapshotUri> m_SnapshotUri = new Dictionary<string, SnapshotUri>();

        /// <summary>
        /// Onvif recording capabilities.
        /// </summary>
        private Ion.Services.Web.OnVif.Recording.Capabilities m_RecordingCapabilities;

        /// <summary>
        /// Onvif search capabilities.
        /// </summary>
        private Ion.Services.Web.OnVif.Search.Capabilities m_SearchCapabilities;

        /// <summary>
        /// Onvif replay capabilities.
        /// </summary>
        private Ion.Services.Web.OnVif.Replay.Capabilities m_ReplayCapabilities;

        /// <summary>
        /// This is the default profile limit. Initialize raises it for board types that need one
        /// profile per camera.
        /// </summary>
        private int m_MaxNumberOfProfiles = 64;

        /// <summary>
        /// A list of token ids that were released and can be reused.
        /// </summary>
        private readonly List<int> m_FreeProfileIds = new List<int>();

        // these are used to build ranges to API gets them from DB
        private readonly object m_LockEVTR = new object();
        /// <summary>
        /// All access to this map is meant to be guarded by m_LockEVTR.
        /// </summary>
        private readonly Dictionary<string, List<VideoClipRangeBuilder.EventVideoTimeRange>> m_EventVideoTimeRanges = new Dictionary<string, List<VideoClipRangeBuilder.EventVideoTimeRange>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="OnVifService"/> class.
        /// </summary>
        public OnVifService()
            : base("onvif", true)
        {
            // Build properties bags.
            this.AddPropertyRegInfo("EnableUnauthenticatedSnapshot");

            // Register for event.
            this.AddEventSubscriber("System/IpChange", OnIpChange);
            // Handlers are registered in the constructor, before Initialize runs, so any handler
            // can be called before the state above is built.
            this.AddEventSubscriber("Configuration/ConfigurationChanged", OnConfigurationChange);
            this.AddEventSubscriber("Ptz/StatusChanged", OnPtzStatusChanged);
            this.AddEventSubscriber("System/ComponentsChange", OnComponentsChange);
            this.AddEventSubscriber("VideoInput/RegisterVideoSource", OnRegisterVideoSource);
            this.AddEventSubscriber("VideoInput/UnregisterVideoSource", OnUnregisterVideoSource);
            this.AddEventSubscriber("Analytics/RegisterEngine", OnAnalyticEngineRegistered);
            this.AddEventSubscriber("Web/ServerReady", OnWebServerReady);
            this.AddEventSubscriber("Web/HttpListenerUnregistered", OnHttpListenerUnregistered);
            this.AddEventSubscriber("VideoInput/RecordingStateChanged", OnRecordingStateChanged);
        }

        /// <summary>
        /// Initializes the service database.
        /// </summary>
        /// <returns>False if the service must be stopped.</returns>
        public override bool InitializeDatabase()
        {
            // Any failure in database setup marks the health check as an error with a DB code and
            // returns false, which stops the service.
            try
            {
                // On this board type the profile databases are deleted on every start.
                // CreateDatabase below then rebuilds them from the embedded resources, so stored
                // profile edits there do not survive a restart.
                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.CurrentBoard) == BoardInfoBoardType.Metropolis)
                {
                    // if the database format changed, we need to recreate it.

                    if (DatabaseExist("OnVifProfilesConfiguration.xml"))
                    {
                        DeleteDatabase("OnVifProfilesConfiguration.xml");
                    }

                    if (DatabaseExist("OnVifMediaProfilesConfiguration.xml"))
                    {
                        DeleteDatabase("OnVifMediaProfilesConfiguration.xml");
                    }
                }

                // create db's that need to be created.
                this.CreateDatabase(
                    new[]
                    {
                        "OnVifServiceConfiguration.xml",
                        "OnVifProfilesConfiguration.xml",
                        "OnVifMediaProfilesConfiguration.xml",
                        "OnVifScopesConfiguration.xml"
                    },
                    new[]
                    {
                        "OnVifServiceConfiguration",
                        "OnVifProfilesConfiguration",
                        "OnVifMediaProfilesConfiguration",
                        "OnVifScopesConfiguration"
                    },
                    Resource.ResourceManager);

                // This is read after CreateDatabase, so the configuration database is guaranteed
                // to exist when it is retrieved.
                this.m_Configuration = Configuration.Retrieve("OnVifService", GetType().Name, typeof(OnVifServiceConfiguration), false);
            }
            catch
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method initializes the service.
        /// </summary>
        /// <returns>false if it failed</returns>
        public override bool Initialize()
        {
            // If the base initialization fails, nothing below runs, and the health state is set to
            // error before returning.
            if (!base.Initialize())
            {
                HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.internal_error);
                return false;
            }

            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.CurrentBoard);
            // These board types create one profile per camera, so the profile limit is raised from
            // the default of 64 to 50000.
            if ((boardType == BoardInfoBoardType.Metropolis) ||
                (boardType == BoardInfoBoardType.AxviaMobile) ||
                (boardType == BoardInfoBoardType.AxviaMobileStandard))
            {
                // on this board, we want 50000 profiles because we have to create a profile for each camera.
                this.m_MaxNumberOfProfiles = 50000;

                // caching is disabled because it's replaced with live (would it be required in a transient state to connect to old vms implementation)
                s_OnvifCacheEnabled = false;
            }

            // Cache OnVif types from OnVif assemblies.
            CacheOnVifType();

            // Create new OnVif cache.
            this.m_OnVifResponseCache = new OnVifResponseCache();

            // Constructor available topics.
            // Generic profile.
            this.m_TranslateEventTopics.Add("DigitalInput", "statechange");
            // Topics are registered in both short and namespace-prefixed forms so that
            // subscriptions written either way map to the same internal event.
            this.m_TranslateEventTopics.Add("tns1:Device/Trigger/DigitalInput", "statechange");

            this.m_TranslateEventTopics.Add("MotionAlarm", "motionevent");
            this.m_TranslateEventTopics.Add("tns1:VideoSource/MotionAlarm", "motionevent");
            // The bare VideoSource root maps to motion events, so a subscription to the whole
            // branch receives motion alarms.
            this.m_TranslateEventTopics.Add("tns1:VideoSource", "motionevent");

            this.m_TranslateEventTopics.Add("tns1:Media/ConfigurationChanged", "onvifmediaconfigurationchanged");
            this.m_TranslateEventTopics.Add("tns1:Media/ProfileChanged", "onvifmediaprofilechanged");

            this.m_TranslateEventTopics.Add("tns1:Device/Trigger/Relay", "onvifoutputrelaytrigger");

            this.m_TranslateEventTopics.Add("tns1:RecordingConfig/JobState", "onvifrecordingjobstatechanged");
            this.m_TranslateEventTopics.Add("tns1:RecordingConfig/RecordingConfiguration", "onvifrecordingconfigurationchanged");
            this.m_TranslateEventTopics.Add("tns1:RecordingConfig/RecordingJobConfiguration", "onvifrecordingjobconfigurationchanged");
            this.m_TranslateEventTopics.Add("tns1:RecordingConfig/TrackConfiguration", "onvifrecordingtrackconfigurationchanged");
            this.m_TranslateEventTopics.Add("tns1:RecordingHistory/Recording/State", "onvifrecordinghistorychanged");

            this.m_TranslateEventTopics.Add("tns1:Monitoring/SystemResourceUsage", "resourcestatechange");
            // The bare Monitoring root maps to resource state changes. GeoLocation below it has
            // its own mapping to GPS position.
            this.m_TranslateEventTopics.Add("tns1:Monitoring", "resourcestatechange");
            this.m_TranslateEventTopics.Add("tns1:Monitoring/GeoLocation", "gpsposition");

            // Supported topics dialects.
            this.m_SupportedEventDialects.Add("http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet");

            // Minimal support for global operator.
            this.m_SupportedEventDialects.Add("http://docs.oasis-open.org/wsn/t-1/TopicExpression/Concrete"); // Global
            // The ItemFilter dialect is accepted so that message-content filters are not rejected
            // during subscription.
            this.m_SupportedEventDialects.Add("http://www.onvif.org/ver10/tev/messageContentFilter/ItemFilter");

            // With XmlResolver set to null, no external entities or DTDs are fetched while parsing
            // the embedded topic set.
            XmlDocument xmldocument = new XmlDocument() { XmlResolver = null };
            // The resource is wrapped in one root element so that a topic set with several
            // top-level nodes still loads as one document.
            xmldocument.LoadXml("<TopicExpression>" + Resource.OnvifTopicSet + "</TopicExpression>");

            this.m_TopicSet = xmldocument;

            // PanTilt - Velocity - Generic
            s_PtzSpaces.ContinuousPanTiltVelocitySpace = new Space2DDescription[1];
            s_PtzSpaces.ContinuousPanTiltVelocitySpace[0] = new Space2DDescription();
            s_PtzSpaces.ContinuousPanTiltVelocitySpace[0].URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace";
            // The generic spaces use normalized coordinates. Pan/tilt velocity, translation and
            // position all run from -1 to 1 on both axes.
            s_PtzSpaces.ContinuousPanTiltVelocitySpace[0].XRange = new FloatRange() { Min = -1, Max = 1 };
            s_PtzSpaces.ContinuousPanTiltVelocitySpace[0].YRange = new FloatRange() { Min = -1, Max = 1 };

            // PanTilt - Translation - Generic
            s_PtzSpaces.RelativePanTiltTranslationSpace = new Space2DDescription[1];
            s_PtzSpaces.RelativePanTiltTranslationSpace[0] = new Space2DDescription();
            s_PtzSpaces.RelativePanTiltTranslationSpace[0].URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationGenericSpace";
            s_PtzSpaces.RelativePanTiltTranslationSpace[0].XRange = new FloatRange() { Min = -1, Max = 1 };
            s_PtzSpaces.RelativePanTiltTranslationSpace[0].YRange = new FloatRange() { Min = -1, Max = 1 };

            // PanTilt - Positions - Generic
            s_PtzSpaces.AbsolutePanTiltPositionSpace = new Space2DDescription[1];
            s_PtzSpaces.AbsolutePanTiltPositionSpace[0] = new Space2DDescription();
            s_PtzSpaces.AbsolutePanTiltPositionSpace[0].URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace";
            s_PtzSpaces.AbsolutePanTiltPositionSpace[0].XRange = new FloatRange() { Min = -1, Max = 1 };
            s_PtzSpaces.AbsolutePanTiltPositionSpace[0].YRange = new FloatRange() { Min = -1, Max = 1 };

            // PanTilt - Speed - Generic
            s_PtzSpaces.PanTiltSpeedSpace = new Space1DDescription[1];
            s_PtzSpaces.PanTiltSpeedSpace[0] = new Space1DDescription();
            // Speeds have no direction, so the speed range is 0 to 1 rather than -1 to 1.
            s_PtzSpaces.PanTiltSpeedSpace[0].XRange = new FloatRange() { Min = 0, Max = 1 };
            s_PtzSpaces.PanTiltSpeedSpace[0].URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace";

            // Zoom - Velocity - Generic
            s_PtzSpaces.ContinuousZoomVelocitySpace = new Space1DDescription[1];
            s_PtzSpaces.ContinuousZoomVelocitySpace[0] = new Space1DDescription();
            s_PtzSpaces.ContinuousZoomVelocitySpace[0].XRange = new FloatRange() { Min = -1, Max = 1 };
            s_PtzSpaces.ContinuousZoomVelocitySpace[0].URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace";

            // Zoom - Translation - Generic
            s_PtzSpaces.RelativeZoomTranslationSpace = new Space1DDescription[1];
            s_PtzSpaces.RelativeZoomTranslationSpace[0] = new Space1DDescription();
            // Relative zoom can go in or out, so its range is -1 to 1.
            s_PtzSpaces.RelativeZoomTranslationSpace[0].XRange = new FloatRange() { Min = -1, Max = 1 };
            s_PtzSpaces.RelativeZoomTranslationSpace[0].URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace";

            // Zoom - Positions - Generic
            s_PtzSpaces.AbsoluteZoomPositionSpace = new Space1DDescription[1];
            s_PtzSpaces.AbsoluteZoomPositionSpace[0] = new Space1DDescription();
            // Absolute zoom position runs from 0 to 1, unlike absolute pan/tilt, which is centered
            // on 0.
            s_PtzSpaces.AbsoluteZoomPositionSpace[0].XRange = new FloatRange() { Min = 0, Max = 1 };
            s_PtzSpaces.AbsoluteZoomPositionSpace[0].URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace";

            // Zoom - Speed - Generic
            s_PtzSpaces.ZoomSpeedSpace = new Space1DDescription[1];
            s_PtzSpaces.ZoomSpeedSpace[0] = new Space1DDescription();
            s_PtzSpaces.ZoomSpeedSpace[0].XRange = new FloatRange() { Min = 0, Max = 1 };
            s_PtzSpaces.ZoomSpeedSpace[0].URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace";

            // Add a discovery scope providing the server name.
            BoardInfoString deviceInfo = new BoardInfoString();
            BoardInfoWrapper.GetProductName(ref deviceInfo);

            // Spaces are not allowed in a scope URI, so a product name like "Video Unit" is
            // published as "Video-Unit".
            string friendlyName = ((string)deviceInfo).Replace(" ", "-");
            // The name scope is added with different flags from the user scopes below, which are
            // added with false, false.
            DiscoveryHelper.GetInstance().AddScope($"onvif://www.onvif.org/name/{friendlyName}", true, false);

            // Get all additional scope.
            List<OnVifScopesConfiguration> scopesConfigurations = Configuration.RetrieveList<OnVifScopesConfiguration>(this.GetType().Name, false);
            // A null list means no stored scopes, and only the built-in name scope is published.
            if (scopesConfigurations != null)
            {
                foreach (OnVifScopesConfiguration scopeConfig in scopesConfigurations)
                {
                    // Entries with UniqueId "-1" are skipped, so they are neither published nor
                    // kept in m_ScopesConfiguration.
                    if (scopeConfig.UniqueId != "-1")
                    {
                        string scope = (string)scopeConfig["Scope"];
                        DiscoveryHelper.GetInstance().AddScope(scope, false, false);
                        // Scopes are keyed by their text, so when two entries hold the same scope,
                        // the later one replaces the earlier in the map.
                        this.m_ScopesConfiguration[scope] = scopeConfig;
                    }
                }
            }

            // The health state is set to working only after all the tables, spaces and scopes
            // above are in place.
            HealthCheckManager.GetInstance()[this.Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        public void CreateUserProfileFromConfiguration(OnVifProfilesConfiguration pc)
        {
            // Every token lookup below must succeed before anything is registered. Any missing
            // reference logs an error and returns, so a profile is either fully built and indexed
            // or not added at all.
            Profile profile = new Profile()
            {
                token = pc["Token"] as string,
                Name = pc["Name"] as string,
                @fixed = false,
                fixedSpecified = true,
                BoardId = Convert.ToInt32(pc["BoardId"] ?? "0")
            };

            var profilesIndex = GetProfilesIndexForBoard(profile.BoardId);
            // Duplicate tokens are checked per board only, so the same token can exist on two
            // boards. When a token repeats on one board, the first profile stays and later ones
            // are dropped with a log entry.
            if (profilesIndex.ContainsKey(profile.token))
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : profileToken " + profile.token + " already exist.");
                return;
            }

            // Add the video source.
            if (!String.IsNullOrEmpty((string)pc["VideoSourceToken"]))
            {
                var videoSourceToken = (string)pc["VideoSourceToken"];
                if (this.m_VideoSourcesConfigurations.ContainsKey(videoSourceToken))
                {
                    profile.VideoSourceConfiguration = this.m_VideoSourcesConfigurations[videoSourceToken];
                }
                else
                {
                    // Report error.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : VideoSourceToken " + videoSourceToken + " not available.");
                    return;
                }
            }

            // Add the audio source.
            if (!String.IsNullOrEmpty((string)pc["AudioSourceToken"]))
            {
                var audioSourceToken = (string)pc["AudioSourceToken"];
                if (this.m_AudioSources.ContainsKey(audioSourceToken))
                {
                    profile.AudioSourceConfiguration = this.m_AudioSources[(string)pc["AudioSourceToken"]];
                }
                else
                {
                    // Report error.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : AudioSourceToken " + audioSourceToken + " not available.");
                    return;
                }
            }

            // Add the Video Profile token
            if (!String.IsNullOrEmpty((string)pc["VideoEncoderToken"]))
            {
                var videoToken = (string)pc["VideoEncoderToken"];
                // The stored encoder token is turned into a pattern so that only the codec part
                // may differ. For example "vs0.h264_1" becomes "vs0\..*_1", which still matches an
                // encoder listed as "vs0.mjpeg_1". Any other characters in the token keep their
                // regex meaning.
                var videoTokenRegEx = Regex.Replace(videoToken, @"\.(h26._|mjpeg_)", @"\..*_");
                // Only the first matching encoder is used, so if several tokens fit the pattern,
                // the profile gets whichever comes first in the dictionary's value order.
                var match = this.m_VideoEncoders.Values.Where(v => Regex.IsMatch(v.token, videoTokenRegEx)).FirstOrDefault();
                // old data used in console >= 2018-03-16: need to translate this (old) parameter
                {
                    if (match != null)
                    {
                        profile.VideoEncoderConfiguration = match;
                    }
                    else
                    {
                        // Report error.
                        IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : VideoEncoderToken " + videoToken + "(" + videoTokenRegEx + ") not available.");
                        return;
                    }
                }
            }

            // Add the Audio Profile token
            if (!String.IsNullOrEmpty((string)pc["AudioEncoderToken"]))
            {
                var audioToken = (string)pc["AudioEncoderToken"];
                if (this.m_AudioEncoders.ContainsKey(audioToken))
                {
                    profile.AudioEncoderConfiguration = this.m_AudioEncoders[(string)pc["AudioEncoderToken"]];
                }
                else
                {
                    // Report error.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : AudioEncoderToken " + audioToken + " not available.");
                    return;
                }
            }

            // Add the Ptz.
            if (!String.IsNullOrEmpty((string)pc["PTZToken"]))
            {
                var ptzToken = (string)pc["PTZToken"];
                if (this.m_Ptzs.ContainsKey(ptzToken))
                {
                    profile.PTZConfiguration = this.m_Ptzs[(string)pc["PTZToken"]];
                }
                else
                {
                    // Report error.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : PTZToken " + ptzToken + " not available.");
                    return;
                }
            }

            // Add Metadata
            if (!String.IsNullOrEmpty((string)pc["MetadataToken"]))
            {
                var metadataToken = (string)pc["MetadataToken"];
                // There is one metadata configuration for the whole service, so the token must
                // equal its token exactly. A null m_Metadata makes any metadata token fail.
                if ((this.m_Metadata != null) && (this.m_Metadata.token == metadataToken))
                {
                    profile.MetadataConfiguration = this.m_Metadata;
                }
                else
                {
                    // Report error.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : MetadataToken " + metadataToken + " not available.");
                    return;
                }
            }

            // Add Audio Output
            if (!String.IsNullOrEmpty((string)pc["AudioOutputToken"]))
            {
                var audioOutputToken = (string)pc["AudioOutputToken"];
                if (this.m_AudioOutputs.ContainsKey(audioOutputToken))
                {
                    // AudioOutput and AudioDecoder share one Extension object. Whichever step runs
                    // first creates it, and the second step reuses it instead of replacing it.
                    if (profile.Extension == null)
                        profile.Extension = new OnVif.Common.ProfileExtension();

                    profile.Extension.AudioOutputConfiguration = this.m_AudioOutputs[(string)pc["AudioOutputToken"]];
                }
                else
                {
                    // Report error.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : AudioOutputToken " + audioOutputToken + " not available.");
                    return;
                }
            }

            // Add Audio Decoder
            if (!String.IsNullOrEmpty((string)pc["AudioDecoderToken"]))
            {
                var audioDecoderToken = (string)pc["AudioDecoderToken"];
                if (this.m_AudioDecoders.ContainsKey(audioDecoderToken))
                {
                    if (profile.Extension == null)
                        profile.Extension = new OnVif.Common.ProfileExtension();

                    profile.Extension.AudioDecoderConfiguration = this.m_AudioDecoders[(string)pc["AudioDecoderToken"]];
                }
                else
                {
                    // Report error.
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ONVIFSERVICE, TraceLevel.TRACE_LEVEL_ERROR, "OnVifService::CreateUserProfileFromConfiguration : AudioDecoderToken " + audioDecoderToken + " not available.");
                    return;
                }
            }

            // The list, the per-board profile index and the per-board configuration index are
            // filled together so lookups by token and by board stay consistent.
            // UpdateProfileConfiguration runs last, after the profile can already be found.
            this.m_Profiles.Add(profile);
            profilesIndex[profile.token] = profile;
            GetProfilesConfigurationIndexForBoard(profile.BoardId)[profile.token] = pc;

            this.UpdateProfileConfiguration(profile);
        }
    }
}
