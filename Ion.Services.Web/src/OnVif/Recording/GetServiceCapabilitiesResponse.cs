/*
 * Carries the recording service's capabilities as an XML root element in the ONVIF ver10 recording
 * namespace.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/recording/wsdl", IsNullable = false)]
    public class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// If left null, the element is omitted when serialized.
        /// </summary>
        public Capabilities Capabilities { get; set; }
    }
}
