/*
 * Delivers ONVIF event notifications in one of two modes. In pull mode, events are buffered in a
 * bounded blocking queue that GetPendingEvents drains. In httponvifpush mode, the default, each
 * event is wrapped in a SOAP Notify message and POSTed to the notify endpoint at once. Both modes
 * first apply the optional XPath content filters and consult a per-topic record of property
 * operations, which decides whether an event goes out once or is followed by an Initialized copy.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Services.Core;

namespace Ion.Services.Web.Core
{
    public class HttpOnVifEventDispatcher : IHttpEventDispatcher, IOnVifHttpEventDispatcher
    {
        /// <summary>
        /// Queue capacity. In pull mode, SendEvent stops accepting new events at 550 queued items,
        /// which is this value minus 50.
        /// </summary>
        private const int c_MaxQueueLength = 600;
        private XElement[] m_ContentFilter = null;
        private BoundedBlockingQueue<OnVifEventInfo> m_EventQueue = new BoundedBlockingQueue<OnVifEventInfo>(c_MaxQueueLength);
        private HttpEventMode m_EventMode = HttpEventMode.httponvifpush;
        private object m_LockObject = new object();

        /// <summary>
        /// Dictionary of topics and their property operation.
        /// </summary>
        private Dictionary<string, OnvifPropertyOperation> m_PropertyOperation = new Dictionary<string, OnvifPropertyOperation>();

        public HttpOnVifEventDispatcher()
        {
            this.AddPadding = false;
            this.EventMessageLength = 0;
        }

        public int Id
        {
            get;
            set;
        }

        public bool AddPadding
        {
            get;
            set;
        }

        public int EventMessageLength
        {
            get;
            set;
        }

        public XElement[] ContentFilter
        {
            get
            {
                return m_ContentFilter;
            }
            set
            {
                m_ContentFilter = value;
            }
        }

        public HttpEventMode EventMode
        {
            get
            {
                return m_EventMode;
            }
            set
            {
                m_EventMode = value;
            }
        }

        public void SendHeader(IHttpResponse response)
        {
            // do nothing
        }
        
        public void SendEmptyEvent(IHttpResponse response)
        {
            // do nothing
        }
        
        public void SendEvent(string eventData, string topic, IHttpResponse response)
        {
            // do nothing
        }

        /// <summary>
        /// Only this overload sends anything. GetPropertyOperation runs before the mode check, so a
        /// topic is recorded even when its event is then rejected or filtered out. In any mode
        /// other than pull or httponvifpush, nothing else happens.
        /// </summary>
        public void SendEvent(string eventData, string topic, string notifyClientEndpoint, string subscriberEndpoint)
        {
            OnvifPropertyOperation propertyOperation = GetPropertyOperation(topic);
            if (m_EventMode == HttpEventMode.pull)
            {
                // One accepted event adds at most two items: the event and its Initialized copy.
                // With 549 queued, the queue reaches at most 551, still below the 600 capacity. A
                // rejected event is logged at Debug level and dropped.
                if (m_EventQueue.Count >= c_MaxQueueLength - 50)
                {
                    IonLogger.GetInstance().Log(TraceModule.WEB_SERVICE, TraceLevel.Debug, "HttpOnVifEventDispatcher SendEvent rejects the {0} event because of a queue overflow", topic);
                    return;
                }
                OnVifEventInfo onVifEvent = new OnVifEventInfo(eventData, topic, notifyClientEndpoint, subscriberEndpoint);
                bool matchFilter = true;
                // A null or empty filter array lets every event through. Otherwise each filter's
                // text is evaluated as XPath against the event's message element, with a resolver
                // built from the filter element. The first true result accepts the event; if none
                // is true, the event is dropped.
                if ((m_ContentFilter != null) && (m_ContentFilter.Length != 0))
                {
                    matchFilter = false;
                    foreach (XElement filter in m_ContentFilter)
                    {
                        matchFilter = Convert.ToBoolean(onVifEvent.OnVifMessageElement.XPathEvaluate(filter.Value, new NSResolver(filter)));
                        if (matchFilter)
                        {
                            break;
                        }
                    }
                }
                if (matchFilter)
                {
                    // When the topic's operation is Initialized, the event is queued with
                    // Initialized false, and a copy marked Initialized true is queued right after
                    // it. Any other operation queues a single event marked true.
                    if (propertyOperation == OnvifPropertyOperation.Initialized)
                    {
                        onVifEvent.Initialized = false;
                    }
                    else
                    {
                        onVifEvent.Initialized = true;
                    }
                    m_EventQueue.Enqueue(onVifEvent);
                    if (!onVifEvent.Initialized)
                    {
                        OnVifEventInfo initializedEvent = new OnVifEventInfo(onVifEvent);
                        initializedEvent.Initialized = true; //Mark one copy as Initialized
                        m_EventQueue.Enqueue(initializedEvent);
                     }
                }
            }
            else if (m_EventMode == HttpEventMode.httponvifpush)
            {
                OnVifEventInfo onVifEvent = new OnVifEventInfo(eventData, topic, notifyClientEndpoint, subscriberEndpoint);
                bool matchFilter = true;
                if ((m_ContentFilter != null) && (m_ContentFilter.Length != 0))
                {
                    matchFilter = false;
                    foreach (XElement filter in m_ContentFilter)
                    {
                        matchFilter = Convert.ToBoolean(onVifEvent.OnVifMessageElement.XPathEvaluate(filter.Value, new NSResolver(filter)));
                        if (matchFilter)
                        {
                            break;
                        }
                    }
                }
                if (matchFilter)
                {
                    // Same filter and Initialized rules as pull mode. Delivery is synchronous, so
                    // SendEvent returns only after each POST completes or fails.
                    onVifEvent.Initialized = (propertyOperation != OnvifPropertyOperation.Initialized);
                    SendPushEvent(notifyClientEndpoint, onVifEvent);
                    if (!onVifEvent.Initialized)
                    {
                        OnVifEventInfo initializedEvent = new OnVifEventInfo(onVifEvent);
                        initializedEvent.Initialized = true; //Mark one copy as Initialized
                        SendPushEvent(notifyClientEndpoint, initializedEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the event's string form in wsnt:Notify inside the module's SOAP envelope and
        /// header, with the Notify action, and posts it as UTF-8. Any exception from connecting,
        /// writing or GetResponse is caught and ignored, so an undelivered event is not retried.
        /// GetResponse throws for error status codes.
        /// </summary>
        private void SendPushEvent(string endpoint, OnVifEventInfo onVifEventInfo)
        {
            string eventPayload = onVifEventInfo.ToString();
            
            string messageNotify = "<wsnt:Notify>" + eventPayload + "</wsnt:Notify>";
            StringBuilder requestContent = new StringBuilder(1024);
            requestContent.Append(string.Format(HttpOnVifServiceModule.SoapEnvelope, messageNotify, string.Format(HttpOnVifServiceModule.SoapHeader, "http://docs.oasis-open.org/wsn/bw-2/NotificationConsumer/Notify")));
    
            // Holding the lock around the whole exchange keeps posts from this dispatcher from
            // overlapping.
            lock(m_LockObject)
            {
                HttpWebRequest request = CreateHttpRequest(endpoint);
                try
                {
                    byte[] data = Encoding.UTF8.GetBytes(requestContent.ToString());
                    request.ContentLength = data.Length;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Flush();
                        requestStream.Close();
                        using (WebResponse response = request.GetResponse())
                        {
                            response.Close();
                        }
                    }
                }
                catch(Exception)
                {
                }
            }
        }

        public int PendingEventCount
        {
            get { return m_EventQueue.Count; }
        }

        /// <summary>
        /// After this call, the next event on each topic is again a first sighting for
        /// GetPropertyOperation.
        /// </summary>
        public void SetSynchronizationPoint()
        {
            m_PropertyOperation.Clear();
        }

        /// <summary>
        /// Waits up to timeout milliseconds in 250 ms dequeue attempts. It stops early when the
        /// calling thread's reset event is signalled, when Dequeue sets timedOut, or when an event
        /// arrives. Example: a timeout of 1000 allows attempts at totalTimeout 0, 250, 500 and 750,
        /// four in all. A timeout of 0 or less allows none. With no event, the return value and
        /// both out values are null.
        /// </summary>
        public XElement GetPendingEvents(int timeout, out string topic, out string dialect)
        {
            bool timedOut = false;
            int sleepTimeout = 250;
            int totalTimeout = 0;
            ThreadSyncInfo threadSyncInfo = ThreadManager.MyThreadSyncInfo.Value;
            OnVifEventInfo onVifEventInfo = null;

            while (totalTimeout < timeout)
            {
                onVifEventInfo = m_EventQueue.Dequeue(sleepTimeout, Framework.Core.ServiceManager.StopServicesWaitHandle, ref timedOut);
                if ((threadSyncInfo != null && threadSyncInfo.ManualResetEvent.WaitOne(0)) || timedOut || onVifEventInfo != null)
                {
                    break;
                }
                totalTimeout += sleepTimeout;
            }
            
            topic = onVifEventInfo?.OnVifTopic;
            dialect = onVifEventInfo?.OnVifDialect;
            return onVifEventInfo?.OnVifMessageElement;
        }

        private HttpWebRequest CreateHttpRequest(string endpoint)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endpoint);
            // The 3000 ms timeout bounds how long a stalled endpoint can block GetRequestStream or
            // GetResponse while the lock is held.
            request.Timeout = 3000;
            request.ContentType = "application/soap+xml; charset=utf-8";
            request.KeepAlive = false;
            request.Method = "POST"; 
            return request;
        }
        
        /// <summary>
        /// When the topic is absent, TryGetValue overwrites operation with the enum's default
        /// (zero) value, so a topic's first sighting stores and returns that default. Every later
        /// call returns Changed, storing Changed if the stored value differed. Example: a new topic
        /// yields the default once, then Changed until SetSynchronizationPoint clears the map.
        /// </summary>
        private OnvifPropertyOperation GetPropertyOperation(string topic)
        {
            OnvifPropertyOperation operation = OnvifPropertyOperation.Changed;
            if (!m_PropertyOperation.TryGetValue(topic, out operation))
            {
                m_PropertyOperation.Add(topic, operation);
            }
            else
            {
                if (operation != OnvifPropertyOperation.Changed)
                {
                    operation = OnvifPropertyOperation.Changed;
                    m_PropertyOperation[topic] = operation;
                }
            }
            return operation;
        }
    }
}
