/*
 * Tears down the cloud-facing property capabilities that the service exposes on its device object,
 * and logs changes to the top-level system settings. UnregisterProperties works over fifteen
 * capability fields shared across the partial class. It first removes each of them from
 * m_BranoZoDevice. It then detaches, from each capability's Desired side, the change handler and,
 * from its Reported side, the update-needed handler. System_OnPropertyChanged is one of those
 * desired-side handlers, and it writes the requested frequency to the shared static logger at
 * debug level.
 */
using Ion.Cloud.Client;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Capabilities.Properties;
using Ion.Cloud.Client.Capabilities.Properties.Device;
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;
using Ion.Cloud.Client.Device;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using System;




namespace Ion.Services.Cloud.BranoZo
{
    /// <summary>
    /// Service implementation for managing collecting and exposing percept hardware information via azure IoT hub.
    /// </summary>
    public partial class BranoZoService : Ion.Framework.Service.BaseService, IBranoZo, IEventSubscribers, IDisposable, IAssetUploaderDiagnostics
    {
        #region Capabilities

        /// <summary>
        /// The removal pass and the detach pass cover the same fifteen capabilities, so a
        /// capability added to the service must be added to both lists here, or it stays on the
        /// device or keeps its handlers attached. Every field must already be assigned: the detach
        /// pass reads Property on each one, which throws NullReferenceException if a field is null.
        /// </summary>
        private void UnregisterProperties()
        {
            // All removals run before any handler is detached, so each capability leaves the
            // device while its handlers are still wired. The return value of RemoveCapability is
            // not checked here.
            m_BranoZoDevice.RemoveCapability(m_SystemCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemBatteryCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemFirmwareCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemHealthCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemNetworkEthernetCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemNetworkWifiCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemNetworkCellularCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemPositioningCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemPositioningStaticCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemResourcesCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemStorageV2Capability);
            m_BranoZoDevice.RemoveCapability(m_SystemTemperatureCapability);
            m_BranoZoDevice.RemoveCapability(m_DeviceConfigTemplatesCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemMediaVideoSourcesCapability);
            m_BranoZoDevice.RemoveCapability(m_SystemDisplayCapability);

            // Each capability contributes a pair of lines, one for the Desired side's
            // OnPropertyChanged and one for the Reported side's OnPropertyUpdateNeeded. The method
            // named must be the same one used when the handler was attached, since -= only removes
            // a delegate equal to the one added.
            m_SystemCapability.Property.Desired.OnPropertyChanged -= System_OnPropertyChanged;
            m_SystemCapability.Property.Reported.OnPropertyUpdateNeeded -= System_OnPropertyUpdateNeeded;
            m_SystemBatteryCapability.Property.Desired.OnPropertyChanged -= SystemBattery_OnPropertyChanged;
            m_SystemBatteryCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemBattery_OnPropertyUpdateNeeded;
            m_SystemFirmwareCapability.Property.Desired.OnPropertyChanged -= SystemFirmware_OnPropertyChanged;
            m_SystemFirmwareCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemFirmware_OnPropertyUpdateNeeded;
            m_SystemHealthCapability.Property.Desired.OnPropertyChanged -= SystemHealth_OnPropertyChanged;
            m_SystemHealthCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemHealth_OnPropertyUpdateNeeded;
            m_SystemNetworkEthernetCapability.Property.Desired.OnPropertyChanged -= SystemNetworkEthernet_OnPropertyChanged;
            m_SystemNetworkEthernetCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemNetworkEthernet_OnPropertyUpdateNeeded;
            m_SystemNetworkWifiCapability.Property.Desired.OnPropertyChanged -= SystemNetworkWifi_OnPropertyChanged;
            m_SystemNetworkWifiCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemNetworkWifi_OnPropertyUpdateNeeded;
            m_SystemNetworkCellularCapability.Property.Desired.OnPropertyChanged -= SystemNetworkCellular_OnPropertyChanged;
            m_SystemNetworkCellularCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemNetworkCellular_OnPropertyUpdateNeeded;
            m_SystemPositioningCapability.Property.Desired.OnPropertyChanged -= SystemPositioning_OnPropertyChanged;
            m_SystemPositioningCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemPositioning_OnPropertyUpdateNeeded;
            m_SystemPositioningStaticCapability.Property.Desired.OnPropertyChanged -= SystemPositioningStatic_OnPropertyChanged;
            m_SystemPositioningStaticCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemPositioningStatic_OnPropertyUpdateNeeded;
            m_SystemResourcesCapability.Property.Desired.OnPropertyChanged -= SystemResources_OnPropertyChanged;
            m_SystemResourcesCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemResources_OnPropertyUpdateNeeded;
            m_SystemStorageV2Capability.Property.Desired.OnPropertyChanged -= SystemStorageV2_OnPropertyChanged;
            m_SystemStorageV2Capability.Property.Reported.OnPropertyUpdateNeeded -= SystemStorageV2_OnPropertyUpdateNeeded;
            m_SystemTemperatureCapability.Property.Desired.OnPropertyChanged -= SystemTemperature_OnPropertyChanged;
            m_SystemTemperatureCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemTemperature_OnPropertyUpdateNeeded;
            m_DeviceConfigTemplatesCapability.Property.Desired.OnPropertyChanged -= DeviceConfigTemplates_OnPropertyChanged;
            m_DeviceConfigTemplatesCapability.Property.Reported.OnPropertyUpdateNeeded -= DeviceConfigTemplates_OnPropertyUpdateNeeded;
            m_SystemMediaVideoSourcesCapability.Property.Desired.OnPropertyChanged -= SystemMediaVideoSources_OnPropertyChanged;
            m_SystemMediaVideoSourcesCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemMediaVideoSources_OnPropertyUpdateNeeded;
            m_SystemDisplayCapability.Property.Desired.OnPropertyChanged -= SystemDisplay_OnPropertyChanged;
            m_SystemDisplayCapability.Property.Reported.OnPropertyUpdateNeeded -= SystemDisplay_OnPropertyUpdateNeeded;

        }

        /// <summary>
        /// Being static, it reads no instance state and uses only the static ms_Logger. Detaching
        /// it with -= still works because delegates made from the same static method compare equal.
        /// The system argument must not be null, since its Frequency is read unconditionally.
        /// </summary>
        private static void System_OnPropertyChanged(SystemV1Desired system)
        {
            // Only the Frequency member of the desired settings is written out; no other part of
            // the payload is recorded by this handler.
            ms_Logger.Log(TraceModule.Cloud, TraceLevel.Debug, $"SystemV1 property changed.  Frequency = {system.Frequency}");
        }
        #endregion Capabilities


    }
}
