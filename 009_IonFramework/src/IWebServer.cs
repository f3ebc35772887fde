namespace Ion.Framework
{
    public enum AuthenticationMode
    {
        None   = 0,
        Basic  = 1,
        Digest = 2,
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
    }
}
