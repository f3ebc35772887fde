namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// HardwareBringUp is 0 and therefore the default value. Values are implicit, so member order
    /// matters.
    /// </summary>
    public enum P2PUpdateReason
    {
        /// <summary>
        /// This indicates that we are bringing up the hardware.
        /// </summary>
        HardwareBringUp,

        /// <summary>
        /// This indicates that we are shutting down the hardware.
        /// </summary>
        HardwareShutdown,

        /// <summary>
        /// This indicates that we have changed the configuration.
        /// </summary>
        ConfigChanged,

        /// <summary>
        /// No particular reason (a periodic update).
        /// </summary>
        None,
        // Other spellings of the members above, used by other parts (same values).
        PeerChanged = ConfigChanged,
        DstUpdated = ConfigChanged,
        Shutdown = HardwareShutdown,
        UpdateConfig = ConfigChanged,
        Connect = HardwareBringUp,
        Deinitialize = HardwareShutdown,
        Disconnect = HardwareShutdown,
        FullRestart = HardwareBringUp,
        Create = HardwareBringUp,
        Destroy = HardwareShutdown,
        INPUT_AUDIO_VIDEO_REMOVED = HardwareShutdown,
        Initialize = HardwareBringUp,
        IpChange = ConfigChanged,
        MulticastPortRangeChanged = ConfigChanged,
        NEWBOARD = HardwareBringUp,
        P2PUpdateReasonVinAdded = HardwareBringUp,
        Reconnect = HardwareBringUp,
        Start = HardwareBringUp,
        Update = ConfigChanged,
        UpdateProp = ConfigChanged,
    }
}
