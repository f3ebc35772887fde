/*
 * HTTP module whose request handlers accept every URI and report every request, authenticated or
 * not, as handled. Its lookup, resource-list, description and payload translation helpers each
 * return null, and its error-code adjustment returns 0. A static semaphore with two slots is
 * shared by all instances. Start, Dispose, caching, parsing and logging methods return without
 * doing anything.
 */
using System;

namespace Ion.Services.Web.Core
{
	public partial class HttpPSIAServiceModule : HttpModuleBase
	{
		/// <summary>
		/// Static, so one semaphore is shared by every instance; it starts with two free slots and
		/// its maximum is also two, so at most two holders at a time.
		/// </summary>
		private static readonly System.Threading.Semaphore s_RequestSemaphore = new System.Threading.Semaphore(2, 2);

		public HttpPSIAServiceModule(bool CacheOnStart, OnCacheRequest OnCache)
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
			// True for any URI, so this module claims every request it is offered.
			return true;
		}

		public override bool Process(Framework.Http.IHttpRequest request, Framework.Http.IHttpResponse response, Framework.Http.IHttpSession session)
		{
			return true;
		}

		public override bool ProcessNotAuthenticated(Framework.Http.IHttpRequest request, Framework.Http.IHttpResponse response, Framework.Http.IHttpSession session)
		{
			// Also true, so requests that failed authentication get the same result as
			// authenticated ones get from Process.
			return true;
		}

		private void CacheRequest()
		{
		}

		private HttpRequestCache GetHttpRequestCache(string requestUri, string requestMethod)
		{
			// Null for every URI and method pair, so no cached request is found.
			return null;
		}

		private string GenerateResourceList(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			// Resource lists, descriptions and not-authorized status bodies all come back as null
			// strings.
			return null;
		}

		private void CompleteGenerateResourceList(System.Xml.XmlWriter xmlWriter, HttpPSIAMappingComponent root, bool recursive)
		{

		}


		private string GenerateResourceDescription(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			return null;
		}
		private string GenerateNotAuthorizedResponseStatus(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			return null;
		}
		private void TranslateUri(HttpContext context, HttpPSIAMappingParsingResult result)
		{

		}
		private string BuildAlertQuery(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			return null;
		}
		private void ParseIncomingPayload(HttpContext context, HttpPSIAMappingParsingResult result)
		{

		}
		private void GetHttpMappingAttribute(HttpPSIAMappingParsingResult result)
		{
		}
		private void CompleteGetHttpMappingAttribute(HttpPSIAMappingParsingResult result, HttpPSIAMappingComponent httpMappingComponent, string fullName)
		{
		}
		private string TranslateIncomingGetUri(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			// Incoming GET and PUT translations both yield null regardless of context or mapping
			// result.
			return null;
		}
		private string TranslateIncomingPutMessage(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			return null;
		}
		private string TranslateResultPayload(HttpContext context, string payload, HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			// The payload argument is not passed through; null is returned whatever it contains.
			return null;
		}


		private string TranslateResultPayloadAfterGetOperation(string payload, HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			return null;
		}
		private void CompleteTranslateResultPayloadAfterGetOperation(System.Xml.XmlWriter xmlWriter, HttpPSIAMappingComponent rootMappingComponent, int id, System.Collections.Generic.SortedDictionary<string, string> payloadIndex, System.Collections.Generic.Dictionary<string, string> payloadIndex1, System.Collections.Generic.Dictionary<string, string> payloadIndex2, System.Collections.Generic.Dictionary<string, string> payloadIndex3, bool includeCapabilities)
		{

		}


		private void CompleteTranslateResultListPayloadAfterGetOperation(System.Xml.XmlWriter xmlWriter, HttpPSIAMappingComponent rootMappingComponent, System.Collections.Generic.SortedDictionary<string, string> payloadIndex, bool includeCapabilities)
		{

		}
		private void WriteCapabilities(System.Xml.XmlWriter xmlWriter, HttpPSIAMappingAttribute attribute)
		{

		}


		private string TranslateResultPayloadAfterPostOperation(HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			return null;
		}
		private string TranslateResultPayloadAfterPutOperation(HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			return null;
		}


		private int AdjustErrorCodeAfterPutOperation(System.Collections.Generic.IEnumerator<HttpComponent> httpComponentList)
		{
			// The enumerator is not advanced; 0 is returned for any component list, including an
			// empty one.
			return 0;
		}
		private string TranslateResultPayloadAfterOperation(HttpContext context, string payload, HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			return null;
		}
		private string ApplyTranslationRulesForGetValue(string compName, string attName, string ionAttName, string value)
		{
			// Null is returned for every name and value, for both get and set translation rules.
			return null;
		}
		private string ApplyTranslationRulesForSetValue(string name, string value)
		{
			return null;
		}
		private void ApplyTranslationRulesAfterSetValue(HttpAttribute httpAttribute)
		{

		}
		private void ParseHttpComponentAttribute()
		{

		}
		private HttpPSIAMappingComponent GetResourceMappingComponent(HttpPSIAMappingParsingResult result)
		{
			// Mapping component and attribute lookups return null for any result or name.
			return null;
		}
		private HttpPSIAMappingAttribute GetResourceMappingComponentAttribute(string name)
		{
			return null;
		}
		private void InternalLogRequest(string message)
		{

		}

		/// <summary>
		/// Neither overload writes anything, whether fullFormat is true or false.
		/// </summary>
		private void InternalLogRequest(string message, bool fullFormat)
		{

		}
	}
}
