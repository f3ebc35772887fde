/*
 * Carries the session to seek in and the UTC target time, and prints both for display.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class SeekV1CommandPayload : ICommandPayload
    {
        public string SessionId { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to MinValue until a caller sets the target.
        /// </summary>
        public DateTime SeekTimeUtc { get; set; } = DateTime.MinValue;

        public override string ToString()
        {
            return $"Payload: ( SessionId: {SessionId}, SeekTimeUtc: {SeekTimeUtc} )";
        }
    }
}
