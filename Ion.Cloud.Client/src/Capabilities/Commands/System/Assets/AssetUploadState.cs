namespace Ion.Cloud.Client.Capabilities.Commands.System.Assets
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Net.Http;
    using global::System.Net.Http.Formatting;
    using global::System.Net.Http.Headers;
    using global::System.Threading.Tasks;
    using Ion.Cloud.Client.Interfaces;
    using MQTTnet;
    using Ion.Cloud.Client.AzureIotHubMqttClient;
    using Ion.Cloud.Client.AzureIotHubMqttClient.Internal;

    /// <summary>
    /// Represents different states of an asset upload operation
    /// </summary>
    public enum AssetUploadState
    {
        /// <summary>
        /// Upload is queued but hasn't started
        /// </summary>
        Pending,

        /// <summary>
        /// Upload is currently in progress
        /// </summary>
        Uploading,

        /// <summary>
        /// Upload completed successfully
        /// </summary>
        Uploaded,

        /// <summary>
        /// Upload completed successfully and was prioritized over other uploads
        /// </summary>
        PrioritizedUploaded
    }
}
