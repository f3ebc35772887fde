/*
 * Names the streaming back ends; StreamFactory builds a stream only for Dolby.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming
{
    public enum StreamingProvider
    {
        Dolby,
        BranoZo,
        Invalid
    }
}
