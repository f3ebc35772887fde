/*
 * Provides English detail sentences for SOAP faults as static strings. When one is passed as a
 * SoapException detail, ToString writes it XML-escaped as a soapenv:Text inside soapenv:Detail,
 * and the exception message carries the same text. Most field names equal SoapErrorSubSubCode
 * member names, which pairs each sentence with a code of the same name.
 */
namespace Ion.Soap.Common
{
    /// <summary>
    /// These are static readonly fields, not const, so they are read at run time. Callers see
    /// changed text without recompiling, but the fields cannot serve as case labels or attribute
    /// arguments.
    /// </summary>
    public class SoapFaultDetail
    {
        /// <summary>
        /// ActionFailed, SenderNotAuthorized and ProfileExists share their names with
        /// SoapFaultReason fields, which hold the short reason for the same fault. ActionFailed and
        /// SenderNotAuthorized match no SoapErrorSubSubCode member, so no sub-subcode carries their
        /// names.
        /// </summary>
        public static readonly string ActionFailed = "The requested SOAP action failed.";
        public static readonly string SenderNotAuthorized = "The action requested requires authorization and the sender is not authorized.";
        /// <summary>
        /// From here to the end, every field is named after a SoapErrorSubSubCode member and
        /// follows the enum's order, and InvalidPresetName is the only member without a sentence.
        /// Example: subcode InvalidArgVal with sub-subcode NoProfile and this class's NoProfile as
        /// detail makes ToString write ter:NoProfile in the inner Subcode and this sentence in
        /// Detail.
        /// </summary>
        public static readonly string InvalidTimeZone = "An invalid time zone was specified.";
        public static readonly string InvalidDateTime = "An invalid date or time was specified.";
        public static readonly string NoImagingForSource = "The requested VideoSource does not support imaging settings.";
        /// <summary>
        /// Words such as ProfileToken here and in ProfileExists are literal text. ToString only
        /// escapes the string, so nothing replaces them with a real token.
        /// </summary>
        public static readonly string NoProfile = "The requested profile token ProfileToken does not exist.";
        public static readonly string NoConfig = "The requested configuration indicated by the ConfigurationToken does not exist.";
        public static readonly string InvalidStreamSetup = "Specification of StreamType or Transport part in StreamSetup is not supported.";
        public static readonly string NoPTZProfile = "The requested profile token does not reference a PTZ configuration.";
        public static readonly string PTZNotSupported = "PTZ is not supported.";
        public static readonly string TooManyPresets = "Maximum number of Presets reached.";
        public static readonly string ProfileExists = "A profile with the token ProfileToken already exists.";
        public static readonly string UsernameClash = "Username already exists.";
        public static readonly string UsernameMissing = "Username not recognized.";
        public static readonly string PortAlreadyInUse = "The selected port is already in use.";
        public static readonly string ServiceNotSupported = "The supplied network service is not supported.";
        public static readonly string ConfigModify = "The configuration parameters are not possible to set.";
        public static readonly string ActionNotSupported = "The device does not support audio.";
        public static readonly string NoEntity = "No such PTZNode on the device.";
        public static readonly string RelayToken = "Unknown relay token reference.";
        public static readonly string NoSource = "The requested VideoSource does not exist.";
        public static readonly string SettingsInvalid = "The requested settings are incorrect.";
        public static readonly string ScopeOverwrite = "Scope parameter overwrites fixed device scope setting, command rejected.";
        public static readonly string ModeError = "Monostable delay time not valid.";
        /// <summary>
        /// The five fields from here through ResourceUnknownFault, and
        /// InvalidMessageContentExpressionFault at the end, keep the Fault suffix of their enum
        /// members. Dropping the suffix on one side breaks the name match.
        /// </summary>
        public static readonly string InvalidFilterFault = "The Subscribe message contained a filter that was not understood or supported by the NotificationProducer.";
        public static readonly string TopicExpressionDialectUnknownFault = "The Subscribe message contained a TopicExpression filter having a dialect that was not understood or supported by the NotificationProducer.";
        public static readonly string InvalidTopicExpressionFault = "The Subscribe message contained a TopicExpression filter where the contents of the filter did not match the dialect specified.";
        public static readonly string TopicNotSupportedFault = "The Subscribe message contained a TopicExpression filter that referenced a topic that was not supported by the NotificationProducer.";
        /// <summary>
        /// This sentence contains square brackets, which pass through SecurityElement.Escape
        /// unchanged because only &lt;, &gt;, &amp;, quotes and apostrophes are replaced.
        /// </summary>
        public static readonly string ResourceUnknownFault = "The SubscriptionManager is acting as a WS-Resource, and the resource identified in the message is not known to the Web service. This fault is specified by the WS-Resource [WS-Resource] specification.";
        public static readonly string SystemlogUnavailable = "There is no system log information available.";
        public static readonly string AccesslogUnavailable = "There is no access log information available.";
        public static readonly string InvalidHostname = "The requested hostname cannot be accepted by the device.";
        public static readonly string ConfigurationConflict = "Other configurations of the media profile are dependant on the VideoEncoderConfiguration and removing it would cause a conflicting media profile.";
        public static readonly string MaxNVTProfiles = "The maximum number of supported profiles supported by the device has been reached.";
        public static readonly string NoToken = "The requested preset token does not exist.";
        public static readonly string InvalidTranslation = "The requested translation is out of bounds.";
        public static readonly string InvalidPosition = "The requested position is out of bounds.";
        public static readonly string NoSuchService = "The requested WSDL service category is not supported by the device.";
        public static readonly string InvalidIPv4Address = "The suggested IPv4 address is invalid.";
        public static readonly string DeletionOfFixedProfile = "The fixed Profile cannot be deleted";
        public static readonly string NoScope = "Trying to Remove scope which does not exist.";
        public static readonly string FixedScope = "Trying to Remove fixed scope parameter, command rejected.";
        public static readonly string IncompleteConfiguration = "The specified media profile does not contain either a reference to a video encoder a video source configuration, to a audio source or to audio encoder configuration or a reference to a metadata configuration";
        public static readonly string OptionalActionNotSupported = "This method is not implemented by the device.";
        public static readonly string MaxOSDs = "The maximum number of supported OSDs by the specific VideoSourceConfiguration has been reached";
        public static readonly string NoRecording = "The RecordingToken does not reference an existing recording";
        public static readonly string BadConfiguration = "The configuration is invalid";
        public static readonly string NoRecordingJob = "The JobToken does not reference an existing job";
        public static readonly string MaxRecordingJobs = "The maximum number of recording jobs that the device can handle has been reached";
        public static readonly string NoTrack = "The TrackToken does not reference an existing track of the recording";
        public static readonly string InvalidToken = "The recording token is not valid";
        public static readonly string ResourceProblem = "Identifies the search session created by this request";
        public static readonly string InvalidDot11 = "IEEE 802.11 configuration is not supported";
        public static readonly string InvalidNetworkInterface = "The supplied network interface token does not exist";
        public static readonly string NotDot11 = "The interface is not an IEEE 802.11 interface";
        public static readonly string NotConnectedDot11 = "IEEE 802.11 network is not connected";
        public static readonly string BadMode = "The Mode is invalid";
        /// <summary>
        /// This field mirrors the last SoapErrorSubSubCode member before InvalidPresetName. A new
        /// enum member has no sentence until a field with its name is added here.
        /// </summary>
        public static readonly string InvalidMessageContentExpressionFault = "The Subscribe message contained a MessageContent filter that did not represent a valid boolean expression";
    }
}
