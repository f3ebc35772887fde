namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming
{
    using global::System;
    using global::System.Text.Json;
    using global::System.Text.Json.Nodes;
    using global::System.Text.Json.Serialization;

    /// <summary>
    /// Represents a stream subscription with a unique identifier.
    /// </summary>
    [JsonConverter(typeof(SubscribeStreamConverter))]
    public interface ISubscribeStream : IStream
    {
        /// <summary>
        /// Unique identifier for the stream.
        /// </summary>
        string StreamId { get; }
    }
}
