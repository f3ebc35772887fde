/*
 * Pairs each XML namespace URI with the prefix it is declared under, in three groups: SOAP 1.2 and
 * core XML specifications, the WS-* specifications, and the ONVIF service namespaces, followed by
 * the product's own event topic namespaces. Every member is a const, so assemblies that reference
 * one compile its value into their own code, and a changed value reaches them only after they are
 * rebuilt. A prefix means nothing without the URI it is declared with, so code that writes or
 * matches elements by prefix relies on each pair staying together.
 */
namespace Ion.Framework
{
    /// <summary>
    /// The XML namespaces (and the prefixes they are declared with) of the SOAP and ONVIF messages the
    /// agent writes and reads.
    /// </summary>
    public static class CommonNamespaces
    {
        // SOAP 1.2 and XML
        public const string SoapEnvNamespacePrefix = "soapenv";
        /// <summary>
        /// The SOAP 1.2 envelope namespace; a SOAP 1.1 envelope uses a different URI, so its
        /// elements would not match elements qualified with this one.
        /// </summary>
        public const string SoapEnvNamespace = "http://www.w3.org/2003/05/soap-envelope";
        public const string SoapEncodingNamespacePrefix = "SOAP-ENC";
        public const string SoapEncodingNamespace = "http://www.w3.org/2003/05/soap-encoding";
        public const string XMLSchemaInstanceNamespacePrefix = "xsi";
        public const string XMLSchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";
        public const string XMLSchemaNamespacePrefix = "xsd";
        public const string XMLSchemaNamespace = "http://www.w3.org/2001/XMLSchema";
        public const string XMLExcC14NamespacePrefix = "c14n";
        public const string XMLExcC14Namespace = "http://www.w3.org/2001/10/xml-exc-c14n#";
        public const string XMLDigitalSigningNamespacePrefix = "ds";
        /// <summary>
        /// XML Signature namespace, used under the ds prefix for signature elements.
        /// </summary>
        public const string XMLDigitalSigningNamespace = "http://www.w3.org/2000/09/xmldsig#";
        public const string XMLMimeNamespacePrefix = "xmime";
        public const string XMLMimeNamespace = "http://www.w3.org/2005/05/xmlmime";

        // WS-* specifications
        public const string WSSecurityUtilityNamespacePrefix = "wsu";
        /// <summary>
        /// WS-Security utility schema, whose wsu prefix qualifies items such as timestamps and
        /// element Id attributes in a security header.
        /// </summary>
        public const string WSSecurityUtilityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        public const string WSSecurityExtNamespacePrefix = "wsse";
        /// <summary>
        /// WS-Security extension schema, the namespace of the wsse Security header and the tokens
        /// it carries.
        /// </summary>
        public const string WSSecurityExtNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string WSAdressingNamespacePrefix = "wsa5";
        public const string WSAdressingNamespace = "http://www.w3.org/2005/08/addressing";
        public const string WSBaseFaultNamespacePrefix = "wsrfbf";
        public const string WSBaseFaultNamespace = "http://docs.oasis-open.org/wsrf/bf-2";
        public const string WSTopicNamespacePrefix = "wstop";
        /// <summary>
        /// WS-Topics namespace, which qualifies topic set and topic expression dialect elements.
        /// </summary>
        public const string WSTopicNamespace = "http://docs.oasis-open.org/wsn/t-1";
        public const string WSResourceNamespacePrefix = "wsrfr";
        public const string WSResourceNamespace = "http://docs.oasis-open.org/wsrf/r-2";
        /// <summary>
        /// WS-BaseNotification: the event messages are written as wsnt:Notify.
        /// </summary>
        public const string WSEventingNamespacePrefix = "wsnt";
        public const string WSEventingNamespace = "http://docs.oasis-open.org/wsn/b-2";

        // ONVIF services
        public const string OnVifSchemaNamespacePrefix = "tt";
        /// <summary>
        /// ONVIF common schema; the tt prefix qualifies the shared data types that the service
        /// namespaces below refer to.
        /// </summary>
        public const string OnVifSchemaNamespace = "http://www.onvif.org/ver10/schema";
        public const string OnVifDeviceNamespacePrefix = "tds";
        public const string OnVifDeviceNamespace = "http://www.onvif.org/ver10/device/wsdl";
        public const string OnVifDeviceIONamespacePrefix = "tmd";
        public const string OnVifDeviceIONamespace = "http://www.onvif.org/ver10/deviceIO/wsdl";
        public const string OnVifErrorNamespacePrefix = "ter";
        public const string OnVifErrorNamespace = "http://www.onvif.org/ver10/error";
        public const string OnVifImagingNamespacePrefix = "timg";
        /// <summary>
        /// Imaging, like PTZ, Media2 and the analytics services, sits under a ver20 path while the
        /// others use ver10; the version segment is part of the URI and has to match exactly.
        /// </summary>
        public const string OnVifImagingNamespace = "http://www.onvif.org/ver20/imaging/wsdl";
        public const string OnVifMediaNamespacePrefix = "trt";
        public const string OnVifMediaNamespace = "http://www.onvif.org/ver10/media/wsdl";
        public const string OnVifMedia2NamespacePrefix = "tr2";
        public const string OnVifMedia2Namespace = "http://www.onvif.org/ver20/media/wsdl";
        public const string OnVifNetworkNamespacePrefix = "dn";
        public const string OnVifNetworkNamespace = "http://www.onvif.org/ver10/network/wsdl";
        public const string OnVifPtzNamespacePrefix = "tptz";
        public const string OnVifPtzNamespace = "http://www.onvif.org/ver20/ptz/wsdl";
        public const string OnVifRecordingNamespace = "http://www.onvif.org/ver10/recording/wsdl";
        public const string OnVifSearchNamespacePrefix = "tse";
        public const string OnVifSearchNamespace = "http://www.onvif.org/ver10/search/wsdl";
        public const string OnVifTopicsNamespacePrefix = "tns1";
        /// <summary>
        /// Root of the ONVIF topic tree; topic expressions in event messages are qualified with
        /// tns1 bound to this URI.
        /// </summary>
        public const string OnVifTopicsNamespace = "http://www.onvif.org/ver10/topics";
        public const string AnalyticsNamespacePrefix = "tan";
        public const string AnalyticsNamespace = "http://www.onvif.org/ver20/analytics/wsdl";
        public const string AnalyticsEngineNamespacePrefix = "tanae";
        /// <summary>
        /// The binding namespaces from here down to the subscription manager differ from their
        /// service namespaces: each is the service URI followed by a binding name as an extra path
        /// segment.
        /// </summary>
        public const string AnalyticsEngineNamespace = "http://www.onvif.org/ver20/analytics/wsdl/AnalyticsEngineBinding";
        public const string RuleEngineNamespacePrefix = "tanre";
        public const string RuleEngineNamespace = "http://www.onvif.org/ver20/analytics/wsdl/RuleEngineBinding";
        public const string EventsNamespacePrefix = "tev";
        public const string EventsNamespace = "http://www.onvif.org/ver10/events/wsdl";
        public const string EventBindingNamespacePrefix = "tevb";
        public const string EventBindingNamespace = "http://www.onvif.org/ver10/events/wsdl/EventBinding";
        public const string NotificationProducerNamespacePrefix = "tevnp";
        public const string NotificationProducerNamespace = "http://www.onvif.org/ver10/events/wsdl/NotificationProducerBinding";
        public const string PullPointSubscriptionNamespacePrefix = "tevpp";
        public const string PullPointSubscriptionNamespace = "http://www.onvif.org/ver10/events/wsdl/PullPointSubscriptionBinding";
        public const string SubcriptionManagerNamespacePrefix = "tevsm";
        public const string SubcriptionManagerNamespace = "http://www.onvif.org/ver10/events/wsdl/SubscriptionManagerBinding";

        // The product's own event topics
        public const string AltetixEventsNamespacePrefix = "tevaltetix";
        /// <summary>
        /// Namespace of the product's own event messages, kept separate from the topics namespace
        /// declared next.
        /// </summary>
        public const string AltetixEventsNamespace = "http://www.altetix.com/ver10/event";
        /// <summary>
        /// Same prefix and URI as OnVifXmlReader's fixed "tnsaltetix" mapping.
        /// </summary>
        public const string AltetixTopicsNamespacePrefix = "tnsaltetix";
        public const string AltetixTopicsNamespace = "http://www.altetix.com/ver10/event/topics";
        /// <summary>
        /// The device-button topics (etns1:DeviceButton/...) of the metadata stream.
        /// </summary>
        public const string FENREROTopicsNamespacePrefix = "etns1";
        public const string FENREROTopicsNamespace = "http://fenrero.com/ver10/event/topics";
    }
}
