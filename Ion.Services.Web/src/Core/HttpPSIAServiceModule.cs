/*
 * Translates HTTP requests whose path starts with a psia segment into requests for internal .ion
 * services, then turns the service output back into namespaced XML. The constructor loads a
 * component/attribute mapping tree from an embedded XML resource. Start or the first matching
 * CanHandle call fetches the internal web server service and sends one internal warm-up GET.
 * Process runs each request through TranslateUri (which may rewrite the request URI and body),
 * dispatch to an HttpService, TranslateResultPayload and sending by response format. Successful
 * GET results are kept in a short-lived cache keyed by path and query, and any PUT, POST or DELETE
 * empties it. A static two-slot semaphore limits how many requests translate and dispatch at once.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Globalization;
using Ion.Framework;
using Ion.Framework.Core;

using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Media;

namespace Ion.Services.Web.Core
{
	/// <summary>
	/// Per-instance state (mapping tree, request cache, trace writer, lazily fetched web server
	/// service) lives in fields, while the request semaphore is static and shared by every instance
	/// of the module.
	/// </summary>
	public class HttpPSIAServiceModule : HttpModuleBase
	{
		#region Public Inner Classes

		/// <summary>
		/// Called by CanHandle just before the warm-up request, when a psia URI arrives and the web
		/// server service has not yet been fetched.
		/// </summary>
		public delegate void OnCacheRequest();

		#endregion


		#region Public Construction and Finalization

		/// <summary>
		/// CacheOnStart chooses whether Start or the first matching CanHandle call sends the
		/// warm-up request. OnCache is invoked only on the CanHandle path.
		/// </summary>
		public HttpPSIAServiceModule(bool CacheOnStart, OnCacheRequest OnCache)
		{
			m_Name = "PSIA";
			m_Logger = IonLogger.GetInstance();
			// This is a direct cast, so construction throws InvalidCastException if the logger
			// instance does not implement the user access interface.
			m_UALogger = (Ion.Framework.Logging.IUserAccessLogger)m_Logger;
			// Fills m_Components and m_PSIAComponents. Every later lookup of a request path
			// depends on this tree, so it must be built before any request arrives.
			ParseHttpComponentAttribute();

			m_CacheOnStart = CacheOnStart;
			m_OnCacheRequest = OnCache;

			// Validate and create, if necessary, the user defined logger for the reports.
			IonLogger.GetInstance().CreateUserDefinedLogger(c_LoggerName, false);
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// With CacheOnStart set, the service is fetched and the warm-up request is sent under
		/// m_lockObject before the base start. A later CanHandle then finds the service already set
		/// and skips its own warm-up.
		/// </summary>
		public override void Start()
		{
			if (m_CacheOnStart)
			{
				lock (m_lockObject)
				{
					// Checking inside the lock means only one caller fetches the service and sends
					// the warm-up request, even when Start and CanHandle race.
					if (m_InternalWebServerService == null)
					{
						m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService("WebServerService");
						CacheRequest();
					}
				}
			}

			base.Start();
		}

		/// <summary>
		/// Closes the trace file after base disposal. Setting m_Writer to null lets
		/// InternalLogRequest open it again, overwriting it, if logging happens afterwards.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			if (m_Writer != null)
			{
				m_Writer.Close();
				m_Writer.Dispose();
				m_Writer = null;
			}
		}

		/// <summary>
		/// Accepts a URI only while started and only when its path has at least two non-empty
		/// segments, the first equal to psia in any case. For example, /PSIA/System/Video splits
		/// into [PSIA, System, Video] and is accepted, while /psia alone is rejected.
		/// </summary>
		public override bool CanHandle(Uri uri)
		{
			if (!IsStarted)
			{
				return false;
			}

			string[] tokens = uri.AbsolutePath.Split(new Char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

			if (tokens.Length >= 2 && string.Compare(tokens[0], "psia", true) == 0)
			{
				// See if we have a notifier and it has been called already.
				lock (m_lockObject)
				{
					// The first accepted URI that finds no service fires the optional callback,
					// fetches the service and sends the warm-up request. Later calls skip this
					// block once the field is set.
					if (m_InternalWebServerService == null )
					{
						if (m_OnCacheRequest != null)
						{
							m_OnCacheRequest();
						}

						m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService("WebServerService");
						CacheRequest();
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Handles one request end to end. Translation and dispatch run inside try, and each
		/// exception type becomes an args.ErrorCode and a status instead of propagating. The
		/// finally block then applies the cache, translates the payload, saves parameters, sends
		/// the response, returns args to the pool and fires call-complete handlers. The method
		/// returns true once that block completes.
		/// </summary>
		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string payload = string.Empty;
			string serviceName = string.Empty;
			ListenerBindingInfo endPointListenerBindingInfo = null;
			string uri = string.Empty;
			HttpRequestCache httpRequestCache = null;
			HttpContext context = null;
			HttpRequestArgs args = null;
			bool argsCached = false;
			HttpService httpService = null;
			HttpPSIAMappingParsingResult mappingResult = new HttpPSIAMappingParsingResult();

			try
			{
				// The pooled args object is checked in again in finally, unless it was stored in a
				// cache entry; that entry keeps reading ResponseFormat and ErrorCode from it.
				args = WebServerService.HttpRequestArgsPool.Checkout();
				base.Process(request, response, session);
				// The two-slot static semaphore limits translation and dispatch to two requests at
				// a time across all instances. It is released at the start of finally, so response
				// translation and sending run outside the limit.
				s_RequestSemaphore.WaitOne();

				if (m_InternalWebServerService == null)
				{
					m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService("WebServerService");
				}

				// A missing listener_port header converts to 0. The binding info found here is
				// placed in the call context under tid, and TranslateIncomingGetUri and the GET
				// payload writers later read its BoardId from there.
				endPointListenerBindingInfo = m_InternalWebServerService.GetListenerBindingInfo(Convert.ToInt32(request.Headers["listener_port"]));
				if (endPointListenerBindingInfo != null)
				{
					endPointListenerBindingInfo.ModuleProvider = ListenerModuleProvider.Psia;
					// Used by the helpers to retrieve useful information.
					AltetixCallContext.GetInstance()["tid"] = endPointListenerBindingInfo;
					AltetixCallContext.GetInstance()["lep"] = request.Headers["local_endpoint"];
					AltetixCallContext.GetInstance()["rep"] = request.Headers["remote_addr"];
				}

				uri = request.Uri.ToString();
				// A fresh GET hit skips translation and dispatch, and finally substitutes the
				// cached payload. For PUT, POST and DELETE this call empties the whole cache and
				// returns null, so mutating requests are always processed.
				httpRequestCache = GetHttpRequestCache(uri, request.Method);
				if (httpRequestCache == null)
				{
					// Translate request to ioP  data model request.
					context = new HttpContext(request, response, session, endPointListenerBindingInfo);
					m_Logger.Log(TraceModule.Communication, TraceLevel.Debug, "ProcessRequest: {0} for board: {3} from module: {4} from client: {1} : {2}", uri, request.Headers["remote_addr"], request.Headers["remote_port"], endPointListenerBindingInfo?.BoardId, endPointListenerBindingInfo?.ModuleProvider);
					InternalLogRequest(string.Format("ProcessRequest: {0} for board: {3} from module: {4} from client: {1} : {2}" + "\r\n", uri, request.Headers["remote_addr"], request.Headers["remote_port"], endPointListenerBindingInfo?.BoardId, endPointListenerBindingInfo?.ModuleProvider));

					// Index, recursive index and description requests are answered from the
					// mapping tree alone, with no service call. These paths are also excluded from
					// payload translation and caching in finally.
					if (request.Uri.AbsolutePath.EndsWith("index") || request.Uri.AbsolutePath.EndsWith("indexr"))
					{
						// Handle the resource list request.
						args.ResponseFormat = ResponseFormat.textxml;
						payload = GenerateResourceList(context, mappingResult);
					}
					else if (request.Uri.AbsolutePath.EndsWith("description"))
					{
						// Handle the resource description request.
						args.ResponseFormat = ResponseFormat.textxml;
						payload = GenerateResourceDescription(context, mappingResult);
					}
					else
					{
						TranslateUri(context, mappingResult);

						// The last URI part must carry a .ion suffix. For example,
						// configuration.ion gives pos 10, and Remove(10, 4) leaves configuration.
						// If the suffix is absent, pos is -1 and Remove throws, which the general
						// handler turns into a 500.
						serviceName = (string)request.UriParts.GetValue(request.UriParts.Length - 1);
						int pos = serviceName.IndexOf(".ion");
						bool strictCheck = true;

						// CacheRequest sends exactly this header, so the internal warm-up request
						// is parsed without strict query checking.
						if (request.Headers["Internal"] != null && request.Headers["Internal"] == "WebServerService")
						{
							strictCheck = false;
						}

						if (!args.Parse(request, strictCheck))
						{
							throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
						}

						// A non-zero required API version rejects requests whose parsed version is
						// lower. The IonException handler then answers 200 with error code 4.
						if (HttpServicesManager.GetInstance().IonApiVersion > 0)
						{
							// ioP Api has been requested (trough the HttpModule Dispatcher object).
							if (args.IonVersion < HttpServicesManager.GetInstance().IonApiVersion)
							{
								throw new IonException("E_VERSION_NOTCOMPATIBLE", 402);
							}
						}

						httpService = HttpServicesManager.GetInstance().GetHttpService(serviceName.Remove(pos, 4));
						if (httpService == null)
						{
							throw new IonException("E_SERVICE_NOT_FOUND", 100, serviceName);
						}

						// Because of the Hold http mechanism the cache expiration date can be far away in the future. So for outdated
						// cached request we process it.
						httpRequestCache = GetHttpRequestCache(uri, request.Method);
						// A concurrent GET for the same URI may have stored an entry since the
						// first lookup. In that case the payload stays empty here and finally
						// sends the cached payload instead.
						if (httpRequestCache == null)
						{
							payload = httpService.ProcessRequest(context, args);
						}

						response.Status = System.Net.HttpStatusCode.OK;
					}
				}
				else
				{
					response.Status = System.Net.HttpStatusCode.OK;
				}
			}
			catch (SecurityException)
			{
				// Security, board-unavailable and IonException failures still answer 200 with an
				// empty payload, and only args.ErrorCode differs. NotSupportedException gives 403
				// and any other exception gives 500.
				payload = string.Empty;
				args.ErrorCode = 3;

				response.Status = System.Net.HttpStatusCode.OK;
			}
			catch (CpuUnavailableException)
			{
				payload = string.Empty;
				args.ErrorCode = 3;

				response.Status = System.Net.HttpStatusCode.OK;

				// Perform some logging to track the severity of the problem.
				m_Logger.Log(TraceModule.Communication, TraceLevel.Debug, "Http call : {0} failed, because the target board has been marked not alive.", request.Uri);
			}
			catch (IonException)
			{
				payload = string.Empty;
				args.ErrorCode = 4;

				response.Status = System.Net.HttpStatusCode.OK;
			}
			catch (NotSupportedException)
			{
				args.ErrorCode = 1;
				payload = string.Empty;

				// TranslateUri throws this for POST and DELETE, and ParseIncomingPayload throws it
				// for a PUT whose body was not read. Those requests therefore end as 403
				// Forbidden.
				response.Status = System.Net.HttpStatusCode.Forbidden;
			}
			catch (Exception)
			{
				args.ErrorCode = 3;
				payload = string.Empty;
				
				response.Status = System.Net.HttpStatusCode.InternalServerError;
			}
			finally
			{
				// Released first so a failure later in finally cannot hold a slot.
				s_RequestSemaphore.Release();

				// If the response is desired to send as multipart/x-mixed format the reponse content type should be sent here
				// before send any content.
				if (request.Method == "PUT" || request.Method == "POST" || request.Method == "DELETE")
				{
					// Dispatches on result.Method. A PUT gets a ResponseStatus document and POST
					// or DELETE get an empty string. After an early failure, result.Method may
					// still be unset, which also yields an empty string.
					payload = TranslateResultPayload(context, payload, mappingResult, args);
				}
				else if (request.Method == "GET")
				{
					// On a cache hit, the cached payload replaces this request's payload, and the
					// format and error code are copied from the args stored with the entry.
					if (httpRequestCache != null)
					{
						Console.WriteLine("Use cached request: " + uri);

						payload = httpRequestCache.Payload;
						args.ResponseFormat = httpRequestCache.RequestArgs.ResponseFormat;
						args.ErrorCode = httpRequestCache.RequestArgs.ErrorCode;
					}
					else if (response.Status == System.Net.HttpStatusCode.OK && !request.Uri.AbsolutePath.EndsWith("index") && !request.Uri.AbsolutePath.EndsWith("indexr") && !request.Uri.AbsolutePath.EndsWith("description") && !request.Uri.Query.EndsWith("sel=configuration") && !request.Uri.Query.Contains("sysinfo") && !request.Uri.AbsolutePath.EndsWith("picture") && !request.Uri.AbsolutePath.EndsWith("requestkeyframe") && !request.Uri.AbsolutePath.EndsWith("http"))
					{
						// Only GETs that succeeded and are outside the listed index, description,
						// configuration, sysinfo, picture, keyframe and http endpoints reach this
						// block. Those excluded endpoints send their payload untranslated and are
						// never cached.
						if (payload == null)
						{
							payload = string.Empty;
						}

						payload = TranslateResultPayload(context, payload, mappingResult, args);

						// First just add the payload to the different delay options.
						lock (m_HttpRequestCache)
						{
							httpRequestCache = new HttpRequestCache();
							Uri uriRequest = new Uri(uri);
							m_HttpRequestCache[uriRequest.PathAndQuery] = httpRequestCache;
							httpRequestCache.Payload = payload;
							httpRequestCache.RequestUri = uriRequest.PathAndQuery;
							// An entry is dropped by GetHttpRequestCache once it is more than 30
							// seconds past this Timeout, so it is served for about 60 seconds
							// after being stored.
							httpRequestCache.Timeout = DateTime.Now.AddSeconds(30);
							httpRequestCache.RequestArgs = args;
							// The args now belong to the cache entry, so it must not be returned
							// to the pool below, where another request could overwrite it.
							argsCached = true;
						}
					}
				}
				else
				{
					// Methods other than GET, PUT, POST and DELETE always get an empty payload.
					payload = string.Empty;
				}

				InternalLogRequest("Payload after processing", false);
				InternalLogRequest(string.Format("{0}\r\n", payload), false);

				if (AltetixCallContext.GetInstance()["tid"] != null)
				{
					AltetixCallContext.GetInstance().Remove("tid");
					AltetixCallContext.GetInstance().Remove("lep");
				}

				try
				{
					// Parameters are saved only for a successful mutating request that resolved a
					// service. For PUT, ErrorCode was already adjusted by
					// TranslateResultPayloadAfterPutOperation, so a result of 7 (reboot,
					// updatefirmware) or 6 (wrong version) skips the save.
					if (response.Status == System.Net.HttpStatusCode.OK && args.ErrorCode == 0)
					{
						if (request.Method == "PUT" || request.Method == "POST" || request.Method == "DELETE")
						{
							// Since the parsing process is sussesfull we can save the request in the service config file.
							if (httpService != null)
							{
								httpService.SaveParams(context, args);
							}
						}
					}

					// textxml sends the payload plus CRLF as the body. imagejpeg only sets the
					// content type here. The two compressed formats treat the payload as a file
					// path and write that file.
					if (args.ResponseFormat == ResponseFormat.textxml)
					{
						response.ContentType = "application/xml; charset=\"UTF-8\"";
						stringBuilder.Append(payload);
						stringBuilder.Append("\r\n");

						string strPayload = stringBuilder.ToString();
						if (!response.Sent)
						{
							response.Send(strPayload);
						}
					}

					else if (args.ResponseFormat == ResponseFormat.imagejpeg)
					{
						response.ContentType = "image/jpeg";
					}

					else if (args.ResponseFormat == ResponseFormat.compressedxml)
					{
						response.ContentType = "text/xml";
						response.AddHeader("Content-Encoding", "gzip");
						response.WriteFile(payload);
					}

					else if (args.ResponseFormat == ResponseFormat.compressedfile)
					{
						// The attachment name is the last part of the payload path; for example,
						// /data/out/report.tar gives filename=report.tar.
						FileInfo fileInfo = new FileInfo(payload);

						response.ContentType = "application/x-tar";
						response.AddHeader("Content-Disposition", "attachment; filename=" + fileInfo.Name);
						response.Status = System.Net.HttpStatusCode.OK;

						if (!string.IsNullOrEmpty(payload))
						{
							response.WriteFile(payload);
						}
					}
				}
				catch (Exception ex)
				{
					// Send failures are logged rather than rethrown, so args is still returned to
					// the pool and call-complete handlers still run.
					m_Logger.Log(TraceModule.Communication, "Error when sending response for: " + request.Uri?.ToString(), ex);
				}

				if (!argsCached)
				{
					WebServerService.HttpRequestArgsPool.Checkin(args);
				}

				if(endPointListenerBindingInfo != null)
				{
					// Each handler is invoked once and then detached, so handlers added for this
					// call do not fire again on a later request that uses the same binding info
					// object.
					if (endPointListenerBindingInfo.CallComplete != null)
					{
						endPointListenerBindingInfo.CallComplete();

						foreach (CallCompleteDelegate eh in endPointListenerBindingInfo.CallComplete.GetInvocationList())
						{
							endPointListenerBindingInfo.CallComplete = endPointListenerBindingInfo.CallComplete - eh;
						}
					}
				}
			}

			m_Logger.Log(TraceModule.Communication, TraceLevel.Debug, "Terminating Request:" + serviceName);
			return true;
		}

		/// <summary>
		/// Skips the semaphore and the cache. A GET returns inside try, yet finally still runs, so
		/// a CRLF-only body is sent if the pooled args carry textxml format. Other methods get a
		/// ResponseStatus document with status 401.
		/// </summary>
		public override bool ProcessNotAuthenticated(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string payload = string.Empty;

			HttpContext context = null;
			HttpRequestArgs args = null;
			HttpPSIAMappingParsingResult mappingResult = new HttpPSIAMappingParsingResult();

			try
			{
				args = WebServerService.HttpRequestArgsPool.Checkout();

				if (m_InternalWebServerService == null)
				{
					m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService("WebServerService");
				}
				
				// Only tid is set in the call context here, not the endpoint addresses, and it is
				// not removed afterwards.
				ListenerBindingInfo endPointListenerBindingInfo = m_InternalWebServerService.GetListenerBindingInfo(Convert.ToInt32(request.Headers["listener_port"]));
				if (endPointListenerBindingInfo != null)
				{
					// Used by the helpers to retrieve useful information.
					AltetixCallContext.GetInstance()["tid"] = endPointListenerBindingInfo;
				}

				// Translate request to ioP  data model request.
				context = new HttpContext(request, response, session, endPointListenerBindingInfo);

				if (request.Method == "GET")
                {
					return true;
                }

				payload = GenerateNotAuthorizedResponseStatus(context, mappingResult);
				response.Status = System.Net.HttpStatusCode.Unauthorized;
			}
			catch (Exception)
			{
				args.ErrorCode = 3;
				payload = string.Empty;

				response.Status = System.Net.HttpStatusCode.InternalServerError;
			}
			finally
			{
				if (args.ResponseFormat == ResponseFormat.textxml)
				{
					response.ContentType = "application/xml; charset=\"UTF-8\"";

					stringBuilder.Append(payload);
					stringBuilder.Append("\r\n");

					string strPayload = stringBuilder.ToString();
					if (!response.Sent)
					{
						response.Send(strPayload);
					}
				}

				WebServerService.HttpRequestArgsPool.Checkin(args);
			}

			return true;
		}
		#endregion


		#region Private Methods

		/// <summary>
		/// Builds a raw HTTP/1.1 GET for the video input channels resource and hands it to the web
		/// server service. The Internal header is the one Process checks to relax strict query
		/// parsing.
		/// </summary>
		private void CacheRequest()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.Append("GET /PSIA/System/Video/inputs/channels HTTP/1.1\r\n");
			stringBuilder.Append("Host: 127.0.0.1\r\n");
			stringBuilder.Append("Connection: Close\r\n");
			stringBuilder.Append("Internal: WebServerService\r\n");
			stringBuilder.Append("\r\n");
			if (m_InternalWebServerService != null)
			{
				m_InternalWebServerService.ExecuteInternalHttpRequest(stringBuilder.ToString(), null);
			}
		}

		/// <summary>
		/// Entries are keyed by path and query, so requests that differ only in host or port share
		/// an entry. For GET, a stale entry is removed and treated as a miss. For PUT, POST and
		/// DELETE the whole cache is emptied and null is returned.
		/// </summary>
		private HttpRequestCache GetHttpRequestCache(string requestUri, string requestMethod)
		{
			HttpRequestCache httpRequestCache = null;

			Uri uri = new Uri(requestUri);
			lock (m_HttpRequestCache)
			{
				if (requestMethod == "GET")
				{
					if (m_HttpRequestCache.ContainsKey(uri.PathAndQuery))
					{
						httpRequestCache = m_HttpRequestCache[uri.PathAndQuery];
						// Worked example: an entry stored at 10:00:00 has Timeout 10:00:30. At
						// 10:01:00 the difference is 30, which is not over 30, so it is served. At
						// 10:01:01 it is removed.
						if (DateTime.Now.Subtract(httpRequestCache.Timeout).TotalSeconds > 30)
						{
							m_HttpRequestCache.Remove(uri.PathAndQuery);
							httpRequestCache = null;
						}
					}
				}
				else if (requestMethod == "PUT" || requestMethod == "POST" || requestMethod == "DELETE")
				{
					m_HttpRequestCache.Clear();
				}
			}

			return httpRequestCache;
		}

		/// <summary>
		/// The path becomes a dotted, lower-case key; for example, /PSIA/System/index gives
		/// psia.system.index. The trailing index token is neither a child nor a number, so the walk
		/// stops on the system component, whose children are listed. An unknown first token yields
		/// null, and the listing then throws, which ends in a 500.
		/// </summary>
		private string GenerateResourceList(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			result.Method = "GET";
			result.Request = context.Request.Uri.AbsolutePath.Remove(0, 1).ToLower().Replace('/', '.');
			result.ComponentAttributeTokens = new List<String>(context.Request.Uri.AbsolutePath.Split(new Char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));

			MemoryStream memoryStream = new MemoryStream();
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = new UTF8Encoding(false);
			xmlWriterSettings.ConformanceLevel = ConformanceLevel.Document;
			xmlWriterSettings.Indent = true;

			using (XmlCustomWriter xmlWriter = new XmlCustomWriter(memoryStream, xmlWriterSettings))
			{
				xmlWriter.SuppressEmptyNode = true;
				xmlWriter.WriteStartDocument();
				xmlWriter.WriteStartElement("ResourceList", c_Namespace);
				xmlWriter.WriteAttributeString("version", c_Version);

				HttpPSIAMappingComponent httpMappingComponent = GetResourceMappingComponent(result);
				if (result.Request.EndsWith("index"))
				{
					CompleteGenerateResourceList(xmlWriter, httpMappingComponent, false);
				}
				else if (result.Request.EndsWith("indexr"))
				{
					CompleteGenerateResourceList(xmlWriter, httpMappingComponent, true);
				}

				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument();
			}

			// The string is read after the using block because disposing the writer flushes any
			// buffered XML into memoryStream.
			return Encoding.UTF8.GetString(memoryStream.ToArray());
		}

		/// <summary>
		/// Writes one Resource element per child. With recursive set, every child gets a nested
		/// ResourceList, written even when that child has no children, and the whole subtree is
		/// walked depth-first.
		/// </summary>
		private void CompleteGenerateResourceList(XmlWriter xmlWriter, HttpPSIAMappingComponent root, bool recursive)
		{
			foreach (HttpPSIAMappingComponent mappingComponent in root.Components.Values)
			{
				xmlWriter.WriteStartElement("Resource", c_Namespace);
				xmlWriter.WriteAttributeString("version", c_Version);

				xmlWriter.WriteElementString("name", mappingComponent.XmlName);
				xmlWriter.WriteElementString("version", c_Version);
				if (mappingComponent.MappingComponentType == PSIAMappingComponentType.service)
				{
					xmlWriter.WriteElementString("type", "service");
				}
				else
				{
					xmlWriter.WriteElementString("type", "resource");
				}

				if (recursive)
				{
					xmlWriter.WriteStartElement("ResourceList", c_Namespace);
					xmlWriter.WriteAttributeString("version", c_Version);
					CompleteGenerateResourceList(xmlWriter, mappingComponent, recursive);
					xmlWriter.WriteEndElement();
				}

				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Resolves the component the same way as the resource list. It writes its name and type,
		/// followed by a fixed get/put/post/delete skeleton whose fields are all empty.
		/// </summary>
		private string GenerateResourceDescription(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			result.Method = "GET";
			result.Request = context.Request.Uri.AbsolutePath.Remove(0, 1).ToLower().Replace('/', '.');
			result.ComponentAttributeTokens = new List<String>(context.Request.Uri.AbsolutePath.Split(new Char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));

			MemoryStream memoryStream = new MemoryStream();
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = new UTF8Encoding(false);
			xmlWriterSettings.ConformanceLevel = ConformanceLevel.Document;
			xmlWriterSettings.Indent = true;

			using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings))
			{
				xmlWriter.WriteStartDocument();
				xmlWriter.WriteStartElement("ResourceDescription", c_Namespace);
				xmlWriter.WriteAttributeString("version", c_Version);
				HttpPSIAMappingComponent httpMappingComponent = GetResourceMappingComponent(result);

				// Now write the name
				xmlWriter.WriteElementString("name", httpMappingComponent.XmlName);
				xmlWriter.WriteElementString("version", c_Version);
				if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.service)
				{
					xmlWriter.WriteElementString("type", "service");
				}
				else
				{
					xmlWriter.WriteElementString("type", "resource");
				}

				xmlWriter.WriteStartElement("get");
				xmlWriter.WriteElementString("QueryStringParameterList", "");
				xmlWriter.WriteElementString("inboundData", "");
				xmlWriter.WriteElementString("returnResult", "");
				xmlWriter.WriteElementString("function", "");
				xmlWriter.WriteElementString("notes", "");
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("put");
				xmlWriter.WriteElementString("QueryStringParameterList", "");
				xmlWriter.WriteElementString("inboundData", "");
				xmlWriter.WriteElementString("returnResult", "");
				xmlWriter.WriteElementString("function", "");
				xmlWriter.WriteElementString("notes", "");
				xmlWriter.WriteEndElement();
				
				xmlWriter.WriteStartElement("post");
				xmlWriter.WriteElementString("QueryStringParameterList", "");
				xmlWriter.WriteElementString("inboundData", "");
				xmlWriter.WriteElementString("returnResult", "");
				xmlWriter.WriteElementString("function", "");
				xmlWriter.WriteElementString("notes", "");
				xmlWriter.WriteEndElement();

				xmlWriter.WriteStartElement("delete");
				xmlWriter.WriteElementString("QueryStringParameterList", "");
				xmlWriter.WriteElementString("inboundData", "");
				xmlWriter.WriteElementString("returnResult", "");
				xmlWriter.WriteElementString("function", "");
				xmlWriter.WriteElementString("notes", "");
				xmlWriter.WriteEndElement();

				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument();
			}

			return Encoding.UTF8.GetString(memoryStream.ToArray());
		}

		/// <summary>
		/// Produces a ResponseStatus document with statusCode 0, an empty statusString and the
		/// request's absolute path as requestURL.
		/// </summary>
		private string GenerateNotAuthorizedResponseStatus(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			MemoryStream memoryStream = new MemoryStream();
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = new UTF8Encoding(false);
			xmlWriterSettings.ConformanceLevel = ConformanceLevel.Document;
			xmlWriterSettings.Indent = true;

			using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings))
			{
				xmlWriter.WriteStartDocument();
				xmlWriter.WriteStartElement("ResponseStatus", c_Namespace);
				xmlWriter.WriteAttributeString("version", c_Version);
				xmlWriter.WriteElementString("requestURL", context.Request.Uri.AbsolutePath);
				xmlWriter.WriteElementString("statusCode", "0");
				xmlWriter.WriteElementString("statusString", "");

				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument();
			}

			// Finished.
			return Encoding.UTF8.GetString(memoryStream.ToArray());
		}

		/// <summary>
		/// Fills result and rewrites the request so it targets an .ion service. GET chooses the
		/// target by the component type. PUT either builds an action query or replaces the body
		/// with a setparams document. POST and DELETE throw after recording the method. The new URI
		/// uses the remote_addr and remote_port headers as host and port.
		/// </summary>
		private void TranslateUri(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			UriBuilder uriBuilder = new UriBuilder();

			uriBuilder.Host = context.Request.Headers["remote_addr"];
			uriBuilder.Port = Convert.ToInt32(context.Request.Headers["remote_port"]);

			StringBuilder stringBuilder = new StringBuilder();
			String[] tokens = context.Request.Uri.AbsolutePath.Split(new Char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (context.Request.Method == "GET")
			{
				result.Method = "GET";
				result.Request = context.Request.Uri.AbsolutePath.Remove(0, 1).ToLower().Replace('/', '.');
				// This call also sets PrimaryId and SecondaryId from numeric path segments, so it
				// must run before PrimaryId is read below. An unknown path yields null, and
				// reading its type then throws, which ends in a 500.
				HttpPSIAMappingComponent httpMappingComponent = GetResourceMappingComponent(result);
				result.ComponentAttributeTokens = new List<String>(tokens);

				if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.action)
				{
					if (result.PrimaryId > 0)
					{
						// GenerateName fills the id into the component's query template. With no
						// id, the template is used as it stands.
						uriBuilder.Query = PSIAProtocolHelper.GenerateName(httpMappingComponent.Query, result.PrimaryId);
					}
					else
					{
						uriBuilder.Query = httpMappingComponent.Query;
					}

					uriBuilder.Path = "/services/" + httpMappingComponent.IonService;
				}
				else if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.alert)
				{
					// BuildAlertQuery also attaches an event dispatcher to the context and
					// overwrites result.Request.
					uriBuilder.Query = BuildAlertQuery(context, result);
					uriBuilder.Path = "/services/system.ion";
				}
				else if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.selection)
				{
					// Resolves PrimaryId, capabilities and attributes from the path tokens, but
					// the query sent is still the component's own template.
					GetHttpMappingAttribute(result);

					string query = httpMappingComponent.Query;
					if (result.PrimaryId > 0)
					{
						query = PSIAProtocolHelper.GenerateName(httpMappingComponent.Query, result.PrimaryId);
					}
					uriBuilder.Query = query;
					uriBuilder.Path = "/services/" + httpMappingComponent.IonService;
				}
				else
				{
					GetHttpMappingAttribute(result);
					// Worked example: resolved names a and b become a,b, and the query is
					// sel=paramlist&format=text&params=a,b. If nothing resolves, the query stays
					// unset and only the path is changed.
					stringBuilder.Append(TranslateIncomingGetUri(context, result));

					if (stringBuilder.Length > 0)
					{
						uriBuilder.Query = "sel=paramlist&format=text&params=" + stringBuilder.ToString();
					}

					uriBuilder.Path = "/services/configuration.ion";
				}

				InternalLogRequest(string.Format("Request after translation: {0}", uriBuilder.Uri), false);
			}
			else if (context.Request.Method == "PUT")
			{
				result.Method = "PUT";
				result.Request = context.Request.Uri.AbsolutePath.Remove(0, 1).ToLower().Replace('/', '.');
				HttpPSIAMappingComponent httpMappingComponent = GetResourceMappingComponent(result);
				result.ComponentAttributeTokens = new List<String>(tokens);

				if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.action)
				{
                    uriBuilder.Path = "/services/" + httpMappingComponent.IonService;
                    StringBuilder query = new StringBuilder();
                    if (result.PrimaryId > 0)
                    {
                        query.Append(PSIAProtocolHelper.GenerateName(httpMappingComponent.Query, result.PrimaryId));
                    }
                    else
                    {
                        query.Append(httpMappingComponent.Query);
                    }
					// The first numeric segment fills PrimaryId while it is still -1, and a later
					// one fills SecondaryId. For example, a preset segment of 3 appends
					// &presetid=3. For other actions, each name=value line of the translated body
					// becomes an &name=value pair.
					if (httpMappingComponent.Query.Contains("gotopreset"))
					{
						query.AppendFormat("&presetid={0}", result.SecondaryId);
					}
					else
					{
						ParseIncomingPayload(context, result);
						StringReader reader = new StringReader(TranslateIncomingPutMessage(context, result));
						string line = null;
						while ((line = reader.ReadLine()) != null)
						{
							query.AppendFormat("&" + "{0}", line);
						}
					}

					uriBuilder.Query = query.ToString();
					// The parameters now travel in the query, so the body is replaced with an
					// empty stream of length 0.
					if (context.Request.Body != null)
					{
						context.Request.Body.Close();
					}
					context.Request.Body = new MemoryStream();
					context.Request.ContentType = "text/xml";
					context.Request.ContentLength = 0;
				}
				else
				{
					string incomingMessage = null;
					ParseIncomingPayload(context, result);
					incomingMessage = TranslateIncomingPutMessage(context, result);

					// Reconstruct context Body.
					MemoryStream memoryStream = new MemoryStream();
					// The writer is flushed but not disposed, because disposing it would also
					// close memoryStream, which becomes the new request body. The stream is then
					// rewound so the body is read from its start.
					StreamWriter writer = new StreamWriter(memoryStream);

					// Build set message
					writer.WriteLine("<configuration.ion>");
					writer.WriteLine("<setparams>");
					writer.WriteLine(incomingMessage);
					writer.WriteLine("</setparams>");
					writer.WriteLine("</configuration.ion>");
					writer.Flush();

					// Replace the request body.
					memoryStream.Seek(0, SeekOrigin.Begin);
					context.Request.Body = memoryStream;
					context.Request.ContentType = "text/xml";

					uriBuilder.Query = "action=setparams&format=text";
					uriBuilder.Path = "/services/configuration.ion";

					InternalLogRequest(string.Format("Request after translation: {0}", uriBuilder.Uri), false);
					InternalLogRequest("Payload after translation", false);
					InternalLogRequest(string.Format("{0}", incomingMessage), false);
				}
			}
			else if (context.Request.Method == "POST")
			{
				result.Method = "POST";
				result.Request = context.Request.Uri.AbsolutePath.Remove(0, 1).ToLower().Replace('/', '.');

				// Setting Method first matters: Process answers 403 through the
				// NotSupportedException handler, and TranslateResultPayload later routes POST to
				// an empty result.
				throw new NotSupportedException();
			}
			else if (context.Request.Method == "DELETE")
			{
				result.Method = "DELETE";
				result.Request = context.Request.Uri.AbsolutePath.Remove(0, 1).ToLower().Replace('/', '.');
				throw new NotSupportedException();
			}

			context.Request.Uri = uriBuilder.Uri;
		}

		/// <summary>
		/// Always subscribes to the same three event kinds with a 10 second heartbeat. The path
		/// segments play no part.
		/// </summary>
		private string BuildAlertQuery(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			context.EventDispatcher = new HttpPSIAEventDispatcher();
			result.Request = "alertStream";

			return "sel=events&heartbeat=10&subs_0=videosignal:*:*=on&subs_1=motionevent:*:*=on&subs_2=statechange:*:*=on";
		}

		/// <summary>
		/// Reads the body only when ContentType starts with application/xml; charset=utf-8
		/// (unquoted, double-quoted or single-quoted, any case) or when ContentType is absent. Any
		/// other type is logged and leaves the body null, which throws NotSupportedException. The
		/// using block disposes the original request body stream.
		/// </summary>
		private void ParseIncomingPayload(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			string contentBody = null;

			using (Stream contentStream = context.Request.Body)
			{
				using (StreamReader streamReader = new StreamReader(contentStream, Encoding.UTF8))
				{
					if (context.Request.ContentType != null)
					{
						if (StringUtility.StringStartsWithIgnoreCase(context.Request.ContentType, "application/xml; charset=utf-8") ||
							StringUtility.StringStartsWithIgnoreCase(context.Request.ContentType, "application/xml; charset=\"utf-8\"")
							|| StringUtility.StringStartsWithIgnoreCase(context.Request.ContentType, "application/xml; charset='utf-8'"))
						{
							contentBody = streamReader.ReadToEnd();
						}
						else
						{
							m_Logger.Log(TraceModule.Communication, TraceLevel.Warning, "ContentType is not good: {0}", context.Request.ContentType);
						}
					}
					else
					{
						try
						{
							contentBody = streamReader.ReadToEnd();
						}
						catch
						{
						}
					}
				}
			}

			InternalLogRequest("Payload before translation", false);
			InternalLogRequest(string.Format("{0}", contentBody), false);

			if (contentBody != null)
			{
				if (contentBody.Length > 0)
				{
					XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
					// With no resolver and DTDs prohibited, a body containing a DTD fails with
					// XmlException and no external entities are fetched.
					xmlReaderSettings.XmlResolver = null;
					xmlReaderSettings.DtdProcessing = DtdProcessing.Prohibit;

					using (XmlReader reader = XmlReader.Create(new StringReader(contentBody), xmlReaderSettings))
					{
						// The name starts as result.Request. Each start element appends .name in
						// lower case and each end element trims one segment. For example, with
						// Request a.b, the body <x><y>5</y></x> looks up a.b.x.y with value 5 when
						// y ends, then a.b.x with no value.
						StringBuilder currentName = new StringBuilder(result.Request);
						string currentValue = null;
						int pos = -1;

						while (reader.Read())
						{
							// Only care about elements and will be shown attributes the ones that does not have a value attached.
							switch (reader.NodeType)
							{
								case XmlNodeType.Element:
									currentName.AppendFormat(".{0}", reader.Name.ToLower()); // because user can input lower capitals
									break;
								case XmlNodeType.Text:
									currentValue = reader.Value;
									break;
								case XmlNodeType.EndElement:
									HttpPSIAMappingAttribute httpMappingAttribute = GetResourceMappingComponentAttribute(currentName.ToString());
									if (httpMappingAttribute != null)
									{
										if (currentValue != null)
										{
											// An id value sets PrimaryId instead of being
											// recorded. Its segment is trimmed here and break
											// skips the shared trim below, so exactly one segment
											// is removed either way. A non-numeric id throws
											// FormatException.
											if (httpMappingAttribute.Name == "id")
											{
												result.PrimaryId = Convert.ToInt32(currentValue);
												pos = StringUtility.LastIndexOf('.', currentName);
												currentName.Remove(pos, currentName.Length - pos);

												currentValue = null; // So it does nt repeat.
												break;
											}
											else
											{
												result.MappingAttributes.Add(httpMappingAttribute);
												result.MappingAttributesValues.Add(currentValue);
											}
										}
									}

									pos = StringUtility.LastIndexOf('.', currentName);
									currentName.Remove(pos, currentName.Length - pos);

									currentValue = null;
									break;
							}
						}
					}
				}
			}
			else
			{
				// When PUT method is used the caller expect a valid xml response refering a http error status code to discribe what the results of the oepration.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Walks the path tokens. A non-negative number sets PrimaryId and capabilities sets
		/// IncludeCapabilities. The first known top-level name picks the root, and later names
		/// either descend into a child component or, on the first attribute match, record that
		/// attribute and stop. Tokens that match nothing are skipped. If no token names a top-level
		/// component, the check below throws on null.
		/// </summary>
		private void GetHttpMappingAttribute(HttpPSIAMappingParsingResult result)
		{
			HttpPSIAMappingComponent httpMappingComponent = null;
			StringBuilder componentFullName = new StringBuilder();
			bool terminated = false;

			for (int index = 0, indexTo = result.ComponentAttributeTokens.Count; index < indexTo; ++index)
			{
				string currentToken = result.ComponentAttributeTokens[index];

				int primaryId = -1;
				if (Int32.TryParse(currentToken, out primaryId) && primaryId >= 0)
				{
					// It's a number it will represent the id most probably.
					result.PrimaryId = primaryId;
				}
				else
				{
					currentToken = currentToken.ToLower();
					if (string.Compare(currentToken, "capabilities", true) == 0)
					{
						result.IncludeCapabilities = true;
					}
					else
					{
						if (httpMappingComponent == null)
						{
							if (m_Components.ContainsKey(currentToken))
							{
								httpMappingComponent = m_Components[currentToken];
								componentFullName.Append(currentToken);
							}
						}
						else if (httpMappingComponent.Components.ContainsKey(currentToken))
						{
							httpMappingComponent = httpMappingComponent.Components[currentToken];

							if (primaryId > 0)
							{
								componentFullName.Append("." + primaryId.ToString());
							}
							else
							{
								componentFullName.Append("." + currentToken);
							}
						}
						else if (httpMappingComponent.Attributes.ContainsKey(currentToken))
						{
							result.MappingAttributes.Add(httpMappingComponent.Attributes[currentToken]);
							terminated = true;
							break;
						}
					}
				}
			}

			// We did not terminate on an attribute but a component.
			if (!terminated)
			{
				// Is is a resource list?
				if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.resourcelist || !string.IsNullOrEmpty(httpMappingComponent.Query))
				{
					// Relies on PrimaryId still being -1 when no number was seen. With an id,
					// every readable attribute under the component is collected. Without one, only
					// the component's list query and the resource-list flag are recorded, for
					// TranslateIncomingGetUri to use.
					if (result.PrimaryId >= 0)
					{
						CompleteGetHttpMappingAttribute(result, httpMappingComponent, componentFullName.ToString());
					}
					else
					{
						result.ResourcesListQuery = httpMappingComponent.Query;
						result.IsResourcesList = (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.resourcelist);
					}
				}
				else
				{
					// The last component should be a leaf with all its children attributes included.
					CompleteGetHttpMappingAttribute(result, httpMappingComponent, componentFullName.ToString());
				}
			}
		}

		/// <summary>
		/// Depth-first collection of every attribute under the component. For GET, set-only
		/// components and set-only children are skipped entirely, so their attributes are never
		/// requested.
		/// </summary>
		private void CompleteGetHttpMappingAttribute(HttpPSIAMappingParsingResult result, HttpPSIAMappingComponent httpMappingComponent, string fullName)
		{
			StringBuilder fullNameStringBuilder = new StringBuilder(fullName);

			if (result.Method == "GET" && httpMappingComponent.AccessDirection == PSIAComponentAttributeAccessDirection.set)
			{
				return;
			}

			if (httpMappingComponent.Attributes.Count > 0)
			{
				foreach (HttpPSIAMappingAttribute httpMappingAttribute in httpMappingComponent.Attributes.Values)
				{
					result.MappingAttributes.Add(httpMappingAttribute);
				}
			}

			if (httpMappingComponent.Components.Count > 0)
			{
				foreach (HttpPSIAMappingComponent httpMappingComponentChild in httpMappingComponent.Components.Values)
				{
					if (result.Method == "GET" && httpMappingComponentChild.AccessDirection == PSIAComponentAttributeAccessDirection.set)
					{
						continue;
					}

					CompleteGetHttpMappingAttribute(result, httpMappingComponentChild, fullNameStringBuilder.ToString() + "." + httpMappingComponentChild.Name);
				}
			}
		}

		/// <summary>
		/// Builds the params list for a configuration paramlist request. The board id comes from
		/// the tid binding info, so a request without a matching listener throws here. With no
		/// attributes, the list query is returned with %boardid% replaced; for example, board 2
		/// gives :2.
		/// </summary>
		private string TranslateIncomingGetUri(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			StringBuilder queryStringBuilder = new StringBuilder();
			bool first = true;

			string currentNum = string.Empty;
			string eid = string.Empty;
			string boardid = string.Empty;
			string specific = string.Empty;

			boardid = ((ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId.ToString();

			if (result.MappingAttributes.Count == 0)
			{
				// Most like is not that a get resource operation but rather a resourcelist one.
				if (!string.IsNullOrEmpty(result.ResourcesListQuery))
				{
					return result.ResourcesListQuery.Replace("%boardid%", ":" + boardid);
				}
				else
					return string.Empty;
			}

			// ParseId splits a positive PrimaryId into the parts that GenerateName substitutes
			// into each attribute template. Otherwise the parts stay empty and the board id is
			// taken from the call context.
			if (result.PrimaryId > 0)
			{
				PSIAProtocolHelper.ParseId(result.PrimaryId, ref currentNum, ref eid, ref boardid, ref specific);
			}
			for (int index = 0, indexTo = result.MappingAttributes.Count; index < indexTo; ++index)
			{
				HttpPSIAMappingAttribute httpMappingAttribute = result.MappingAttributes[index];
				if (httpMappingAttribute.Name == "id")
					continue;

				string ionName = PSIAProtocolHelper.GenerateName(httpMappingAttribute.IonName, currentNum, eid, boardid, specific);
				ionName = AltetixProtocolHandler.ValidateWellFormedComponentAttributeName(ionName);

				// Records template-to-resolved name pairs, one for each attribute name.
				result.MappingIonNames[httpMappingAttribute.IonName] = ionName;

				if (first == false)
				{
					queryStringBuilder.Append(",");
				}
				queryStringBuilder.AppendFormat(ionName.ToString());
				first = false;
			}

			// Capabilities are requested by appending a flag after the comma list, for example
			// a,b&possiblevalues=true.
			if (result.IncludeCapabilities)
			{
				queryStringBuilder.Append("&possiblevalues=true");
			}

			return queryStringBuilder.ToString();
		}

		/// <summary>
		/// Emits one name=value line per parsed attribute, with the value translated for set and
		/// passed through StringUtility.ToXml. Width and height become a single resolution line,
		/// and only one of the two bitrate attributes is emitted. An empty attribute list returns
		/// an empty string.
		/// </summary>
		private string TranslateIncomingPutMessage(HttpContext context, HttpPSIAMappingParsingResult result)
		{
			StringBuilder ionMessageBuilder = new StringBuilder();

			if (result.MappingAttributes.Count == 0)
			{
				// Notify, at least for now, that the request could not be handled.
				return string.Empty;
			}

			string currentNum = string.Empty;
			string eid = string.Empty;
			string boardid = string.Empty;
			string specific = string.Empty;
			// Unlike the GET path, an id of 0 is also parsed here.
			if (result.PrimaryId >= 0)
			{
				PSIAProtocolHelper.ParseId(result.PrimaryId, ref currentNum, ref eid, ref boardid, ref specific);
			}

			string resolutionWidth = null;
			string resolutionHeight = null;
			int constantBitRateIndex = -1;
			int vbrUpperCapIndex = -1;
			int qualityControlTypeIndex = -1;
			for (int index = 0, indexTo = result.MappingAttributes.Count; index < indexTo; ++index)
			{
				HttpPSIAMappingAttribute httpMappingAttribute = result.MappingAttributes[index];

				if (httpMappingAttribute.Name == "id")
					continue;
				if (httpMappingAttribute.Name == "videoresolutionwidth")
				{
					resolutionWidth = result.MappingAttributesValues[index];
				}
				else if (httpMappingAttribute.Name == "videoresolutionheight")
				{
					resolutionHeight = result.MappingAttributesValues[index];
				}
				else
				{
					// Remember the constant bit rate index to try and add later.
					if (httpMappingAttribute.Name == "videoqualitycontroltype")
					{
						qualityControlTypeIndex = index;
					}

					if (httpMappingAttribute.Name == "constantbitrate")
					{
						constantBitRateIndex = index;
						continue;
					}
					else if (httpMappingAttribute.Name == "vbruppercap")
					{
						vbrUpperCapIndex = index;
						continue;
					}

					string ionName = PSIAProtocolHelper.GenerateName(httpMappingAttribute.IonName, currentNum, eid, boardid, specific);
					ionName = AltetixProtocolHandler.ValidateWellFormedComponentAttributeName(ionName);

					// The first resolved name for a template is kept. The bitrate block below
					// relies on this dictionary to avoid sending a template twice.
					if (!result.MappingIonNames.ContainsKey(httpMappingAttribute.IonName))
					{
						result.MappingIonNames.Add(httpMappingAttribute.IonName, ionName);
					}

					// The stored value is replaced in place by its set translation, so the parsing
					// result ends up holding device-side values.
					result.MappingAttributesValues[index] = ApplyTranslationRulesForSetValue(ionName, result.MappingAttributesValues[index]);
					ionMessageBuilder.AppendFormat("{0}={1}", ionName, Ion.Framework.Helpers.StringUtility.ToXml(result.MappingAttributesValues[index]));
					ionMessageBuilder.Append("\r\n");
				}
			}

			// Both parts are needed. For example, width 1280 and height 720 emit a resolution line
			// with value 1280x720, and a lone width or height is dropped.
			if (resolutionHeight != null && resolutionWidth != null)
			{
				// Add resolution attribute that it hasnt been added yet.
				string ionName = PSIAProtocolHelper.GenerateName("videoinput_%resid%%boardid%.%specific%.resolution", currentNum, eid, boardid, specific);
				ionName = AltetixProtocolHandler.ValidateWellFormedComponentAttributeName(ionName);

				// remember to create it first in your device gea, then you might add it in DevicesDB EntityInterfaceDefinition attribute in order to get it in the request
				ionMessageBuilder.AppendFormat("{0}={1}", ionName, resolutionWidth + "x" + resolutionHeight);
				ionMessageBuilder.Append("\r\n");
			}

			// Only indices above 0 count. A quality type of CBR or constantbitrate selects the
			// constant bitrate value, and any other type selects the upper cap. If the selected
			// attribute was not sent, neither value is emitted.
			if (qualityControlTypeIndex > 0)
			{
				int targetIndex = -1;

				if (result.MappingAttributesValues[qualityControlTypeIndex] == "CBR" || result.MappingAttributesValues[qualityControlTypeIndex] == "constantbitrate")
				{
					if (constantBitRateIndex > 0)
					{
						targetIndex = constantBitRateIndex;
					}
				}
				else
				{
					if (vbrUpperCapIndex > 0)
					{
						targetIndex = vbrUpperCapIndex;
					}
				}

				if (targetIndex > 0)
				{
					HttpPSIAMappingAttribute httpMappingAttribute = result.MappingAttributes[targetIndex];
					if (!result.MappingIonNames.ContainsKey(httpMappingAttribute.IonName))
					{
						string ionName = PSIAProtocolHelper.GenerateName(httpMappingAttribute.IonName, currentNum, eid, boardid, specific);
						ionName = AltetixProtocolHandler.ValidateWellFormedComponentAttributeName(ionName);

						result.MappingIonNames.Add(httpMappingAttribute.IonName, ionName);

						result.MappingAttributesValues[targetIndex] = ApplyTranslationRulesForSetValue(ionName, result.MappingAttributesValues[targetIndex]);

						ionMessageBuilder.AppendFormat("{0}={1}", ionName, Ion.Framework.Helpers.StringUtility.ToXml(result.MappingAttributesValues[targetIndex]));
						ionMessageBuilder.Append("\r\n");
					}
				}
			}

			return ionMessageBuilder.ToString();
		}
		
		/// <summary>
		/// Chooses the back translation from result.Method, which TranslateUri or the resource
		/// generators set. A method that was never set returns an empty string.
		/// </summary>
		private string TranslateResultPayload(HttpContext context, string payload, HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			if (result.Method == "GET")
			{
				return TranslateResultPayloadAfterGetOperation(payload, result, args);
			}
			else if (result.Method == "POST")
			{
				return TranslateResultPayloadAfterOperation(context, payload, result, args);
			}
			else if (result.Method == "PUT")
			{
				return TranslateResultPayloadAfterPutOperation(result, args);
			}
			else if (result.Method == "DELETE")
			{
				return TranslateResultPayloadAfterOperation(context, payload, result, args);
			}

			return string.Empty;
		}

		/// <summary>
		/// Indexes the service payload as name=value lines. Lines containing .possiblevalues are
		/// skipped, and a line whose first = is at position 0 or missing is ignored. For example,
		/// a.b=1=2 gives key a.b and value 1=2. The sorted dictionary fixes the order in which list
		/// entries are later discovered.
		/// </summary>
		private string TranslateResultPayloadAfterGetOperation(string payload, HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			MemoryStream memoryStream = new MemoryStream();
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = new UTF8Encoding(false);
			xmlWriterSettings.ConformanceLevel = ConformanceLevel.Document;
			xmlWriterSettings.Indent = true;

			HttpPSIAMappingComponent httpMappingComponent = GetResourceMappingComponent(result);
			if (httpMappingComponent == null)
			{
				return string.Empty;
			}

			SortedDictionary<string, string> indexedPayload = new SortedDictionary<string, string>();
			if (httpMappingComponent.XmlName != "PTZPreset")
			{
				StringReader payloadReader = new StringReader(payload);
				string line = null;
				while ((line = payloadReader.ReadLine()) != null)
				{
					if (!line.Contains(".possiblevalues"))
					{
						int pos = line.IndexOf('=');
						if (pos > 0)
						{
							indexedPayload[AltetixProtocolHandler.ValidateWellFormedComponentAttributeName(line.Substring(0, pos))] = line.Substring(pos + 1, line.Length - pos - 1);
						}
					}
				}
			}

			// Prepare the response sucess message.
			using (XmlCustomWriter xmlWriter = new XmlCustomWriter(memoryStream, xmlWriterSettings))
			{
				xmlWriter.SuppressEmptyNode = true;
				xmlWriter.WriteStartDocument();

				// An action returns the raw payload when its XML name is empty and an empty string
				// otherwise. The writer is disposed on return without anything being written.
				if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.action)
				{
					// Special case for response... Response is just the translated payload.
					if (httpMappingComponent.XmlName == "")
					{
						return payload;
					}

					return string.Empty;
				}
				else if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.resourcelist && result.PrimaryId < 0)
				{
					if (httpMappingComponent.IncludeNamespace)
					{
						xmlWriter.WriteStartElement(httpMappingComponent.XmlName + "List", c_Namespace);
					}
					else
					{
						xmlWriter.WriteStartElement(httpMappingComponent.XmlName + "List");
					}

					if (httpMappingComponent.IncludeVersion)
					{
						xmlWriter.WriteAttributeString("version", c_Version);
					}

					CompleteTranslateResultListPayloadAfterGetOperation(xmlWriter, httpMappingComponent, indexedPayload, result.IncludeCapabilities);
				}
				else
				{
					// Each preset element's id attribute becomes an entry. For example, <preset
					// id="2"/> yields id 2 and presetName Preset (2). The result is returned
					// straight from the writer's buffer after Flush.
					if (httpMappingComponent.XmlName == "PTZPreset")
					{
						xmlWriter.WriteStartElement(httpMappingComponent.XmlName + "List", c_Namespace);

						// We need to read the response before to do late translation.
						XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
						xmlReaderSettings.XmlResolver = null;
						xmlReaderSettings.DtdProcessing = DtdProcessing.Prohibit;

						using (XmlReader reader1 = XmlReader.Create(new StringReader(payload), xmlReaderSettings))
						{
							while (reader1.Read())
							{
								if (reader1.NodeType == XmlNodeType.Element && reader1.Name == "preset")
								{
									string id = reader1.GetAttribute("id");

									xmlWriter.WriteStartElement(httpMappingComponent.XmlName, c_Namespace);
									xmlWriter.WriteElementString("id", id);
									xmlWriter.WriteElementString("presetName", string.Format("Preset ({0})", id));
									xmlWriter.WriteEndElement();
								}
							}
						}

						xmlWriter.WriteEndElement();
						xmlWriter.Flush();
						return Encoding.UTF8.GetString(memoryStream.ToArray());
					}
					else if (httpMappingComponent.XmlName == "PTZStatus")
					{

						// The payload is written raw inside the status element, so it must already
						// be well-formed XML fragments.
						xmlWriter.WriteStartElement(httpMappingComponent.XmlName, c_Namespace);
						xmlWriter.WriteAttributeString("version", c_Version);
						xmlWriter.WriteRaw(payload);
						xmlWriter.WriteEndElement();

						xmlWriter.Flush();
						return Encoding.UTF8.GetString(memoryStream.ToArray());
					}

					if (httpMappingComponent.IncludeNamespace)
					{
						xmlWriter.WriteStartElement(httpMappingComponent.XmlName, c_Namespace);
					}
					else
					{
						xmlWriter.WriteStartElement(httpMappingComponent.XmlName);
					}

					if (httpMappingComponent.IncludeVersion)
					{
						xmlWriter.WriteAttributeString("version", c_Version);
					}

					// The sorted index is also copied into a plain dictionary, which serves as the
					// first lookup for attribute values. The sorted index itself is passed on for
					// any nested lists.
					Dictionary<string, string> indexedPayload1 = new Dictionary<string, string>(indexedPayload);
					CompleteTranslateResultPayloadAfterGetOperation(xmlWriter, httpMappingComponent, result.PrimaryId, indexedPayload, indexedPayload1, null, null, result.IncludeCapabilities);
					xmlWriter.WriteEndElement();
				}

				if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.resourcelist && result.PrimaryId < 0)
				{
					xmlWriter.WriteEndElement();
				}

				xmlWriter.WriteEndDocument();
				xmlWriter.Flush();
			}

			return Encoding.UTF8.GetString(memoryStream.ToArray());
		}

		/// <summary>
		/// Writes one element per attribute of the component. id is written from the id argument,
		/// and every other attribute is looked up by its resolved name in the three dictionaries in
		/// order, first match wins. An attribute found in none is omitted. Children that are
		/// actions or set-only are skipped. A resource-list child with id below 0 becomes a nested
		/// list, and other children are recursed into only if they have attributes.
		/// </summary>
		private void CompleteTranslateResultPayloadAfterGetOperation(XmlWriter xmlWriter, HttpPSIAMappingComponent rootMappingComponent, int id, SortedDictionary<string, string> payloadIndex, Dictionary<string, string> payloadIndex1, Dictionary<string, string> payloadIndex2, Dictionary<string, string> payloadIndex3, bool includeCapabilities)
		{
			string boardId = ((ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId.ToString();
			string currentNum = string.Empty;
			string eid = string.Empty;
			string specific = string.Empty;

			// A positive id overrides the board id from the call context and fills the other name
			// parts through ParseId.
			if (id > 0)
			{
				PSIAProtocolHelper.ParseId(id, ref currentNum, ref eid, ref boardId, ref specific);
			}

			foreach (HttpPSIAMappingAttribute httpMappingAttribute in rootMappingComponent.Attributes.Values)
			{
				if(httpMappingAttribute.Name == "id")
				{
					xmlWriter.WriteStartElement(httpMappingAttribute.XmlName);

					// Capablities
					if (includeCapabilities)
					{
						WriteCapabilities(xmlWriter, httpMappingAttribute);
					}

					// The id element is written from the argument, not from the payload. A list
					// entry therefore shows the grouping id computed by the list writer.
					xmlWriter.WriteString(id.ToString());
					xmlWriter.WriteEndElement();
					continue;
				}

				string ionName = PSIAProtocolHelper.GenerateName(httpMappingAttribute.IonName, currentNum, eid, boardId, specific);
				ionName = AltetixProtocolHandler.ValidateWellFormedComponentAttributeName(ionName);

				if (payloadIndex1 != null && payloadIndex1.ContainsKey(ionName))
				{
					xmlWriter.WriteStartElement(httpMappingAttribute.XmlName);

					// include capabilities?
					if (includeCapabilities)
					{
						WriteCapabilities(xmlWriter, httpMappingAttribute);
					}

					xmlWriter.WriteString(ApplyTranslationRulesForGetValue(rootMappingComponent.Name, httpMappingAttribute.Name, ionName, payloadIndex1[ionName]));

					xmlWriter.WriteEndElement();
				}
				else if (payloadIndex2 != null && payloadIndex2.ContainsKey(ionName))
				{
					xmlWriter.WriteStartElement(httpMappingAttribute.XmlName);

					// include capabilities?
					if (includeCapabilities)
					{
						WriteCapabilities(xmlWriter, httpMappingAttribute);
					}

					xmlWriter.WriteString(ApplyTranslationRulesForGetValue(rootMappingComponent.Name, httpMappingAttribute.Name, ionName, payloadIndex2[ionName]));

					xmlWriter.WriteEndElement();
				}
				else if (payloadIndex3 != null && payloadIndex3.ContainsKey(ionName))
				{
					xmlWriter.WriteStartElement(httpMappingAttribute.XmlName);

					// include capabilities?
					if (includeCapabilities)
					{
						WriteCapabilities(xmlWriter, httpMappingAttribute);
					}

					xmlWriter.WriteString(ApplyTranslationRulesForGetValue(rootMappingComponent.Name, httpMappingAttribute.Name, ionName, payloadIndex3[ionName]));

					xmlWriter.WriteEndElement();
				}
			}

			if (rootMappingComponent.Components.Count > 0)
			{
				foreach (HttpPSIAMappingComponent httpMappingComponent in rootMappingComponent.Components.Values)
				{
					if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.action || httpMappingComponent.AccessDirection == PSIAComponentAttributeAccessDirection.set)
					{
						continue;
					}

					if (httpMappingComponent.MappingComponentType == PSIAMappingComponentType.resourcelist && id < 0)
					{
						if (httpMappingComponent.IncludeNamespace)
						{
							xmlWriter.WriteStartElement(httpMappingComponent.XmlName + "List", c_Namespace);
						}
						else
						{
							xmlWriter.WriteStartElement(httpMappingComponent.XmlName + "List");
						}

						if (httpMappingComponent.IncludeVersion)
						{
							xmlWriter.WriteAttributeString("version", c_Version);
						}

						CompleteTranslateResultListPayloadAfterGetOperation(xmlWriter, httpMappingComponent, payloadIndex, includeCapabilities);

						xmlWriter.WriteEndElement();
					}
					else if(httpMappingComponent.Attributes.Count > 0)
					{
						if (httpMappingComponent.IncludeNamespace)
						{
							xmlWriter.WriteStartElement(httpMappingComponent.XmlName, c_Namespace);
						}
						else
						{
							xmlWriter.WriteStartElement(httpMappingComponent.XmlName);
						}

						if (httpMappingComponent.IncludeVersion)
						{
							xmlWriter.WriteAttributeString("version", c_Version);
						}

						CompleteTranslateResultPayloadAfterGetOperation(xmlWriter, httpMappingComponent, id, payloadIndex, payloadIndex1, payloadIndex2, payloadIndex3, includeCapabilities);
						xmlWriter.WriteEndElement();
					}
				}
			}
		}

		/// <summary>
		/// Groups payload keys by the id GenerateId derives from each key. Id 0 goes to a shared
		/// dictionary used for every entry. Ids whose low 8 bits are zero go to indexedPayload, and
		/// all others go to indexedPayload1. Ids are kept in first-seen order.
		/// </summary>
		private void CompleteTranslateResultListPayloadAfterGetOperation(XmlWriter xmlWriter, HttpPSIAMappingComponent rootMappingComponent, SortedDictionary<string, string> payloadIndex, bool includeCapabilities)
		{
			string boardId = ((ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId.ToString();
			string currentNum = null;
			string eid = null;
			string specific = null;

			Dictionary<int, Dictionary<string, string>> indexedPayload = new Dictionary<int, Dictionary<string, string>>();
			Dictionary<int, Dictionary<string, string>> indexedPayload1 = new Dictionary<int, Dictionary<string, string>>();
			Dictionary<string, string> indexedPayload2 = new Dictionary<string, string>();
			List<int> indexes = new List<int>();
			foreach (string key in payloadIndex.Keys)
			{
				int id = PSIAProtocolHelper.GenerateId(key, ref currentNum, ref eid, ref boardId, ref specific);
				if (!indexes.Contains(id))
				{
					indexes.Add(id);
				}

				// Worked arithmetic: 0x0100 & 0xFF is 0, so that id is grouped in indexedPayload,
				// while 0x0103 & 0xFF is 3, so that id goes to indexedPayload1.
				if ((id & 0xFF) == 0)
				{
					if (id == 0)
					{
						indexedPayload2.Add(key, payloadIndex[key]);
					}
					else
					{
						if (!indexedPayload.ContainsKey(id))
						{
							var t = new Dictionary<string, string>();
							t[key] = payloadIndex[key];
							indexedPayload.Add(id, t);
						}
						else
						{
							indexedPayload[id][key] = payloadIndex[key];
						}
					}
				}
				else
				{
					if (!indexedPayload1.ContainsKey(id))
					{
						var t = new Dictionary<string, string>();
						t[key] = payloadIndex[key];
						indexedPayload1.Add(id, t);
					}
					else
					{
						indexedPayload1[id][key] = payloadIndex[key];
					}
				}
			}

			Dictionary<string, string> nameIndexedPayload = null;
			Dictionary<string, string> nameIndexedPayload1 = null;
			bool isChannel = false;
			if (indexedPayload1.Count > 0)
			{
				isChannel = true;
			}
			// Once any id with non-zero low bits exists, only those ids produce entries. Each
			// entry also reads from the entry whose id has the low byte cleared; for example,
			// 0x0103 (259) also reads from 0x0100 (256). Otherwise every id gets an entry,
			// including 0, which is filled from the shared values alone.
			foreach (int key in indexes)
			{
				if (isChannel && !indexedPayload1.ContainsKey(key))
				{
					continue;
				}

				if (indexedPayload1.ContainsKey(key))
				{
					nameIndexedPayload = indexedPayload1[key];
					int playback = (int)(key & 0xFFFFFF00L);

					if (indexedPayload.ContainsKey(playback))
					{
						nameIndexedPayload1 = indexedPayload[playback];
					}
				}
				else if(indexedPayload.ContainsKey(key))
				{
					nameIndexedPayload = indexedPayload[key];
					nameIndexedPayload1 = null;
				}
				else
				{
					nameIndexedPayload = null;
					nameIndexedPayload1 = null;
				}

				if (rootMappingComponent.IncludeNamespace)
				{
					xmlWriter.WriteStartElement(rootMappingComponent.XmlName, c_Namespace);
				}
				else
				{
					xmlWriter.WriteStartElement(rootMappingComponent.XmlName);
				}

				if (rootMappingComponent.IncludeVersion)
				{
					xmlWriter.WriteAttributeString("version", c_Version);
				}

				CompleteTranslateResultPayloadAfterGetOperation(xmlWriter, rootMappingComponent, key, payloadIndex, nameIndexedPayload, nameIndexedPayload1, indexedPayload2, includeCapabilities);
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Adds opt, min and max only when they are non-empty. It must be called right after
		/// WriteStartElement and before WriteString, because attributes cannot follow element
		/// content.
		/// </summary>
		private void WriteCapabilities(XmlWriter xmlWriter, HttpPSIAMappingAttribute attribute)
		{
			if (!string.IsNullOrEmpty(attribute.Opt))
			{
				xmlWriter.WriteAttributeString("opt", attribute.Opt);
			}

			if (!string.IsNullOrEmpty(attribute.Min))
			{
				xmlWriter.WriteAttributeString("min", attribute.Min);
			}

			if (!string.IsNullOrEmpty(attribute.Max))
			{
				xmlWriter.WriteAttributeString("max", attribute.Max);
			}
		}

		private string TranslateResultPayloadAfterPostOperation(HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			return string.Empty;
		}

		/// <summary>
		/// Builds the PUT ResponseStatus document. reboot and updatefirmware always report 7, and
		/// other components report 6 if a wrong-version attribute is found, else 0. Status 0 is
		/// written as 1. Process relies on the adjusted ErrorCode to decide whether to save
		/// parameters.
		/// </summary>
		private string TranslateResultPayloadAfterPutOperation(HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			HttpPSIAMappingComponent httpMappingComponent = GetResourceMappingComponent(result);
			if (httpMappingComponent.Name == "reboot" || httpMappingComponent.Name == "updatefirmware")
			{
				args.ErrorCode = 7;
			}
			else
			{
				args.ErrorCode = AdjustErrorCodeAfterPutOperation(args.HttpComponentList.GetEnumerator());
			}

			MemoryStream memoryStream = new MemoryStream();
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Encoding = new UTF8Encoding(false);
			xmlWriterSettings.ConformanceLevel = ConformanceLevel.Document;
			xmlWriterSettings.Indent = true;

			using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings))
			{
				xmlWriter.WriteStartDocument();
				xmlWriter.WriteStartElement("ResponseStatus", c_Namespace);
				xmlWriter.WriteAttributeString("version", c_Version);
				StringBuilder uri = new StringBuilder();
				// Starting at index 1 drops the first path token. For example, tokens [PSIA,
				// System, reboot] give requestURL /System/reboot.
				for (int index = 1; index < result.ComponentAttributeTokens.Count; index++)
				{
					uri.AppendFormat("/{0}", result.ComponentAttributeTokens[index]);
				}

				xmlWriter.WriteElementString("requestURL", uri.ToString());
				xmlWriter.WriteElementString("statusCode", args.ErrorCode == 0 ? "1" : args.ErrorCode.ToString());

				if (args.ErrorCode == 6)
				{
					xmlWriter.WriteElementString("statusString", "Invalid value");
				}
				else
				{
					xmlWriter.WriteElementString("statusString", "");
				}

				if (result.PrimaryId > 0)
				{
					xmlWriter.WriteElementString("id", result.PrimaryId.ToString());
				}

				xmlWriter.WriteEndElement();
				xmlWriter.WriteEndDocument();
			}

			return Encoding.UTF8.GetString(memoryStream.ToArray());
		}
		
		/// <summary>
		/// Examines only the first component each enumerator yields, checks its attributes, then
		/// recurses into that component's subcomponents. It returns 6 at the first attribute with
		/// wrongversion status and 0 when the chain ends.
		/// </summary>
		private int AdjustErrorCodeAfterPutOperation(IEnumerator<HttpComponent> httpComponentList)
		{
			if (httpComponentList.MoveNext())
			{
				HttpComponent httpComponent = httpComponentList.Current;

				for (int i = 0; i < httpComponent.GetAttributeCount(); i++)
				{
					HttpAttribute httpAttribute = httpComponent.GetAttribute(i);

					if (httpAttribute.PropertyDescription.Status == AttributeStatus.wrongversion)
					{
						return 6;
					}
				}

				return AdjustErrorCodeAfterPutOperation(httpComponent.GetSubComponentsEnumerator());
			}

			return 0;
		}

		private string TranslateResultPayloadAfterOperation(HttpContext context, string payload, HttpPSIAMappingParsingResult result, HttpRequestArgs args)
		{
			return string.Empty;
		}


		/// <summary>
		/// Rules are matched by component and attribute name, ignoring case, and the first matching
		/// rule returns. A value with no matching rule falls through to the True/False lowering at
		/// the end, or is returned unchanged.
		/// </summary>
		private string ApplyTranslationRulesForGetValue(string compName, string attName, string ionAttName, string value)
		{
			if (string.Compare(compName, "video", true) == 0)
			{
				// Ion device return Video.VideoInput0e00xxxx so we should trim it to only xxxx
				if (string.Compare(attName, "videoinputchannelid", true) == 0)
				{
					// Only the part before the first dot is passed to GenerateId, and the id it
					// derives is returned as a decimal string.
					string[] tokens = value.Split(new char[] { '.' });
					string currentNum = string.Empty;
					string boardid = string.Empty;
					string specific = string.Empty;
					string eid = string.Empty;

					// The likes of Video.VideoInput0e001000 should be formatted as 1.
					int id = PSIAProtocolHelper.GenerateId(tokens[0], ref currentNum, ref boardid, ref eid, ref specific);

					return id.ToString();
				}
				else if (string.Compare(attName, "videocodectype", true) == 0)
				{
					switch (value)
					{
						case "h264_1":
						case "h264_2":
							return "H.264";

						case "mjpeg_1":
							return "MJPEG";

						default:
							break;
					}
				}
				else if (string.Compare(attName, "videoqualitycontroltype", true) == 0)
				{
					switch (value)
					{
                        case "variablebitrate":
							return "VBR";

						case "constantbitrate":
						case "fixedquality":
						default:
							return "CBR";
					}
				}
				else if (string.Compare(attName, "constantbitrate", true) == 0 ||  string.Compare(attName, "vbruppercap", true) == 0)
				{
					// Config the value from h264.h264_1."constantbirate"
					int val = (Convert.ToInt32(value) / 1000); // the real value is in Kbps we need to change it to bps

					// Integer division truncates. For example, 4000000 gives 4000 and 1500 gives
					// 1.
					return val.ToString();
				}
				else if (string.Compare(attName, "maxframerate", true) == 0)
				{
					// The value is rounded before scaling. For example, 25 gives 2500, and 29.97
					// rounds to 30 and gives 3000.
					return (Math.Round(Convert.ToDouble(value)) * 100).ToString();
				}
			}

			// ioP Device return Video.VideoInput0e00xxxx should return xxxx
			if (string.Compare(compName, "channels", true) == 0)
			{
				if (string.Compare(attName, "videoinputid", true) == 0)
				{
					string[] tokens = value.Split(new char[] { '.' });
					string currentNum = string.Empty;
					string boardid = string.Empty;
					string specific = string.Empty;
					string eid = string.Empty;

					// The likes of Video.VideoInput0e001000 should be formatted as 1.
					int id = PSIAProtocolHelper.GenerateId(tokens[0], ref currentNum, ref boardid, ref eid, ref specific);

					return id.ToString();
				}
				else if (string.Compare(attName, "huelevel", true) == 0)
				{
					//this values will be later used in ApplyTranslationRulesForSetValue
					//find the range of hue
					int hueMin = -179;
					int hueMax = 180;

					// The range string is split on '-'. For example, -179-180 splits into ["",
					// "179", "180"], giving min -179 and max 180, while 0-255 gives 0 and 255. An
					// empty range keeps the defaults.
					string range = ((IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService")).GetPossibleValues(typeof(Ion.Services.Media.Video.VideoInput), "Hue");

					if (range != string.Empty)
					{
						string[] hueRange = range.Split('-');
						if (string.IsNullOrEmpty(hueRange[0])) //in this case hue value is negative
						{
							hueMin = int.Parse(hueRange[1]) * -1;
							hueMax = int.Parse(hueRange[2]);
						}
						else
						{
							hueMin = int.Parse(hueRange[0]);
							hueMax = int.Parse(hueRange[1]);
						}
					}

					//find the proportions hue value
					double hue = Convert.ToDouble(value);
					if (hue < 0)
						hue = hue - hueMin;
					 else
						hue = hue - hueMin;
					

					//so the values range should be from 0 to 100 according to the psia protocol
					if (hue > 0)
					{
						// Worked example: value 0 with min -179 and max 180 gives hue 179, then
						// 359 / 179 is about 2.006, and 100 / 2.006 rounds to 50. A shifted value
						// of 0 or below is returned unscaled.
						hue = Math.Round(100 /((Math.Abs(hueMin) + Math.Abs(hueMax)) / hue));
					}
						

					return hue.ToString();
				}
			}

			// audio
			if (string.Compare(compName, "audio", true) == 0)
			{
				if (string.Compare(attName, "audiocompressiontype", true) == 0)
				{
					switch (value)
					{
						case "ulaw":
							return "G.711ulaw";

						case "alaw":
							return "G.711alaw";

						case "raw":
							return "PCM";

						case "aac":
						default:
							return "AAC";
					}
				}
				else if (string.Compare(attName, "audioinputchannelid", true) == 0)
				{
					string[] tokens = value.Split(new char[] { '.' });
					string currentNum = string.Empty;
					string boardid = string.Empty;
					string specific = string.Empty;
					string eid = string.Empty;

					// The likes of Video.VideoInput0e001000 should be formatted as 1.
					return PSIAProtocolHelper.GenerateId(tokens[0], ref currentNum, ref boardid, ref eid, ref specific).ToString();
				}
			}

			if (string.Compare(compName, "controlprotocol", true) == 0)
			{
				// A transport that matches neither case falls through to the later rules and is
				// usually returned unchanged.
				if (string.Compare(attName, "streamingTransport", true) == 0)
				{
					// Streaming transports such as multicast udp, unicast rtp goes under rtp
					if (value.Contains("multicast_udp") || value.Contains("unicast_udp"))
					{
						return "RTSP";
					}
					// Seems like for HTTP there is not specific flag
					else if (value.Contains("http"))
					{
						return "HTTP";
					}
				}
			}

			if (string.Compare(compName, "deviceinfo", true) == 0 && string.Compare(attName, "macaddress", true) == 0)
			{
				// Convert the '-' separator to ':'
				return value.Replace('-', ':');
			}

			if (string.Compare(compName, "ipaddress", true) == 0)
			{
				if (string.Compare(attName, "addressingtype", true) == 0 && string.Compare(value, "staticip", true) == 0)
				{
					return "static";
				}
			}

			if (string.Compare(compName, "unicast", true) == 0)
			{
				if (string.Compare(attName, "rtptransporttype", true) == 0)
				{
					// Multicast supports only UDP other the second is ignored for now
					if (string.Compare(value, "RtpUdp", true) == 0)
					{
						return "RTP/UDP";
					}
					else if (string.Compare(value, "RtpTcp", true) == 0)
					{
						return "RTP/TCP";
					}

					return "RTP/UDP";
				}
			}

			if (string.Compare(compName, "status", true) == 0)
			{
				if (string.Compare(attName, "currentdevicetime", true) == 0)
				{
					// Datetime is given in the 2012.09.25 11:17:03 format translate it to 2012-09-25T11:17:03
					DateTime dateTime = DateTime.Parse(value, CultureInfo.InvariantCulture);

					return dateTime.ToString("yyyy-MM-ddTHH:mm:ss");
				}
				else if (string.Compare(attName, "deviceuptime", true) == 0)
				{
					string[] tokens = value.Split(new Char[] { ' ', 'd', 'h', 'm', 's' }, StringSplitOptions.RemoveEmptyEntries);

					// The value is split on spaces and the letters d, h, m and s. For example, 3d
					// 4h 5m 6s gives 3*86400 + 4*3600 + 5*60 + 6 = 273906 seconds. Fewer than four
					// numbers throws.
					TimeSpan timeSpan = new TimeSpan(Convert.ToInt32(tokens[0]), Convert.ToInt32(tokens[1]), Convert.ToInt32(tokens[2]), Convert.ToInt32(tokens[3]));

					return timeSpan.TotalSeconds.ToString();
				}
				else if (string.Compare(attName, "state", true) == 0 && ionAttName.StartsWith("inputpin"))
				{
					// Change the on off to active inactive
					if (string.Compare(value, "on", true) == 0)
					{
						return "active";
					}

					return "inactive";
				}
				else if (string.Compare(attName, "state", true) == 0 && ionAttName.StartsWith("outputrelay"))
				{
					// Change the on off to active inactive
					if (string.Compare(value, "open", true) == 0)
					{
						return "active";
					}

					return "inactive";
				}
			}

			if (string.Compare(compName, "time", true) == 0)
			{
				// Only an ntp value is upper-cased here, and any other time mode falls through
				// unchanged.
				if (string.Compare(attName, "timemode", true) == 0 && string.Compare("ntp", value, true) == 0)
				{
					return value.ToUpper();
				}
                else if (string.Compare(attName, "localtime", true) == 0)
                {
					// The device value is ignored, and the server's current local time is reported
					// instead.
					DateTime now = DateTime.Now;
					return now.ToString("yyyy-MM-ddTHH:mm:ss");
				}
				else if (string.Compare(attName, "timezone", true) == 0)
				{
					return IonTimeZoneInfo.DisplayNameToPosix(Convert.ToString(value));
				}
			}

			if (string.Compare(compName, "poweronstate", true) == 0)
			{
				if (string.Compare(attName, "defaultstate", true) == 0)
				{
					if (string.Compare(value, "open", true) == 0)
					{
						return "low";
					}
					return "high";
				}
				else if (string.Compare(attName, "outputstate", true) == 0)
				{
					if (string.Compare(value, "open", true) == 0)
					{
						return "low";
					}
					return "high";
				}
			}

			if (string.Compare(compName, "ports", true) == 0)
            {
				if (string.Compare(attName, "serialporttype", true) == 0)
				{
					// Any Rs485 variant reports RS485, and other port types are simply
					// upper-cased.
					if (value.StartsWith("Rs485"))
                    {
						return "RS485";
					}
					return value.ToUpper();
				}
				else if (string.Compare(attName, "paritytype", true) == 0)
				{
					return value.ToLower();
				}
				
			}

			// To cope with i9400EN
			if (value == "True" || value == "False")
            {
				return value.ToLower();
            }

			// No translation
			return value;
		}

		/// <summary>
		/// Rules are matched on substrings of the resolved name, and the first branch that matches
		/// wins. For example, any name containing timezone is handled as a time zone before the
		/// video checks are reached. Names matching no rule keep their value.
		/// </summary>
		private string ApplyTranslationRulesForSetValue(string name, string value)
		{
			if (name.Contains("datetimemode"))
			{
				return value.ToLower();
			}
			// the value that follows to psia protocol looks like +04:00:00,M3.5.0/3,M10.5.0
			else if (name.Contains("timezone"))
			{
				// Worked example: +04:00:00,M3.5.0/3,M10.5.0 gives offset 04:00:00 and two rule
				// parts. The three-part lookup is tried first, then the offset alone, and the
				// original value is returned if both fail.
				string[] parts = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				string translated = null;
				string offset = parts[0].Trim().Replace("+", string.Empty);
				if (parts.Length == 3)
				{
					translated = IonTimeZoneInfo.PosixToDisplayName(offset, parts[1].Trim(), parts[2].Trim());
				}

				if (string.IsNullOrEmpty(translated))
				{
					translated = IonTimeZoneInfo.PosixToDisplayName(offset);
				}

				if (translated != null)
				{
					return translated;
				}

				return value;
			}
			else if (name.Contains(".ratecontrol"))
			{
				if (string.Compare(value, "VBR", true) == 0)
				{
					return "variablebitrate";
				}
				else
				{
					return "constantbitrate";
				}
			}

			// The value is multiplied by 1000; for example, 4000 becomes 4000000. A value above
			// about 2.1 million overflows the multiplication.
			if (name.StartsWith("videoinput") && name.EndsWith(".bitrate"))
			{
				// psia its given in kbps here we should transform it to bps
				return (Convert.ToInt32(value) * 1000).ToString();
			}
			else if (name.StartsWith("videoinput") && name.EndsWith(".framerate"))
			{
				// Math.Round rounds halves to even. For example, 2500 gives 25, 2997 gives 30 and
				// 2850 gives 28.
				return (Math.Round(Convert.ToDouble(value) / 100)).ToString();
			}
			else if (name.StartsWith("videoinput") && name.EndsWith(".codectype"))
			{
				// The value is ignored, and the second dotted segment of the name is sent. For
				// example, x.y.codectype sends y.
				return name.Split('.')[1];
			}
			else if (name.StartsWith("videoinput") && name.EndsWith(".hue"))
			{
				//find the range of hue
				int hueMin = -179; // so this values are set as default in relation with Ui limitations
				int hueMax = 180;
				string range = ((IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService")).GetPossibleValues(typeof(Ion.Services.Media.Video.VideoInput), "Hue");
				if (range != string.Empty)
				{
					string[] hueRange = range.Split('-');
					if (string.IsNullOrEmpty(hueRange[0])) //in this case hue value is negative
					{
						hueMin = int.Parse(hueRange[1]) * -1;
						hueMax = int.Parse(hueRange[2]);
					}
					else
					{
						hueMin = int.Parse(hueRange[0]);
						hueMax = int.Parse(hueRange[1]);
					}
				}
				//find the proportions hue value
				decimal hue = Convert.ToDecimal(value);
				//so the values range should be from 0 to 100 according to the psia protocol
				hue = hue / 100;
				// Inverse of the GET mapping: 50 becomes 0.5, then -179 + 0.5 * 359 gives 0.5,
				// which decimal rounding to even turns into 0.
				return Convert.ToString(Math.Round((hueMin + hue * (Math.Abs(hueMin) + Math.Abs(hueMax)))));
			}
			// audio
			else if (name.StartsWith("audio") && name.EndsWith(".codectype"))
			{
				switch (value)
				{
					case "G.711ulaw":
						return "ulaw";

					case "G.711alaw":
						return "alaw";

					case "PCM":
						return "raw";

					case "AAC":
					default:
						return "aac";
				}
			}

			// relay
			else if (name.StartsWith("outputrelay") && name.EndsWith(".defaultstate"))
			{
				// high maps to open, and low or any other value maps to open or closed as listed,
				// with unknown values treated as high.
				switch (value)
				{
					case "high":
						return "open";
					case "low":
						return "closed";

					default:
						return "open";
				}
			}
			else if(name.StartsWith("outputrelay") && name.EndsWith(".state"))
            {
				switch (value)
				{
					case "high":
						return "open";
					case "low":
						return "closed";

					default:
						return "open";
				}
			}
			// serial port
			else if (name.StartsWith("serialport"))
            {
				// The mode is mapped to the device spelling, and unknown modes pass through. The
				// parity value gets its first letter upper-cased, so an empty parity value throws
				// IndexOutOfRangeException.
				if (name.EndsWith(".mode"))
                {
					switch (value)
					{
						case "RS485":
							return "Rs485-2";

						case "RS422":
							return "Rs422";

						case "RS232":
							return "Rs232";

						default:
							return value;
					}
				}
				else if (name.EndsWith("parity"))
                {
					// first letter uppercase
					return char.ToUpper(value[0]) + value.Substring(1);
				}
            }

			// No translation done.
			return value;
		}

		private void ApplyTranslationRulesAfterSetValue(HttpAttribute httpAttribute)
		{
		}

		/// <summary>
		/// Each /components/component node becomes a top-level service component, keyed by name in
		/// m_Components and by xml.name in m_PSIAComponents. Its subtree is built by the component
		/// constructor from the node. A node with a missing attribute or a duplicate key is skipped
		/// silently. If only the second Add fails, the component stays in m_Components alone.
		/// </summary>
		private void ParseHttpComponentAttribute()
		{
			XmlDocument doc = new XmlDocument() { XmlResolver = null };
			doc.LoadXml(Resource.HttpAttributesPSIA);

			XmlNodeList nodeList = doc.SelectNodes("/components/component");
			for (int componentIndex = 0, componentIndexTo = nodeList.Count; componentIndex < componentIndexTo; ++componentIndex)
			{
				try
				{
					XmlNode node = nodeList[componentIndex];
					HttpPSIAMappingComponent httpComponent = new HttpPSIAMappingComponent(node, node.Attributes["name"].Value);

					httpComponent.Name = node.Attributes["name"].Value;
					httpComponent.XmlName = node.Attributes["xml.name"].Value;
					httpComponent.MappingComponentType = PSIAMappingComponentType.service;

					m_Components.Add(httpComponent.Name, httpComponent);
					m_PSIAComponents.Add(httpComponent.XmlName, httpComponent);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Walks the dotted request from a top-level component through known children. Unknown text
		/// tokens are skipped, and a negative number returns null. The first non-negative number
		/// sets PrimaryId while it is -1, and later ones set SecondaryId. For example, a.b.3.c.7
		/// ends on c with PrimaryId 3 and SecondaryId 7. A second call on the same result puts
		/// every number into SecondaryId.
		/// </summary>
		private HttpPSIAMappingComponent GetResourceMappingComponent(HttpPSIAMappingParsingResult result)
		{
			string[] tokens = result.Request.Split('.');
			if (m_Components.ContainsKey(tokens[0]))
			{
				HttpPSIAMappingComponent mapping = m_Components[tokens[0]];
				for (int i = 1; i < tokens.Length; i++)
				{
					if (mapping.Components.ContainsKey(tokens[i]))
					{
						mapping = mapping.Components[tokens[i]];
					}
					else
					{
						int id = -1;
						if (Int32.TryParse(tokens[i], out id))
						{
							if (id >= 0)
							{
								// Integer type sub-resources are channel/playback/region ids that might also be included in the query string.
								if (result.PrimaryId != -1)
								{
									// Its is a subresource or specific-grouped one that requires two ids. The first one is channel related and the second one is playback or region related
									result.SecondaryId = id;
								}
								else
								{
									// Is an action resource that requires a specific channel
									result.PrimaryId = id;
								}
							}
							else
							{
								// Invalid argument, just exit.
								return null;
							}
						}
					}
				}

				return mapping;
			}

			return null;
		}

		/// <summary>
		/// Uses the same walk without recording ids, then looks up the last token among the
		/// attributes of the deepest component reached. For example, a.b.x with x not a child of b
		/// finds attribute x on b, or null.
		/// </summary>
		private HttpPSIAMappingAttribute GetResourceMappingComponentAttribute(string name)
		{
			string[] tokens = name.Split('.');
			if (m_Components.ContainsKey(tokens[0]))
			{
				HttpPSIAMappingComponent mapping = m_Components[tokens[0]];
				for (int i = 1; i < tokens.Length; i++)
				{
					if (mapping.Components.ContainsKey(tokens[i]))
					{
						mapping = mapping.Components[tokens[i]];
					}
					else
					{
						int id = -1;
						if (Int32.TryParse(tokens[i], out id))
						{
							if (id < 0)
							{
								return null;
							}
						}
					}
				}

				if (mapping.Attributes.ContainsKey(tokens[tokens.Length - 1]))
				{
					return mapping.Attributes[tokens[tokens.Length - 1]];
				}
			}

			return null;
		}

		private void InternalLogRequest(string message)
		{
			InternalLogRequest(message, true);
		}

		/// <summary>
		/// Checks on every call whether the user-defined logger is active. The trace file is opened
		/// on first use and overwritten, not appended. Every write is flushed, and the lock
		/// serialises writers from concurrent requests. Full format prefixes an invariant-culture
		/// timestamp and the managed thread id.
		/// </summary>
		private void InternalLogRequest(string message, bool fullFormat)
		{
			lock (m_LoggerLock)
			{
				if (!IonLogger.GetInstance().IsUserDefinedLoggerActive(c_LoggerName))
				{
					return;
				}

				if (m_Writer == null)
				{
					m_Writer = new StreamWriter(Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(HttpConstants.c_HttpRequestLoggerStoreId, true).FullName, c_LoggerName + ".txt"), false);
				}

				if (m_Writer != null)
				{
					if (fullFormat)
					{
						m_Writer.WriteLine(string.Format("{0} - [{1}] - {2}", DateTime.Now.ToString(CultureInfo.InvariantCulture), System.Threading.Thread.CurrentThread.ManagedThreadId, message ));
					}
					else
					{
						m_Writer.WriteLine(message);
					}

					m_Writer.Flush();
				}
			}
		}
		#endregion


		#region Private Data Members

		/// <summary>
		/// Static, so the two-request limit applies across every instance of the module.
		/// </summary>
		private static Semaphore s_RequestSemaphore = new Semaphore(2, 2);
		private static readonly string c_Version = "1.0";
		private static readonly string c_Namespace = "urn:psialliance-org";
		private static readonly string c_LoggerName = "http.psia";

		private Ion.Framework.Logging.ILogger m_Logger;
		private Ion.Framework.Logging.IUserAccessLogger m_UALogger;
		private StreamWriter m_Writer;
		private object m_LoggerLock = new object();
		/// <summary>
		/// Keyed by the component name attribute; path tokens are lower-cased before lookup.
		/// </summary>
		private Dictionary<string, HttpPSIAMappingComponent> m_Components = new Dictionary<string, HttpPSIAMappingComponent>();
		/// <summary>
		/// Keyed by the component xml.name attribute.
		/// </summary>
		private Dictionary<string, HttpPSIAMappingComponent> m_PSIAComponents = new Dictionary<string, HttpPSIAMappingComponent>();
		/// <summary>
		/// Keyed by request path and query. The dictionary object itself is the lock for every read
		/// and write.
		/// </summary>
		private Dictionary<string, HttpRequestCache> m_HttpRequestCache = new Dictionary<string, HttpRequestCache>();
		private bool m_CacheOnStart;
		private OnCacheRequest m_OnCacheRequest;
		/// <summary>
		/// Guards the lazy fetch of the web server service together with the warm-up request.
		/// </summary>
		private object m_lockObject = new object();
		private IInternalWebServerService m_InternalWebServerService = null;
		#endregion
	}
}
