/*
 * Holds a Min and Max pair used as option bounds. Both values are always written, as 0 when unset.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FloatRange
    {
        public float Min { get; set; }

        public float Max { get; set; }
    }
}
