using System;

namespace Ion.Services.Core
{
    /// <summary>
    /// What changed in a "System/NetworkConnectionStatusChanged" event; the network interfaces
    /// send the bits as the int argument "flags", several changes of one poll in one event.
    /// </summary>
    [Flags]
    public enum System_NetworkConnectionStatusChangedFlags
    {
        None = 0,
        /// <summary>The interface's connection (link up, connected, active) changed.</summary>
        Connectivity = 1 << 0,
        /// <summary>Internet reachability through the interface changed.</summary>
        Internet = 1 << 1,
        /// <summary>The signal level (WiFi, cellular) changed.</summary>
        Level = 1 << 2,
        /// <summary>The interface's IP address changed.</summary>
        IpChange = 1 << 3,
        /// <summary>The physical link (cable, carrier) changed.</summary>
        PhysicalLinkChanged = 1 << 4,
    }
}
