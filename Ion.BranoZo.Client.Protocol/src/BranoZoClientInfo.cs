namespace Ion.BranoZo.Client.Protocol
{
    using System.Net.Sockets;
    using Ion.Framework;

    /// <summary>
    /// A plain holder for organization, device id and cache path. It has no behaviour.
    /// </summary>
    public class BranoZoClientInfo
    {

        #region Properties
        /// <summary>
        /// Gets or sets the Id of organization.
        /// </summary>
        public string OrganizationId { get; set; }

        /// <summary>
        /// Gets or sets the device Id.
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the data cache path.
        /// </summary>
        public string DataCachePath { get; set; }

        #endregion
    }
}
