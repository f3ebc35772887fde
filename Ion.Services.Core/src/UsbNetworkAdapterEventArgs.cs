using System;

namespace Ion.Services.Core
{
    /// <summary>
    /// A USB network adapter that was plugged in or removed (UsbNetworkAdapterHelper.USBAdapterChanged).
    /// </summary>
    public class UsbNetworkAdapterEventArgs : EventArgs
    {
        public UsbNetworkAdapterEventArgs(UsbNetworkAdapterEventTopic topic, string interfaceGuid, string interfaceMacAddress)
        {
            Topic = topic;
            InterfaceGuid = interfaceGuid;
            InterfaceMacAddress = interfaceMacAddress;
        }

        public UsbNetworkAdapterEventTopic Topic { get; private set; }

        /// <summary>
        /// Id of the interface (NetworkInterface.Id).
        /// </summary>
        public string InterfaceGuid { get; private set; }

        /// <summary>
        /// MAC address, dash-separated as BitConverter.ToString gives it.
        /// </summary>
        public string InterfaceMacAddress { get; private set; }
    }
}
