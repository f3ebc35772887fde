/*
 * Browses multicast DNS for service instances over one UDP socket bound to port 5353 and joined to
 * the mDNS group. Callers add listeners and ask for types to browse or instances to resolve, and
 * each request restarts a timer that multicasts PTR, SRV, TXT and A questions at doubling
 * intervals up to a minute. A receive thread parses every datagram both as a response and as a
 * query. HandleRecords folds the response into the SRV, TXT and address caches and then works out
 * which instances were added, removed or resolved; the query goes to the overridable HandleQuery.
 * All caches and listener lists share m_LockObj, and listeners are called only after it is
 * released.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

namespace Ion.IonmDns
{
    /// <summary>
    /// Multicast DNS (RFC 6762) and DNS service discovery (RFC 6763) browser: it asks the network
    /// for the instances of the service types it browses, tells the listeners when an instance
    /// appears or goes, and resolves the instances asked for into host, address, port and TXT
    /// properties, asking again with growing intervals while it runs.
    /// </summary>
    public class mDNS
    {
        #region Constants
        /// <summary>
        /// The IPv4 mDNS group; queries and multicast answers go to it on c_Port.
        /// </summary>
        private static readonly IPAddress s_MulticastGroup = IPAddress.Parse("224.0.0.251");
        private const int c_Port = 5353;
        /// <summary>
        /// The query timer starts at c_FirstQueryIntervalMs and doubles after each round until it
        /// reaches c_MaxQueryIntervalMs.
        /// </summary>
        private const int c_FirstQueryIntervalMs = 1000;
        private const int c_MaxQueryIntervalMs = 60000;
        #endregion

        #region Private types
        /// <summary>
        /// Cached SRV data of one instance: the host name it points at and its port.
        /// </summary>
        private class ServiceRecord
        {
            public string Target;
            public int Port;
        }
        #endregion

        #region Members
        /// <summary>
        /// Guards every collection below and m_QueryIntervalMs; the receive thread, the timer
        /// thread and callers all take it.
        /// </summary>
        private readonly object m_LockObj = new object();
        private readonly IPAddress m_Interface;
        private readonly UdpClient m_Client;
        /// <summary>
        /// Listeners per normalized service type; every name-keyed collection here ignores case, as
        /// DNS names do.
        /// </summary>
        private readonly Dictionary<string, List<IServiceListener>> m_Listeners = new Dictionary<string, List<IServiceListener>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Types asked for with a PTR question on every query round.
        /// </summary>
        private readonly HashSet<string> m_BrowsedTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Per type, the instance names already reported through ServiceAdded, without the type
        /// suffix; a name is reported again only after a TTL 0 PTR has removed it.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> m_Instances = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Instances to resolve, keyed by the full name ("name.type.") with the normalized type as
        /// value.
        /// </summary>
        private readonly Dictionary<string, string> m_PendingInfo = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// SRV data keyed by full instance name.
        /// </summary>
        private readonly Dictionary<string, ServiceRecord> m_Services = new Dictionary<string, ServiceRecord>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// TXT properties keyed by full instance name.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> m_Texts = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A-record addresses keyed by host name, looked up with the SRV target.
        /// </summary>
        private readonly Dictionary<string, IPAddress> m_Addresses = new Dictionary<string, IPAddress>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Signature of the last ServiceResolved per full instance name, so an unchanged answer
        /// does not notify again.
        /// </summary>
        private readonly Dictionary<string, string> m_Resolved = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Timer m_QueryTimer;
        /// <summary>
        /// Delay used after the next round; OnQueryTimer doubles it up to the maximum.
        /// </summary>
        private int m_QueryIntervalMs = c_FirstQueryIntervalMs;
        /// <summary>
        /// -1 while no receive thread runs.
        /// </summary>
        private int m_ThreadId = -1;
        /// <summary>
        /// Read by the receive and timer threads without the lock.
        /// </summary>
        private volatile bool m_Closed;
        #endregion

        /// <summary>
        /// A socket that cannot be opened leaves the instance CANCELED (and closed) rather than
        /// throwing, so that the caller can try again.
        /// </summary>
        protected mDNS(IPAddress interfaceAddress, bool anyInterface)
        {
            // A null interface address falls back to all interfaces.
            m_Interface = anyInterface || interfaceAddress == null ? IPAddress.Any : interfaceAddress;
            // Created stopped; RestartQueries starts it.
            m_QueryTimer = new Timer(OnQueryTimer, null, Timeout.Infinite, Timeout.Infinite);

            m_Client = new UdpClient();
            try
            {
                // ReuseAddress has to be set before Bind so that other mDNS sockets on the host
                // can share port 5353.
                m_Client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                m_Client.Client.Bind(new IPEndPoint(IPAddress.Any, c_Port));
                // With a specific interface, the group is joined there and outgoing multicast
                // leaves from it too.
                if (m_Interface.Equals(IPAddress.Any))
                {
                    m_Client.JoinMulticastGroup(s_MulticastGroup);
                }
                else
                {
                    m_Client.JoinMulticastGroup(s_MulticastGroup, m_Interface);
                    m_Client.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, m_Interface.GetAddressBytes());
                }
                // Loopback delivers this socket's own multicasts back to it, so a responder's
                // announcements also reach its own browser caches and its own queries reach
                // HandleQuery.
                m_Client.MulticastLoopback = true;
            }
            catch (SocketException ex)
            {
                // Leaves the object readable through State; Close then only disposes the timer and
                // the socket.
                IonHelper.Log(IonHelper.HelpTraceLevel.Error, "mDNS: cannot open the socket on {0}: {1}", m_Interface, ex.Message);
                State = DNSState.CANCELED;
                m_Closed = true;
                return;
            }

            // The receive thread starts only after the socket is ready.
            State = DNSState.ANNOUNCED;
            m_ThreadId = IonHelper.CreateThread("mDNS", ReceiveThread, ReceiveThreadStopHandler);
        }

        /// <summary>
        /// CANCELED when the socket could not be opened, CLOSED after Close.
        /// </summary>
        public DNSState State { get; protected set; }

        protected bool IsClosed
        {
            get { return m_Closed; }
        }

        /// <summary>
        /// Records the browser holds (services, texts, addresses).
        /// </summary>
        protected int CachedRecordCount
        {
            get
            {
                // Counts cached names, not DNS records: one entry per instance for services and
                // texts and one per host for addresses.
                lock (m_LockObj)
                {
                    return m_Services.Count + m_Texts.Count + m_Addresses.Count;
                }
            }
        }

        /// <summary>
        /// Opens an mDNS socket on the interface (on every interface when anyInterface is set).
        /// </summary>
        public static mDNS Create(IPAddress interfaceAddress, bool anyInterface)
        {
            return new mDNS(interfaceAddress, anyInterface);
        }

        /// <summary>
        /// Opens an mDNS responder that answers for the host name ("name" gives "name.local.") at
        /// the address and for the services registered on it.
        /// </summary>
        public static mDNS Create(IPAddress address, string hostName, bool anyInterface)
        {
            return new mDNSImpl(address, hostName, anyInterface);
        }

        /// <summary>
        /// Announces the service and answers the queries for it until Close. Only a responder
        /// (made with a host name) has a host to announce.
        /// </summary>
        public virtual void RegisterService(ServiceInfo info)
        {
            throw new NotSupportedException("An mDNS browser has no host to announce services on.");
        }

        /// <summary>
        /// The listener is told about the instances of the type ("_x._tcp.local.").
        /// </summary>
        public void AddServiceListener(string type, IServiceListener listener)
        {
            // The type is normalized, so "_x._tcp.local" and "_x._tcp.local." share one list; a
            // listener added twice for a type is kept once.
            if (listener == null)
                throw new ArgumentNullException("listener");
            type = Normalize(type);
            lock (m_LockObj)
            {
                List<IServiceListener> listeners;
                if (!m_Listeners.TryGetValue(type, out listeners))
                {
                    listeners = new List<IServiceListener>();
                    m_Listeners[type] = listeners;
                }
                if (!listeners.Contains(listener))
                    listeners.Add(listener);
            }
        }

        public void RemoveServiceListener(string type, IServiceListener listener)
        {
            // Removing a listener or a type that is not registered does nothing.
            type = Normalize(type);
            lock (m_LockObj)
            {
                List<IServiceListener> listeners;
                if (m_Listeners.TryGetValue(type, out listeners))
                    listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Browses the type until Close: asks for its instances now and then again and again.
        /// </summary>
        public void StartContinuousServiceResolver(string type)
        {
            type = Normalize(type);
            lock (m_LockObj)
            {
                // Adding a type that is already browsed changes nothing, but the queries still
                // restart at the short interval.
                m_BrowsedTypes.Add(type);
            }
            RestartQueries();
        }

        /// <summary>
        /// Resolves the instance name of the type, and keeps it resolved until Close; the
        /// listeners get ServiceResolved whenever its information changes.
        /// </summary>
        public void RequestContinuousServiceInfo(string type, string name)
        {
            type = Normalize(type);
            lock (m_LockObj)
            {
                // Only the type is normalized; "Kitchen" with "_http._tcp.local" gives the key
                // "Kitchen._http._tcp.local.", the same form as the PTR targets and SRV names
                // cached in HandleRecords, and a repeated request overwrites that entry.
                m_PendingInfo[name + "." + type] = type;
            }
            RestartQueries();
        }

        public virtual void Close()
        {
            // Already closed, by an earlier Close or by a socket that failed to open: there is no
            // thread to stop, only the timer and the socket to dispose again.
            if (m_Closed)
            {
                m_QueryTimer.Dispose();
                m_Client.Close();
                return;
            }
            // m_Closed is set before the socket closes so that the receive thread and the timer
            // callback stop instead of logging the resulting errors.
            m_Closed = true;
            State = DNSState.CLOSED;
            m_QueryTimer.Dispose();
            // Closing the socket unblocks Receive in the receive thread, which then leaves its
            // loop.
            m_Client.Close();
            IonHelper.StopThread(m_ThreadId, 2000);
            m_ThreadId = -1;
        }

        /// <summary>
        /// Sends the message to the mDNS group, or to the end point given.
        /// </summary>
        protected void Send(byte[] message, IPEndPoint to)
        {
            // A null end point sends to the mDNS group; after Close nothing is sent.
            if (!m_Closed)
                m_Client.Send(message, message.Length, to ?? new IPEndPoint(s_MulticastGroup, c_Port));
        }

        /// <summary>
        /// The questions of a query received; a responder answers them.
        /// </summary>
        internal virtual void HandleQuery(ushort id, List<DnsMessage.Question> questions, IPEndPoint remote)
        {
        }

        #region Queries
        /// <summary>
        /// Resets the backoff and fires the timer at once, so a new type or instance is asked about
        /// immediately and then at growing intervals.
        /// </summary>
        private void RestartQueries()
        {
            lock (m_LockObj)
            {
                m_QueryIntervalMs = c_FirstQueryIntervalMs;
            }
            if (!m_Closed)
                m_QueryTimer.Change(0, Timeout.Infinite);
        }

        /// <summary>
        /// Sends one round, then rearms itself with the current interval and doubles the stored
        /// one: after a restart, rounds go out at once and then after 1, 2, 4, 8, 16 and 32
        /// seconds, then every 60 seconds, because 64000 is capped to 60000.
        /// </summary>
        private void OnQueryTimer(object state)
        {
            if (m_Closed)
                return;
            try
            {
                SendQueries();
            }
            catch (Exception ex)
            {
                // Errors after Close come from the disposed socket and are not logged.
                if (!m_Closed)
                    IonLogger.GetInstance().Log(TraceModule.UnitDiscovery, TraceLevel.Warn, "mDNS: query failed: {0}", ex.Message);
            }

            int interval;
            lock (m_LockObj)
            {
                interval = m_QueryIntervalMs;
                m_QueryIntervalMs = Math.Min(m_QueryIntervalMs * 2, c_MaxQueryIntervalMs);
            }
            // Not rearmed once closed.
            if (!m_Closed)
                m_QueryTimer.Change(interval, Timeout.Infinite);
        }

        /// <summary>
        /// Builds one query: PTR for each browsed type, SRV and TXT for each pending instance, and
        /// A for an instance's SRV target once that target is known but its address is not. The
        /// questions are collected under the lock and sent after it, and nothing is sent when there
        /// is nothing to ask.
        /// </summary>
        private void SendQueries()
        {
            List<KeyValuePair<string, ushort>> questions = new List<KeyValuePair<string, ushort>>();
            lock (m_LockObj)
            {
                foreach (string type in m_BrowsedTypes)
                {
                    questions.Add(new KeyValuePair<string, ushort>(type, DnsMessage.TYPE_PTR));
                }
                foreach (string instance in m_PendingInfo.Keys)
                {
                    questions.Add(new KeyValuePair<string, ushort>(instance, DnsMessage.TYPE_SRV));
                    questions.Add(new KeyValuePair<string, ushort>(instance, DnsMessage.TYPE_TXT));
                    ServiceRecord service;
                    if (m_Services.TryGetValue(instance, out service) && !m_Addresses.ContainsKey(service.Target))
                        questions.Add(new KeyValuePair<string, ushort>(service.Target, DnsMessage.TYPE_A));
                }
            }
            if (questions.Count == 0)
                return;

            byte[] query = DnsMessage.CreateQuery(questions);
            // Sends on the socket directly, so a closed socket throws here and OnQueryTimer
            // catches the exception.
            m_Client.Send(query, query.Length, new IPEndPoint(s_MulticastGroup, c_Port));
        }
        #endregion

        #region Answers
        private bool ReceiveThreadStopHandler(int threadId, Exception e)
        {
            return e is ThreadAbortException || m_Closed;
        }

        private void ReceiveThread()
        {
            while (!m_Closed)
            {
                // Receive fills remote with the sender, whose port HandleQuery uses to tell legacy
                // resolvers apart.
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    // Blocks until a datagram arrives or the socket is closed.
                    data = m_Client.Receive(ref remote);
                }
                catch (SocketException)
                {
                    // A socket error while open is skipped and receiving goes on; after Close it
                    // ends the thread.
                    if (m_Closed)
                        return;
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                // Each datagram is parsed both as a response and as a query, so one packet can
                // both update the caches and be answered; a part that is null or empty is skipped.
                List<DnsMessage.Record> records = DnsMessage.ParseResponse(data, data.Length);
                if (records != null && records.Count > 0)
                    HandleRecords(records);

                List<DnsMessage.Question> questions = DnsMessage.ParseQuestions(data, data.Length);
                if (questions != null && questions.Count > 0)
                {
                    try
                    {
                        // A failing answer is logged and does not end the receive loop.
                        HandleQuery(DnsMessage.ReadId(data), questions, remote);
                    }
                    catch (Exception ex)
                    {
                        if (!m_Closed)
                            IonHelper.Log(IonHelper.HelpTraceLevel.Warning, "mDNS: cannot answer a query: {0}", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the caches with the records, then tells the listeners what changed.
        /// </summary>
        internal void HandleRecords(List<DnsMessage.Record> records)
        {
            // Events are collected under the lock and delivered after it, in the order added,
            // removed, resolved, so listener code runs without holding m_LockObj and can add or
            // remove listeners.
            List<KeyValuePair<IServiceListener, ServiceEventArgs>> added = new List<KeyValuePair<IServiceListener, ServiceEventArgs>>();
            List<KeyValuePair<IServiceListener, ServiceEventArgs>> removed = new List<KeyValuePair<IServiceListener, ServiceEventArgs>>();
            List<KeyValuePair<IServiceListener, ServiceEventArgs>> resolved = new List<KeyValuePair<IServiceListener, ServiceEventArgs>>();

            lock (m_LockObj)
            {
                // The first pass fills the caches from every record so that the resolve pass below
                // can use SRV, TXT and A records from the same packet; a PTR answer that carries
                // its SRV, TXT and A as additionals resolves at once.
                foreach (DnsMessage.Record record in records)
                {
                    switch (record.Type)
                    {
                        case DnsMessage.TYPE_SRV:
                            // TTL 0 is a goodbye and drops the entry.
                            if (record.Ttl == 0)
                                m_Services.Remove(record.Name);
                            else
                                m_Services[record.Name] = new ServiceRecord { Target = record.Target, Port = record.Port };
                            break;
                        case DnsMessage.TYPE_TXT:
                            // Only TXT records with a nonzero TTL are stored.
                            if (record.Ttl != 0)
                                m_Texts[record.Name] = record.Properties;
                            break;
                        case DnsMessage.TYPE_A:
                            if (record.Ttl == 0)
                                m_Addresses.Remove(record.Name);
                            else if (record.Address != null)
                                m_Addresses[record.Name] = record.Address;
                            break;
                    }
                }

                foreach (DnsMessage.Record record in records)
                {
                    // Only PTR records for browsed types count; the record name is the type and
                    // its target is the full instance name.
                    if (record.Type != DnsMessage.TYPE_PTR || !m_BrowsedTypes.Contains(record.Name) || record.Target == null)
                        continue;

                    string type = record.Name;
                    string name = InstanceName(record.Target, type);
                    HashSet<string> instances;
                    if (!m_Instances.TryGetValue(type, out instances))
                    {
                        instances = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        m_Instances[type] = instances;
                    }

                    // A goodbye for an unknown instance sends nothing. HashSet.Add returns false
                    // for a repeated announcement, so each instance is reported once until it is
                    // removed.
                    if (record.Ttl == 0)
                    {
                        if (instances.Remove(name))
                        {
                            // Dropping the signature makes a returning instance report its
                            // information again.
                            m_Resolved.Remove(record.Target);
                            Notify(removed, type, new ServiceEventArgs(this, type, name, null));
                        }
                    }
                    else if (instances.Add(name))
                    {
                        Notify(added, type, new ServiceEventArgs(this, type, name, null));
                    }
                }

                // Every pending instance is resolved from the caches on every packet, whether or
                // not the packet mentioned it.
                foreach (KeyValuePair<string, string> pending in m_PendingInfo)
                {
                    ServiceInfo info = TryResolve(pending.Key, pending.Value);
                    if (info == null)
                        continue;
                    // Covers address, port and TXT pairs, as "addr|80|[path, /]": KeyValuePair
                    // prints as "[key, value]" and the pairs are joined with ";" in dictionary
                    // order. A change in any part notifies again, and the same values notify once.
                    string signature = string.Format("{0}|{1}|{2}", info.Address, info.Port, string.Join(";", info.Properties));
                    string previous;
                    if (m_Resolved.TryGetValue(pending.Key, out previous) && previous == signature)
                        continue;
                    m_Resolved[pending.Key] = signature;
                    Notify(resolved, pending.Value, new ServiceEventArgs(this, pending.Value, info.Name, info));
                }
            }

            Dispatch(added, (listener, args) => listener.ServiceAdded(args));
            Dispatch(removed, (listener, args) => listener.ServiceRemoved(args));
            Dispatch(resolved, (listener, args) => listener.ServiceResolved(args));
        }

        /// <summary>
        /// Needs both an SRV for the instance and an A address for its target; without either it
        /// returns null and the instance stays pending. A missing TXT gives empty properties, and
        /// existing properties are copied so that later cache updates don't alter information
        /// already handed out.
        /// </summary>
        private ServiceInfo TryResolve(string instance, string type)
        {
            ServiceRecord service;
            IPAddress address;
            if (!m_Services.TryGetValue(instance, out service) || !m_Addresses.TryGetValue(service.Target, out address))
                return null;

            Dictionary<string, string> properties;
            m_Texts.TryGetValue(instance, out properties);
            return new ServiceInfo(type, InstanceName(instance, type), service.Target, address, service.Port,
                properties != null ? new Dictionary<string, string>(properties) : null);
        }

        /// <summary>
        /// Queues one event for each listener of the type; a type without listeners queues nothing.
        /// Called under m_LockObj.
        /// </summary>
        private void Notify(List<KeyValuePair<IServiceListener, ServiceEventArgs>> list, string type, ServiceEventArgs args)
        {
            List<IServiceListener> listeners;
            if (!m_Listeners.TryGetValue(type, out listeners))
                return;
            foreach (IServiceListener listener in listeners)
            {
                list.Add(new KeyValuePair<IServiceListener, ServiceEventArgs>(listener, args));
            }
        }

        /// <summary>
        /// A listener that throws is logged, and the remaining listeners are still called.
        /// </summary>
        private static void Dispatch(List<KeyValuePair<IServiceListener, ServiceEventArgs>> list, Action<IServiceListener, ServiceEventArgs> call)
        {
            foreach (KeyValuePair<IServiceListener, ServiceEventArgs> entry in list)
            {
                try
                {
                    call(entry.Key, entry.Value);
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.UnitDiscovery, "mDNS: a service listener failed", ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// Strips the type suffix regardless of case: "Kitchen._http._tcp.local." with type
        /// "_http._tcp.local." gives "Kitchen"; a name without that suffix is returned whole.
        /// </summary>
        private static string InstanceName(string instance, string type)
        {
            string suffix = "." + type;
            return instance.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)
                ? instance.Substring(0, instance.Length - suffix.Length)
                : instance;
        }

        /// <summary>
        /// Adds the trailing root dot so that "_http._tcp.local" and "_http._tcp.local." key the
        /// same entries; null or empty throws.
        /// </summary>
        private static string Normalize(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            return name.EndsWith(".") ? name : name + ".";
        }
    }
}
