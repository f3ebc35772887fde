/*
 * Gives the allowed distance and speed ranges for relative focus as two FloatRange values.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelativeFocusOptions20
    {
        public FloatRange Distance { get; set; }

        public FloatRange Speed { get; set; }
    }
}
