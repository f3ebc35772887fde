/*
 * An HTTP module that claims every URI and reports every request as handled: CanHandle and Process
 * both return true, while PreProcessRequest and Dispose do nothing. Its private helpers for URI
 * translation, payload translation, mapping-attribute lookup, clip info and request logging either
 * have empty bodies or return null. A static semaphore is shared by all instances of the class.
 */
#pragma warning disable 1591

using Ion.Framework;
using Ion.Framework.Http;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ion.Services.Web.Core
{
	public class HttpLantedorServiceModule : HttpModuleBase
	{
		/// <summary>
		/// Created with ten initial and ten maximum slots, so up to ten callers can hold it at
		/// once. Because the field is static, that count is shared by every instance in the
		/// process.
		/// </summary>
		private static readonly Semaphore s_RequestSemaphore = new Semaphore(10, 10);

		public HttpLantedorServiceModule()
		{
		}

		public override void Dispose()
		{
		}

		public override void PreProcessRequest(IHttpRequest request)
		{
		}

		/// <summary>
		/// Returns true for any URI, whatever its path or scheme.
		/// </summary>
		public override bool CanHandle(Uri uri)
		{
			return true;
		}

		/// <summary>
		/// Returning true marks the request as handled. Under the base class contract, later
		/// modules and the default request handler then never see it.
		/// </summary>
		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			return true;
		}

		private void OmnicastWatchdog()
		{
		}

		private void TranslateUri(HttpContext context, HttpLantedorMappingParsingResult result)
		{
		}

		private List<IArchiveEntry> InternalClipInfo(HttpContext context, SequenceSearchSession session)
		{
			return null;
		}

		private void GetHttpMappingAttribute(HttpLantedorMappingParsingResult result, string fullName)
		{
		}

		private void CompleteGetHttpMappingAttribute(HttpLantedorMappingParsingResult result, HttpLantedorMappingComponent httpMappingComponent, string fullName, List<string> indexes)
		{
		}

		private string TranslateIncomingGetUri(HttpContext context, HttpLantedorMappingParsingResult result)
		{
			return null;
		}

		private string TranslateIncomingPostMessage(HttpContext context, HttpLantedorMappingParsingResult result)
		{
			return null;
		}

		private string TranslateResultPayload(HttpContext context, string payload, HttpLantedorMappingParsingResult result, HttpRequestArgs args)
		{
			return null;
		}

		private string TranslateResultPayloadAfterGetOperation(string payload, HttpLantedorMappingParsingResult result, HttpRequestArgs args)
		{
			return null;
		}

		private string TranslateResultPayloadAfterPostOperation(HttpLantedorMappingParsingResult result, HttpRequestArgs args)
		{
			return null;
		}

		private string TranslateResultPayloadAfterOperation(HttpContext context, string payload, HttpLantedorMappingParsingResult result, HttpRequestArgs args)
		{
			return null;
		}

		private void ApplyTranslationRulesForGetValue(HttpAttribute httpAttribute)
		{
		}

		private string ApplyTranslationRulesForSetValue(string[] names, string value)
		{
			return null;
		}

		private void ApplyTranslationRulesAfterSetValue(HttpAttribute httpAttribute)
		{
		}

		private void SortAttributesName(List<HttpAttribute> listAttributes, HttpLantedorMappingParsingResult result, IEnumerator<HttpComponent> listHttpComponents)
		{
		}

		private void ParseHttpComponentAttribute()
		{
		}

		private void InternalLogRequest(string message)
		{
		}

		private void InternalLogRequest(string message, bool fullFormat)
		{
		}
	}
}
