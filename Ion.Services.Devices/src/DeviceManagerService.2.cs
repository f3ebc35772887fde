/*
 * Declares the device manager service, whose class attributes state the event topics it publishes,
 * its identifier, category, display name and a health check entry. The lifecycle overrides and
 * Validate report success without changing any state, and the property set and save methods return
 * null. The handlers bound to board start, agent start, connection state, configuration change and
 * log activation have empty bodies, so receiving those events has no effect. Three profile string
 * properties carry component attributes whose activity check returns true. The device methods
 * return fixed values whatever their arguments are.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using Ion.Common;
using Ion.Common.Service;
using Ion.Framework;
using Ion.Framework.ModelEntity.Devices;
using Ion.Services.Media;
using Ion.Services.Media.model;
using Ion.Framework.Database;
using Ion.Framework.Service;

namespace Ion.Services.Devices
{
    /// <summary>
    /// The EventPublisher attributes name five topics, one of which is also subscribed to by
    /// OnConnectionStateChanged below. The HealthCheck entry is declared with
    /// HealthCheckState.disabled.
    /// </summary>
    [ServiceVersion("1.0")]
    [EventPublisher("Device/ConnectionStateChanged")]
    [EventPublisher("Devices/SimpleConnectionStateChanged")]
    [EventPublisher("Devices/TamperingTriggered")]
    [ServiceIdentifier("DeviceManagerService")]
    [Description("Device Manager Service")]
    [ServiceCategory("14172748-DF67-4c76-A8A3-68F6289D33CF")]
    [EventPublisher("System/InstancesUpdated")]
    [DisplayName("ION Device Manager Service")]
    [EventPublisher("Configuration/ConfigurationChanged")]
    [HealthCheck("DeviceManagerService", "Device Manager", "internalservice", "Internal Services", HealthCheckState.disabled)]
    
    public class DeviceManagerService : BaseService, IDeviceManager, IEventSubscribers
    {
        /// <summary>
        /// Both resetConfiguration and toDefault are ignored, and the call reports success.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        public override bool Initialize()
        {
            return true;
        }

        public override void Shutdown()
        {
           
        }

        public override bool Validate()
        {
            return true;
        }

       public override bool IsComponentValid(string alternatePropertyName)
        {
            return true;
        }

        /// <summary>
        /// Returns null for any input list, including an empty one, and stores none of the given
        /// properties.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any name list, so no saved property descriptions come back.
        /// </summary>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            return null;
        }

        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(Object sender, String topicName, EventArgs e)
        {
        }

        [EventSubscriber("System/OnAgentStarted")]
        public void OnAgentStarted(Object sender, String topicName, EventArgs e)
        {
        }
               
        [EventSubscriber("Device/ConnectionStateChanged")]
        public void OnConnectionStateChanged(Object sender, String topicName, EventArgs e)
        {
           
        }

        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChanged(Object sender, String topicName, EventArgs e)
        {
        }

        /// <summary>
        /// The three profile properties share one attribute shape: a "#."-prefixed component name,
        /// the "device" HTTP service, read access and MaxSize 32. IsAttributeActiveProperty refers
        /// to IsGlobalProfileAttributeActive only by a string, which the compiler does not check
        /// against the method name.
        /// </summary>
        [Property(ComponentAttributeName = "#.primaryh264profile", HttpServiceName = "device", IsCodeDefined = true, ReadAccess = AccessType.Read, IsAttributeActiveProperty = "IsGlobalProfileAttributeActive", ServiceName = "DeviceManagerService", MaxSize = 32)]
        public virtual string PrimaryH264Profile { get; set; }

        [Property(ComponentAttributeName = "#.secondaryh264profile", HttpServiceName = "device", IsCodeDefined = true, ReadAccess = AccessType.Read, IsAttributeActiveProperty = "IsGlobalProfileAttributeActive", ServiceName = "DeviceManagerService", MaxSize = 32)]
        public virtual string SecondaryH264Profile { get; set; }

        [Property(ComponentAttributeName = "#.primarymjpegprofile", HttpServiceName = "device", IsCodeDefined = true, ReadAccess = AccessType.Read, IsAttributeActiveProperty = "IsGlobalProfileAttributeActive", ServiceName = "DeviceManagerService", MaxSize = 32)]
        public virtual string PrimaryMJPEGProfile { get; set; }

        /// <summary>
        /// Returns true, so each of the three profile properties that names this method counts as
        /// active.
        /// </summary>
        private bool IsGlobalProfileAttributeActive()
        {
            return true;
        }

        /// <summary>
        /// Returns null for any input, and none of the host, credentials, protocol or stream URI
        /// are stored.
        /// </summary>
        public String RegisterDevice(String name, String host, int port, String username, String password, DeviceProtocol protocol, String streamUri)
        {
            return null;
        }

        public String UnRegisterDevice(int deviceId)
        {
            return null;
        }

        /// <summary>
        /// Reports true for any id, including zero, negative ids and ids that were never
        /// registered.
        /// </summary>
        public Boolean DeviceExist(int deviceId)
        {
            return true;
        }

        /// <summary>
        /// The state flag is not used, and nothing is published on the Devices/TamperingTriggered
        /// topic.
        /// </summary>
        public void Tampering(int deviceId, bool state)
        {

        }

        /// <summary>
        /// Returns null instead of a dictionary grouped by int key.
        /// </summary>
        private Dictionary<int, List<PropertyDescription>> SortProperties(List<PropertyDescription> propDescs)
        {
           return null;
        }

        private void CreateRegisteredDevices()
        {
  
        }

        private Type LoadProtocol(DeviceProtocol protocol)
        {
           return null;
        }

        private void StartDeviceThread()
        {
           
        }

        private void MonitoringThread()
        {
           
        }

        private void StopDevices(bool deleted)
        {
           
        }

        private void StopDevice(IDevice device, bool deleted)
        {
           
        }

        private void VerifyConfigurationChanged(Object obj)
        {

        }

        private void VerifyConnectionState(Object obj)
        {
            
        }

        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(Object sender, String topicName, EventArgs e)
        {
            
        }

        /// <summary>
        /// Returns null rather than an enumerator, so this method yields no
        /// EventSubscriberAttribute values.
        /// </summary>
        public System.Collections.Generic.IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }
    }
}
