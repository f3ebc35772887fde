using System;
using System.Collections.Generic;
using System.Text;
using Ion.Cloud.Client.Interfaces;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Onvif
{
    // NOTE: "Message" in this context refers to general, informational messages that
    // can be exchanged with the endpoint at any time and that don't fit into either the
    // Commands or Events categories.

    public class DiscoverCameraProfilesV1SuccessMessage : IContextMessage
    {
        /// <summary>
        /// The message code, timestamp and parameters are the only parts of this text, so two
        /// messages of the same kind differ here only by their timestamp.
        /// </summary>
        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
        // Standard message fields

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// The leading "Info" marks this as an informational outcome, and the code is fixed for the
        /// type because its setter is private.
        /// </summary>
        public string MessageCode { get; private set; } = "Info.system.onvif.discoverCameraProfiles.v1.messages.success";
        /// <summary>
        /// Each message type carries its own empty parameters type, so a type check on the
        /// parameters still tells the outcome apart.
        /// </summary>
        public IContextMessageParameters MessageParameters { get; set; } = new DiscoverCameraProfilesV1SuccessMessageParams();
    }

    /// <summary>
    /// This inherits its behaviour from the base type and adds no fields, so its only role is to
    /// give the success message a distinct type.
    /// </summary>
    public class DiscoverCameraProfilesV1SuccessMessageParams : EmptyMessageParameters
    {
        // No additional fields
    }

    // Shared data types

    /// <summary>
    /// Represents a profile on a video-capable, ONVIF-enabled device.
    /// </summary>
    public sealed class DiscoverCameraProfilesV1Profile
    {
        /// <summary>
        /// The id of the video source for this profile (e.g. "1", "2", ...)
        /// </summary>
        public string VideoSourceId { get; set; }

        /// <summary>
        /// The human-readable, diplay name of the profile (e.g. "Channel 1", "HD", ...)
        /// </summary>
        public string ProfileDisplayName { get; set; } = string.Empty;

        /// <summary>
        /// The id of the profile on the video source (e.g. "Profile_1", "profile-1", ...)
        /// (used to start and stop video capture)
        /// </summary>
        public string ProfileId { get; set; }

        /// <summary>
        /// The video and/or audio encoding of the profile.
        /// (for info only, not required for video capture)
        /// </summary>
        public string Encoding { get; set; } = string.Empty;

        /// <summary>
        /// The max resolution of video captured by this profile.
        /// (for info only, not required for video capture)
        /// </summary>
        public VideoSourceV1Resolution Resolution { get; set; } = new VideoSourceV1Resolution();

        /// <summary>
        /// The max framerate of video captured by this profile, in Hz.
        /// (for info only, not required for video capture)
        /// </summary>
        public double Framerate { get; set; }

        /// <summary>
        /// The max bitrate of video captured by this profile, in Mb/s.
        /// (for info only, not required for video capture)
        /// </summary>
        public double Bitrate { get; set; }

        /// <summary>
        /// The possible transports supported by this profile for video streaming.
        /// (for info only, not required for video capture)
        /// </summary>
        public List<string> Transport { get; set; } = new List<string>();
    }


    /// <summary>
    /// This reports a failure with no known cause; like the other failures below, its code starts
    /// with "Error".
    /// </summary>
    public class DiscoverCameraProfilesV1UnknownErrorMessage : IContextMessage
    {
        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
        // Standard message fields

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.onvif.discoverCameraProfiles.v1.messages.unknownError";
        public IContextMessageParameters MessageParameters { get; set; } = new DiscoverCameraProfilesV1UnknownErrorMessageParams();
    }

    public class DiscoverCameraProfilesV1UnknownErrorMessageParams : EmptyMessageParameters
    {
        // No additional fields
    }

    /// <summary>
    /// Like every error in this group, its code starts with "Error".
    /// </summary>
    public class DiscoverCameraProfilesV1UnsupportedAuthenticationProtocolMessage : IContextMessage
    {
        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
        // Standard message fields

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// Senders and receivers must agree on this string exactly; renaming the class leaves the
        /// code on the wire unchanged.
        /// </summary>
        public string MessageCode { get; private set; } = "Error.system.onvif.discoverCameraProfiles.v1.messages.unsupportedAuthenticationProtocol";
        public IContextMessageParameters MessageParameters { get; set; } = new DiscoverCameraProfilesV1UnsupportedAuthenticationProtocolMessageParams();
    }

    /// <summary>
    /// This carries no fields, so the message does not say which authentication protocol was
    /// rejected.
    /// </summary>
    public class DiscoverCameraProfilesV1UnsupportedAuthenticationProtocolMessageParams : EmptyMessageParameters
    {
        // No additional fields
    }

    // Discovery failures, one per DeviceCapabilityError the device reports.

    public class DiscoverCameraProfilesV1DestinationHostNotReachableMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.onvif.discoverCameraProfiles.v1.messages.destinationHostNotReachable";
        public IContextMessageParameters MessageParameters { get; set; } = new DiscoverCameraProfilesV1DestinationHostNotReachableMessageParams();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    public class DiscoverCameraProfilesV1DestinationHostNotReachableMessageParams : IContextMessageParameters
    {
        public string Host { get; set; }

        public override string ToString() => $"( Host: {Host} )";
    }

    public class DiscoverCameraProfilesV1DnsResolutionFailedMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.onvif.discoverCameraProfiles.v1.messages.dnsResolutionFailed";
        public IContextMessageParameters MessageParameters { get; set; } = new DiscoverCameraProfilesV1DnsResolutionFailedMessageParams();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    public class DiscoverCameraProfilesV1DnsResolutionFailedMessageParams : IContextMessageParameters
    {
        public string DnsName { get; set; }

        public override string ToString() => $"( DnsName: {DnsName} )";
    }

    public class DiscoverCameraProfilesV1HttpAuthenticationFailedMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.onvif.discoverCameraProfiles.v1.messages.httpAuthenticationFailed";
        public IContextMessageParameters MessageParameters { get; set; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    public class DiscoverCameraProfilesV1NoProfileWithCompatibleEncoderFoundMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.onvif.discoverCameraProfiles.v1.messages.noProfileWithCompatibleEncoderFound";
        public IContextMessageParameters MessageParameters { get; set; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    public class DiscoverCameraProfilesV1NoProfileWithCompatibleTransportFoundMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.onvif.discoverCameraProfiles.v1.messages.noProfileWithCompatibleTransportFound";
        public IContextMessageParameters MessageParameters { get; set; } = new EmptyMessageParameters();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    public class DiscoverCameraProfilesV1OnvifCapabilityDiscoveryFailedMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.onvif.discoverCameraProfiles.v1.messages.onvifCapabilityDiscoveryFailed";
        public IContextMessageParameters MessageParameters { get; set; } = new DiscoverCameraProfilesV1OnvifCapabilityDiscoveryFailedMessageParams();

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }

    public class DiscoverCameraProfilesV1OnvifCapabilityDiscoveryFailedMessageParams : IContextMessageParameters
    {
        public string Request { get; set; }
        public string Response { get; set; }

        public override string ToString() => $"( Request: {Request}, Response: {Response} )";
    }
}
