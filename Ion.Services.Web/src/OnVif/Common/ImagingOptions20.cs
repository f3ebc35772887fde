/*
 * Gathers the imaging options a device offers, one member per setting. Exposure, focus and the
 * other compound settings have nested option classes, the scalar settings have FloatRange bounds,
 * and IrCutFilterModes is written as repeated sibling elements. Each null member is left out of
 * the XML. Newer options are reached through Extension: ImageStabilization sits on
 * ImagingOptions20Extension. Any further unmapped content is kept in the Any arrays of that class
 * or of ImagingOptions20Extension2 one level deeper.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20
    {
        public BacklightCompensationOptions20 BacklightCompensation { get; set; }

        public FloatRange Brightness { get; set; }

        public FloatRange ColorSaturation { get; set; }

        public FloatRange Contrast { get; set; }

        public ExposureOptions20 Exposure { get; set; }

        public FocusOptions20 Focus { get; set; }

        [XmlElement("IrCutFilterModes")]
        public IrCutFilterMode[] IrCutFilterModes { get; set; }

        public FloatRange Sharpness { get; set; }

        public WideDynamicRangeOptions20 WideDynamicRange { get; set; }

        public WhiteBalanceOptions20 WhiteBalance { get; set; }

        public ImagingOptions20Extension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20Extension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public ImageStabilizationOptions ImageStabilization { get; set; }

        public ImagingOptions20Extension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20Extension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
