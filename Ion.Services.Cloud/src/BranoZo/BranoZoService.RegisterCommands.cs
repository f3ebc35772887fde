/*
 * Connects the service's cloud command objects to their handlers and to the device.
 * RegisterCommands attaches handlers to each command's OnCommandCalled event, then adds to
 * m_BranoZoDevice only the commands the hardware supports, judged by board family, camera and
 * video encoder features, the presence of a Wi-Fi interface and of a recorder service.
 * UnregisterCommands reverses both steps for every command object, including any that may not have
 * been added. OnGetConfigurationCommand checks the requested category against the device's
 * category list, reads the matching configuration while holding m_IsConfigurationChangeSentLock,
 * and clears m_IsConfigurationChangeSent when the read succeeds.
 */
namespace Ion.Services.Cloud.BranoZo
{
    using Ion.Cloud.Client.Capabilities.Commands.System.Configuration;
    using Ion.Cloud.Client.Capabilities.Commands.System.Maintenance;
    using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;
    using Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi;
    using Ion.Cloud.Client.Capabilities.Commands.System.Onvif;
    using Ion.Cloud.Client.Capabilities.Commands.System.Security;
    using Ion.Cloud.Client.Capabilities.Commands.System.Storage;
    using Ion.Cloud.Client.Capabilities.Commands.ThirdParty;
    using Ion.Cloud.Client.Device;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Interfaces;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.Cloud.Common;
    using Ion.Services.Cloud.BranoZo.Config;
    using Ion.Services.Media.Common;
    using Microsoft.Win32;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Implements the BranoZo service
    /// </summary>
    public partial class BranoZoService : BaseService, IBranoZo
    {
        #region Methods

        #region Commands

        /// <summary>
        /// Handlers are attached before any command is added to the device, so each command the
        /// device exposes already has a handler. Handlers for the camera, discovery, Wi-Fi and
        /// storage commands are attached even when the matching command is never added.
        /// </summary>
        private void RegisterCommands()
        {
            // Register events to handle commands
            var isSDSBoard = (BoardInfoWrapper.GetBoardFamily() == BoardInfoBoardFamily.SdsRaptor);
            // If ProductManager.GetInstance() returns null, the null-conditional call yields null
            // and the comparison with true is false, so the feature counts as unsupported.
            var isCameraSupported = ProductManager.GetInstance()?.IsFeatureSupported(FeatureNameIds.IpCamera) == true;
            var isVideoEncoderSupported = ProductManager.GetInstance()?.IsFeatureSupported(FeatureNameIds.VideoEncoder) == true;
            m_GetConfigurationCmd.OnCommandCalled += OnGetConfigurationCommand;
            m_SetConfigurationCmd.OnCommandCalled += OnSetConfigurationCommand;
            m_GetSysInfoCmd.OnCommandCalled += OnGetSysInfoCommand;
            m_UpdatefirmwareCmd.OnCommandCalled += OnUpdateFirmwareCommand;
            m_ResetCmd.OnCommandCalled += OnResetToFactorySettingsCommand;
            m_RebootCmd.OnCommandCalled += OnRebootCommand;
            m_IdentifyCmd.OnCommandCalled += OnIdentifyCommand;
            m_DiscoverCamerasCmd.OnCommandCalled += OnDiscoverCamerasCommand;
            m_DiscoverCameraProfilesCmd.OnCommandCalled += OnDiscoverCameraProfiles2Command;
            m_AddOrUpdateVideoSourceCmd.OnCommandCalled += OnAddOrUpdateVideoSourceCommand;
            m_DeleteVideoSourceCmd.OnCommandCalled += OnDeleteVideoSourceCommand;
            // The SDS board check wins over the feature flags. On an SDS board the preview command
            // gets the SDS handler plus the tunnel command, whatever the camera flags say.
            // Otherwise the generic preview handler is attached only when a camera or a video
            // encoder is supported. At most one preview handler is attached.
            if (isSDSBoard)
            {
                m_GetVideoPreviewImageCmd.OnCommandCalled += OnGetVideoPreviewImageCommandForSds;
                m_StartTunnelCmd.OnCommandCalled += OnStartTunnelCommand;
            }
            else if (isCameraSupported || isVideoEncoderSupported)
            {
                m_GetVideoPreviewImageCmd.OnCommandCalled += OnGetVideoPreviewImageCommand;
            }
            m_GetAvailableNetworksCmd.OnCommandCalled += OnGetAvailableNetworksCommand;
            m_SetAdminPasswordCmd.OnCommandCalled += OnSetAdminPasswordCommand;
            m_FormatStorageCmd.OnCommandCalled += OnFormatStorageCommand;

            // Register the commands with the cloud client
            m_BranoZoDevice.AddCommand(m_GetConfigurationCmd);
            m_BranoZoDevice.AddCommand(m_SetConfigurationCmd);
            m_BranoZoDevice.AddCommand(m_GetSysInfoCmd);
            m_BranoZoDevice.AddCommand(m_UpdatefirmwareCmd);
            m_BranoZoDevice.AddCommand(m_ResetCmd);
            m_BranoZoDevice.AddCommand(m_RebootCmd);
            m_BranoZoDevice.AddCommand(m_IdentifyCmd);
            m_BranoZoDevice.AddCommand(m_SetAdminPasswordCmd);
            if (isSDSBoard)
            {
                m_BranoZoDevice.AddCommand(m_GetVideoPreviewImageCmd);
                m_BranoZoDevice.AddCommand(m_StartTunnelCmd);
            }
            else if (isCameraSupported || isVideoEncoderSupported)
            {
                m_BranoZoDevice.AddCommand(m_GetVideoPreviewImageCmd);
            }
            // A video encoder alone exposes the preview command but not the video-source or
            // discovery commands. Those four need the IpCamera feature.
            if (isCameraSupported)
            {
                m_BranoZoDevice.AddCommand(m_AddOrUpdateVideoSourceCmd);
                m_BranoZoDevice.AddCommand(m_DeleteVideoSourceCmd);
                m_BranoZoDevice.AddCommand(m_DiscoverCamerasCmd);
                m_BranoZoDevice.AddCommand(m_DiscoverCameraProfilesCmd);
            }
            // Any() on an empty interface list returns false, so a device with no reported
            // interfaces does not expose the network scan command.
            if (m_SystemService.GetNetworkInterfaces().Any(x => x.InterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211))
            {
                m_BranoZoDevice.AddCommand(m_GetAvailableNetworksCmd);
            }
            // Storage formatting is exposed only when a recorder service is present.
            if (m_RecorderService != null)
            {
                m_BranoZoDevice.AddCommand(m_FormatStorageCmd);
            }
        }

        /// <summary>
        /// Every command is removed and every handler detached, whichever ones RegisterCommands
        /// actually used. Both preview handlers are detached because registration may have attached
        /// either one. Removing a delegate that was never attached leaves a C# event unchanged.
        /// Commands leave the device before their handlers are detached.
        /// </summary>
        private void UnregisterCommands()
        {
            // Unregister the commands
            m_BranoZoDevice.RemoveCommand(m_GetConfigurationCmd);
            m_BranoZoDevice.RemoveCommand(m_SetConfigurationCmd);
            m_BranoZoDevice.RemoveCommand(m_GetSysInfoCmd);
            m_BranoZoDevice.RemoveCommand(m_UpdatefirmwareCmd);
            m_BranoZoDevice.RemoveCommand(m_ResetCmd);
            m_BranoZoDevice.RemoveCommand(m_RebootCmd);
            m_BranoZoDevice.RemoveCommand(m_IdentifyCmd);
            m_BranoZoDevice.RemoveCommand(m_AddOrUpdateVideoSourceCmd);
            m_BranoZoDevice.RemoveCommand(m_DeleteVideoSourceCmd);
            m_BranoZoDevice.RemoveCommand(m_GetVideoPreviewImageCmd);
            m_BranoZoDevice.RemoveCommand(m_DiscoverCamerasCmd);
            m_BranoZoDevice.RemoveCommand(m_DiscoverCameraProfilesCmd);
            m_BranoZoDevice.RemoveCommand(m_GetAvailableNetworksCmd);
            m_BranoZoDevice.RemoveCommand(m_SetAdminPasswordCmd);
            m_BranoZoDevice.RemoveCommand(m_FormatStorageCmd);
            m_BranoZoDevice.RemoveCommand(m_StartTunnelCmd);

            // Unregister the command handlers
            m_GetConfigurationCmd.OnCommandCalled -= OnGetConfigurationCommand;
            m_SetConfigurationCmd.OnCommandCalled -= OnSetConfigurationCommand;
            m_GetSysInfoCmd.OnCommandCalled -= OnGetSysInfoCommand;
            m_UpdatefirmwareCmd.OnCommandCalled -= OnUpdateFirmwareCommand;
            m_ResetCmd.OnCommandCalled -= OnResetToFactorySettingsCommand;
            m_RebootCmd.OnCommandCalled -= OnRebootCommand;
            m_IdentifyCmd.OnCommandCalled -= OnIdentifyCommand;
            m_DiscoverCamerasCmd.OnCommandCalled -= OnDiscoverCamerasCommand;
            m_DiscoverCameraProfilesCmd.OnCommandCalled -= OnDiscoverCameraProfiles2Command;
            m_AddOrUpdateVideoSourceCmd.OnCommandCalled -= OnAddOrUpdateVideoSourceCommand;
            m_DeleteVideoSourceCmd.OnCommandCalled -= OnDeleteVideoSourceCommand;
            m_GetVideoPreviewImageCmd.OnCommandCalled -= OnGetVideoPreviewImageCommandForSds;
            m_GetVideoPreviewImageCmd.OnCommandCalled -= OnGetVideoPreviewImageCommand;
            m_GetAvailableNetworksCmd.OnCommandCalled -= OnGetAvailableNetworksCommand;
            m_SetAdminPasswordCmd.OnCommandCalled -= OnSetAdminPasswordCommand;
            m_FormatStorageCmd.OnCommandCalled -= OnFormatStorageCommand;
            m_StartTunnelCmd.OnCommandCalled -= OnStartTunnelCommand;
        }

        /// <summary>
        /// Builds a response from three values: success, the context messages and the configuration
        /// object. A category is served only if it appears in the device's category list and also
        /// has a case in the switch. Failing either check gives a category-not-supported response.
        /// </summary>
        private GetConfigurationV1Response OnGetConfigurationCommand(GetConfigurationV1CommandPayload payload)
        {
            ms_Logger.Log(TraceModule.TraceCloudGeneral, TraceLevel.Verbose, $"Cloud Command: {m_GetConfigurationCmd.CommandName}\n{payload}");
            GetConfigurationV1Response result;
            try
            {
                var success = true;
                // Starts as an empty object so that failure responses still carry a non-null
                // Config.
                object config = new object();

                var validCategoryIds = m_BranoZoDevice.GetConfigurationCategoryIdList();
                var messages = new List<Ion.Cloud.Client.Interfaces.IContextMessage>();

                // string.Equals(string, string) compares ordinally and is case-sensitive. For
                // example, "System.v1" does not match "system.v1" and is rejected.
                if (validCategoryIds.Any(categoryId => string.Equals(categoryId, payload.CategoryId)))
                {
                    // Reading the configuration and clearing m_IsConfigurationChangeSent happen
                    // under the same lock, so the flag reset stays paired with the configuration
                    // actually returned.
                    lock (m_IsConfigurationChangeSentLock)
                    {
                        switch (payload.CategoryId)
                        {
                            case "system.v1":
                            {
                                config = m_SystemConfig.GetConfig();
                                break;
                            }

                            case "system.media.video.sources.v1":
                            {
                                config = m_VideoSourcesConfig.GetConfig();
                                break;
                            }

                            case "system.network.v1":
                            {
                                config = m_NetworkConfig.GetConfig();
                                break;
                            }

                            // Unlike the other categories, this configuration is built by a method
                            // of the service rather than read from a config object.
                            case "system.positioning.static.v1":
                            {
                                config = GetPositioningStaticConfigV1();
                                break;
                            }

                            // A category the device lists but this switch does not handle gets the
                            // same not-supported message as an unknown category, and the flag is
                            // left as it was.
                            default:
                            {
                                success = false;
                                messages.Add(new GetConfigurationV1CategoryNotSupportedMessage());
                                break;
                            }
                        }

                        if (success)
                        {
                            // The flag is cleared only after a successful read. A failed or
                            // rejected request leaves it untouched.
                            m_IsConfigurationChangeSent = false;
                            messages.Add(new GetConfigurationV1SuccessMessage());
                        }
                    }
                }
                else
                {
                    success = false;
                    messages.Add(new GetConfigurationV1CategoryNotSupportedMessage());
                }

                // Payload uses a nested object initializer, so CategoryId and Config are set on
                // the Payload instance the response constructor created rather than on a new one.
                // The requested CategoryId is echoed back even when it was rejected.
                var cmdResponse = new GetConfigurationV1Response()
                {
                    IsSuccess = success,
                    Messages = messages,
                    Payload =
                    {
                        CategoryId = payload.CategoryId,
                        Config = config
                    }
                };

                result = cmdResponse;
            }
            catch
            {
                // Any exception thrown during validation or the config read becomes a failed
                // response carrying an error message and an empty config, so the command never
                // throws to its caller.
                result = new GetConfigurationV1Response()
                {
                    IsSuccess = false,
                    Messages = new List<Ion.Cloud.Client.Interfaces.IContextMessage>()
                    {
                        new GetConfigurationV1ErrorMessage()
                    },
                    Payload =
                    {
                        CategoryId = payload.CategoryId,
                        Config = new object()
                    }
                };
            }

            // The response is logged for both the success path and the exception path, matching
            // the request log at the start.
            ms_Logger.Log(TraceModule.TraceCloudGeneral, TraceLevel.Verbose, $"Cloud Response:\n{result}");
            return result;
        }
        #endregion Commands

        #endregion Methods

    }
}
