/*
 * Manages RTSP-over-HTTP sessions by string id: create from a GET stream, look up, start with an
 * initial command, release.
 */
using System.IO;
using Ion.Framework;

namespace Ion.Services.Media
{
    public interface IRtspServer
    {
        IRtspHttpClientInfo CreateRtspHttpSession( string id, IHttpStream getChannel );

        void ReleaseRtspHttpSession( string id );

        IRtspHttpClientInfo GetRtspHttpSession( string id );

        void StartRtspHttpSession( string id, Stream initialRtspCommand );
    }
}
