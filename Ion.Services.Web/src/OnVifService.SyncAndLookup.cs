/*
 * Keeps the legacy ONVIF Profile objects and the Media2 MediaProfile objects in step with each
 * other, and gives lock-guarded lookups over the service's configuration dictionaries. Media
 * association strings start from a ".mediaassociation" property read for the profile's video
 * source, then gain or lose audio tokens depending on which audio configurations the profile
 * carries. SyncMediaProfiles and SyncProfiles copy configurations in opposite directions, pairing
 * profiles through the "media" token prefix and re-resolving encoder configurations from the
 * dictionary of the target type. SyncProfileAudio and SyncMediaProfileAudio push one profile's
 * audio settings onto sibling profiles that share its video source. Each list getter builds a new
 * list under a lock, and most encoder and source getters drop disabled entries.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Web
{

    #region OnVif Service Manager / Declaration
    public partial class OnVifService : BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
    {
        /// <summary>
        /// Builds a comma-separated association string for a legacy profile, falling back to "none"
        /// when the profile has no video source configuration, when no association property exists,
        /// or when the list ends up empty. Example: property "audioinput_1,audiooutput_1", an audio
        /// source "audioinput_1:0" with an encoder, and no audio output; the source reduces to
        /// "audioinput_1", which is already listed, and the output branch removes "audiooutput_1",
        /// so the result is "audioinput_1".
        /// </summary>
        public string GetMediaAssociationFromProfileConfiguration(Profile profile)
        {
            var mediaAssociation = "none";
            if (profile.VideoSourceConfiguration != null)
            {
                // The property key is the video source token plus ".mediaassociation", read from
                // the ServiceManager singleton; a null result leaves the answer as "none".
                var prop = ServiceManager.GetInstance().GetPropertyDescription(profile.VideoSourceConfiguration.token + ".mediaassociation");
                if (prop != null)
                {
                    // Convert.ToString of a null value gives an empty string, which yields an
                    // empty list; RemoveEmptyEntries also drops blanks such as the middle of
                    // "a,,b".
                    var lisOfChannel = new List<string>(Convert.ToString(prop.Value).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    // List.Remove takes out only the first "none", so the placeholder is not
                    // joined alongside real tokens.
                    lisOfChannel.Remove("none");
                    // An audio input only counts when both the audio source and the audio encoder
                    // are set; with either missing, the else branch strips the input instead.
                    if (profile.AudioSourceConfiguration != null && profile.AudioEncoderConfiguration != null)
                    {
                        var audioSourceToken = profile.AudioSourceConfiguration.token;
                        // The token is expected to contain a colon with a non-empty part after it;
                        // without one, splits has a single element and splits[1] throws
                        // IndexOutOfRangeException.
                        var splits = audioSourceToken.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        // A ":0" suffix is dropped, so "audioinput_1:0" becomes "audioinput_1",
                        // while "audioinput_1:2" keeps its full form.
                        if (splits[1] == "0") audioSourceToken = splits[0];

                        // IndexOf guards against adding a token that the stored property already
                        // lists.
                        if (lisOfChannel.IndexOf(audioSourceToken) == -1)
                            lisOfChannel.Add(audioSourceToken);
                    }
                    else
                    {
                        //Not A Audio
                        for (var count = 0; count < lisOfChannel.Count; count++)
                        {
                            // Only the first entry starting with "audioinput_" is removed; the
                            // break ends the scan, so any later audioinput_ entries stay.
                            if (lisOfChannel[count].StartsWith("audioinput_"))
                            {
                                lisOfChannel.RemoveAt(count);
                                break;
                            }
                        }
                    }
                    // An audio output counts only when the Extension holds both a decoder and an
                    // output configuration; otherwise the first "audiooutput_" entry is removed.
                    if (profile.Extension != null && profile.Extension.AudioDecoderConfiguration != null && profile.Extension.AudioOutputConfiguration != null)
                    {
                        var audioOutputToken = profile.Extension.AudioOutputConfiguration.token;
                        var splits = audioOutputToken.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        // Same suffix rule as for the source: ":0" is dropped, and the token needs
                        // a part after the colon or splits[1] throws.
                        if (splits[1] == "0") audioOutputToken = splits[0];

                        if (lisOfChannel.IndexOf(audioOutputToken) == -1)
                            lisOfChannel.Add(audioOutputToken);
                    }
                    else
                    {
                        //Not A Audio
                        for (var count = 0; count < lisOfChannel.Count; count++)
                        {
                            if (lisOfChannel[count].StartsWith("audiooutput_"))
                            {
                                lisOfChannel.RemoveAt(count);
                                break;
                            }
                        }
                    }

                    // When every entry has been removed, the result stays "none" instead of an
                    // empty string.
                    if (lisOfChannel.Count > 0)
                        mediaAssociation = string.Join(",", lisOfChannel);
                }
            }
            return mediaAssociation;
        }

        /// <summary>
        /// Media2 counterpart of the legacy association builder, with the same rules; every slot is
        /// read from profile.Configurations, which is dereferenced without a null check.
        /// </summary>
        public string GetMediaAssociationFromMediaProfileConfiguration(MediaProfile profile)
        {
            var mediaAssociation = "none";
            if (profile.Configurations.VideoSource != null)
            {
                var prop = ServiceManager.GetInstance().GetPropertyDescription(profile.Configurations.VideoSource.token + ".mediaassociation");
                if (prop != null)
                {
                    // Same parsing as the legacy version: a null property value becomes an empty
                    // string and so an empty list, and blank entries are dropped.
                    var lisOfChannel = new List<string>(Convert.ToString(prop.Value).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    lisOfChannel.Remove("none");
                    // Audio input counts only when both AudioSource and AudioEncoder are present
                    // in Configurations.
                    if (profile.Configurations.AudioSource != null && profile.Configurations.AudioEncoder != null)
                    {
                        var audioSourceToken = profile.Configurations.AudioSource.token;
                        // The AudioSource token needs a part after its colon; a ":0" suffix is
                        // stripped before the duplicate check.
                        var splits = audioSourceToken.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splits[1] == "0") audioSourceToken = splits[0];

                        if (lisOfChannel.IndexOf(audioSourceToken) == -1)
                            lisOfChannel.Add(audioSourceToken);
                    }
                    else
                    {
                        //Not A Audio
                        for (var count = 0; count < lisOfChannel.Count; count++)
                        {
                            if (lisOfChannel[count].StartsWith("audioinput_"))
                            {
                                lisOfChannel.RemoveAt(count);
                                break;
                            }
                        }
                    }

                    // Media2 holds decoder and output directly in Configurations, with no
                    // Extension level as in the legacy profile.
                    if (profile.Configurations.AudioDecoder != null && profile.Configurations.AudioOutput != null)
                    {
                        var audioOutputToken = profile.Configurations.AudioOutput.token;
                        // The AudioOutput token needs a part after its colon, otherwise splits[1]
                        // throws; a ":0" suffix is stripped.
                        var splits = audioOutputToken.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splits[1] == "0") audioOutputToken = splits[0];

                        if (lisOfChannel.IndexOf(audioOutputToken) == -1)
                            lisOfChannel.Add(audioOutputToken);
                    }
                    else
                    {
                        //Not A Audio
                        for (var count = 0; count < lisOfChannel.Count; count++)
                        {
                            if (lisOfChannel[count].StartsWith("audiooutput_"))
                            {
                                lisOfChannel.RemoveAt(count);
                                break;
                            }
                        }
                    }
                    // Returns "none" when no tokens remain after the removals.
                    if (lisOfChannel.Count > 0)
                        mediaAssociation = string.Join(",", lisOfChannel);
                }
            }
            return mediaAssociation;
        }

        /// <summary>
        /// Syncs the below Media Profile configuration from Media 2 profile
        /// Metadata
        /// PTZ
        /// Audio Decoder
        /// Audio Output
        /// Audio Source
        /// Video Source
        /// Video Encoder
        /// </summary>
        public void SyncMediaProfiles()
        {
            // For each legacy profile, the Media2 twin is found under the key "media" plus the
            // profile token in the current board's media profile index; profiles without a twin
            // are skipped.
            this.m_Profiles.ForEach((profile) =>
            {
                var mProfile = "media" + profile.token;

                // The board id comes from the call context on every iteration, so this must run on
                // a call that carries the intended board.
                var boardId = GetCurrentBoardIdFromCallContext();
                MediaProfile mp;
                if (GetMediaProfilesIndexForBoard(boardId).TryGetValue(mProfile, out mp))
                {
                    // The null-conditional means a profile without an Extension clears the Media2
                    // decoder and output instead of leaving the old values.
                    mp.Configurations.AudioDecoder = profile.Extension?.AudioDecoderConfiguration;
                    mp.Configurations.AudioOutput = profile.Extension?.AudioOutputConfiguration;
                    mp.Configurations.AudioSource = profile.AudioSourceConfiguration;
                    mp.Configurations.Metadata = profile.MetadataConfiguration;
                    mp.Configurations.PTZ = profile.PTZConfiguration;
                    mp.Configurations.VideoSource = profile.VideoSourceConfiguration;
                    mp.Configurations.Analytics = profile.VideoAnalyticsConfiguration;

                    if (profile.AudioEncoderConfiguration!=null)
                    {
                        // The legacy encoder is not assigned directly; its token is resolved in
                        // m_AudioEncoders2, and on a miss TryGetValue leaves null, so the Media2
                        // profile ends up with no audio encoder.
                        this.m_AudioEncoders2.TryGetValue(profile.AudioEncoderConfiguration.token, out var audioEncoder2);

                        mp.Configurations.AudioEncoder = audioEncoder2;
                    }
                    else
                    {
                        // A legacy profile without an audio encoder clears the Media2 one, so both
                        // sides agree.
                        mp.Configurations.AudioEncoder = null;
                    }

                    if (profile.VideoEncoderConfiguration != null)
                    {
                        // Resolved by token in m_VideoEncoders2; an unknown token sets the Media2
                        // video encoder to null.
                        this.m_VideoEncoders2.TryGetValue(profile.VideoEncoderConfiguration.token, out var videoEncoder2);

                        mp.Configurations.VideoEncoder = videoEncoder2;
                    }
                    else
                    {
                        mp.Configurations.VideoEncoder = null;
                    }
                }
            });
        }


        public void SyncProfiles()
        {
            // Reverse of SyncMediaProfiles: each Media2 profile writes its configurations back
            // into the matching legacy profile for the current board.
            this.m_MediaProfiles.ForEach((mp) =>
            {
                // Replace removes every "media" occurrence, not just the prefix; "media1" gives
                // the legacy key "1".
                var profile = mp.token.Replace("media", string.Empty);

                var boardId = GetCurrentBoardIdFromCallContext();
                Profile p;
                if (GetProfilesIndexForBoard(boardId).TryGetValue(profile, out p))
                {
                    // The Extension is created on demand so the decoder and output assignments
                    // below have somewhere to go.
                    if (p.Extension == null) p.Extension = new ProfileExtension();

                    p.Extension.AudioDecoderConfiguration = mp.Configurations.AudioDecoder;
                    p.Extension.AudioOutputConfiguration = mp.Configurations.AudioOutput;
                    p.AudioSourceConfiguration = mp.Configurations.AudioSource;
                    p.MetadataConfiguration = mp.Configurations.Metadata;
                    p.PTZConfiguration = mp.Configurations.PTZ;
                    p.VideoAnalyticsConfiguration = mp.Configurations.Analytics;
                    p.VideoSourceConfiguration = mp.Configurations.VideoSource;

                    if (mp.Configurations.AudioEncoder != null)
                    {
                        // The Media2 encoder token is resolved in m_AudioEncoders; a miss leaves
                        // the legacy audio encoder null.
                        this.m_AudioEncoders.TryGetValue(mp.Configurations.AudioEncoder.token, out var audioEncoder);

                        p.AudioEncoderConfiguration = audioEncoder;
                    }
                    else
                    {
                        p.AudioEncoderConfiguration = null;
                    }

                    if (mp.Configurations.VideoEncoder != null)
                    {
                        // Resolved by token in m_VideoEncoders; an unknown token clears the legacy
                        // video encoder.
                        this.m_VideoEncoders.TryGetValue(mp.Configurations.VideoEncoder.token, out var videoEncoder);

                        p.VideoEncoderConfiguration = videoEncoder;
                    }
                    else
                    {
                        p.VideoEncoderConfiguration = null;
                    }
                    
                }
            });
        }


        /// <summary>
        /// Syncs the Media Profiles in the AudioDecoder/Output, AudioEncoder/Source attached to VideoSource
        /// when there are more than one Media Profiles and setting from one profile should sync to another profile
        /// Media 2 Profile audio sync routine
        /// </summary>
        /// <param name="profile"></param>
        public void SyncMediaProfileAudio(MediaProfile profile)
        {
            // Only Media2 profiles that have both a video source and a video encoder, share the
            // given profile's video source token, and are not the given profile itself receive the
            // copy.
            this.m_MediaProfiles.ForEach((mp) =>
            {
                // The given profile's VideoSource is dereferenced once a candidate passes the
                // first two checks, so it must be non-null.
                if (mp.Configurations.VideoSource!=null
                && mp.Configurations.VideoEncoder != null
                    &&
                        mp.Configurations.VideoSource.token == profile.Configurations.VideoSource.token
                            &&
                        mp.token != profile.token)
                {
                    // All four audio slots are overwritten together, including with null when the
                    // given profile lacks one.
                    mp.Configurations.AudioDecoder = profile.Configurations.AudioDecoder;
                    mp.Configurations.AudioEncoder = profile.Configurations.AudioEncoder;
                    mp.Configurations.AudioOutput = profile.Configurations.AudioOutput;
                    mp.Configurations.AudioSource = profile.Configurations.AudioSource;
                }
            }
            );
        }

        /// <summary>
        /// Syncs the Profiles in the AudioDecoder/Output, AudioEncoder/Source attached to VideoSource
        /// when there are more than one Media Profiles and setting from one profile should sync to another profile
        /// </summary>
        /// <param name="profile"></param>
        public void SyncProfileAudio( Profile profile)
        {
            // Legacy equivalent: every other profile with a video encoder on the same video source
            // takes this profile's audio settings; profile.VideoSourceConfiguration must be
            // non-null once a candidate qualifies.
            this.m_Profiles.ForEach((prof) =>
            {
                if (prof.VideoSourceConfiguration != null
                && prof.VideoEncoderConfiguration != null
                    &&
                        prof.VideoSourceConfiguration.token == profile.VideoSourceConfiguration.token 
                            &&
                        prof.token != profile.token)

                {
                    // A missing Extension is created so the decoder and output can be stored.
                    if (prof.Extension == null) prof.Extension = new ProfileExtension();

                    // A source profile without an Extension clears the target's decoder and output
                    // through the null-conditional.
                    prof.Extension.AudioDecoderConfiguration = profile.Extension?.AudioDecoderConfiguration;
                    prof.Extension.AudioOutputConfiguration = profile.Extension?.AudioOutputConfiguration;
                    prof.AudioSourceConfiguration = profile.AudioSourceConfiguration;
                    prof.AudioEncoderConfiguration = profile.AudioEncoderConfiguration;
                }
            }
            );
        }

        #region Service Helpers
        /// <summary>
        /// Exposes the stored profile limit; nothing here enforces it.
        /// </summary>
        public int MaximumNumberOfProfiles
        {
            get { return this.m_MaxNumberOfProfiles; }
        }

        public VideoSource GetVideoSource(string token)
        {
            VideoSource source = null;
            // s_Lock serialises access to the shared dictionaries; TryGetValue leaves source null
            // for an unknown token.
            lock (s_Lock)
            {
                m_VideoSources.TryGetValue(token, out source);
            }
            return source;
        }

        /// <summary>
        /// Returns the configuration only when it exists and is enabled.
        /// </summary>
        public VideoSourceConfiguration GetVideoSourceConfiguration(string token)
        {
            VideoSourceConfiguration videoSourceConfiguration = null;
            lock (s_Lock)
            {
                m_VideoSourcesConfigurations.TryGetValue(token, out videoSourceConfiguration);
                // IsEnabled is compared with true explicitly, so a missing configuration and a
                // disabled one both fall through.
                if (videoSourceConfiguration != null && videoSourceConfiguration.IsEnabled == true)
                {
                    return videoSourceConfiguration;
                }
            }
            // Logged after the lock is released; the same debug message appears whether the token
            // is unknown or disabled.
            m_Logger.Log(TraceModule.WEBSERV, TraceLevel.DEBUG, "OnVifService::GetVideoSourceConfiguration : {0} is disabled; returning NULL", new object[] { token });
            return null;
        }

        public List<VideoSourceConfiguration> GetVideoSourceConfigurations(int boardId)
        {
            lock (s_Lock)
            {
                // A boardId of 0 selects every board; only fixed profiles contribute, and Distinct
                // removes repeats when several profiles point at the same configuration. A fixed
                // profile without a video source configuration would make source.IsEnabled throw.
                return this.m_Profiles
                    .Where(p => (p.BoardId == boardId || boardId == 0) && p.@fixed)
                    .Select(p => p.VideoSourceConfiguration)
                    .Where(source => source.IsEnabled)
                    .Distinct()
                    .ToList();
            }
        }

        public VideoEncoderConfiguration GetVideoEncoderConfiguration(string token)
        {
            lock (s_Lock)
            {
                // Both an unknown token and a disabled encoder give null.
                if (this.m_VideoEncoders.TryGetValue(token, out VideoEncoderConfiguration encoder) == true)
                {
                    if (encoder.IsEnabled == true)
                    {
                        return encoder;
                    }
                }
            }
            return null;
        }

        public VideoEncoder2Configuration GetVideoEncoder2Configuration(string token)
        {
            lock (s_Lock)
            {
                // Same rule against the Media2 encoder dictionary: unknown or disabled gives null.
                if (this.m_VideoEncoders2.TryGetValue(token, out VideoEncoder2Configuration encoder) == true)
                {
                    if (encoder.IsEnabled == true)
                    {
                        return encoder;
                    }
                }
            }
            return null;
        }

        public List<VideoEncoderConfiguration> GetVideoEncoderConfigurations(int boardId)
        {
            lock (s_Lock)
            {
                // Unlike the video source list there is no Distinct, so an encoder shared by two
                // fixed profiles appears twice; only enabled H264 and JPEG encoders pass.
                return this.m_Profiles
                    .Where(p => (p.BoardId == boardId || boardId == 0) && p.@fixed)
                    .Select(p => p.VideoEncoderConfiguration)
                    .Where(enc => enc.IsEnabled==true 
                        && (enc.Encoding == VideoEncoding.H264 || enc.Encoding == VideoEncoding.JPEG))
                    .ToList();
            }
        }

        public List<VideoEncoder2Configuration> GetVideoEncoder2Configurations()
        {
            lock (s_Lock)
            {
                // No board filter: every enabled Media2 video encoder in the dictionary is
                // returned.
                return this.m_VideoEncoders2.Values.Where(x => x.IsEnabled).ToList();
            }
        }

        public List<VideoEncoder2Configuration> GetVideoEncoder2Configurations(int boardId)
        {
            lock (s_Lock)
            {
                // Board-filtered Media2 encoders taken from fixed media profiles, with 0 meaning
                // all boards; a fixed profile without a video encoder would make x.IsEnabled
                // throw.
                return this.m_MediaProfiles
                    .Where(p => (p.BoardId == boardId || boardId == 0) && p.@fixed)
                    .Select(p => p.Configurations.VideoEncoder)
                    .Where(x => x.IsEnabled == true)
                    .ToList();
            }
        }

        public AudioSourceConfiguration GetAudioSourceConfiguration(string token)
        {
            lock (s_Lock)
            {
                // Disabled audio sources are hidden exactly like unknown tokens.
                if (this.m_AudioSources.TryGetValue(token, out var audioSource) == true)
                {
                    if (audioSource.IsEnabled == true)
                    {
                        return audioSource;
                    }
                }
            }

            return null;
        }

        public List<AudioSourceConfiguration> GetAudioSourceConfigurations
        {
            get
            {
                lock (s_Lock)
                {
                    // New list of enabled sources only, built inside the lock.
                    return new List<AudioSourceConfiguration>(
                        this.m_AudioSources.Values.Where(x => x.IsEnabled == true));
                }
            }
        }

        public AudioEncoderConfiguration GetAudioEncoderConfiguration(string token)
        {
            lock (s_Lock)
            {
                // Unknown or disabled audio encoders both give null.
                if (this.m_AudioEncoders.TryGetValue(token, out var audioEncoder) == true)
                {
                    if (audioEncoder.IsEnabled == true)
                    {
                        return audioEncoder;
                    }
                }
            }

            return null;
        }

        public List<AudioEncoderConfiguration> GetAudioEncoderConfigurations
        {
            get
            {
                lock (s_Lock)
                {
                    // Enabled legacy audio encoders, copied into a new list.
                    return new List<AudioEncoderConfiguration>(
                        this.m_AudioEncoders.Values.Where(x => x.IsEnabled == true));
                }
            }
        }

        public AudioEncoder2Configuration GetAudioEncoder2Configuration(string token)
        {
            lock (s_Lock)
            {
                // Media2 audio encoder lookup with the same enabled rule.
                if (this.m_AudioEncoders2.TryGetValue(token, out var audioEncoder2) == true)
                {
                    if (audioEncoder2.IsEnabled == true)
                    {
                        return audioEncoder2;
                    }
                }
            }

            return null;
        }

        public List<AudioEncoder2Configuration> GetAudioEncoder2Configurations
        {
            get
            {
                lock (s_Lock)
                {
                    // Enabled Media2 audio encoders, copied into a new list.
                    return new List<AudioEncoder2Configuration>(
                        this.m_AudioEncoders2.Values.Where(x => x.IsEnabled == true));
                }
            }
        }

        public AudioOutputConfiguration GetAudioOutputConfiguration(string token)
        {
            AudioOutputConfiguration audioOutput = null;
            lock (s_Lock)
            {
                // Audio outputs have no enabled filter; an unknown token gives null.
                m_AudioOutputs.TryGetValue(token, out audioOutput);
            }
            return audioOutput;
        }

        public List<AudioOutputConfiguration> GetAudioOutputConfigurations
        {
            get
            {
                lock (s_Lock)
                {
                    // Every audio output is returned, since no enabled filter applies.
                    return new List<AudioOutputConfiguration>(this.m_AudioOutputs.Values);
                }
            }
        }

        public AudioDecoderConfiguration GetAudioDecoderConfiguration(string token)
        {
            AudioDecoderConfiguration audioDecoder = null;
            lock (s_Lock)
            {
                // Decoders, like outputs, are returned without an enabled check.
                m_AudioDecoders.TryGetValue(token, out audioDecoder);
            }
            return audioDecoder;
        }

        public List<AudioDecoderConfiguration> GetAudioDecoderConfigurations
        {
            get
            {
                lock (s_Lock)
                {
                    // Every audio decoder is returned, with no enabled filter.
                    return new List<AudioDecoderConfiguration>(this.m_AudioDecoders.Values);
                }
            }
        }

        public PTZConfiguration GetPtzConfiguration(string token)
        {
            PTZConfiguration ptzConfiguration = null;
            lock (s_Lock)
            {
                // Looked up by configuration token; an unknown token gives null.
                this.m_Ptzs.TryGetValue(token, out ptzConfiguration);
            }
            return ptzConfiguration;
        }

        public PTZConfiguration GetPtzConfigurationFromNodeToken(string token)
        {
            lock (s_Lock)
            {
                // Linear scan by node token; when several configurations share a node, the first
                // one in dictionary enumeration order wins.
                foreach (PTZConfiguration ptzConfiguration in this.m_Ptzs.Values)
                {
                    if (ptzConfiguration.NodeToken == token)
                    {
                        return ptzConfiguration;
                    }
                }
                // Null means no configuration is bound to that node.
                return null;
            }
        }

        public List<PTZConfiguration> GetPtzConfigurations
        {
            get
            {
                List<PTZConfiguration> list = new List<PTZConfiguration>();
                lock (s_Lock)
                {
                    // The values are copied one by one into a new list built inside the lock.
                    foreach (PTZConfiguration value in this.m_Ptzs.Values)
                    {
                        list.Add(value);
                    }
                }
                return list;
            }
        }

        public RelayOutput GetRelayOutput(string token)
        {
            RelayOutput relayOutput = null;
            lock (s_Lock)
            {
                // Unknown token gives null.
                m_RelayOutputs.TryGetValue(token, out relayOutput);
            }
            return relayOutput;
        }

        public List<RelayOutput> GetRelayOutputs
        {
            get
            {
                var relayoutputs = new List<RelayOutput>();
                lock (s_Lock)
                {
                    // The relay outputs are copied into a new list inside the lock.
                    foreach (var rO in this.m_RelayOutputs.Values)
                    {
                        relayoutputs.Add(rO);
                    }
                }
                return relayoutputs;
            }
        }

        public DigitalInput GetDigitalInput(string token)
        {
            DigitalInput digitalInput = null;
            lock (s_Lock)
            {
                // Unknown token gives null.
                m_DigitalInputs.TryGetValue(token, out digitalInput);
            }
            return digitalInput;
        }

        public List<DigitalInput> GetDigitalInputs
        {
            get
            {
                var digitalInputs = new List<DigitalInput>();

                lock (s_Lock)
                {
                    // The digital inputs are copied into a new list inside the lock.
                    foreach (var digitalInput in this.m_DigitalInputs.Values)
                    {
                        digitalInputs.Add(digitalInput);
                    }
                }
                return digitalInputs;
            }
        }

        public Ion.Services.Web.OnVif.DeviceIO.SerialPort GetSerialPort(string token)
        {
            Ion.Services.Web.OnVif.DeviceIO.SerialPort serialPort = null;
            lock (s_Lock)
            {
                // Unknown token gives null.
                m_SerialPorts.TryGetValue(token, out serialPort);
            }
            return serialPort;
        }

        public List<Ion.Services.Web.OnVif.DeviceIO.SerialPort> GetSerialPorts
        {
            get
            {
                var serialPorts = new List<Ion.Services.Web.OnVif.DeviceIO.SerialPort>();

                lock (s_Lock)
                {
                    // The serial ports are copied into a new list inside the lock.
                    foreach (var serialPort in this.m_SerialPorts.Values)
                    {
                        serialPorts.Add(serialPort);
                    }
                }
                return serialPorts;
            }
        }

        public List<MetadataConfiguration> GetMetadataConfigurations
        {
            get
            {
                lock (s_Lock)
                {
                    // The service holds a single metadata configuration, so this is a one-element
                    // list that contains m_Metadata even when it is null.
                    return new List<MetadataConfiguration>() { this.m_Metadata };
                }
            }
        }

        public MetadataConfiguration GetMetadataConfiguration(string token)
        {
            MetadataConfiguration metadataConfiguration = null;
            lock (s_Lock)
            {
                // Matches the single stored configuration by token; anything else gives null.
                if (this.m_Metadata != null && this.m_Metadata.token == token)
                {
                    metadataConfiguration = this.m_Metadata;
                }
            }
            return metadataConfiguration;
        }

        public VideoAnalyticsConfiguration GetVideoAnalyticsConfiguration(string token)
        {
            VideoAnalyticsConfiguration analyticConfiguration = null;
            lock (s_Lock)
            {
                // Unknown token gives null.
                m_VideoAnalytics.TryGetValue(token, out analyticConfiguration);
            }
            return analyticConfiguration;
        }

        public List<VideoAnalyticsConfiguration> GetVideoAnalyticsConfigurations
        {
            get
            {
                var videoAnalyticConfigurations = new List<VideoAnalyticsConfiguration>();

                lock (s_Lock)
                {
                    // The analytics configurations are copied into a new list inside the lock.
                    foreach (var analyticConfiguration in this.m_VideoAnalytics.Values)
                    {
                        videoAnalyticConfigurations.Add(analyticConfiguration);
                    }
                }
                return videoAnalyticConfigurations;
            }
        }

        public OSDConfiguration GetOSDConfiguration(string token)
        {
            lock (s_Lock)
            {
                // Unknown token gives null.
                if (this.m_OSDs.TryGetValue(token, out OSDConfiguration osdConfiguration))
                {
                    return osdConfiguration;
                }
            }
            return null;
        }

        public List<OSDConfiguration> GetOSDConfigurations
        {
            get
            {
                lock (s_Lock)
                {
                    // Every OSD configuration is returned, with no enabled filter.
                    return new List<OSDConfiguration>(m_OSDs.Values);
                }
            }
        }

        public RecordingConfiguration GetRecordingConfiguration(string token)
        {
            RecordingConfiguration recording = null;
            lock (s_Lock)
            {
                // Unknown token gives null.
                m_Recordings.TryGetValue(token, out recording);
            }
            return recording;
        }

        public List<RecordingConfiguration> GetRecordingConfigurations
        {
            get
            {
                lock (s_Lock)
                {
                    // Every recording configuration, copied into a new list.
                    return new List<RecordingConfiguration>(m_Recordings.Values);
                }
            }
        }

        public List<string> GetRecordingTokens
        {
            get
            {
                lock (s_Lock)
                {
                    // Keys copied into a new list, so enumerating it does not touch the
                    // dictionary.
                    return new List<string>(m_Recordings.Keys);
                }
            }
        }

        public List<string> GetArchivedRecordingTokens
        {
            get
            {
                // Guarded by m_LockEVTR rather than s_Lock, because it rebuilds and reads
                // m_EventVideoTimeRanges.
                lock (m_LockEVTR)
                {
                    // The time ranges are rebuilt for the call context's board before every read,
                    // so the result reflects current clips.
                    VideoClipRangeBuilder.BuildEventVideoTimeRange(GetCurrentBoardIdFromCallContext(), m_EventVideoTimeRanges, null, null, null);

                    var retList = new List<string>();
                    // Each range's token is added in turn with no duplicate check, so a recording
                    // with several ranges appears more than once.
                    foreach (var evt in m_EventVideoTimeRanges)
                    {
                        evt.Value.ForEach(x => retList.Add(x.RecordingToken));
                    }

                    return retList;
                }
            }
        }

        #endregion // Service Helpers

    }
    #endregion // OnVif Service Manager / Declaration
}
