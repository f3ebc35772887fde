namespace Ion.Services.Cloud.Common
{
    using System;

    /// <summary>
    /// Cloud Component Identifiers.
    /// Cloud services configured with a ServiceLocator128 need to be identified these categories and not name.
    /// </summary>
    public sealed class CloudComponentIdentifiers
    {
        /// <summary>
        /// The component for cloud service.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string Cloud = "cloud";

        /// <summary>
        /// The component for cloud media gateway manager service.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string CloudMediaGatewayManager = "cloudmediagatewaymanager";

        /// <summary>
        /// The component for cloud media gateway.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string CloudMediaGateway = "cloudmediagateway";
    }
}
