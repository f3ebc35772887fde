/*
 * Builds one capability object for each system and device area the service publishes and
 * subscribes two of the service's handlers to each. It then attaches a chosen subset of those
 * objects to m_BranoZoDevice. Every object is created and subscribed in the first half, whether or
 * not it is attached later. Attachment in the second half depends on runtime checks: whether
 * m_SystemService, m_RecorderService and m_GpsManager are present, whether battery and temperature
 * data are available, which product features are supported, and the board family. Each call
 * assigns new instances to all capability fields.
 */
using Ion.Cloud.Client;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Capabilities.Properties.Device;
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using System;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using BoardInfoWrapper = Ion.Framework.BoardInfoWrapper;
using Channels = System.Threading.Channels;

namespace Ion.Services.Cloud.BranoZo
{
    /// <summary>
    /// This service is a client for the BranoZo
    /// </summary>
    public partial class BranoZoService : BaseService, IBranoZo, IEventSubscribers, IDisposable, IAssetUploaderDiagnostics
    {
        /// <summary>
        /// Need to make sure to call all the code required to sync up the desired and reported certain capabilities on a service start/restart
        /// </summary>
        private void RegisterProperties()
        {
            // System Capability
            this.m_SystemCapability = new SystemV1Capability();
            // Each capability gets two handlers. The Desired handler runs when the desired
            // property changes, and the Reported handler runs when the reported property raises
            // OnPropertyUpdateNeeded. Every block below repeats this pairing with its own handler
            // pair.
            m_SystemCapability.Property.Desired.OnPropertyChanged += System_OnPropertyChanged;
            m_SystemCapability.Property.Reported.OnPropertyUpdateNeeded += System_OnPropertyUpdateNeeded;

            // System Battery Capability
            this.m_SystemBatteryCapability = new SystemBatteryV1Capability();
            // The battery capability is subscribed here, but at 113 it is attached only when the
            // system service reports battery information.
            m_SystemBatteryCapability.Property.Desired.OnPropertyChanged += SystemBattery_OnPropertyChanged;
            m_SystemBatteryCapability.Property.Reported.OnPropertyUpdateNeeded += SystemBattery_OnPropertyUpdateNeeded;

            // System Firmware Capability
            this.m_SystemFirmwareCapability = new SystemFirmwareV1Capability();
            m_SystemFirmwareCapability.Property.Desired.OnPropertyChanged += SystemFirmware_OnPropertyChanged;
            m_SystemFirmwareCapability.Property.Reported.OnPropertyUpdateNeeded += SystemFirmware_OnPropertyUpdateNeeded;

            // System Health Capability
            this.m_SystemHealthCapability = new SystemHealthV1Capability();
            m_SystemHealthCapability.Property.Desired.OnPropertyChanged += SystemHealth_OnPropertyChanged;
            m_SystemHealthCapability.Property.Reported.OnPropertyUpdateNeeded += SystemHealth_OnPropertyUpdateNeeded;
            
            // System Network Ethernet Capability
            this.m_SystemNetworkEthernetCapability = new SystemNetworkEthernetV1Capability();
            // Ethernet, Wi-Fi and cellular are subscribed unconditionally, but at 130 they are
            // attached together only when m_SystemService is non-null.
            m_SystemNetworkEthernetCapability.Property.Desired.OnPropertyChanged += SystemNetworkEthernet_OnPropertyChanged;
            m_SystemNetworkEthernetCapability.Property.Reported.OnPropertyUpdateNeeded += SystemNetworkEthernet_OnPropertyUpdateNeeded;
            
            // System Network Wifi Capability
            this.m_SystemNetworkWifiCapability = new SystemNetworkWifiV1Capability();
            m_SystemNetworkWifiCapability.Property.Desired.OnPropertyChanged += SystemNetworkWifi_OnPropertyChanged;
            m_SystemNetworkWifiCapability.Property.Reported.OnPropertyUpdateNeeded += SystemNetworkWifi_OnPropertyUpdateNeeded;
            
            // System Network Cellular Capability
            this.m_SystemNetworkCellularCapability = new SystemNetworkCellularV2Capability();
            // Cellular uses the V2 capability type, and at 132 it is attached with the matching
            // SystemNetworkCellularV2Property type argument.
            m_SystemNetworkCellularCapability.Property.Desired.OnPropertyChanged += SystemNetworkCellular_OnPropertyChanged;
            m_SystemNetworkCellularCapability.Property.Reported.OnPropertyUpdateNeeded += SystemNetworkCellular_OnPropertyUpdateNeeded;

            // System Positioning Capability
            this.m_SystemPositioningCapability = new SystemPositioningV1Capability();
            // Both positioning capabilities are created and subscribed, but the branch at 137
            // attaches exactly one of them.
            m_SystemPositioningCapability.Property.Desired.OnPropertyChanged += SystemPositioning_OnPropertyChanged;
            m_SystemPositioningCapability.Property.Reported.OnPropertyUpdateNeeded += SystemPositioning_OnPropertyUpdateNeeded;
            
            // System Positioning Static Capability
            this.m_SystemPositioningStaticCapability = new SystemPositioningStaticV1Capability();
            m_SystemPositioningStaticCapability.Property.Desired.OnPropertyChanged += SystemPositioningStatic_OnPropertyChanged;
            m_SystemPositioningStaticCapability.Property.Reported.OnPropertyUpdateNeeded += SystemPositioningStatic_OnPropertyUpdateNeeded;
            
            // System Resources Capability
            this.m_SystemResourcesCapability = new SystemResourcesV1Capability();
            m_SystemResourcesCapability.Property.Desired.OnPropertyChanged += SystemResources_OnPropertyChanged;
            m_SystemResourcesCapability.Property.Reported.OnPropertyUpdateNeeded += SystemResources_OnPropertyUpdateNeeded;
            
            // System Storage Capability
            this.m_SystemStorageV2Capability = new SystemStorageV2Capability();
            // At 144 the storage capability is attached only when m_RecorderService exists, not
            // when the system service does.
            m_SystemStorageV2Capability.Property.Desired.OnPropertyChanged += SystemStorageV2_OnPropertyChanged;
            m_SystemStorageV2Capability.Property.Reported.OnPropertyUpdateNeeded += SystemStorageV2_OnPropertyUpdateNeeded;
            
            // System Temperature Capability
            this.m_SystemTemperatureCapability = new SystemTemperatureV1Capability();
            m_SystemTemperatureCapability.Property.Desired.OnPropertyChanged += SystemTemperature_OnPropertyChanged;
            m_SystemTemperatureCapability.Property.Reported.OnPropertyUpdateNeeded += SystemTemperature_OnPropertyUpdateNeeded;
            
            // Device Configuration Templates Capability
            this.m_DeviceConfigTemplatesCapability = new DeviceConfigurationTemplatesV1Capability();
            m_DeviceConfigTemplatesCapability.Property.Desired.OnPropertyChanged += DeviceConfigTemplates_OnPropertyChanged;
            m_DeviceConfigTemplatesCapability.Property.Reported.OnPropertyUpdateNeeded += DeviceConfigTemplates_OnPropertyUpdateNeeded;


            // Video sources and display follow the same create-and-subscribe pattern. At 121 and
            // 127 they are attached only for certain product features or one board family.
            this.m_SystemMediaVideoSourcesCapability = new SystemMediaVideoSourcesV1Capability();
            m_SystemMediaVideoSourcesCapability.Property.Desired.OnPropertyChanged += SystemMediaVideoSources_OnPropertyChanged;
            m_SystemMediaVideoSourcesCapability.Property.Reported.OnPropertyUpdateNeeded += SystemMediaVideoSources_OnPropertyUpdateNeeded;


            this.m_SystemDisplayCapability = new SystemDisplayV1Capability();
            m_SystemDisplayCapability.Property.Desired.OnPropertyChanged += SystemDisplay_OnPropertyChanged;
            m_SystemDisplayCapability.Property.Reported.OnPropertyUpdateNeeded += SystemDisplay_OnPropertyUpdateNeeded;

            // The attach phase starts here. Each AddCapability call names the property type that
            // belongs to the capability it passes, so a new capability needs both its V-numbered
            // capability class and its property class. The general system capability is attached
            // with no condition.
            this.m_BranoZoDevice.AddCapability<SystemV1Property>(m_SystemCapability);

            // The `?.` combined with `== true` treats a missing service as false. If
            // m_SystemService is null, the left side is null, null == true is false, and no
            // battery capability is added. A true result is needed to add it.
            if (m_SystemService?.BatteryInfoAvailable() == true)
                this.m_BranoZoDevice.AddCapability<SystemBatteryV1Property>(m_SystemBatteryCapability);

            // Firmware and health are attached with no condition.
            this.m_BranoZoDevice.AddCapability<SystemFirmwareV1Property>(m_SystemFirmwareCapability);
            
            this.m_BranoZoDevice.AddCapability<SystemHealthV1Property>(m_SystemHealthCapability);

            // Because both checks use `?.`, a null ProductManager makes both comparisons false,
            // and video sources are skipped. If it is present, support for either IpCamera or
            // VideoEncoder alone is enough to attach the capability.
            var productManager = ProductManager.GetInstance();
            if (productManager?.IsFeatureSupported(FeatureNameIds.IpCamera) == true ||
                productManager?.IsFeatureSupported(FeatureNameIds.VideoEncoder) == true)
            {
                this.m_BranoZoDevice.AddCapability<SystemMediaVideoSourcesV1Property>(m_SystemMediaVideoSourcesCapability);
            }

            // The display capability is attached only when the board family is VM2000. On other
            // boards it stays subscribed but is never added to the device.
            if (BoardInfoWrapper.GetBoardFamily() == Framework.BoardInfoBoardFamily.VM2000)
                this.m_BranoZoDevice.AddCapability<SystemDisplayV1Property>(m_SystemDisplayCapability);

            // This single null check controls all three network capabilities, so they are attached
            // together or not at all.
            if (m_SystemService != null)
            {
                this.m_BranoZoDevice.AddCapability<SystemNetworkCellularV2Property>(m_SystemNetworkCellularCapability);
                this.m_BranoZoDevice.AddCapability<SystemNetworkEthernetV1Property>(m_SystemNetworkEthernetCapability);
                this.m_BranoZoDevice.AddCapability<SystemNetworkWifiV1Property>(m_SystemNetworkWifiCapability);
            }

            // A null m_GpsManager makes the comparison false, just as IsGpsSupported == false
            // does. For example, with no GPS manager the else branch runs and
            // SystemPositioningStaticV1Property is attached instead of
            // SystemPositioningV1Property. The device therefore has exactly one positioning
            // capability.
            if (m_GpsManager?.IsGpsSupported == true)
                this.m_BranoZoDevice.AddCapability<SystemPositioningV1Property>(m_SystemPositioningCapability);
            else
                this.m_BranoZoDevice.AddCapability<SystemPositioningStaticV1Property>(m_SystemPositioningStaticCapability);

            // System resources are attached unconditionally.
            this.m_BranoZoDevice.AddCapability<SystemResourcesV1Property>(m_SystemResourcesCapability);

            // A null m_RecorderService leaves the device without a storage capability, even though
            // its handlers were subscribed above.
            if (m_RecorderService != null)
                this.m_BranoZoDevice.AddCapability<SystemStorageV2Property>(m_SystemStorageV2Capability);

            // This uses the same null-as-false pattern as the battery check. If there is no system
            // service, or TemperatureAvailable returns false, the temperature capability is not
            // added.
            if (m_SystemService?.TemperatureAvailable() == true)
                this.m_BranoZoDevice.AddCapability<SystemTemperatureV1Property>(m_SystemTemperatureCapability);

            // Configuration templates are attached last and have no condition.
            this.m_BranoZoDevice.AddCapability<DeviceConfigurationTemplatesV1Property>(m_DeviceConfigTemplatesCapability);
        }
    }
}
