/*
 * Gathers what may be set in a PTZ configuration: the supported spaces, the allowed timeout range
 * and the direction-control options. Extension is typed as PTZConfigurationOptions2, and catch-all
 * members hold unmapped XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZConfigurationOptions
    {
        public PTZSpaces Spaces { get; set; }

        public DurationRange PTZTimeout { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public PTControlDirectionOptions PTControlDirection { get; set; }

        public PTZConfigurationOptions2 Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
