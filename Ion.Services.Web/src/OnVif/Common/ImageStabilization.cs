/*
 * Holds image stabilization settings. Mode is always written, as OFF when unset, while Level is
 * written only while LevelSpecified is true. Unmapped children go through the Extension object's
 * Any array, and unmapped attributes stay in AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImageStabilization
    {
        public ImageStabilizationMode Mode { get; set; }

        public float Level { get; set; }

        [XmlIgnore]
        public bool LevelSpecified { get; set; }

        public ImageStabilizationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImageStabilizationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
