using System.Collections.Generic;
using System.Net;

namespace Ion.IonmDns
{
    /// <summary>
    /// A resolved service instance: host, address, port and TXT properties.
    /// </summary>
    public class ServiceInfo
    {
        private readonly Dictionary<string, string> m_Properties;

        public ServiceInfo(string type, string name, string server, IPAddress address, int port, Dictionary<string, string> properties)
        {
            Type = type;
            Name = name;
            Server = server;
            Address = address;
            Port = port;
            m_Properties = properties ?? new Dictionary<string, string>();
        }

        public string Type { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Host name the SRV record points at.
        /// </summary>
        public string Server { get; private set; }

        public IPAddress Address { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// The TXT record's key=value pairs.
        /// </summary>
        public IDictionary<string, string> Properties
        {
            get { return m_Properties; }
        }
    }
}
