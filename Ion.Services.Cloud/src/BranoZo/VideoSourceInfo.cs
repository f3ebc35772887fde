/*
 * Describes one video source for the cloud, built either from a local video input or from an
 * attached external device, and produces a VideoSourceV1 model on demand. The VideoSource property
 * picks the path: a device takes precedence, otherwise the local input is used, otherwise nothing
 * is returned. Both paths share CreateVideoProfiles, which reads the enabled associative sources
 * of VideoInput through VideoProfileDictionary. External ONVIF devices also get a diagnostics
 * message, derived from their capability status by ConvertToContextMessage. Nothing is cached, so
 * each property read rebuilds its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video.SystemMediaVideoSourcesV1;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media;
using Ion.Services.Media.Common;

namespace Ion.Services.Cloud.BranoZo
{
    public class VideoSourceInfo
    {
        public string VideoSourceId { get; }

        /// <summary>
        /// Any of these may be null, and which ones are set decides the shape of VideoSource.
        /// </summary>
        public IVideoInput VideoInput { get; }
        public IVideoPlaybackInput VideoPlayback { get; }
        public IDevice Device { get; }

        public VideoSourceInfo(string videoSourceId, IVideoInput videoInput, IVideoPlaybackInput videoPlayback, IDevice device = null)
        {
            VideoSourceId = videoSourceId;
            VideoInput = videoInput;
            VideoPlayback = videoPlayback;
            Device = device;
        }

        public Dictionary<string, IVideoSource> VideoProfileDictionary
        {
            get
            {
                // Keeps only enabled sources of type Associative, keyed by SubComponentName, and
                // ToDictionary throws if two share a key. When VideoInput or its list is null, the
                // whole chain is null and an empty dictionary is returned.
                return VideoInput?.VideoSourceList?.Where(
                        vs => vs.VideoSourceType == VideoSourceType.Associative && vs.Enabled)
                    .ToDictionary(vs => vs.SubComponentName, vs => vs)?? new Dictionary<string, IVideoSource>();
            }
        }

        public VideoSourceV1 VideoSource
        {
            get
            {
                // Device is checked first, so a source with both a device and an input is reported
                // as external.
                if (Device != null)
                {
                    return GetExternalVideoSource();
                }
                if (VideoInput != null)
                {
                    return GetLocalVideoSource();
                }
                return null;
            }
        }

        /// <summary>
        /// Reached only when VideoInput is non-null, which VideoSource checks before calling.
        /// IsOnline simply mirrors Enabled here.
        /// </summary>
        private VideoSourceV1 GetLocalVideoSource()
        {
            return new VideoSourceV1
            {
                VideoSourceId = VideoSourceId,
                Enabled = VideoInput.Enabled,
                DisplayName = VideoInput.ComponentName,
                VideoProfiles = CreateVideoProfiles(),
                IsOnline = VideoInput.Enabled,
                LensDistortion = GetLensDistortion()
            };
        }

        private VideoSourceV1LensDistortion GetLensDistortion()
        {
            // Always returns an object, whose fields stay unset when no marking is found.
            VideoSourceV1LensDistortion lensDistortion = new VideoSourceV1LensDistortion();
            IVideoInputIveMarking lensMarking = VideoInput?.Base?.GetVideoInputIveMarking(string.Empty);
            if (lensMarking != null)
            {
                // A marking being present is what sets the lens type to panomorph, and the type
                // and orientation are copied from that marking.
                lensDistortion.LensType = "panomorph";
                lensDistortion.PanomorphType = lensMarking.LensRPL;
                lensDistortion.Orientation = lensMarking.DefaultOrientation;
            }

            return lensDistortion;
        }
        
        /// <summary>
        /// Profiles still come from VideoInput, so a device without an input gets an empty profile
        /// list.
        /// </summary>
        private VideoSourceV1 GetExternalVideoSource()
        {
            VideoSourceV1 videoSource = new VideoSourceV1
            {
                VideoSourceId = VideoSourceId,
                Enabled = Device.Enabled,
                DisplayName = Device.Name,
                Description = Device.Description,
                VideoProfiles = CreateVideoProfiles(),
                IsOnline = Device.IsConnected
            };

            // Only ONVIF and generic devices get a Connection, and any other device type leaves it
            // unset.
            if (Device is IOnvifDevice onvifDevice)
            {
                // The message is null when the capability status is None, which gives an empty
                // diagnostics list; otherwise the list holds that single message.
                IContextMessage message = ConvertToContextMessage(onvifDevice.CapabilityStatus, 
                    onvifDevice.DeviceCapabilityStatusLastChangeTime);
                // The HTTP port is narrowed to ushort, so only values from 0 to 65535 pass through
                // unchanged.
                videoSource.Connection = new VideoSourceV1Connection()
                {
                    OnvifCamera = new VideoSourceV1OnvifCamera()
                    {
                        IpAddress = onvifDevice.Host,
                        Port = (ushort)onvifDevice.HttpPort,
                        Username = onvifDevice.Username,
                        CameraProfile = new VideoSourceV1OnvifProfile()
                        {
                            ProfileId = onvifDevice.ProfileToken,
                            Transport = onvifDevice.Transport.ToString()
                        }
                    },
                    DiagnosticsMessages = message == null ? Enumerable.Empty<IContextMessage>() : new List<IContextMessage>{message}
                };
            }
            else if (Device is IGenericDevice genericDevice)
            {
                // RTSP cameras report only a user name and the primary streaming path as the URL,
                // and no diagnostics are attached.
                videoSource.Connection = new VideoSourceV1Connection()
                {
                    RtspCamera = new VideoSourceV1RtspCamera()
                    {
                        Username = genericDevice.Username,
                        Url = genericDevice.PrimaryStreamingQueryPath
                    }
                };
            }

            return videoSource;
        }
        
        /// <summary>
        /// None yields null. Each listed error maps to its matching message type, and any other
        /// value falls to the unknown-error message. Every non-null message is stamped with the
        /// given timestamp, which the caller supplies from the device's last capability-status
        /// change time.
        /// </summary>
        private IContextMessage ConvertToContextMessage(DeviceCapabilityError error, DateTime timestamp)
        {
            if (error == DeviceCapabilityError.None)
            {
                return null;
            }
            IContextMessage message = null;
            switch (error)
            {
                case DeviceCapabilityError.DnsResolutionFailed:
                    message = new VideoSourcesV1DnsResolutionFailedMessage();
                    break;
                case DeviceCapabilityError.DestinationHostNotReachable:
                    message = new VideoSourcesV1DestinationHostNotReachableMessage();
                    break;
                case DeviceCapabilityError.HttpAuthenticationFailed:
                    message = new VideoSourcesV1HttpAuthenticationFailedMessage();
                    break;
                case DeviceCapabilityError.HttpDigestAuthenticationAlgorithmNotSupported:
                    message = new VideoSourcesV1HttpDigestAuthenticationAlgorithmNotSupportedMessage();
                    break;
                case DeviceCapabilityError.OnvifCapabilityDiscoveryFailed:
                    message = new VideoSourcesV1OnvifCapabilityDiscoveryFailedMessage();
                    break;
                case DeviceCapabilityError.NoProfileWithCompatibleEncoderFound:
                    message = new VideoSourcesV1NoProfileWithCompatibleEncoderFoundMessage();
                    break;
                case DeviceCapabilityError.NoProfileWithCompatibleTransportFound:
                    message = new VideoSourcesV1NoProfileWithCompatibleTransportFoundMessage();
                    break;
                case DeviceCapabilityError.HttpAuthenticationProtocolNotSupported:
                    message = new VideoSourcesV1HttpAuthenticationProtocolNotSupportedMessage();
                    break;
                case DeviceCapabilityError.RtspAuthenticationFailed:
                    message = new VideoSourcesV1RtspAuthenticationFailedMessage();
                    break;
                case DeviceCapabilityError.RtspDigestAuthenticationNotSupported:
                    message = new VideoSourcesV1RtspDigestAuthenticationNotSupportedMessage();
                    break;
                case DeviceCapabilityError.RtspDigestAuthenticationAlgorithmNotSupported:
                    message = new VideoSourcesV1RtspDigestAuthenticationAlgorithmNotSupportedMessage();
                    break;
                case DeviceCapabilityError.RtspNegotiationFailed:
                    message = new VideoSourcesV1RtspNegotiationFailedMessage();
                    break;
                case DeviceCapabilityError.StreamingSpsPpsDataMissing:
                    message = new VideoSourcesV1StreamingSpsPpsDataMissingMessage();
                    break;
                case DeviceCapabilityError.StreamingInvalidEncodingFormat:
                    message = new VideoSourcesV1StreamingInvalidEncodingFormatMessage();
                    break;
                case DeviceCapabilityError.StreamingFrameSizeTooLarge:
                    message = new VideoSourcesV1StreamingFrameSizeTooLargeMessage();
                    break;
                default:
                    message = new VideoSourcesV1UnknownErrorMessage();
                    break;
            }
            // Every branch, including default, assigns message, so it is non-null here.
            message.Timestamp = timestamp;
            return message;
        }
        
        /// <summary>
        /// Builds one profile per dictionary entry, with ProfileId set to the sub-component name.
        /// Width and height start at 0, are filled by GetNumericResolution from the resolution and
        /// the standard of the referenced input, and are then cast to int. EncoderType is the enum
        /// name of VideoSourceType, which the dictionary filter fixes to "Associative".
        /// </summary>
        private List<VideoSourceV1VideoProfile> CreateVideoProfiles()
        {
            return VideoProfileDictionary.Select(vp =>
            {
                IVideoSource vs = vp.Value;
                string var = vp.Key;
                uint width = 0;
                uint height = 0;
                VideoHelper.GetNumericResolution(vs.Resolution, vs.Base.ReferencedVideoInput().Standard,
                    ref width, ref height);
                return new VideoSourceV1VideoProfile
                {
                    ProfileId = var,
                    ProfileDisplayName = vs.CustomName,
                    EncoderType = vs.VideoSourceType.ToString(),
                    Resolution = new VideoSourceV1Resolution
                    {
                        Width = (int)width,
                        Height = (int)height
                    },
                    Bitrate = vs.BitRate,
                    Framerate = (int)vs.FrameRate
                };
            }).ToList();
        }
    }
}
