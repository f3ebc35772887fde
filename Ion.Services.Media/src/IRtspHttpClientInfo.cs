/*
 * Session holding paired GET and POST streams, with a wait-until-closed call.
 */
using Ion.Framework;

namespace Ion.Services.Media
{
    public interface IRtspHttpClientInfo
    {
        IHttpStream GetChannel { get; set; }

        IHttpStream PostChannel { get; set; }

        void WaitUntilSessionClosed();
    }
}
