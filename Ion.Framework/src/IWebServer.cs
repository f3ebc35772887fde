using System.Net;
using Ion.Framework.Http;

namespace Ion.Framework
{
    public enum AuthenticationMode
    {
        None   = 0,
        Basic  = 1,
        Digest = 2,
        // Members other parts name.
        AlwaysAuthorized = 3,
        Encrypted = 4,
        Windows = 5,
    }

    public interface IWebServer
    {
        /// <summary>
        /// The FTP server is switched from this web server interface rather than through
        /// IFtpServer.
        /// </summary>
        bool EnableFtp { get; set; }
        ushort ServerPort { get; set; }
        AuthenticationMode AuthenticationMode { get; set; }
        string Realm { get; }

        void Stop();

        ushort SslServerPort { get; }

        /// <summary>
        /// Failed logins of a client are slowed down (AuthenticationDelayOnFailure ms) once it
        /// failed AuthenticationFailureAttempts times; AuthenticationBackoffTracker counts them.
        /// </summary>
        bool EnableAuthenticationDelayOnFailure { get; }
        int AuthenticationDelayOnFailure { get; }
        int AuthenticationFailureAttempts { get; }
        IAuthenticationBackoffTracker AuthenticationBackoffTracker { get; }

        /// <summary>
        /// Number of clients watching the MJPEG stream of a video input.
        /// </summary>
        int GetMjpegClientCount(string videoInput);

        /// <summary>
        /// Listens for a board (bid) on its own HTTP and HTTPS ports; UnRegisterHttpListener stops it.
        /// </summary>
        void RegisterHttpListener(int bid, IPAddress ipBind, IPAddress ipBindSSL, int port, int sslPort);
        void UnRegisterHttpListener(int bid);

        void ClearSession(IHttpSession session);
    }
}
