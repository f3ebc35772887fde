using System;

namespace Ion.Framework
{
    /// <summary>
    /// Names the device protocol an IDevice plugin implements; DeviceManagerService creates the
    /// device class carrying the protocol it is asked for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ProtocolAttribute : Attribute
    {
        private readonly DeviceProtocol m_DeviceProtocol;

        public ProtocolAttribute(DeviceProtocol protocol)
        {
            m_DeviceProtocol = protocol;
        }

        public DeviceProtocol DeviceProtocol
        {
            get { return m_DeviceProtocol; }
        }
    }
}
