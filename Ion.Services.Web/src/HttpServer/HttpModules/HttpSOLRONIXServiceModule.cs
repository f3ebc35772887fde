/*
 * Accepts a fixed set of camera-style URLs and rewrites each one into a request for the media HTTP
 * service with an mjpeg source query. CanHandle claims these paths once the module is started.
 * Process maps the path and query parameters to a videoinput number and answers 400 when none can
 * be derived, or 200 with an empty body for setvideo. Otherwise it rebuilds the request URI as
 * /services/media.ion and hands it to the service from HttpServicesManager. Listener binding info
 * sits in AltetixCallContext for the call, and CallComplete handlers on that binding run once and
 * are then detached.
 */
using System;
using System.Text;
using HttpServer.Exceptions;
using Ion.Services.Core;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Http;
using Ion.Framework.Logging;
using Ion.Services.Media;
using Ion.Services.Web;
using Ion.Services.Web.Core;
using System.Net;

namespace HttpServer.HttpModules
{
/// <summary>
/// http module that accepts requests
/// </summary>
public class HttpSOLRONIXServiceModule : HttpModuleBase
{
	#region Member Variables
	/// <summary>
	/// Logger
	/// </summary>
	private ILogger m_Logger = null;

	/// <summary>
	/// Looked up from ServiceManager on the first Process call and kept for later requests.
	/// </summary>
	private IInternalWebServerService m_InternalWebServerService = null;
	#endregion

	#region Constructors
	/// <summary>
	/// constructor
	/// </summary>
	public HttpSOLRONIXServiceModule()
	{
		m_Name = "SOLRONIX";

		// get logger instance..
		m_Logger = IonLogger.GetInstance();
	}

	public override void Dispose()
	{
		base.Dispose();
	}
	#endregion

	#region HttpModule Members
	/// <summary>
	/// can handle the incoming request for this service
	/// </summary>
	/// <param name="uri">incoming request</param>
	/// <returns>true if it can handle the request, otherwise false</returns>
	public override bool CanHandle(Uri uri)
	{
		if (!IsStarted)
		{
			return false;
		}

		// Matching ignores case, so /SETVIDEO and /setvideo are both claimed.
		string absolutePath = uri.AbsolutePath.ToLower();

		if (absolutePath.StartsWith("/streaming/channels", StringComparison.InvariantCultureIgnoreCase))
		{
			return true;
		}
		else if ((String.Compare(absolutePath, "/axis-cgi/jpg/image.cgi", true) == 0) ||
				(String.Compare(absolutePath, "/axis-cgi/mjpg/video.cgi", true) == 0))
		{
			return true;
		}
		else if ((String.Compare(absolutePath, "/snapshot/view", true) == 0) ||
			(String.Compare(absolutePath, "/goform/audio_video", true) == 0))
		{
			return true;
		}
		else if ((String.Compare(absolutePath, "/setvideo", true) == 0) ||
			(String.Compare(absolutePath, "/getimage", true) == 0))
		{
			return true;
		}
		else if ((String.Compare(absolutePath, "/GetData.cgi", true) == 0) ||
			(String.Compare(absolutePath, "/SetVideoMode.cgi", true) == 0))
		{
			return true;
		}
		else if ((String.Compare(absolutePath, "/cgi-bin/camera", true) == 0) ||
			(string.Compare(absolutePath, "/nphMotionJpeg", true) == 0))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// process the incoming request.
	/// </summary>
	/// <param name="request">request</param>
	/// <param name="response">response</param>
	/// <param name="session">session</param>
	/// <returns>true if it accepts the <paramref name="request"/>, otherwise false.</returns>
	public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
	{
		// httpContext stays null if anything throws before it is built, so the catch block answers
		// through the response directly.
		HttpContext httpContext = null;
		ListenerBindingInfo listenerInfo = null;
		StringBuilder query = new StringBuilder();
		UriBuilder url = new UriBuilder();
		string serviceName = HttpServiceIdentifiers.HttpMediaService;
		HttpRequestArgs args = null;
		string reply;
		// Stays true unless the media service is missing; the catch block answers 404 when true
		// and 500 when false.
		bool policyCalled = true;

		try
		{
			base.Process(request, response, session);

			if (m_InternalWebServerService == null)
			{
				m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService(WebServiceIdentifiers.WebServerService);
			}

			// The listener port comes from the listener_port header; the binding found for that
			// port tags this call through the AltetixCallContext keys tid and lep.
			listenerInfo = m_InternalWebServerService.GetListenerBindingInfo(Convert.ToInt32(request.Headers["listener_port"]));

			if (listenerInfo != null)
			{
				listenerInfo.ModuleProvider = ListenerModuleProvider.Http_SOLRONIXService;
				AltetixCallContext.GetInstance()["tid"] = listenerInfo;
				AltetixCallContext.GetInstance()["lep"] = request.Headers["local_endpoint"];
			}

			httpContext = new HttpContext(request, response, session, listenerInfo);

			// The rebuilt URI keeps the client's remote address and port as its host and port;
			// only the path and query are replaced further down.
			url.Host = httpContext.Request.Headers["remote_addr"];
			url.Port = Convert.ToInt32(httpContext.Request.Headers["remote_port"]);

			string uri = request.Uri.AbsoluteUri.ToLower();
			string path = request.Uri.AbsolutePath.ToLower();
			bool queryApplicable = false;
			bool positiveRequest = true;

			if (uri.Contains("streaming/channels"))
			{
				// For /streaming/channels/2/preview the segments are streaming, channels, 2 and
				// preview, giving source=videoinput_2. The third segment is copied as text without
				// a number check.
				string[] split = request.Uri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

				/// supported URL: rtsp://Acti-ip-address/streaming/channels/2/preview
				if( (split.Length == 4) &&
					((string.Compare(split[0], "streaming", true) == 0) || 
						(string.Compare(split[1], "channels", true) == 0) || 
						(string.Compare(split[3], "preview", true) == 0))
					)
				{
					query.AppendFormat("sel=mjpeg&source=videoinput_{0}", split[2]);
					queryApplicable = true;
				}
			}
			else if (string.Compare(path, "/axis-cgi/mjpg/video.cgi", true) == 0)
			{
				// Splitting on ?, = and & turns ?camera=3 into camera and 3. Camera values 1 to 4
				// map directly, so camera=3 gives videoinput_3.
				string[] split = request.Uri.Query.Split(new char[] { '?', '=', '&' }, StringSplitOptions.RemoveEmptyEntries);

				for (int i = 0; i < split.Length; ++i)
				{
					if (string.Compare(split[i], "camera", true) == 0)
					{
						int cameraNumber = 0;

						if (int.TryParse(split[i + 1], out cameraNumber))
						{
							if ((cameraNumber >= 1) && (cameraNumber <= 4))
							{
								queryApplicable = true;
								query.AppendFormat("sel=mjpeg&source=videoinput_{0}", cameraNumber);
								break;
							}
						}
					}
				}
			}
			else if (string.Compare(path, "/goform/audio_video", true) == 0)
			{
				// Channel numbers here are zero-based: channel=0 to 3 map to videoinput_1 to
				// videoinput_4, so channel=2 gives videoinput_3.
				string[] split = request.Uri.Query.Split(new char[] { '?', '=', '&' }, StringSplitOptions.RemoveEmptyEntries);

				for (int i = 0; i < split.Length; ++i)
				{
					if (string.Compare(split[i], "channel", true) == 0)
					{
						int cameraNumber = 0;

						if (int.TryParse(split[i + 1], out cameraNumber))
						{
							if ((cameraNumber >= 0) && (cameraNumber <= 3))
							{
								queryApplicable = true;
								query.AppendFormat("sel=mjpeg&source=videoinput_{0}", cameraNumber + 1);
								break;
							}
						}
					}
				}
			}
			else if (string.Compare(path, "/setvideo", true) == 0)
			{
				string[] split = request.Uri.Query.Split(new char[] { '?', '=', '&' }, StringSplitOptions.RemoveEmptyEntries);

				// /setvideo?VideoID=1&Method=
				positiveRequest = false;
				// setvideo only checks that VideoID is between 1 and 4 and builds no query; with
				// positiveRequest false, a valid request gets 200 with an empty body.
				for (int i = 0; i < split.Length; ++i)
				{
					if (string.Compare(split[i], "VideoID", true) == 0)
					{
						int cameraID = 0;

						if (int.TryParse(split[i + 1], out cameraID))
						{
							if ((cameraID >= 1) && (cameraID <= 4))
							{
								queryApplicable = true;
								break;
							}
						}
					}
				}		
			}
			else if (string.Compare(path, "/getimage", true) == 0)
			{
				// positiveRequest is default value
				// /getimage?VideoID=1
				// /getimage?DownScale=0&VideoID=1&VideoQuality=15
				query.AppendFormat("sel=mjpeg&source=videoinput_1");
				// getimage ignores its query and always maps to videoinput_1.
				queryApplicable = true;
			}
			else if (string.Compare(path, "/SetVideoMode.cgi", true) == 0)
			{
				// As with audio_video, camera is zero-based here: camera=0 gives videoinput_1.
				string[] split = request.Uri.Query.Split(new char[] { '?', '=', '&' }, StringSplitOptions.RemoveEmptyEntries);

				// /SetVideoMode.cgi?camera=1&Method=
				for (int i = 0; i < split.Length; ++i)
				{
					if (string.Compare(split[i], "camera", true) == 0)
					{
						int cameraID = 0;

						if (int.TryParse(split[i + 1], out cameraID))
						{
							if ((cameraID >= 0) && (cameraID <= 3))
							{
								queryApplicable = true;
								query.AppendFormat("sel=mjpeg&source=videoinput_{0}", cameraID + 1);
								break;
							}
						}
					}
				}
			}
			else if (string.Compare(path, "/nphMotionJpeg", true) == 0)
			{
				// /nphMotionJpeg
				query.AppendFormat("sel=mjpeg&source=videoinput_1");
				queryApplicable = true;
			}

			// Every path without a branch above, or whose parameter was missing or out of range,
			// arrives here unmapped and gets 400 with an empty body. Returning inside try still
			// runs the finally block but skips the CallComplete handling at the end.
			if (!queryApplicable)
			{
				response.Status = System.Net.HttpStatusCode.BadRequest;
				response.Encoding = System.Text.Encoding.ASCII;
				response.ContentType = "text/plain";

				if (!response.Sent)
				{
					response.Send(string.Empty);
				}

				return true;
			}
			else if ((!positiveRequest) && queryApplicable)
			{
				response.Status = System.Net.HttpStatusCode.OK;
				response.Encoding = System.Text.Encoding.ASCII;
				response.ContentType = "text/plain";
				
				if (!response.Sent)
				{
					response.Send(string.Empty);
				}

				return true;
			}

			// For example, camera=3 on video.cgi becomes
			// /services/media.ion?sel=mjpeg&source=videoinput_3, since serviceName is fixed to
			// media.
			url.Path = string.Format("/services/{0}.ion", serviceName);
			url.Query = query.ToString();

			httpContext.Request.Uri = url.Uri;

			HttpService service = HttpServicesManager.GetInstance().GetHttpService(serviceName);

			if (service == null)
			{
				policyCalled = false;
				// policyCalled is cleared first so the catch block reports 500 for a missing
				// service; any other exception reports 404.
				throw new Exception();
			}

			// The args object is borrowed from a shared pool and handed back in the finally block.
			args = WebServerService.HttpRequestArgsPool.Checkout();
			args.Parse(request);

			reply = service.ProcessRequest(httpContext, args);
		}
		catch (Exception)
		{
			reply = string.Empty;

			response.Encoding = System.Text.Encoding.ASCII;
			response.ContentType = "text/plain";

			if (policyCalled)
			{
				response.Status = HttpStatusCode.NotFound;
			}
			else
			{
				response.Status = HttpStatusCode.InternalServerError;
			}

			// The body is the numeric status and its name, for example 404 - NotFound.
			reply = string.Format("{0} - {1}\r\n",
				(int)response.Status,
				response.Status);

			response.Send(reply);
		}
		finally
		{
			// Clears both call-context keys only when tid was set, which happens only when a
			// listener binding was found.
			if (AltetixCallContext.GetInstance()["tid"] != null)
			{
				AltetixCallContext.GetInstance().Remove("tid");
				AltetixCallContext.GetInstance().Remove("lep");
			}
			WebServerService.HttpRequestArgsPool.Checkin(args);
		}

		// Runs every CallComplete handler once, then removes each one, which leaves the delegate
		// null so the same handlers do not run on a later call that gets this binding.
		if ((listenerInfo != null) && (listenerInfo.CallComplete != null))
		{
			listenerInfo.CallComplete();

			if (null != listenerInfo.CallComplete.GetInvocationList())
			{
				Delegate[] dlgates = listenerInfo.CallComplete.GetInvocationList();
				foreach (Delegate dlgate in dlgates)
				{
					listenerInfo.CallComplete = (CallCompleteDelegate)Delegate.Remove(listenerInfo.CallComplete, dlgate);
				}
			}
		}

		// Always reports the request as handled, including after errors.
		return true;
	}
	#endregion
}
}
