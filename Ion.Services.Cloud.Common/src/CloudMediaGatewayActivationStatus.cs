namespace Ion.Services.Cloud.Common
{
    /// <summary>
    /// CloudMediaGateway activation status
    /// </summary>
    public enum CloudMediaGatewayActivationStatus
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        Unknown,

        /// <summary>
        /// No activation expected.
        /// </summary>
        NoActivation,

        /// <summary>
        /// Activation expected.
        /// </summary>
        Activation,

        /// <summary>
        /// Activation expected with missing information.
        /// </summary>
        ActivationMissingInformation,

        /// <summary>
        /// Gateway is activated and running.
        /// </summary>
        Activated,

        /// <summary>
        /// Gateway is running and revoked.
        /// </summary>
        ActivatedRevoked
    }
}
