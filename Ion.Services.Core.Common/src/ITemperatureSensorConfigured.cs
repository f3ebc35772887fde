namespace Ion.Services.Core.Common
{
    using Framework.Service;
    using Ion.Framework;
    using System.Collections.Generic;

    #region Interface ITemperatureSensorConfigured definition

    /// <summary>
    /// A sensor with hardware configuration and thresholds for shutdown and recovery.
    /// </summary>
    public interface ITemperatureSensorConfigured : ITemperatureSensor
    {
        #region Properties

        /// <summary>
        /// The hardware configuration that these thresholds belong to.
        /// </summary>
        HWTemperatureSensorConfiguration Configuration { get; }

        /// <summary>
        /// Starting temperature to shutdown the device
        /// </summary>
        int ShutdownTemperature { set; get; }

        /// <summary>
        /// Starting temperature to recovery from shutdown
        /// </summary>
        int RecoveryTemperature { set; get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Changes the start shutdown temperature for the ANALOG temp sensor
        /// </summary>
        void UpdateStartShutdownTemperature(int value);

        /// <summary>
        /// Changes the start recovery temperature for the ANALOG temp sensor
        /// </summary>
        void UpdateStartRecoveryTemperature(int value);

        /// <summary>
        /// Checks the thermal values in the given property list, such as the shutdown and recovery
        /// temperatures, before they are applied.
        /// </summary>
        void ValidateThermalParameters(List<PropertyDescription> properties);

        #endregion Methods
    }

    #endregion Interface ITemperatureSensorConfigured definition
}
