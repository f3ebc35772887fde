/*
 * Security capability attributes under the schema type name SecurityCapabilities; each Boolean is
 * paired with a Specified flag and is written only while that flag is true.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(TypeName = "SecurityCapabilities", Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class SecurityCapabilities1
    {
        /// <summary>
        /// The XML names contain dots, which C# identifiers cannot hold, so each such attribute is
        /// named explicitly: TLS1.0 here, and TLS1.1, TLS1.2 and X.509Token below.
        /// </summary>
        [XmlAttribute("TLS1.0")]
        public bool TLS10 { get; set; }

        /// <summary>
        /// XmlSerializer sets this when TLS1.0 is read; leaving it false omits the attribute on
        /// write rather than sending false.
        /// </summary>
        [XmlIgnore]
        public bool TLS10Specified { get; set; }

        [XmlAttribute("TLS1.1")]
        public bool TLS11 { get; set; }

        [XmlIgnore]
        public bool TLS11Specified { get; set; }

        [XmlAttribute("TLS1.2")]
        public bool TLS12 { get; set; }

        [XmlIgnore]
        public bool TLS12Specified { get; set; }

        [XmlAttribute]
        public bool OnboardKeyGeneration { get; set; }

        [XmlIgnore]
        public bool OnboardKeyGenerationSpecified { get; set; }

        [XmlAttribute]
        public bool AccessPolicyConfig { get; set; }

        [XmlIgnore]
        public bool AccessPolicyConfigSpecified { get; set; }

        [XmlAttribute]
        public bool DefaultAccessPolicy { get; set; }

        [XmlIgnore]
        public bool DefaultAccessPolicySpecified { get; set; }

        [XmlAttribute]
        public bool Dot1X { get; set; }

        [XmlIgnore]
        public bool Dot1XSpecified { get; set; }

        [XmlAttribute]
        public bool RemoteUserHandling { get; set; }

        [XmlIgnore]
        public bool RemoteUserHandlingSpecified { get; set; }

        [XmlAttribute("X.509Token")]
        public bool X509Token { get; set; }

        [XmlIgnore]
        public bool X509TokenSpecified { get; set; }

        [XmlAttribute]
        public bool SAMLToken { get; set; }

        [XmlIgnore]
        public bool SAMLTokenSpecified { get; set; }

        [XmlAttribute]
        public bool KerberosToken { get; set; }

        [XmlIgnore]
        public bool KerberosTokenSpecified { get; set; }

        [XmlAttribute]
        public bool UsernameToken { get; set; }

        [XmlIgnore]
        public bool UsernameTokenSpecified { get; set; }

        [XmlAttribute]
        public bool HttpDigest { get; set; }

        [XmlIgnore]
        public bool HttpDigestSpecified { get; set; }

        [XmlAttribute]
        public bool RELToken { get; set; }

        [XmlIgnore]
        public bool RELTokenSpecified { get; set; }

        /// <summary>
        /// Has no Specified flag: a null array omits the attribute, otherwise the numbers are
        /// written space-separated in one attribute, e.g. {1, 2} as "1 2".
        /// </summary>
        [XmlAttribute]
        public int[] SupportedEAPMethods { get; set; }

        /// <summary>
        /// Collects undeclared attributes, so reading and then writing again keeps them.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
