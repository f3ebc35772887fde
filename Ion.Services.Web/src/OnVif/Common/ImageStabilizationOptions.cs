/*
 * Lists the stabilization choices a device offers. Each Mode item becomes a sibling Mode element,
 * and Level is a Min and Max FloatRange omitted while null. Unmapped children go through the
 * Extension object's Any array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImageStabilizationOptions
    {
        [XmlElement("Mode")]
        public ImageStabilizationMode[] Mode { get; set; }

        public FloatRange Level { get; set; }

        public ImageStabilizationOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImageStabilizationOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
