/*
 * Holds a wide dynamic range mode and a level that is written only when LevelSpecified is true.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class WideDynamicRange20
    {
        public WideDynamicMode Mode { get; set; }

        public float Level { get; set; }

        [XmlIgnore]
        public bool LevelSpecified { get; set; }
    }
}
