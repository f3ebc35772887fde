/*
 * Routes named events from publishers to subscriber methods, with optional email alerts and a feed
 * of events that come from native code. Subscribers are registered from attributes or explicit
 * attribute objects; each topic gets one EventManagerEventInfo, keyed by the upper-cased topic,
 * whose multicast handler calls each EventSubscriberInfo for that topic, and topics containing '*'
 * are also kept in a second map for pattern matching. Fire looks up the exact topic, may email a
 * summary using the stored SMTP settings, then tests each wildcard pattern against the topic.
 * GetInstance creates the single instance and starts a background thread that polls the native
 * library and passes each event to Fire; Dispose stops that thread and drops the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Reflection;
using System.Text.RegularExpressions;
using Ion.Framework.Logging;
using System.Text;
using Ion.Framework.Helpers;
using System.ComponentModel;
using System.Net.Mail;
using System.Net;
namespace Ion.Framework.Core
{
	public sealed class EventManager : IEventManager, IDisposable
    {
        #region - Fields -

        /// <summary>
        /// access to singleton
        /// </summary>
        private static EventManager m_Manager;
        /// <summary>
        /// Topic entries keyed by the upper-cased topic name, so "alarm" and "ALARM" share one
        /// entry; both exact and wildcard subscriptions live here.
        /// </summary>
        private Dictionary<String, EventManagerEventInfo> m_EventDictionary;
        /// <summary>
        /// Wildcard topics keyed by the topic text exactly as given in the attribute, not
        /// upper-cased; each value is the same entry object held in m_EventDictionary.
        /// </summary>
        private Dictionary<String, EventManagerEventInfo> m_WildcardSubscribers;
        /// <summary>
        /// Holds host, port and credentials only as a template; Fire copies them into a fresh
        /// client for each message. Null means no email is sent.
        /// </summary>
        private SmtpClient m_SmtpClient;
        private String m_SmtpHost;
        /// <summary>
        /// Stays -1 until SmtpInformation runs; only a positive port overrides the client's own
        /// port.
        /// </summary>
        private int m_SmtpPort = -1;
        private String m_SmtpUsername;
        private String m_SmtpPassword;
        private String m_SmtpFrom;
        private String m_SmtpTo;
        private String m_ProductType;
        private String m_SerialNumber;
        private String m_Ip;
        private bool m_IsEnabled = true;
        private bool m_GetUnmanagedEventThreadRunning;
        /// <summary>
        /// Id handed back by ThreadManager for the polling thread, needed later to stop it; -1
        /// until the thread is created.
        /// </summary>
        private int m_EventGetThreadId = -1;
        private ThreadManagerStopHandler m_GetUnmanagedEventThreadStopHandler;
        #endregion - Fields -

        #region - Constructors -

        /// <summary>
        /// Constructor
        /// </summary>
        private EventManager()
        {
        }

        #endregion - Constructors -

        #region - IEventPublishServices Members -

        /// <summary>
        /// Builds the instance lazily on first call: the private constructor leaves both maps
        /// unset, so they are created here before Initialize starts the polling thread, which
        /// itself calls GetInstance and must find the instance already stored.
        /// </summary>
        public static IEventManager GetInstance()
        {
            if (m_Manager == null)
            {
                m_Manager = new EventManager();
                m_Manager.m_EventDictionary = new Dictionary<string, EventManagerEventInfo>();
                m_Manager.m_WildcardSubscribers = new Dictionary<string, EventManagerEventInfo>();
                m_Manager.m_IsEnabled = true;
                m_Manager.Initialize();
            }
            return m_Manager;
        }
        /// <summary>
        /// The stop handler delegate must exist before the thread is created, because it is passed
        /// to ThreadManager with the thread.
        /// </summary>
        private void Initialize()
        {
            m_GetUnmanagedEventThreadStopHandler = new ThreadManagerStopHandler(GetUnmanagedEventsThreadStop);
            StartGetUnmanagedEventsThread();
        }

        #region IDisposable Members

        /// <summary>
        /// Clearing the static reference means the next GetInstance builds a new instance with
        /// empty maps and a new polling thread, so every earlier registration and SMTP setting is
        /// lost.
        /// </summary>
        public void Dispose()
        {
            StopGetUnmanagedEventsThread();
            m_Manager = null;
        }

        #endregion

        /// <summary>
        /// When false, Fire returns at once: no subscriber runs, no wildcard is tested and no email
        /// is sent.
        /// </summary>
        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set { m_IsEnabled = value; }
        }

        /// <summary>
        /// Records the object as a publisher of the topic, creating the topic entry if needed; Fire
        /// does not consult the publisher list.
        /// </summary>
        public void Register(object o, EventPublisherAttribute publisher)
        {
            EventManagerEventInfo ei = FindTopicEntry(publisher.Topic, true);
            if (ei != null)
            {
                ei.AddPublisher(publisher.Topic, o);
            }
        }

        /// <summary>
        /// Subscribes the attribute's own MethodInfo; the topic entry is created on demand, and a
        /// topic containing '*' is also added to the wildcard map so Fire can match it against
        /// other topic names.
        /// </summary>
        public void Register(object o, EventSubscriberAttribute subscriber)
        {
            EventManagerEventInfo ei = FindTopicEntry(subscriber.Topic, true);
            if (ei != null)
            {
                // A handler given in code runs on its own target (a closure for a lambda).
                EventSubscriberInfo subInfo = ei.AddSubscriber(subscriber.Topic, subscriber.Target ?? o, subscriber.IsBackground, subscriber.Method);
                // The flag belongs to the whole topic entry, so the subscriber registered last for
                // a topic decides whether that topic sends email.
                ei.SendSmtp = subscriber.SendSmtp;
                if (subInfo.HasWildcards)
                {
                    lock (m_WildcardSubscribers)
                    {
                        m_WildcardSubscribers[subscriber.Topic] = ei;
                    }
                }
            }
        }

        /// <summary>
        /// Reads publisher attributes from the object's type (inherited ones included) and
        /// subscriber attributes from its public methods; each attribute is a separate
        /// registration, so a method carrying two subscriber attributes is called for both topics.
        /// </summary>
        public void Register(object o)
        {
            Type t = o.GetType();
            EventPublisherAttribute[] publishers = (EventPublisherAttribute[])t.GetCustomAttributes(typeof(EventPublisherAttribute), true);
            foreach (EventPublisherAttribute publisher in publishers)
            {
                EventManagerEventInfo ei = FindTopicEntry(publisher.Topic, true);
                if (ei != null)
                {
                    ei.AddPublisher(publisher.Topic, o);
                }
            }

            // GetMethods without binding flags returns only public methods, so a non-public method
            // with a subscriber attribute is not registered.
            MethodInfo[] methods = t.GetMethods();
            foreach (MethodInfo mi in methods)
            {
                object[] subscribers = mi.GetCustomAttributes(typeof(EventSubscriberAttribute), true);
                foreach (object subscriber in subscribers)
                {
                    EventSubscriberAttribute eventSubscriberAttr = subscriber as EventSubscriberAttribute;
                    EventManagerEventInfo ei = FindTopicEntry(eventSubscriberAttr.Topic, true);

                    if (ei != null)
                    {
                        EventSubscriberInfo subInfo = ei.AddSubscriber(eventSubscriberAttr.Topic, o, eventSubscriberAttr.IsBackground, mi);
                        ei.SendSmtp = eventSubscriberAttr.SendSmtp;

                        if (subInfo.HasWildcards)
                        {
                            lock (m_WildcardSubscribers)
                            {
                                m_WildcardSubscribers[eventSubscriberAttr.Topic] = ei;
                            }
                        }

                    }
                }
            }
        }

        public void Unregister(object o)
        {
        }

        /// <summary>
        /// The same args object goes to every matching subscriber, after its TopicName is
        /// overwritten with this topic. When args is given it must be an EventManagerArgs, since it
        /// is cast to one; when null, a new one is built from sender's text, so sender must then be
        /// non-null.
        /// </summary>
        public void Fire(object sender, string topicName, EventArgs args)
        {
            if (!m_IsEnabled)
            {
                return;
            }
            if (args == null)
            {
                args = new EventManagerArgs(sender.ToString());
            }
            ((EventManagerArgs)args).TopicName = topicName;
            // Passing false means firing an unknown topic creates no entry; it only skips the
            // exact-match step and still reaches the wildcard loop.
            EventManagerEventInfo ei = FindTopicEntry(topicName, false);
            if (ei != null)
            {
                ei.Fire(sender, topicName, args);
                // We'll send SMTP email
                if (ei.SendSmtp && m_SmtpClient != null)
                {
                    BoardInfoString oem = new BoardInfoString();
                    BoardInfoWrapper.GetOemName(ref oem);

                    // The sender display name combines the OEM name read from the board with the
                    // topic, for example "<oem> event : ALARM".
                    MailAddress from = new MailAddress(m_SmtpFrom, oem.ToString() + " event : " + topicName, System.Text.Encoding.UTF8);
                    MailAddress to = new MailAddress(m_SmtpTo);
                    MailMessage message = new MailMessage(from, to);
                    StringBuilder content = new StringBuilder("An event of type : " + topicName + " occurs at : " + DateTime.Now.ToString());
                    content.AppendLine();
                    content.AppendLine();
                    EventManagerArgs Event = (EventManagerArgs)args;
                    // Each argument becomes one "name = value" line of the body, in the order the
                    // Args collection enumerates them.
                    foreach (KeyValuePair<string, object> e in Event.Args)
                    {
                        content.AppendFormat("{0} = {1}", e.Key, e.Value.ToString());
                        content.AppendLine();
                    };
                    message.Body = content.ToString();
                    message.BodyEncoding = System.Text.Encoding.UTF8;
                    message.Subject = oem.ToString() + " alert from device : " + m_ProductType + " : " + m_SerialNumber + " : " + m_Ip;
                    message.SubjectEncoding = System.Text.Encoding.UTF8;
                    // A new client per message copies host, port and credentials from the
                    // template, so a send still in progress does not share a client with the next
                    // event.
                    SmtpClient client = new SmtpClient(m_SmtpClient.Host, m_SmtpClient.Port);
                    client.Credentials = m_SmtpClient.Credentials;
                    // SendAsync returns before delivery, so Fire does not wait on the mail server
                    // and no send result reaches the caller.
                    client.SendAsync(message, null);
                }
            }

            List<KeyValuePair<String, EventManagerEventInfo>> wildcards;
            lock (m_WildcardSubscribers)
            {
                // The wildcard map is copied under the lock and the loop runs on the copy, so a
                // registration made by a subscriber during Fire cannot disturb the enumeration.
                wildcards = new List<KeyValuePair<String, EventManagerEventInfo>>(m_WildcardSubscribers);
            }
            foreach (KeyValuePair<String, EventManagerEventInfo> wildcard in wildcards)
            {
                String reTopic = wildcard.Key;
                // A bare "*" is not a valid regex on its own, so it is treated as match-all before
                // any pattern is built.
                if (reTopic == "*")
                {
                    ei = wildcard.Value;
                    ei.Fire(sender, topicName, args);
                    continue;
                }
                Regex re;
                try
                {
                    // Other wildcard topics are used as case-insensitive regexes: "Alarm.*"
                    // matches "ALARM/TEMP" or "alarm.temp", because '.' matches any character and
                    // ".*" matches the rest.
                    re = new Regex(reTopic, RegexOptions.IgnoreCase);
                }
                catch (ArgumentException)
                {
                    // A pattern that is not a valid regex matches no topic.
                    continue;
                }
                if (re.IsMatch(topicName))
                {
                    ei = wildcard.Value;
                    ei.Fire(sender, topicName, args);
                }
            }
        }

        /// <summary>
        /// Fires with no arguments, so the manager builds an EventManagerArgs from sender's text.
        /// </summary>
        public void Fire(object sender, string topicName)
        {
            Fire(sender, topicName, null);
        }

        /// <summary>
        /// Fires the event on a pool thread, so the caller does not wait for the subscribers.
        /// </summary>
        public void FireAsync(object sender, string topicName, EventArgs args)
        {
            // Only the exception message is logged; the stack trace is not kept. The args object
            // is shared with the caller, who may see its TopicName set when the pool thread runs.
            System.Threading.ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    Fire(sender, topicName, args);
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "Asynchronous event {0} failed: {1}", topicName, ex.Message);
                }
            });
        }

        #endregion - IEventPublishServices Members -

        #region - event store -

        private Dictionary<string, EventManagerEventInfo> Dictionary
        {
            get { return m_EventDictionary; }
        }
        private Dictionary<string, EventManagerEventInfo> WildcardDictionary
        {
            get { return m_WildcardSubscribers; }
        }

        /// <summary>
        /// Example: FindTopicEntry("alarm", false) looks up "ALARM"; with no entry it returns null,
        /// while with true it stores and returns a new empty entry. Lookup and creation happen
        /// under one lock, so two threads registering the same new topic get the same entry.
        /// </summary>
        private EventManagerEventInfo FindTopicEntry(string topicName, bool createIfEmpty)
        {
            topicName = topicName.ToUpper();

            EventManagerEventInfo ei = null;
            lock (m_EventDictionary)
            {
                if (m_EventDictionary.ContainsKey(topicName))
                {
                    ei = m_EventDictionary[topicName];
                }

                if (ei == null)
                {
                    if (createIfEmpty)
                    {
                        ei = new EventManagerEventInfo();
                        m_EventDictionary[topicName] = ei;
                    }
                }
            }

            return ei;
        }
        #endregion - event store -

        #region - EventManagerEventInfo -

        /// <summary>
        /// Per-topic record: a publisher list, a subscriber list and a multicast handler built from
        /// each subscriber's OnPublisherFired.
        /// </summary>
        private class EventManagerEventInfo
        {
            #region - Fields -

            /// <summary>
            /// Each subscriber adds its OnPublisherFired here; since every one of them catches its
            /// own exceptions, one failing subscriber does not stop the rest of the chain.
            /// </summary>
            private event EventManagerEventHandler m_eventHandler;

            private ArrayList m_publishers;
            private ArrayList m_subscribers;
            private bool m_SendSmtp;

            #endregion - Fields -

            #region - Constructors -

            public EventManagerEventInfo()
            {
                m_publishers = new ArrayList();
                m_subscribers = new ArrayList();
                m_eventHandler = null;
            }

            #endregion - Constructors -

            #region - Public Members -
            public event EventManagerEventHandler EventManagerEvent
            {
                add { m_eventHandler += value; }
                remove { m_eventHandler -= value; }
            }

            public EventManagerEventHandler EventHandler
            {
                get { return m_eventHandler; }
            }

            public ArrayList Publishers
            {
                get { return m_publishers; }
            }

            public ArrayList Subscribers
            {
                get { return m_subscribers; }
            }

            public bool SendSmtp
            {
                get { return m_SendSmtp; }
                set { m_SendSmtp = value; }
            }

            /// <summary>
            /// Hooks the new subscriber into the multicast handler before adding it to the list;
            /// the returned info lets the caller check HasWildcards.
            /// </summary>
            public EventSubscriberInfo AddSubscriber(String topicName, Object objectRef, bool isBackground, MethodInfo mi)
            {
                EventSubscriberInfo subInfo = new EventSubscriberInfo(this, topicName, objectRef, isBackground, mi);
                m_eventHandler += subInfo.OnPublisherFired;
                Subscribers.Add(subInfo);
                return subInfo;
            }

            public EventPublisherInfo AddPublisher(String topicName, Object objectRef)
            {
                EventPublisherInfo pubInfo = new EventPublisherInfo(this, topicName, objectRef);
                Publishers.Add(pubInfo);
                return pubInfo;
            }

            /// <summary>
            /// Removes the subscriber from the list only; its handler added in AddSubscriber
            /// remains in the multicast chain.
            /// </summary>
            public void RemoveSubscriber(EventSubscriberInfo sub)
            {
                Subscribers.Remove(sub);
            }

            public void RemovePublisher(EventPublisherInfo pub)
            {
                Publishers.Remove(pub);
            }

            /// <summary>
            /// A multicast delegate returning bool yields only the last subscriber's result, and
            /// Fire discards it.
            /// </summary>
            public void Fire(object sender, string topicName, EventArgs args)
            {
                if (EventHandler != null)
                {
                    EventHandler(sender, topicName, args);
                }
            }
            #endregion - Public Members -
        }

        /// <summary>
        /// Keeps a publisher only through a weak reference, so registering an object as publisher
        /// does not keep it alive.
        /// </summary>
        private class EventPublisherInfo
        {
            #region - Fields -

            private EventManagerEventInfo m_evInfo;
            private WeakReference m_objectRef;
            private String m_topicName;
            private String m_displayName;

            #endregion - Fields -

            #region - Constructors -

            private EventPublisherInfo()
            {
                m_objectRef = null;
            }

            /// <summary>
            /// DisplayName keeps the topic as given, while m_topicName holds the upper-cased form.
            /// </summary>
            public EventPublisherInfo(EventManagerEventInfo evInfo, String topicName)
                : this()
            {
                m_evInfo = evInfo;
                DisplayName = topicName;
                m_topicName = topicName.ToUpper();
            }

            public EventPublisherInfo(EventManagerEventInfo evInfo, String topicName, Object objectRef)
                : this(evInfo, topicName)
            {
                m_objectRef = new WeakReference(objectRef);
            }

            #endregion - Constructors -

            #region - Public Members -

            /// <summary>
            /// Returns null once the publisher has been collected, otherwise the weak reference
            /// itself rather than the object.
            /// </summary>
            public WeakReference Publisher
            {
                get
                {
                    if (!m_objectRef.IsAlive)
                        return null;
                    return m_objectRef;
                }
                set { m_objectRef = value; }
            }

            public string DisplayName
            {
                get { return m_displayName; }
                set { m_displayName = value; }
            }

            #endregion - Public Members -
        }

        /// <summary>
        /// One subscription: a weakly held target plus the method to call, run either on the firing
        /// thread or, for background subscribers, through an asynchronous delegate call.
        /// </summary>
        private class EventSubscriberInfo
        {
            #region - Fields -

            private EventManagerEventInfo m_eventInfo;
            /// <summary>
            /// Weak, so a subscription never keeps its target alive; a collected target is detected
            /// and dropped on the next fire.
            /// </summary>
            private WeakReference m_objectRef;
            private MethodInfo m_methodInfo;
            private bool m_isBackground;
            /// <summary>
            /// Built only for background subscribers; left null otherwise, since the synchronous
            /// path invokes m_methodInfo directly.
            /// </summary>
            private EventManagerEventHandler m_delegateForAsync;
            private String m_topicName;
            private Boolean m_hasWildcards;

            #endregion - Fields -

            #region - Constructors

            /// <summary>
            /// Runs first in every public constructor chain, so each field has a defined value
            /// before TopicName is set.
            /// </summary>
            private EventSubscriberInfo()
            {
                m_objectRef = null;
                m_isBackground = false;
                m_hasWildcards = false;
            }

            public EventSubscriberInfo(EventManagerEventInfo evInfo, String topicName)
                : this()
            {
                m_eventInfo = evInfo;
                // Goes through the TopicName setter, which is where m_hasWildcards is set.
                TopicName = topicName;
            }

            public EventSubscriberInfo(EventManagerEventInfo evInfo, String topicName, Object objectRef)
                : this(evInfo, topicName)
            {
                m_objectRef = new WeakReference(objectRef);
            }

            public EventSubscriberInfo(EventManagerEventInfo evInfo, String topicName, Object objectRef, bool isBackground, MethodInfo mi)
                : this(evInfo, topicName, objectRef)
            {
                m_isBackground = isBackground;
                m_methodInfo = mi;

                if (isBackground)
                {
                    // The subscriber methods return void or bool: the method is invoked on the
                    // subscriber still alive, as on the publisher's thread.
                    m_delegateForAsync = (sender, topic, args) =>
                    {
                        object retval = m_methodInfo.Invoke(Subscriber, new object[] { sender, topic, args });
                        // Example: a void method returns null from Invoke, which is not a bool, so
                        // the call counts as true; a bool method returning false gives false.
                        return !(retval is bool) || (bool)retval;
                    };
                }
            }

            #endregion

            #region - Public Methods -

            /// <summary>
            /// Returns null when the target has been collected; OnPublisherFired relies on that to
            /// drop the subscription.
            /// </summary>
            public object Subscriber
            {
                get
                {
                    if (!m_objectRef.IsAlive)
                        return null;
                    return m_objectRef.Target;
                }
            }

            public bool IsBackground
            {
                get { return m_isBackground; }
                set { m_isBackground = value; }
            }

            public String TopicName
            {
                get { return m_topicName; }
                set { m_topicName = FormatTopicName(value); }
            }

            public bool HasWildcards
            {
                get { return m_hasWildcards; }
            }

            #endregion

            #region - Helper Methods -

            private String FormatTopicName(String topic)
            {
                if (topic.IndexOfAny(new char[] { '*' }) >= 0)
                {
                    m_hasWildcards = true;
                }
                return topic.Replace('.', '/').ToUpper();
            }

            // this method is EventManagerEventHandler and returns bool! NON-void for exception handling
            public bool OnPublisherFired(object sender, String topicName, EventArgs args)
            {
                // if subscriber object is destroyed, remove entry from dictionary
                try
                {
                    // A collected target is removed from the subscriber list and reported as
                    // handled, so it does not count as a failure.
                    if (Subscriber == null)
                    {
                        m_eventInfo.RemoveSubscriber(this);
                        return true;
                    }

                    if (IsBackground)
                    {
                        // process on another thread - fire and forget
                        AsyncFire asyncFire = new AsyncFire(InvokeDelegate);
                        // Returns true at once without waiting: the subscriber's own result and
                        // any exception it throws on the other thread do not reach this method,
                        // and Cleanup runs when the call ends.
                        asyncFire.BeginInvoke(m_delegateForAsync, new object[] { sender, topicName, args }, new AsyncCallback(Cleanup), null);
                    }
                    else
                    {
                        // process on the publishers thread (possible a worker thread)
                        object retval = m_methodInfo.Invoke(Subscriber, new object[] { sender, topicName, args });
                        // A non-bool result, including null from a void method, falls through to
                        // return true.
                        if (retval is bool)
                        {
                            // mehtod called successfully 
                            return (bool)retval;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs the declaring type and method name at warning level and the full
                    // exception only at verbose level; returning false marks the call as failed
                    // without rethrowing.
                    IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "A subscriber generates an exception that is not handled correctly: {0}:{1}", new object[] { m_methodInfo.DeclaringType, m_methodInfo.Name });
                    IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Verbose, ex.ToString(), new object[0]);
                    return false;
                }
                return true;
            }

            // the item to invoke here can be: 
            //      (EventManagerEventHandler)Delegate.CreateDelegate(typeof(EventManagerEventHandler), objectRef, methodName);
            private void InvokeDelegate(Delegate del, object[] args)
            {
                ISynchronizeInvoke target = del.Target as ISynchronizeInvoke;

                if (target != null && target.InvokeRequired)
                {
                    target.Invoke(del, args);
                    return;
                }

                del.DynamicInvoke(args);
            }

            /// <summary>
            /// Runs as the BeginInvoke callback once the background call ends and closes the wait
            /// handle of that call.
            /// </summary>
            private void Cleanup(IAsyncResult asyncResult)
            {
                asyncResult.AsyncWaitHandle.Close();
            }

            #endregion
        }

        /// <summary>
        /// Stores the values even when host is empty, in which case the template client is set to
        /// null and Fire sends no email. Credentials are set only when both username and password
        /// are non-empty; a port of zero or less keeps the client's own port.
        /// </summary>
        public void SmtpInformation(string host, int port, string username, string password, string from, string to, string productType, string serialNumber, string ip)
        {
            m_SmtpHost = host;
            m_SmtpPort = port;
            m_SmtpUsername = username;
            m_SmtpPassword = password;
            m_SmtpFrom = from;
            m_SmtpTo = to;
            m_ProductType = productType;
            m_SerialNumber = serialNumber;
            m_Ip = ip;
            if (m_SmtpHost != null && m_SmtpHost != String.Empty)
            {
                m_SmtpClient = new SmtpClient(m_SmtpHost);
                if (port > 0)
                {
                    m_SmtpClient.Port = port;
                }
                if (m_SmtpPassword != null && m_SmtpPassword != string.Empty && m_SmtpUsername != null && m_SmtpUsername != string.Empty)
                {
                    m_SmtpClient.Credentials = new NetworkCredential(m_SmtpUsername, m_SmtpPassword);
                }
            }
            else
            {
                m_SmtpClient = null;
            }
        }

        /// <summary>
        /// Matches InvokeDelegate, so BeginInvoke on it carries a background subscriber's delegate
        /// and arguments onto another thread.
        /// </summary>
        private delegate void AsyncFire(Delegate del, object[] args);

        #endregion - EventManagerEventInfo -

        #region - Unmanaged event processing -

        /// <summary>
        /// The running flag is set before the thread is created so the polling loop does not exit
        /// on its first check.
        /// </summary>
        private void StartGetUnmanagedEventsThread()
        {
            m_GetUnmanagedEventThreadRunning = true;
            m_EventGetThreadId = ThreadManager.GetInstance().CreateThread("GetUnmanagedEvents", new System.Threading.ThreadStart(GetUnmanagedEvents), true, m_GetUnmanagedEventThreadStopHandler);
        }

        /// <summary>
        /// Clearing the flag first lets the loop end on its own at its next check, and tells the
        /// stop handler that later exceptions should end the thread.
        /// </summary>
        private void StopGetUnmanagedEventsThread()
        {
            m_GetUnmanagedEventThreadRunning = false;
            ThreadManager.GetInstance().StopThread(m_EventGetThreadId, 1000);
        }

        /// <summary>
        /// Returns true to end the thread on an abort, or on any exception after the flag was
        /// cleared.
        /// </summary>
        private bool GetUnmanagedEventsThreadStop(int threadId, Exception e)
        {
            if (e is System.Threading.ThreadAbortException)
            {
                return true;
            }
            // Proceed on other exceptions if the thread hasn't be stopped
            if (!m_GetUnmanagedEventThreadRunning)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Polls the native library while the running flag is set and turns each event it reports
        /// into a Fire call on the manager.
        /// </summary>
        private void GetUnmanagedEvents()
        {
            IntPtr name = IntPtr.Zero;
            IntPtr opaque = IntPtr.Zero;
            IntPtr opaqueList = IntPtr.Zero;
            while (m_GetUnmanagedEventThreadRunning)
            {
                try
                {
                    // When an event is available, the three pointers refer to native streams: one
                    // with the event header, one with argument names and one with argument values;
                    // each is released right after it is deserialized.
                    if (LibWrap.EventManagerGetEvent(ref name, ref opaque, ref opaqueList))
                    {
                        VariantList eventArray = new VariantList();
                        eventArray.DeserializeFromUnmanaged(name);
                        VariantList.VariantListReleaseStream(name);
                        // Header layout: entry 0 is the event name, 1 the topic, and 2 carries
                        // both the board id (its UInt32 value) and the cpu id (its Identifier).
                        string eventName = eventArray[0].String;
                        string topicName = eventArray[1].String;
                        BoardInfoBoardCpuInfo cpuInfo;
                        cpuInfo.BoardId = (BoardInfoBoard)eventArray[2].UInt32;
                        cpuInfo.CpuId = (BoardInfoCpu)eventArray[2].Identifier;

                        VariantList valueList = new VariantList();
                        valueList.DeserializeFromUnmanaged(opaqueList);
                        VariantList.VariantListReleaseStream(opaqueList);

                        VariantList nameList = new VariantList();
                        nameList.DeserializeFromUnmanaged(opaque);
                        VariantList.VariantListReleaseStream(opaque);

                        EventManagerArgs args = new EventManagerArgs(eventName, cpuInfo);
                        // Pairs the i-th name with the i-th value; the count comes from the name
                        // list, so the value list must hold at least as many entries.
                        for (int i = 0, c = nameList.Count; i < c; i++)
                        {
                            args.Args.Add(nameList[i].String, valueList[i].Value);
                        }
                        // The event name is the sender, and the args are an EventManagerArgs, so
                        // Fire's cast and its topic routing both apply to native events.
                        EventManager.GetInstance().Fire(eventName, topicName, args);
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    throw;
                }
                catch (Exception)
                {
                    // all exceptions (except ThreadAbortException) are ignored; the pause keeps a
                    // failing native call (a missing library) from spinning the loop.
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        #endregion - Unmanaged event processing -
    }
}
