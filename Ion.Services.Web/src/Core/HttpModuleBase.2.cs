#pragma warning disable
using HttpServer.HttpModules;
using Ion.Framework.Http;

namespace Ion.Services.Web.Core
{
	/// <summary>
	/// (IMPLEMENTATION) Class declaration for an HTTP module.
	/// </summary>
	public class HttpModuleBase : HttpModule
	{
		/// <summary>
        /// (IMPLEMENTATION) Must be overridden by any derived class.
		/// Process incoming http request.
		/// </summary>
		/// <param name="request">Incoming request</param>
		/// <param name="response">Response to be sent back</param>
		/// <param name="session">Session</param>
		/// <returns>
		/// True if the request has been handled.
		/// False will continue processing in the next module, finally ending up in the default request handler.
		/// </returns>
		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
            // Returning true marks every request as handled, so no later module or default handler
            // sees it.
            return true;
		}
	}
}
