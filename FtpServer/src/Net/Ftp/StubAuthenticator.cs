using System.Security.Principal;

namespace FtpServer.Net.Ftp
{
    /// <summary>
    /// Represents a stub authenticator.
    /// </summary>
    /// <remarks>
    /// This authenticator does not perform any authentication.
    /// 
    /// Whatever username is entered, the user will be authenticated.
    /// </remarks>
    public class StubAuthenticator : IFtpAuthenticator
    {
        /// <summary>
        /// Stored values are only cleared by Reset; Authenticate ignores them and uses its own
        /// arguments.
        /// </summary>
        private string username;
        private string password;
        private string account;
        /// <summary>
        /// Gets a value indicating whether the authentication needs the password.
        /// </summary>
        /// <value><c>true</c> if [need password]; otherwise, <c>false</c>.</value>
        public virtual bool NeedPassword
        {
            get
            {
                // True while no password is stored, which PASS requires before it will
                // authenticate.
                return string.IsNullOrEmpty(password);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the authentication needs the account.
        /// </summary>
        /// <value><c>true</c> if [need account]; otherwise, <c>false</c>.</value>
        public virtual bool NeedAccount
        {
            get
            {
                // Never asks for an account, so ACCT always gets the superfluous-command reply and
                // PASS never asks for one.
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        /// <value>The account.</value>
        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        /// Resets this <see cref="IFtpAuthenticator"/> instance.
        /// </summary>
        public void Reset()
        {
            // Called by REIN so a new login starts from an empty state.
            username = null;
            password = null;
            account = null;
        }

        /// <summary>
        /// Authenticates the specified username and password.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="account">The account.</param>
        /// <returns>An identity for the given username.</returns>
        public IIdentity Authenticate(string username, string password, string account)
        {
            // A null username becomes empty because the identity built below needs a non-null
            // name.
            if(username == null)
            {
                username = string.Empty;
            }

            // Never returns null, so every USER then PASS pair logs in, whatever the password.
            return new GenericIdentity(username);
        }
    }
}
