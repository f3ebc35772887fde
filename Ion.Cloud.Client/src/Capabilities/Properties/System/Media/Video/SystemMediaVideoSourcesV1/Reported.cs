/*
 * Defines ten fixed error message types for video sources, plus plain data types describing RTSP
 * and ONVIF cameras. Each message type implements IContextMessage the same way: a UTC creation
 * time, a message code fixed per class and its own EmptyMessageParameters instance. The classes
 * therefore differ only in their code string, and ToString joins all three values into one line.
 * The camera types hold strings that default to empty rather than null, and the ONVIF camera
 * starts with a non-null nested profile.
 */
using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Video.SystemMediaVideoSourcesV1
{
    /// <summary>
    /// First of the ten message classes. The notes on its members hold for all of them, since each
    /// repeats these members with only the code string changed.
    /// </summary>
    public class VideoSourcesV1NoProfileWithCompatibleEncoderFoundMessage : IContextMessage
    {
        /// <summary>
        /// Stamped with the UTC time at construction; the public setter lets callers overwrite it.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// The private setter stops outside code from changing the code. Here the code says that no
        /// profile had a compatible encoder.
        /// </summary>
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.noProfileWithCompatibleEncoderFound";
        /// <summary>
        /// Get-only and set at construction, so every instance carries its own
        /// EmptyMessageParameters object and the value is never null.
        /// </summary>
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        /// <summary>
        /// Produces "Message: &lt;code&gt;, &lt;timestamp&gt;, &lt;parameters&gt;". The timestamp
        /// is formatted by the current culture and the parameters by their own ToString.
        /// </summary>
        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Same shape as the class above, for the case where no profile had a compatible transport.
        /// </summary>
        public class VideoSourcesV1NoProfileWithCompatibleTransportFoundMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.noProfileWithCompatibleTransportFound";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the code for a failed RTSP authentication.
        /// </summary>
        public class VideoSourcesV1RtspAuthenticationFailedMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.rtspAuthenticationFailed";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the code for RTSP digest authentication not being supported.
        /// </summary>
        public class VideoSourcesV1RtspDigestAuthenticationNotSupportedMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.rtspDigestAuthenticationNotSupported";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the code for an unsupported RTSP authentication protocol.
        /// </summary>
        public class VideoSourcesV1RtspAuthenticationProtocolNotSupportedMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.rtspAuthenticationProtocolNotSupported";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the code for an unsupported RTSP digest authentication algorithm.
        /// </summary>
        public class VideoSourcesV1RtspDigestAuthenticationAlgorithmNotSupportedMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.rtspDigestAuthenticationAlgorithmNotSupported";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the code for a failed RTSP negotiation.
        /// </summary>
        public class VideoSourcesV1RtspNegotiationFailedMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.rtspNegotiationFailed";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the code for a streamed frame whose size was too large.
        /// </summary>
        public class VideoSourcesV1StreamingFrameSizeTooLargeMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.streamingFrameSizeTooLarge";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the code for an invalid encoding format while streaming.
        /// </summary>
        public class VideoSourcesV1StreamingInvalidEncodingFormatMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.streamingInvalidEncodingFormat";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the code for SPS/PPS data missing while streaming.
        /// </summary>
        public class VideoSourcesV1StreamingSpsPpsDataMissingMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.streamingSpsPpsDataMissing";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
        /// <summary>
        /// Carries the unknownError code, for failures not covered by the codes above.
        /// </summary>
        public class VideoSourcesV1UnknownErrorMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.unknownError";
        public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    /// <summary>
    /// An RTSP camera described by a user name and a URL, both empty by default rather than null.
    /// </summary>
    public sealed class VideoSourceV1RtspCamera
    {
        public string Username { get; set; } = string.Empty;

        public string Url { get; set; } = string.Empty;
    }

    /// <summary>
    /// An ONVIF camera located by IP address and port, with a user name and the chosen profile.
    /// </summary>
    public sealed class VideoSourceV1OnvifCamera
    {
        public string IpAddress { get; set; } = string.Empty;

        /// <summary>
        /// ushort limits the port to 0–65535; it stays 0 until set.
        /// </summary>
        public ushort Port { get; set; }

        /// <summary>
        /// Starts as a new empty profile, so callers can read ProfileId and Transport without a
        /// null check.
        /// </summary>
        public VideoSourceV1OnvifProfile CameraProfile { get; set; } = new VideoSourceV1OnvifProfile();

        public string Username { get; set; } = string.Empty;
    }

    /// <summary>
    /// A profile id and a transport kept as plain strings, both empty until set.
    /// </summary>
    public sealed class VideoSourceV1OnvifProfile
    {
        public string ProfileId { get; set; } = string.Empty;

        public string Transport { get; set; } = string.Empty;
    }
}
