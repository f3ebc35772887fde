namespace Ion.Services.Cloud.Common
{
    using System;

    /// <summary>
    /// Cloud Service Identifiers.
    /// Cloud services registered as a GlobalServices need to specify the service identifiers that are mentioned in this file.
    /// </summary>
    public sealed class CloudServiceIdentifiers
    {
        /// <summary>
        /// The unique identifier for all cloud providers. This is used to maintain a list of service categories and
        /// pass it to any cloud adapter exposing ICloudProviders.
        ///
        /// These are ICloudProvider objects that are registered and automatically synced with the CloudClient.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string CloudServicesProviders = "CloudServicesProviders";

        /// <summary>
        /// The unique identifier for CloudManager service. This is used GlobalService discovery to connect to the available CloudManager service.
        /// This service exposes ICloudManager for any cloud service that needs to exposes an interface for sessions.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string CloudManagerService = "CloudManagerService";

        /// <summary>
        /// The unique identifier for CloudMediaGatewayManager.
        /// This is used GlobalService discovery to connect to the available CloudMediaGatewayManager service.
        /// This service exposes ICloudConfigurationManager and ICloudActivationManager for all media gateways.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string CloudMediaGatewayManagerService = "CloudMediaGatewayManagerService";

        /// <summary>
        /// The AlriTra cloud service.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string AlriTraService = "AlriTraService";

        /// <summary>
        /// The TalraNex cloud service.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string TalraNexService = "TalraNexService";

        /// <summary>
        /// The cloud service for the Omni Cloud service from AVPro.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string OmniCloudService = "OmniCloudService";

        /// <summary>
        /// The BranoZo cloud service.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string BranoZoService = "BranoZoService";
    }
}
