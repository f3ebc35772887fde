/*
 * Names a stored PTZ position through the Name and PTZPosition elements. The preset's token is
 * carried as an attribute, and other attributes are kept in AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPreset
    {
        public string Name { get; set; }

        public PTZVector PTZPosition { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
