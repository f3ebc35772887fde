/*
 * Connects the RTSP server's Basic authentication to the framework's BasicAuthentication base,
 * which calls two static callbacks. One callback decides for each request whether Basic mode is
 * active. The other looks up the user's stored password and roles so the base class can check
 * them. Both callbacks read static services that the constructor fills, so a module must be built
 * before any request arrives.
 */
namespace Ion.Services.Media.Rtsp
{
	using System;
	using System.Linq;
	using System.Security.Principal;
	using System.Threading;
	using Ion.Framework;
	using Ion.Framework.Core;
	using Ion.Framework.Http;
	using Ion.Framework.Http.Authentication;
	using Ion.Framework.Logging;
	using Ion.Services.Core;
	using Ion.Services.Core.Common;
	using Ion.Services.Media.Common;

	public class BasicAuthenticationModule : BasicAuthentication
	{
		public BasicAuthenticationModule(IRtspServer rtspServer)
			: base(OnAuthenticate, OnAuthenticationRequired)
		{
			// These fields are static and shared by all instances, and only the first constructor
			// sets each one; a later instance's rtspServer argument is ignored.
			lock (m_SvcLock)
			{
				if (m_AccessCtrlSvc == null)
				{
					m_AccessCtrlSvc = ServiceManager.GetInstance().GetService("AccessControlService") as IAccessControlService;
				}

				if (m_RtspServerSvc == null)
				{
					m_RtspServerSvc = rtspServer;
				}
			}
		}

		private static bool OnAuthenticationRequired(IHttpRequest request)
		{
			if (m_RtspServerSvc.AuthenticationMode == s_Mode)
			{
				return true;
			}

			return false;
		}

		private static void OnAuthenticate(string clientAddr, string realm, string userName, ref string password, out object login)
		{
			if (userName != null && userName.Contains("no default user"))
			{
				userName = AccessControlService.GetMainAdminUser();
			}

			// When an alternate admin exists, the user named admin is refused unless the client
			// address starts with "127.".
			if (AccessControlService.HasAltAdminUser() && (userName == "admin") && !clientAddr.StartsWith("127."))
			{
				s_Logger.Log(TraceModule.RTSP, TraceLevel.Warning, "User not allowed here. " + userName + " " + clientAddr);
				password = null;
				login = null;
				return;
			}

			string[] roles = null;
			// The stored password goes back through the ref parameter for the base class to
			// compare; an unknown user gets a null password and login.
			if (!m_AccessCtrlSvc.GetUserByName(userName, out password, out roles))
			{
				password = null;
				login = null;
				return;
			}

			// Authentication validation is all done by the base class.
			IIdentity identity = new GenericIdentity(userName);
			login = new IonPrincipal(identity, roles);
			Thread.CurrentPrincipal = login as IonPrincipal;
		}

		#region Data Members

		private static readonly AuthenticationMode s_Mode = AuthenticationMode.Basic;
		private static readonly ILogger s_Logger = IonLogger.GetInstance();
		private static readonly object m_SvcLock = new object();
		private static IAccessControlService m_AccessCtrlSvc = null;
		private static IRtspServer m_RtspServerSvc = null;

		#endregion Data Members
	}
}
