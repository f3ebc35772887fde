/*
 * Handles cloud commands that list Wi-Fi networks, change the main admin password and format
 * recording storage, and manages which configuration categories the device advertises. Each
 * command handler returns a response that carries IsSuccess and a single message chosen by the
 * outcome. RegisterConfig must run DefineInitialConfig before it reads the static positioning
 * category id, and UnregisterConfig removes the same category ids. Network connectivity events
 * refresh the reported network properties, clear cached IP data and publish a configuration
 * changed event. When a cellular interface goes away, they also signal a reconnection through a
 * shared flag and wait handle.
 */
using Ion.Services.Cloud.BranoZo.Config;
using Ion.Services.Cloud.Common;
using Ion.Services.Media.Common;
using Ion.Services.Core;
using Ion.Services.Core.Common;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Service;

using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;


namespace Ion.Services.Cloud.BranoZo
{
    public partial class BranoZoService : BaseService, IBranoZo, IEventSubscribers, IDisposable, IAssetUploaderDiagnostics
    {
        private Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1Response OnGetAvailableNetworksCommand(
            Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1CommandPayload payload)
        {
            // The response starts as failed with an empty payload, so the no-interface path and
            // the exception path only need to set a message.
            Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1Response outputPayload = new Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1Response
            {
                IsSuccess = false,
                Payload = new Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1ResponsePayload()
            };

            try
            {
                // Only 802.11 wireless interfaces are considered, so Ethernet and cellular
                // interfaces are filtered out before selection.
                IEnumerable<INetworkInterface> networkInterfaces = m_SystemService.GetNetworkInterfaces().Where(x => x.InterfaceType == NetworkInterfaceType.Wireless80211);
                INetworkInterface networkInterface = null;
                // A null payload or an empty InterfaceId selects the first wireless interface.
                // Otherwise the interface whose ToString() equals the id exactly is used. If
                // nothing matches, the value stays null and the NoWifi message is returned.
                if (string.IsNullOrEmpty(payload?.InterfaceId))
                {
                    networkInterface = networkInterfaces.FirstOrDefault();
                }
                else
                {
                    networkInterface = networkInterfaces.FirstOrDefault(x => x.ToString() == payload.InterfaceId);
                }

                if (networkInterface != null)
                {
                    // The scan is refreshed, bounded by ms_UpdateAvailableSSIDTimeout, before the
                    // list is read.
                    networkInterface.UpdateAvailableSSIDs(ms_UpdateAvailableSSIDTimeout);
                    List<AccessPointInfo> networkList = networkInterface.GetAvailableSSIDsExt();

                    List<string> visited = new List<string>();
                    // Removes duplicate SSIDs by walking backward, so RemoveAt never shifts an
                    // index that is still to be visited. The later entry of each SSID survives.
                    // For example, [A, B, A] keeps index 2, keeps B, then drops index 0, giving
                    // [B, A].
                    for(int i = networkList.Count - 1; i >= 0; --i)
                    {
                        if (visited.Contains(networkList[i].SSID))
                        {
                            networkList.RemoveAt(i);
                        }
                        else
                        {
                            visited.Add(networkList[i].SSID);
                        }
                    }

                    // Each access point maps to a response network. Quality is sent as its
                    // ToString() text, and bands and security are converted through GetBandString
                    // and GetSecurityString.
                    outputPayload.Payload.AvailableNetworks = networkList.Select(x => new Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1Network
                    {
                        Ssid =  x.SSID,
                        SignalStrength = x.SignalStrength,
                        SignalQuality = x.SignalQuality.ToString(),
                        Bands = GetBandString(x.Bands),
                        Security = GetSecurityString(x.Security),
                        IsSafe = x.IsSafe,
                        CanConnect = x.CanConnect
                    }).ToList();

                    outputPayload.IsSuccess = true;
                    outputPayload.Messages = new List<Ion.Cloud.Client.Interfaces.IContextMessage>()
                    {
                        new Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1SuccessMessage()
                    };
                }
                else
                {
                    outputPayload.Messages = new List<Ion.Cloud.Client.Interfaces.IContextMessage>()
                    {
                        new Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1NoWifiMessage()
                    };
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by the scan, is logged as a warning and
                // reported with the error message, and IsSuccess stays false.
                ms_Logger.Log(TraceModule.Cloud, TraceLevel.Warning, ex.ToString());
                outputPayload.Messages = new List<Ion.Cloud.Client.Interfaces.IContextMessage>()
                { 
                    new Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi.GetAvailableNetworksV1ErrorMessage()
                };
            }

            return outputPayload;
        }

        private Ion.Cloud.Client.Capabilities.Commands.System.Security.SetAdminPasswordV1Response OnSetAdminPasswordCommand(
            Ion.Cloud.Client.Capabilities.Commands.System.Security.SetAdminPasswordV1CommandPayload payload)
        {
            try
            {
                // A single change entry targets the main admin user name returned by
                // AccessControlService.
                var changeInfos = new List<IAccessControlPasswordChangeInfo>()
                {
                    new Security.SetAdminPasswordChangeInfo()
                    {
                        UserName = AccessControlService.GetMainAdminUser(),
                        NewPassword = payload.Password
                    }
                };
                m_AccessControlService.ChangePassword(changeInfos);

                return new Ion.Cloud.Client.Capabilities.Commands.System.Security.SetAdminPasswordV1Response()
                {
                    IsSuccess = true,
                    Messages = new Ion.Cloud.Client.Interfaces.IContextMessage[]
                    {
                        new Ion.Cloud.Client.Capabilities.Commands.System.Security.SetAdminPasswordV1SuccessMessage()
                    }
                };
            }
            catch (IonException ex)
            {
                m_Logger.Log(TraceModule.Cloud, ex);
                // Only IonException is caught here, so other exception types propagate to the
                // caller. The E_INVALID_PASSWORD code gets its own message, and any other code
                // gets the generic error message.
                if (ex.ErrorCode == "E_INVALID_PASSWORD")
                {
                    return new Ion.Cloud.Client.Capabilities.Commands.System.Security.SetAdminPasswordV1Response()
                    {
                        IsSuccess = false,
                        Messages = new Ion.Cloud.Client.Interfaces.IContextMessage[]
                        {
                            new Ion.Cloud.Client.Capabilities.Commands.System.Security.SetAdminPasswordV1InvalidPasswordMessage()
                        }
                    };
                }

                return new Ion.Cloud.Client.Capabilities.Commands.System.Security.SetAdminPasswordV1Response()
                {
                    IsSuccess = false,
                    Messages = new Ion.Cloud.Client.Interfaces.IContextMessage[]
                    {
                        new Ion.Cloud.Client.Capabilities.Commands.System.Security.SetAdminPasswordV1ErrorMessage()
                    }
                };
            }
        }

        private Ion.Cloud.Client.Capabilities.Commands.System.Storage.FormatStorageV1Response OnFormatStorageCommand(
            Ion.Cloud.Client.Capabilities.Commands.System.Storage.FormatStorageV1CommandPayload payload)
        {
            Ion.Cloud.Client.Capabilities.Commands.System.Storage.FormatStorageV1Response outputPayload =
                new Ion.Cloud.Client.Capabilities.Commands.System.Storage.FormatStorageV1Response();

            // The storage id must equal the path of a current drive that supports recording, so
            // other drives are never cleaned.
            DriveDescription drive = Ion.Framework.Helpers.StorageMonitor.GetInstance().GetCurrentDrives().
                FirstOrDefault(x => x.RecordingSupported && x.Path == payload.StorageId);

            // This check short-circuits: cleaning runs only when a drive matched. A false return
            // from CleanRecorderStorage is reported the same way as an unknown id.
            if (drive != null && StorageManager.GetInstance().CleanRecorderStorage(drive.Path, false, false))
            {
                outputPayload.IsSuccess = true;
                outputPayload.Messages = new Ion.Cloud.Client.Interfaces.IContextMessage[]
                { 
                    new Ion.Cloud.Client.Capabilities.Commands.System.Storage.FormatStorageV1FormatStartedMessage()
                };

                return outputPayload;
            }

            outputPayload.IsSuccess = false;
            outputPayload.Messages = new Ion.Cloud.Client.Interfaces.IContextMessage[]
            {
                new Ion.Cloud.Client.Capabilities.Commands.System.Storage.FormatStorageV1InvalidStorageIdMessage()
                {
                    // The rejected id is echoed back as a message parameter.
                    MessageParameters = new Ion.Cloud.Client.Capabilities.Commands.System.Storage.FormatStorageV1InvalidStorageIdParams()
                    {
                        StorageId = payload.StorageId
                    }
                }
            };
            return outputPayload;
        }

        private void RegisterConfig()
        {
            // This must run first because it creates m_PositioningStaticConfig, whose CategoryId
            // is read below.
            DefineInitialConfig();

            m_NetworkConfig = new NetworkConfig();
            m_SystemConfig = new SystemConfig();
            m_BranoZoDevice.AddConfigCategoryId("system.v1");
            m_BranoZoDevice.AddConfigCategoryId("system.network.v1");

            // The static positioning category is offered only when GPS is not supported, and a
            // null GPS manager counts as unsupported.
            if ( ! (m_GpsManager?.IsGpsSupported ?? false))
                m_BranoZoDevice.AddConfigCategoryId(m_PositioningStaticConfig.CategoryId);

            IProductManager productManager = Ion.Framework.Core.ProductManager.GetInstance();
            // Comparing to true makes a null product manager count as no support. Either the IP
            // camera feature or the video encoder feature enables the video sources category.
            if (productManager?.IsFeatureSupported(FeatureNameIds.IpCamera) == true ||
                productManager?.IsFeatureSupported(FeatureNameIds.VideoEncoder) == true)
            {
                m_VideoSourcesConfig = new VideoSourcesConfig();
                m_BranoZoDevice.AddConfigCategoryId("system.media.video.sources.v1");
            }
        }

        private void UnregisterConfig()
        {
            // All four category ids are removed regardless of which ones RegisterConfig added.
            // This reads m_PositioningStaticConfig, so it relies on RegisterConfig having run.
            m_BranoZoDevice.RemoveConfigCategoryId("system.v1");
            m_BranoZoDevice.RemoveConfigCategoryId("system.network.v1");
            m_BranoZoDevice.RemoveConfigCategoryId(m_PositioningStaticConfig.CategoryId);

            m_BranoZoDevice.RemoveConfigCategoryId("system.media.video.sources.v1");
        }

        private void DefineInitialConfig()
        {
            // Builds the default static positioning configuration with fixed coordinates and
            // address fields. GetPositioningStaticConfigV1 returns this same instance.
            m_PositioningStaticConfig = new Ion.Cloud.Client.Configuration.Positioning.Static.SystemPositioningStaticConfigurationV1
            {
                Position = new Ion.Cloud.Client.Configuration.Positioning.Static.SystemPositioningStaticConfigurationV1Position
                {
                    Longitude = new Ion.Cloud.Client.Configuration.ConfigurationParam(-73.71454198245574),
                    Latitude = new Ion.Cloud.Client.Configuration.ConfigurationParam(45.57404825738035)
                },
                Address = new Ion.Cloud.Client.Configuration.Positioning.Static.SystemPositioningStaticConfigurationV1Address
                {
                    StreetNumber = new Ion.Cloud.Client.Configuration.ConfigurationParam("123"),
                    StreetName = new Ion.Cloud.Client.Configuration.ConfigurationParam("Abc"),
                    Address2 = new Ion.Cloud.Client.Configuration.ConfigurationParam("App -2"),
                    City = new Ion.Cloud.Client.Configuration.ConfigurationParam("Laval"),
                    ZipCode = new Ion.Cloud.Client.Configuration.ConfigurationParam("A1A1A1"),
                    CountryCode = new Ion.Cloud.Client.Configuration.ConfigurationParam("CA")
                }
            };
        }

        private Ion.Cloud.Client.Configuration.Positioning.Static.SystemPositioningStaticConfigurationV1 GetPositioningStaticConfigV1()
        {
            return m_PositioningStaticConfig;
        }

        private Ion.Cloud.Client.Configuration.Positioning.Static.SystemPositioningStaticConfigurationV1 SetPositioningStaticConfigV1()
        {
            return m_PositioningStaticConfig;
        }

        /// <summary>
        ///     Retrieve assets upload queue status.
        /// </summary>
        /// <param name="details">Information details.</param>
        /// <returns>assets upload queue status information.</returns>
        public string GetAssetsUploadQueueStatus(bool details)
        {
            // Returns null when the uploader is null or does not implement
            // IAssetUploaderDiagnostics.
            return (m_AutomaticAssetsUploader as IAssetUploaderDiagnostics)?.GetAssetsUploadQueueStatus(details);
        }

        public async Task OnNetworkConnectivityChanged(string topicName, EventArgs e)
        {
            ms_Logger.Log(TraceModule.Cloud, TraceLevel.Info, "Network connectivity changed, requesting an update of the network cloud properties.");

            // Network connectivity changed, update the network info.
            m_SystemNetworkEthernetCapability?.Property?.RequestUpdateReported();
            m_SystemNetworkWifiCapability?.Property?.RequestUpdateReported();
            m_SystemNetworkCellularCapability?.Property?.RequestUpdateReported();

            // Can manage automatic blocked cellular plan data recording session's upload.
            m_AutomaticRecordingSessionUploader.ManageAutomaticUpload();

            // The cache is cleared before the configuration changed event below is sent, so that
            // event is built after the old addresses are dropped.
            if (topicName == "System/IpChange")
            {
                // Clear the IP address caches in case the IP address changes and caches hold the old IP address.
                m_NetworkConfig?.ClearCache();
            }

            // This is awaited for every topic, before the active interface check runs.
            await SendConfigurationChangedEventAsync();

            // The LTE connection (seen as a rmnetX interface) can be removed when embedded modem reset has been performed.
            if (topicName == "System/NetworkActiveInterfaceChanged")
            {
                // Only EventManagerArgs carry the old interface name, so other argument types skip
                // the reconnection check.
                EventManagerArgs managerArgs = e as EventManagerArgs;
                if (managerArgs != null && managerArgs[EventArgsNames.OldActiveInterface] != null &&
                    Convert.ToString(managerArgs[EventArgsNames.OldActiveInterface]).StartsWith("rmnet_"))
                {
                    // The flag is set before the handle is signaled, so the woken waiter reads
                    // m_ReconnectionNeeded as true. An old interface whose name begins with rmnet_
                    // triggers this, while a name such as wlan0 does not.
                    m_ReconnectionNeeded = true;
                    m_WaitHandle.Set();
                }
            }
        }
    }
}
