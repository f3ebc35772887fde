/*
 * Answers mDNS for one host name and address and for the services registered on it, on top of the
 * mDNS browser, whose receive thread hands every parsed query to HandleQuery. RegisterService
 * announces a service at once and queues it for a second announcement a second later through
 * m_AnnounceTimer; State stays ANNOUNCING until a round ends with nothing queued. Answers,
 * announcements and goodbyes share the PTR, SRV, TXT and A record builders, and Close sends TTL 0
 * copies before the base closes the socket. m_RegisterLock guards the registered and queued lists,
 * which are copied before any records are built.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace Ion.IonmDns
{
    /// <summary>
    /// mDNS responder (RFC 6762, DNS-SD RFC 6763) for one host name and address: it announces the
    /// services registered on it (twice, one second apart), answers the queries for them, their
    /// instances, the service type enumeration and the host address, and says goodbye (TTL 0) on
    /// Close. It browses like the mDNS it extends.
    /// </summary>
    public class mDNSImpl : mDNS
    {
        #region Constants
        /// <summary>
        /// SRV and A records, which name the host, use c_HostTtl; PTR and TXT use c_ServiceTtl;
        /// legacy unicast answers are capped at c_LegacyUnicastTtl.
        /// </summary>
        private const uint c_HostTtl = 120;
        private const uint c_ServiceTtl = 4500;
        private const uint c_LegacyUnicastTtl = 10;
        /// <summary>
        /// HandleQuery treats a query from any other source port as legacy unicast.
        /// </summary>
        private const int c_MdnsPort = 5353;
        private const int c_AnnounceIntervalMs = 1000;
        /// <summary>
        /// The DNS-SD name under which the offered service types are listed.
        /// </summary>
        private const string c_ServicesType = "_services._dns-sd._udp.local.";
        #endregion

        #region Members
        private readonly object m_RegisterLock = new object();
        private readonly IPAddress m_Address;
        private readonly string m_HostName;
        /// <summary>
        /// Field initializers run before the base constructor, which already starts the receive
        /// thread; while this list is empty, HandleQuery returns before it uses m_Address or
        /// m_HostName.
        /// </summary>
        private readonly List<ServiceInfo> m_Registered = new List<ServiceInfo>();
        private readonly Timer m_AnnounceTimer;
        /// <summary>
        /// Services announced once and waiting for their second announcement.
        /// </summary>
        private readonly List<ServiceInfo> m_ToAnnounceAgain = new List<ServiceInfo>();
        #endregion

        internal mDNSImpl(IPAddress address, string hostName, bool anyInterface)
            : base(address, anyInterface)
        {
            if (address == null)
                throw new ArgumentNullException("address");
            if (string.IsNullOrEmpty(hostName))
                throw new ArgumentNullException("hostName");
            m_Address = address;
            // Trailing dots are dropped and ".local." is appended unless present: "box",
            // "box.local" and "box.local." all give "box.local.".
            string name = hostName.TrimEnd('.');
            m_HostName = name.EndsWith(".local", StringComparison.OrdinalIgnoreCase) ? name + "." : name + ".local.";
            m_AnnounceTimer = new Timer(OnAnnounceTimer, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// The host name answered for, "name.local.".
        /// </summary>
        public string HostName
        {
            get { return m_HostName; }
        }

        public override void RegisterService(ServiceInfo info)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            // A socket that failed to open (CANCELED) or a closed responder cannot announce.
            if (State == DNSState.CANCELED || IsClosed)
                throw new InvalidOperationException("The mDNS responder is not open.");

            lock (m_RegisterLock)
            {
                m_Registered.Add(info);
                m_ToAnnounceAgain.Add(info);
                State = DNSState.ANNOUNCING;
            }
            IonHelper.Log(IonHelper.HelpTraceLevel.Informational, "mDNS: announcing {0}.{1} on {2}", info.Name, info.Type, m_HostName);
            Announce(info, false);
            // Rearming restarts the one-second delay, so a registration while a round is pending
            // postpones that round, and both services are re-announced together.
            m_AnnounceTimer.Change(c_AnnounceIntervalMs, Timeout.Infinite);
        }

        /// <summary>
        /// Says goodbye for every registered service, then closes.
        /// </summary>
        public override void Close()
        {
            if (!IsClosed)
            {
                // Stops a pending second announcement so that it cannot follow the goodbyes.
                m_AnnounceTimer.Change(Timeout.Infinite, Timeout.Infinite);
                List<ServiceInfo> services;
                lock (m_RegisterLock)
                {
                    services = new List<ServiceInfo>(m_Registered);
                }
                // Goodbyes go out before base.Close, because Send does nothing once the base is
                // closed; a failure for one service is logged and the rest are still sent.
                foreach (ServiceInfo info in services)
                {
                    try
                    {
                        Announce(info, true);
                    }
                    catch (Exception ex)
                    {
                        IonHelper.Log(IonHelper.HelpTraceLevel.Warning, "mDNS: goodbye of {0} failed: {1}", info.Name, ex.Message);
                    }
                }
            }
            // Disposed even when already closed, and before the base disposes the socket.
            m_AnnounceTimer.Dispose();
            base.Close();
        }

        /// <summary>
        /// The state of the responder for the status keys "mdns/closed", "mdns/socket.error",
        /// "mdns/internal.threads/{prober,announcer,responder,renewer}.running", "mdns/services"
        /// and "mdns/cache.records"; null for another key. It neither probes nor renews: its
        /// answers keep the caches of the others fresh.
        /// </summary>
        public object StatusReport(string name)
        {
            // "mdns/announcer.running" holds only between a registration and the end of its second
            // announcement; "mdns/cache.records" counts the browser's cached names.
            switch (name)
            {
                case "mdns/closed":
                    return IsClosed;
                case "mdns/socket.error":
                    return State == DNSState.CANCELED;
                case "mdns/internal.threads/prober.running":
                case "mdns/internal.threads/renewer.running":
                    return false;
                case "mdns/internal.threads/announcer.running":
                    return State == DNSState.ANNOUNCING;
                case "mdns/internal.threads/responder.running":
                    return !IsClosed;
                case "mdns/services":
                    lock (m_RegisterLock)
                    {
                        return m_Registered.Count;
                    }
                case "mdns/cache.records":
                    return CachedRecordCount;
                default:
                    return null;
            }
        }

        /// <summary>
        /// One line per registered service: "instance.type host (address) port".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            lock (m_RegisterLock)
            {
                foreach (ServiceInfo info in m_Registered)
                {
                    sb.AppendFormat("{0}.{1} {2} ({3}) port {4}", info.Name, info.Type, m_HostName, m_Address, info.Port).AppendLine();
                }
            }
            return sb.ToString();
        }

        #region Answers
        /// <summary>
        /// Builds one response from all questions in the packet, and ANY matches every record type.
        /// The host name gets its A record; "_services._dns-sd._udp.local." gets one PTR per type,
        /// because Add merges records with equal type, name and target; a type gets a PTR per
        /// instance with SRV, TXT and A as additionals; an instance name gets SRV (plus A) and TXT.
        /// </summary>
        internal override void HandleQuery(ushort id, List<DnsMessage.Question> questions, IPEndPoint remote)
        {
            List<ServiceInfo> services;
            lock (m_RegisterLock)
            {
                // Nothing registered means nothing is answered, not even the host A record.
                if (m_Registered.Count == 0)
                    return;
                services = new List<ServiceInfo>(m_Registered);
            }

            List<DnsMessage.Record> answers = new List<DnsMessage.Record>();
            List<DnsMessage.Record> additionals = new List<DnsMessage.Record>();
            foreach (DnsMessage.Question question in questions)
            {
                bool any = question.Type == DnsMessage.TYPE_ANY;
                if (SameName(question.Name, m_HostName) && (any || question.Type == DnsMessage.TYPE_A))
                {
                    Add(answers, AddressRecord(c_HostTtl));
                }
                foreach (ServiceInfo info in services)
                {
                    string instance = InstanceOf(info);
                    if (SameName(question.Name, c_ServicesType) && (any || question.Type == DnsMessage.TYPE_PTR))
                    {
                        Add(answers, new DnsMessage.Record { Name = c_ServicesType, Type = DnsMessage.TYPE_PTR, Ttl = c_ServiceTtl, Target = TypeOf(info) });
                    }
                    if (SameName(question.Name, TypeOf(info)) && (any || question.Type == DnsMessage.TYPE_PTR))
                    {
                        Add(answers, PointerRecord(info, c_ServiceTtl));
                        Add(additionals, ServiceRecord(info, c_HostTtl));
                        Add(additionals, TextRecord(info, c_ServiceTtl));
                        Add(additionals, AddressRecord(c_HostTtl));
                    }
                    if (SameName(question.Name, instance))
                    {
                        if (any || question.Type == DnsMessage.TYPE_SRV)
                        {
                            Add(answers, ServiceRecord(info, c_HostTtl));
                            Add(additionals, AddressRecord(c_HostTtl));
                        }
                        if (any || question.Type == DnsMessage.TYPE_TXT)
                        {
                            Add(answers, TextRecord(info, c_ServiceTtl));
                        }
                    }
                }
            }
            // Questions about other names get no response.
            if (answers.Count == 0)
                return;
            // Additional records already present among the answers are dropped, so an SRV asked
            // for directly and also implied by a PTR question is sent once.
            additionals.RemoveAll(record => answers.Exists(answer => SameRecord(answer, record)));

            // A query from a port other than 5353 comes from a simple resolver: it gets a unicast
            // answer with its query id and short TTLs (RFC 6762 6.7).
            bool legacy = remote.Port != c_MdnsPort;
            if (legacy)
            {
                // For example, a 4500 s PTR and a 120 s SRV both go out with a TTL of 10 s.
                foreach (DnsMessage.Record record in answers)
                    record.Ttl = Math.Min(record.Ttl, c_LegacyUnicastTtl);
                foreach (DnsMessage.Record record in additionals)
                    record.Ttl = Math.Min(record.Ttl, c_LegacyUnicastTtl);
            }
            // Multicast answers carry id 0 and go to the group; a legacy answer echoes the query
            // id and goes only to the sender.
            byte[] response = DnsMessage.CreateResponse(legacy ? id : (ushort)0, answers, additionals);
            Send(response, legacy ? remote : null);
        }

        /// <summary>
        /// Sends the second announcement for each queued service, then marks the responder
        /// ANNOUNCED unless a registration queued another service meanwhile; a failed send ends
        /// this round early and is logged.
        /// </summary>
        private void OnAnnounceTimer(object state)
        {
            List<ServiceInfo> services;
            lock (m_RegisterLock)
            {
                services = new List<ServiceInfo>(m_ToAnnounceAgain);
                m_ToAnnounceAgain.Clear();
            }
            try
            {
                foreach (ServiceInfo info in services)
                {
                    Announce(info, false);
                }
            }
            catch (Exception ex)
            {
                IonHelper.Log(IonHelper.HelpTraceLevel.Warning, "mDNS: announcement failed: {0}", ex.Message);
            }
            lock (m_RegisterLock)
            {
                if (m_ToAnnounceAgain.Count == 0 && State == DNSState.ANNOUNCING)
                    State = DNSState.ANNOUNCED;
            }
        }

        /// <summary>
        /// An unsolicited response with all the records of the service; TTL 0 says goodbye.
        /// </summary>
        private void Announce(ServiceInfo info, bool goodbye)
        {
            List<DnsMessage.Record> answers = new List<DnsMessage.Record>
            {
                PointerRecord(info, goodbye ? 0 : c_ServiceTtl),
                ServiceRecord(info, goodbye ? 0 : c_HostTtl),
                TextRecord(info, goodbye ? 0 : c_ServiceTtl),
            };
            // A goodbye leaves out the A record: the host stays, only the service goes.
            if (!goodbye)
                answers.Add(AddressRecord(c_HostTtl));
            Send(DnsMessage.CreateResponse(0, answers, new List<DnsMessage.Record>()), null);
        }
        #endregion

        #region Records
        /// <summary>
        /// Points the type at the full instance name; unlike the other records it has no
        /// cache-flush bit, since one type name is shared by the instances of many hosts.
        /// </summary>
        private DnsMessage.Record PointerRecord(ServiceInfo info, uint ttl)
        {
            return new DnsMessage.Record { Name = TypeOf(info), Type = DnsMessage.TYPE_PTR, Ttl = ttl, Target = InstanceOf(info) };
        }

        /// <summary>
        /// Targets this responder's host whatever Server the info holds; priority and weight come
        /// from a ServiceInfoImpl and are 0 for a plain ServiceInfo.
        /// </summary>
        private DnsMessage.Record ServiceRecord(ServiceInfo info, uint ttl)
        {
            ServiceInfoImpl impl = info as ServiceInfoImpl;
            return new DnsMessage.Record
            {
                Name = InstanceOf(info),
                Type = DnsMessage.TYPE_SRV,
                Ttl = ttl,
                Priority = impl != null ? impl.Priority : 0,
                Weight = impl != null ? impl.Weight : 0,
                Port = info.Port,
                Target = m_HostName,
                CacheFlush = true,
            };
        }

        /// <summary>
        /// Copies the properties so that the record does not share the registered info's
        /// dictionary.
        /// </summary>
        private DnsMessage.Record TextRecord(ServiceInfo info, uint ttl)
        {
            return new DnsMessage.Record
            {
                Name = InstanceOf(info),
                Type = DnsMessage.TYPE_TXT,
                Ttl = ttl,
                Properties = new Dictionary<string, string>(info.Properties),
                CacheFlush = true,
            };
        }

        private DnsMessage.Record AddressRecord(uint ttl)
        {
            return new DnsMessage.Record { Name = m_HostName, Type = DnsMessage.TYPE_A, Ttl = ttl, Address = m_Address, CacheFlush = true };
        }

        /// <summary>
        /// Adds the trailing dot so that built names match the normalized names browsers use:
        /// "_http._tcp.local" gives "_http._tcp.local.".
        /// </summary>
        private static string TypeOf(ServiceInfo info)
        {
            return info.Type.EndsWith(".") ? info.Type : info.Type + ".";
        }

        private static string InstanceOf(ServiceInfo info)
        {
            return info.Name + "." + TypeOf(info);
        }

        /// <summary>
        /// Ignores case and trailing dots: "Box.local" matches "box.local.".
        /// </summary>
        private static bool SameName(string a, string b)
        {
            return string.Compare(a.TrimEnd('.'), b.TrimEnd('.'), StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Compares type, name and target only; TTL and other data are ignored, and a missing
        /// target on either side matches, so any two TXT or A records with one name count as the
        /// same.
        /// </summary>
        private static bool SameRecord(DnsMessage.Record a, DnsMessage.Record b)
        {
            return a.Type == b.Type && SameName(a.Name, b.Name) && (a.Target == null || b.Target == null || SameName(a.Target, b.Target));
        }

        /// <summary>
        /// Keeps the first of several equal records.
        /// </summary>
        private static void Add(List<DnsMessage.Record> list, DnsMessage.Record record)
        {
            if (!list.Exists(existing => SameRecord(existing, record)))
                list.Add(record);
        }
        #endregion
    }
}
