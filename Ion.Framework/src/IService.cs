using System.IO;
using System.Collections.Generic;

using Ion.Framework.Service;

namespace Ion.Framework
{
    public interface IService
    {
        /// <summary>
        /// This event is fired when a watched parameter changed
        /// </summary>
        /// <remarks>
        /// This event is fired if <see cref="IService"/> belongs to someone which
        /// is using the watchdog service. We can use this event to restart the service
        /// which will cut short the process of restarting because of the lack of health.
        /// </remarks>
        event GenericEventHandler OnEventFired;
        /// <summary>
        /// Get description of the service
        /// </summary>
        ServiceDescription Description { get; }

        /// <summary>
        /// Get the properties of a service
        /// </summary>
        /// <param name="propertyNames">Names of the property to query, null means all</param>
        /// <param name="includePropertyAttribute">Include property attribute in the list item</param>
        List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute);
        /// <summary>
        /// Get the description of one property
        /// </summary>
        /// <param name="propertyName">Name of the property to query</param>
        /// <param name="includePropertyAttribute">Include property attribute in the item</param>
        PropertyDescription GetProperty(PropertyName propertyName, bool includePropertyAttribute);
        /// <summary>
        /// Set and verify the specified property
        /// </summary>
        List<PropertyDescription> SetProperties(List<PropertyDescription> properties);
        /// <summary>
        /// Save the specified properties
        /// </summary>
        List<PropertyDescription> SaveProperties(PropertyNameList propertyNames);
        /// <summary>
        /// Save all the properties
        /// </summary>
        List<PropertyDescription> SaveProperties();
        /// <summary>
        /// Set and verify one property
        /// </summary>
        PropertyDescription SetProperty(PropertyDescription property);
        /// <summary>
        /// Reload the specifed properties from persistent configuration database
        /// </summary>
        List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames);
        /// <summary>
        /// Invoke a method on a service
        /// </summary>
        /// <param name="methodName">the method to call</param>
        /// <param name="parameters">parameters of method</param>
        object Invoke(string methodName, params object[] parameters);

        /// <summary>
        /// Initialize the database of a service
        /// </summary>
        /// <param name="resetConfiguration">indicate that configuration must be reloaded</param>
        /// <param name="toDefault">indicate to reset to default value before saving</param>
        /// <returns>true if reinitialized</returns>
        bool InitializeDatabase(bool resetConfiguration, bool toDefault);

        /// <summary>
        /// Called during the initialization process. During this stage,
        /// memory resources can be allocated
        /// </summary>
        bool Initialize(ServiceDescription serviceDescription);

        /// <summary>
        /// Called after all services are initialized. This used to perform further 
        /// actions that depend on memory resources initialization process
        /// </summary>
        void PostInitialize();

        /// <summary>
        /// Called to close a service before shutting down the system.
        /// </summary>
        /// <remarks>Closing resource in memory and such should be done here.</remarks>
        void Shutdown();

        /// <summary>
        /// Get the instance names of the service
        /// </summary>
        string[] GetInstanceNames();

        /// <summary>
        /// Get the instance names of one component of the service
        /// </summary>
        string[] GetInstanceNames(string componentName);

        /// <summary>
        /// Check the validity of a service based on a specifc component
        /// </summary>
        bool IsComponentValid(string alternatePropertyName);

        /// <summary>
        /// Writes the configuration as text; memory selects the memory table over the persistent
        /// one, as in IDatabase.Export.
        /// </summary>
        void ExportConfiguration(StreamWriter writer, bool memory);
    }
}
