/*
 * Contract driven by USER: after Reset and Username, the two flags choose the next prompt, and
 * USER treats a null identity from Authenticate as failure.
 */
using System.Security.Principal;

namespace FtpServer.Net.Ftp
{
    public interface IFtpAuthenticator
    {
        bool NeedPassword { get; }
        bool NeedAccount { get; }

        string Username { get; set; }
        string Password { get; set; }
        string Account { get; set; }

        void Reset();
        IIdentity Authenticate(string username, string password, string account);
    }
}
