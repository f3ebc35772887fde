using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Interfaces;
using Ion.Cloud.Client.VideoServer.Internal;

namespace Ion.Cloud.Client.VideoServer
{
    /// <summary>
    /// Keeps at most one live session per video source and profile pair, keyed by their
    /// concatenation.
    /// </summary>
    public class LiveRtcSessionManager : SessionManager<RtcBaseDolbySession<ILiveRtcSession>>
    {
        public LiveRtcSessionManager(IVideoServer hostVideoServer) : base(hostVideoServer)
        {

        }

        // exceptions: 
        //  invalid profile ID
        //  session ID conflict
        //  mediasoup errors
        //  libwebrtc sdp offer/answer errors
        public async Task Start(string videoSourceId, string profileId, IStream stream, string streamName, uint internalStreamId = 0, int mediaType = -1)
        {
            // The key is a plain concatenation, so "ab"+"c" and "a"+"bc" both give "abc" and share
            // one session.
            var sessionKey = videoSourceId + profileId;
            RtcBaseDolbySession<ILiveRtcSession> session;

            // lock around the finding of a session or creating one
            lock (m_Lock)
            {
                // we already have this loopback, we don't need to create a new one
                if (m_Sessions.TryGetValue(sessionKey, out session))
                {
                    // An existing session for the key is reused, so a second Start is a no-op even
                    // if that session is still starting.
                    return;
                }

                // we don't have it so create and add
                else
                {
                    // creating a publishing session from our local stream
                    if (internalStreamId == 0)
                    {
                        // An internal stream ID of 0 selects a publishing sink session; any other
                        // value selects a subscribe source session.
                        var rtcSession = m_HostVideoServer.CreateLiveRtcSession(videoSourceId, profileId);

                        // The cast throws InvalidCastException if the stream is not an
                        // IPublishStream.
                        session = new LiveRtcSinkSession(this, rtcSession, (IPublishStream)stream, streamName);
                        m_Sessions.Add(sessionKey, session);
                    }

                    // creating a subscribe session from streams supplies by this device
                    else 
                    {
                        // The media type defaults to -1 when the caller gives none.
                        var rtcSession = m_HostVideoServer.CreateLiveRtcSession(videoSourceId, profileId, internalStreamId, mediaType);

                        session = new LiveRtcSourceSession(this, rtcSession, (ISubscribeStream)stream, streamName);
                        m_Sessions.Add(sessionKey, session);
                    }
                    
                }
            }

            try
            {
                // Start runs outside the lock; a failure closes the session so it leaves the
                // dictionary, then the exception is rethrown.
                await session.Start();
            }
            catch (Exception ex)
            {
                // the virtual server does not keep track of it until we call this to store it
                await session.Close(true);

                // for debugging
                ExceptionDispatchInfo.Capture(ex).Throw();
            }
        }

        // exceptions: invalid profile ID for this video source
        public void Stop(string videoSourceId, string profileId)
        {
            // Must build the key the same way as Start, or the session will not be found.
            var sessionKey = videoSourceId + profileId;

            // A missing key means nothing to stop and is ignored.
            lock (m_Lock)
            {
                if (m_Sessions.TryGetValue(sessionKey, out var session))
                    RemoveSession(session);
            }
        }

        // exceptions
        //  Dispose() error propagation?
        internal override void RemoveSession(RtcBaseDolbySession<ILiveRtcSession> session)
        {
            // lock afound the sessions and the virtual server
            lock (m_Lock)
            {
                // The RTC session is read before removal so the host server can delete it
                // afterwards.
                var liveRtcSession = session.RtcSession;
                base.RemoveSession(session);
                m_HostVideoServer.DeleteLiveRtcSession(liveRtcSession);
                session.Dispose();
            }
        }

        // this is used for subscribe sessions, ones that are sourced from devices 
        internal bool TryGetSession(string videoSourceId, string profileId, out RtcBaseDolbySession<ILiveRtcSession> session)
        {
            // Same concatenated key as Start and Stop.
            var sessionKey = videoSourceId + profileId;

            // lock around the lookup so we don't have a race with async calls
            lock (m_Lock)
            {
                return m_Sessions.TryGetValue(sessionKey, out session);
            }
        }
    }
}
