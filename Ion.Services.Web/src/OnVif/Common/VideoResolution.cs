/*
 * Holds a width and height pair; both are always written, with no range check.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoResolution
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
