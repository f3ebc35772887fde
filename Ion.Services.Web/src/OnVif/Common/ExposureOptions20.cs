/*
 * Describes the exposure options a device offers. Mode and Priority are written as repeated
 * sibling elements, one per array item, with no wrapper element. Each FloatRange is a Min and Max
 * pair. Any null array or range is left out of the XML.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ExposureOptions20
    {
        [XmlElement("Mode")]
        public ExposureMode[] Mode { get; set; }

        [XmlElement("Priority")]
        public ExposurePriority[] Priority { get; set; }

        public FloatRange MinExposureTime { get; set; }

        public FloatRange MaxExposureTime { get; set; }

        public FloatRange MinGain { get; set; }

        public FloatRange MaxGain { get; set; }

        public FloatRange MinIris { get; set; }

        public FloatRange MaxIris { get; set; }

        public FloatRange ExposureTime { get; set; }

        public FloatRange Gain { get; set; }

        public FloatRange Iris { get; set; }
    }
}
