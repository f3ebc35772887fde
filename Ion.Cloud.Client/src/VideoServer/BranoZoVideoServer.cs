/*
 * Exposes live and recorded-video streaming as commands on a device. Init stores the device, hooks
 * handler methods to six command objects and adds those objects to the device; Shutdown undoes
 * both steps. Each handler runs synchronously, waiting on the async session managers, and turns
 * known VideoServerException subtypes into typed failure messages, other exceptions into a logged
 * failure, and a clean run into a success message. Live sessions are looked up by video source and
 * profile, and playback sessions by the session id that the playback start command returns and
 * that play, pause and seek take. Both session managers and the timeline query share one host
 * IVideoServer, whose source list also decides which streams to close when sources are disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Live;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.VideoServer.Interfaces;
using Microsoft.Extensions.Logging;

namespace Ion.Cloud.Client.VideoServer
{
    public class BranoZoVideoServer
    {
        private readonly ILogger m_Logger;
        /// <summary>
        /// The same host server is passed to both session managers, answers timeline queries
        /// directly, and supplies the source list read by CloseDisabledRtcStream.
        /// </summary>
        private readonly IVideoServer m_HostVideoServer;
        private readonly LiveRtcSessionManager m_LiveSessionManager;
        private readonly PlaybackRtcSessionManager m_PlaybackRtcSessionManager;

        /// <summary>
        /// Each command object is created once per instance, so the exact objects and handler
        /// delegates added in RegisterCommands are the ones removed in UnregisterCommands; new
        /// instances there would leave the originals registered and subscribed.
        /// </summary>
        private readonly LiveStartV1Command m_LiveStartCmd = new LiveStartV1Command();
        private readonly PlaybackStartV1Command m_PlaybackStartCmd = new PlaybackStartV1Command();
        private readonly GetRecordedTimelineV1Command m_GetRecordedTimelineCmd = new GetRecordedTimelineV1Command();
        private readonly PlayV1Command m_PlayCmd = new PlayV1Command();
        private readonly PauseV1Command m_PauseCmd = new PauseV1Command();
        private readonly SeekV1Command m_SeekCmd = new SeekV1Command();

        /// <summary>
        /// Non-null only between Init and Shutdown, and Shutdown uses it as the flag that commands
        /// are currently registered.
        /// </summary>
        public BranoZoDevice Device { get; private set; }

        public int MaxLiveStreamsPerInput { get; set; }
        public int MaxPlaybackStreamsPerInput { get; set; }
        public int MaxStreams { get; set; }

        public IEnumerable<VideoSourceV1> VideoSources { get; private set; } = Enumerable.Empty<VideoSourceV1>();

        /// <summary>
        /// Only builds the logger and the two session managers; no commands are exposed until Init
        /// supplies a device.
        /// </summary>
        public BranoZoVideoServer(IVideoServer hostVideoServer)
        {
            m_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger("BranoZoVideoServer");
            m_HostVideoServer = hostVideoServer;

            m_LiveSessionManager = new LiveRtcSessionManager(m_HostVideoServer);
            m_PlaybackRtcSessionManager = new PlaybackRtcSessionManager(m_HostVideoServer);
        }

        /// <summary>
        /// Always returns true when it returns at all. Calling Init twice without Shutdown in
        /// between subscribes every handler a second time, because C# event += does not skip
        /// duplicates.
        /// </summary>
        public bool Init(BranoZoDevice device)
        {
            Device = device;

            // Device must be assigned first, because RegisterCommands calls AddCommand on it; a
            // null device makes that call throw a NullReferenceException.
            RegisterCommands();

            return true;
        }

        public void Shutdown()
        {
            // Makes Shutdown a no-op before Init and on repeated calls, since Device is cleared
            // after the first unregistration.
            if (Device != null)
            {
                UnregisterCommands();

                Device = null;
            }
        }

        /// <summary>
        /// Closes every playback session of one source at the same time and finishes when all have
        /// closed. With no sessions WhenAll completes at once; if several closes fail, awaiting it
        /// rethrows the first exception only after every close has ended.
        /// </summary>
        public async Task ClosePlaybackRtcSessions(string videoSourceId)
        {
            await Task.WhenAll(m_PlaybackRtcSessionManager.GetSessions(videoSourceId).Select(session =>
            {
                return session.Close();
            }));
        }

        /// <summary>
        /// Does nothing when no live session exists for this source and profile pair, so it can be
        /// called for every profile without checking first.
        /// </summary>
        public async Task CloseLiveRtcSession(string videoSourceId, string profileId)
        {
            if (m_LiveSessionManager.TryGetSession(videoSourceId, profileId, out var session))
            {
                await session.Close();
            }
        }

        /// <summary>
        /// Walks the host's current source list and leaves enabled sources untouched. For a
        /// disabled source with two profiles, it awaits one live close per profile in turn, then
        /// closes all of that source's playback sessions together. An exception from any close
        /// stops the walk for the remaining sources.
        /// </summary>
        public async Task CloseDisabledRtcStream()
        {
            foreach (var videoSource in m_HostVideoServer.VideoSources)
            {
                if (!videoSource.Enabled)
                {
                    foreach(var profile in videoSource.VideoProfiles)
                    {
                        await CloseLiveRtcSession(videoSource.VideoSourceId, profile.ProfileId);
                    }

                    await ClosePlaybackRtcSessions(videoSource.VideoSourceId);
                }
            }
        }

        /// <summary>
        /// Requires Device to be set. Handlers are hooked before the commands are added, so a
        /// command is never on the device without its handler.
        /// </summary>
        private void RegisterCommands()
        {
            // subscribe to commands events
            m_LiveStartCmd.OnCommandCalled += OnLiveStartCommand;
            m_PlaybackStartCmd.OnCommandCalled += OnPlaybackStartCommand;

            m_GetRecordedTimelineCmd.OnCommandCalled += OnGetRecordedTimelineCommand;
            m_PlayCmd.OnCommandCalled += OnPlayCmdCommand;
            m_PauseCmd.OnCommandCalled += OnPauseCommand;
            m_SeekCmd.OnCommandCalled += OnSeekCommand;

            // register commands with the device
            Device.AddCommand(m_LiveStartCmd);
            Device.AddCommand(m_PlaybackStartCmd);

            Device.AddCommand(m_GetRecordedTimelineCmd);
            Device.AddCommand(m_PlayCmd);
            Device.AddCommand(m_PauseCmd);
            Device.AddCommand(m_SeekCmd);
        }

        /// <summary>
        /// Undoes RegisterCommands in reverse: each command is taken off the device first and only
        /// then loses its handler.
        /// </summary>
        private void UnregisterCommands()
        {
            // unregister commands from the device
            Device.RemoveCommand(m_LiveStartCmd);
            Device.RemoveCommand(m_PlaybackStartCmd);

            Device.RemoveCommand(m_GetRecordedTimelineCmd);
            Device.RemoveCommand(m_PlayCmd);
            Device.RemoveCommand(m_PauseCmd);
            Device.RemoveCommand(m_SeekCmd);

            // unsubscribe from commands events
            m_LiveStartCmd.OnCommandCalled -= OnLiveStartCommand;
            m_PlaybackStartCmd.OnCommandCalled -= OnPlaybackStartCommand;

            m_GetRecordedTimelineCmd.OnCommandCalled -= OnGetRecordedTimelineCommand;
            m_PlayCmd.OnCommandCalled -= OnPlayCmdCommand;
            m_PauseCmd.OnCommandCalled -= OnPauseCommand;
            m_SeekCmd.OnCommandCalled -= OnSeekCommand;
        }

        #region commands

        /// <summary>
        /// The response starts as a success and is switched to failure by the catch blocks, so the
        /// success message is added only when Start finished without throwing.
        /// </summary>
        private LiveStartV1Response OnLiveStartCommand(LiveStartV1CommandPayload payload)
        {
            var response = new LiveStartV1Response
            {
                IsSuccess = true,
                Payload = new LiveStartV1ResponsePayload()
            };

            try
            {
                // GetAwaiter().GetResult() blocks the command thread until the session starts and
                // rethrows the original exception rather than an AggregateException, which is what
                // lets the typed catch below match it.
                m_LiveSessionManager.Start(payload.VideoSourceId,
                                           payload.ProfileId,
                                           payload.PublishStream,
                                           payload.StreamName).GetAwaiter().GetResult();
            }
            catch (VideoServerException ex)
            {
                response.IsSuccess = false;

                // The first matching `is` test wins, so if one of these exception types derives
                // from another, the order of these branches decides which message the client gets.
                if (ex is InvalidVideoSourceException)
                {
                    response.Messages = new List<IContextMessage> { new LiveStartV1InvalidVideoSourceMessage() };
                }
                else if (ex is InvalidVideoProfileException)
                {
                    response.Messages = new List<IContextMessage> { new LiveStartV1InvalidVideoProfileMessage() };
                }
                else if (ex is MediaServerConnectionException)
                {
                    response.Messages = new List<IContextMessage> { new LiveStartV1NoConnectionMediaServerMessage() };
                }
                else if (ex is RtcClientConnectionException)
                {
                    response.Messages = new List<IContextMessage> { new LiveStartV1NoConnectionClientMessage() };
                }
                else if (ex is TooManyStreamsException)
                {
                    response.Messages = new List<IContextMessage> { new LiveStartV1TooManyStreamsMessage() };
                }
                else if (ex is VideoSourceDisabledException)
                {
                    response.Messages = new List<IContextMessage> { new LiveStartV1VideoSourceDisabledMessage() };
                }
                else if (ex is VideoServerFailedException)
                {
                    response.Messages = new List<IContextMessage> { new LiveStartV1FailedMessage() };
                }
                else
                {
                    // Any other VideoServerException subtype still gets the generic failed
                    // message, and a warning is logged so the unmapped type can be seen.
                    response.Messages = new List<IContextMessage> { new LiveStartV1FailedMessage() };

                    m_Logger.LogWarning(ex, "OnLiveStartCommand Unhandled VideoServerException");
                }
            }
            catch(Exception ex)
            {
                // Exceptions outside the VideoServerException family are logged as errors and
                // reported only through IsSuccess being false; this branch adds no message.
                response.IsSuccess = false;

                m_Logger.LogError(ex, "OnLiveStartCommand Unexpected Exception Error");
            }

            if (response.IsSuccess)
            {
                response.Messages = new List<IContextMessage> { new LiveStartV1SuccessMessage() };
            }

            return response;
        }

        /// <summary>
        /// Same pattern as the live start handler, but Start here also returns the id that later
        /// play, pause and seek commands must send back.
        /// </summary>
        private PlaybackStartV1Response OnPlaybackStartCommand(PlaybackStartV1CommandPayload payload)
        {
            var response = new PlaybackStartV1Response
            {
                IsSuccess = true,
                Payload = new PlaybackStartV1ResponsePayload()
            };

            try
            {          
                // SessionId is set only when Start returns; on any exception the payload keeps
                // whatever value it had when it was created.
                response.Payload.SessionId = m_PlaybackRtcSessionManager.Start(payload.VideoSourceId,
                                                                               payload.PublishStream,
                                                                               payload.StreamName,
                                                                               payload.StartTimeUtc).GetAwaiter().GetResult(); ;
            }
            catch (VideoServerException ex)
            {
                response.IsSuccess = false;

                if (ex is InvalidVideoSourceException)
                {
                    response.Messages = new List<IContextMessage> { new PlaybackStartV1InvalidVideoSourceMessage() };
                }
                else if (ex is MediaServerConnectionException)
                {
                    response.Messages = new List<IContextMessage> { new PlaybackStartV1NoConnectionMediaServerMessage() };
                }
                else if (ex is RtcClientConnectionException)
                {
                    response.Messages = new List<IContextMessage> { new PlaybackStartV1NoConnectionClientMessage() };
                }
                else if (ex is TooManyStreamsException)
                {
                    response.Messages = new List<IContextMessage> { new PlaybackStartV1TooManyStreamsMessage() };
                }
                else if (ex is NoPlaybackVideoException)
                {
                    response.Messages = new List<IContextMessage> { new PlaybackStartV1NoPlaybackVideoMessage() };
                }
                else if (ex is VideoServerFailedException)
                {
                    response.Messages = new List<IContextMessage> { new PlaybackStartV1FailedMessage() };
                }
                else if (ex is VideoSourceDisabledException)
                {
                    response.Messages = new List<IContextMessage> { new PlaybackStartV1VideoSourceDisabledMessage() };
                }
                else
                {
                    response.Messages = new List<IContextMessage> { new PlaybackStartV1FailedMessage() };

                    m_Logger.LogWarning(ex, "OnPlaybackStartCommand Unhandled VideoServerException");
                }
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;

                m_Logger.LogError(ex, "OnPlaybackStartCommand Unexpected Exception Error");
            }

            if (response.IsSuccess)
            {
                response.Messages = new List<IContextMessage> { new PlaybackStartV1SuccessMessage() };
            }

            return response;
        }

        /// <summary>
        /// Passes the payload straight to the host and has no try/catch, so any exception from the
        /// host leaves this handler unconverted.
        /// </summary>
        private GetRecordedTimelineV1Response OnGetRecordedTimelineCommand(GetRecordedTimelineV1CommandPayload payload)
        {
            return m_HostVideoServer.GetRecordedTimelineResponse(payload);
        }

        /// <summary>
        /// Reports success only when the session was found and accepted the speed; a rejected speed
        /// that surfaces as InvalidSpeedException gets its own message.
        /// </summary>
        private PlayV1Response OnPlayCmdCommand(PlayV1CommandPayload payload)
        {
            var response = new PlayV1Response
            {
                IsSuccess = true,
                Payload = new PlayV1ResponsePayload()
            };

            try
            {
                var sessionId = payload.SessionId;
                var speed = payload.Speed;

                // The session's RtcSession is cast to IPlaybackStreamSession to reach Play(speed).
                // A failed cast throws InvalidCastException, which lands in the general catch
                // without a message.
                var session = (IPlaybackStreamSession)m_PlaybackRtcSessionManager.GetSession(sessionId).RtcSession;

                session.Play(speed);
            }
            catch (VideoServerException ex)
            {
                response.IsSuccess = false;

                if (ex is InvalidSessionVideoException)
                {
                    response.Messages = new List<IContextMessage> { new PlayV1InvalidSessionMessage() };
                }
                else if (ex is InvalidSpeedException)
                {
                    response.Messages = new List<IContextMessage> { new PlayV1InvalidSpeedMessage() };
                }
                else if (ex is VideoServerFailedException)
                {
                    response.Messages = new List<IContextMessage> { new PlayV1FailedMessage() };
                }
                else
                {
                    response.Messages = new List<IContextMessage> { new PlayV1FailedMessage() };

                    m_Logger.LogWarning(ex, "OnPlayCmdCommand Unhandled VideoServerException");
                }
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;

                m_Logger.LogError(ex, "OnPlayCmdCommand Unexpected Exception Error");
            }

            if (response.IsSuccess)
            {
                response.Messages = new List<IContextMessage> { new PlayV1SuccessMessage() };
            }

            return response;
        }

        /// <summary>
        /// Looks up the playback session by the id from the start command and pauses it. Only an
        /// invalid session gets a specific message; every other VideoServerException maps to the
        /// failed message.
        /// </summary>
        private PauseV1Response OnPauseCommand(PauseV1CommandPayload payload)
        {
            var response = new PauseV1Response
            {
                IsSuccess = true,
                Payload = new PauseV1ResponsePayload()
            };

            try
            {
                var sessionId = payload.SessionId;

                var session = m_PlaybackRtcSessionManager.GetSession(sessionId);

                // Unlike Play, this needs no cast, because Pause is called straight on RtcSession.
                session.RtcSession.Pause();
            }
            catch (VideoServerException ex)
            {
                response.IsSuccess = false;

                if (ex is InvalidSessionVideoException)
                {
                    response.Messages = new List<IContextMessage> { new PauseV1InvalidSessionMessage() };
                }
                else if (ex is VideoServerFailedException)
                {
                    response.Messages = new List<IContextMessage> { new PauseV1FailedMessage() };
                }
                else
                {
                    response.Messages = new List<IContextMessage> { new PauseV1FailedMessage() };

                    m_Logger.LogWarning(ex, "OnPauseCommand Unhandled VideoServerException");
                }
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;

                m_Logger.LogError(ex, "OnPauseCommand Unexpected Exception Error");
            }

            if (response.IsSuccess)
            {
                response.Messages = new List<IContextMessage> { new PauseV1SuccessMessage() };
            }

            return response;
        }

        /// <summary>
        /// Moves a playback session to the requested UTC time. It follows the same
        /// success-then-override pattern as the other handlers, with an extra mapping for
        /// NoPlaybackVideoException.
        /// </summary>
        private SeekV1Response OnSeekCommand(SeekV1CommandPayload payload)
        {
            var response = new SeekV1Response
            {
                IsSuccess = true,
                Payload = new SeekV1ResponsePayload()
            };

            try
            {
                var sessionId = payload.SessionId;
                var seekTimeUtc = payload.SeekTimeUtc;

                var session = m_PlaybackRtcSessionManager.GetSession(sessionId);

                // The seek time is passed through unchanged; this handler does not check whether
                // it falls inside the recorded range.
                session.RtcSession.Seek(seekTimeUtc);
            }
            catch (VideoServerException ex)
            {
                response.IsSuccess = false;

                if (ex is InvalidSessionVideoException)
                {
                    response.Messages = new List<IContextMessage> { new SeekV1InvalidSessionMessage() };
                }
                else if (ex is NoPlaybackVideoException)
                {
                    response.Messages = new List<IContextMessage> { new SeekV1NoPlaybackVideoMessage() };
                }
                else if (ex is VideoServerFailedException)
                {
                    response.Messages = new List<IContextMessage> { new SeekV1FailedMessage() };
                }
                else
                {
                    response.Messages = new List<IContextMessage> { new SeekV1FailedMessage() };

                    m_Logger.LogWarning(ex, "OnSeekCommand Unhandled VideoServerException");
                }
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;

                m_Logger.LogError(ex, "OnSeekCommand Unexpected Exception Error");
            }

            // Reached with IsSuccess still true only when both the lookup and the Seek call
            // returned normally.
            if (response.IsSuccess)
            {
                response.Messages = new List<IContextMessage> { new SeekV1SuccessMessage() };
            }

            return response;
        }
        #endregion commands
    }
}
