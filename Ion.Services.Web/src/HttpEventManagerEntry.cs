/*
 * Holds one client's event subscription and sends queued events to it over a long-lived HTTP
 * response, a WebSocket, or a pull/ONVIF dispatcher. Producers call SendEvent to queue
 * topic/payload pairs. A dispatch loop, run on a pool thread by StartAsyncDispatchEvent or on the
 * caller's thread by DispatchEvent, dequeues them and passes them to the dispatcher taken from the
 * context. The loop also sends heartbeat empty events, or ends a pull subscription once its wait
 * time reaches Heartbeat. Topic/source registrations are kept under m_LockObject, the heartbeat
 * counter under m_LockTimeoutObject, and the dispatch thread id under m_LockThreadObject.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using Ion.Services.Core;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using Ion.Services.Web.Core;

using WebSocketSharp;
using WebSocketSharp.Net.WebSockets;


namespace Ion.Services.Web
{
  public class HttpEventManagerEntry : IDisposable
  {
    #region Nested type

    /// <summary>
    /// A topic and its payload, kept together while they wait in the event queue.
    /// </summary>
    internal class EventEntry
    {
      #region Construction

      public EventEntry(string topic, string payload)
      {
        Topic = topic;
        Payload = payload;
      }

      #endregion

      #region Data member

      public string Topic;
      public string Payload;

      #endregion
    }

    #endregion

    #region Private Member
    /// <summary>
    /// Only one of the two contexts is set, depending on which constructor ran; Context,
    /// ClientEndpoint, InternalDispatchEvent and Dispose choose their path by which one is
    /// non-null.
    /// </summary>
    readonly HttpContext m_Context = null;
    readonly WebSocketContext m_WSContext = null;
    readonly IHttpEventDispatcher m_Dispatcher = null;
    readonly int m_Id;
    /// <summary>
    /// Wait time added up since the last heartbeat, Renew or timeout reset; it grows by the Dequeue
    /// timeout on every loop pass and is compared with m_Heartbeat.
    /// </summary>
    int m_Timeout = 0;
    readonly ILogger m_Logger;
    /// <summary>
    /// Capacity c_MaxQueueLength, but SendEvent already refuses new entries once 475 are pending,
    /// so producers are not made to wait on a full queue.
    /// </summary>
    readonly BoundedBlockingQueue<EventEntry> m_EventQueue = new BoundedBlockingQueue<EventEntry>(c_MaxQueueLength);
    /// <summary>
    /// Maps each topic to its accepted sources; "*" in a set means every source.
    /// </summary>
    readonly Dictionary<string, HashSet<string>> m_TopicEventSources = new Dictionary<string, HashSet<string>>();
    readonly List<string> m_ContentFilters = new List<string>();
    int m_SentEvents = 0;
    /// <summary>
    /// Counts events SendEvent dropped because the queue was close to full.
    /// </summary>
    long m_RejectedEvents = 0;
    ListenerBindingInfo m_ListenerBindingInfo = null;
    /// <summary>
    /// Threshold for m_Timeout, in the same units as the Dequeue timeout; with the default 10000
    /// and a 500 timeout, 20 idle passes trigger a heartbeat.
    /// </summary>
    int m_Heartbeat = 10000;
    string m_NotifyConsumerEndpoint = null;
    string m_SubscriberEndpoint = null;
    /// <summary>
    /// Ends the dispatch loop once set, either by StopAsyncDispatchEvent or by the loop itself when
    /// the client, the service or the heartbeat stops it.
    /// </summary>
    bool m_StopDispatchEvent = false;
    bool m_IsDisposed = false;


    private readonly object m_LockObject = new object();
    private const int c_MaxQueueLength = 500;
    private bool m_LogActive = false;
    /// <summary>
    /// -1 means no dispatch thread is registered; otherwise it holds the ThreadManager id.
    /// StartAsyncDispatchEvent uses it to avoid starting a second thread.
    /// </summary>
    int m_DispatchEventThreadId = -1;
    private readonly object m_LockTimeoutObject = new object();
    private readonly object m_LockThreadObject = new object();
    #endregion

    #region Construction
    /// <summary>
    /// Binding info is taken from the call context's "tid" slot only when it holds a
    /// ListenerBindingInfo; otherwise BindingInfo stays null.
    /// </summary>
    public HttpEventManagerEntry(HttpContext context, int id, ILogger logger)
    {
      ListenerBindingInfo listenerBindingInfo = AltetixCallContext.GetInstance()?["tid"] as ListenerBindingInfo;
      if (listenerBindingInfo != null)
      {
        m_ListenerBindingInfo = listenerBindingInfo;
      }
      m_Context = context;
      // The context must also implement IWebContext, because the event dispatcher comes from that
      // interface.
      m_Dispatcher = ((IWebContext)context).EventDispatcher;
      m_Id    = id;
      m_Logger  = logger;
    }
    public HttpEventManagerEntry(WebSocketContext context, int id, ILogger logger)
    {
      ListenerBindingInfo listenerBindingInfo = AltetixCallContext.GetInstance()?["tid"] as ListenerBindingInfo;
      if (listenerBindingInfo != null)
      {
        m_ListenerBindingInfo = listenerBindingInfo;
      }
      m_WSContext = context;
      m_Dispatcher = ((IWebContext)m_WSContext).EventDispatcher;
      m_Id = id;
      m_Logger = logger;
    }
    #endregion

    #region Property
    public int Id
    {
      get
      {
        return m_Id;
      }
    }

    public ListenerBindingInfo BindingInfo
    {
      get
      {
        return m_ListenerBindingInfo;
      }
    }
    public bool LoggerActive
    {
      set { m_LogActive = value; }
    }
    public int Heartbeat
    {
      get
      {
        return m_Heartbeat;
      }
      set
      {
        m_Heartbeat = value;
      }
    }
    public IWebContext Context
    {
      get
      {
        if (m_WSContext != null)
        {
          return (IWebContext)m_WSContext;
        }
        else
        {
          return m_Context;
        }

      }

    }
    /// <summary>
    /// For WebSocket clients this is the socket's remote endpoint; for HTTP clients it is read from
    /// the "remote_addr" request header, which may be null.
    /// </summary>
    public string ClientEndpoint
    {
      get
      {
        if (m_WSContext != null)
        {
          return m_WSContext.UserEndPoint.ToString();
        }
        else
        {
          return m_Context.Request.Headers["remote_addr"];
        }
      }
    }
    public int PendingEvents
    {
      get
      {
        return m_EventQueue.Count;
      }
    }
    public int SentEvents
    {
      get
      {
        return m_SentEvents;
      }
      set
      {
        m_SentEvents = value;
      }
    }

    public long RejectedEventCount
    {
      get
      {
        return m_RejectedEvents;
      }

      set
      {
        m_RejectedEvents = value;
      }

    }

    /// <summary>
    /// Joins the registered topic names, for example "alarm, motion", in dictionary order and under
    /// the same lock as the writers.
    /// </summary>
    public string TopicList
    {
      get
      {
        lock (m_LockObject)
        {
          Dictionary<string, HashSet<string>>.KeyCollection.Enumerator enumerator = m_TopicEventSources.Keys.GetEnumerator();
          StringBuilder sb = new StringBuilder();
          while (enumerator.MoveNext())
          {
            if (sb.Length > 0)
            {
              sb.Append(", ");
            }
            sb.Append(enumerator.Current);
          }
          return sb.ToString();
        }
      }
    }

    public string NotifyConsumerEndpoint
    {
      get { return m_NotifyConsumerEndpoint; }
      set { m_NotifyConsumerEndpoint = value; }
    }

    public string SubscriberEndpoint
    {
      get { return m_SubscriberEndpoint; }
      set { m_SubscriberEndpoint = value; }
    }
    #endregion

    #region Public Method
    /// <summary>
    /// Clears the wait counter so that a pull subscription that has just been renewed starts a new
    /// Heartbeat period before it expires.
    /// </summary>
    public void Renew()
    {
      lock (m_LockTimeoutObject)
      {
        m_Timeout = 0;
      }
      
    }
    /// <summary>
    /// The topic key is created before the sources are checked, so even a call that adds nothing
    /// leaves the topic registered.
    /// </summary>
    public void AddTopicSource(HttpEventInfo httpEventInfo, string sources)
    {
      try
      {

        lock (m_LockObject)
        {
          HashSet<string> lSources = null;

          if (!m_TopicEventSources.ContainsKey(httpEventInfo.Topic))
          {
            lSources = new HashSet<string>();
            m_TopicEventSources.Add(httpEventInfo.Topic, lSources);
          }
          else
          {
            lSources = m_TopicEventSources[httpEventInfo.Topic];
          }

          // Once a topic accepts all sources, adding named sources changes nothing.
          if (lSources.Contains("*"))
          {
            return; // No more
          }


          // Only the exact string "*" replaces the set; "*" inside a list is added as an ordinary
          // entry.
          if (sources == "*")
          {
            lSources.Clear();
            lSources.Add("*");
            return;
          }

          // Example: " camA , camB" is split and trimmed into "camA" and "camB", and duplicates
          // collapse in the set.
          string[] lArraySource = sources.Split(',');
          for (int cpt = 0; cpt < lArraySource.Length; cpt++)
          {
            lSources.Add(lArraySource[cpt].Trim());
          }
        }
      }
      catch
      {
        throw;
      }
    }
    /// <summary>
    /// Removing sources never removes the topic itself, so IsTopicRegistered stays true for the
    /// topic afterwards.
    /// </summary>
    public void RemoveTopicSource(HttpEventInfo httpEventInfo, string sources)
    {
      HashSet<string> lSources = null;

      try
      {

        lock (m_LockObject)
        {

          if (!m_TopicEventSources.ContainsKey(httpEventInfo.Topic))
          {
            return;
          }

          lSources = m_TopicEventSources[httpEventInfo.Topic];
          // "*" empties the set, after which IsSourcesRegistered reports false for the topic.
          if (sources == "*")
          {
            lSources.Clear();
            return;
          }

          string[] lArraySource = sources.Split(',');
          for (int cpt = 0; cpt < lArraySource.Length; cpt++)
          {
            string lToTrim = lArraySource[cpt].Trim();
            if (lSources.Contains(lToTrim))
            {
              lSources.Remove(lToTrim);
            }
          }
        }
      }
      catch
      {
        throw;
      }

    }
    public void AddContentFilters(string[] contentFilters)
    {
      lock (m_LockObject)
      {
        m_ContentFilters.AddRange(contentFilters);
      }
    }
    /// <summary>
    /// Reads the dictionary under m_LockObject, as Add/RemoveTopicSource write it.
    /// </summary>
    public bool IsTopicRegistered(string topic)
    {
      lock (m_LockObject)
      {
        return m_TopicEventSources.ContainsKey(topic);
      }
    }

    /// <summary>
    /// The topic must already be registered, because the dictionary indexer throws for a missing
    /// key. "*" and "*:*" accept any source.
    /// </summary>
    public bool IsSourceRegistered(string topic, string source)
    {
      lock (m_LockObject)
      {
      HashSet<string> lSources = null;

      lSources = m_TopicEventSources[topic];

      if (lSources.Contains("*")) // All
      {
        return true;
      }
      
      if (lSources.Contains("*:*")) // All
      {
        return true;
      }

      // The exact match uses the lower-cased source, while the wildcard forms below are built from
      // the source as given.
      string lLowerCaseSource = source.ToLower();
      bool lIsFound = lSources.Contains(lLowerCaseSource);
      if (!lIsFound)
      {
        // Example: "sensor:7" has no exact entry, so "*:7" is tried and then "sensor:*"; only the
        // first two colon-separated parts are used.
        string[] lArray = source.Split(':');
        if (lArray.Length > 1)
        {
          string lWildCard = "*:" + lArray[1];
          lIsFound = lSources.Contains(lWildCard);
          if (!lIsFound)
          {
            lWildCard = lArray[0] + ":*";
            lIsFound = lSources.Contains(lWildCard);
          }
          
        }
      }
      return lIsFound;
      }
    }
    /// <summary>
    /// True only when the topic exists and has at least one source, "*" included.
    /// </summary>
    public bool IsSourcesRegistered(string topic)
    {
      if (!m_TopicEventSources.ContainsKey(topic))
      {
        return false;
      }
      if (m_TopicEventSources[topic].Count > 0)
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// The count is read once, outside any lock, so the overflow check is approximate when several
    /// producers call at the same time.
    /// </summary>
    public void SendEvent(string topic, string payload)
    {
      int lQueueLength = m_EventQueue.Count;
      if (lQueueLength > 10)
        IonLogger.GetInstance().Log(TraceModule.webserver, TraceLevel.med,
            "HttpEventManager::SendEvent - Queue length: {0}", m_EventQueue.Count);
      // With c_MaxQueueLength 500, a count of 475 or more rejects the event (474 is still
      // accepted); rejected events are counted and logged but not queued.
      if (lQueueLength >= c_MaxQueueLength - 25)
      {
        IonLogger.GetInstance().Log(TraceModule.webserver, TraceLevel.med,
            "HttpEventManager SendEvent rejects the {0} event because of a queue overflow", topic);
        m_RejectedEvents++;
        return;
      }
        
      EventEntry lEntry = new EventEntry(topic, payload);
      m_EventQueue.Enqueue(lEntry);
    }
    /// <summary>
    /// If a dispatch thread is already registered, the call does nothing. Otherwise the "HTTP"
    /// thread pool must exist; a missing pool makes the call throw before any thread is taken.
    /// </summary>
    public void StartAsyncDispatchEvent()
    {
      lock (m_LockThreadObject)
      {
        if (m_DispatchEventThreadId != -1)
        {
          return;
        }
      

        int lThreadPoolId = ThreadManager.GetInstance().GetThreadPoolId("HTTP");
        if (lThreadPoolId == -1)
        {
          throw new Exception();
        }
        m_DispatchEventThreadId = ThreadManager.GetInstance().GetPoolThread(lThreadPoolId, "EventDispatcher",
                                                                            InternalDispatchEvent);
        ThreadManager.GetInstance().StartThread(m_DispatchEventThreadId);
      }
    }
    /// <summary>
    /// This only sets the stop flag and clears the id. The running loop exits at its next check,
    /// which can be up to one Dequeue timeout later.
    /// </summary>
    public void StopAsyncDispatchEvent()
    {
      lock (m_LockThreadObject)
      {
        if (m_DispatchEventThreadId != -1)
        {
          m_StopDispatchEvent = true;
          m_DispatchEventThreadId = -1;
        }
      }
    }
    /// <summary>
    /// Runs the same loop on the calling thread, which blocks until the loop stops.
    /// </summary>
    public void DispatchEvent()
    {
      InternalDispatchEvent();
    }

    /// <summary>
    /// Each pass checks that the connection is still alive, waits for one queued event, and then
    /// either sends it or handles the timeout (heartbeat, empty event or pull expiry). Any
    /// exception, an I/O failure included, stops the loop; the finally block then clears the thread
    /// id and, on a pull expiry, unregisters the ONVIF subscriber.
    /// </summary>
    public void InternalDispatchEvent()
    {
      IHttpEventDispatcher dispatcher = m_Dispatcher;
      dispatcher.Id = m_Id;
      // The queue capacity doubles as the Dequeue timeout, and the same value is added to
      // m_Timeout on every pass.
      int lTimeout = c_MaxQueueLength;
      bool isWaitObjectForPull = false;
      // An HTTP push stream gets an unlimited keep-alive, its headers and one empty event before
      // the first real event.
      if (dispatcher.EventMode == HttpEventMode.httppush)
      {
        m_Context.Response.KeepAlive = Int32.MaxValue;
        dispatcher.SendHeader(m_Context.Response);
        dispatcher.SendEmptyEvent(m_Context.Response);
      }

      // The pool thread's reset event signals that the originating request is closing; on threads
      // without sync info, lStopObject stays null and only the other stop conditions apply.
      ThreadSyncInfo lSyncInfo = ThreadManager.MyThreadSyncInfo.Value;
      ManualResetEvent lStopObject = null;
      if (lSyncInfo != null)
      {
        lStopObject = lSyncInfo.ManualResetEvent;
      }
      while (!m_StopDispatchEvent)
      {
        try
        {
          if (lStopObject != null && lStopObject.WaitOne(0))
          {
            m_Logger.Log(TraceModule.sctwebser, TraceLevel.med,
                         "DispatchEvent : Close the connection because the initial request will closed");
            m_StopDispatchEvent = true;
            continue;
          }
          isWaitObjectForPull = false;
          if (dispatcher.EventMode == HttpEventMode.httppush)
          {
            if (m_Context == null || m_Context.Response == null)
            {
              m_Logger.Log(TraceModule.sctwebser,TraceLevel.med,
                "DispatchEvent : The context is null. Cannot dispatch an event");
              m_StopDispatchEvent = true;
              continue;
            }
            if (!m_Context.Response.IsConnected)
            {
              m_Logger.Log(TraceModule.sctwebser, TraceLevel.med,
              "DispatchEvent : Client not connected. Close the connection");
              m_StopDispatchEvent = true;
              continue;
            }
          }
          else if (dispatcher.EventMode == HttpEventMode.websocketpush)
          {
            if (m_WSContext == null || m_WSContext.WebSocket == null)
            {
              m_Logger.Log(TraceModule.webserver, TraceLevel.med,
                "DispatchEvent : The context is null. Cannot dispatch an event");
              m_StopDispatchEvent = true;
              continue;
            }

            if (!m_WSContext.WebSocket.IsAlive)
            {
              m_Logger.Log(TraceModule.webserver, TraceLevel.low,
                "DispatchEvent : WebSocket client not connected. Close the connection");
              m_StopDispatchEvent = true;
              continue;
            }
          }

          bool isWaitObject = false;
          EventEntry lEntry = null;
          // Returns null on timeout. isWaitObject is set when the services-stop handle fired
          // instead, which ends the loop below.
          lEntry = m_EventQueue.Dequeue(lTimeout, ServiceManager.StopServicesWaitHandle, ref isWaitObject);
          // The stop event is checked again, because it may have been set while Dequeue was
          // waiting.
          if (lStopObject != null && lStopObject.WaitOne(0))
          {
            m_StopDispatchEvent = true;
            continue;
          }

          if (isWaitObject)
          {
            m_Logger.Log(TraceModule.sctwebser, TraceLevel.med,
                         "DispatchEvent : Close the connection because the WebServer is shutting down");
            m_StopDispatchEvent = true;
            continue;
          }

          lock (m_LockTimeoutObject)
          {
            // The counter grows on every pass, including passes that dequeued an event; only a
            // heartbeat, a timeout reset or Renew sets it back to 0.
            m_Timeout += lTimeout;
          }

          if (dispatcher.EventMode == HttpEventMode.httppush)
          {
            if (!m_Context.Response.IsConnected)
            {
              m_Logger.Log(TraceModule.sctwebser, TraceLevel.med,
                             "DispatchEvent : Client not connected. Close the connection");
              m_StopDispatchEvent = true;
              continue;
            }
          }
          else if (dispatcher.EventMode == HttpEventMode.websocketpush)
          {
            if (!m_WSContext.WebSocket.IsAlive)
            {
              m_Logger.Log(TraceModule.webserver, TraceLevel.low,
                "DispatchEvent : WebSocket client not connected. Close the connection");
              m_StopDispatchEvent = true;
              continue;
            }
          }
          // Nothing was dequeued, so the pass only checks whether the heartbeat period has passed,
          // as handled per mode below.
          if (lEntry == null) // Timeout reached and not dequeue
          {
            if (dispatcher.EventMode == HttpEventMode.httppush)
            {
              if (m_Timeout >= m_Heartbeat)
              {                
                dispatcher.SendEmptyEvent(m_Context.Response);
                lock (m_LockTimeoutObject)
                {
                  m_Timeout = 0;
                }
              }
            }
            else if (dispatcher.EventMode == HttpEventMode.httponvifpush ||
                       dispatcher.EventMode == HttpEventMode.pull)
            {
              // A pull or ONVIF subscription that is not renewed within Heartbeat ends, and the
              // subscriber is unregistered in finally.
              if (m_Timeout >= m_Heartbeat)
              {                              
                m_StopDispatchEvent = true;
                isWaitObjectForPull = true;
              }
            }
            else if (dispatcher.EventMode == HttpEventMode.websocketpush)
            {
              if (m_Timeout >= m_Heartbeat)
              {
                if (!m_WSContext.WebSocket.IsAlive)
                {
                  m_Logger.Log(TraceModule.webserver, TraceLevel.low,
                    "DispatchEvent : WebSocket client not connected. Close the connection");
                  m_StopDispatchEvent = true;
                  continue;
                }
                if (m_LogActive)
                {
                  m_Logger.Log(TraceModule.webserver, TraceLevel.low,
                    "DispatchEvent : Send an empty event via the web socket");
                }
                ((IWebSocketEventDispatcher)dispatcher).SendEmptyEvent(m_WSContext.WebSocket);
                lock (m_LockTimeoutObject)
                {
                  m_Timeout = 0;
                }
              }
            }
            // Goes on to the next wait without sending an event.
            continue;
          }

          // Counted before sending, so an event whose send throws is still included in SentEvents.
          SentEvents++;
          if (dispatcher.EventMode == HttpEventMode.httponvifpush || dispatcher.EventMode == HttpEventMode.pull)
          {
            ((IOnVifHttpEventDispatcher) dispatcher).SendEvent(lEntry.Payload, lEntry.Topic, m_NotifyConsumerEndpoint,
                                                               m_SubscriberEndpoint);
          }
          else if (dispatcher.EventMode == HttpEventMode.websocketpush)
          {
            if (!m_WSContext.WebSocket.IsAlive)
            {
              m_Logger.Log(TraceModule.webserver, TraceLevel.low,
                "DispatchEvent : WebSocket client not connected. Close the connection");
              m_StopDispatchEvent = true;
              continue;
            }
            if (m_LogActive)
            {
              m_Logger.Log(TraceModule.webserver, TraceLevel.low,
                "DispatchEvent : Send the event " + lEntry.Topic + " via the web socket");
            }
            ((IWebSocketEventDispatcher)dispatcher).SendEvent(lEntry.Payload, lEntry.Topic, m_WSContext.WebSocket);
          }
          else
          {
            dispatcher.SendEvent(lEntry.Payload,lEntry.Topic, m_Context.Response);
          }
        }
        catch (IOException)
        {
          m_Logger.Log(TraceModule.sctwebser, TraceLevel.med,"DispatchEvent: The client connection has been closed. Stop to send events");
          m_StopDispatchEvent = true;
          continue;
        }
        catch (Exception e)
        {
          m_Logger.Log(TraceModule.sctwebser, TraceLevel.error, "DispatchEvent: Message: " + e.Message + " Stack: " + e.StackTrace);
          m_StopDispatchEvent = true;
          continue;
        }
        finally
        {
          // This runs on every pass, but only acts on the pass that stopped the loop.
          if (m_StopDispatchEvent)
          {
            if (isWaitObjectForPull)
            {
              OnVifHelper.GetInstance()?.UnRegisterEventSubscriber(m_Id);
            }
            lock (m_LockThreadObject)
            {
              // With the id cleared, StartAsyncDispatchEvent can register a dispatch thread again.
              m_DispatchEventThreadId = -1;
            }
          }
        }
      }
    }
    

    public  bool IsDisposed
    {
      get
      {
        lock (m_LockObject)
        {
          return m_IsDisposed;
        }
      }
    }
    #endregion

    #region IDisposable Implementation
    /// <summary>
    /// Stops dispatching, marks the entry disposed, then disconnects the HTTP response if it is
    /// still connected, or closes the WebSocket.
    /// </summary>
    public void Dispose()
    {
      lock (m_LockThreadObject)
      {
        if (m_DispatchEventThreadId != -1)
        {
          StopAsyncDispatchEvent();
        }
      }
      
      lock (m_LockObject)
      {
        m_IsDisposed = true;
        if (m_Context != null)
        {
          
          if (m_Context.Response != null)
          {
            // An HTTP response that is already disconnected is left as it is.
            if (!m_Context.Response.IsConnected)
            {
              return;
            }
            
            m_Context.Response.Disconnect();
          }
        }
        else
        if (m_WSContext != null && m_WSContext.WebSocket != null)
        {
          m_WSContext.WebSocket.Close();
        }
      }
    }
    #endregion
  }
}
