using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;

using Ion.Common;
using Ion.Framework;

namespace Ion.Services.Media.Rtsp {
    /// <summary>
    /// One RTSP presentation: owns its subsessions (tracks) and disposes them on removal or
    /// Dispose.
    /// </summary>
    public class MediaSession : IDisposable {
        private string m_Name = String.Empty;
        private string m_Description = String.Empty;
        /// <summary>
        /// Default MTU used when a constructor sets none; every constructor here overrides it.
        /// </summary>
        private uint m_Mtu = 1400;
        private bool m_AddSpsPpsMarker = false;
        /// <summary>
        /// Captured once at construction; its Ticks serve as both SDP session id and version, so
        /// they never change for this session.
        /// </summary>
        private DateTime m_CreationTime = DateTime.Now;

        private uint m_SubsessionCounter = 0;
        private List<MediaSubsession> m_SubsessionList = new List<MediaSubsession>();

        private IVideoInput m_VideoInput;
        private IAudioInput m_AudioInput;
        private IAudioOutput m_AudioOutput;
        private IVideoPlaybackInput m_PlaybackInput;
        private IMetadataService m_MetadataService;

        // This is used when multiplexing media into an RTSP server.
        // We parse the SDP data from the downstream RTSP server and use 
        // it to create the subsessions so that ObtainVideoSink and ObtainAudioSink
        // create the sinks dynamically for each track.
        private bool m_IsMediaSubSessionDynamic = false;
        
        public MediaSession(String name, string description, uint Mtu, bool AddSpsPpsMarker) {
            m_Name = name;
            m_Description = description;
            m_Mtu = Mtu;
            m_AddSpsPpsMarker = AddSpsPpsMarker;
        }

        public MediaSession(IVideoInput vi, String name, string description, uint Mtu, bool AddSpsPpsMarker) {
            m_Name = name;
            m_Description = description;
            m_VideoInput = vi;
            m_Mtu = Mtu;
            m_AddSpsPpsMarker = AddSpsPpsMarker;
        }

        public MediaSession(IAudioInput ai, String name, string description, uint Mtu, bool AddSpsPpsMarker) {
            m_Name = name;
            m_Description = description;
            m_AudioInput = ai;
            m_Mtu = Mtu;
            m_AddSpsPpsMarker = AddSpsPpsMarker;
        }

        public MediaSession(IVideoPlaybackInput vpi, String name, string description, uint Mtu, bool AddSpsPpsMarker) {
            m_Name = name;
            m_Description = description;
            m_PlaybackInput = vpi;
            m_Mtu = Mtu;
            m_AddSpsPpsMarker = AddSpsPpsMarker;
        }

        public MediaSession(IMetadataService metadataService, String name, string description, uint Mtu, bool AddSpsPpsMarker) {
            m_Name = name;
            m_Description = description;
            m_MetadataService = metadataService;
            m_Mtu = Mtu;
            m_AddSpsPpsMarker = AddSpsPpsMarker;
        }

        public MediaSession(IAudioOutput ao, String name, string description, uint Mtu, bool AddSpsPpsMarker) {
            m_Name = name;
            m_Description = description;
            m_AudioOutput = ao;
            m_Mtu = Mtu;
            m_AddSpsPpsMarker = AddSpsPpsMarker;
        }

        public void Dispose() {
            lock (m_SubsessionList) {
                // Iterates a copy because RemoveSubsession edits m_SubsessionList; the lock is
                // re-entrant, so the nested lock is allowed.
                List<MediaSubsession> subsessions = new List<MediaSubsession>(SubsessionList);
                subsessions.ForEach((MediaSubsession sub) => {
                    RemoveSubsession(sub);
                });

            }

            m_VideoInput = null;
            m_AudioInput = null;
            m_AudioOutput = null;
            m_PlaybackInput = null;
            m_MetadataService = null;
        }

        public String Name {
            get {
                return m_Name;
            }
        }

        public String Description {
            get {
                return m_Description;
            }
        }

        public uint Mtu {
            get {
                return m_Mtu;
            }
            set {
                m_Mtu = value;
            }
        }

        public bool AddSpsPpsMarker {
            get {
                return m_AddSpsPpsMarker;
            }
            set {
                m_AddSpsPpsMarker = value;
            }
        }

        public IVideoInput VideoInput {
            get {
                return m_VideoInput;
            }
        }

        public IAudioInput AudioInput {
            get {
                return m_AudioInput;
            }
        }

        public IAudioOutput AudioOutput {
            get {
                return m_AudioOutput;
            }
        }

        public IVideoPlaybackInput VideoPlaybackInput {
            get {
                return m_PlaybackInput;
            }
        }

        public IMetadataService MetadataService {
            get {
                return m_MetadataService;
            }
        }

        /// <summary>
        /// With no subsessions the result is 0.0.
        /// </summary>
        public double Duration {
            get {
                // Find the minimum and maximum 'duration' of our subsessions:
                double minSubsessionDuration = 0.0;
                double maxSubsessionDuration = 0.0;
                lock (m_SubsessionList) {
                    if (m_SubsessionList.Count > 0) {
                        foreach (MediaSubsession subsession in m_SubsessionList) {
                            // The first element seeds both min and max. Because the else-if chain
                            // skips the max check when a value lowers the min, min and max only
                            // update one at a time per element.
                            if (m_SubsessionList[0] == subsession) {
                                maxSubsessionDuration = minSubsessionDuration = subsession.Duration;
                            } else if (subsession.Duration < minSubsessionDuration) {
                                minSubsessionDuration = subsession.Duration;
                            } else if (subsession.Duration > maxSubsessionDuration) {
                                maxSubsessionDuration = subsession.Duration;
                            }
                        }
                    }
                }

                // Supports sessions whose tracks all share the same duration,
                // including ones with negative values (range = 0.0f - -x)
                if (minSubsessionDuration == maxSubsessionDuration) {
                    return maxSubsessionDuration;
                }

                // Tracks with differing durations result in a negative duration
                // for the entire session.
                return -maxSubsessionDuration;
            }
        }

        /// <summary>
        /// Writes the session-level lines, then each subsession's media section in list order, all
        /// under the list lock.
        /// </summary>
        public void GenerateSdpDescription(StringBuilder sdp, IPAddress serverIpAddr, ListenerModuleProvider provider, bool backchannelNeeded, string onvifVideoToken, string onvifAudioToken) {
            // Begin generating the 'sdp' text:
            string protocol = Constants.Sdp.Network.IpV4;
            IPAddress any = IPAddress.Any;
            if (serverIpAddr.AddressFamily == AddressFamily.InterNetworkV6) {
                protocol = Constants.Sdp.Network.IpV6;
                // The connection line uses the wildcard address of the server's family, so the
                // client keeps the address it connected to.
                any = IPAddress.IPv6Any;
            }

            sdp.AppendFormat(Constants.Sdp.SessionFmt, 
                m_CreationTime.Ticks, // Session ID = Creation Time as total ticks
                m_CreationTime.Ticks, // Sesion Version = Creation Time as total ticks
                protocol,
                serverIpAddr,
                m_Description,
                protocol,
                any);

            lock (m_SubsessionList)
            {
                foreach (MediaSubsession subsession in m_SubsessionList)
                {

                    // For back channel media subsessions only, they are dynamic and audio output is not null.
                    // Skip appending anything here as the SDP data gets appended after the transport is set up.
                    // For ONVIF, we need the other media subsessions, so only bypass audio output media subsessions. 
                    bool sdpGenerated = !subsession.IsDynamic && (subsession.AudioOutput == null || backchannelNeeded);
                    if (sdpGenerated)
                    {
                        subsession.GenerateSdpLines(sdp, provider, serverIpAddr.AddressFamily);
                    }

                    // The direction attribute is appended only for subsessions whose media section
                    // was written above.
                    if (backchannelNeeded && sdpGenerated)
                    {
                        // Everything here is from the Receiver perspective, so, if the media has an AudioOutput,
                        // this is the client. 
                        if (subsession.AudioOutput != null)
                        {
                            sdp.Append("a=sendonly\r\n");       // Client transmits, so the server is only receiving
                        }
                        else
                        {
                            sdp.Append("a=recvonly\r\n");       // Server transmits, so the server is only sending
                        }
                    }

                    // Signal the Receivers which stream corresponds to video and metadata. This 
                    // only applies for ONVIF
                    if (!string.IsNullOrEmpty(onvifVideoToken) && subsession is VideoPlaybackMediaSubsession)
                    {
                        sdp.Append("a=x-onvif-track:" + onvifVideoToken + "\r\n");
                    }
                    if (!string.IsNullOrEmpty(onvifAudioToken) && subsession is AudioPlaybackMediaSubsession)
                    {
                        sdp.Append("a=x-onvif-track:" + onvifAudioToken + "\r\n");
                    }
                }
            }
        }

        public bool IsMediaSubSessionDynamic
        {
            get
            {
                return m_IsMediaSubSessionDynamic;
            }
            set
            {
                m_IsMediaSubSessionDynamic = value;

                if (m_IsMediaSubSessionDynamic)
                {
                    // Dynamic mode fixes the counter at 1, and AddSubsession then gives every
                    // track that same id until it is reassigned later.
                    m_SubsessionCounter = 1;
                }
            }
        }

        internal List<MediaSubsession> SubsessionList {
            get {
                return m_SubsessionList;
            }
        }

        /// <summary>
        /// Matches by track kind and source FullName, not by reference, so a second subsession on
        /// the same source counts as registered.
        /// </summary>
        internal bool IsSubsessionRegistered(MediaSubsession subsession) {
            bool isRegistered = false;
            lock (m_SubsessionList) {
                m_SubsessionList.ForEach((MediaSubsession x) => {
                    // These branches assume a kind and its source go together; a subsession of one
                    // kind with a null source would throw here.
                    if (subsession.IsAudio() && x.IsAudio()) {
                        if (subsession.AudioSource.FullName == x.AudioSource.FullName) {
                            isRegistered = true;
                        }
                    }else if (subsession.IsAudioOutput() && x.IsAudioOutput()) {
                        if (subsession.AudioOutput.FullName == x.AudioOutput.FullName) {
                            isRegistered = true;
                        }
                    }else if (subsession.IsMetadata() && x.IsMetadata()) {
                        if (subsession.MetatdataSource.FullName == x.MetatdataSource.FullName) {
                            isRegistered = true;
                        }
                    }else if (subsession.IsPlayback() && x.IsPlayback()) {
                        if (subsession.PlaybackSource.FullName == x.PlaybackSource.FullName) {
                            isRegistered = true;
                        }
                    }else if (subsession.IsVideo() && x.IsVideo()) {
                        if (subsession.VideoSource.FullName == x.VideoSource.FullName) {
                            isRegistered = true;
                        }
                    }
                });
            }

            return isRegistered;
        }

        internal void AddSubsession(MediaSubsession subsession) {
            lock (m_SubsessionList) {

                m_SubsessionList.Add(subsession);

                // For dynamic subsessions, we need to make sure the track ids are
                // being assigned after setup, so dynamically add subsessions do not
                // have the trackid set during method SetupMediaSubsession (RtspClientSession.cs).
                // This applies to when we dynamically discover the clustered media in the RtspMuxSource.
                if (!this.IsMediaSubSessionDynamic)
                {
                    // Static track ids start at 1 and rise by one per add; ids are not reused
                    // after removal.
                    subsession.SetTrackId(++m_SubsessionCounter);
                } else {
                    subsession.SetTrackId(m_SubsessionCounter);
                }
            }
        }

        internal void RemoveSubsession(MediaSubsession subsession) {
            lock (m_SubsessionList) {
                // Null is ignored. The subsession is disposed even if it was not in the list.
                if (subsession != null) {
                    m_SubsessionList.Remove(subsession);
                    subsession.Dispose();
                }
            }
        }
    }

}
