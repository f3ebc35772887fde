/*
 * Connects the access-control user store to digest HTTP authentication. The constructor hands the
 * static OnAuthenticate callback to the DigestAuthentication base. For each login attempt, the
 * callback normalizes the user name, applies a rule that allows the "admin" account only from
 * loopback, and loads the stored password and roles. It then returns those together with an
 * IonPrincipal, which is also set as the thread's principal. All instances share one service
 * reference. It is resolved lazily under a lock and stays null until a lookup succeeds.
 */
using System;
using System.Threading;
using System.Security.Principal;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Http.Authentication;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Authentication
{
    #region AccessControlDigestAuthenticationModule class
    public sealed class AccessControlDigestAuthenticationModule : DigestAuthentication
    {
        /// <summary>
        /// Resolving the service here caches it before the first request. If the lookup returns
        /// null, every later authentication tries again.
        /// </summary>
        public AccessControlDigestAuthenticationModule(AuthRequiredDelegate authenticationRequired) :
            base(new AuthenticationHandler(OnAuthenticate), authenticationRequired)
        {
            // ensure that the access control service is available
            EnsureAccessControlService();
        }

        /// <summary>
        /// A user name that contains the marker text "no default user" anywhere is replaced by the
        /// main admin user. Any other value, including null, is returned unchanged.
        /// </summary>
        public static string NormalizeUserName(string userName)
        {
            if (userName != null && userName.Contains("no default user"))
            {
                return AccessControlService.GetMainAdminUser();
            }

            return userName;
        }

        /// <summary>
        /// Both outputs are cleared first, so each early return reports no password and no login.
        /// </summary>
        private static void OnAuthenticate(string clientAddress, string realm, string userName, ref string password, out object login)
        {
            // start with no password and no login until the user is found
            password = null;
            login = null;

            // Normalizing before the empty check means the marker name is validated and looked up
            // as the main admin user.
            userName = NormalizeUserName(userName);

            IAccessControlService accessControl = EnsureAccessControlService();
            if (accessControl == null || string.IsNullOrEmpty(userName))
            {
                return;
            }

            // disallow remote access as "admin" when an alternate admin user is configured
            if (AccessControlService.HasAltAdminUser() && userName == "admin" && !clientAddress.StartsWith("127."))
            {
                s_Logger.Log(TraceModule.IONSERVICES, TraceLevel.WARNING, 
                    "User not allowed here. " + userName + " " + clientAddress);
                return;
            }

            string[] roles;
            
            // Try to load the password and roles from the store
            if (!accessControl.GetUserByName(userName, out password, out roles))
            {
                // GetUserByName may have written to the out parameter before failing, so it is
                // reset. An unknown user then yields no password.
                password = null;
                return;
            }

            // Yay, the user exists
            // Create the login context
            login = new IonPrincipal(new GenericIdentity(userName), roles);

            // Save it in thread storage too
            Thread.CurrentPrincipal = (IPrincipal)login;
        }

        /// <summary>
        /// The lock keeps concurrent callers from racing on the static field. A null result is not
        /// cached, whether the service is missing or does not implement IAccessControlService, so
        /// the next call retries.
        /// </summary>
        private static IAccessControlService EnsureAccessControlService()
        {
            lock (s_ServiceLock)
            {
                if (s_AccessControlService == null)
                {
                    s_AccessControlService = ServiceManager.GetInstance().GetService("AccessControlService") as IAccessControlService;
                }

                return s_AccessControlService;
            }
        }

        private static readonly ILogger s_Logger = IonLogger.GetInstance();

        private static readonly object s_ServiceLock = new object();

        private static IAccessControlService s_AccessControlService;
    }
    #endregion
}
