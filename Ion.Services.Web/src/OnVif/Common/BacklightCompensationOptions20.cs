/*
 * The backlight compensation modes allowed, each as its own Mode element, and the float range
 * allowed for the level.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class BacklightCompensationOptions20
    {
        [XmlElement("Mode")]
        public BacklightCompensationMode[] Mode { get; set; }

        public FloatRange Level { get; set; }
    }
}
