/*
 * A discovered video source with its index, tokens, resolution and framerate, and the encoders
 * that can be paired with it.
 */
using System.Collections.Generic;

namespace Ion.Framework
{
    public interface IDiscoveryVideoSource
    {
        int Index { get; }
        string Token { get; }
        string ConfigurationToken { get; }
        string Resolution { get; }
        int Framerate { get; }

        List<IDiscoveryVideoEncoder> CompatibleVideoEncoders { get; }
    }
}
