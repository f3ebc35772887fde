using System;

namespace Ion.Framework.Http.Authentication
{
    /// <summary>
    /// Base of the HTTP authentication schemes (Basic, Digest) that the web server runs on the
    /// requests that need it: it builds the WWW-Authenticate challenges and checks the
    /// Authorization header a client answers with, asking the application's AuthenticationHandler
    /// for the user's password. A module built with a CustomAuthenticationHandler checks the
    /// request itself instead (for example a security header in a SOAP body).
    /// </summary>
    public abstract class AuthModule
    {
        private readonly AuthenticationHandler m_Authenticator;
        private readonly CustomAuthenticationHandler m_CustomAuthenticator;
        private readonly AuthRequiredDelegate m_AuthRequiredDelegate;

        [ThreadStatic]
        private static string s_ClientAddress;

        /// <param name="authenticator">Gives the password (and login object) of a user.</param>
        /// <param name="authRequiredDelegate">Tells whether a request needs authentication.</param>
        protected AuthModule(AuthenticationHandler authenticator, AuthRequiredDelegate authRequiredDelegate)
        {
            if (authenticator == null)
                throw new ArgumentNullException("authenticator");
            m_Authenticator = authenticator;
            m_AuthRequiredDelegate = authRequiredDelegate;
        }

        /// <summary>
        /// Without a delegate every request needs authentication.
        /// </summary>
        protected AuthModule(AuthenticationHandler authenticator)
            : this(authenticator, null)
        {
        }

        /// <param name="authenticator">Checks the request itself.</param>
        /// <param name="authRequiredDelegate">Tells whether a request needs authentication.</param>
        protected AuthModule(CustomAuthenticationHandler authenticator, AuthRequiredDelegate authRequiredDelegate)
        {
            if (authenticator == null)
                throw new ArgumentNullException("authenticator");
            m_CustomAuthenticator = authenticator;
            m_AuthRequiredDelegate = authRequiredDelegate;
        }

        /// <summary>
        /// The scheme name, lower case ("basic", "digest").
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// How long, in milliseconds, a challenge given to a client stays valid.
        /// </summary>
        public int AuthenticationTokenTimeout { get; set; } = 300000;

        /// <summary>
        /// Whether the module checks the request itself (built with a CustomAuthenticationHandler)
        /// rather than an Authorization header.
        /// </summary>
        public bool HasCustomAuthenticator
        {
            get { return m_CustomAuthenticator != null; }
        }

        /// <summary>
        /// Builds the challenges that ask the client to authenticate: the WWW-Authenticate header
        /// values, or the body to answer with for a module that checks the request itself.
        /// </summary>
        public abstract string[] CreateResponse(string realm, params object[] options);

        /// <summary>
        /// Checks the Authorization header; returns the login object of the authenticated user,
        /// or null when the credentials are wrong.
        /// </summary>
        public virtual object Authenticate(string authenticationHeader, string realm, string httpVerb, out object[] options)
        {
            options = null;
            return null;
        }

        /// <summary>
        /// Checks the Authorization header a client at clientAddress sent; the address is handed
        /// to the AuthenticationHandler.
        /// </summary>
        public virtual object Authenticate(string clientAddress, string authenticationHeader, string realm, string httpVerb, out object[] options)
        {
            string previous = s_ClientAddress;
            s_ClientAddress = clientAddress;
            try
            {
                return Authenticate(authenticationHeader, realm, httpVerb, out options);
            }
            finally
            {
                s_ClientAddress = previous;
            }
        }

        /// <summary>
        /// Checks the request with the CustomAuthenticationHandler: returns the login object of
        /// the authenticated user, an exception telling why the request is refused, or null.
        /// </summary>
        public virtual object Authenticate(IHttpRequest request)
        {
            if (m_CustomAuthenticator == null)
                return null;

            string password = null;
            object login;
            object result = m_CustomAuthenticator(request, ref password, out login);
            return result ?? login;
        }

        /// <summary>
        /// Whether the request needs authentication.
        /// </summary>
        public virtual bool AuthenticationRequired(IHttpRequest request)
        {
            return m_AuthRequiredDelegate == null || m_AuthRequiredDelegate(request);
        }

        /// <summary>
        /// Asks the application for the password of the user (null when unknown) and the login
        /// object to keep for the request.
        /// </summary>
        protected void CheckAuthentication(string realm, string userName, ref string password, out object login)
        {
            if (m_Authenticator == null)
            {
                login = null;
                return;
            }
            m_Authenticator(s_ClientAddress ?? string.Empty, realm, userName, ref password, out login);
        }
    }
}
