using System;

namespace Ion.Framework
{
    /// <summary>
    /// Names the discovery protocol an IDeviceDiscovery plugin implements; UnitDiscovery loads
    /// the plugin class carrying the protocol it is asked for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class DiscoveryProtocolAttribute : Attribute
    {
        private readonly UnitDiscoveryProtocol m_Protocol;

        public DiscoveryProtocolAttribute(UnitDiscoveryProtocol protocol)
        {
            m_Protocol = protocol;
        }

        public UnitDiscoveryProtocol Protocol
        {
            get { return m_Protocol; }
        }
    }
}
