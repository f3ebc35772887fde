/*
 * Manages RTSP over HTTP sessions by id, turns video, audio and playback on and off, and adds or
 * removes user media sessions by URI.
 */
using System.IO;
using Ion.Framework;

namespace Ion.Services.Media.Common
{

    public interface IRtspServer
    {
        /// <summary>
        /// A session is created with only its GET channel. IRtspHttpClientInfo lets PostChannel be
        /// set afterwards, and StartRtspHttpSession passes the first RTSP command under the same
        /// id.
        /// </summary>
        IRtspHttpClientInfo CreateRtspHttpSession(string id, IHttpStream getChannel, bool isSecure = false);
        void ReleaseRtspHttpSession(string id);

        IRtspHttpClientInfo GetRtspHttpSession(string id);
        void StartRtspHttpSession(string id, Stream initialRtspCommand);

        bool IsPlaybackPlaying();

        void DisableVideo();
        void DisableAudio();

        void EnableVideo();
        void EnableAudio();

        bool IsVideoEnabled();
        bool IsAudioEnabled();

        void DisablePlayback();
        void EnablePlayback();
        bool IsPlaybackEnabled();
        void ManagePlaybackPermission();

        void CreateUserMediaSession(string uri, string audioSrcToken, string audioOutToken, string videoEncToken, bool metadata);
        void RemoveUserMediaSession(string uri);

        AuthenticationMode AuthenticationMode { get; }
        bool AllowMD5 { get; }
    }
}
