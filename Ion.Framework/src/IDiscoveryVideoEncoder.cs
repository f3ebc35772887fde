/*
 * An encoder configuration found during discovery: its current encoding, resolution, bitrate and
 * framerate, and the ranges allowed for bitrate and framerate.
 */
using Ion.Framework.Helpers;

namespace Ion.Framework
{
    public interface IDiscoveryVideoEncoder
    {
        string Name { get; }
        string Token { get; }

        VideoSourceEncoding VideoEncoding { get; }
        string Resolution { get; }

        int Bitrate { get; }
        int Framerate { get; }

        string SupportedResolutions { get; }       

        Int32Range BitrateRange { get; }
        Int32Range FramerateRange { get; }
    }
}
