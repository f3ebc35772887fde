namespace Ion.Services.Media.Rtsp
{
    using System.Runtime.CompilerServices;


    using Ion.Framework;
    using Ion.Framework.Http.Authentication;
    using Ion.Framework.Http;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;    

    /// <summary>
    /// The standard authentication module
    /// </summary>
    public class BasicAuthenticationModule : BasicAuthentication
    {
        /// <summary>
        /// Static constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static BasicAuthenticationModule()
        {
            // The mode is set once per process in the type initializer, before any static member
            // of this module is used.
            s_Mode = AuthenticationMode.Basic; 
            s_Logger = IonLogger.GetInstance();
        }

        /// <summary>
        /// The authentication is required, hence this method is called. 
        /// </summary>
        /// <param name="request">The http request</param>
        /// <returns>False if not TLS to not authorize non-encrypted connection</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool OnAuthenticationRequired(IHttpRequest request)
        {
            // Always returns true, so a request is allowed whatever its transport.
            return true;
        }

        /// <summary>
        /// Authenticate the user with the specified username and password.
        /// Called when authenticated by the digest authentication, also 
        /// used by the basic authentication
        /// </summary>
        /// <param name="clientAddr">The client address</param>
        /// <param name="realm">The realm</param>
        /// <param name="userName">The name</param>
        /// <param name="password">The password</param>
        /// <param name="login">The resulting LDAP login object if valid else null </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnAuthenticate(string clientAddr, string realm, string userName, ref string password, out object login)
        {
            // login is always null, so no credential passed here yields a login object.
            login = null;
        }
    }
}
