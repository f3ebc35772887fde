/*
 * Static callbacks for digest authentication: every request needs authentication, any user name
 * yields a new login object, and the identity lookup gives no credential.
 */
using Ion.Framework.Http.Authentication;
using Ion.Framework.Http;
using Ion.Framework.Logging;

namespace Ion.Services.Web.Core
{
	public partial class AltetixDigestAuthenticationModule : DigestAuthentication
	{
		static AltetixDigestAuthenticationModule()
		{
			s_Logger = IonLogger.GetInstance();
		}

		public static System.Net.NetworkCredential OnAuthenticate(System.Security.Principal.IIdentity identity)
		{
			// Null for every identity, so no NetworkCredential is produced.
			return null;
		}

		private static bool OnAuthenticationRequired(IHttpRequest request)
		{
			return true;
		}

		private static void OnAuthenticate(string clientAddr, string realm, string userName, ref string password, out object login)
		{
			login = new object();
		}
	}
}
