using Ion.Framework;

namespace Ion.BranoZo.Client.Protocol
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides device media stream video input specific configuration and capabilities
    /// </summary>
    public interface IBranoZoVideoInput
    {
        /// <summary>
        /// Initialize the media stream video input configuration
        /// </summary>
        /// <param name="videoConfiguration">media stream video input configuration information</param>
        /// <param name="branoZoDevice">the device that supports the media stream video input</param>
        void Initialize(CloudVideoSource videoConfiguration, BranoZoDevice branoZoDevice);

        /// <summary>
        /// Video Source Id
        /// </summary>
        string CloudVideoSourceId { get; }

        /// <summary>
        /// Token
        /// </summary>
        string Token { get; }

        /// <summary>
        /// Is connected
        /// </summary>
        bool IsConnected { get; }
        
        /// <summary>
        /// Updates the cloud configuration from the destination
        /// </summary>
        void UpdateConfigurationFromDestination();

        /// <summary>
        /// Updates the destination configuration from the cloud
        /// </summary>
        /// <param name="propNameList">List of Properties to be updated to the cloud</param>
        void UpdateConfigurationToDestination(PropertyNameList propNameList);
    }
}
