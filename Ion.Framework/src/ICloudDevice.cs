namespace Ion.Framework
{
    using System;

    /// <summary>
    /// Combines per-input stream licensing and a security key with cloud live and playback
    /// sessions. Live sessions are stopped by video source and profile, while the playback calls
    /// take the session id string returned by StartPlaybackSession.
    /// </summary>
    public interface ICloudDevice : IDeviceLicensing, IDeviceSecurity
    {
        /// <summary>
        /// Organization the device belongs to in the cloud; read-only here.
        /// </summary>
        string OrganizationId { get; }

        /// <summary>
        /// Identifier the cloud uses for this device; read-only through this interface.
        /// </summary>
        string CloudDeviceId { get; }

        /// <summary>
        /// Start a live stream
        /// </summary>
        /// <param name="cloudVideoSourceId">The video source identifier.</param>
        /// <param name="cloudProfileId">The profile identifier.</param>
        bool StartLiveSession(string cloudVideoSourceId, string cloudProfileId);

        /// <summary>
        /// Determines whether [is live stream available].
        /// </summary>
        /// <param name="cloudVideoSourceId">The video source identifier.</param>
        /// <param name="cloudProfileId">The profile identifier.</param>
        /// <returns>
        ///   <c>true</c> if [is live stream available] [the specified video source]; otherwise, <c>false</c>.
        /// </returns>
        bool IsLiveStreamAvailable(string cloudVideoSourceId, string cloudProfileId);

        /// <summary>
        /// Stop a live stream session
        /// </summary>
        /// <param name="cloudVideoSourceId">Cloud Video Source Id</param>
        /// <param name="profileIdOrSessionId">Profile Id if afterwords more than one session is suported per input</param>
        void StopStreamingSession(string cloudVideoSourceId, string profileIdOrSessionId);


        // V3 PLAYBACK SESSION

        /// <summary>
        /// Starts the playback session.
        /// </summary>
        /// <param name="cloudVideoSourceId">The video source identifier.</param>
        /// <param name="startDateTime">The start date time.</param>
        /// <param name="streamId">The stream identifier.</param>
        /// <returns></returns>
        string StartPlaybackSession(string cloudVideoSourceId, DateTime startDateTime, uint streamId);

        /// <summary>
        /// Playbacks the seek.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="seekDateTime">The seek date time.</param>
        /// <returns></returns>
        bool PlaybackSeek(string sessionId, DateTime seekDateTime);

        /// <summary>
        /// Playbacks the play.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="speed">The speed.</param>
        /// <returns></returns>
        bool PlaybackPlay(string sessionId, double speed);

        /// <summary>
        /// Playbacks the pause.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <returns></returns>
        bool PlaybackPause(string sessionId);
    }
}
