/*
 * Holds security capability flags, with further flags in two nested extension levels. Several XML
 * element names contain dots, which C# identifiers cannot, so XmlElement maps them onto the
 * property names. None of the bools has a Specified flag, so each one is always written and reads
 * as false when absent.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SecurityCapabilities
    {
        /// <summary>
        /// The element is named TLS1.1 in XML. The property name serves only the C# side.
        /// </summary>
        [XmlElement("TLS1.1")]
        public bool TLS11 { get; set; }

        [XmlElement("TLS1.2")]
        public bool TLS12 { get; set; }

        public bool OnboardKeyGeneration { get; set; }

        public bool AccessPolicyConfig { get; set; }

        [XmlElement("X.509Token")]
        public bool X509Token { get; set; }

        public bool SAMLToken { get; set; }

        public bool KerberosToken { get; set; }

        public bool RELToken { get; set; }

        /// <summary>
        /// Unmatched elements are collected here, apart from Extension, which binds to its own
        /// typed property.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public SecurityCapabilitiesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SecurityCapabilitiesExtension
    {
        [XmlElement("TLS1.0")]
        public bool TLS10 { get; set; }

        public SecurityCapabilitiesExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SecurityCapabilitiesExtension2
    {
        public bool Dot1X { get; set; }

        /// <summary>
        /// Each method number is a separate SupportedEAPMethod element. A null array writes none.
        /// </summary>
        [XmlElement("SupportedEAPMethod")]
        public int[] SupportedEAPMethod { get; set; }

        public bool RemoteUserHandling { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
