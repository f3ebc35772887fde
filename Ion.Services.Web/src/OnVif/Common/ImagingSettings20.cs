/*
 * Holds one set of imaging parameters that XmlSerializer reads and writes in the ONVIF schema
 * namespace. Backlight, exposure, focus, wide dynamic range and white balance each sit in their
 * own nested object. Brightness, ColorSaturation, Contrast, IrCutFilter and Sharpness are value
 * types, so each has an XmlIgnore'd Specified flag. The flag decides whether the value is written
 * and is set on read when the element is present.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingSettings20
    {
        public BacklightCompensation20 BacklightCompensation { get; set; }

        public float Brightness { get; set; }

        /// <summary>
        /// While this stays false, Brightness is left out of the XML even when it holds a nonzero
        /// value.
        /// </summary>
        [XmlIgnore]
        public bool BrightnessSpecified { get; set; }

        public float ColorSaturation { get; set; }

        [XmlIgnore]
        public bool ColorSaturationSpecified { get; set; }

        public float Contrast { get; set; }

        [XmlIgnore]
        public bool ContrastSpecified { get; set; }

        public Exposure20 Exposure { get; set; }

        public FocusConfiguration20 Focus { get; set; }

        public IrCutFilterMode IrCutFilter { get; set; }

        [XmlIgnore]
        public bool IrCutFilterSpecified { get; set; }

        public float Sharpness { get; set; }

        [XmlIgnore]
        public bool SharpnessSpecified { get; set; }

        public WideDynamicRange20 WideDynamicRange { get; set; }

        public WhiteBalance20 WhiteBalance { get; set; }

        public ImagingSettingsExtension20 Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
