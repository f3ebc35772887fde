namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Device activation information.
    /// </summary>
    public class DeviceActivationInfo
    {
        /// <summary>
        /// Organization ID.
        /// </summary>
        public string OrganizationId { get; internal set; }

        /// <summary>
        /// Unique ID required by Cloud Connector.
        /// </summary>
        public string CloudDeviceId { get; internal set; }

        /// <summary>
        /// Device ID.
        /// </summary>
        public int DeviceId { get; internal set; }

        /// <summary>
        /// Device HTTP port.
        /// </summary>
        public int HttpPort { get; internal set; }

        /// <summary>
        /// Device HTTPS port.
        /// </summary>
        public int HttpsPort { get; internal set; }

        /// <summary>
        /// Device activation state.
        /// </summary>
        public bool IsActive { get; internal set; }
    }
}
