/*
 * Authenticates HTTP Digest requests against the access control service, which is resolved once
 * into a static field shared by all instances. There are two OnAuthenticate overloads, and the
 * constructor's method group binds to whichever one matches the base constructor's delegate type.
 * The identity-based overload returns the stored credential for the named user. The other mirrors
 * the Basic module's callback, including the loopback-only admin rule. Both set a principal
 * carrying the user's camera list on the current thread.
 */
namespace Ion.Services.Web.Core
{
    using System;
    using System.Net;
    using System.Security.Principal;
    using System.Threading;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Http;
    using Ion.Framework.Http.Authentication;
    using Ion.Framework.Logging;
    using Ion.Services.Core;
    using Ion.Services.Core.Common;

    public class AltetixDigestAuthenticationModule : DigestAuthentication
    {
        private static readonly ILogger s_Logger = IonLogger.GetInstance();
        private static readonly object m_SvcLock = new object();

        private static IAccessControlService m_AccessCtrlSvc = null;

        public AltetixDigestAuthenticationModule()
            : base(OnAuthenticate, OnAuthenticationRequired)
        {
            // The lock keeps concurrent constructors from racing on the lookup, and a null result
            // leaves the field null so the next construction retries.
            lock (m_SvcLock)
            {
                if (m_AccessCtrlSvc == null)
                {
                    m_AccessCtrlSvc = ServiceManager.GetInstance().GetService(
                            "AccessControlService") as IAccessControlService;
                }
            }
        }

        public static NetworkCredential OnAuthenticate(IIdentity identity)
        {
            if (m_AccessCtrlSvc == null)
            {
                return null;
            }

            string password;
            string[] cams;

            if (!m_AccessCtrlSvc.GetUserByName(identity.Name, out password,
                    out cams))
            {
                return null;
            }

            // No password is compared in this method, so finding the user is enough to set the
            // principal.
            Thread.CurrentPrincipal = new IonPrincipal(
                new GenericIdentity(identity.Name), cams);

            // Returns null for an unknown user or a missing service, otherwise the stored name and
            // password pair.
            return new NetworkCredential(identity.Name, password);
        }

        private static bool OnAuthenticationRequired(IHttpRequest request)
        {
            return true;
        }

        private static void OnAuthenticate(string clientAddr, string realm, 
                string userName, ref string password, out object login)
        {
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
