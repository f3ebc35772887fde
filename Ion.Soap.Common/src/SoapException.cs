/*
 * Models a SOAP 1.2 fault as an exception and renders it as a soapenv:Fault XML fragment. The
 * enums supply the code, an ONVIF subcode and sub-subcode, or a discovery subcode. Their member
 * names are written verbatim into the fault, and SoapHelper.ReadSoapException maps them back by
 * name. Each constructor fills a different subset of the fields and always passes the detail as
 * the base message. ToString picks the ONVIF or the discovery branch from whichever subcode is
 * set.
 */
using System;
using System.Text;

namespace Ion.Soap.Common
{
    /// <summary>
    /// Values are written as soapenv:Receiver, soapenv:Sender or soapenv:OK. Parsing maps a fault
    /// code's local name back by exact member name, and an unmatched name ends up as Receiver, the
    /// zero value.
    /// </summary>
    public enum SoapErrorCode
    {
        Receiver,
        Sender,
        // Members other parts name.
        OK = 2,
    }

    /// <summary>
    /// Unknown (0) means no subcode. In that case ToString omits the ONVIF Subcode element together
    /// with its sub-subcode and tries the discovery subcode instead.
    /// </summary>
    public enum SoapErrorSubCode
    {
        Unknown = 0,
        InvalidArgVal,
        InvalidArgs,
        ActionNotSupported,
        Action,
        NotAuthorized,
        UnknownAction,
        OperationProhibited,
        // Members other parts name.
        TlsNegoFailure = 8,
    }

    /// <summary>
    /// A sub-subcode is written, nested inside the ONVIF subcode, only when both it and the subcode
    /// are not Unknown. A sub-subcode paired with an Unknown subcode is never rendered.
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
        InvalidMessageContentExpressionFault,
        // Members other parts name.
        InvalidPresetName,
    }

    /// <summary>
    /// Only the discovery constructor sets this. It is rendered with the d: prefix when the ONVIF
    /// subcode is Unknown.
    /// </summary>
    public enum SoapDiscoveryErrorSubCode
    {
        Unknown = 0,
        MatchingRuleNotSupported
    }

    /// <summary>
    /// Fields a constructor does not set keep their initializers: enum fields are 0, strings are
    /// empty and the prefix is ter:. ToString skips Unknown subcodes and empty detail text.
    /// </summary>
    [Serializable]
    public class SoapException : Exception
    {
        private readonly SoapErrorCode m_Code;
        private readonly SoapErrorSubCode m_Subcode;
        private readonly SoapErrorSubSubCode m_SubSubcode;
        private readonly SoapDiscoveryErrorSubCode m_DiscoverySubcode;
        private readonly Exception m_Exception;
        private readonly string m_Reason = string.Empty;
        private readonly string m_Detail = string.Empty;
        private readonly string m_DiscoveryDetail = string.Empty;
        private readonly string m_Caller = string.Empty;
        /// <summary>
        /// This prefix goes before subcode and sub-subcode values. It is ter: unless the discovery
        /// constructor switches it to d:, which gives values such as d:MatchingRuleNotSupported.
        /// </summary>
        private string m_FaultNamespace = @"ter:";

        public SoapException(SoapErrorCode code,
            SoapErrorSubCode subcode,
            SoapErrorSubSubCode subsubcode,
            string detail)
            : base(detail)
        {
            m_Code = code;
            m_Subcode = subcode;
            m_SubSubcode = subsubcode;
            m_Detail = detail;
        }

        public SoapException(SoapErrorCode code,
            SoapErrorSubCode subcode,
            SoapErrorSubSubCode subsubcode,
            string reason, string detail)
            : base(detail)
        {
            m_Code = code;
            m_Subcode = subcode;
            m_SubSubcode = subsubcode;
            m_Reason = reason;
            m_Detail = detail;
        }

        public SoapException(SoapErrorCode code, SoapErrorSubCode subcode, string reason,
            string detail)
            : base(detail)
        {
            m_Code = code;
            m_Subcode = subcode;
            m_Reason = reason;
            m_Detail = detail;
        }

        /// <summary>
        /// The detail is stored as the discovery detail, not m_Detail, so ToString writes it as raw
        /// XML. This lets SoapDiscoveryFaultDetail.SupportedMatchingRules keep its d: element
        /// intact.
        /// </summary>
        public SoapException(SoapErrorCode code,
            SoapDiscoveryErrorSubCode subcode,
            string reason,
            string detail)
            : base(detail)
        {
            m_Code = code;
            m_DiscoverySubcode = subcode;
            m_Reason = reason;
            m_DiscoveryDetail = detail;

            m_FaultNamespace = @"d:";
        }

        public SoapException(string caller,
            SoapErrorCode code,
            SoapErrorSubCode subcode,
            SoapErrorSubSubCode subsubcode,
            string detail)
            : base(detail)
        {
            m_Code = code;
            m_Subcode = subcode;
            m_SubSubcode = subsubcode;
            m_Detail = detail;
            m_Caller = caller;
        }

        public SoapException(string caller,
            SoapErrorCode code,
            SoapErrorSubCode subcode,
            string reason,
            string detail)
            : base(detail)
        {
            m_Code = code;
            m_Subcode = subcode;
            m_Reason = reason;
            m_Detail = detail;
            m_Caller = caller;
        }

        public SoapException(string caller,
            SoapErrorCode code,
            SoapErrorSubCode subcode,
            SoapErrorSubSubCode subsubcode,
            string reason,
            string detail)
            : base(detail)
        {
            m_Code = code;
            m_Subcode = subcode;
            m_SubSubcode = subsubcode;
            m_Reason = reason;
            m_Detail = detail;
            m_Caller = caller;
        }

        public SoapException(string caller,
            SoapErrorCode code,
            SoapErrorSubCode subcode,
            SoapErrorSubSubCode subsubcode,
            string reason,
            string detail,
            Exception ex)
            : base(detail)
        {
            m_Code = code;
            m_Subcode = subcode;
            m_SubSubcode = subsubcode;
            m_Reason = reason;
            m_Detail = detail;
            m_Caller = caller;
            m_Exception = ex;
        }

        public string Detail
        {
            get { return m_Detail; }
        }

        public string Reason
        {
            get { return m_Reason; }
        }

        public string Caller
        {
            get { return m_Caller; }
        }

        public SoapErrorCode ErrorCode
        {
            get { return m_Code; }
        }

        public SoapErrorSubCode Subcode
        {
            get { return m_Subcode; }
        }

        public SoapErrorSubSubCode SubSubcode
        {
            get { return m_SubSubcode; }
        }

        /// <summary>
        /// Builds the fault by string formatting. Reason and detail text are XML-escaped; the
        /// discovery detail is written as raw XML. Example: code Sender with subcode InvalidArgVal gives
        /// soapenv:Sender and ter:InvalidArgVal.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // The output is a fragment with no namespace declarations, so soapenv, ter and d must
            // be declared by the envelope it is placed in. SoapHelper.ReadFaultCode throws on an
            // undeclared prefix.
            sb.AppendLine("<soapenv:Fault>");
            sb.AppendLine("<soapenv:Code>");
            // {0} formats the enum by member name. A cast value with no member, such as
            // (SoapErrorCode)5, would be written as the number 5.
            sb.AppendFormat("<soapenv:Value>soapenv:{0}</soapenv:Value>{1}", m_Code, Environment.NewLine);
            // The ONVIF subcode wins. A discovery subcode is rendered only while m_Subcode is
            // Unknown, which holds after the discovery constructor because it leaves m_Subcode at
            // its default.
            if (m_Subcode != SoapErrorSubCode.Unknown)
            {
                sb.AppendLine("<soapenv:Subcode>");
                sb.AppendFormat("<soapenv:Value>{1}{0}</soapenv:Value>{2}", m_Subcode, m_FaultNamespace,
                    Environment.NewLine);
                if (m_SubSubcode != SoapErrorSubSubCode.Unknown)
                {
                    sb.AppendLine("<soapenv:Subcode>");
                    sb.AppendFormat("<soapenv:Value>{1}{0}</soapenv:Value>{2}", m_SubSubcode, m_FaultNamespace,
                        Environment.NewLine);
                    sb.AppendLine("</soapenv:Subcode>");
                }
                sb.AppendLine("</soapenv:Subcode>");
            }
            else if (m_DiscoverySubcode != SoapDiscoveryErrorSubCode.Unknown)
            {
                sb.AppendLine("<soapenv:Subcode>");
                sb.AppendFormat("<soapenv:Value>{1}{0}</soapenv:Value>{2}", m_DiscoverySubcode, m_FaultNamespace,
                    Environment.NewLine);
                sb.AppendLine("</soapenv:Subcode>");
            }
            sb.AppendLine("</soapenv:Code>");
            sb.AppendLine("<soapenv:Reason>");
            // The Reason element is always written, with empty text when no reason was given.
            // Escape turns <, >, &, quotes and apostrophes into entities.
            sb.AppendFormat("<soapenv:Text xml:lang=\"en\">{0}</soapenv:Text>{1}", System.Security.SecurityElement.Escape(m_Reason), Environment.NewLine);
            sb.AppendLine("</soapenv:Reason>");
            sb.AppendLine("<soapenv:Detail>");
            // Plain detail takes precedence over discovery detail. When both are empty, the Detail
            // element is written empty.
            if (!string.IsNullOrEmpty(m_Detail))
            {
                sb.AppendFormat("<soapenv:Text xml:lang=\"en\">{0}</soapenv:Text>{1}", System.Security.SecurityElement.Escape(m_Detail), Environment.NewLine);
            }
            else if (!string.IsNullOrEmpty(m_DiscoveryDetail))
            {
                // This is written without escaping, so the discovery detail must already be
                // well-formed XML whose prefixes are declared by the enclosing document.
                sb.AppendFormat("{0}{1}", m_DiscoveryDetail, Environment.NewLine);
            }
            sb.AppendLine("</soapenv:Detail>");
            sb.AppendLine("</soapenv:Fault>");
            return sb.ToString();
        }
    }
}
