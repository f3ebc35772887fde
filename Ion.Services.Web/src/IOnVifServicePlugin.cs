/*
 * Declares the ONVIF contracts, one interface per area. The areas are analytics and metadata
 * configurations, device I/O, media profiles with their source, encoder, audio and OSD
 * configurations, PTZ configurations, and recording with jobs, tracks and search sessions. Lookups
 * mostly come in pairs: a single item by string token, and a list of all items. Several of those
 * lists are properties despite their Get prefix. Media keeps two families side by side: Profile
 * with the classic configuration types, and MediaProfile with the Media2 types, each with its own
 * create, get, delete, update and sync members.
 */
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.DeviceIO;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Services.Web.OnVif.Recording;
using Ion.Services.Web.OnVif.Replay;
using Ion.Services.Web.OnVif.Search;
using System;
using System.Collections.Generic;

namespace Ion.Services.Web
{
    /// <summary>
    /// Metadata and video analytics configurations, by token or as lists. Of the two update
    /// members, one takes no argument and the other takes the metadata configuration object itself.
    /// </summary>
    public interface IOnVifServiceAnalytic
    {
        /// <summary>
        /// A list-returning property, so callers read it without parentheses despite the Get
        /// prefix.
        /// </summary>
        List<MetadataConfiguration> GetMetadataConfigurations { get; }
        MetadataConfiguration GetMetadataConfiguration(string token);
        VideoAnalyticsConfiguration GetVideoAnalyticsConfiguration(string token);
        List<VideoAnalyticsConfiguration> GetVideoAnalyticsConfigurations { get; }
        void UpdateVideoAnalyticsConfiguration();
        void UpdateMetadataConfiguration2(MetadataConfiguration metaConfig);
    }

    /// <summary>
    /// Relay outputs, digital inputs and serial ports, each fetched by token or listed; serial
    /// ports have no update member.
    /// </summary>
    public interface IOnVifServiceIo
    {
        RelayOutput GetRelayOutput(string token);
        List<RelayOutput> GetRelayOutputs { get; }

        DigitalInput GetDigitalInput(string token);
        List<DigitalInput> GetDigitalInputs { get; }

        SerialPort GetSerialPort(string token);
        List<SerialPort> GetSerialPorts { get; }

        /// <summary>
        /// Two update forms for relays: one also receives the request's HttpRequestArgs, the other
        /// only the token.
        /// </summary>
        void UpdateRelayOutput(string token, HttpRequestArgs args);
        void UpdateRelayOutput2(string token);
        void UpdateDigitalInput(string token, HttpRequestArgs args);

        /// <summary>
        /// Relay outputs are the only items here with an event-sending member.
        /// </summary>
        void SendOutputRelayTriggerEvent(string token);
    }

    public interface IOnVifServiceMedia
    {
        #region Profile handling
        Profile CreateProfile(string name, string token);
        /// <summary>
        /// Unlike CreateProfile, which takes a name and a token, the Media2 form takes a name, the
        /// configuration references to include and a board id, and no token.
        /// </summary>
        Ion.Services.Web.OnVif.Media2.Common.MediaProfile CreateMediaProfile(string name, ConfigurationRef[] configurationRefs, Int32 boardId);

        Profile GetProfile(string token);
        Ion.Services.Web.OnVif.Media2.Common.MediaProfile GetMediaProfile(string token);
        /// <summary>
        /// Looks a MediaProfile up by encoder token rather than by profile token.
        /// </summary>
        Ion.Services.Web.OnVif.Media2.Common.MediaProfile GetFixedMediaProfile(String encoderToken);

        /// <summary>
        /// Profile and MediaProfile lists are per board, selected by boardId.
        /// </summary>
        List<Profile> GetProfileList(Int32 boardId);
        List<Ion.Services.Web.OnVif.Media2.Common.MediaProfile> GetMediaProfileList(Int32 boardId);

        void DeleteProfile(string token);
        void DeleteMediaProfile(string token);

        void UpdateProfileConfiguration(Profile profile);
        void UpdateMediaProfileConfiguration(Ion.Services.Web.OnVif.Media2.Common.MediaProfile profile);

        int MaximumNumberOfProfiles { get; }
        #endregion

        #region Configuration handling
        // Video source configuration handling
        VideoSource GetVideoSource(string token);
        VideoSourceConfiguration GetVideoSourceConfiguration(string token);
        /// <summary>
        /// Video source and encoder configuration lists are per board; the audio, OSD and PTZ lists
        /// are parameterless properties.
        /// </summary>
        List<VideoSourceConfiguration> GetVideoSourceConfigurations(Int32 boardId);

        // Video encoder configuration handling
        VideoEncoderConfiguration GetVideoEncoderConfiguration(string token);
        VideoEncoder2Configuration GetVideoEncoder2Configuration(string token);
        List<VideoEncoderConfiguration> GetVideoEncoderConfigurations(Int32 boardId);
        List<VideoEncoder2Configuration> GetVideoEncoder2Configurations(Int32 boardId);
        /// <summary>
        /// Parameterless overload of the per-board list above.
        /// </summary>
        List<VideoEncoder2Configuration> GetVideoEncoder2Configurations();

		// Audio source configuration handling
		AudioSourceConfiguration GetAudioSourceConfiguration(string token);
        List<AudioSourceConfiguration> GetAudioSourceConfigurations { get; }

        // Audio encoder configuration handling
        AudioEncoderConfiguration GetAudioEncoderConfiguration(string token);
        AudioEncoder2Configuration GetAudioEncoder2Configuration(string token);
        List<AudioEncoderConfiguration> GetAudioEncoderConfigurations { get; }
        List<AudioEncoder2Configuration> GetAudioEncoder2Configurations{ get; }

        // Audio output configuration handling
        AudioOutputConfiguration GetAudioOutputConfiguration(string token);
        List<AudioOutputConfiguration> GetAudioOutputConfigurations { get; }

        // Audio decoder configuration handling
        AudioDecoderConfiguration GetAudioDecoderConfiguration(string token);
        List<AudioDecoderConfiguration> GetAudioDecoderConfigurations { get; }

        /// <summary>
        /// Update members with a 2 suffix take only a token. Their audio source and encoder
        /// counterparts without the suffix also take HttpRequestArgs.
        /// </summary>
        void UpdateVideoSourceConfiguration2(string sourceToken);
        void UpdateVideoEncoderConfiguration2(string token);
        void UpdateVideoEncoder2Configuration(string token);
        void UpdateAudioSourceConfiguration(string token, HttpRequestArgs args);
        void UpdateAudioSourceConfiguration2(string sourceToken);
        void UpdateAudioEncoderConfiguration(string token, HttpRequestArgs args);
        void UpdateAudioEncoderConfiguration2(string token);
        void UpdateAudioEncoder2Configuration(string encoderToken);
		void UpdateVideoSource(string sourceToken);
		/// <summary>
		/// Takes an output token, a decoder token and the request arguments; the overload after it
		/// takes only the output token.
		/// </summary>
		void UpdateAudioOutputConfiguration(string tokenOutput, string tokenDecoder, HttpRequestArgs args);
        void UpdateAudioOutputConfiguration(string tokenOutput);
        void UpdateAudioDecoderConfiguration(string token);
        void UpdateAudioDecoderConfiguration(string token, HttpRequestArgs args);

        // Association handling for both setting configuration from the Profile or Profile from the configuration
        bool UpdateProfilesFromMediaAssociation();
        /// <summary>
        /// Association members come in Profile and MediaProfile pairs. The Update members return
        /// bool, and the Get members turn a profile into a string.
        /// </summary>
        bool UpdateMediaProfilesFromMediaAssociation();
        string GetMediaAssociationFromProfileConfiguration(Profile profile);
        string GetMediaAssociationFromMediaProfileConfiguration(Ion.Services.Web.OnVif.Media2.Common.MediaProfile profile);
        void SyncProfiles();
        void SyncMediaProfiles();
        void SyncProfileAudio(Profile profile);
        void SyncMediaProfileAudio(Ion.Services.Web.OnVif.Media2.Common.MediaProfile profile);

        // On-screen display service
        OSDConfiguration GetOSDConfiguration(string token);
        List<OSDConfiguration> GetOSDConfigurations { get; }
        void UpdateOSDConfiguration(string token);
        #endregion

        #region Notification handling
        /// <summary>
        /// A snapshot source is stored with an expiry time and later checked by the same source
        /// string.
        /// </summary>
        void UpdateOnVifSnapshotSource(string source, DateTime expire);
        bool IsOnVifSnapshotSourceExpired(string source);

        void SendMediaConfigurationChangedEvent(string token, string type);
        void SendMediaProfileChangedEvent(string token);
        #endregion

        #region Helper for onvif command handling
        /// <summary>
        /// The Profile form takes a TransportProtocol, while the MediaProfile form takes the
        /// protocol as a string.
        /// </summary>
        string GetMediaSessionUri(Profile profile, TransportProtocol protocol);
        string GetMediaSessionUri(Ion.Services.Web.OnVif.Media2.Common.MediaProfile profile, string protocol);
        string GetUserMediaSessionUriToken(string token);
        #endregion
    }

    public interface IOnVifServicePtz
    {
        PTZConfiguration GetPtzConfiguration(string token);
        /// <summary>
        /// A PTZ configuration can be fetched by its own token or by a node token.
        /// </summary>
        PTZConfiguration GetPtzConfigurationFromNodeToken(string token);
        List<PTZConfiguration> GetPtzConfigurations { get; }

        void UpdatePtzConfiguration(string token);

        bool IsPtzSupportingPositionQuerying();
    }

    /// <summary>
    /// Recordings, recording jobs, tracks and search sessions, all addressed by string tokens.
    /// </summary>
    public interface IOnVifServiceRecording
    {
        /// <summary>
        /// Two token lists: current recordings and archived recordings.
        /// </summary>
        List<string> GetRecordingTokens { get; }
        List<string> GetArchivedRecordingTokens { get; }

        #region Configurations
        RecordingConfiguration GetRecordingConfiguration(string token);
        List<RecordingConfiguration> GetRecordingConfigurations { get; }

        RecordingJobConfiguration GetRecordingJobConfiguration(string token);
        List<RecordingJobConfiguration> GetRecordingJobConfigurations { get; }

        RecordingJobStateInformation GetRecordingJobStateInformation(string token);

        /// <summary>
        /// Job configurations are the only configurations with a remove member.
        /// </summary>
        void RemoveRecordingJobConfiguration(string token);
        #endregion

        void UpdateRecordingConfiguration(string token);
        void UpdateRecordingJobConfiguration(string token);

        /// <summary>
        /// Three capability properties, each returning the Capabilities type from its own
        /// namespace: Recording, Search or Replay.
        /// </summary>
        Ion.Services.Web.OnVif.Recording.Capabilities GetRecordingServiceCapabilities { get; }
        Ion.Services.Web.OnVif.Search.Capabilities GetSearchServiceCapabilities { get; }
        Ion.Services.Web.OnVif.Replay.Capabilities GetReplayServiceCapabilities { get; }

        void SendRecordingJobStateChangedEvent(string token, string state);
        void SendRecordingConfigurationChangedEvent(string token, string configuration);
        void SendRecordingJobConfigurationChangedEvent(string token, string configuration);
        /// <summary>
        /// Track events need both the recording token and the track token.
        /// </summary>
        void SendRecordingTrackConfigurationChangedEvent(string recordingToken, string trackToken, string configuration);
        TrackConfiguration GetTrackConfiguration(string recordingToken, string trackToken);
        List<TrackConfiguration> GetTrackConfigurations(string recordingToken);
        void UpdateTrackConfiguration(string profileToken);

        /// <summary>
        /// CreateSearchSession opens a session from a scope, a match limit, a keep-alive string and
        /// a session type. The GetNext members take its token, a maxResult count and a
        /// caller-supplied list for results, and return a SearchState. RemoveSearchSession takes
        /// the same token.
        /// </summary>
        SearchSession CreateSearchSession(SearchScope scope, int maxMatches, string KeepAlive, SearchSessionType searchType);
        Ion.Services.Web.SearchSession GetSearchSession(string token);
        SearchState GetNextRecordingInformation(string token, int maxResult, System.Collections.Generic.List<RecordingInformation> result);
        SearchState GetNextEvent(string token, int maxResult, System.Collections.Generic.List<FindEventResult> result);
        SearchState GetNextMetadata(string token, int maxResult, System.Collections.Generic.List<FindMetadataResult> result);
        void RemoveSearchSession(string token);

        /// <summary>
        /// The time range comes back through three out values: start, end and the number of
        /// recordings.
        /// </summary>
        void GetRecordingTimeRange(string recordingToken, out EventVideoTimeRange start, out EventVideoTimeRange end, out int nbRecording);

        MediaAttributes[] GetMediaAttributes(string recordingToken, DateTime time);

        /// <summary>
        /// Passes the client address along with the token and the mode string.
        /// </summary>
        void StartStopRecording(string token, string mode, String clientAddr);

        EventVideoTimeRange GetEventVideoTimeRange(String recordingToken);

        bool IsRecordingTokenValid(String recToken);
    }
}
