/*
 * Holds a relative focus move: a distance that is always written, and a speed that is written only
 * when SpeedSpecified is true.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelativeFocus
    {
        public float Distance { get; set; }

        public float Speed { get; set; }

        [XmlIgnore]
        public bool SpeedSpecified { get; set; }
    }
}
