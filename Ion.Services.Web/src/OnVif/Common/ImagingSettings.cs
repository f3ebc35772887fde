/*
 * Holds imaging settings in the shape built from Exposure and FocusConfiguration. The scalar
 * floats and IrCutFilter are optional: each is written only while its Specified flag is true, so
 * setting Brightness = 50 alone emits no Brightness element. The nested settings objects are left
 * out while null. ImagingSettingsExtension20, which adds ImageStabilization, is a separate type
 * from the ImagingSettingsExtension that this class uses as its Extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingSettings
    {
        public BacklightCompensation BacklightCompensation { get; set; }

        public float Brightness { get; set; }

        [XmlIgnore]
        public bool BrightnessSpecified { get; set; }

        public float ColorSaturation { get; set; }

        [XmlIgnore]
        public bool ColorSaturationSpecified { get; set; }

        public float Contrast { get; set; }

        [XmlIgnore]
        public bool ContrastSpecified { get; set; }

        public Exposure Exposure { get; set; }

        public FocusConfiguration Focus { get; set; }

        /// <summary>
        /// ON is this enum's zero value, so an unset IrCutFilter reads as ON; IrCutFilterSpecified
        /// is the only way to tell that the value was absent.
        /// </summary>
        public IrCutFilterMode IrCutFilter { get; set; }

        [XmlIgnore]
        public bool IrCutFilterSpecified { get; set; }

        public float Sharpness { get; set; }

        [XmlIgnore]
        public bool SharpnessSpecified { get; set; }

        public WideDynamicRange WideDynamicRange { get; set; }

        public WhiteBalance WhiteBalance { get; set; }

        public ImagingSettingsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension20
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public ImageStabilization ImageStabilization { get; set; }

        public ImagingSettingsExtension202 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension202
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
