/*
 * Handles cloud commands for device maintenance (reboot, identify, factory reset) and for camera
 * discovery, and builds a typed response for each payload. The maintenance handlers log the
 * command, start the action through the system service or the event manager, log the response and
 * report success without waiting for the action to finish. Camera discovery goes through the video
 * server. Profile discovery is wrapped by InternalDiscoverCameraProfiles, which turns failures
 * into context messages in a list the caller owns. OnDiscoverCameraProfiles2Command then decides
 * success only by whether that list is still empty.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Cloud.Client.Capabilities.Commands;
using Ion.Cloud.Client.Capabilities.Commands.System;
using Ion.Cloud.Client.Capabilities.Commands.System.Maintenance;
using Ion.Cloud.Client.Capabilities.Commands.System.Onvif;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.VideoServer;
using Ion.Services.AssetArchiver.Common;
using Ion.Services.Cloud.Common;
using Ion.Services.Core;
using Newtonsoft.Json;

namespace Ion.Services.Cloud.BranoZo
{
    public partial class BranoZoService: BaseService, IBranoZo, IEventSubscribers, IDisposable, IAssetUploaderDiagnostics
    {
        #region Commands

        /// <summary>
        /// Requests a reboot and returns a success response straight away; the response says
        /// nothing about whether the reboot actually happens.
        /// </summary>
        private RebootV1Response OnRebootCommand(RebootV1CommandPayload payload)
        {
            // Log the incoming Command
            ms_Logger.Log(TraceModule.CloudService, TraceLevel.Info, $"Cloud Command: {m_RebootCmd.CommandName}\n{payload}");
            // The 5000 passed here and the RebootDelay of 5 in the response are separate literals,
            // so changing one leaves the other as it is.
            m_SystemService.Reboot(-1, 5000, RebootInfo.Unknown);
            // Create a Response
            var response = new RebootV1Response
            {
                IsSuccess = true,
                Messages = new List<IContextMessage>
                {
                    new RebootV1SuccessMessage
                    {
                        // The cloud is told this delay value; it is not read from the system
                        // service.
                        MessageParameters = new RebootV1SuccessMessageParams { RebootDelay = 5 }
                    }
                }
            };

            // Log the Response
            ms_Logger.Log(TraceModule.CloudService, TraceLevel.Info, $"Cloud Response:\n{response}");

            return response;
        }

        /// <summary>
        /// Starts device identification for the duration the cloud asked for and reports success
        /// without checking the result.
        /// </summary>
        private IdentifyV1Response OnIdentifyCommand(IdentifyV1CommandPayload payload)
        {
            // Log the incoming Command
            ms_Logger.Log(TraceModule.CloudService, TraceLevel.Info, $"Cloud Command: {m_IdentifyCmd.CommandName}\n{payload}");
            // Duration is cast to uint and passed on without any range check.
            m_SystemService.Identify(true, (uint)payload.Duration);
            // Create a Response
            var response = new IdentifyV1Response
            {
                IsSuccess = true,
                Messages = new List<IContextMessage>
                {
                    new IdentifyV1SuccessMessage
                    {
                        // The success message carries an empty parameter object.
                        MessageParameters = new IdentifyV1SuccessMessageParams()
                    }
                }
            };

            // Log the Response
            ms_Logger.Log(TraceModule.CloudService, TraceLevel.Info, $"Cloud Response:\n{response}");

            return response;
        }

        /// <summary>
        /// Does not reset anything itself. It fires an asynchronous event and returns success
        /// before any subscriber acts on it.
        /// </summary>
        private ResetToFactorySettingsV1Response OnResetToFactorySettingsCommand(ResetToFactorySettingsV1CommandPayload payload)
        {
            // Log the incoming Command
            ms_Logger.Log(TraceModule.CloudService, TraceLevel.Info, $"Cloud Command: {m_ResetCmd.CommandName}\n{payload}");

            // Event subscribers read these argument keys by name, so renaming a key here breaks
            // the handlers that look it up.
            var args = new EventManagerArgs("BranoZoService");
            args["network"] = payload.IncludeNetworkConfigs;
            args["userdata"] = payload.IncludeUserData;
            args["info"] = "Cloud request";
            // FireAsync does not block, so the response is built while the reset may still be
            // pending or may never run.
            EventManager.GetInstance().FireAsync("BranoZoService", "System/ResetConfigurationTriggered", args);

            // Create a Response
            var response = new ResetToFactorySettingsV1Response
            {
                IsSuccess = true,
                Messages = new List<IContextMessage>
                {
                    new ResetToFactorySettingsV1SuccessMessage
                    {
                        // A reboot delay is reported even though this method never calls for a
                        // reboot; any reboot depends on what handles the event.
                        MessageParameters = new ResetToFactorySettingsV1SuccessMessageParams { RebootDelay = 5 }
                    }
                }
            };

            // Log the Response
            ms_Logger.Log(TraceModule.CloudService, TraceLevel.Info, $"Cloud Response:\n{response}");

            return response;
        }

        #endregion

        /// <summary>
        /// Always reports success. Any exception thrown by DiscoverCameras is not caught here and
        /// goes up to the caller.
        /// </summary>
        private DiscoverCamerasV1Response OnDiscoverCamerasCommand(
            DiscoverCamerasV1CommandPayload payload)
        {
            var response = new DiscoverCamerasV1Response { IsSuccess = true };

            response.Messages = new List<IContextMessage>
            {
                new DiscoverCamerasV1SuccessMessage()
            };
            response.Payload = new DiscoverCamerasV1ResponsePayload()
            {
                DiscoveredCameras = m_VideoServer.DiscoverCameras()
            };

            return response;
        }

        /// <summary>
        /// Returns the discovered stream profiles, or null if discovery threw. On each failure
        /// exactly one message is appended to cmdMessage, which is how callers detect failure.
        /// Nothing is added on success.
        /// </summary>
        private List<DiscoverCameraProfilesV1Profile> InternalDiscoverCameraProfiles(
            string host,
            ushort port,
            string username,
            string password,
            bool secured,
            List<IContextMessage> cmdMessage, out string deviceId)
        {
            // This stays null unless the video server call returns normally, so every catch path
            // ends up returning null.
            List<DiscoverCameraProfilesV1Profile> streamProfiles = null;
            // Gives deviceId a value before the call. If the callee throws, deviceId holds
            // whatever it was last set to.
            deviceId = string.Empty;
            try
            {
                streamProfiles = m_VideoServer.DiscoverCameraProfiles(host, port, username,
                    password, secured, out deviceId);
            }
            catch (DiscoveryFailedException de)
            {
                // Add some supplementary information to these logs for the support team
                IonLogger.GetInstance().Log(TraceModule.DeviceManagementService, TraceLevel.Verbose,
                    $"DiscoverCameraProfile failed for camera: {host}:{port} - {de.DeviceInformation.DiscoveryError}");

                // Log the CallContext: Request/Response
                var context = de.DeviceInformation.CallContext;
                // CallContext may be absent; in that case only the summary line above is logged.
                if (context != null)
                {
                    if (context.Request != null)
                        IonLogger.GetInstance().Log(TraceModule.DeviceManagementService, TraceLevel.Verbose,
                            $"DiscoverCameraProfile failed. Last request: {context.Request}");

                    if (context.Response != null)
                        IonLogger.GetInstance().Log(TraceModule.DeviceManagementService, TraceLevel.Verbose,
                            $"DiscoverCameraProfile failed. Last response: {context.Response}");

                    if (context.Exception != null)
                        IonLogger.GetInstance().Log(TraceModule.DeviceManagementService, TraceLevel.Verbose,
                            $"DiscoverCameraProfile failed. Last exception: {context.Exception}");

                    if (context.SoapException != null)
                        IonLogger.GetInstance().Log(TraceModule.DeviceManagementService, TraceLevel.Verbose,
                            $"DiscoverCameraProfile failed. Last soap exception: {context.SoapException}");
                }

                // Maps the discovery error to a specific cloud message. Some cases echo host back
                // as a parameter so the cloud can show which address failed.
                switch (de.DeviceInformation.DiscoveryError)
                {
                    case DeviceCapabilityError.DestinationHostNotReachable:
                        cmdMessage.Add(new DiscoverCameraProfilesV1DestinationHostNotReachableMessage
                        {
                            MessageParameters = new DiscoverCameraProfilesV1DestinationHostNotReachableMessageParams
                            {
                                Host = host
                            }
                        });
                        break;
                    // For a DNS failure, host is reported as the DNS name because the caller
                    // supplied a name that could not be resolved.
                    case DeviceCapabilityError.DnsResolutionFailed:
                        cmdMessage.Add(new DiscoverCameraProfilesV1DnsResolutionFailedMessage
                        {
                            MessageParameters = new DiscoverCameraProfilesV1DnsResolutionFailedMessageParams
                            {
                                DnsName = host
                            }
                        });
                        break;
                    case DeviceCapabilityError.HttpAuthenticationFailed:
                        cmdMessage.Add(new DiscoverCameraProfilesV1HttpAuthenticationFailedMessage());
                        break;
                    
                    // The encoder and transport cases carry no parameters; they only tell the
                    // cloud why the profiles were unusable.
                    case DeviceCapabilityError.NoProfileWithCompatibleEncoderFound:
                        cmdMessage.Add(new DiscoverCameraProfilesV1NoProfileWithCompatibleEncoderFoundMessage());
                        break;
                    case DeviceCapabilityError.NoProfileWithCompatibleTransportFound:
                        cmdMessage.Add(new DiscoverCameraProfilesV1NoProfileWithCompatibleTransportFoundMessage());
                        break;
                    case DeviceCapabilityError.OnvifCapabilityDiscoveryFailed:
                        // The null-conditional chain lets this message carry null Request and
                        // Response when there is no call context, instead of throwing inside the
                        // catch block.
                        cmdMessage.Add(new DiscoverCameraProfilesV1OnvifCapabilityDiscoveryFailedMessage
                        {
                            MessageParameters = new DiscoverCameraProfilesV1OnvifCapabilityDiscoveryFailedMessageParams
                            {
                                Request = de?.DeviceInformation?.CallContext?.Request,
                                Response = de?.DeviceInformation?.CallContext?.Response
                            }
                        });
                        break;
                    // Any error value not listed above falls back to the generic unknown-error
                    // message.
                    default:
                        cmdMessage.Add(new DiscoverCameraProfilesV1UnknownErrorMessage());
                        break;
                }
            }
            catch (VideoServerException vsPipelineEx)
            {
                // Both branches add the same unknown-error message; only exceptions other than
                // VideoServerFailedException are logged at error level.
                if (vsPipelineEx is VideoServerFailedException)
                {
                    cmdMessage.Add(new DiscoverCameraProfilesV1UnknownErrorMessage());
                }
                else
                {
                    cmdMessage.Add(new DiscoverCameraProfilesV1UnknownErrorMessage());

                    ms_Logger.Log(TraceModule.CloudService, TraceLevel.Error,
                        "OnDiscoverCameraProfilesCommand Unhandled VideoServerException" + vsPipelineEx);
                }
            }
            catch (Exception e)
            {
                // The catch-all keeps an unexpected exception from escaping the command handler
                // and reports it as an unknown error.
                cmdMessage.Add(new DiscoverCameraProfilesV1UnknownErrorMessage());

                ms_Logger.Log(TraceModule.CloudService, TraceLevel.Error,
                    "OnDiscoverCameraProfilesCommand Unexpected Exception Error" + e);
            }

            return streamProfiles;
        }

        /// <summary>
        /// Starts from a failed response that echoes the caller's DeviceId. Both are replaced only
        /// if discovery adds no messages.
        /// </summary>
        private DiscoverCameraProfilesV2Response OnDiscoverCameraProfiles2Command(
            DiscoverCameraProfilesV2CommandPayload payload)
        {
            var response = new DiscoverCameraProfilesV2Response()
            {
                IsSuccess = false,
                Payload = new DiscoverCameraProfilesV2ResponsePayload()
                {
                    DeviceId = payload.DeviceId
                }
            };
            
            // This list is filled by the helper, so an empty list after the call means success.
            var cmdMessages = new List<IContextMessage>();

            var profiles = InternalDiscoverCameraProfiles(payload.Host, payload.Port, payload.Username, payload.Password,
                payload.Secured, cmdMessages, out var deviceId);

            // For example, if authentication fails, the list holds one HttpAuthenticationFailed
            // message: IsSuccess stays false, DeviceId stays as the payload sent it, and
            // DiscoveredProfiles is never set.
            if (cmdMessages.Count > 0)
            {
                response.Messages = cmdMessages;
            }
            else
            {
                response.Payload.DiscoveredProfiles = profiles;
                // On success, the device id reported by the camera replaces the one from the
                // payload.
                response.Payload.DeviceId = deviceId;
                
                response.IsSuccess = true;
                // The V2 command reuses the V1 success message type.
                response.Messages = new List<IContextMessage>
                {
                    new DiscoverCameraProfilesV1SuccessMessage()
                };
            }

            return response;
        }
    }
}
