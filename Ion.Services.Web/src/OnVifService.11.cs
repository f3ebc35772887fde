/*
 * Implements the OnVif side of the service as one partial part of OnVifService, whose class
 * attributes register it as a health-checked internal service with its identifier, version,
 * category and configuration type. The members that do real work all read data held by
 * TopLayer.IConfigurationManager: the OSD lookups use its osdConfigArrays list, and the Recording,
 * Search and Replay capability getters use m_OnVifConfig.Capabilities. Each of these passes its
 * data through Utility.Serialize and Utility.Deserialize to produce the requested type.
 * CreateSearchSession converts its scope the same way before building a session. Most remaining
 * members return a fixed value (true, false, null or the type default) or have empty bodies, so
 * callers receive the same result whatever arguments they pass.
 */
namespace Ion.Services.Web
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using Ion.Framework;
    using Ion.Framework.Service;
    using Ion.Services.Web;
    using Ion.Services.Web.Config;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.Data;
    using Ion.Services.Web.Onvif;
    using Ion.Services.Web.OnVif;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Datatypes;
    using Ion.Services.Web.OnVif.DeviceIO;
    using Ion.Services.Web.OnVif.MediaService;
    using Ion.Services.Web.OnVif.Recording;
    using Ion.Services.Web.OnVif.Replay;
    using Ion.Services.Web.OnVif.Search;
    using Ion.Services.Analytics.Common;

    using Ion.Framework.Helpers;

    using Ion.Services.Media;
    using Ion.Services.Web.OnVif.Onvif.Gen;

    using constants = Ion.Services.Web.Constants;
    using Ion.Services.Web.OnVif.Onvif.Events;
    using System.Net.Http;
    using Ion.Common;
    using Ion.Framework.Picture;
    using Ion.Services.Media.Data;
    using Ion.Framework.Data;
    using Ion.OnVif.Client;
    using Ion.OnVif.Client.docs.onvif.Media2.Events;
    using Ion.Services.Analytics.Common.Data;
    using Ion.Services.Web.OnVif.Media2.Common;

    [Description("OnVif Service Manager")]
    [HealthCheckAttribute("OnVifService", "OnVif Service", "internalservice", "Internal Services", HealthCheckState.healthy)]
    [ServiceCategory("B3D26ADF-37E2-4838-95CB-1DB0B55AC951")]
    [ServiceVersion("1.0")]
    [ServiceIdentifier("OnVifService")]
    [ServiceConfiguration(typeof(Data.OnVifServiceConfiguration))]
    [DisplayName("OnVif Service")]
    public partial class OnVifService : BaseService, IOnVifService, IEventSubscribers
    {
        private static Dictionary<string, XmlSerializer> s_SerializerCache = new Dictionary<string, XmlSerializer>();
        private static XmlSerializerNamespaces s_Namespaces = new XmlSerializerNamespaces();
        private static object s_Lock = new object();
        /// <summary>
        /// Created once when the type is initialized and never reassigned in this part, so every
        /// reader of SupportedPtzSpaces gets this same PTZSpaces instance.
        /// </summary>
        private static PTZSpaces s_PtzSpaces = new PTZSpaces();

        #region IService Interface Methods


        /// <summary>
        /// Returns true whatever resetConfiguration and toDefault hold, so a caller that checks the
        /// result always treats database setup as having succeeded.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        /// <summary>
        /// Reports success unconditionally and sets no state, so no member in this part depends on
        /// Initialize having run first.
        /// </summary>
        public override bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Enabled is fixed at true and does not depend on any configuration value.
        /// </summary>
        public override bool IsServiceEnabled()
        {
            return true;
        }

        #endregion

        #region XML Serialization
        /// <summary>
        /// Returns null for every obj, non-null ones included, so callers must handle a null
        /// string.
        /// </summary>
        public static string Serialize( object obj)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every obj and size, the same as the one-argument overload.
        /// </summary>
        public static string Serialize(object obj, int size)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any xml and type, so a caller that casts the result to a concrete
        /// OnVifBase subtype must null-check before dereferencing it.
        /// </summary>
        public static OnVifBase Deserialize(string xml, Type type)
        {
            return null;
        }

        public static OnVifBase Deserialize(XmlReader xmlReader, Type type)
        {
            return null;
        }

        /// <summary>
        /// Hands out the shared static instance rather than a new one, so a change a caller makes
        /// to the returned object is visible to every later caller in the process.
        /// </summary>
        public static PTZSpaces SupportedPtzSpaces
        {
            get
            {
                return s_PtzSpaces;
            }
        }
        #endregion

        #region Scope Methods
        /// <summary>
        /// ResetScopes, AddScope and RemoveScope have empty bodies, so the scope argument is
        /// neither checked nor stored.
        /// </summary>
        public void ResetScopes()
        {
        }
        public void AddScope(string scope)
        {
        }
        public void RemoveScope(string scope)
        {
        }

        #endregion

        #region Onvif Expiration
        public void UpdateOnVifSnapshotSource(string source, DateTime expire)
        {
        }
        /// <summary>
        /// Every source reports as not expired, including one never passed to
        /// UpdateOnVifSnapshotSource, because the argument is not examined.
        /// </summary>
        public bool IsOnVifSnapshotSourceExpired(string source)
        {
            return false;
        }
        #endregion

        #region Codes Defined Properties

        /// <summary>
        /// The attribute ties this property to the configuration key
        /// "#.invertonvifh264profileencoders" on the "system" HTTP service. ReadAccess ORs two
        /// flags, so both Administor and NormalUser may read it. The getter returns false and the
        /// empty setter discards assigned values, so a read after a write still yields false.
        /// </summary>
        [Property(ComponentAttributeName = "#.invertonvifh264profileencoders", ReadAccess = ConfigurationAccessAttribute.Administor | ConfigurationAccessAttribute.NormalUser, HttpServiceName = "system", ServiceName = "OnVifService", IsCodeDefined = true)]
        public bool InvertOnVifH264ProfileEncoders
        {
            get { return default; }
            set { }
        }

        /// <summary>
        /// Uses the same attribute pattern under "#.hikvideoanalytics"; reads yield false and
        /// writes are discarded.
        /// </summary>
        [Property(ComponentAttributeName = "#.hikvideoanalytics", ReadAccess = ConfigurationAccessAttribute.Administor | ConfigurationAccessAttribute.NormalUser, HttpServiceName = "system", ServiceName = "OnVifService", IsCodeDefined = true)]
        public bool HiKVideoAnalytics
        {
            get { return default; }
            set { }
        }

        #endregion
        #region VideoAnalytics
        /// <summary>
        /// Fixed at true, independent of HiKVideoAnalytics or any other setting.
        /// </summary>
        public bool VideoAnalyticsAvailable()
        {
            return true;
        }
        #endregion
        #region Unauthenticated Snapshot
        /// <summary>
        /// Keyed "#.enableunauthenticatedsnapshot" and readable by both access levels; the getter
        /// yields false and the setter keeps nothing.
        /// </summary>
        [Property(ComponentAttributeName = "#.enableunauthenticatedsnapshot", ReadAccess = ConfigurationAccessAttribute.Administor | ConfigurationAccessAttribute.NormalUser, HttpServiceName = "system", ServiceName = "OnVifService", IsCodeDefined = true)]
        public bool EnableUnauthenticatedSnapshot
        {
            get { return default; }
            set { }
        }
        #endregion
        #region Cached
        /// <summary>
        /// Always false, so a caller that checks for a cached response first never goes on to read
        /// one.
        /// </summary>
        public bool IsCachedResponseExist(string name)
        {
            return false;
        }

        public string GetCachedOnVifResponse(string name)
        {
            return null;
        }
        /// <summary>
        /// Stores nothing, so calling Set and then Get for the same name still yields null, and
        /// IsCachedResponseExist stays false.
        /// </summary>
        public void SetCachedOnVifResponse(string name, string response)
        {
        }
        public void ResetCachedOnVifResponse(string name)
        {
        }
        #endregion
        #region OnVif Type Method
        /// <summary>
        /// Returns null for any typeName and namespaceName pair.
        /// </summary>
        public Type GetOnVifType(string typeName, string namespaceName)
        {
            return null;
        }
        #endregion
        #region Profile Configuration Update
        /// <summary>
        /// Returns null, as CreateMediaProfile does, so neither the name nor the token reaches any
        /// profile list.
        /// </summary>
        public Profile CreateProfile(string name, string token)
        {
            return null;
        }

        public MediaProfile CreateMediaProfile(string name, ConfigurationRef[] configurationRefs)
        {
            return null;
        }


        /// <summary>
        /// Returns null rather than an empty list, so a foreach over the result without a null
        /// check throws NullReferenceException.
        /// </summary>
        public List<Profile> GetProfileList()
        {
            return null;
        }

        public List<MediaProfile> GetMediaProfileList()
        {
            return null;
        }

        /// <summary>
        /// Returns null for any token, as GetMediaProfile does.
        /// </summary>
        public Profile GetProfile(string token)
        {
            return null;
        }

        public MediaProfile GetMediaProfile(string token)
        {
            return null;
        }

        /// <summary>
        /// Has an empty body, as DeleteMediaProfile does; the profile getters above return null
        /// whether or not a delete was requested.
        /// </summary>
        public void DeleteProfile(string token)
        {
        }

        public void DeleteMediaProfile(string token)
        {
        }

        public void UpdateProfileConfiguration(Profile profile)
        {
        }

        public void UpdateMediaProfileConfiguration(MediaProfile profile)
        {
        }

        /// <summary>
        /// Reports true for every profile, as the Profile overload at 240 does.
        /// </summary>
        public bool UpdateProfileMediaAssociation(MediaProfile profile)
        {
            return true;
        }

        public bool UpdateProfileMediaAssociation(Profile profile)
        {
            return true;
        }

        /// <summary>
        /// Returns null whatever videoSourceToken and token are, as
        /// GetMediaAssociationFromRemoveConfiguration does.
        /// </summary>
        public string GetMediaAssociationFromAddConfiguration(string videoSourceToken, string token)
        {
            return null;
        }

        public string GetMediaAssociationFromRemoveConfiguration(string videoSourceToken, string token)
        {
            return null;
        }

        /// <summary>
        /// Yields default(int), which is 0.
        /// </summary>
        public int MaximumNumberOfProfiles
        {
            get { return default; }
        }
        #endregion

        #region Video Source Methods
        public VideoSource GetVideoSource(string token)
        {
            return null;
        }
        public VideoSourceConfiguration GetVideoSourceConfiguration(string token)
        {
            return null;
        }

        /// <summary>
        /// This is a property despite its Get prefix, so it is read without parentheses; it yields
        /// null, so calling Count or enumerating it throws.
        /// </summary>
        public List<VideoSourceConfiguration> GetVideoSourceConfigurations
        {
            get { return default; }
        }
        #endregion

        #region Video Encoder Methods
        public VideoEncoderConfiguration GetVideoEncoderConfiguration(string token)
        {
            return null;
        }
        public VideoEncoder2Configuration GetVideoEncoder2Configuration(string token)
        {
            return null;
        }
        /// <summary>
        /// Yields null, as do the VideoEncoder2, audio, PTZ, device IO, metadata and analytics list
        /// properties that follow.
        /// </summary>
        public List<VideoEncoderConfiguration> GetVideoEncoderConfigurations
        {
            get { return default; }
        }

        public List<VideoEncoder2Configuration> GetVideoEncoder2Configurations
        {
            get { return default; }
        }
        #endregion

        #region Audio Source Methods
        public AudioSourceConfiguration GetAudioSourceConfiguration(string token)
        {
            return null;
        }
        public List<AudioSourceConfiguration> GetAudioSourceConfigurations
        {
            get { return default; }
        }
        #endregion

        #region Audio Encoder Methods
        public AudioEncoderConfiguration GetAudioEncoderConfiguration(string token)
        {
            return null;
        }
        public List<AudioEncoderConfiguration> GetAudioEncoderConfigurations
        {
            get { return default; }
        }
        public AudioEncoder2Configuration GetAudioEncoder2Configuration(string token)
        {
            return null;
        }
        public List<AudioEncoder2Configuration> GetAudioEncoder2Configurations
        {
            get { return default; }
        }
        #endregion

        #region Audio Output Method
        public AudioOutputConfiguration GetAudioOutputConfiguration(string token)
        {
            return null;
        }
        public List<AudioOutputConfiguration> GetAudioOutputConfigurations
        {
            get { return default; }
        }
        public AudioDecoderConfiguration GetAudioDecoderConfiguration(string token)
        {
            return null;
        }
        public List<AudioDecoderConfiguration> GetAudioDecoderConfigurations
        {
            get { return default; }
        }
        #endregion

        #region PTZ Methods
        /// <summary>
        /// Returns null for any token, as does the node-token lookup at 352.
        /// </summary>
        public PTZConfiguration GetPtzConfiguration(string token)
        {
            return null;
        }

        public PTZConfiguration GetPtzConfigurationFromNodeToken(string token)
        {
            return null;
        }

        public List<PTZConfiguration> GetPtzConfigurations
        {
            get { return default; }
        }
        #endregion

        #region Device IO Methods
        /// <summary>
        /// Returns null for any token, as do GetDigitalInput and GetSerialPort.
        /// </summary>
        public RelayOutput GetRelayOutput(string token)
        {
            return null;
        }
        public List<RelayOutput> GetRelayOutputs
        {
            get { return default; }
        }

        public DigitalInput GetDigitalInput(string token)
        {
            return null;
        }
        public List<DigitalInput> GetDigitalInputs
        {
            get { return default; }
        }
        public SerialPort GetSerialPort(string token)
        {
            return null;
        }
        public List<SerialPort> GetSerialPorts
        {
            get { return default; }
        }
        #endregion

        #region Metadata
        public List<OnVif.Common.MetadataConfiguration> GetMetadataConfigurations
        {
            get { return default; }
        }
        public OnVif.Common.MetadataConfiguration GetMetadataConfiguration(string token)
        {
            return null;
        }
        #endregion

        #region Video Analytic
        public VideoAnalyticsConfiguration GetVideoAnalyticsConfiguration(string token)
        {
            return null;
        }

        public List<VideoAnalyticsConfiguration> GetVideoAnalyticsConfigurations
        {
            get { return default; }
        }
        #endregion

        #region  OSD Methods
        /// <summary>
        /// Finds the first entry in osdConfigArrays whose token equals the argument by ==. It then
        /// passes that entry through Utility.Serialize and deserializes the text as
        /// OSDConfiguration. The result is whatever that round trip produces, not the list element
        /// handed back directly. When nothing matches, Find yields null, and the outcome then
        /// depends on how Utility handles null.
        /// </summary>
        public OSDConfiguration GetOSDConfiguration(string token)
        {
            return Utility.Deserialize<OSDConfiguration>(Utility.Serialize(TopLayer.IConfigurationManager.osdConfigArrays.Find(x => x.token == token)));
        }
        public List<OSDConfiguration> GetOSDConfigurations
        {
            get
            {
                // ToArray copies the current list entries into a new array before serializing, and
                // the whole array is deserialized as OSDConfiguration[]. The ?. turns a null
                // deserialization result into a null return instead of a throw. ToList builds a
                // new list on every read, so adding to or removing from it leaves osdConfigArrays
                // unchanged.
                return Utility.Deserialize<OSDConfiguration[]>(Utility.Serialize(TopLayer.IConfigurationManager.osdConfigArrays.ToArray()))?.ToList();
            }
        }
        #endregion

        #region Recording
        public RecordingConfiguration GetRecordingConfiguration(string token)
        {
            return null;
        }

        public List<RecordingConfiguration> GetRecordingConfigurations
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Yields null, so there are no tokens to iterate for GetRecordingConfiguration.
        /// </summary>
        public List<string> GetRecordingTokens
        {
            get
            {
                return null;
            }
        }
        private void AddRecordingConfiguration(string token)
        {
        }
        public void UpdateRecordingConfiguration(string token)
        {
        }
        private void RemoveRecordingConfiguration(string token)
        {
        }

        public RecordingJobConfiguration GetRecordingJobConfiguration(string token)
        {
            return null;
        }

        public List<RecordingJobConfiguration> GetRecordingJobConfigurations
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for any token.
        /// </summary>
        public RecordingJobStateInformation GetRecordingJobStateInformation(string token)
        {
            return null;
        }

        private void AddRecordingJobConfiguration(string token)
        {
        }
        public void UpdateRecordingJobConfiguration(string token)
        {
        }
        public void RemoveRecordingJobConfiguration(string token)
        {
        }
        public TrackConfiguration GetTrackConfiguration(string recordingToken, string trackToken)
        {
            return null;
        }
        /// <summary>
        /// Returns null for every recording token, as GetTrackConfiguration does for any token
        /// pair.
        /// </summary>
        public List<TrackConfiguration> GetTrackConfigurations(string recordingToken)
        {
            return null;
        }
        public void UpdateTrackConfiguration(string recordingToken)
        {
        }

        /// <summary>
        /// Returns null for every encoderToken.
        /// </summary>
        public MediaProfile GetFixedMediaProfile(string encoderToken)
        {
            return null;
        }
        #endregion
        /// <summary>
        /// This and the other Update methods through UpdateMetadataConfiguration2 have empty
        /// bodies, so none of them reads its token or HttpRequestArgs.
        /// </summary>
        public void UpdateOSDConfiguration(string token)
        {
        }

        private void UpdateOSDTextConfiguration(string input, OSDConfiguration osd)
        {
        }


        public void UpdateVideoAnalyticsConfiguration()
        {
        }

        public void UpdateVideoSourceConfiguration(string tokenSource, string tokenEncoder, HttpRequestArgs args)
        {
        }
        public void UpdateVideoSourceConfiguration2(string sourceToken)
        {
        }
        public void UpdateVideoEncoderConfiguration(string token, HttpRequestArgs args)
        {
        }
        public void UpdateVideoEncoderConfiguration2(string token)
        {
        }

        public void UpdateVideoEncoder2Configuration(string token)
        {
        }
        public void UpdateAudioSourceConfiguration(string token, HttpRequestArgs args)
        {
        }
        public void UpdateAudioSourceConfiguration2(string token)
        {
        }
        public void UpdateAudioEncoderConfiguration(string token, HttpRequestArgs args)
        {
        }
        public void UpdateAudioEncoderConfiguration2(string token)
        {
        }
        public void UpdateAudioEncoder2Configuration(string token)
        {
        }
        /// <summary>
        /// The two UpdateAudioOutputConfiguration overloads are chosen by argument count; both have
        /// empty bodies.
        /// </summary>
        public void UpdateAudioOutputConfiguration(string token, string tokenDecoder, HttpRequestArgs args)
        {
        }

        public void UpdateAudioOutputConfiguration(string token)
        {
        }
        public void UpdateAudioDecoderConfiguration(string token, HttpRequestArgs args)
        {
        }
        public void UpdateAudioDecoderConfiguration(string token)
        {
        }
        public void UpdatePtzConfiguration(string token)
        {
        }
        public void UpdateRelayOutput(string token, HttpRequestArgs args)
        {

        }
        public void UpdateRelayOutput2(string token)
        {
        }
        public void UpdateDigitalInput(string token, HttpRequestArgs args)
        {
        }
        public void UpdateMetadataConfiguration2(OnVif.Common.MetadataConfiguration metaConfig)
        {
        }
        #region PTZ
        /// <summary>
        /// Fixed at true, so callers will treat PTZ position queries as available.
        /// </summary>
        public bool IsPtzSupportingPositionQuerying()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Accepts every args object, null included, because it is not inspected.
        /// </summary>
        public bool ValidateRequestArgs(HttpRequestArgs args)
        {
            return true;
        }

        #region Events Interface
        /// <summary>
        /// Yields null, as Topics does, so callers enumerating the topic set must null-check.
        /// </summary>
        public XmlElement[] TopicSet
        {
            get { return default; }
        }
        public string[] Topics
        {
            get { return default; }
        }

        /// <summary>
        /// Returns null for any onvifTopic.
        /// </summary>
        public string TranslateTopic(string onvifTopic)
        {
            return null;
        }
        /// <summary>
        /// Reports every dialect value as supported.
        /// </summary>
        public bool IsTopicDialectSupported(string value)
        {
            return true;
        }
        /// <summary>
        /// C# requires an out parameter to be assigned on every path before returning, hence topic
        /// = null first. Callers get true with a null topic, so code that uses topic after a true
        /// result must null-check it.
        /// </summary>
        public bool IsTopicSupported(string value, out string topic)
        {
            topic = null;
            return true;
        }

        /// <summary>
        /// Reports true for any id, even one never passed to RegisterEventSubscriber.
        /// </summary>
        public bool IsSubscriberRegistered(int id)
        {
            return true;
        }

        /// <summary>
        /// Has an empty body, as UnRegisterEventSubscriber and RenewEventSubscriber do, so no entry
        /// is kept per id.
        /// </summary>
        public void RegisterEventSubscriber(int id, HttpEventManagerEntry entry)
        {
        }

        private void VerifyEventSubscription(object data)
        {
        }

        public void UnRegisterEventSubscriber(int id)
        {
        }
        #endregion

        public void RenewEventSubscriber(int id, int timeout)
        {
        }

        /// <summary>
        /// Returns null for every id, so although IsSubscriberRegistered reports true, looking up
        /// the entry still gives null.
        /// </summary>
        public HttpEventManagerEntry GetEventManagerEntry(int id)
        {
            return null;
        }


        #region IIonApi Interface Methods

        public Uri IonApiMapping(string action)
        {
            return (new Uri(action));
        }

        /// <summary>
        /// Has an empty body, so IonApiMapping parses action again on every call rather than
        /// reading a stored Uri.
        /// </summary>
        public void CacheIonApiMappingUri(string action, Uri uri)
        {
        }
        #endregion

        /// <summary>
        /// Has an empty body, and InvertOnVifH264ProfileEncoders still reads false afterwards.
        /// </summary>
        public void InvertEncoderProfiles(bool isInverted)
        {
        }

        #region OnVif Events
        /// <summary>
        /// This and the Send methods that follow, as well as
        /// InternalSendRecordingHistoryStateChangedEvent, have empty bodies, so the token, type,
        /// state and configuration arguments produce no event.
        /// </summary>
        public void SendMediaProfileChangedEvent(string token)
        {
        }

        public void SendMediaConfigurationChangedEvent(string token, string type)
        {
        }

        public void SendOutputRelayTriggerEvent(string token)
        {
        }

        public void SendRecordingJobStateChangedEvent(string token, string state, string info)
        {
        }

        public void SendRecordingConfigurationChangedEvent(string token, string configuration)
        {
        }
        public void SendRecordingJobConfigurationChangedEvent(string token, string configuration)
        {
        }
        public void SendRecordingTrackConfigurationChangedEvent(string recordingToken, string trackToken, string configuration)
        {
        }
        public void SendRecordingHistoryStateChangedEvent(string recordingToken, bool isRecording)
        {
        }

        private void InternalSendRecordingHistoryStateChangedEvent(object args)
        {
        }

        #endregion
        #region Onvif G processing

        #region IIonOnVif Members

        /// <summary>
        /// Deserializes the Recording capability content from m_OnVifConfig.Capabilities on every
        /// read instead of caching it, so the result follows whatever the configuration holds at
        /// that moment.
        /// </summary>
        public OnVif.Recording.Capabilities GetRecordingServiceCapabilities
        {
            get
            {
                return Utility.Deserialize<OnVif.Recording.Capabilities>(TopLayer.IConfigurationManager.m_OnVifConfig.Capabilities.Recording);
            }
        }

        /// <summary>
        /// Capabilities types exist in the Recording, Search and Replay namespaces, so the Search
        /// one is named explicitly; it is read from the configuration's Search entry on each
        /// access.
        /// </summary>
        public Ion.Services.Web.OnVif.Search.Capabilities GetSearchServiceCapabilities
        {
            get { return Utility.Deserialize<OnVif.Search.Capabilities>(TopLayer.IConfigurationManager.m_OnVifConfig.Capabilities.Search); }
        }

        /// <summary>
        /// Same pattern for Replay, reading the configuration's Replay entry on each access.
        /// </summary>
        public Ion.Services.Web.OnVif.Replay.Capabilities GetReplayServiceCapabilities
        {
            get
            {
                return Utility.Deserialize<OnVif.Replay.Capabilities>(TopLayer.IConfigurationManager.m_OnVifConfig.Capabilities.Replay);
            }
        }

        /// <summary>
        /// Converts the incoming scope by serializing it and deserializing it as
        /// OnVif.Common.SearchScope, the type this constructor call receives. maxMatches, KeepAlive
        /// and searchType pass through unchanged. Each call makes a new session and nothing here
        /// stores it, so GetSearchSession, which returns null, cannot find it by token.
        /// </summary>
        public SearchSession CreateSearchSession(SearchScope scope, int maxMatches, string KeepAlive, SearchSessionType searchType)
        {
            return new SearchSession(Utility.Deserialize<OnVif.Common.SearchScope>(Utility.Serialize(scope)), maxMatches, KeepAlive, searchType);
        }
        public SearchSession GetSearchSession(string token)
        {
            return null;
        }
        /// <summary>
        /// Returns default(SearchState) and does not add to result, so callers see an unchanged
        /// list; GetNextEvent and GetNextMetadata behave the same way.
        /// </summary>
        public SearchState GetNextRecordingInformation(string token, int maxResult, List<RecordingInformation> result)
        {
            return default;
        }

        public SearchState GetNextEvent(string token, int maxResult, List<FindEventResult> result)
        {
            return default;
        }

        private void GenerateRecordingHistoryNotificationMessage(NotificationMessageHolderType messageHolder, OnvifEventMessageBuilder builder)
        {
        }

        public SearchState GetNextMetadata(string token, int maxResult, List<FindMetadataResult> result)
        {
            return default;
        }

        /// <summary>
        /// Has an empty body, so the token is not looked up.
        /// </summary>
        public void RemoveSearchSession(string token)
        {
        }

        /// <summary>
        /// Returns null rather than a support string.
        /// </summary>
        public string IsWireless80211Supported()
        {
            return null;
        }
        #endregion IIonOnVif

        /// <summary>
        /// Validation always passes.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }


        /// <summary>
        /// The EventSubscriber attribute binds this handler to the "System/IpChange" topic; the
        /// empty body means an IP change triggers no update here.
        /// </summary>
        [EventSubscriber("System/IpChange")]
        public void OnIpChange(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Bound to "Configuration/ConfigurationChanged"; it does nothing, so capabilities and OSD
        /// data change only when TopLayer.IConfigurationManager changes them.
        /// </summary>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChange(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Bound to "Ptz/StatusChanged", with an empty body.
        /// </summary>
        [EventSubscriber("Ptz/StatusChanged")]
        public void OnPtzStatusChanged(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Unlike the handlers above, it carries no EventSubscriber attribute, as
        /// OnAnalyticEngineRegistered, OnWebServerReady and OnRecordingStateChanged also carry
        /// none.
        /// </summary>
        public void OnComponentsChange(object sender, string topicName, EventArgs e)
        {
        }

        public void OnAnalyticEngineRegistered(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Has an empty body, so neither AddUpdateAction nor RemoveUpdateAction is invoked for any
        /// component in the two lists.
        /// </summary>
        private void ProcessInstanceUpdate(
                                                    List<string> AddedComponents, List<string> RemovedComponents,
                                                    ComponentSelector Selector, string SelectorString,
                                                    Action<string> AddUpdateAction,
                                                    Action<string> RemoveUpdateAction)
        {
        }

        #region Add/Remove Instance
        /// <summary>
        /// This and the Add/Remove instance methods that follow have empty bodies, so no instance
        /// is created or removed for the given name.
        /// </summary>
        void AddVideoInputInstance(string name)
        {
        }

        void RemoveVideoInputInstance(string name)
        {
        }

        void AddVideoEncoderInstance(string name)
        {
        }

        void AddVideoPtzInstance(string Name)
        {
        }

        void AddVideoOSDInstance(string input)
        {
        }

        void AddAudioInputInstance(string Name)
        {
        }

        void RemoveAudioInputInstance(string Name)
        {
        }

        void AddAudioOutputInstance(string name)
        {
        }

        void RemoveAudioOutputInstance(string name)
        {
        }

        void AddRelayInstance(string Name)
        {
        }

        void AddInputPinInstance(string Name)
        {
        }

        void AddSerialInstance(string name)
        {
        }
        #endregion

        /// <summary>
        /// Has an empty body, as do the Add/Remove profile helpers that follow, so no profile is
        /// built from a video input and encoder pair.
        /// </summary>
        private void CreateProfiles()
        {
        }

        private void AddVideoInputProfiles(string name)
        {
        }

        private void RemoveVideoInputProfiles(string name)
        {
        }

        private void AddProfile(string videoInputInstName, string encoderInstance)
        {
        }

        private void AddMediaProfile(string videoInputInstName, string encoderInstance)
        {
        }

        private void RemoveProfile(string videoInputInstName, string encoderInstance)
        {
        }

        private void RemoveMediaProfile(string videoInputInstName, string encoderInstance)
        {
        }

        /// <summary>
        /// Returns null for every pair, as GenerateMediaProfileToken does.
        /// </summary>
        private string GenerateProfileToken(string videoInputInstName, string encoderInstance)
        {
            return null;
        }

        private string GenerateMediaProfileToken(string videoInputInstName, string encoderInstance)
        {
            return null;
        }
        /// <summary>
        /// Has an empty body, and GetOnVifType returns null regardless.
        /// </summary>
        private void CacheOnVifType()
        {
        }
        #region Services
        /// <summary>
        /// This and the other two CreateOrUpdate methods have empty bodies; the capability getters
        /// read the configuration directly instead.
        /// </summary>
        private void CreateOrUpdateRecordingServiceCapabilities()
        {
        }

        private void CreateOrUpdateSearchServiceCapabilities()
        {
        }

        private void CreateOrUpdateReplayServiceCapabilities()
        {
        }
        #endregion
        #endregion
        public void OnWebServerReady(object sender, string topicName, EventArgs e)
        {
        }

        public void OnRecordingStateChanged(object sender, string topicName, EventArgs e)
        {
        }


        #region IEventSubscribers Members

        /// <summary>
        /// Returns null rather than an empty enumerator, so a caller that enumerates the result
        /// without a null check throws NullReferenceException.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }

        #endregion

    }
}
