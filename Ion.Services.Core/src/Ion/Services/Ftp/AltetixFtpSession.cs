using System.Net.Sockets;
using System.Timers;

using Ion;
using Ion.Framework;
using Ion.Framework.Core;

using FtpServer.Net.Ftp;
using FtpServer.Net;

namespace Ion.Services.Ftp
{
    /// <summary>
    /// FTP session whose users sign in through AltetixFtpAuthenticationModule.
    /// </summary>
    public class AltetixFtpSession : FtpSession
    {
        public AltetixFtpSession() : base()
        {
            // Set after the base constructor runs, so it replaces any authenticator assigned
            // there.
            Authenticator = new AltetixFtpAuthenticationModule();
        }
    }
}
