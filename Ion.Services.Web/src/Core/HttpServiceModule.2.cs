/*
 * HTTP module that accepts every URI and reports every request as processed, doing no
 * pre-processing, disposal or logging work.
 */
using System;

namespace Ion.Services.Web.Core
{
	public class HttpServiceModule : HttpModuleBase
	{
		public HttpServiceModule()
		{
		}

		public override void Dispose()
		{
		}

		public override bool CanHandle(Uri uri)
		{
			return true;
		}

		public override void PreProcessRequest(Ion.Framework.Http.IHttpRequest request)
		{
		}

		public override bool Process(Ion.Framework.Http.IHttpRequest request, Ion.Framework.Http.IHttpResponse response, Ion.Framework.Http.IHttpSession session)
		{
			// True for every request, without writing to the response.
			return true;
		}


		private void InternalLogRequest(string message)
		{
		}

		private void InternalLogRequest(string message, bool fullFormat)
		{
		}
	}
}
