/*
 * Temperature sensor contract that is also an API component, a database object and disposable,
 * exposing identity and usage flags, a Temperature value and GetTemperature.
 */
namespace Ion.Services.Core.Common
{
    using System;

    using Ion.Framework;

    #region Interface definition

    public interface ITemperatureSensor : IApiComponent, IDatabase, IDisposable
    {
        #region Properties

        int ApiId { get; }

        bool HasConfiguration { get; }

        bool IsUsed { get; }

        string TemperatureSensorId { get; }

        #endregion Properties

        #region Attributes

        double Temperature { get; }

        #endregion Attributes

        #region Methods

        double GetTemperature();

        /// <summary>
        /// The configuration parameter defaults to null, so callers may register with only an API
        /// id.
        /// </summary>
        void RegisterDataObject(int apiId, ITemperatureSensorConfiguration temperatureSensorConfiguration = null);

        void UpdateDefaultValues(IConfiguration configuration);

        #endregion Methods
    }

    #endregion Interface definition
}
