/*
 * Handles HTTP requests for paths of the form /services/name.ion. PreProcessRequest runs first and
 * decides whether the request needs authentication. Process then takes a pooled HttpRequestArgs,
 * parses the request and dispatches it to the HttpService registered under the name without its
 * .ion suffix. It writes the service's result in the format the args select. Errors become err
 * elements in a failed ionrsp envelope, or a bare HTTP status for firmware update errors. Process
 * shares per-request data through AltetixCallContext and returns the args to the pool in its
 * finally block; requests can be logged to a text file held open in m_Writer.
 */
using System;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Permissions;
using Ionic.Zip;

using HttpServer;
using WebSocketSharp;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Http;
using Ion.Framework.Logging;

using Ion.Services.Core;
using Ion.Services;

using Ion.Services.Ports;
using Ion.Services.Ports.Common;


using Ion.Services.Media.Common;
using Ion.Services.Media;
using Ion.Common;


using System.Threading;
using System.Xml.Linq;


namespace Ion.Services.Web.Core
{
	public class HttpServiceModule : HttpModuleBase
	{
		/// <summary>
		/// Name of the user-defined logger; it also names the request log file, giving
		/// http.altetix.txt.
		/// </summary>
		private static readonly string c_LoggerName = @"http.altetix";
		private readonly ILogger m_Logger;
		private readonly IUserAccessLogger m_UALogger;
		private IInternalWebServerService m_InternalWebServerService;
		private StreamWriter m_Writer;


        public HttpServiceModule()
		{
			m_Name = "Altetix";
			m_Logger = IonLogger.GetInstance();
			// The same logger instance is used for user-access records; the cast throws
			// InvalidCastException if it does not implement IUserAccessLogger.
			m_UALogger = (IUserAccessLogger)m_Logger;
			m_Logger.CreateUserDefinedLogger(c_LoggerName, false);
		}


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

		public override bool CanHandle(Uri uri)
		{
			// Example: /services/system.ion splits into services and system.ion, and .ion sits at
			// index 6, so the path is handled. A path with three segments is refused, and so is
			// /services/.ion, where .ion sits at index 0.
			string[] parts = uri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 2)
			{
				if (string.Compare(parts[0], "services", true) == 0)
				{
					if (parts[1].IndexOf(".ion") > 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Sets request.AuthenticationRequired, returning as soon as a rule decides. The checks run
		/// in this order: RTSP tunnel, loopback host with a valid internal session token, open
		/// selectors and actions in the query, JPEG snapshot source, then the remaining requests.
		/// </summary>
		public override void PreProcessRequest(IHttpRequest request, IHttpClientContext context)
		{
			// Only the media service's RTSP tunnel (sel=media) goes without HTTP authentication: the RTSP
			// server authenticates every request the tunnel carries.
			bool rtspTunnel = request.Uri.AbsolutePath.EndsWith("/media.ion", StringComparison.OrdinalIgnoreCase)
				&& (string.Compare(request.QueryString["sel"]?.Value, "media", true) == 0) && !request.QueryString.Contains("action");
			// The tunnel is recognised either by its Accept types or by its Content-Type; either
			// match skips authentication.
			if (rtspTunnel && (request.AcceptTypes != null) && (request.AcceptTypes.Contains("application/x-rtsp-tunnelled")))
			{
				request.AuthenticationRequired = false;
				return;
			}
			if (rtspTunnel && (!string.IsNullOrEmpty(request.ContentType)) && (string.Compare(request.ContentType, "application/x-rtsp-tunnelled", true) == 0))
			{
				request.AuthenticationRequired = false;
				return;
			}

			// Loopback requests skip authentication only when the X-Internal-Session-Token header
			// is present and validates.
			if ((request.Uri.Host == "127.0.0.1") || (request.Uri.Host == "localhost"))
			{
				if (request.Headers["X-Internal-Session-Token"] != null)
				{
					if (InternalSessionToken.GetInstance().Validate(request.Headers["X-Internal-Session-Token"]))
					{
						request.AuthenticationRequired = false;
						return;
					}
				}
			}
			// Splitting on =, & and ? flattens the query into alternating keys and values, so the
			// value of a key is read at i + 1. For example, ?sel=discover&x=1 yields sel,
			// discover, x, 1.
			string[] parts = request.Uri.Query.Split(new char[] { '=', '&', '?' }, StringSplitOptions.RemoveEmptyEntries);

			// Stays true unless one of the listed selectors, or changepassword, is found; the
			// check after the loop skips authentication when it has turned false.
			var notNeedAuth = true;
			for (int i = 0; i < parts.Length; ++i)
			{
				if (string.Compare(parts[i], "sel", true) == 0)
				{
					if (string.Compare(parts[i + 1], "discover", true) == 0)
					{
						notNeedAuth = false;
						break;
					}
					else if (string.Compare(parts[i + 1], "discoveroem", true) == 0)
					{
						notNeedAuth = false;
						break;
					}
					else if (string.Compare(parts[i + 1], "echo", true) == 0)
					{
						notNeedAuth = false;
						break;
					}
				}
				else if (string.Compare(parts[i], "action", true) == 0)
				{
					// changepassword is open only while access-control security has not yet been
					// initialized; afterwards it falls through to the later checks.
					if (string.Compare(parts[i + 1], "changepassword", true) == 0 && !AccessControlService.IsSecurityInitialized)
					{
						notNeedAuth = false;
						break;
					}
				}
			}

			if (!notNeedAuth)
			{
				request.AuthenticationRequired = false;
				return;
			}

			// Check for stream request - if so no need to authenticate here - the stream will be authenticated by the stream module
			if (request.Uri.Query.Contains("sel=jpeg"))
			{
				// Without ? as a separator the first key keeps its leading ?, but source is
				// matched as a whole element. For example, ?sel=jpeg&source=abc gives ?sel, jpeg,
				// source, abc, so pos is 2 and the source is abc. When no source key is present,
				// this method leaves AuthenticationRequired unchanged.
				List<string> pairs = new List<string>(request.Uri.Query.Split(new char[] { '=', '&' }, StringSplitOptions.RemoveEmptyEntries));
				int pos = pairs.IndexOf("source");
				if (pos != -1)
				{
					// Authentication is skipped only when the media service is available and
					// reports the snapshot source as not expired.
					var mediaService = OnVifHelper.GetInstance() as IOnVifServiceMedia;
                    if (mediaService == null)
                    {
                        request.AuthenticationRequired = true;
                        return;
                    }

                    if (mediaService.IsOnVifSnapshotSourceExpired(pairs[pos + 1]))
					{
						request.AuthenticationRequired = true;
						return;
					}
					request.AuthenticationRequired = false;
					return;
				}
			}
			else
			{
				// A firmware upload marks the system service busy and registers a client-close
				// handler that clears the flag again; the handler is attached before the flag is
				// raised.
				if (request.Uri.Query.Contains("=updatefirmware") && context != null)
				{
	                // The lambda captures the cbObject variable itself, so Reseted persists
	                // between calls and the handler clears the busy flag at most once.
	                var cbObject = new CbObj
	                {
	                    Reseted = false
	                };
	                var ss = (SystemService)ServiceManager.GetInstance().GetService("SystemService");
					context.OnClientClose += () =>
					{
						if (!cbObject.Reseted)
						{
							ss.FirmwareUploadInProgress(false);
							cbObject.Reseted = true;
						}
					};

					ss.FirmwareUploadInProgress(true);
				}

				// Every request outside the sel=jpeg branch that reaches this point requires
				// authentication, firmware uploads included.
				request.AuthenticationRequired = true;
			}
		}

		/// <summary>
		/// Always returns true; failures are reported in the response body or status instead. The
		/// try block only fills componentResponse, status and args.ResponseFormat, and the finally
		/// block turns them into the response, so caught exceptions still produce a reply.
		/// </summary>
		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			StringBuilder content = new StringBuilder();
			string componentResponse = null;
			bool status = true;
			HttpRequestArgs args = null;
			string serviceFriendlyName = string.Empty;
			ListenerBindingInfo listenerBindingInfo = null;
            bool skipLogging = false;

            try
			{
				// Checked back in by the inner finally block at the end of this method.
				args = WebServerService.HttpRequestArgsPool.Checkout();

				base.Process(request, response, session);
                if (request.Uri.Query.Contains(@"sel=echo"))
                    skipLogging = true;

                if ((!skipLogging) && LoggerActive)
				{
					m_Logger.Log(TraceModule.c_Web, TraceLevel.VerboseInfo, "ProcessRequest:" + request.Uri.ToString());
					InternalLogRequest(string.Format("Request: {0} from client: {1} : {2}\r\n", request.Uri.ToString(), request.Headers["remote_addr"], request.Headers["remote_port"]));
				}

				// Looked up once and cached for later requests.
				if (m_InternalWebServerService == null)
				{
					m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService("WebServerService");
				}
				// The listener_port header selects the binding; Convert.ToInt32 turns a missing
				// header into 0.
				listenerBindingInfo = m_InternalWebServerService.GetListenerBindingInfo(Convert.ToInt32(request.Headers[@"listener_port"]));
				if (listenerBindingInfo != null)
				{
					// add the target alias to the current call context
					AltetixCallContext.GetInstance()["tid"] = listenerBindingInfo;
					AltetixCallContext.GetInstance()["lep"] = request.Headers["local_endpoint"];
					AltetixCallContext.GetInstance()["rep"] = request.Headers["remote_addr"];
				}

				//Check content language
				if (request.Headers["ci"] != null)
				{
					// An unknown culture name makes GetCultureInfo throw CultureNotFoundException,
					// which the general handler below reports as a 500 err element.
					Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(request.Headers["ci"]);
				}

				// OPTIONS requests skip parsing and dispatch; the finally block answers them with
				// empty text/plain headers.
				if (string.Compare(request.Method, "OPTIONS", true) == 0)
				{
					args.ResponseFormat = ResponseFormat.options;
				}
				else
				{
					//Get the service friendly name: it should be the last part of the query
					serviceFriendlyName = (string)request.UriParts.GetValue(request.UriParts.Length - 1);
					// Example: for system.ion, index is 6 and Remove(6, 4) looks up the service
					// system. serviceFriendlyName keeps .ion and later becomes the outer element
					// name of a successful reply.
					int index = serviceFriendlyName.IndexOf(".ion");

					HttpContext httpContext = new HttpContext(request, response, session, listenerBindingInfo);

					//Get arguments of the http request
					if (!args.Parse(request))
					{
						throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
					}

					// The version check applies only when an API version above 0 is configured; a
					// request with a lower IonVersion is refused.
					if ((HttpServicesManager.GetInstance().IonApiVersion > 0) && (args.IonVersion < HttpServicesManager.GetInstance().IonApiVersion))
						throw new IonException("E_VERSION_NOTCOMPATIBLE", 402);

					HttpService httpService = HttpServicesManager.GetInstance().GetHttpService(serviceFriendlyName.Remove(index, 4));
					if (httpService == null)
					{
						throw new IonException("E_SERVICE_NOT_FOUND", 100, serviceFriendlyName);
					}

					// Payload logging also depends on the request log being active, which
					// InternalLogRequest checks itself.
					if ((args.Payload != null) && (args.Payload.Length > 0) && (!skipLogging))
					{
						InternalLogRequest("Payload before processing", false);
						InternalLogRequest(string.Format("{0}", args.Payload), false);
					}

					componentResponse = httpService.ProcessRequest(httpContext, args);

					//User action logging
					if (args.IsSetAccess)
					{
						// Set requests write one user-access record whose text joins the ToString
						// of every component in the request's component list.
						StringBuilder attributes = new StringBuilder();
						foreach (HttpComponent component in args.HttpComponentList)
						{
							attributes.Append(component.ToString());
						}
						m_UALogger.Log(TraceModule.c_Web, UserAccessAction.heSet, attributes.ToString());
					}

					if (!skipLogging)
					{
						InternalLogRequest("Payload after processing", false);
						InternalLogRequest(string.Format("{0}\r\n", componentResponse), false);
					}
				}
			}
			catch (SecurityException ex)
			{
				// A security exception yields a failed textxml reply with code 401 and the
				// exception message.
				args.ResponseFormat = ResponseFormat.textxml;
				status = false;
				componentResponse = string.Format("<err code=\"401\" msg=\"{0}\" />", ex.Message);

				m_Logger.Log(TraceModule.c_Web, TraceLevel.Error, "ProcessRequest:{0}", componentResponse);

			}
			catch (IonException inner)
			{
				// The err code is the exception's HResult; the full exception text goes only to
				// the log.
				status = false;
				componentResponse = string.Format("<err code=\"{1}\" msg=\"{0}\" />", inner.Message, inner.HResult);
				args.ResponseFormat = ResponseFormat.textxml;

				m_Logger.Log(TraceModule.c_Web, TraceLevel.Error, "ProcessRequest:{0}{1}{2}", componentResponse, Environment.NewLine, inner);
			}
			catch (OnvifFirmwareUpdateException)
			{
				// Firmware update errors return a bare HTTP 415 through the httperror branch;
				// status stays true and no XML is produced.
				args.ResponseFormat = ResponseFormat.httperror;
				args.ErrorCode = 415;
			}
			catch (Exception exe)
			{
				//Not expected: return an unauthorized error {401} if the exception is a security exception
				//otherwise generate a dedault error
				if (exe.InnerException is SecurityException)
				{
					// Only the direct inner exception is tested for a security exception; deeper
					// ones fall to the search below.
					args.ResponseFormat = ResponseFormat.textxml;
					status = false;
					componentResponse = string.Format("<err code=\"401\" msg=\"{0}\" />", exe.InnerException.Message);
					m_Logger.Log(TraceModule.c_Web, TraceLevel.Error, "ProcessRequest:{0}", componentResponse);
				}
				else
				{
					bool specificErrorGenerated = false;
					if (exe.InnerException != null)
					{
						// Walks the inner-exception chain and reports the first IonException
						// found, with its HResult as the code. Without one, a 500 err carrying the
						// outer message is produced.
						Exception tempException = exe.InnerException;
						while (tempException != null)
						{
							if (tempException is IonException)
							{
								specificErrorGenerated = true;

								status = false;
								args.ResponseFormat = ResponseFormat.textxml;
								componentResponse = string.Format("<err code=\"{1}\" msg=\"{0}\" />", tempException.Message, ((IonException)tempException).HResult);
								m_Logger.Log(TraceModule.c_Web, TraceLevel.Error, "ProcessRequest:{0} - Error: {1}{2}{3}", request.Uri, componentResponse, Environment.NewLine, exe);

								break;
							}
							tempException = tempException.InnerException;
						}
					}

					if (!specificErrorGenerated)
					{
						status = false;
						args.ResponseFormat = ResponseFormat.textxml;
						componentResponse = string.Format("<err code=\"500\" msg=\"{0}\" />", exe.Message);
						m_Logger.Log(TraceModule.c_Web, TraceLevel.Error, "ProcessRequest:{0}{1}{2}", componentResponse, Environment.NewLine, exe);
					}
				}
			}
			finally
			{
				if (args != null)
				{
					try
					{
						// tid and lep are removed only when tid was set, that is, when a listener
						// binding was found.
						if (AltetixCallContext.GetInstance()["tid"] != null)
						{
							AltetixCallContext.GetInstance().Remove("tid");
							AltetixCallContext.GetInstance().Remove("lep");
						}

						//Send the response now
						if (args.ResponseFormat == ResponseFormat.textxml)
						{
							// On success the component response is nested inside an element named
							// after the service, such as system.ion, and inside that an element
							// named after args.Target. On failure the err element sits directly
							// under ionrsp with stat fail.
							response.ContentType = "text/xml; charset=\"UTF-8\"";
							content.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
							if (!string.IsNullOrEmpty(args.StyleSheet))
							{
								content.AppendFormat("<?xml-stylesheet type=\"text/xsl\" href=\"{0}\"?>", args.StyleSheet);
								content.AppendLine();
							}
							var utcNow = DateTime.UtcNow;
							content.AppendLine(string.Format("<ionrsp stat=\"{0}\" timestamp='{1}' utctime='{2}'>", (status ? "ok" : "fail"), utcNow.ToString(CultureInfo.InvariantCulture), utcNow.ToString(@"HH:mm:ss.fff")));
							if (status)
							{
								content.AppendLine(string.Format("<{0}>", serviceFriendlyName));
								content.AppendLine(string.Format("<{0}>", args.Target));
							}
							content.AppendLine(componentResponse);
							if (status)
							{
								content.AppendLine(string.Format("</{0}>", args.Target));
								content.AppendLine(string.Format("</{0}>", serviceFriendlyName));
							}
							content.AppendLine(@"</ionrsp>");
							response.Status = System.Net.HttpStatusCode.OK;
							var message = content.ToString();
							// Skipped when response.Sent is already true.
							if (!response.Sent) response.Send(message);
						}
						else if (args.ResponseFormat == ResponseFormat.persisttextxml)
						{
							// Here componentResponse is the path of a file whose contents form the
							// middle of a three-part body between the envelope header and footer.
							response.ContentType = "text/xml; charset=\"UTF-8\"";

							StringBuilder headerContent = new StringBuilder();
							StringBuilder footerContent = new StringBuilder();

							headerContent.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
							if (!string.IsNullOrEmpty(args.StyleSheet))
							{
								headerContent.AppendFormat("<?xml-stylesheet type=\"text/xsl\" href=\"{0}\"?>", args.StyleSheet);
								headerContent.AppendLine();
							}
							var utcNow = DateTime.UtcNow;
							headerContent.AppendLine(string.Format("<ionrsp stat=\"{0}\" timestamp='{1}' utctime='{2}'>", (status ? "ok" : "fail"), utcNow.ToString(CultureInfo.InvariantCulture), utcNow.ToString(@"HH:mm:ss.fff")));
							if (status)
							{
								headerContent.AppendLine(string.Format("<{0}>", serviceFriendlyName));
								headerContent.AppendLine(string.Format("<{0}>", args.Target));
								footerContent.AppendLine(string.Format("</{0}>", args.Target));
								footerContent.AppendLine(string.Format("</{0}>", serviceFriendlyName));
							}
							footerContent.AppendLine(@"</ionrsp>");

							response.Status = System.Net.HttpStatusCode.OK;

							if (!response.Sent) response.SendMultipart(headerContent.ToString(), componentResponse, footerContent.ToString());

							// The file is deleted whether or not it was sent here.
							File.Delete(componentResponse);
						}
						else if (args.ResponseFormat == ResponseFormat.imagejpeg)
						{
							// For JPEG only the content type and status are set; this method
							// writes no body.
							response.ContentType = "image/jpeg";
							response.Status = System.Net.HttpStatusCode.OK;
						}
						else if (args.ResponseFormat == ResponseFormat.compressedxml)
						{
							// The file named by componentResponse is sent as gzip-encoded XML and,
							// unlike filexml, is not deleted afterwards.
							response.ContentType = "text/xml";
							response.AddHeader("Content-Encoding", "gzip");
							response.Status = System.Net.HttpStatusCode.OK;

							response.WriteFile(componentResponse);
						}
						else if (args.ResponseFormat == ResponseFormat.compressedfile)
						{
							// Content-Disposition carries only the file name, not the directory
							// part of the path.
							var fi = new FileInfo(componentResponse);

							response.ContentType = "application/x-tar";
							response.AddHeader("Content-Disposition", "attachment; filename=" + fi.Name);
							response.Status = System.Net.HttpStatusCode.OK;

							if (!string.IsNullOrEmpty(componentResponse))
							{
								response.WriteFile(componentResponse);
							}
						}
						else if (args.ResponseFormat == ResponseFormat.compressedinmemfile)
						{
							// componentResponse holds only the download name here; the body comes
							// from args.InMemoryFile, whose length is sent as Content-Length.
							response.ContentType = "application/x-tar";
							response.ContentLength = args.InMemoryFile.Length;
							response.AddHeader("Content-Disposition", "attachment; filename=" + componentResponse);
							response.Status = System.Net.HttpStatusCode.OK;
							response.SendHeaders();
							response.SendBody(args.InMemoryFile);
						}
						else if (args.ResponseFormat == ResponseFormat.filexml)
						{
							// Content-Length is taken from the file size before sending, and the
							// file is deleted after it is written.
							var fi = new FileInfo(componentResponse);

							response.ContentType = "text/xml";
							response.AddHeader("Content-Disposition", "attachment; filename=" + fi.Name);
							response.ContentLength = fi.Length;
							response.Status = System.Net.HttpStatusCode.OK;

							response.SendHeaders();
							response.WriteFile(componentResponse);

							File.Delete(componentResponse);
						}
						else if (args.ResponseFormat == ResponseFormat.binaryfile)
						{
							var fi = new FileInfo(componentResponse);

							response.Status = System.Net.HttpStatusCode.OK;

							if (fi.Exists)
							{
								// The content type follows the extension, and the match is
								// case-sensitive, so report.PDF is sent as
								// application/octet-stream.
								if (componentResponse.EndsWith(@".pdf"))
								{
									response.ContentType = "application/pdf";
								}
								else if (componentResponse.EndsWith(@".csv"))
								{
									response.ContentType = "text/csv";
								}
								else
								{
									response.ContentType = "application/octet-stream";
								}

								response.AddHeader("Content-Disposition", "attachment; filename=" + fi.Name);
								response.ContentLength = fi.Length;
								response.SendHeaders();

								if (!string.IsNullOrEmpty(componentResponse))
								{
									response.WriteFile(componentResponse);
								}
							}
							else
							{
								// A missing file still answers 200, with an empty body.
								response.ContentLength = 0;
								response.SendHeaders();
							}
						}
						else if (args.ResponseFormat == ResponseFormat.binarymem)
						{
							response.ContentType = "application/octet-stream";
							response.ContentLength = args.InMemoryStream.Length;
							response.Status = System.Net.HttpStatusCode.OK;

							response.SendHeaders();
							response.SendBody(args.InMemoryStream);
						}
						else if (args.ResponseFormat == ResponseFormat.xmlmem)
						{
							// Builds the same envelope as textxml, but streams args.InMemoryStream
							// as the middle part and separates the nested start and end tags with
							// a bare newline.
							response.ContentType = "text/xml; charset=\"UTF-8\"";
							response.Status = System.Net.HttpStatusCode.OK;

							var utcNow = DateTime.UtcNow;

							StringBuilder headerContent = new StringBuilder();
							StringBuilder footerContent = new StringBuilder();

							headerContent.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
							if (!string.IsNullOrEmpty(args.StyleSheet))
							{
								headerContent.AppendLine(@"<?xml-stylesheet type=""text/xsl"" href=""" + args.StyleSheet + @"""?>");
							}

							headerContent.AppendLine(string.Format("<ionrsp stat=\"{0}\" timestamp='{1}' utctime='{2:HH:mm:ss.fff}'>", (status ? "ok" : "fail"), utcNow.ToString(CultureInfo.InvariantCulture), utcNow));

							if (status)
							{
								headerContent.AppendLine("<" + serviceFriendlyName + ">\n<" + args.Target + ">");
								footerContent.AppendLine("</" + args.Target + ">\n</" + serviceFriendlyName + ">");
							}
							footerContent.AppendLine("</ionrsp>");

							if (!response.Sent)
								response.SendMultipart(headerContent.ToString(), args.InMemoryStream, footerContent.ToString());
						}
						else if (args.ResponseFormat == ResponseFormat.textplain)
						{
							// Plain text is sent in ASCII, with a CRLF appended to the component
							// response.
							response.Encoding = Encoding.ASCII;
							response.ContentType = "text/plain";
							content.Append(componentResponse);
							content.Append("\r\n");
							response.Status = System.Net.HttpStatusCode.OK;
							
							var message = content.ToString();
							if (!response.Sent) response.Send(message);
						}
						else if (args.ResponseFormat == ResponseFormat.options)
						{
							//Send the default headers
							response.ContentType = "text/plain";
							response.ContentLength = 0;
							response.Status = System.Net.HttpStatusCode.OK;

							response.SendHeaders();
						}
						else if (args.ResponseFormat == ResponseFormat.httperror)
						{
							//Send the default headers
							response.ContentType = "text/plain";
							response.ContentLength = 0;
							// The status code is the numeric ErrorCode cast to HttpStatusCode, for
							// example 415 from the firmware handler.
							response.Status = (System.Net.HttpStatusCode)args.ErrorCode;

							response.SendHeaders();
						}

                        if ((!request.Uri.Query.Contains(@"sel=echo")) && LoggerActive)
						{
							m_Logger.Log(TraceModule.c_Web, TraceLevel.VerboseInfo, "Terminating Request:" + request.Uri.ToString());
						}
					}
					catch
					{
						//We get here if the client was disconnected before the response
						//could be send.
					}
					finally
					{
						// Runs even when sending failed, so the args return to the pool and the
						// binding's CallComplete handlers are invoked once and then detached.
						WebServerService.HttpRequestArgsPool.Checkin(args);

						if (listenerBindingInfo?.CallComplete != null)
						{
							listenerBindingInfo.CallComplete();
						}
						// remove all delegates as this instance can be reused by another source.
						if (listenerBindingInfo?.CallComplete != null)
						{
							foreach (MulticastDelegate del in listenerBindingInfo.CallComplete.GetInvocationList())
							{
								listenerBindingInfo.CallComplete = (CallCompleteDelegate)Delegate.Remove(listenerBindingInfo.CallComplete, del);
							}
						}
					}
				}
			}

			return true;
		}

		private void InternalLogRequest(string message)
		{
			InternalLogRequest(message, true);
		}

		/// <summary>
		/// Writes only while the http.altetix user-defined logger is active. fullFormat prefixes
		/// local time and the managed thread id, while payload lines are written bare. Each line is
		/// flushed at once.
		/// </summary>
		private void InternalLogRequest(string message, bool fullFormat)
		{
			if (!m_Logger.IsUserDefinedLoggerActive(c_LoggerName))
				return;

			if (m_Writer == null)
			{
				// Opened once with append set to false, so this instance's first write truncates
				// any existing file; the writer is then reused until Dispose.
				m_Writer = new StreamWriter(Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(HttpConstants.c_HttpRequestLoggerStoreId, true).FullName, c_LoggerName + @".txt"), false);
			}
			if (m_Writer != null)
			{
				if (fullFormat)
				{
					m_Writer.WriteLine(string.Format("{0} - [{1}] - {2}",
					DateTime.Now.ToString(CultureInfo.InvariantCulture),
												 Thread.CurrentThread.ManagedThreadId,
												 message));
				}
				else
				{
					m_Writer.WriteLine(message);
				}
				m_Writer.Flush();
			}
		}

	    /// <summary>
	    /// Holds the flag the client-close handler uses to clear the firmware upload state only
	    /// once.
	    /// </summary>
	    private struct CbObj
	    {
	        public bool Reseted;
	    }
	}
}
