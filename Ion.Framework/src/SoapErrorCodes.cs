/*
 * Defines SOAP fault enums: the top-level code, common subcodes, sub-subcodes and a
 * discovery-specific subcode. In each enum the first member is 0 and the rest follow
 * consecutively.
 */
using System;

namespace Ion.Framework
{
    /// <summary>
    /// This aggregates a list of possible error code and sub-codes from all available soap services
    /// This should ALWAYS be in sync with other service implementations of SoapErrorCodes
    /// https://www.onvif.org/specs/core/ONVIF-Core-Specification.pdf
    /// Appendix B - Onvif Fault Code
    /// </summary>
    public enum SoapErrorCode
    {
        /// <summary>
        /// Receiver is 0 and Sender is 1, so a default-initialized value means Receiver.
        /// </summary>
        Receiver = 0,
        Sender,
    } 

    #region Common Error Sub-Codes and Sub-Subcodes
    /// <summary>
    /// Values are implicit and follow declaration order, so inserting a member in the middle
    /// renumbers every later one; anything that stores or sends the numeric value depends on this
    /// order.
    /// </summary>
    public enum SoapErrorSubSubCode
    {
        Unknown = 0,
        InvalidTimeZone,
        InvalidDateTime,
        NoImagingForSource,
        NoProfile,
        NoConfig,
        InvalidStreamSetup,
        NoPTZProfile,
        PTZNotSupported,
        TooManyPresets,
        ProfileExists,
        UsernameClash,
        UsernameMissing,
        PortAlreadyInUse,
        ServiceNotSupported,
        ConfigModify,
        /// <summary>
        /// ActionNotSupported is 16 here but 3 in SoapErrorSubCode; the two enums are distinct
        /// types, and their numeric values are not interchangeable.
        /// </summary>
        ActionNotSupported,
        NoEntity,
        RelayToken,
        NoSource,
        SettingsInvalid,
        ScopeOverwrite,
        ModeError,
        InvalidFilterFault,
        TopicExpressionDialectUnknownFault,
        InvalidTopicExpressionFault,
        TopicNotSupportedFault,
        ResourceUnknownFault,
        SystemlogUnavailable,
        AccesslogUnavailable,
        InvalidHostname,
        ConfigurationConflict,
        MaxNVTProfiles,
        NoToken,
        InvalidTranslation,
        InvalidPosition,
        NoSuchService,
        InvalidIPv4Address,
        DeletionOfFixedProfile,
        NoScope,
        FixedScope,
        IncompleteConfiguration,
        OptionalActionNotSupported,
        MaxOSDs,
        NoRecording,
        BadConfiguration,
        NoRecordingJob,
        MaxRecordingJobs,
        NoTrack,
        InvalidToken,
        ResourceProblem,
        InvalidDot11,
        InvalidNetworkInterface,
        NotDot11,
        NotConnectedDot11,
        BadMode,
        InvalidMessageContentExpressionFault
    }

    public enum SoapErrorSubCode
    {
        /// <summary>
        /// Unknown is 0, so an unset field of this type reads as Unknown.
        /// </summary>
        Unknown = 0,
        InvalidArgVal,
        InvalidArgs,
        ActionNotSupported,
        Action,
        NotAuthorized,
        UnknownAction,
        OperationProhibited
    }

    /// <summary>
    /// Kept apart from SoapErrorSubCode, so its values overlap those numerically.
    /// </summary>
    public enum SoapDiscoveryErrorSubCode
    {
        Unknown = 0,
        MatchingRuleNotSupported
    }
    #endregion
}
