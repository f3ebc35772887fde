/*
 * Declares the ONVIF schema enumerations used by the data classes in this namespace. None of the
 * members has an XmlEnum attribute, so XmlSerializer writes and reads each member's identifier as
 * the exact element text. Renaming or recasing a member therefore changes the wire format, and
 * reading text that matches no member throws. A property of one of these types with no matching
 * Specified flag is always written. When it is unset it holds the zero-valued member, which is the
 * first one listed.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum ImageStabilizationMode
    {
        OFF,
        ON,
        AUTO,
        /// <summary>
        /// Extended here, as in several enums below, is an ordinary member and is written as the
        /// text Extended; it carries no further data.
        /// </summary>
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum IrCutFilterMode
    {
        /// <summary>
        /// ON is listed first, so an unset IrCutFilterMode is ON, not OFF.
        /// </summary>
        ON,
        OFF,
        AUTO
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum MoveStatus
    {
        /// <summary>
        /// IDLE is listed first, so FocusStatus20.MoveStatus, which has no Specified flag, is
        /// written as IDLE when it was never set.
        /// </summary>
        IDLE,
        MOVING,
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum Mpeg4Profile
    {
        SP,
        ASP
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum NetworkHostType
    {
        IPv4,
        IPv6,
        DNS
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum NetworkProtocolType
    {
        HTTP,
        HTTPS,
        RTSP
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum OSDType
    {
        Text,
        Image,
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum PTZPresetTourDirection
    {
        Forward,
        Backward,
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum PTZPresetTourOperation
    {
        Start,
        Stop,
        Pause,
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum PTZPresetTourState
    {
        Idle,
        Touring,
        Paused,
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum PropertyOperation
    {
        Initialized,
        Deleted,
        Changed
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum RecordingStatus
    {
        Initiated,
        Recording,
        Stopped,
        Removing,
        Removed,
        Unknown
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum RelayIdleState
    {
        /// <summary>
        /// These lower-case identifiers are the wire text for this enum. Recasing them to match the
        /// other enums would break both reading and writing.
        /// </summary>
        closed,
        open
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum RelayMode
    {
        Monostable,
        Bistable
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum ReverseMode
    {
        OFF,
        ON,
        AUTO,
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum RotateMode
    {
        OFF,
        ON,
        AUTO
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum SceneOrientationMode
    {
        MANUAL,
        AUTO
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum ScopeDefinition
    {
        Fixed,
        Configurable
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum SearchState
    {
        /// <summary>
        /// Queued is the value of an unset SearchState. The three result-list classes have no
        /// Specified flag for it, so they always write it.
        /// </summary>
        Queued,
        Searching,
        Completed,
        Unknown,
        Idle
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum SetDateTimeType
    {
        Manual,
        NTP
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum TrackType
    {
        Video,
        Audio,
        Metadata,
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum UserLevel
    {
        Administrator,
        Operator,
        User,
        Anonymous,
        Extended
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum VideoEncoding
    {
        /// <summary>
        /// Only these three codecs can be represented; a reply carrying any other encoding text
        /// fails to deserialize.
        /// </summary>
        JPEG,
        MPEG4,
        H264
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum WhiteBalanceMode
    {
        AUTO,
        MANUAL
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum WideDynamicMode
    {
        OFF,
        ON
    }
}
