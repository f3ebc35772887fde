/*
 * Pairs a scene orientation mode with an orientation given as unparsed text.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SceneOrientation
    {
        public SceneOrientationMode Mode { get; set; }

        public string Orientation { get; set; }
    }
}
