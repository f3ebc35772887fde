/*
 * Static callbacks for basic authentication: every request is reported as needing authentication,
 * and any credentials yield a new login object.
 */
using Ion.Framework.Http.Authentication;
using Ion.Framework.Http;
using Ion.Framework.Logging;

namespace Ion.Services.Web.Core
{
	public partial class AltetixBasicAuthenticationModule : BasicAuthentication
	{
		static AltetixBasicAuthenticationModule()
		{
			// Runs once per type, before any static member is first used.
			s_Logger = IonLogger.GetInstance();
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
