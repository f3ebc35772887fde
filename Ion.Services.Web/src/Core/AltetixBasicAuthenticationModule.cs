/*
 * Authenticates HTTP Basic requests against the access control service, which is resolved once
 * into a static field shared by all instances. The base class gets two callbacks. One requires
 * credentials on every request. The other fetches the user's stored password and camera list and,
 * on success, returns a principal that is also set on the current thread.
 */
namespace Ion.Services.Web.Core
{
    using System;
    using System.Security.Principal;
    using System.Threading;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Http;
    using Ion.Framework.Http.Authentication;
    using Ion.Framework.Logging;
    using Ion.Services.Core;
    using Ion.Services.Core.Common;

    public class AltetixBasicAuthenticationModule : BasicAuthentication
    {
        public AltetixBasicAuthenticationModule()
            : base(OnAuthenticate, OnAuthenticationRequired)
        {
            // The lock stops concurrent constructors from racing on the lookup, and a null result
            // is retried by the next construction.
            lock (m_SvcLock)
            {
                if (m_AccessCtrlSvc == null)
                {
                    m_AccessCtrlSvc = ServiceManager.GetInstance().GetService(
                            "AccessControlService") as IAccessControlService;
                }
            }
        }

        private static readonly ILogger s_Logger = IonLogger.GetInstance();
        private static readonly object m_SvcLock = new object();

        private static IAccessControlService m_AccessCtrlSvc;

        private static bool OnAuthenticationRequired(IHttpRequest request)
        {
            return true;
        }

        private static void OnAuthenticate(string clientAddr, string realm,
                string userName, ref string password, out object login)
        {
            // Every early return below leaves login null, so a failed lookup never produces a
            // principal.
            password = null;
            login = null;

            if (m_AccessCtrlSvc == null)
            {
                return;
            }

            string[] cams;

            if (!m_AccessCtrlSvc.GetUserByName(userName, out password,
                    out cams))
            {
                return;
            }

            if (AccessControlService.HasAltAdminUser() &&
                    userName == "admin" &&
                    !clientAddr.StartsWith("127."))
            {
                s_Logger.Log(TraceModule.TraceAccessControl, TraceLevel.Info,
                        $"User not allowed here. {userName} {clientAddr}");
                return;
            }

            var identity = new GenericIdentity(userName);

            login = new IonPrincipal(identity, cams);

            Thread.CurrentPrincipal = (IPrincipal)login;
        }
    }
}
