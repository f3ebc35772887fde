/*
 * Keeps the namespace strings as constants so the envelope writer and its callers emit exactly the
 * same text. XML matches namespaces by exact string, so changing a single character here makes a
 * device treat the elements as unknown.
 */
namespace Ion.OnVif.Client
{
    /// <summary>
    /// XML namespaces of the device services the client calls. The wsdl_ names are the message
    /// namespaces that callers put into a SoapCallHelper; the others qualify the schema types.
    /// </summary>
    public static class Namespaces
    {
        public const string wsdl_Device = "http://www.onvif.org/ver10/device/wsdl";
        public const string wsdl_DeviceIO = "http://www.onvif.org/ver10/deviceIO/wsdl";
        public const string wsdl_Events = "http://www.onvif.org/ver10/events/wsdl";
        /// <summary>
        /// WS-BaseNotification namespace, which the events service uses alongside its own.
        /// </summary>
        public const string wsdl_Events_B_2 = "http://docs.oasis-open.org/wsn/b-2";
        public const string wsdl_Events_PullPointSubscription = "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription";
        public const string wsdl_Imaging20 = "http://www.onvif.org/ver20/imaging/wsdl";
        public const string wsdl_Media = "http://www.onvif.org/ver10/media/wsdl";
        public const string wsdl_Media2 = "http://www.onvif.org/ver20/media/wsdl";
        public const string wsdl_Ptz = "http://www.onvif.org/ver20/ptz/wsdl";

        /// <summary>
        /// Bound to the prefix "tt" on every serialized request body in OnVifClient.BuildEnvelope.
        /// </summary>
        internal const string Schema = "http://www.onvif.org/ver10/schema";
        internal const string Addressing = "http://www.w3.org/2005/08/addressing";
        internal const string Topics = "http://docs.oasis-open.org/wsn/t-1";
        /// <summary>
        /// SOAP 1.2 envelope namespace; OnVifClient writes Envelope, Header, Body and the
        /// mustUnderstand attribute in it.
        /// </summary>
        internal const string SoapEnvelope = "http://www.w3.org/2003/05/soap-envelope";
        /// <summary>
        /// Used for the wsse Security, UsernameToken, Username, Password and Nonce elements, while
        /// the utility namespace below qualifies Created.
        /// </summary>
        internal const string WSSecurityExt = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        internal const string WSSecurityUtility = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
    }
}
