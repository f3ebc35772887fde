/*
 * Holds an x and y coordinate pair plus a space attribute. Both floats are always written, and
 * space only when it is not null.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Vector2D
    {
        [XmlAttribute]
        public float x { get; set; }

        [XmlAttribute]
        public float y { get; set; }

        [XmlAttribute]
        public string space { get; set; }
    }
}
