using Ion.Framework;
namespace Ion.BranoZo.Client.Protocol
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides device media stream video source specific configuration and capabilities
    /// </summary>
    public interface IBranoZoVideoSource
    {
        /// <summary>
        /// Initialize the media stream video source configuration
        /// </summary>
        /// <param name="videoSourceConfiguration">media stream video source configuration information</param>
        /// <param name="videoEncoderConfiguration">media stream video encoder configuration information</param>
        /// <param name="branoZoDevice">the device that supports the media stream video source</param>
        void Initialize(CloudVideoSource videoSourceConfiguration, CloudVideoProfile videoEncoderConfiguration, BranoZoDevice branoZoDevice);

        /// <summary>
        /// Video Source Id
        /// </summary>
        string CloudVideoSourceId { get; }

        /// <summary>
        /// Video Encoder Configuration
        /// </summary>
        CloudVideoProfile CloudVideoEncoderConfiguration { get; }
        
        /// <summary>
        /// Updates the cloud configuration from the destination endpoint
        /// </summary>
        void UpdateConfigurationFromDestination();

        /// <summary>
        /// Updates the destination configuration from the cloud
        /// </summary>
        /// <param name="propNameList">List of Properties to be updated to the cloud</param>
        void UpdateConfigurationToDestination(PropertyNameList propNameList);
    }
}
