/*
 * Serves SOAP requests under /onvif paths by turning each into an internal API call and wrapping
 * the result back into a SOAP 1.2 envelope. PreProcessRequest reads the action from the
 * Content-Type, stores it as an x-action header and switches authentication off for a few
 * discovery actions. Process then calls TranslateUri, which uses GetObjectFromBody to blank
 * illegal namespace declarations in the raw envelope and deserialize the first Body element into
 * an OnVifBase object. That object may redirect the request URI and replace the body before the
 * matching HttpService runs it. The result or a SOAP fault is serialized into the shared envelope
 * template. Start must have run before CanHandle accepts anything, and the GetNetworkInterfaces
 * throttle counters are static, so they are shared by every instance and request.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Framework.Logging;
using Ion.Soap.Common;
using Ion.Services.Core;
using Ion.Services.Web.OnVif;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace Ion.Services.Web.Core
{
  /// <summary>
  /// HTTP module registered under the name "OnVif"; every failure inside Process is reported to the
  /// client as a SOAP fault, not as an exception.
  /// </summary>
  public class HttpOnVifServiceModule : HttpModuleBase
  {
    /// <summary>
    /// Lazily built format template for the whole response: {1} receives the optional SOAP header
    /// and {0} the body payload.
    /// </summary>
    private static StringBuilder s_SoapEnvelope = new StringBuilder();
    
    /// <summary>
    /// Lazily built format template for the SOAP header, where {0} receives the WS-Addressing
    /// action.
    /// </summary>
    private static StringBuilder s_SoapHeaderAction = new StringBuilder();

    #region ONVIF Test tool debug hardware bug.

    private static Semaphore s_RequestSemaphore = new Semaphore(1, 1);

    /// <summary>
    /// Number of GetNetworkInterfaces calls that each arrived within 10 seconds of the recorded
    /// time; any other request resets it to 0.
    /// </summary>
    private static int s_ConsecutiveGetNetworkInterfaces = 0;

    /// <summary>
    /// Time recorded by the GetNetworkInterfaces throttle; it starts at MinValue, so the first call
    /// never counts against the limit.
    /// </summary>
    private static DateTime s_ConsecutiveGetNetworkInterfacesLastRequest = DateTime.MinValue;

    #endregion

    /// <summary>
    /// Action names for which PreProcessRequest sets AuthenticationRequired to false; the default
    /// HashSet comparer is case-sensitive, and names are matched after any "Request" text has been
    /// stripped.
    /// </summary>
    private static HashSet<string> s_PreAuthenticatedAction = new HashSet<string>()
    {
      "GetSystemDateAndTime",
      "GetWsdlUrl",
      "GetCapabilities",
      "GetServices",
      "GetServiceCapabilities",
      "GetHostname",
      "GetEndpointReference",
      "GetRelayOutputOptions"
    };

    /// <summary>
    /// Name of the user-defined logger that the constructor creates.
    /// </summary>
    private static readonly string c_LoggerName = "http.onvif";

    /// <summary>
    /// Logging
    /// </summary>
    private ILogger m_Logger = null;

    /// <summary>
    /// User access logger
    /// </summary>
    private IUserAccessLogger m_UALogger = null;

    /// <summary>
    /// Resolved from the ServiceManager in Start, and again in Process if it is still null at that
    /// point.
    /// </summary>
    private IInternalWebServerService m_InternalWebServerService = null;
    
    private object m_LoggerLock = new object();

    /// <summary>
    /// Guards the service lookup in Start so concurrent Start calls assign the field only once.
    /// </summary>
    private object m_lockObject = new object();

    #region Properties

    /// <summary>
    /// Returns the envelope template, building it on first read; the namespace URIs are baked in by
    /// AppendFormat, so string.Format in Process only fills the {0} and {1} slots.
    /// </summary>
    public static string SoapEnvelope
    {
      get
      {
        // Locking the builder itself, with an empty Length as the "not built yet" test, prevents
        // two first readers from appending the template twice.
        lock (s_SoapEnvelope)
        {
        if (s_SoapEnvelope.Length == 0)
        {
          s_SoapEnvelope.AppendFormat("<{0}:Envelope xmlns:{0}=\"{1}\" xmlns:{2}=\"{3}\"\r\n", CommonNamespaces.SoapEnvNamespacePrefix, CommonNamespaces.SoapEnvNamespace, CommonNamespaces.SoapEncodingNamespacePrefix, CommonNamespaces.SoapEncodingNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.XMLSchemaInstanceNamespacePrefix, CommonNamespaces.XMLSchemaInstanceNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.XMLSchemaNamespacePrefix, CommonNamespaces.XMLSchemaNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.XMLExcC14NamespacePrefix, CommonNamespaces.XMLExcC14Namespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.WSSecurityUtilityNamespacePrefix, CommonNamespaces.WSSecurityUtilityNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.XMLDigitalSigningNamespacePrefix, CommonNamespaces.XMLDigitalSigningNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.WSSecurityExtNamespacePrefix, CommonNamespaces.WSSecurityExtNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.WSAdressingNamespacePrefix, CommonNamespaces.WSAdressingNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.XMLMimeNamespacePrefix, CommonNamespaces.XMLMimeNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.WSBaseFaultNamespacePrefix, CommonNamespaces.WSBaseFaultNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.WSTopicNamespacePrefix, CommonNamespaces.WSTopicNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifSchemaNamespacePrefix, CommonNamespaces.OnVifSchemaNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.WSResourceNamespacePrefix, CommonNamespaces.WSResourceNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.RuleEngineNamespacePrefix, CommonNamespaces.RuleEngineNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.AnalyticsNamespacePrefix, CommonNamespaces.AnalyticsNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.AnalyticsEngineNamespacePrefix, CommonNamespaces.AnalyticsEngineNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifDeviceNamespacePrefix, CommonNamespaces.OnVifDeviceNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.NotificationProducerNamespacePrefix, CommonNamespaces.NotificationProducerNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.EventBindingNamespacePrefix, CommonNamespaces.EventBindingNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.SubcriptionManagerNamespacePrefix, CommonNamespaces.SubcriptionManagerNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.WSEventingNamespacePrefix, CommonNamespaces.WSEventingNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.PullPointSubscriptionNamespacePrefix, CommonNamespaces.PullPointSubscriptionNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.EventsNamespacePrefix, CommonNamespaces.EventsNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifImagingNamespacePrefix, CommonNamespaces.OnVifImagingNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifPtzNamespacePrefix, CommonNamespaces.OnVifPtzNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifMediaNamespacePrefix, CommonNamespaces.OnVifMediaNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifErrorNamespacePrefix, CommonNamespaces.OnVifErrorNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifDeviceIONamespacePrefix, CommonNamespaces.OnVifDeviceIONamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifNetworkNamespacePrefix, CommonNamespaces.OnVifNetworkNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.OnVifTopicsNamespacePrefix, CommonNamespaces.OnVifTopicsNamespace);
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\"\r\n", CommonNamespaces.AltetixEventsNamespacePrefix, CommonNamespaces.AltetixEventsNamespace);
          // The closing ">" of the Envelope start tag comes with the last namespace declaration.
          s_SoapEnvelope.AppendFormat(" xmlns:{0}=\"{1}\">\r\n", CommonNamespaces.AltetixTopicsNamespacePrefix, CommonNamespaces.AltetixTopicsNamespace);
          // Header slot: Process passes either the formatted SoapHeader or an empty string here,
          // so the header always precedes the Body.
          s_SoapEnvelope.Append("{1}");
          s_SoapEnvelope.AppendFormat("<{0}:Body>\r\n", CommonNamespaces.SoapEnvNamespacePrefix);
          // Body slot for the serialized payload or fault.
          s_SoapEnvelope.Append("{0}\r\n");
          s_SoapEnvelope.AppendFormat("</{0}:Body>\r\n", CommonNamespaces.SoapEnvNamespacePrefix);
          s_SoapEnvelope.AppendFormat("</{0}:Envelope>\r\n", CommonNamespaces.SoapEnvNamespacePrefix);
        }
        return s_SoapEnvelope.ToString();
        }
      }
    }

    

    /// <summary>
    /// Same lazy build-once pattern as SoapEnvelope; the mustunderstand attribute is written in the
    /// SOAP envelope prefix.
    /// </summary>
    public static string SoapHeader
    {
      get
      {
        // The lock on the builder keeps a concurrent first build from duplicating the header text.
        lock (s_SoapHeaderAction)
        {
        if (s_SoapHeaderAction.Length == 0)
        {
          s_SoapHeaderAction.AppendFormat("<{0}:Header>\r\n", CommonNamespaces.SoapEnvNamespacePrefix);
          s_SoapHeaderAction.AppendFormat("<{0}:Action {1}:mustunderstand=\"true\">", CommonNamespaces.WSAdressingNamespacePrefix, CommonNamespaces.SoapEnvNamespacePrefix);
          // Action slot, filled from reqArgs.SoapHeaderAction before the result goes into the
          // envelope's {1} slot.
          s_SoapHeaderAction.Append("{0}");
          s_SoapHeaderAction.AppendFormat("</{0}:Action>\r\n", CommonNamespaces.WSAdressingNamespacePrefix);
          s_SoapHeaderAction.AppendFormat("</{0}:Header>\r\n", CommonNamespaces.SoapEnvNamespacePrefix);
        }
        return s_SoapHeaderAction.ToString();
        }
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Takes the shared logger and casts it to IUserAccessLogger; the cast throws
    /// InvalidCastException if that logger does not implement the interface. It then creates the
    /// "http.onvif" logger and fetches the OnVifHelper instance once, discarding the result;
    /// GetObjectFromBody later reads types through that same accessor.
    /// </summary>
    public HttpOnVifServiceModule()
    {
      m_Name = "OnVif";
      m_Logger = IonLogger.GetInstance();
      m_UALogger = (IUserAccessLogger)m_Logger;

      IonLogger.GetInstance().CreateUserDefinedLogger(c_LoggerName, false);
      OnVifHelper.GetInstance();
    }

    #endregion

    #region HttpModuleBase abstract methodes
    
    /// <summary>
    /// base.Start runs first; after that, the web server service is looked up under lock, and only
    /// if it was not already resolved.
    /// </summary>
    public override void Start()
    {
      base.Start();
      lock (m_lockObject)
      {
        if (m_InternalWebServerService == null)
        {
          m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService("WebServerService");
        }
      }
    }

    public override void Dispose()
    {
      base.Dispose();
    }
    #endregion

    #region HTTP serialization methodes

    /// <summary>
    /// Rejects everything until the module is started. The path must have at least two non-empty
    /// segments, with the first equal to "onvif" in any case. For example, "/onvif/device_service"
    /// splits into ["onvif","device_service"] and is accepted, while "/onvif" yields one segment
    /// and is refused.
    /// </summary>
    public override bool CanHandle(Uri uri)
    {
      if (!IsStarted)
      {
        return false;
      }
      // Only handle for OnVif service

      // Do not accept onvif request if OnVif service is installed on the same port than the WebServer
      if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Darwin) == BoardInfoBoardType.IonA)
      {
        IServiceManager sm = ServiceManager.GetInstance();
        // Convert.ToInt32 turns a null property value into 0, and no request port equals 0, so a
        // missing setting never blocks a request.
        int port = Convert.ToInt32(sm.GetPropertyDescriptionValue("webserver.port", false, false));
        int porths = Convert.ToInt32(sm.GetPropertyDescriptionValue("webserver.sslport", false, false));

        if (uri.Port == port || uri.Port == porths)
        {
          return false;
        }
      }
      
       string[] uriparts = uri.AbsolutePath.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries);

      if((uriparts.Length >= 2) && (string.Compare(uriparts[0],"onvif",true) == 0))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Splitting on ';', '=' and '"' turns `application/soap+xml; charset=utf-8;
    /// action=".../device/wsdl/GetDeviceInformation"` into type, charset name, charset value, "
    /// action" and the URL, and the token after "action" is the action. base.PreProcessRequest is
    /// called only when a Content-Type is present.
    /// </summary>
    public override void PreProcessRequest(IHttpRequest request, HttpServer.IHttpClientContext context)
    {
      if (request.ContentType != null)
      {
        // This ONVIf Device Service application supports UTF-8 encoding of SOAP messages.
        // It uses soap+xml content-type and SOAP 1.2 envelope.

        string[] items = request.ContentType.Split(new[] { ';', '=', '"' },
                                                         StringSplitOptions.RemoveEmptyEntries);
        string action = null;
        for (int i = 0; i < items.Length; i++)
        {
          if (string.Compare(items[i].Trim(), "action", true) == 0)
          {
            action = items[i + 1];
            // The WSDL files doesn'er follow the same convention is names in some places but they are still valid
            // So taking the last part in the framework

            string[] parts = action.Split(new string[] { "wsdl" }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
              int lastSlashPosition = action.TrimEnd('/').LastIndexOf('/');
              action = action.Substring(lastSlashPosition + 1);
            }
            else
            {
              action = parts[1].Trim('/');
              int index = action.LastIndexOf('/');
              action = action.Substring(index + 1);
            }

            // Replace removes every occurrence of "Request", not only the suffix, so
            // "PullMessagesRequest" becomes "PullMessages".
            if (action.EndsWith("Request"))
            {
              // The action doesn't have the same name that the response, ie "CreateCameraResponse" instead of "CreateCameraRequest"
              // Some developper doesnot take that into account so for us all will be consistent again by rermooving the word "Request"
              action = action.Replace("Request", string.Empty);
            }

            // GetObjectFromBody later requires the first Body element's local name to equal this
            // header value exactly.
            request.AddHeader("x-action", action);

            // Only actions in the pre-authenticated set skip authentication; every other action
            // keeps whatever the framework requires.
            if (s_PreAuthenticatedAction.Contains(action))
            {
              request.AuthenticationRequired = false;
            }

            // Only the first "action" parameter is used.
            break;
          }
        }

        base.PreProcessRequest(request, context);
      }
    }

    /// <summary>
    /// Returns false only when there is no Content-Type. Otherwise it always returns true after
    /// sending a response, and errors become SOAP faults through the catch blocks. The inner
    /// finally serializes, picks the payload, sends it in the requested format, returns reqArgs to
    /// the pool and fires completion callbacks. The outer finally logs the elapsed time.
    /// </summary>
    public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
    {
      if (LoggerActive)
      {
        m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "ProcessRequest ...");
      }

      StringBuilder responseBuilder = new StringBuilder();
      string payload = string.Empty;
      HttpContext context = null;
      HttpRequestArgs reqArgs = null;
      string serviceName = string.Empty;
      HttpService service = null;
      ListenerBindingInfo listenerinfo = null;
      OnVifBase onvifObj = null;
      string objectName = string.Empty;
      string cachedResponse = null;
      bool useCachedResponse = false;

      if (request.ContentType == null)
      {
        return false;
      }

      // With the SOAP content type removed, the remainder (normally the action parameter) is used
      // only in the log line below.
      string uri = request.ContentType.Replace("application/soap+xml; charset=utf-8", "");

      DateTime startTime = DateTime.Now;

      try
      {
        // The argument object is borrowed from a shared pool and checked back in at the end of the
        // inner finally; the response format defaults to SOAP XML unless parsing changes it.
        reqArgs = WebServerService.HttpRequestArgsPool.Checkout();
        reqArgs.ResponseFormat = ResponseFormat.soapxml;

        try
        {
          if (m_InternalWebServerService == null)
          {
            m_InternalWebServerService = (IInternalWebServerService)ServiceManager.GetInstance().GetService("WebServerService");
          }

          // The listener port comes from a header set on the request; a missing header converts to
          // port 0.
          listenerinfo = m_InternalWebServerService.GetListenerBindingInfo(Convert.ToInt32(request.Headers["listener_port"]));

          if (listenerinfo != null)
          {
            // Marks the listener as serving ONVIF and publishes the listener, local endpoint and
            // remote address in the call context for code run further down this call.
            listenerinfo.ModuleProvider = ListenerModuleProvider.ONVIF;
            // Setting the boardId
            AltetixCallContext.GetInstance()["tid"] = listenerinfo;

            // Setting the local IP Address
            AltetixCallContext.GetInstance()["lep"] = request.Headers["local_endpoint"]; //LocalEndPoint;

            AltetixCallContext.GetInstance()["rep"] = request.Headers["remote_addr"];
          }
          
          context = new HttpContext(request, response, session, listenerinfo);

          m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "ProcessRequest: {0} for board: {3} from module: {4} from client: {1} : {2}", uri, request.Headers["remote_addr"], request.Headers["remote_port"], listenerinfo != null ? listenerinfo.BoardId : null, listenerinfo != null ? listenerinfo.ModuleProvider : null);

          // Let's do the connvertion and then fill the HttpArgs after
          onvifObj = TranslateUri(context, out cachedResponse);

          var isSecurityInitialized = AccessControlService.IsSecurityInitialized;
          var isLocalHost = IPAddress.IsLoopback(IPAddressEx.Parse(request.Headers["remote_addr"]));
          // Until access control is initialized, only loopback clients or a SetUser request may
          // proceed; anything else gets an ActionFailed receiver fault.
          if(onvifObj != null && !isSecurityInitialized && !isLocalHost && !(onvifObj is Ion.Services.Web.OnVif.Device.SetUser))
          {
            throw new SoapException(
              SoapErrorCode.Receiver,
              SoapErrorSubCode.Action,
              SoapFaultReason.ActionFailed,
              SoapFaultDetail.ActionFailed);
          }

          // Without a request object, a cached response is the only way forward; otherwise the
          // action is failed.
          if (onvifObj == null)
          {
            if (cachedResponse == null)
            {
              throw new SoapException(
                SoapErrorCode.Receiver,
                SoapErrorSubCode.Action,
                SoapFaultReason.ActionFailed,
                SoapFaultDetail.ActionFailed);
            }
            else
            {
              useCachedResponse = true;
            }
          }

          if (!useCachedResponse)
          {
            // This is a hardware bug on some camera, these can't handle more than one simultaneous calls to 
            // GetNetworkInterfaceso.
            // We must filter this call to prevent a failure in the camera
            if(onvifObj is Ion.Services.Web.OnVif.Device.GetNetworkInterfaces)
            {
              var elapsedTime = DateTime.Now.Subtract(s_ConsecutiveGetNetworkInterfacesLastRequest);
              if(elapsedTime.TotalSeconds <= 10)
              {
                s_ConsecutiveGetNetworkInterfacesLastRequest = DateTime.Now;
                ++s_ConsecutiveGetNetworkInterfaces;
                if(s_ConsecutiveGetNetworkInterfaces > 5)
                {
                  throw new SoapException(
                  SoapErrorCode.Receiver,
                  SoapErrorSubCode.Action,
                  SoapFaultReason.ActionFailed,
                  SoapFaultDetail.ActionFailed);
                }
              }
            }
            else
            {
              s_ConsecutiveGetNetworkInterfaces = 0;
              s_ConsecutiveGetNetworkInterfacesLastRequest = DateTime.Now;
            }

            // The last URI part names the target service; Remove(nPos, 4) later strips the four
            // characters ".ion", so "device.ion" becomes "device".
            serviceName = (string)request.UriParts.GetValue(request.UriParts.Length - 1);
            int nPos = serviceName.IndexOf(".ion");

            // Requests marked internal by the web server service, and objects whose access level
            // is preauth, are parsed as read access.
            bool isWriteAccess = true;
            if (request.Headers["Internal"] != null && request.Headers["Internal"] == "WebServerService")
            {
              isWriteAccess = false;
            }

            if(onvifObj.GetAccessLevel == OnVifAccess.preauth)
            {
              isWriteAccess = false;
            }

            // A parse failure becomes IonException 101, which the IonException handler passes to
            // onvifObj for translation into a SOAP fault.
            if (!reqArgs.Parse(request, isWriteAccess))
            {
              throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            // Some requests are answered entirely by the ONVIF object; for those no service is
            // called and serialization starts from an empty payload.
            if (onvifObj.NeedToExecuteIonApiRequest)
            {
              service = HttpServicesManager.GetInstance().GetHttpService(serviceName.Remove(nPos, 4));
              if (service == null)
              {
                throw new IonException("E_SERVICE_NOT_FOUND", 100, serviceName);
              }
              // The service result is not sent directly; the finally block passes it to onvifObj
              // for serialization into ONVIF form.
              payload = service.ProcessRequest(context, reqArgs);
            }
            else
            {
              payload = string.Empty;
            }

            objectName = onvifObj.ToString();
          }
          else
          {
            payload = string.Empty;
            objectName = "Cached Response";
          }

          // OK is the status the finally block checks before running ONVIF serialization.
          response.Status = HttpStatusCode.OK;
        }
        catch(System.Security.SecurityException ex)
        {
          // Authorization failures are reported as a NotAuthorized sender fault with HTTP status
          // 200.
          payload = new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.NotAuthorized, SoapFaultReason.SenderNotAuthorized, SoapFaultDetail.SenderNotAuthorized).ToString();
          reqArgs.ErrorCode = 3;
          response.Status = HttpStatusCode.OK;

          if (LoggerActive)
          {
            m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "SecurityException " + ex.ToString());
          }
        }
        catch (CpuUnavailableException)
        {
          // A target board marked not alive yields an ActionFailed fault with status 400.
          reqArgs.ErrorCode = 3;
          payload = new SoapException(
              SoapErrorCode.Receiver,
              SoapErrorSubCode.Action,
              SoapFaultReason.ActionFailed,
              SoapFaultDetail.ActionFailed).ToString();
          response.Status = HttpStatusCode.BadRequest;
          m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "Http call : {0} failed, because the target board has been marked not alive.", request.Uri);
        }
        catch (IonException ie)
        {
          // Internal API errors get code 4 and are translated by the request object when one
          // exists, so the fault can match the action; otherwise a generic ActionFailed fault is
          // used.
          reqArgs.ErrorCode = 4;

          SoapException soapException = null;
          if (onvifObj != null)
          {
            soapException = onvifObj.TranslateException(ie);
          }
          else
          {
            soapException = new SoapException(
              SoapErrorCode.Receiver,
              SoapErrorSubCode.Action,
              SoapFaultReason.ActionFailed,
              SoapFaultDetail.ActionFailed);
          }

          payload = soapException.ToString();

          response.Status = (HttpStatusCode.BadRequest);

          if (LoggerActive)
          {
            m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "IonException " + ie.ToString());
          }
        }
        catch (SoapException se)
        {
          // A SoapException thrown above, including the throttle and access faults, is sent as it
          // is with status 400.
          reqArgs.ErrorCode = 1;
          payload = se.ToString();
          Console.WriteLine(se.ToString());
          response.Status = (HttpStatusCode.BadRequest);

          if (LoggerActive)
          {
            m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "SoapException " + se.ToString());
          }
        }
        catch (Exception e)
        {
          // Any other error is translated the same way as an IonException but is recorded with
          // code 3.
          reqArgs.ErrorCode = 3;
          response.Status = HttpStatusCode.BadRequest;

          SoapException soapException = null;

          if (onvifObj != null)
          {
            soapException = onvifObj.TranslateException(e);
          }
          else
          {
            soapException = new SoapException(
              SoapErrorCode.Receiver,
              SoapErrorSubCode.Action,
              SoapFaultReason.ActionFailed,
              SoapFaultDetail.ActionFailed);
          }
          payload = soapException.ToString();
          if (LoggerActive)
          {
            m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "Exception " + e.ToString());
          }
        }
        finally
        {
          // Serialization runs only when an object exists and the status is still OK. A GET-style
          // request is serialized from reqArgs alone, and an action request also gets the service
          // payload. A SoapException during serialization gives 400, and any other exception gives
          // 500 with a generic fault.
          if (onvifObj != null && response.Status == HttpStatusCode.OK)
          {
            try
            {
              if (reqArgs.IsGetAccess)
              {
                payload = onvifObj.SerializeFromGetRequest(reqArgs);
              }
              else
              {
                payload = onvifObj.SerializeFromActionRequest(payload, reqArgs);
              }

              // Parameters are saved only when the object asks for it and a service was actually
              // called.
              if (onvifObj.MustSave && service != null)
              {
                service.SaveParams(context, reqArgs);
              }
            }
            catch (SoapException se)
            {
              reqArgs.ErrorCode = 3;
              payload = se.ToString();
              response.Status = HttpStatusCode.BadRequest;

            }
            catch (Exception)
            {
              reqArgs.ErrorCode = 3;
              payload = new SoapException(
                SoapErrorCode.Receiver,
                SoapErrorSubCode.Action,
                SoapFaultReason.ActionFailed,
                SoapFaultDetail.ActionFailed).ToString();
              response.Status = HttpStatusCode.InternalServerError ;
            }
          }
          else if (useCachedResponse)
          {
            if (LoggerActive)
            {
              // Only the first 50 characters of the cached response are logged.
              m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "Use cached OnVif response: {0}", cachedResponse.Substring(0, 50));
            }
            payload = cachedResponse;
          }
          else if (reqArgs.ErrorCode == 0)
          {
            payload = string.Empty;
          }

          // Removing HttpHeader
          if (AltetixCallContext.GetInstance()["tid"] != null)
          {
            AltetixCallContext.GetInstance().Remove("tid");
            AltetixCallContext.GetInstance().Remove("lep");
          }

          // Every exception while writing the response is swallowed, so the pool check-in and
          // completion callbacks below still run.
          try
          {
            if (reqArgs.ResponseFormat == ResponseFormat.xml)
            {
              // Plain XML responses are sent as the payload followed by CRLF, and only if nothing
              // has been sent yet.
              response.ContentType = "application/xml; charset=\"utf-8\"";
              responseBuilder.Append(payload);
              responseBuilder.Append("\r\n");
              var toSend = responseBuilder.ToString();
              if (!response.Sent)
              {
                if (LoggerActive)
                {
                  m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "Sending OnVif response:\r\n {0}", toSend);
                }
                response.Send(toSend);
              }

            }
            else if (reqArgs.ResponseFormat == ResponseFormat.imagejpeg)
            {
              // For JPEG only the content type is set; no body is written here.
              response.ContentType = "image/jpeg";
            }
            else if (reqArgs.ResponseFormat == ResponseFormat.compressedxml)
            {
              response.ContentType = "text/xml";
              response.AddHeader("Content-Encoding", "gzip");
              // For compressed XML the payload is a file path, and the file is streamed with a
              // gzip Content-Encoding header.
              response.WriteFile(payload);
            }
            else if (reqArgs.ResponseFormat == ResponseFormat.compressedfile)
            {
              // For compressed files the payload is a file path, and its file name becomes the
              // attachment name.
              FileInfo fileToSend = new FileInfo(payload);
              response.ContentType = "application/x-tar";
              response.AddHeader("Content-Disposition", "attachment; filename=" + fileToSend.Name);
              response.Status = HttpStatusCode.OK;

              if (!string.IsNullOrEmpty(payload))
              {
                response.WriteFile(payload);
              }
            }
            else if (reqArgs.ResponseFormat == ResponseFormat.soapxml)
            {
              if (string.IsNullOrEmpty(payload))
              {
                Console.WriteLine("********** Payload is empty");
              }

              response.ContentType = "application/soap+xml; charset=utf-8";

              if (!response.Sent)
              {
                // The payload fills {0}, and a header built from SoapHeaderAction fills {1}, or an
                // empty string when no action is set. Because payload is an argument rather than
                // part of the format string, braces inside it need no escaping.
                string sentPayload = string.Format(SoapEnvelope, payload, reqArgs.SoapHeaderAction != null ? string.Format(SoapHeader, reqArgs.SoapHeaderAction) : "");

                if (LoggerActive)
                {
                  try
                  {
                    // Parses the outgoing XML only when logging is on, and only to log a malformed
                    // response; the response is sent either way.
                    System.Xml.Linq.XDocument.Load(new StringReader(sentPayload));
                  }
                  catch
                  {
                    m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "Sending malformed OnVif response:\r\n {0}\r\n", sentPayload);
                  }
                }

                response.Send(sentPayload);
              }
            }
          }
          catch { }
          
          // Returns the pooled argument object; reqArgs must not be used after this point.
          WebServerService.HttpRequestArgsPool.Checkin(reqArgs);
          // If we are here, it means that we have the call complete interface
          if(listenerinfo != null)
          {
            // Invokes every registered completion callback once, then removes each from the
            // multicast delegate. With two callbacks registered, both run and the field ends up
            // null, so none fires again on a later call.
            if (listenerinfo.CallComplete != null)
            {
              listenerinfo.CallComplete();
              foreach (CallCompleteDelegate callback in listenerinfo.CallComplete.GetInvocationList())
              {
                listenerinfo.CallComplete = (CallCompleteDelegate)Delegate.Remove(listenerinfo.CallComplete, callback);
              }
            }
          }
        }

        // The inner finally has already sent any fault, so the module reports the request as
        // handled.
        return true;
      }
      finally
      {
        if (LoggerActive)
        {
          // objectName stays empty if the request failed before an object was resolved.
          m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, string.Format("Total time to EXECUTE THE HTTP CALL : {0} for {1}", DateTime.Now.Subtract(startTime).TotalMilliseconds, objectName));
        }
      }
    }
    #region XML Handling

    /// <summary>
    /// Translate an OnVif call to an Ion API request.
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    private OnVifBase TranslateUri(HttpContext context, out string cachedResponse)
    {
      //http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation
      OnVifBase onVifRequest = null;
      // Rewinds the body and builds the request object from it, returning null if none could be
      // built. GetIonApiRequest may supply the internal API URI, which replaces the request URI;
      // when it returns null, the request keeps its ONVIF URI.
      cachedResponse = null;

      Stream body = context.Request.Body;
      body.Seek(0, SeekOrigin.Begin);
      if (context.Request.ContentType != null)
      {
        onVifRequest = GetObjectFromBody(context, body, out cachedResponse);
        if (onVifRequest == null)
        {
          return null;
        }
        
        if (onVifRequest != null)
        {
          // The object receives the HTTP context before GetIonApiRequest and TranslateRequest are
          // called.
          onVifRequest.Context = context;
        }
        
        Uri ionUri = onVifRequest.GetIonApiRequest(context);
                
        if (ionUri != null)
        {
          //Set the Ion Api Uri
          context.Request.Uri = ionUri;

          //Get the OnVif translated payload (if needed)
          //The Hashtable will containes additionnal information not mapped on the HttpRequestArgs on IonApi Payload
          string translatedPayload = onVifRequest.TranslateRequest();
          
          if (onVifRequest.NeedToReplacePayload)
          {
            // The translated payload is written as UTF-8 into a fresh MemoryStream that replaces
            // the body, rewound so readers start at its beginning. The writer is flushed but not
            // disposed, because disposing it would also close the new body stream.
            MemoryStream ionPayload = new MemoryStream();
            StreamWriter writer = new StreamWriter(ionPayload);
            writer.WriteLine(translatedPayload);
            writer.Flush();
            ionPayload.Seek(0, SeekOrigin.Begin);
            context.Request.Body = ionPayload;
            context.Request.ContentType = "text/xml";
          }
        }
        else
        {
          Console.WriteLine("XXXXXXX - No IonApi request : " + onVifRequest.GetType().ToString());
        }
      }
      return onVifRequest;
    }

    /// <summary>
    /// Scans raw bytes, one character per byte, for an element whose local name equals token,
    /// ignoring case. After a '&lt;' it collects characters up to '&gt;' or a space and drops any
    /// prefix: "&lt;s:Envelope " yields "Envelope" and matches "envelope". On a match the stream is
    /// left just past that delimiter, at the first attribute. It returns false at the end of the
    /// stream.
    /// </summary>
    private bool ReadToElement(Stream stream, string token)
    {
      StringBuilder builder = new StringBuilder();
      bool retval = false;
      while (stream.Position != stream.Length)
      {
        char current = Convert.ToChar(stream.ReadByte());
        if (!retval)
        {
          if (current == '<')
          {
            retval = true;
          }
        }
        else
        {
          builder.Append(current);
          if (current == '>' || current == ' ')
          {
            // "?xml " splits to the single token "?xml", which never matches, so the XML
            // declaration is skipped.
            string[] ss = builder.ToString().Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string currentToken = ss[0];
            if (ss.Length == 2)
            {
              currentToken = ss[1];
            }

            if (string.Compare(currentToken, token, true) == 0)
            {
              return true;
            }

            builder.Clear();
            retval = false;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Reads one attribute from the current position: the name up to '=' (including any leading
    /// whitespace), then the value between the opening quote and the next quote of either kind.
    /// Reaching '&gt;' ends the read, so after the last attribute's closing quote the next call
    /// reads the empty name and returns false, ending the caller's loop.
    /// </summary>
    private bool ReadAttribute(Stream stream, out string name, out string value)
    {
      StringBuilder builderName = new StringBuilder();
      StringBuilder builderValue = new StringBuilder();
      bool nameComplete = false;
      bool valueStart = false;

      while (stream.Position != stream.Length)
      {
        char current = Convert.ToChar(stream.ReadByte());

        if (current == '>')
        {
          break;
        }

        if (!nameComplete)
        {
          if (current != '=')
          {
            builderName.Append(current);
          }
          else
          {
            nameComplete = true;
          }
        }
        else
        {
          if (!valueStart)
          {
            if (current == '"' || current == '\'')
            {
              valueStart = true;
            }
          }
          else
          {
            if (current != '"' && current != '\'')
            {
              builderValue.Append(current);

            }
            else
            {
              break;
            }
          }
        }
      }
      name = builderName.ToString();
      value = builderValue.ToString();

      return nameComplete;
    }

    /// <summary>
    /// Overwrites length bytes from startPosition with CommonByteDefinitions.c_space and leaves the
    /// position at the end of that range, so the caller's attribute scan resumes where it left off;
    /// the stream must be writable.
    /// </summary>
    private void EraseIllegalAttribute(Stream stream, int startPosition, int length)
    {
      stream.Position = startPosition;
      for (int i = 0; i < length; i++)
      {
        stream.WriteByte(CommonByteDefinitions.c_space);
      }

      return;
    }

    /// <summary>
    /// Replaces the text after any Password start tag, with or without a prefix, by "****". For
    /// example, `&lt;wsse:Password Type="x"&gt;secret&lt;/` becomes `&lt;wsse:Password
    /// Type="x"&gt;****&lt;/`. The \b stops "PasswordDigest" from matching, and closing tags are
    /// skipped because of their '/'.
    /// </summary>
    private static string MaskPasswords(string xml)
    {
      if (string.IsNullOrEmpty(xml))
      {
        return xml;
      }
      return Regex.Replace(xml, "(<(?:[\\w-]+:)?Password\\b[^>]*>)[^<]*", "$1****");
    }

    /// <summary>
    /// Makes three passes over the same stream, rewinding before each one. The first pass blanks
    /// illegal namespace declarations in the raw bytes. The second reads a subscription reference
    /// from the header's To element. The third deserializes the first Body element whose name and
    /// namespace map to a known type. Any failure is logged along with the masked body, and null is
    /// returned; cachedResponse is always null here.
    /// </summary>
    private OnVifBase GetObjectFromBody(HttpContext context, Stream envelope, out string cachedResponse)
    {
      cachedResponse = null;
      OnVifXmlReader reader = null;
      envelope.Seek(0, SeekOrigin.Begin);
      try
      {

        // This code is used to fix modified soap envelop received by ONVIF TOOL
        List<string> namespaceList = new List<string>();
        // Repeats a namespace definition already seen, or declares a local name of "xmlns", and
        // the span is blanked in place so the XML reader does not reject the envelope.
        if (ReadToElement(envelope, "envelope"))
        {
          string namespaceDefinition = null;
          string namespaceValue = null;
          while (ReadAttribute(envelope, out namespaceDefinition, out namespaceValue))
          {
            // The name may carry leading whitespace from the raw scan; parts[1] is the declared
            // local name after the colon, so only a name like "xmlns:xmlns" sets the flag below.
            string[] parts = namespaceDefinition.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            string prefix = null;
            if (parts.Length == 2)
            {
              prefix = parts[1];
            }

            bool wrongNamespaceValue = false;
            if ((prefix != null) && (string.Compare(prefix, "xmlns", true) == 0))
            {
              wrongNamespaceValue = true;
            }
            if (namespaceList.Contains(namespaceDefinition))
            {
              wrongNamespaceValue = true;
            }

            if (wrongNamespaceValue)
            {
              // The attribute occupies name + '=' + two quotes + value, one byte per character as
              // ReadAttribute reads them. A name " xmlns:a" of 8 characters and a value "urn:b" of
              // 5 give 8+5+3 = 16, so erasing starts 16 bytes before the current position.
              int pos = (int)envelope.Position - namespaceDefinition.Length - namespaceValue.Length - 3;
              // Source
              //env:Envelope xmlns:env="http://www.w3.org/2003/05/soap-envelope" xmlns:SOAP-FOO="http://www.w3.org/2003/05/soap-envelope" xmlns:SOAP-FOO="http://www.w3.org/2002/06/soap-envelope" xmlns:SOAP-BAZ="http://www.w3.org/2003/05/soap-envelope" xmlns:trt="http://www.onvif.org/ver10/media/wsdl">
              //Before
              //env:Envelope xmlns:env="http://www.w3.org/2003/05/soap-envelope" xmlns:SOAP-FOO="http://www.w3.org/2003/05/soap-envelope" xmlns: SOAP-FOO="http://www.w3.org/2002/06/soap-envelope" xmlns:SOAP-BAZ="http://www.w3.org/2003/05/soap-envelope" xmlns:trt="http://www.onvif.org/ver10/media/wsdl">
              //After
              //env:Envelope xmlns:env="http://www.w3.org/2003/05/soap-envelope" xmlns:SOAP-FOO="http://www.w3.org/2003/05/soap-envelope"                                                             xmlns:SOAP-BAZ="http://www.w3.org/2003/05/soap-envelope" xmlns:trt="http://www.onvif.org/ver10/media/wsdl">
              EraseIllegalAttribute(envelope, pos, (int)envelope.Position - pos);
            }
            else
            {
              namespaceList.Add(namespaceDefinition);
            }
          }
        }

        envelope.Seek(0, SeekOrigin.Begin);

        // This part manage control case where action is missing in HEADER section
        Type objectType = null;
        OnVifBase onVifRequest = null;
        bool found = false;
        string subscriptionReference = null;
        reader = new OnVifXmlReader(envelope);

        XmlNamespaceManager namespaceManager = new XmlNamespaceManager(reader.NameTable);
        namespaceManager.AddNamespace(CommonNamespaces.SoapEnvNamespacePrefix, CommonNamespaces.SoapEnvNamespace);
        namespaceManager.AddNamespace(CommonNamespaces.WSAdressingNamespacePrefix, CommonNamespaces.WSAdressingNamespace);
        reader.MoveToContent();
        // Scans the SOAP Header until its first To element or its end tag. A To value whose path
        // is /onvif/subs_mgr/abc has "subs_mgr/" as its second-to-last segment and gives the
        // reference "abc"; any error reading or parsing that value is ignored.
        if (reader.ReadToFollowing("Header", CommonNamespaces.SoapEnvNamespace))
        {
          while (reader.Read() && !found)
          {
            switch (reader.NodeType)
            {
              case XmlNodeType.Element:
                if (string.Compare(reader.LocalName, "To", true) == 0)
                {
                  found = true;
                  string referenceParameters = null;
                  try
                  {
                    referenceParameters = reader.ReadElementContentAsString();
                    if (!string.IsNullOrEmpty(referenceParameters))
                    {
                      Console.WriteLine(referenceParameters);
                      Uri uri = new Uri(referenceParameters);
                      string[] s = uri.Segments;
                      if (s[s.Length - 2].StartsWith("subs_mgr"))
                      {
                        subscriptionReference = s.Last();
                      }
                    }
                  }
                  catch { }
                }
                break;
              case XmlNodeType.EndElement:

                if (string.Compare(reader.LocalName, "Header", true) == 0)
                {
                  found = true;
                }
                break;
            }
          }
        }

        // A fresh reader from the rewound stream is needed because the header pass has already
        // consumed nodes.
        envelope.Seek(0, SeekOrigin.Begin);
        reader = new OnVifXmlReader(envelope);
        reader.MoveToContent();

        // Normal case
        string currentRequest = string.Empty;
        string currentNamespace = string.Empty;
        found = false;

        if (reader.ReadToFollowing("Body", CommonNamespaces.SoapEnvNamespace))
        {
          while (reader.Read() && !found)
          {
            if (reader.NodeType == XmlNodeType.Element)
            {
              // When PreProcessRequest recorded an action, the Body element must carry exactly
              // that local name; a mismatch is thrown to the outer catch, which makes the caller
              // fail the action.
              if (context.Request.Headers["x-action"] != null)
              {
                if (reader.LocalName != context.Request.Headers["x-action"])
                {
                  throw new Exception();
                }
              }
              currentRequest = reader.LocalName;
              currentNamespace = reader.NamespaceURI;

              // An element with no mapped type does not end the loop, so reading continues into
              // its children and following elements until one maps.
              objectType = OnVifHelper.GetInstance().GetOnVifType(reader.LocalName, reader.NamespaceURI);
              if (objectType != null)
              {
                // IXmlSerializable types read directly from the positioned reader; other types are
                // deserialized from the element's outer XML, prefixed with an XML declaration.
                if (objectType.GetInterface("IXmlSerializable") != null)
                {
                  onVifRequest = OnVifService.Deserialize(reader, objectType);
                }
                else
                {
                  onVifRequest = OnVifService.Deserialize("<?xml version='1.0'?>" + reader.ReadOuterXml(), objectType);
                }
                found = true;
              }
            }
          }
        }

        if (objectType != null && onVifRequest != null)
        {
          try
          {
            // A reference from the header's To element takes precedence over one from the request
            // URL, which is used only when its second-to-last segment starts with "subs_mgr".
            if (subscriptionReference != null)
            {
              onVifRequest.Data = subscriptionReference;
            }
            else
            {

              var urlSegments = context.Request.Uri.Segments;
              if (urlSegments[urlSegments.Length - 2].StartsWith("subs_mgr"))
              {
                onVifRequest.Data = urlSegments.Last();
              }
            }
            
            return onVifRequest;
          }
          catch(Exception e)
          {
            Console.WriteLine("XXXXXX - Error during deserialization: " + (envelope == null ? null : envelope.ToString()));
            Console.WriteLine("XXXXXX - " + e.ToString());
            return null;
          }
        }

        envelope.Seek(0, SeekOrigin.Begin);
        Console.WriteLine("XXXXXX - Type not found: " + currentRequest + " from namespace: " + currentNamespace);
        // The cast requires the body to be a MemoryStream; any other stream type raises an
        // exception that the outer catch logs.
        Console.WriteLine("XXXXXX - " + MaskPasswords(Encoding.UTF8.GetString(((MemoryStream)envelope).ToArray())));

      }
      catch (Exception e)
      {
        m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, e.ToString());

        // The body is read for the log and then rewound, so later readers still start at its
        // beginning; passwords are masked before logging.
        Stream actualBody = context.Request.Body;
        actualBody.Seek(0, SeekOrigin.Begin);
        StreamReader sr = new StreamReader(actualBody, Encoding.UTF8);
        m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "ONVIF REQUEST *************************************");
        var bodyAsString = sr.ReadToEnd();
        actualBody.Seek(0, SeekOrigin.Begin);
        m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, MaskPasswords(bodyAsString));
        m_Logger.Log(TraceModule.WEBSERVICE, TraceLevel.PROCESS, "************************************** ONVIF REQUEST");
      }
      finally
      {
        // Disposes the reader created for the body pass, which is the last one assigned to the
        // variable.
        if (reader != null)
        {
          ((IDisposable)reader).Dispose();
          reader.Close();
        }
      }

      // Reached when no type matched or an exception was caught; TranslateUri then returns null,
      // and Process either uses a cached response or fails the action.
      return null;
    }
    #endregion
    #endregion
  }
}
