using System;

namespace Ion.IonmDns
{
    /// <summary>
    /// A service instance event: the mDNS object that saw it, the service type
    /// ("_x._tcp.local."), the instance name and, once resolved, its information.
    /// </summary>
    public class ServiceEventArgs : EventArgs
    {
        public ServiceEventArgs(mDNS dns, string type, string name, ServiceInfo info)
        {
            Dns = dns;
            Type = type;
            Name = name;
            Info = info;
        }

        public mDNS Dns { get; private set; }

        public string Type { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Null until the instance is resolved.
        /// </summary>
        public ServiceInfo Info { get; private set; }
    }
}
