using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Text;
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.OnVif.Client;
using Ion.OnVif.Discovery.Protocol;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Framework.UnitDiscovery;
using Ion.Framework.Helpers;
using Ion.Services.Media;
using Ion.Services.Ports;
using Ion.Services.Media.Common;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Threading;

namespace Ion.OnVif.Protocol
{
    /// <summary>
    /// Tags the class with the OnVif protocol value, the same value that CurrentDeviceProtocol
    /// returns.
    /// </summary>
    [Ion.Framework.Protocol(DeviceProtocol.OnVif)]
    public class OnVifDevice : Device, IOnvifDevice
    {
        #region Definitions

        /// <summary>
        /// Cached video input manager service, filled on first use of the VideoInputManager
        /// property; ProcessMotionEvent reads this field directly after start-up registration has
        /// gone through that property.
        /// </summary>
        private IVideoInputManager m_VIM;
        /// <summary>
        /// Network client created once in Initialize; every video input and video source built here
        /// receives this same instance.
        /// </summary>
        private OnVifNetworkProtocol m_NetworkProtocol;
        /// <summary>
        /// Stop request for the PollForEvents loop, checked once per iteration; it is always set
        /// together with m_PullMessageResetEvent so the loop's 60-second wait ends at once.
        /// </summary>
        private bool m_PollForEventsStop;
        /// <summary>
        /// Handle of the PullMessages request in flight; while it is non-null the poll loop starts
        /// no new request. The completion callback clears it in its finally block.
        /// </summary>
        private IAsyncResult m_PollEventsAsyncResult;
        /// <summary>
        /// Address of the current pull-point subscription; null makes the next poll iteration
        /// create a new one. The callback clears it after any failure other than a timeout.
        /// </summary>
        private string m_SubscriptionEndpoint;
        /// <summary>
        /// First reference-parameter element returned with the subscription, passed back on every
        /// pull, renew, unsubscribe and synchronization call for that subscription.
        /// </summary>
        private XmlElement m_AdditionalHeader;
        /// <summary>
        /// Shared by all instances: the first device to start loads it, and every later start
        /// reuses it.
        /// </summary>
        private static XDocument s_OnVifEventMapping;
        private const string c_OnVifEventMappingFileName = "OnVifEventsMapping.xml";
        /// <summary>
        /// Last motion state that was fired; ProcessMotionEvent fires only when a new state differs
        /// from it.
        /// </summary>
        private bool m_LastMotionEvent;
        /// <summary>
        /// Last tampering state reported to the device manager; only changes are reported.
        /// </summary>
        private bool m_LastTamperingEvent;
        /// <summary>
        /// Profile chosen by ValidateOnvifProfile; CreateVideoComponents builds from it and
        /// ValidateDeviceConfiguration compares the camera's current encoding against it.
        /// </summary>
        private Profile m_Profile;
        /// <summary>
        /// Last capability error, written by UpdateCurrentConnectionStatus and
        /// RefreshConnectionStatus and exposed through CapabilityStatus.
        /// </summary>
        private DeviceCapabilityError m_DeviceCapabilityStatus;
        /// <summary>
        /// Registered video inputs keyed by VideoInputId; StartInternal and StopInternal empty it
        /// through UnregisterVideoInputSource.
        /// </summary>
        protected Dictionary<string, IVideoInput> m_VideoInputs = new Dictionary<string, IVideoInput>();
        /// <summary>
        /// The same inputs keyed by ONVIF video source token, used to resolve a source token in an
        /// event and to ask whether any source is streaming.
        /// </summary>
        private readonly Dictionary<string, IVideoInput> m_OnVifVideoSource = new Dictionary<string, IVideoInput>();
        /// <summary>
        /// The same inputs keyed by media profile token; ProcessMotionEvent looks up event source
        /// values mapped as video source configuration tokens here.
        /// </summary>
        private readonly Dictionary<string, IVideoInput> m_OnVifVideoSourceConfiguration = new Dictionary<string, IVideoInput>();
        private readonly object m_LockObject = new object();
        /// <summary>
        /// -1 means no poll thread exists; any other value is the thread manager's id for the
        /// running PollForEvents thread.
        /// </summary>
        private int m_PollForEventsThreadId = -1;
        /// <summary>
        /// Auto-reset, so each Set wakes a single wait; it is signalled when a pull completes and
        /// when polling is stopped.
        /// </summary>
        private readonly AutoResetEvent m_PullMessageResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// ONVIF schema namespace of the Source and Data elements inside notification messages.
        /// </summary>
        private readonly XNamespace m_NMOnVif = "http://www.onvif.org/ver10/schema";
        /// <summary>
        /// IP address reported by discovery; it only appears in log messages.
        /// </summary>
        private string m_TargetIpAddress = string.Empty;
        /// <summary>
        /// Changed only by the CapabilityStatus setter.
        /// </summary>
        private DateTime m_DeviceCapabilityStatusLastChangeTime = DateTime.UtcNow;

        /// <summary>
        /// Builds from an existing stored configuration; Initialize fills any missing defaults.
        /// </summary>
        public OnVifDevice(DeviceConfiguration deviceConfiguration)
            : base(deviceConfiguration)
        {
            Initialize();
        }

        /// <summary>
        /// Copies ProfileToken, Transport and Secured from the default configuration before
        /// Initialize runs; Initialize then supplies defaults only for ProfileToken and Transport
        /// when those copied values are null.
        /// </summary>
        public OnVifDevice(int deviceId, DeviceConfiguration defaultCfg)
            : base(deviceId, defaultCfg)
        {
            m_Configuration["ProfileToken"] =
                defaultCfg["ProfileToken"];
            m_Configuration["Transport"] =
                defaultCfg["Transport"];
            m_Configuration["Secured"] =
                defaultCfg["Secured"];
            Initialize();
        }

        #endregion Definitions

        #region Initialization

        /// <summary>
        /// Runs from both constructors: it keeps an existing network client, fills missing
        /// configuration defaults, persists only when a default was added, and declares the three
        /// device properties.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // The null check means a repeated call keeps the client that video inputs and sources
            // already hold.
            if (m_NetworkProtocol == null)
            {
                m_NetworkProtocol = new OnVifNetworkProtocol(this);
            }

            bool isConfigurationUpdated = false;

            if (m_Configuration["ProfileToken"] == null)
            {
                // Fixed default profile token used when none is configured; ValidateOnvifProfile
                // fails later if the camera has no profile with this token.
                m_Configuration["ProfileToken"] = "altetix_1_1";
                isConfigurationUpdated = true;
            }
            if (m_Configuration["Transport"] == null)
            {
                m_Configuration["Transport"] = DeviceTransport.Unicast.ToString();
                isConfigurationUpdated = true;
            }
            // Persisting only on change avoids a repository write every time an already complete
            // configuration is loaded.
            if (isConfigurationUpdated)
            {
                m_Configuration.Persist();
            }

            AddPropertyRegInfo("ProfileToken");
            AddPropertyRegInfo("Transport");
            AddPropertyRegInfo("CapabilityStatus");

            // Hands this instance to the service manager for attribute registration, which covers
            // the Property-tagged members below.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion Initialization

        #region Overrides

        /// <summary>
        /// Start sequence: load the mapping document, reject an unassigned host, connect and
        /// validate the profile, persist discovery details, rebuild the video components, then mark
        /// the device started. Each failure returns false, and m_IsStarted is set only on the
        /// success path.
        /// </summary>
        protected override bool StartInternal()
        {
            //load event mapping file
            if (s_OnVifEventMapping == null)
            {
                // This load sits outside the try block, so a missing or malformed mapping file
                // raises out of StartInternal instead of returning false.
                s_OnVifEventMapping = XDocument.Load(Path.Combine(EnvironmentInfo.GetConfigurationDirectory().FullName, c_OnVifEventMappingFileName));
            }

            if (Host == "0.0.0.0")
            {
                CurrentConnectionStatus = ConnectionStatus.ConnectionClosed;
                return false;
            }

            m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                $"Starting device {this.Id} for camera: {Host}:{HttpPort}");

            CurrentConnectionStatus = ConnectionStatus.Starting;

            // InitializeOnvifConnection sets CurrentConnectionStatus itself; only Connected
            // continues, so ConnectedWithIssue or any error status also ends the start.
            var discoveryEntry = InitializeOnvifConnection();

            if (CurrentConnectionStatus != ConnectionStatus.Connected) return false;

            try
            {
                UpdateConfiguration(discoveryEntry);

                // Existing inputs are unregistered with deleted set to false before being rebuilt,
                // so a restart does not leave earlier registrations beside the new ones.
                UnregisterVideoInputSource(false);
                m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                    $"CreateVideoComponents for device {this.Id}");
                // CreateVideoComponents returns true on every path that finishes; a failure while
                // building components reaches the catch block below as an exception.
                if (!CreateVideoComponents())
                {
                    m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                        $"Fail to CreateVideoComponents for device {this.Id}");
                    return false;
                }

                CurrentConnectionStatus = ConnectionStatus.Connected;

                m_IsStarted = true;

                return true;
            }
            catch (Exception ex)
            {
                // Only the exception type is logged, together with the device id, host, resolved
                // IP and port.
                m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                    $"OnVifDevice initialization failed. {ex.GetType().Name}: {Id} - host: {Host}:{HttpPort}, ip: {m_TargetIpAddress}:{HttpPort}");
                return false;
            }
        }

        /// <summary>
        /// Marks the device stopped and closed first, then, under m_LockObject, ends event polling
        /// and unregisters the inputs; deleted is passed through to the video input manager.
        /// </summary>
        protected override bool StopInternal(bool deleted)
        {
            m_IsStarted = false;
            //Mark as disconnected / disabled
            CurrentConnectionStatus = ConnectionStatus.ConnectionClosed;
            lock (m_LockObject)
            {
                if (m_PollForEventsThreadId != -1)
                {
                    // The flag must be set before signalling so the woken loop sees it at its next
                    // check and leaves instead of polling again.
                    m_PollForEventsStop = true;
                    m_PullMessageResetEvent.Set();
                    // The thread manager receives the poll thread id and 1000; resetting the id
                    // afterwards lets a later Events(true) create a new thread.
                    ThreadManager.GetInstance().StopThread(m_PollForEventsThreadId, 1000);
                    m_PollForEventsThreadId = -1;
                }

                //Removed video input/output 
                UnregisterVideoInputSource(deleted);
            }

            return true;
        }

        protected override DeviceProtocol CurrentDeviceProtocol
        {
            get { return DeviceProtocol.OnVif; }
        }

        /// <summary>
        /// Disabled when the camera is unreachable or its profile no longer matches;
        /// ConnectedWithIssue with a mapped error when a streaming client reports a problem;
        /// otherwise Connected with the error cleared.
        /// </summary>
        public override void RefreshConnectionStatus()
        {
            // Short-circuit order: when the camera is unreachable, the profile list is never
            // requested.
            if (!CheckPhysicalConnection() || !ValidateDeviceConfiguration())
            {
                CurrentConnectionStatus = ConnectionStatus.Disabled;
                return;
            }
            var status = CheckStreamingStatus();
            if (status != DeviceCapabilityError.None)
            {
                CurrentConnectionStatus = ConnectionStatus.ConnectedWithIssue;
                m_DeviceCapabilityStatus = status;
                return;
            }

            CurrentConnectionStatus = ConnectionStatus.Connected;
            m_DeviceCapabilityStatus = DeviceCapabilityError.None;
        }

        /// <summary>
        /// Only the plain Connected state counts; ConnectedWithIssue reads as not connected.
        /// </summary>
        public override bool IsConnected
        {
            get { return (CurrentConnectionStatus == ConnectionStatus.Connected); }
        }

        /// <summary>
        /// Pushes the base device properties first, then each input's and each source's properties,
        /// and finally reapplies the encoder profiles so profile-driven values are set after the
        /// encoder update.
        /// </summary>
        public override void UpdateConfigurationToDestination(PropertyNameList propNameList)
        {
            base.UpdateConfigurationToDestination(propNameList);

            //now, update inputs
            foreach (var onVifVideoInput in m_VideoInputs.Values.Cast<IOnVifVideoInput>())
            {
                onVifVideoInput.UpdateConfigurationToDestination(propNameList);
                foreach (var onVifVideoSource in ((IVideoInput)onVifVideoInput).VideoSourceList.Cast<IOnVifVideoSource>())
                {
                    onVifVideoSource.UpdateConfigurationToDestination(propNameList);
                }
            }

            //Change video source resolution after the profile video encoder is updated
            SetVideoSourceConfigurationFromProfile();
        }

        /// <summary>
        /// Starting or stopping is idempotent: both branches test m_PollForEventsThreadId under
        /// m_LockObject, so a second start while a thread exists, or a stop with none, does
        /// nothing.
        /// </summary>
        public override void Events(bool start)
        {
            if (start)
            {
                lock (m_LockObject)
                {
                    if (m_PollForEventsThreadId == -1)
                    {
                        // The stop flag is cleared before the thread is created, so a flag left
                        // over from an earlier stop cannot end the new loop at once.
                        m_PollForEventsStop = false;
                        m_PollForEventsThreadId = ThreadManager.GetInstance().CreateThread("PollEvents:" + this.Id, PollForEvents, true);
                    }
                }
            }
            else
            {
                lock (m_LockObject)
                {
                    if (m_PollForEventsThreadId != -1)
                    {
                        // Same stop order as StopInternal: flag, signal to cut the wait short,
                        // stop the thread, then clear the id.
                        m_PollForEventsStop = true;
                        m_PullMessageResetEvent.Set();
                        ThreadManager.GetInstance().StopThread(m_PollForEventsThreadId, 1000);
                        m_PollForEventsThreadId = -1;
                    }
                }
            }
        }

        public override void MonitorDeviceConfiguration()
        {
            MonitorFramerateAndBitrateChanges();
        }

        #endregion Overrides

        #region MonitorDeviceConfiguration

        /// <summary>
        /// For each source, reads the camera's current encoder configuration by token; when its
        /// bitrate or frame-rate limit differs from the local copy, both limits are copied and the
        /// source is refreshed from the camera values. Example: local 4000/15, camera 2000/15, so
        /// both limits become 2000/15 and UpdateConfigurationFromDestination runs. Any exception is
        /// logged at verbose level and ends the scan of the remaining sources.
        /// </summary>
        private void MonitorFramerateAndBitrateChanges()
        {
            try
            {
                foreach (var onVifVideoInput in m_VideoInputs.Values.Cast<IOnVifVideoInput>())
                {
                    //process current onVifVideoInput values
                    foreach (var onVifVideoSource in ((IVideoInput)onVifVideoInput).VideoSourceList.Cast<IOnVifVideoSource>())
                    {
                        VideoEncoderConfiguration vec =
                            m_NetworkProtocol.GetVideoEncoderConfiguration(onVifVideoSource.EncoderConfiguration.token);
                        // A null response or one without rate control leaves this source
                        // unchanged.
                        if (vec?.RateControl != null)
                        {
                            if (onVifVideoSource.EncoderConfiguration.RateControl.BitrateLimit != vec.RateControl.BitrateLimit ||
                                onVifVideoSource.EncoderConfiguration.RateControl.FrameRateLimit != vec.RateControl.FrameRateLimit)
                            {
                                onVifVideoSource.EncoderConfiguration.RateControl.BitrateLimit = vec.RateControl.BitrateLimit;
                                onVifVideoSource.EncoderConfiguration.RateControl.FrameRateLimit = vec.RateControl.FrameRateLimit;
                                onVifVideoSource.UpdateConfigurationFromDestination(vec);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Verbose,
                    $"OnVifDevice - MonitorFramerateAndBitrateChanges Error for board: {Id + Environment.NewLine + ex}");
            }
        }

        #endregion MonitorDeviceConfiguration

        #region Private Methods

        /// <summary>
        /// Treats the camera as reachable without any network call while any source is streaming;
        /// otherwise a non-null GetSystemDateTime reply counts as reachable, and a missing client
        /// counts as unreachable.
        /// </summary>
        private bool CheckPhysicalConnection()
        {
            if (m_OnVifVideoSource.Values
                .Any(vi => vi.VideoSourceList.Any(vs => (vs as OnVifVideoSource)?.Streaming ?? false)))
            {
                //if still streaming valid
                return true;
            }

            // The field is read once into a local so the null check and the call use the same
            // instance.
            var networkProtocol = m_NetworkProtocol;
            return (networkProtocol?.GetSystemDateTime() != null);
        }

        /// <summary>
        /// Re-reads and revalidates the configured profile and requires its encoding to equal the
        /// encoding of the profile selected at start. With no stored profile the comparison is
        /// against null, so the result is false. m_Profile itself is not changed here.
        /// </summary>
        private bool ValidateDeviceConfiguration()
        {
            Profile newProfile;
            if (!TryGetCompatibleVideoProfile(out newProfile))
            {
                return false;
            }

            var newVideoEncoding = newProfile.VideoEncoderConfiguration.Encoding;

            return (newVideoEncoding == m_Profile?.VideoEncoderConfiguration.Encoding);
        }

        /// <summary>
        /// Looks for the first source, in dictionary order, whose streaming client status is
        /// anything other than Stopping, Initializing or Active; sources with no status value are
        /// ignored. The switch maps ConnectionRefused to VideoSourceEncoder1Error,
        /// EncodingSizeChanged to VideoSourceIssue, and every other status to
        /// VideoSourceEncoder1Issue.
        /// </summary>
        private DeviceCapabilityError CheckStreamingStatus()
        {
            //check if any of the outputs has an issue with current stream
            var p2PActiveClientStatus = m_OnVifVideoSource.Values
                .SelectMany(vi => vi.VideoSourceList)
                .Select(vs => (vs as OnVifVideoSource)?.P2PClientStatus)
                .Where(status => status.HasValue &&
                    ((status.Value != P2PActiveClientStatus.Stopping) &&
                    (status.Value != P2PActiveClientStatus.Initializing) &&
                    (status.Value != P2PActiveClientStatus.Active)))
                .FirstOrDefault();
            // No source with a problem status, including the case where no input exists, means no
            // capability error.
            if (!p2PActiveClientStatus.HasValue)
            {
                return DeviceCapabilityError.None;
            }

            switch (p2PActiveClientStatus.Value)
            {
                case P2PActiveClientStatus.ConnectionRefused:
                    return DeviceCapabilityError.VideoSourceEncoder1Error;
                case P2PActiveClientStatus.EncodingSizeChanged:
                    return DeviceCapabilityError.VideoSourceIssue;
                default:
                    return DeviceCapabilityError.VideoSourceEncoder1Issue;
            }
        }

        //Create or update all video components
        private bool CreateVideoComponents()
        {
            // Only the selected profile is passed, so this creates at most one input, with a
            // single source numbered 1.
            CreateVideoComponentsFromProfiles(new List<Profile> { m_Profile });

            // Runs after creation so the new sources immediately receive any configured encoder
            // profile settings.
            SetVideoSourceConfigurationFromProfile();
            return true;
        }

        //this method should be used (1) after creating input/output entries or (2) after setting the video EncoderProfiles of a NON-LAN entry
        public override void SetVideoSourceConfigurationFromProfile()
        {
            //1. retrieve the information from the video components
            IEncoderProfile primaryH264 = null;
            IEncoderProfile secondaryH264 = null;
            IEncoderProfile primaryMJPEG = null;

            // The manager is fetched from the service manager on each call, and a profile name
            // left empty keeps the matching encoder profile null, so those sources are left
            // untouched.
            var videoInputManager = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IVideoInputManager;
            if (!string.IsNullOrEmpty(this.PrimaryH264Profile))
            {
                primaryH264 = videoInputManager.GetEncoderProfile(this.PrimaryH264Profile);
            }

            if (!string.IsNullOrEmpty(this.SecondaryH264Profile))
            {
                secondaryH264 = videoInputManager.GetEncoderProfile(this.SecondaryH264Profile);
            }

            if (!string.IsNullOrEmpty(this.PrimaryMJPEGProfile))
            {
                primaryMJPEG = videoInputManager.GetEncoderProfile(this.PrimaryMJPEGProfile);
            }

            //2. set information to the video components
            foreach (IVideoSource videoSource in m_VideoInputs.Values.SelectMany(x => x.VideoSourceList))
            {
                var properties = new PropertyNameList();

                IEncoderProfile encoderProfile = null;
                // Selection rule: H264 source index 1 takes the primary H264 profile, index 2
                // takes the secondary, and any MJPEG source takes the primary MJPEG profile; H265
                // sources and unmatched indexes get none.
                if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.h264 &&
                    (videoSource.VideoSourceIndex == 1) && primaryH264 != null)
                {
                    encoderProfile = primaryH264;
                }
                else if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.h264 &&
                    (videoSource.VideoSourceIndex == 2) && secondaryH264 != null)
                {
                    encoderProfile = secondaryH264;
                }
                else if (videoSource.VideoSourceType == Ion.Services.Media.Common.VideoSourceType.mjpeg &&
                    primaryMJPEG != null)
                {
                    encoderProfile = primaryMJPEG;
                }

                if (encoderProfile != null)
                {
                    // When the wanted resolution is not offered, the largest listed resolution
                    // whose width does not exceed the profile's width is chosen instead.
                    if (videoSource.Resolution != encoderProfile.Resolution)
                    {
                        var resolution = videoSource.Resolution;
                        // ResolutionList is a comma- or space-separated string, and this is a
                        // substring test on that string.
                        if (!videoSource.ResolutionList.Contains(encoderProfile.Resolution))
                        {
                            //we need to include this new resolution;
                            var elements = videoSource.ResolutionList.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            // Widths are read as the part before 'x'; Convert.ToInt32 throws on a
                            // non-numeric part, and this code sits outside the try below.
                            var profileSize = Convert.ToInt32(encoderProfile.Resolution.Split(new[] { 'x' }, StringSplitOptions.RemoveEmptyEntries)[0]);
                            var prevSize = 0;
                            foreach (var listedResolution in elements)
                            {
                                var itemSize = Convert.ToInt32(listedResolution.Split(new[] { 'x' }, StringSplitOptions.RemoveEmptyEntries)[0]);
                                // Example: list "1920x1080,1280x720,640x480" and profile
                                // "1024x768" give width 1024; 1920 and 1280 are skipped and 640 is
                                // taken, so the result is 640x480. If no width fits, the current
                                // resolution stays; with equal widths the later entry wins because
                                // of >=.
                                if (itemSize <= profileSize && itemSize >= prevSize)
                                {
                                    prevSize = itemSize;
                                    resolution = listedResolution;
                                }
                            }
                        }
                        else
                        {
                            resolution = encoderProfile.Resolution;
                        }
                        videoSource.Resolution = resolution;
                        // Each changed property name is collected so only those properties are
                        // sent to the camera below.
                        properties.AddPropertyName(string.Empty, videoSource.FullName + ".resolution");
                    }
                    if (videoSource.BitRate != encoderProfile.BitRate)
                    {
                        videoSource.BitRate = encoderProfile.BitRate;
                        properties.AddPropertyName(string.Empty, videoSource.FullName + ".bitrate");
                    }
                    if (videoSource.SkipRate != encoderProfile.SkipRate)
                    {
                        videoSource.SkipRate = encoderProfile.SkipRate;
                        properties.AddPropertyName(string.Empty, videoSource.FullName + ".skiprate");
                    }
                    if (videoSource.Profile != encoderProfile.Profile)
                    {
                        videoSource.Profile = encoderProfile.Profile;
                        properties.AddPropertyName(string.Empty, videoSource.FullName + ".profile");
                    }
                    if (videoSource.Quality != encoderProfile.Quality)
                    {
                        videoSource.Quality = encoderProfile.Quality;
                        properties.AddPropertyName(string.Empty, videoSource.FullName + ".quality");
                    }
                    if (videoSource.IntraInterval != encoderProfile.IntraInterval)
                    {
                        videoSource.IntraInterval = encoderProfile.IntraInterval;
                        properties.AddPropertyName(string.Empty, videoSource.FullName + ".intrainterval");
                    }

                    // Nothing is sent when no property changed, and exceptions from the push are
                    // ignored so the remaining sources are still processed.
                    try
                    {
                        if (properties.Count > 0)
                        {
                            ((IOnVifVideoSource)videoSource).UpdateConfigurationToDestination(properties);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// A profile is valid only when it has both source and encoder configurations, when any
        /// Media2 encoder configuration with the same token reports the same encoding name, and
        /// when its encoding is H264. Example: Media1 H264 against Media2 "H265" is rejected as a
        /// mismatch; with no Media2 entry for the token, only the H264 test applies.
        /// </summary>
        private bool IsProfileValid(Profile profile)
        {
            var valid = true;
            if (profile?.VideoSourceConfiguration == null || profile?.VideoEncoderConfiguration == null)
            {
                m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                    $"Device {Id} - Profile {profile.token} missing Configuration (Source: {profile.VideoSourceConfiguration != null}, Encoder: {profile.VideoEncoderConfiguration != null})");
                valid = false;
            }
            else
            {
                // 1. Check Encoding mismatch (Media 1 vs Media 2)
                var v2Configs = m_NetworkProtocol.GetVideoEncoder2ConfigurationsOrEmpty();
                var m2Config = v2Configs.FirstOrDefault(encoderConfig =>
                    encoderConfig.token == profile.VideoEncoderConfiguration.token);

                if (m2Config != null &&
                    !string.Equals(profile.VideoEncoderConfiguration.Encoding.ToString(), m2Config.Encoding))
                {
                    m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                        $"Device {Id} - Profile {profile.token} Encoding mismatch ({profile.VideoEncoderConfiguration.Encoding} vs Media2:{m2Config.Encoding})");
                    valid = false;
                }
                // 2. Check Encoding compatibility
                else if (profile.VideoEncoderConfiguration.Encoding != VideoEncoding.H264)
                {
                    m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                        $"Device {Id} - Profile {profile.token} Encoding incompatible ({profile.VideoEncoderConfiguration.Encoding})");
                    valid = false;
                }            
            }

            return valid;
        }

        /// <summary>
        /// Returns the first camera profile whose token equals ProfileToken (an ordinal,
        /// case-sensitive match) when it also passes IsProfileValid. A missing client, no match, an
        /// invalid profile or any exception gives false with profile left null or unusable.
        /// </summary>
        private bool TryGetCompatibleVideoProfile(out Profile profile)
        {
            profile = null;
            try
            {
                var networkProtocol = m_NetworkProtocol;
                if (networkProtocol != null)
                {
                    profile = networkProtocol.GetProfiles().FirstOrDefault(pp => pp.token.Equals(ProfileToken));
                    return profile != null && IsProfileValid(profile);
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //create video components - inputs and their sources
        private void CreateVideoComponentsFromProfiles(List<Profile> profiles)
        {
            // Works in two phases: it first builds inputs and sources while grouping profiles by
            // video source token, then initializes every new input before any source, and only
            // then registers inputs and indexes them. Example: device 7 with profiles A and B on
            // sensor S1 and C on S2 gives input "1:7" with sources 1 and 2 and input "2:7" with
            // source 1.
            var listToBeRegisteredInput = new List<Tuple<Profile, IOnVifVideoInput>>();
            var videoInputList = new Dictionary<string, IVideoInput>();
            var listOnvifVideoSource = new List<Tuple<Profile, IOnVifVideoSource>>();

            var profileIndex = 1;

            //we need to group profiles by video source component (sensor), since the primary and secondary of the same
            //(resolution differs) sensor should compose the same primary/secondary video source of an ION video input
            foreach (var groupedVideoSources in profiles.GroupBy(p => p.VideoSourceConfiguration.SourceToken))
            {
                // The counter advances for every profile in the group, including ones skipped for
                // their encoding, so source numbers follow the profile's position in the group.
                var profileCount = 1U;
                foreach (var profile in groupedVideoSources)
                {
                    var videoInputIndex = profileIndex - 1;
                    IVideoInput item = null;
                    // The input key combines the group's 1-based position with the device id, so
                    // each sensor group maps to the same key on every rebuild.
                    var videoInputId = $"{profileIndex}:{Id}";
                    var sourceType = Ion.Services.Media.Common.VideoSourceType.unknown;
                    if (profile?.VideoEncoderConfiguration.Encoding == VideoEncoding.H264)
                    {
                        sourceType = Ion.Services.Media.Common.VideoSourceType.h264;
                    }
                    else if (profile?.VideoEncoderConfiguration.Encoding == VideoEncoding.H265)
                    {
                        sourceType = Ion.Services.Media.Common.VideoSourceType.h265;
                    }
                                
                    // Profiles whose encoding is neither H264 nor H265 create neither an input nor
                    // a source.
                    if (sourceType != Ion.Services.Media.Common.VideoSourceType.unknown)
                    {
                        //ionVideoInput: If it doesn't exist ... create a new ION Video Input
                        if (m_VideoInputs.ContainsKey(videoInputId))
                        {
                            //get existing video input
                            item = m_VideoInputs[videoInputId];
                        }

                        if (item == null)
                        {
                            //Trying to find it on not yet registered inputs
                            if (videoInputList.ContainsKey(videoInputId))
                            {
                                item = videoInputList[videoInputId];
                            }
                        }

                        //create a new entry if it doesn't exist
                        if (item == null)
                        {
                            // The numeric id is the decimal concatenation of device id and group
                            // index, for example device 12 and index 3 give 123; Convert.ToInt32
                            // throws if the joined digits exceed the int range.
                            item = new OnVifVideoInput(Convert.ToInt32(string.Format("{0}{1}", Id, profileIndex)),
                                videoInputIndex,
                                Id, m_NetworkProtocol);
                            item.Enabled = Enabled; //install the video inputs with the same state as the device
                            // Only newly created inputs are queued for initialization and
                            // registration; reused inputs are not initialized again.
                            listToBeRegisteredInput.Add(Tuple.Create(profile, (IOnVifVideoInput)item));
                            videoInputList.Add(item.VideoInputId, item);
                        }

                        //ionVideoSource: create an ION Video Source
                        var onvifVideoSource = new OnVifVideoSource((int)profileCount,
                            item,
                            sourceType,
                            profile.token,
                            Transport,
                            m_NetworkProtocol);
                        // Each source is attached to its input at once but initialized only after
                        // all inputs are initialized.
                        listOnvifVideoSource.Add(Tuple.Create(profile, (IOnVifVideoSource)onvifVideoSource));
                        item.Base.AddVideoSource(onvifVideoSource);
                    }

                    profileCount++;
                }

                profileIndex++;
            }

            //Initialize video input/video source
            foreach (var profile in listToBeRegisteredInput)
            {
                // Each new input is initialized with the profile that created it, which is the
                // first usable profile of its group.
                profile.Item2.Initialize(profile.Item1);
            }

            foreach (var profile in listOnvifVideoSource)
            {
                profile.Item2.Initialize(profile.Item1);
            }

            // Registration follows initialization, so the manager receives inputs whose sources
            // are already set up.
            foreach (var profile in listToBeRegisteredInput)
            {
                var videoInput = (profile.Item2 as IVideoInput);
                //register video input
                VideoInputManager.RegisterVideoInput(videoInput);

                //add a new entry
                if (!m_VideoInputs.ContainsKey(videoInput.VideoInputId))
                {
                    m_VideoInputs.Add(videoInput.VideoInputId, videoInput);
                    m_OnVifVideoSource.Add(profile.Item1.VideoSourceConfiguration.SourceToken, videoInput);
                    m_OnVifVideoSourceConfiguration.Add(profile.Item1.token, videoInput);
                }
            }
        }

        /// <summary>
        /// Iterates over a copy of the keys so entries can be removed inside the loop; each input
        /// is removed, unregistered with the deleted flag, and its sources disposed, and the two
        /// token indexes are cleared afterwards.
        /// </summary>
        private void UnregisterVideoInputSource(bool deleted)
        {
            foreach (string id in new List<string>(m_VideoInputs.Keys))
            {
                var videoInput = m_VideoInputs[id];
                m_VideoInputs.Remove(id);
                VideoInputManager.UnregisterVideoInput(videoInput, deleted);

                // Dispose any remaining video source connections.
                foreach (var vs in videoInput.Base.VideoSourceList)
                {
                    vs.Dispose();
                }
            }

            m_OnVifVideoSource.Clear();
            m_OnVifVideoSourceConfiguration.Clear();
        }

        /// <summary>
        /// Stores the profile in m_Profile only on success; on failure or exception the previous
        /// value stays and false is returned after logging.
        /// </summary>
        private bool ValidateOnvifProfile()
        {
            try
            {
                Profile newProfile;
                if (TryGetCompatibleVideoProfile(out newProfile))
                {
                    m_Profile = newProfile;
                    return true;
                }

                m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                    $"ValidateOnvifProfile - Fail to get compatible video profile - device {Id} for camera: {Host} : {m_TargetIpAddress}");
                return false;
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                    $"ValidateOnvifProfile - Exception while getting compatible video profile - device {Id} for camera: {Host} : {m_TargetIpAddress}, Exception: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Runs discovery and capability checks, validates the profile only when discovery reported
        /// no error, then derives the connection status, reports it and returns the discovery entry
        /// for UpdateConfiguration.
        /// </summary>
        private UnitDiscoveryEntry InitializeOnvifConnection()
        {
            //Get the information related to "host" communication protocol
            var discoveryEntry = OnVifNetworkDiscoveryProtocol.InitializeProtocolAndGetCapabilities(m_NetworkProtocol);

            m_TargetIpAddress = discoveryEntry?.IpAddress?.ToString();
            if (discoveryEntry.DiscoveryError != DeviceCapabilityError.None)
            {
                m_Logger.Log(TraceModule.DEVICE_MGR, TraceLevel.Info,
                    $"OnVifDevice initialization failed. {this.Id} for camera: {Host} : {m_TargetIpAddress}");
                m_Logger.Log(TraceModule.DEVICE_MGR, TraceLevel.Info,
                    $"\tOnVifDevice failed. Error: {discoveryEntry.DiscoveryError}");
                if (discoveryEntry.DiscoveryException != null)
                    m_Logger.Log(TraceModule.DEVICE_MGR, TraceLevel.Info,
                        $"\tOnVifDevice failed. Exception: {discoveryEntry.DiscoveryException}");
            }
            else if (!ValidateOnvifProfile())
            {
                // Both a missing and an incompatible profile are reported as ProfileNotFound,
                // which UpdateCurrentConnectionStatus maps to Unauthorized.
                discoveryEntry.DiscoveryError = DeviceCapabilityError.ProfileNotFound;
            }

            // The status must be set before ReportConnectionStateChange so the report carries the
            // new state.
            UpdateCurrentConnectionStatus(discoveryEntry);

            ReportConnectionStateChange();

            m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                $"ConnectionStatus for device {this.Id} - {CurrentConnectionStatus}");
            return discoveryEntry;
        }

        /// <summary>
        /// Records the discovery error and maps it to a connection status; note that
        /// UnauthorizedAccess maps to ConnectionError, profile errors other than ProfileError map
        /// to Unauthorized, and unlisted errors also map to ConnectionError.
        /// </summary>
        private void UpdateCurrentConnectionStatus(UnitDiscoveryEntry discoveryEntry)
        {
            m_DeviceCapabilityStatus = discoveryEntry.DiscoveryError;
            switch (discoveryEntry.DiscoveryError)
            {
                case DeviceCapabilityError.None:
                    CurrentConnectionStatus = ConnectionStatus.Connected;
                    break;
                case DeviceCapabilityError.TimeoutError:
                case DeviceCapabilityError.ConnectionError:
                    CurrentConnectionStatus = ConnectionStatus.ConnectionError;
                    break;
                case DeviceCapabilityError.DateTimeError:
                case DeviceCapabilityError.DeviceConfigurationError:
                case DeviceCapabilityError.VideoSourceConfigurationError:
                case DeviceCapabilityError.VideoSourceEncoder1Error:
                case DeviceCapabilityError.VideoSourceEncoder2Error:
                case DeviceCapabilityError.RTSPURLError:
                    CurrentConnectionStatus = ConnectionStatus.NotSupported;
                    break;
                case DeviceCapabilityError.UnauthorizedAccess:
                    CurrentConnectionStatus = ConnectionStatus.ConnectionError;
                    break;
                case DeviceCapabilityError.ProfileError:
                    CurrentConnectionStatus = ConnectionStatus.InitializationError;
                    break;
                case DeviceCapabilityError.ProfileNotFound:
                case DeviceCapabilityError.ProfileIsNotCompatible:
                    CurrentConnectionStatus = ConnectionStatus.Unauthorized;
                    break;
                case DeviceCapabilityError.VideoSourceEncoder1Issue:
                case DeviceCapabilityError.VideoSourceEncoder2Issue:
                case DeviceCapabilityError.VideoSourceIssue:
                case DeviceCapabilityError.PrimaryVideoEncoderError:
                    CurrentConnectionStatus = ConnectionStatus.ConnectedWithIssue;
                    break;
                default:
                    CurrentConnectionStatus = ConnectionStatus.ConnectionError;
                    break;
            }
        }

        //update device configuration in the application repository 
        private void UpdateConfiguration(UnitDiscoveryEntry entry)
        {
            // Copies model, URL, protocol version, serial number and MAC address from discovery
            // and persists the configuration once, only when at least one of them changed.
            bool update = false;

            //Generic device properties update - Model, Url, ProtocolVersion, SerialNumber, MACAddress
            if (Model != entry.Model)
            {
                Model = entry.Model;
                update = true;
            }
            if (Url != entry.Url)
            {
                Url = entry.Url;
                update = true;
            }
            if (ProtocolVersion != entry.ProtocolVersion)
            {
                ProtocolVersion = entry.ProtocolVersion;
                update = true;
            }
            if (SerialNumber != entry.SerialNumber)
            {
                SerialNumber = entry.SerialNumber;
                update = true;
            }
            if (MacAddress != entry.MacAddress)
            {
                MacAddress = entry.MacAddress;
                update = true;
            }

            if (update) m_Configuration.Persist();
        }

        #endregion Private Methods

        #region Access to components

        /// <summary>
        /// Looks the service up on first access and caches it in m_VIM; a failed lookup leaves the
        /// field null and is retried on the next access.
        /// </summary>
        private IVideoInputManager VideoInputManager
        {
            get
            {
                if (m_VIM == null)
                {
                    m_VIM = (IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
                }

                return m_VIM;
            }
        }

        #endregion Access to components

        #region IDataObject Members

        /// <summary>
        /// Setting Enabled also pushes the new state to every video input, matching the state new
        /// inputs receive when created.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                UpdateInputsEnabledState();
            }
        }

        /// <summary>
        /// Builds one Enabled property per input, named from the input's string form plus
        /// ".enabled", all carrying the device's current state, and sends them in one call when the
        /// manager implements IService; with no inputs an empty list is sent.
        /// </summary>
        private void UpdateInputsEnabledState()
        {
            List<PropertyDescription> stateList = new List<PropertyDescription>();

            foreach (var videoInput in m_VideoInputs.Values)
            {
                stateList.Add(new PropertyDescription("Enabled",
                    $"{videoInput}.enabled",
                    AttributeStatus.ok)
                { Value = this.Enabled });
            }

            (VideoInputManager as IService)?.SetProperties(stateList);
        }

        #endregion IDataObject Members

        #region Attributes

        /// <summary>
        /// Stored in the configuration; a new token is only used when the profile is next fetched,
        /// either at start or during RefreshConnectionStatus.
        /// </summary>
        [Property(ComponentAttributeName = "#.profiletoken",
            ReadAccess = 4, HttpServiceName = "device", ServiceName = "DeviceManagerService",
            MaxSize = 32)]
        public string ProfileToken
        {
            get
            {
                return Convert.ToString(m_Configuration["ProfileToken"]);
            }
            set
            {
                m_Configuration["ProfileToken"] = value;
            }
        }

        /// <summary>
        /// Each read parses the stored value by name; the setter stores the enum value itself,
        /// which Convert.ToString turns back into its name. Enum.Parse throws on a value that is
        /// not a DeviceTransport name, which is why Initialize guarantees a default.
        /// </summary>
        [Property(ComponentAttributeName = "#.transport",
            ReadAccess = 4, PossibleValues = "Unicast,Multicast,Tcp,Http",
            HttpServiceName = "device", ServiceName = "DeviceManagerService")]
        public DeviceTransport Transport
        {
            get
            {
                return (DeviceTransport)(Enum.Parse(typeof(DeviceTransport),
                    Convert.ToString(m_Configuration["Transport"])));
            }
            set
            {
                m_Configuration["Transport"] = value;
            }
        }

        /// <summary>
        /// Reports the last capability error recorded for this device.
        /// </summary>
        [Property(ComponentAttributeName = "#.capabilitystatus",
            ReadAccess = 4, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
        public DeviceCapabilityError CapabilityStatus
        {
            get
            {
                return m_DeviceCapabilityStatus;
            }
            private set
            {
                m_DeviceCapabilityStatus = value;
                m_DeviceCapabilityStatusLastChangeTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Time of the last change made through the CapabilityStatus setter, in UTC.
        /// </summary>
        public DateTime DeviceCapabilityStatusLastChangeTime
        {
            get { return m_DeviceCapabilityStatusLastChangeTime; }
        }

        #endregion Attributes

        #region Event e Commands

        /// <summary>
        /// Poll loop: fetches event properties until some arrive, parses the topics once, creates a
        /// subscription when none exists, starts one pull at a time and renews the subscription,
        /// then waits up to 60 seconds or until a pull completes or a stop is requested. When
        /// stopped with a pull in flight, it unsubscribes, cancels the pull and clears the
        /// subscription state.
        /// </summary>
        private void PollForEvents()
        {
            try
            {
                XmlElement[] eventXmlElements = null;
                var supportedEventsInfo = new StringBuilder();
                while (m_PollForEventsStop == false)
                {
                    try
                    {
                        if (eventXmlElements == null)
                        {
                            // Retried on every iteration until the camera returns a non-null list,
                            // which is then kept for the thread's lifetime.
                            eventXmlElements = m_NetworkProtocol.GetEventProperties();
                        }

                        if (eventXmlElements != null)
                        {
                            // Topics are parsed only while the set is empty, so a restart of
                            // polling does not add them twice.
                            if (m_EventTopics.Count == 0)
                            {
                                ParseEventTopics(eventXmlElements);
                            }

                            if (supportedEventsInfo.Length == 0)
                            {
                                supportedEventsInfo.AppendLine($"Supported events for: {Id}");
                                supportedEventsInfo.AppendLine();
                                foreach (var xmlElement in eventXmlElements)
                                {
                                    supportedEventsInfo.AppendLine(xmlElement.OuterXml);
                                }

                                supportedEventsInfo.AppendLine();
                                supportedEventsInfo.AppendLine("------------------------------------------------------------------------");
                                supportedEventsInfo.AppendLine();
                            }

                            //Create pull point subscription
                            lock (m_LockObject)
                            {
                                // Only one PullMessages request is in flight; the callback clears
                                // the handle, which allows the next one.
                                if (m_PollEventsAsyncResult == null)
                                {
                                    // An existing subscription is reused for later pulls until the
                                    // callback clears it after an error.
                                    if (m_SubscriptionEndpoint == null)
                                    {
                                        Ion.OnVif.Client.Events.CreatePullPointSubscriptionResponse createPullPointSubscriptionResponse =
                                            m_NetworkProtocol.CreatePullPointSubscription(60);
                                        if ((createPullPointSubscriptionResponse != null) &&
                                            (createPullPointSubscriptionResponse.SubscriptionReference != null) &&
                                            (createPullPointSubscriptionResponse.SubscriptionReference.Address != null))
                                        {
                                            m_SubscriptionEndpoint = createPullPointSubscriptionResponse.SubscriptionReference.Address.Value;
                                        }

                                        if ((createPullPointSubscriptionResponse.SubscriptionReference.ReferenceParameters != null) &&
                                            (createPullPointSubscriptionResponse.SubscriptionReference.ReferenceParameters.Any != null) &&
                                            (createPullPointSubscriptionResponse.SubscriptionReference.ReferenceParameters.Any.Length != 0))
                                        {
                                            m_AdditionalHeader = createPullPointSubscriptionResponse.SubscriptionReference.ReferenceParameters.Any[0];
                                        }

                                        if (m_SubscriptionEndpoint != null)
                                        {
                                            // Under the ONVIF event service, a synchronization
                                            // point asks the camera to resend the current state of
                                            // its properties, so initial motion and tampering
                                            // states arrive on the new subscription.
                                            m_NetworkProtocol.SetSynchronizationPoint(m_SubscriptionEndpoint, m_AdditionalHeader);
                                        }
                                    }

                                    if (m_SubscriptionEndpoint != null)
                                    {
                                        // Passes 30 and 4 as the pull's timeout and message-limit
                                        // arguments, with PollForEventsCompleted as the completion
                                        // callback.
                                        m_PollEventsAsyncResult = m_NetworkProtocol.BeginPullMessages(m_SubscriptionEndpoint, m_AdditionalHeader, 30, 4, PollForEventsCompleted);
                                        // The two-second pause and the renewal run while
                                        // m_LockObject is held, so StopInternal and Events wait
                                        // for them.
                                        Thread.Sleep(2000);
                                        m_NetworkProtocol.Renew(m_SubscriptionEndpoint, 60, m_AdditionalHeader);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors in one iteration are written to the console and the loop
                        // continues after the wait.
                        Console.WriteLine(ex.ToString());
                    }
                    // Woken early by the callback's Set after each pull, or by a stop request;
                    // otherwise the loop polls again after 60 seconds.
                    m_PullMessageResetEvent.WaitOne(60000);
                }

                // Cleanup runs only when a pull is still pending at exit; otherwise the
                // subscription fields keep their values.
                if (m_PollEventsAsyncResult != null)
                {
                    if (m_SubscriptionEndpoint != null)
                    {
                        m_NetworkProtocol.Unsubscribe(m_SubscriptionEndpoint, m_AdditionalHeader);
                    }
                    m_NetworkProtocol.CancelPullMessages(m_PollEventsAsyncResult);
                    lock (m_LockObject)
                    {
                        m_SubscriptionEndpoint = null;
                        m_AdditionalHeader = null;
                        m_PollEventsAsyncResult = null;
                    }
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                    $"OnVifDevice - PollForEvents Error for board: {Id + Environment.NewLine + exception}");
            }
        }

        /// <summary>
        /// Handles a finished pull: each notification topic is turned into an XPath into the
        /// mapping document, matched against the message's Source and Data items, and passed to the
        /// motion or tampering handler. A timeout is ignored; any other failure drops the
        /// subscription so the loop creates a new one; the finally block always clears the pending
        /// handle and wakes the loop.
        /// </summary>
        private void PollForEventsCompleted(IAsyncResult asyncResult)
        {
            try
            {
                Ion.OnVif.Client.Events.PullMessagesResponse pullMessagesResponse = null;
                if (asyncResult == null)
                {
                    // A null result goes down the general error path, which discards the
                    // subscription.
                    throw new Exception();
                }

                if (asyncResult.AsyncState is Ion.OnVif.Client.Events.PullMessagesResponse response)
                {
                    pullMessagesResponse = response;
                }

                if (pullMessagesResponse != null && pullMessagesResponse.NotificationMessage != null)
                {
                    foreach (NotificationMessageHolderType messageHolderType in pullMessagesResponse.NotificationMessage)
                    {
                        if (messageHolderType.Topic.Any != null)
                        {
                            foreach (XmlNode xmlNode in messageHolderType.Topic.Any)
                            {
                                // Example: topic "tns1:VideoSource/MotionAlarm" splits into two
                                // parts; prefixes are dropped and names lower-cased, giving
                                // "//events.mapping/videosource/motionalarm" once the trailing
                                // slash is removed.
                                var xpathAux = xmlNode.InnerText.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                                //delete ns from xpathAux and add the mapping
                                var xpathBuilder = new StringBuilder("//events.mapping/");
                                foreach (var item in xpathAux)
                                {
                                    int index = item.IndexOf(':');
                                    if (index >= 0)
                                        xpathBuilder.Append(item.Remove(0, index + 1).ToLower());
                                    else
                                        xpathBuilder.Append(item.ToLower());

                                    xpathBuilder.Append("/");
                                }
                                // Removes the slash appended after the last segment; with no
                                // segments this removes the slash after "events.mapping".
                                xpathBuilder.Remove(xpathBuilder.Length - 1, 1);

                                //search in the mapping file a valid topic
                                List<XElement> listMappingTopics
                                    = s_OnVifEventMapping.XPathSelectElements(xpathBuilder.ToString()).ToList();
                                if (listMappingTopics.Count > 0)
                                {
                                    // Wrapping the message's inner XML in a temporary root element
                                    // lets its Source and Data children be found as direct
                                    // children of that root.
                                    XDocument xmlMessage = XDocument.Parse($"<temp>{messageHolderType.Message.InnerXml}</temp>");

                                    //Look for the "Source" mapping element
                                    var sourceMapping = GetMappingSourceElements(listMappingTopics, xmlMessage);
                                    // Topics whose message matches no mapping candidate's source
                                    // rules are skipped.
                                    if (sourceMapping.Count == 0) continue;

                                    //get the "Data" mapping element
                                    var dataMapping = GetMappingDataElements(sourceMapping[0].Item1.Parent, xmlMessage);
                                    if (dataMapping.Count == 0) continue;

                                    // The first XPath match's topic attribute chooses the handler;
                                    // any other topic value is ignored.
                                    if (listMappingTopics[0].Attribute("altetix.topic").Value == "VideoInput/MotionEvent")
                                    {
                                        ProcessMotionEvent(sourceMapping, dataMapping);
                                    }
                                    else if (listMappingTopics[0].Attribute("altetix.topic").Value == "Devices/TamperingTriggered")
                                    {
                                        ProcessTamperingEvent(sourceMapping, dataMapping);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                //Nothing to do.
            }
            catch (Exception)
            {
                lock (m_LockObject)
                {
                    m_AdditionalHeader = null;
                    m_SubscriptionEndpoint = null;
                }
            }
            finally
            {
                lock (m_LockObject)
                {
                    m_PollEventsAsyncResult = null;
                    m_PullMessageResetEvent.Set();
                }
            }
        }

        /// <summary>
        /// Matches the camera's advertised topic tree against the mapping document: top-level and
        /// second-level element names, lower-cased, must exist in the mapping, and the first mapped
        /// topic found beneath each second-level element is added to m_EventTopics.
        /// </summary>
        private void ParseEventTopics(XmlElement[] topicElements)
        {
            foreach (XmlElement topLevelElement in topicElements)
            {
                XElement topLevelMapping = s_OnVifEventMapping.Element("events.mapping").Element(topLevelElement.LocalName.ToLower());
                if (topLevelMapping == null) continue;
                foreach (XmlElement secondLevelElement in topLevelElement)
                {
                    XElement secondLevelMapping = topLevelMapping.Element(secondLevelElement.LocalName.ToLower());
                    if (secondLevelMapping == null) continue;

                    XElement topic = ParseEventTopic(secondLevelElement, secondLevelMapping);
                    if (topic != null)
                    {
                        m_EventTopics.Add(topic.Attribute("altetix.topic").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search returning the mapping element itself when it carries a topic
        /// attribute, otherwise the first such element reached through children whose lower-cased
        /// names exist in the mapping, or null.
        /// </summary>
        private XElement ParseEventTopic(XmlElement xmlElement, XElement xElement)
        {
            if (xElement.Attribute("altetix.topic") != null)
            {
                return xElement;
            }

            foreach (XmlElement childXmlElement in xmlElement.ChildNodes)
            {
                var xChild = xElement.Element(childXmlElement.LocalName.ToLower());
                if (xChild != null)
                {
                    xElement = xChild;
                    xChild = ParseEventTopic(childXmlElement, xElement);
                    if (xChild != null) return xChild;
                }
            }

            return null;
        }

        /// <summary>
        /// Picks the first mapping candidate whose every source rule matches exactly one descendant
        /// of the message Source element with a lower-cased Name equal to the rule's onvif.name.
        /// Single throws on zero or several matches or a missing attribute, which rejects that
        /// candidate; with no full match the list comes back empty.
        /// </summary>
        private List<Tuple<XElement, XElement>> GetMappingSourceElements(List<XElement> listMappingTopics, XDocument message)
        {
            var listSoureceMappingElements = new List<Tuple<XElement, XElement>>();
            var messageSource = message.Element("temp").Element(m_NMOnVif + "Source");
            if (messageSource == null)
            {
                return listSoureceMappingElements;
            }

            //get current mapping
            foreach (XElement mappingTopic in listMappingTopics)
            {
                //all the mapping mappingSourceElements defined in the mapping topic file must match 
                //to all the elements declared in the "Source" message element from the received XML event          
                bool mappingTopicFound = true;
                foreach (XElement mappingElementSource in mappingTopic.Elements("source"))
                {
                    try
                    {
                        var messageEntry = messageSource.Descendants().Single(e => (e.Attribute("Name").Value.ToLower() == mappingElementSource.Attribute("onvif.name").Value));

                        listSoureceMappingElements.Add(new Tuple<XElement, XElement>(mappingElementSource, messageEntry));
                    }
                    catch
                    {
                        //the "Source" message element doesn't match to what is defined in the mapping topic, break the processing
                        mappingTopicFound = false;
                        break;
                    }
                }

                // The first fully matching candidate wins, and its pairs are returned.
                if (mappingTopicFound == true) break;

                // A partial match is discarded before the next candidate is tried.
                listSoureceMappingElements.Clear();
            }

            return listSoureceMappingElements;
        }

        //get the valid component mapping data element
        private List<Tuple<XElement, XElement>> GetMappingDataElements(XElement mappingTopic, XDocument message)
        {
            // Unlike source rules, each data rule is optional: a rule with no single matching Data
            // item is skipped, so a partial list can still be returned.
            var listSoureceMappingElements = new List<Tuple<XElement, XElement>>();
            var messageData = message.Element("temp").Element(m_NMOnVif + "Data");
            if (messageData == null)
            {
                return listSoureceMappingElements;
            }

            foreach (var mappingDataElement in mappingTopic.Descendants("data"))
            {
                try
                {
                    var messageEntry = messageData.Descendants().Single(e => (e.Attribute("Name").Value.ToLower() == mappingDataElement.Attribute("onvif.name").Value));

                    listSoureceMappingElements.Add(new Tuple<XElement, XElement>(mappingDataElement, messageEntry));
                }
                catch
                {
                    //the "Data" message element doesn't match to what is defined in the mapping topic, skip it
                    continue;
                }
            }

            return listSoureceMappingElements;
        }

        /// <summary>
        /// Starts from motion off, roi 0 and level 100, sets the event source and roi from source
        /// pairs and state, roi and level from data pairs, and fires only when the motion state
        /// differs from the last one. Example: repeated "true" notifications fire once; a later
        /// "false" fires the off event.
        /// </summary>
        private void ProcessMotionEvent(List<Tuple<XElement, XElement>> listSourceMapping, List<Tuple<XElement, XElement>> listDataMapping)
        {
            var eventManagerArgs = new EventManagerArgs($"videoinput_1:{Id}");
            eventManagerArgs.TopicName = "VideoInput/MotionEvent";
            bool motion = false;
            eventManagerArgs["motion"] = "off";
            eventManagerArgs["roi"] = "0";
            eventManagerArgs["level"] = "100";

            foreach (var source in listSourceMapping)
            {
                if (source.Item1.Attribute("altetix.mapping").Value == "onvif.videosourceconfigurationtoken")
                {
                    // The token is looked up in the profile-token index; an unknown token throws
                    // KeyNotFoundException, which the callback's general catch turns into a
                    // dropped subscription.
                    eventManagerArgs.Source = m_OnVifVideoSourceConfiguration[source.Item2.Attribute("Value").Value].ToString();
                }
                else if (source.Item1.Attribute("altetix.mapping").Value == "onvif.videosourcetoken")
                {
                    eventManagerArgs.Source = m_OnVifVideoSource[source.Item2.Attribute("Value").Value].ToString();
                }
                else if (source.Item1.Attribute("altetix.mapping").Value == "roi")
                {
                    eventManagerArgs["roi"] = source.Item2.Attribute("Value").Value;
                }
            }

            foreach (var data in listDataMapping)
            {
                if (data.Item1.Attribute("altetix.mapping").Value == "state")
                {
                    string state = data.Item2.Attribute("Value").Value.ToLower();
                    // State values 1, true, on and trigger mean motion, compared without regard to
                    // case; anything else leaves motion off.
                    if ((String.Compare(state, "1", true) == 0) || (String.Compare(state, "true", true) == 0) ||
                        (String.Compare(state, "on", true) == 0) || (String.Compare(state, "trigger", true) == 0))
                    {
                        eventManagerArgs["motion"] = "on";
                        motion = true;
                    }
                }
                else if (data.Item1.Attribute("altetix.mapping").Value == "roi")
                {
                    eventManagerArgs["roi"] = (data.Item2.Attribute("Value").Value.ToLower());
                }
                else if (data.Item1.Attribute("altetix.mapping").Value == "level")
                {
                    eventManagerArgs["level"] = (data.Item2.Attribute("Value").Value.ToLower());
                }
            }

            if (motion != m_LastMotionEvent)
            {
                m_LastMotionEvent = motion;

                // The event is fired through the event manager and also raised on the video input
                // manager service with the same arguments.
                EventManager.GetInstance().Fire("ExternalDevice", "VideoInput/MotionEvent", eventManagerArgs);

                m_Logger.Log(TraceModule.ION_CLIENT, TraceLevel.Info,
                    "Motion Event - source:{0} - motion:{1} - roi:{2} - level:{3}",
                    eventManagerArgs.Source, eventManagerArgs["motion"], eventManagerArgs["roi"], eventManagerArgs["level"]);
                Console.WriteLine("Motion Event - source:{0} - motion:{1} - roi:{2} - level:{3}",
                    eventManagerArgs.Source, eventManagerArgs["motion"], eventManagerArgs["roi"], eventManagerArgs["level"]);
                ((BaseService)m_VIM).RaiseOnEventFired("ExternalDevice", "VideoInput/MotionEvent", eventManagerArgs);
            }
        }

        /// <summary>
        /// Reports tampering for the whole device: each data pair mapped as state is read, 1, true
        /// or on means tampering (trigger does not), and the device manager is told only when the
        /// value changes; source pairs are not used.
        /// </summary>
        private void ProcessTamperingEvent(List<Tuple<XElement, XElement>> listSourceMapping, List<Tuple<XElement, XElement>> listDataMapping)
        {
            IDeviceManager deviceManager =
                (IDeviceManager)ServiceManager.GetInstance().GetService("DeviceManagerService");

            foreach (var data in listDataMapping)
            {
                if (data.Item1.Attribute("altetix.mapping").Value == "state")
                {
                    string state = data.Item2.Attribute("Value").Value.ToLower();
                    bool tampering = false;
                    if ((String.Compare(state, "1", true) == 0) || (String.Compare(state, "true", true) == 0) ||
                        (String.Compare(state, "on", true) == 0))
                    {
                        tampering = true;
                    }
                    if (m_LastTamperingEvent != tampering)
                    {
                        deviceManager.Tampering(this.Id, tampering);
                        m_LastTamperingEvent = tampering;
                    }
                }
            }
        }

        #endregion Event e Commands
    }
}
