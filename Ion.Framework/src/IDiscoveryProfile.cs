/*
 * One streaming profile found on a device: its tokens, the source and encoder configurations it
 * uses, its encoding, stream URIs for each transport, a JPEG URI, and its stream settings.
 */
namespace Ion.Framework
{
    public interface IDiscoveryProfile
    {
        string Token { get; }

        int SourceIndex { get; }
        string SourceToken { get; }

        string SourceConfigurationName { get; }
        string SourceConfigurationToken { get; }

        string EncoderConfigurationName { get; }
        string EncoderConfigurationToken { get; }

        VideoSourceEncoding VideoEncoding { get; }
        string StreamingUri { get; }
        /// <summary>
        /// Separate URIs for multicast, TCP and HTTP transports sit beside the default
        /// StreamingUri.
        /// </summary>
        string RtspMulticastStreamingUri { get; }
        string RtspTcpStreamingUri { get; }
        string RtspHttpStreamingUri { get; }
        string JpegUri { get; }
        string Resolution { get; }
        int Bitrate { get; }
        int Framerate { get; }
    }
}
