/*
 * An authentication module whose Name, Authenticate and CreateResponse all return null, and
 * Authenticate also sets its options to null. Its private callbacks work the same way:
 * OnAuthenticationRequired returns true for any request, and OnAuthenticate returns null with a
 * null login.
 */
#pragma warning disable
using Ion.Framework.Http;
using Ion.Framework.Http.Authentication;
using Ion.Framework.Logging;

namespace Ion.Services.Web.Core
{
	public class OnVifAuthenticationModule : AuthModule
	{
		private static readonly IonLogger s_Logger = IonLogger.GetInstance();

		public override string Name
		{
			get { return null; }
		}

		public override object Authenticate(string clientAddr, string authenticationHeader, string realm, string httpVerb, out object[] options)
		{
			options = null;
			return null;
		}

		public override string CreateResponse(string realm, params object[] options)
		{
			return null;
		}

		private static bool OnAuthenticationRequired(IHttpRequest request)
		{
			return true;
		}

		private static object OnAuthenticate(IHttpRequest request, ref string password, out object login)
		{
			login = null;
			return null;
		}
	}
}
