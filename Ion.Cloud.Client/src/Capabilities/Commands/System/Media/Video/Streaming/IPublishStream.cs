namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming
{
    using global::System.Text.Json.Serialization;

    /// <summary>
    /// Serialization of any implementation goes through PublishStreamConverter, because the
    /// converter is attached to the interface.
    /// </summary>
    [JsonConverter(typeof(PublishStreamConverter))]
    public interface IPublishStream : IStream
    {
        /// <summary>
        /// True if subscriber(s) and remote viewer(s) require valid password-based authorization
        /// to access the stream; otherwise, they don't require password authentication. In either
        /// case, the encryption key is not changed.
        /// </summary>
        bool SubscribeRequiresAuth { get; set; }
    }
}
