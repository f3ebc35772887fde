using System.Collections.Generic;

namespace Ion.IonmDns
{
    /// <summary>
    /// A service a responder announces: its type ("_http._tcp.local."), instance name, port, SRV
    /// weight and priority and TXT properties. Host and address are the responder's.
    /// </summary>
    public class ServiceInfoImpl : ServiceInfo
    {
        public ServiceInfoImpl(string type, string name, int port, int weight, int priority, Dictionary<string, string> properties)
            : base(type, name, null, null, port, properties)
        {
            Weight = weight;
            Priority = priority;
        }

        public int Weight { get; private set; }

        public int Priority { get; private set; }
    }
}
