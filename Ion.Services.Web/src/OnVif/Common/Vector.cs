/*
 * Holds an optional x and y pair written as attributes. Each coordinate is emitted only when its
 * Specified flag is true, and reading sets the flag when the attribute is present.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Vector
    {
        [XmlAttribute]
        public float x { get; set; }

        [XmlIgnore]
        public bool xSpecified { get; set; }

        [XmlAttribute]
        public float y { get; set; }

        [XmlIgnore]
        public bool ySpecified { get; set; }
    }
}
