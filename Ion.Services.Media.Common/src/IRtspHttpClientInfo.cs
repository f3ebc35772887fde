/*
 * An RTSP over HTTP session with GET and POST channels and a call that waits for it to close.
 */
using Ion.Framework;

namespace Ion.Services.Media.Common
{
    public interface IRtspHttpClientInfo
    {
        IHttpStream GetChannel { get; set; }
        IHttpStream PostChannel { get; set; }

        bool IsSecureTunnel { get; }

        void WaitUntilSessionClosed();
    }
}
