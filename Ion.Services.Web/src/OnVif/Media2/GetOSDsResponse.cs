/*
 * Binds the ver20 GetOSDsResponse root to an array filled from repeated OSDs elements, without a
 * wrapping array element.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class GetOSDsResponse
    {
        [XmlElement("OSDs")]
        public OSDConfiguration[] OSDs { get; set; }
    }
}
