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
    }
}
