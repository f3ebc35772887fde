namespace Ion.Services.Cloud.Common
{
    using System;

    /// <summary>
    /// Cloud Service Categories.
    /// Cloud service configured with a ServiceLocator128 needs to be identified by these categories and not name.
    /// </summary>
    public sealed class CloudServiceCategories
    {
        /// <summary>
        /// The category for CloudManagerService.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string CloudManagerServiceCategory = "B6025C03-4834-4B33-91C3-BAE0384D9896";

        /// <summary>
        /// The category for AlriTraService.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string AlriTraServiceCategory = "5B15651D-3725-407D-A877-384970C06AC8";

        /// <summary>
        /// The category for the CloudMediaGatewayManagerService.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string CloudMediaGatewayManagerServiceCategory = "18E1C214-6882-430F-8E54-24B05FD722CE";

        /// <summary>
        /// The category for TalraNexService.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string TalraNexServiceCategory = "46D16202-95C5-4031-AD0E-9E68F4A1A2DA";

        /// <summary>
        /// The category for OmniCloudService.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string OmniCloudServiceCategory = "C9A868F1-4555-40B9-B0ED-A3244A0682CB";

        /// <summary>
        /// The category for BranoZoService.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string BranoZoServiceCategory = "0EEAA263-1D0C-46BF-8C56-4BF6B7E02214";
    }
}
