/*
 * An HTTP module that claims every URI and reports every request as handled, with empty Start,
 * Dispose and PreProcessRequest methods. The SoapEnvelope and SoapHeader properties return null.
 * All instances share static state: two string builders, a single-slot semaphore, a counter
 * starting at zero and a last-request time starting at DateTime.MinValue.
 */
#pragma warning disable 1591

using Ion.Framework.Http;
using Ion.Services.Web.OnVif;
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Ion.Services.Web.Core
{
	public class HttpOnVifServiceModule : HttpModuleBase
	{
		private static readonly StringBuilder s_SoapEnvelope = new StringBuilder();
		private static readonly StringBuilder s_SoapHeaderAction = new StringBuilder();
		/// <summary>
		/// One initial slot and one maximum slot make this a mutual-exclusion lock for the whole
		/// process.
		/// </summary>
		private static readonly Semaphore s_RequestSemaphore = new Semaphore(1, 1);
		private static int s_ConsecutiveGetNetworkInterfaces = 0;
		private static DateTime s_ConsecutiveGetNetworkInterfacesLastRequest = DateTime.MinValue;

		public HttpOnVifServiceModule()
		{
		}

		public override void Start()
		{
		}

		public override void Dispose()
		{
		}

		public override bool CanHandle(Uri uri)
		{
			return true;
		}

		public override void PreProcessRequest(IHttpRequest request)
		{
		}

		public static string SoapEnvelope
		{
			get { return null; }
		}

		public static string SoapHeader
		{
			get { return null; }
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			return true;
		}

		private OnVifBase TranslateUri(HttpContext context, out string cachedResponse)
		{
			cachedResponse = null;
			return null;
		}

		private OnVifBase GetObjectFromBody(HttpContext context, Stream envelope, out string cachedResponse)
		{
			cachedResponse = null;
			return null;
		}
	}
}
