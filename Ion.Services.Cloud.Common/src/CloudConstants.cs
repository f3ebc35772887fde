namespace Ion.Services.Cloud.Common
{
    using System;

    /// <summary>
    /// Cloud Constants
    /// </summary>
    public sealed class CloudConstants
    {
        /// <summary>
        /// Application Data unique id for cloud.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string CloudApplicationDataGuid = "56D2A731-D288-4806-841A-8D1B32C6681D";

        /// <summary>
        /// The unique identifier for BranoZo configuration template.
        /// </summary>
        [Obsolete("Was used for pre 5.1 Connector proxies.")]
        public const string BranoZoConfigTemplateGuid = "CDC4AB22-F97D-4F1F-B804-8D84091FAE32";
    }
}
