/*
 * Fault detail for pulling messages. MaxTimeout is kept as plain text, and MaxMessageLimit has no
 * Specified flag, so it is always written, 0 included.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Event
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/events/wsdl", IsNullable = false)]
    public class PullMessagesFaultResponse
    {
        public string MaxTimeout { get; set; }

        public int MaxMessageLimit { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
