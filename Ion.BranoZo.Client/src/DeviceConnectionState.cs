namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Describes possible state for a device proxy connection
    /// </summary>
    public enum DeviceProxyConnectionInfoState
    {
        /// <summary>
        /// Unknown is the zero value, so an unset field of this type reads as Unknown.
        /// </summary>
        Unknown,
        MissingPortsInformation,
        PortsNotAvailable,
        NoMoreAvailablePorts,
        DeviceRunning,
        DeviceAlreadyRunning,
        DeviceAlreadyRunningWithSameDesiredPorts,
        DeviceAlreadyRunningWithDifferentDesiredPorts
    }

    /// <summary>
    /// Describes possible state for a device proxy connection
    /// </summary>
    internal enum DeviceProxyConnectionPortsState
    {
        /// <summary>
        /// Internal, port-only counterpart of DeviceProxyConnectionInfoState; Unknown is again the
        /// zero value.
        /// </summary>
        Unknown,
        MissingPortsInformation,
        PortsAvailable,
        PortsNotAvailable,
        NoMoreAvailablePorts
    }
}
