using System.Security.Principal;

using Ion.Framework.Core;
using Ion.Services.Core.Common;

using FtpServer.Net.Ftp;

namespace Ion.Services.Ftp
{
    /// <summary>
    /// Signs the FTP users in against the users of the access control service, the same users and
    /// passwords the web server's digest authentication accepts.
    /// </summary>
    public class AltetixFtpAuthenticationModule : IFtpAuthenticator
    {
        private string m_Username;
        private string m_Password;
        private string m_Account;

        /// <summary>
        /// A password is always asked for.
        /// </summary>
        public bool NeedPassword
        {
            get { return string.IsNullOrEmpty(m_Password); }
        }

        /// <summary>
        /// No account is asked for.
        /// </summary>
        public bool NeedAccount
        {
            get { return false; }
        }

        public string Username
        {
            get { return m_Username; }
            set { m_Username = value; }
        }

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        public string Account
        {
            get { return m_Account; }
            set { m_Account = value; }
        }

        public void Reset()
        {
            m_Username = null;
            m_Password = null;
            m_Account = null;
        }

        /// <summary>
        /// The identity of the user when the access control service knows the user and the
        /// password is the user's; null otherwise (and while the service is not there).
        /// </summary>
        public IIdentity Authenticate(string username, string password, string account)
        {
            if (string.IsNullOrEmpty(username) || password == null)
            {
                return null;
            }

            IAccessControlService accessControl = ServiceManager.GetInstance().GetService("AccessControlService") as IAccessControlService;
            if (accessControl == null)
            {
                return null;
            }

            string storedPassword;
            string[] roles;
            if (!accessControl.GetUserByName(username, out storedPassword, out roles) || storedPassword == null ||
                storedPassword != password)
            {
                return null;
            }

            return new GenericIdentity(username, "Ftp");
        }
    }
}
