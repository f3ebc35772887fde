/*
 * Serves as the base for HTTP services: each request is routed by its lower-cased target to a
 * handler in VTable, and any other target goes to ProcessRequestInternal. The constructor
 * registers the four configuration actions, which subclasses override or extend. Validation
 * helpers throw on missing tokens, services or roles. ExecuteTransactionalConfigurationAction maps
 * those same action names onto an HttpTransaction.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Web.Core;

namespace Ion.Services.Web
{
  public abstract class HttpService : IEventHandler
  {
    #region Constructor
    /// <summary>
    /// The service is known by the identifier its class declares ([ServiceIdentifier]); the
    /// parameter actions every service answers are routed to the overridable methods, and the
    /// subclasses add their own targets to VTable.
    /// </summary>
    protected HttpService()
    {
      ServiceIdentifierAttribute identifier = (ServiceIdentifierAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ServiceIdentifierAttribute));
      m_UniqueId = identifier != null ? identifier.Identifier : GetType().Name;
      m_LockService = new object();
      m_GenericSubscriber = new GenericSubscriber(this);
      m_GenericEventHandler = new GenericEventHandler(m_GenericSubscriber.OnEventFired);

      // Request targets are lower-cased before lookup, so only lower-case keys in VTable can be
      // reached by ProcessRequest.
      VTable = new Dictionary<string, Func<HttpContext, HttpRequestArgs, string>>();
      VTable.Add(HttpConfigurationTargetConstants.ParamList, ParamList);
      VTable.Add(HttpConfigurationTargetConstants.SetParams, SetParams);
      VTable.Add(HttpConfigurationTargetConstants.SaveParams, SaveParams);
      VTable.Add(HttpConfigurationTargetConstants.ReloadParams, ReloadParams);
      // A copy taken while the base constructor runs, before any subclass constructor body, so
      // Actions lists only the entries present at that point.
      m_VTable = new Dictionary<string, Delegate>();
      foreach (KeyValuePair<string, Func<HttpContext, HttpRequestArgs, string>> action in VTable)
      {
        m_VTable.Add(action.Key, action.Value);
      }
    }
    #endregion

    #region Data member

    readonly Dictionary<string, Delegate> m_VTable;
    readonly string m_UniqueId;
    protected GenericSubscriber m_GenericSubscriber;

    protected GenericEventHandler m_GenericEventHandler;
    protected object m_LockService = null;
    protected Dictionary<string, Func<HttpContext, HttpRequestArgs, string>> VTable;
    #endregion

    #region Property
    public string Identifier
    {
      get
      {
        return m_UniqueId;
      }
    }

    public string[] Actions
    {
      get
      {
        string[] actions = new string[m_VTable.Count];
        m_VTable.Keys.CopyTo(actions, 0);
        return actions;
      }
    }

    #endregion

    #region Public Method
    public virtual void Shutdown()
    {
    }
    /// <summary>
    /// True when any property instance for the component names this service's identifier as its
    /// HTTP service, compared without regard to case; no instances means false.
    /// </summary>
    public  virtual bool IsConfigurationComponentSupported(string name)
    {
      IServiceManager instance = ServiceManager.GetInstance();
      List<string> instanceNames = instance.GetPropertyInstanceNames(name, true);
      if (instanceNames.Count > 0)
      {
        foreach (string instanceName in instanceNames)
        {
          PropertyDescription propertyDescription = instance.GetPropertyDescription(instanceName);
          if (propertyDescription != null &&
            String.Compare(propertyDescription.PropertyAttribute.HttpServiceName, m_UniqueId, true) == 0)
          {
            return true;
          }
        }
      }

      return false;
    }
    public virtual string ParamList(HttpContext context, HttpRequestArgs args)
    {
      return string.Empty;
    }
    public virtual string SetParams(HttpContext context, HttpRequestArgs args)
    {
      return string.Empty;
    }

    public virtual string SaveParams(HttpContext context, HttpRequestArgs args)
    {
      return string.Empty;
    }
    public virtual string ReloadParams(HttpContext context, HttpRequestArgs args)
    {
      return string.Empty;
    }
    public virtual void ProcessEventRegistration(bool register)
    {
    }

    /// <summary>
    /// Only GET, POST, PUT and DELETE are accepted; any other verb throws. A missing or unknown
    /// target falls through to ProcessRequestInternal, which throws an invalid-query-string error
    /// unless it is overridden.
    /// </summary>
    public string ProcessRequest(HttpContext context, HttpRequestArgs args)
    {
      if (context.Request.Method == "GET"  ||
          context.Request.Method == "POST" ||
          context.Request.Method == "PUT"  ||
          context.Request.Method == "DELETE")
      {
        if (args.Target != null && VTable.ContainsKey(args.Target.ToLower()))
        {
          return VTable[args.Target.ToLower()].Invoke(context, args);
        }
        return ProcessRequestInternal(context);
      }

      throw new IonException("E_HTTPVERB_NOT_SUPPORTED", IonErrorCode.webserver_http_verb_not_supported);
    }

    /// <summary>
    /// The request user must be an IonPrincipal; the role is checked by its integer value.
    /// </summary>
    public void ValidateSecurity(HttpRequestArgs requestArgs, IonRole role)
    {
      if (!((IonPrincipal)requestArgs.User).IsInRole((int)role))
        throw new System.Security.SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
    }

    public void ValidateService(IService service)
    {
      if (service == null)
        throw new IonException("E_SERVICE_NOT_FOUND", IonErrorCode.webserver_service_not_found, String.Empty);
    }
    public virtual  void OnEventFired(string sender, string topicName, EventArgs e)
    {
      
    }
    #endregion

    #region Protected Method
    protected virtual string ProcessRequestInternal(HttpContext context)
    {
      throw new IonException("E_REQUEST_INVALID_QUERYSTRING", IonErrorCode.webserver_invalid_querystring);
    }

    /// <summary>
    /// Throws when the named argument is absent from the request.
    /// </summary>
    protected void ValidateToken(string token, HttpRequestArgs args)
    {
      if (args[token] == null)
      {
        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", IonErrorCode.webserver_invalid_querystring);
      }
    }

    /// <summary>
    /// Save and reload return an empty string; listing and setting return the transaction's text.
    /// An action that matches none of the four also returns empty.
    /// </summary>
    protected virtual string ExecuteTransactionalConfigurationAction(HttpTransaction httpTransaction, string action, IService service)
    {
      string returnValue = string.Empty;

      if (action == HttpConfigurationTargetConstants.SaveParams)
      {
        httpTransaction.SaveValues(service);
      }
      else
        if (action == HttpConfigurationTargetConstants.ReloadParams)
        {
          httpTransaction.ReloadValues(service);
        }
        else
          if (action == HttpConfigurationTargetConstants.ParamList)
          {
            returnValue = httpTransaction.GetValues(service);
          }
          else
            if (action == HttpConfigurationTargetConstants.SetParams)
            {
              returnValue = httpTransaction.SetValues(service);
            }

      return returnValue;
    }
    #endregion
  }
}
