/*
 * Lets XmlSerializer map a media-namespace root element to a list of video analytics
 * configurations, each written as its own Configurations child with no wrapping element.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class GetCompatibleVideoAnalyticsConfigurationsResponse
    {
        [XmlElement("Configurations")]
        public VideoAnalyticsConfiguration[] Configurations { get; set; }
    }
}
