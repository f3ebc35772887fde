using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Ion.Cloud.Client.VideoServer.Interfaces;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Internal;
using System.Runtime.ExceptionServices;
namespace Ion.Cloud.Client.VideoServer
{
    /// <summary>
    /// Tracks playback sessions keyed by a generated session ID for sink sessions, or by a
    /// caller-supplied ID for source sessions.
    /// </summary>
    public class PlaybackRtcSessionManager : SessionManager<RtcBaseDolbySession<IPlaybackRtcSession>>
    {
        public PlaybackRtcSessionManager(IVideoServer hostVideoServer) : base(hostVideoServer)
        {

        }

        // exceptions (mediasoup)
        //  if the op code check is after cancel request we would catch OperationCanceled instead since they are raciing with each other
        public async Task<string> Start(string videoSourceId, IPublishStream stream, string streamName, DateTime startTimeUtc)
        {
            string sessionId = string.Empty;
            RtcBaseDolbySession<IPlaybackRtcSession> session;
            // lock around the session ID generation and the host virtual server
            lock (m_Lock)
            {
                var id = Guid.NewGuid();
                // A Guid is 16 bytes, so the Base64 ID is always 24 characters including "=="
                // padding; it may contain '+' and '/'.
                sessionId = Convert.ToBase64String(id.ToByteArray());

                // The host server is called inside the lock so ID creation, server registration
                // and dictionary insert happen as one step.
                var rtcSession = m_HostVideoServer.CreatePlaybackRtcSession(sessionId, videoSourceId, startTimeUtc);

                session = new PlaybackRtcSinkSession(this, videoSourceId, rtcSession, stream, streamName);
                // The session is in the dictionary before Start runs, so a failed start must go
                // through Close to remove it again.
                m_Sessions.Add(sessionId, session);
            }

            try
            {
                // Start runs outside the lock because it is awaited; a lock cannot be held across
                // an await.
                await session.Start();
            }
            catch (Exception ex)
            {
                // the virtual server does not keep track of it until we call this to store it
                await session.Close(true);

                // for debugging
                ExceptionDispatchInfo.Capture(ex).Throw();
            }

            // The ID is returned only after Start succeeded; on failure the original exception is
            // rethrown with its stack trace.
            return sessionId;
        }

        // exceptions
        //  invalid session id
        public async Task<string> Start(IStream stream, string streamName, string sessionId, uint internalStreamId)
        {
            // Source sessions reuse the caller's session ID, so a duplicate ID makes
            // Dictionary.Add throw inside the lock.
            RtcBaseDolbySession<IPlaybackRtcSession> session;
            // lock around the host virtual server
            lock (m_Lock)
            {
                var rtcSession = m_HostVideoServer.CreatePlaybackRtcSession(sessionId, internalStreamId);

                // The cast throws InvalidCastException if the stream is not an ISubscribeStream.
                session = new PlaybackRtcSourceSession(this, rtcSession, (ISubscribeStream)stream, streamName);
                m_Sessions.Add(sessionId, session);
            }

            try
            {
                await session.Start();
            }
            catch (Exception ex)
            {
                // the virtual server does not keep track of it until we call this to store it
                await session.Close(true);

                // for debugging
                ExceptionDispatchInfo.Capture(ex).Throw();
            }

            return sessionId;
        }

        // exceptions
        //  op code? invalid session id? dispose errors?
        public void Stop(string sessionId)
        {
            // An unknown session ID is ignored rather than reported.
            lock (m_Lock)
            {
                if (m_Sessions.TryGetValue(sessionId, out var session))
                    RemoveSession(session);
            }
        }

        // exceptions
        //  Dispose() error propagation?
        internal override void RemoveSession(RtcBaseDolbySession<IPlaybackRtcSession> session)
        {
            // lock afound the sessions and the virtual server
            lock (m_Lock)
            {
                // The RTC session is read before the base removal so it can still be deleted from
                // the host server afterwards.
                var playbackRtcSession = session.RtcSession;
                base.RemoveSession(session);
                m_HostVideoServer.DeletePlaybackRtcSession(playbackRtcSession);
                // Dispose comes last, after the session is out of both the dictionary and the host
                // server.
                session.Dispose();
            }
        }

        // exceptions
        //  invalid session id
        internal RtcBaseDolbySession<IPlaybackRtcSession> GetSession(string sessionId)
        {
            // lock while accessing the dictionary
            lock (m_Lock)
            {
                try
                {
                    // A missing key is turned into InvalidSessionVideoException by the catch
                    // below.
                    return m_Sessions[sessionId];
                }
                catch
                {
                    // do not expose the Dictionary exceptions
                    throw new InvalidSessionVideoException();
                }
            }
        }

        /// <summary>
        /// Returns only sink sessions whose video source matches; an empty list when none do.
        /// </summary>
        internal IEnumerable<RtcBaseDolbySession<IPlaybackRtcSession>> GetSessions(string videoSourceId)
        {
            // lock while accessing the dictionary
            lock (m_Lock)
            {
                // clone a list so we can exit the lock
                return m_Sessions.Values.OfType<PlaybackRtcSinkSession>()
                    .Where(s => s.VideoSourceId.Equals(videoSourceId))
                    .ToList();
            }
        }
    }
}
