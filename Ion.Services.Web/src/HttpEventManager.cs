/*
 * Keeps a process-wide registry of HTTP and WebSocket event subscribers and sends event messages
 * out to them. Each subscriber is an HttpEventManagerEntry keyed by a random connection id.
 * Register either creates an entry under a fresh id or, given an existing id string, looks that
 * entry up; Unregister disposes the entry and removes it. SendEvent builds or takes the message
 * text, copies the entries under s_Lock, and sends to each entry subscribed to the topic and
 * source. One static lock, s_Lock, guards both singleton creation and every change to or walk over
 * the registry.
 */
using System;
using System.Collections.Generic;

using System.Collections.Specialized;
using System.Globalization;
using System.Security.Cryptography;

using WebSocketSharp;
using WebSocketSharp.Net;
using WebSocketSharp.Server;
using WebSocketSharp.Net.WebSockets;

using Ion.Framework.Logging;
using Ion.Framework.Core;

using Ion.Services.Web.Core;
using Ion.Framework;

namespace Ion.Services.Web
{
    public class HttpEventManager : IDisposable
    {
		private static HttpEventManager s_Manager = null;

        /// <summary>
        /// Serializes singleton creation and guards m_HttpConnectionCollection; SendEvent holds it
        /// only while copying the entries.
        /// </summary>
        private static readonly Object s_Lock = new Object();

        /// <summary>
        /// Cryptographic generator shared by all id draws; in this class it is reached only through
        /// NextConnectionId inside s_Lock.
        /// </summary>
        private static readonly RandomNumberGenerator s_Random = RandomNumberGenerator.Create();

        /// <summary>
        /// Copied into each entry that Register creates; SetLoggerActive updates the existing
        /// entries but leaves this field as it is.
        /// </summary>
        private Boolean m_LogActive = false;

        private ILogger m_Logger = null;

        /// <summary>
        /// Port to connection mapping
        /// </summary>
        private Dictionary<int, HttpEventManagerEntry> m_HttpConnectionCollection = new Dictionary<int, HttpEventManagerEntry>();

        private HttpEventManager()
        {
            m_Logger = IonLogger.GetInstance();
        }

        /// <summary>
        /// The null check is repeated inside the lock, so only one caller creates and initializes the manager.
        /// </summary>
        public static HttpEventManager GetInstance()
        {
            if (s_Manager == null)
            {
                lock (s_Lock)
                {
                    if (s_Manager == null)
                    {
                        HttpEventManager manager = new HttpEventManager();
                        manager.Initialize();
                        s_Manager = manager;
                    }
                }
            }

            return s_Manager;
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Draws random ids until one is nonzero and not already a key. It reads the registry, so
        /// callers hold s_Lock.
        /// </summary>
        private Int32 NextConnectionId()
        {
            byte[] buffer = new byte[4];
            Int32 connectionId;

            do
            {
                s_Random.GetBytes(buffer);
                // The mask clears the sign bit, so ids range from 1 to Int32.MaxValue: bytes read
                // as -5 (0xFFFFFFFB) become 2147483643.
                connectionId = BitConverter.ToInt32(buffer, 0) & Int32.MaxValue;
            }
            while ((connectionId == 0) || m_HttpConnectionCollection.ContainsKey(connectionId));

            return connectionId;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Switches logging on every entry registered at the moment of the call; entries added
        /// later still start from m_LogActive.
        /// </summary>
        public void SetLoggerActive(Boolean active)
        {
            lock (s_Lock)
            {
                foreach (HttpEventManagerEntry entry in m_HttpConnectionCollection.Values)
                {
                    entry.LoggerActive = active;
                }
            }
        }

        /// <summary>
        /// With a null id, creates an entry under a fresh id inside s_Lock and stores it. With an
        /// id string, parses it with Convert.ToInt32 and returns the stored entry, or null when no
        /// entry has that id. A non-numeric id throws FormatException before any lookup.
        /// </summary>
        public HttpEventManagerEntry Register(HttpContext context, HttpRequestArgs args, String id)
        {
            HttpEventManagerEntry entry = null;
            Int32 connectionId;

            if (id == null)
            {
                lock (s_Lock)
                {
                    connectionId = NextConnectionId();

                    entry = new HttpEventManagerEntry(context, connectionId, m_Logger);
                    entry.LoggerActive = m_LogActive;
                    m_HttpConnectionCollection.Add(connectionId, entry);
                }
            }
            else
            {
                connectionId = Convert.ToInt32(id);

                lock (s_Lock)
                {
                    if (m_HttpConnectionCollection.ContainsKey(connectionId))
                    {
                        entry = m_HttpConnectionCollection[connectionId];
                    }
                }
            }

            return entry;
        }

        /// <summary>
        /// Same flow as the HttpContext overload, but for WebSocket clients. Both overloads share
        /// one dictionary, so an id created by either one can be looked up through the other.
        /// </summary>
        public HttpEventManagerEntry Register(WebSocketContext context, NameValueCollection args, String id)
        {
            HttpEventManagerEntry entry = null;
            Int32 connectionId;

            if (id == null)
            {
                lock (s_Lock)
                {
                    connectionId = NextConnectionId();

                    entry = new HttpEventManagerEntry(context, connectionId, m_Logger);
                    entry.LoggerActive = m_LogActive;
                    m_HttpConnectionCollection.Add(connectionId, entry);
                }
            }
            else
            {
                connectionId = Convert.ToInt32(id);

                lock (s_Lock)
                {
                    if (m_HttpConnectionCollection.ContainsKey(connectionId))
                    {
                        entry = m_HttpConnectionCollection[connectionId];
                    }
                }
            }

            return entry;
        }

        /// <summary>
        /// Disposes and removes the entry only when its Id is present. Returns false without
        /// disposing when the Id is absent, for example on a second call for the same entry.
        /// </summary>
        public Boolean Unregister(HttpEventManagerEntry entry)
        {
            lock (s_Lock)
            {
                if (m_HttpConnectionCollection.ContainsKey(entry.Id))
                {
                    entry.Dispose();
                    m_HttpConnectionCollection.Remove(entry.Id);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tells each entry's event dispatcher to set a synchronization point, skipping entries
        /// with no context or dispatcher, then fires one Onvif/SetSynchronizationPoint event
        /// through EventManager.
        /// </summary>
        public void SetSynchronizationPoint()
        {
            lock (s_Lock)
            {
                foreach (HttpEventManagerEntry context in m_HttpConnectionCollection.Values)
                {
                    if ((context.Context != null) && 
                        (context.Context.EventDispatcher != null))
                    {
                        context.Context.EventDispatcher.SetSynchronizationPoint();
                    }
                }

                EventManagerArgs args = new EventManagerArgs("Onvif");
                EventManager.GetInstance().Fire(this, "Onvif/SetSynchronizationPoint", args);
            }
        }

        /// <summary>
        /// Builds four statistics per entry: pending, sent, topics and overflow. Each name is built
        /// from the client endpoint, with colons replaced by underscores, plus the entry id. For
        /// endpoint cam:80 and id 42, the first name is
        /// httpserver/services/eventing/subscriber.cam_80.id.42/pending.events.
        /// </summary>
        public List<StatisticElement> HttpSubscriberStatictics
        {
            get
            {
                List<StatisticElement> statics = new List<StatisticElement>();

                lock (s_Lock)
                {
                    Dictionary<int, HttpEventManagerEntry>.Enumerator enumerator = m_HttpConnectionCollection.GetEnumerator();
                    StatisticElement statisticElement = null;

                    while (enumerator.MoveNext())
                    {
                        HttpEventManagerEntry entry = enumerator.Current.Value;
                        String elementName = "httpserver/services/eventing/subscriber." + entry.ClientEndpoint.Replace(":", "_") + ".id." + enumerator.Current.Value.Id.ToString();
                        statics.Add(statisticElement = new StatisticElement(elementName + "/pending.events", false, true));
                        statisticElement.Value = entry.PendingEvents;

                        statics.Add(statisticElement = new StatisticElement(elementName + "/sent.events", false, true));
                        statisticElement.Value = entry.SentEvents;

                        statics.Add(statisticElement = new StatisticElement(elementName + "/topics"));
                        statisticElement.Value = entry.TopicList;

                        statics.Add(statisticElement = new StatisticElement(elementName + "/overflow"));
                        statisticElement.Value = entry.RejectedEventCount;
                    }
                }

                return statics;
            }
        }

        public Boolean IsHttpConnectionExist(int id)
        {
            return m_HttpConnectionCollection.ContainsKey(id);
        }

        /// <summary>
        /// Sends an event message to every connection registered for the topic and source
        /// </summary>
        public void SendEvent(string topic, string eventType, string value, EventArgs e)
        {
            // The cast throws InvalidCastException unless e is an EventManagerArgs.
            EventManagerArgs a_args = (EventManagerArgs)e;

            String message;

            // A non-empty Message is sent unchanged; otherwise an event element is built from the
            // source, type, value and timestamp.
            if(!String.IsNullOrEmpty(a_args.Message))
            {
                message = a_args.Message;
            }
            else
            {
                // normalizing event source
                // replace "DEVICE_IP:0" to "DEVICE_IP" 
                String value_source = a_args.Source;

                // replace, "192.168.1.200:0 => 192.168.1.200"
                if (a_args.Source.EndsWith(":0"))
                {
                    // Drops the two-character ':0' suffix only from the message text; the
                    // subscriber filter below still uses the unmodified Source.
                    value_source = a_args.Source.Remove(a_args.Source.Length - 2);
                }

                // The placeholders are out of order. {2}, the value or an empty string when null,
                // is the element body. {3} and {4} both format a_args.Timestamp, first in
                // invariant-culture form and then as time of day with milliseconds.
                message = String.Format("<event source='{0}' type='{1}' timestamp='{3}' utctime='{4}'>{2}</event>\r\n",
                                    value_source, eventType,
                                    value != null ? value : String.Empty,
                                    a_args.Timestamp.ToString(CultureInfo.InvariantCulture),
                                    a_args.Timestamp.ToString("HH:mm:ss.fff"));
            }

            /// get list of http event entries
			List<HttpEventManagerEntry> copyCollection = null;
            // Copies the entries under the lock so the sends below run without it. Registration
            // can therefore go on during sending, and an entry unregistered after the copy may
            // still receive this event.
            lock (s_Lock)
            {
                copyCollection = new List<HttpEventManagerEntry>(m_HttpConnectionCollection.Values);
            }

			if (copyCollection != null)
			{
				foreach (HttpEventManagerEntry entry in copyCollection)
				{		
					// An entry receives the event only when it has the topic registered and also
					// the raw source registered for that topic.
					if (entry.IsTopicRegistered(topic) && entry.IsSourceRegistered(topic, a_args.Source))
					{
						entry.SendEvent(topic, message);
					}
				}
			}
        }
    }
}
