namespace Ion.Services.Cloud.Common
{
    using Ion.Cloud.Client.Device;

    /// <summary>
    /// Provides support for registering and unregistering cloud properties, configuration, commands and events.
    /// </summary>
    public interface IBranoZoRegistration
    {
        #region Cloud Property

        /// <summary>
        /// Registers cloud properties for the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        void RegisterCloudProperties(BranoZoDevice device);

        /// <summary>
        /// Unregisters cloud properties for the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        void UnregisterCloudProperties(BranoZoDevice device);

        #endregion

        #region Configurations

        /// <summary>
        /// Registers the cloud configuration for the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        void RegisterCloudConfiguration(BranoZoDevice device);

        /// <summary>
        /// Unregisters the cloud configuration for the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        void UnregisterCloudConfiguration(BranoZoDevice device);

        #endregion

        #region Commands

        /// <summary>
        /// Registers cloud commands for the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        void RegisterCloudCommands(BranoZoDevice device);

        /// <summary>
        /// Unregisters cloud commands for the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        void UnregisterCloudCommands(BranoZoDevice device);

        #endregion

        #region Events

        /// <summary>
        /// Registers cloud events for the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        void RegisterCloudEvents(BranoZoDevice device);

        /// <summary>
        /// Unregisters cloud events for the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        void UnregisterCloudEvents(BranoZoDevice device);

        #endregion
    }
}
