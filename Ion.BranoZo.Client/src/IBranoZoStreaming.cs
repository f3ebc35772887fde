using System;

namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Every command after a start addresses the session by deviceId plus a string sessionId.
    /// </summary>
    public interface IBranoZoStreaming
    {
        /// <summary>
        /// Initializes a live streaming session 
        /// </summary>
        string StartLiveSession(string deviceId, string videoSourceId, string profileId);

        /// <summary>
        /// Initializes a playback data session
        /// </summary>
        string StartPlaybackSession(string deviceId, string videoSourceId, DateTime startDateTime);

        /// <summary>
        ///  Sends a play command.
        /// </summary>
        bool SendPlaybackPlayCommand(string deviceId, string sessionId, double speed);

        /// <summary>
        /// Sends a pause command.
        /// </summary>
        bool SendPlaybackPauseCommand(string deviceId, string sessionId);

        /// <summary>
        /// Seek takes an absolute DateTime, in the same form as startDateTime in
        /// StartPlaybackSession.
        /// </summary>
        bool SendPlaybackSeekCommand(string deviceId, string sessionId, DateTime seekDateTime);
    }
}
