/*
 * Response that lists compatible PTZ configurations. Each entry is written as its own
 * PTZConfiguration element directly under the root, with no wrapper element.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Ptz
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class GetCompatibleConfigurationsResponse
    {
        [XmlElement("PTZConfiguration")]
        public PTZConfiguration[] PTZConfiguration { get; set; }
    }
}
