/*
 * Turns cloud JSON stream responses into client objects, unwrapping an optional "data" envelope
 * and matching property names case-insensitively through one shared options instance.
 */
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;      // ISubscribeStream interface
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace Ion.BranoZo.Client.Protocol
{
    public static class StreamResponseHelper
    {
        private static readonly JsonSerializerOptions s_JsonOptions =
            new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };

        /// <summary>
        /// Deserializes SubscribeStream into an ISubscribeStream.
        /// </summary>
        public static ISubscribeStream DeserializeCloudLiveStream(string jsonResponse)
        {
            JsonNode root = JsonNode.Parse(jsonResponse);
            // When the top-level object has a "data" property, that value is deserialized;
            // otherwise the whole document is.
            JsonNode dataNode = root?["data"] ?? root;

            return dataNode.Deserialize<ISubscribeStream>(s_JsonOptions);
        }

        /// <summary>
        /// Deserializes a CloudPlaybackStream into a PlaybackSession.
        /// </summary>
        public static PlaybackSession DeserializeCloudPlaybackStream(string jsonResponse)
        {
            JsonNode root = JsonNode.Parse(jsonResponse);
            // For example, {"data":{"sessionid":"a1"}} and {"SessionId":"a1"} both yield a
            // PlaybackSession whose SessionId is "a1".
            JsonNode dataNode = root?["data"] ?? root;

            return dataNode.Deserialize<PlaybackSession>(s_JsonOptions);
        }
    }
}
