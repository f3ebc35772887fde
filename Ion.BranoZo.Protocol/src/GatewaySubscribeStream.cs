using System.Text.Json;
using System.Text.Json.Nodes;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;

namespace Ion.BranoZo.Protocol
{
    /// <summary>
    /// The cloud (Dolby) stream of a gateway live or playback session, read from the cloud's answer to
    /// StartLiveSession or StartPlaybackSession. A playback answer also carries the session id.
    /// </summary>
    public class GatewaySubscribeStream : DolbyStream
    {
        private static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        private string m_SessionId = string.Empty;

        /// <summary>
        /// Fills the stream from the cloud answer. The payload may be wrapped in a "data" member; a
        /// playback answer holds the session id and the stream under "subscribeStream".
        /// </summary>
        public void ParseStreamCloudResponse(string jsonResponse, bool isPlayback)
        {
            JsonNode root = JsonNode.Parse(jsonResponse);
            JsonNode dataNode = root?["data"] ?? root;

            DolbyStream stream;
            if (isPlayback)
            {
                PlaybackAnswer answer = dataNode.Deserialize<PlaybackAnswer>(s_JsonOptions);
                m_SessionId = answer.SessionId ?? string.Empty;
                stream = answer.SubscribeStream;
            }
            else
            {
                stream = dataNode.Deserialize<DolbyStream>(s_JsonOptions);
            }

            Jwt = stream.Jwt;
            IceServers = stream.IceServers;
            Urls = stream.Urls;
            SubscribeRequiresAuth = stream.SubscribeRequiresAuth;
        }

        /// <summary>
        /// The playback session id of the cloud answer (empty for a live stream).
        /// </summary>
        public string GetSessionId()
        {
            return m_SessionId;
        }

        private class PlaybackAnswer
        {
            public string SessionId { get; set; }

            public DolbyStream SubscribeStream { get; set; }
        }
    }
}
