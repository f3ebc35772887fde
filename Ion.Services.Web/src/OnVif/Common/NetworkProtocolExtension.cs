/*
 * An extension point with no fixed content: every child element is kept raw in Any.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkProtocolExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
