/*
 * Keeps a lazily created process-wide registry of HTTP services keyed by id. RegisterHttpService
 * builds each service from a type reference and can register it for events and statistics. Lookups
 * are case-insensitive only in that the name is lower-cased. Dispose shuts every service down and
 * drops the singleton, so the next GetInstance builds a new one.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Services.Web
{
  public class HttpServicesManager : IDisposable
  {
    #region Construction & Destruction
    /// <summary>
    /// The null check is repeated inside the lock, so only one caller creates and initializes the manager.
    /// </summary>
    public static HttpServicesManager GetInstance()
    {
      if (ms_Manager == null)
      {
        lock (ms_LockManager)
        {
          if (ms_Manager == null)
          {
            HttpServicesManager manager = new HttpServicesManager();
            manager.Initialize();
            ms_Manager = manager;
          }
        }
      }

      return ms_Manager;
    }
    #endregion


    #region Public Method
    /// <summary>
    /// The name is lower-cased before lookup, so a service registered under an id containing
    /// capitals cannot be found here; null or empty names return null.
    /// </summary>
    public HttpService GetHttpService(string name)
    {
      if (name != null && name != String.Empty)
      {
        string query = name.ToLower();
        if (m_ServicesCollection.ContainsKey(query))
        {
          return m_ServicesCollection[query];
        }
      }

      return null;
    }
    public string[] GetHttpServiceNames()
    {
      string[] names = new string[m_ServicesCollection.Count];
      m_ServicesCollection.Keys.CopyTo(names, 0);

      return names;
    }

    /// <summary>
    /// Errors are logged, not thrown. A duplicate id makes Add fail before anything else runs, but
    /// a failure after Add leaves the service in the collection.
    /// </summary>
    public void RegisterHttpService(string typeReference, string id, bool registerForEvents, bool registerForStatistics)
    {
      try
      {
        m_Logger.Log(TraceModule.webserver, TraceLevel.low, "Register HTTP Service: " + id);

        HttpService httpService = (HttpService)Reflection.CreateInstance(typeReference);
        m_ServicesCollection.Add(id, httpService);

        if (registerForEvents)
        {
          httpService.ProcessEventRegistration(true);

          // The event topics the service lists in code (IEventSubscribers) reach it through the
          // event manager, as those of the registered services do; a handler also marked with
          // [EventSubscriber] for the topic is registered by the service itself (Register(this)).
          IEventSubscribers eventSubscribers = httpService as IEventSubscribers;
          IEnumerator<EventSubscriberAttribute> subscribers = eventSubscribers != null ? eventSubscribers.GetEventSubscribers() : null;
          while (subscribers != null && subscribers.MoveNext())
          {
            EventSubscriberAttribute listed = subscribers.Current;
            EventSubscriberAttribute[] marks = (EventSubscriberAttribute[])listed.Method.GetCustomAttributes(typeof(EventSubscriberAttribute), true);
            if (!Array.Exists(marks, mark => string.Equals(mark.Topic, listed.Topic, StringComparison.OrdinalIgnoreCase)))
            {
              EventManager.GetInstance().Register(httpService, listed);
            }
          }
        }
        if (registerForStatistics)
        {
            Ion.Framework.Core.StatisticManager.GetInstance().Register(httpService);
        }
      }
      catch (Exception e)
      {
        m_Logger.Log(TraceModule.webserver, TraceLevel.error, e.Message);
      }
    }
    public void Dispose()
    {
      if (ms_Manager != null)
      {
        lock (ms_LockManager)
        {
          // Each service's Shutdown runs under the lock before the collection is cleared and the
          // singleton reset.
          Dictionary<string, HttpService>.KeyCollection.Enumerator enumerator = m_ServicesCollection.Keys.GetEnumerator();
          while (enumerator.MoveNext())
          {
            m_ServicesCollection[enumerator.Current].Shutdown();
          }
          m_ServicesCollection.Clear();
          ms_Manager = null;
        }
      }
    }
    #endregion

    #region Properties

    public int IonApiVersion
    {
      get
      {
        return m_IonAPIVersion;
      }
    }
    #endregion

    #region Data Member
    readonly int m_IonAPIVersion = 100;
    readonly Dictionary<string, HttpService> m_ServicesCollection = new Dictionary<string, HttpService>();
    
    static HttpServicesManager ms_Manager = null;
    static readonly object ms_LockManager = new object();
    static readonly ILogger m_Logger = IonLogger.GetInstance();
    #endregion

    #region Private Method
    private void Initialize()
    {
    }
    #endregion
  }
}
