namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming
{
    /// <summary>
    /// A media-server stream handed over in a streaming command; publish and subscribe streams
    /// both are one.
    /// </summary>
    public interface IStream
    {
    }
}
