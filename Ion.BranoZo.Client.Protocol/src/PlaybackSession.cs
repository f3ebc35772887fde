/*
 * Holds a playback session's id, empty unless set, and the subscribe stream it uses.
 */
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using System;

namespace Ion.BranoZo.Client.Protocol
{
    public class PlaybackSession
    {
        public String SessionId { get; set; } = string.Empty;
        public ISubscribeStream SubscribeStream { get; set; }
    }
}
