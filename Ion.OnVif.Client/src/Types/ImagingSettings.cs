/*
 * Classes here mirror the tt imaging elements for XmlSerializer, with ImagingSettings20 as the
 * root holding the backlight, exposure, focus, wide dynamic range and white balance parts, each a
 * class whose properties map to child elements. Optional numbers are paired with a ...Specified
 * flag marked XmlIgnore. The serializer writes the number only when its flag is true, and sets the
 * flag when it reads the element. A value changed in code is therefore sent only after its flag is
 * set too. Elements the classes do not name are held in the Any, AnyAttr or Extension members and
 * written back out from there.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Ion.OnVif.Client
{
    // Imaging data types of the ONVIF schema (tt), version 2.0. The settings carry every member
    // of the schema, so settings read from a device can be sent back unchanged.

    [XmlType(Namespace = Namespaces.Schema)]
    public enum BacklightCompensationMode
    {
        /// <summary>
        /// Enum member names are the exact element text on the wire, so they keep the schema's
        /// upper case; renaming one changes what is sent and which replies can be read.
        /// </summary>
        OFF,
        ON
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class BacklightCompensation20
    {
        public BacklightCompensationMode Mode { get; set; }
        /// <summary>
        /// Level is left out of the XML unless LevelSpecified is true; a reply without Level leaves
        /// it at 0 with the flag false, which tells an absent level apart from a real 0.
        /// </summary>
        public float Level { get; set; }
        [XmlIgnore]
        public bool LevelSpecified { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum ExposureMode
    {
        AUTO,
        MANUAL
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum ExposurePriority
    {
        LowNoise,
        FrameRate
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Rectangle
    {
        /// <summary>
        /// The four edges are attributes, each written only when its flag is set; with every flag
        /// false the Window element is written with no attributes at all.
        /// </summary>
        [XmlAttribute]
        public float bottom { get; set; }
        [XmlIgnore]
        public bool bottomSpecified { get; set; }
        [XmlAttribute]
        public float top { get; set; }
        [XmlIgnore]
        public bool topSpecified { get; set; }
        [XmlAttribute]
        public float right { get; set; }
        [XmlIgnore]
        public bool rightSpecified { get; set; }
        [XmlAttribute]
        public float left { get; set; }
        [XmlIgnore]
        public bool leftSpecified { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Exposure20
    {
        /// <summary>
        /// Mode has no flag and is always written, as AUTO unless set, since an enum property
        /// starts at its first member.
        /// </summary>
        public ExposureMode Mode { get; set; }
        public ExposurePriority Priority { get; set; }
        [XmlIgnore]
        public bool PrioritySpecified { get; set; }
        /// <summary>
        /// A null Window is left out of the XML; a non-null one is written even when none of its
        /// edges is specified.
        /// </summary>
        public Rectangle Window { get; set; }
        public float MinExposureTime { get; set; }
        [XmlIgnore]
        public bool MinExposureTimeSpecified { get; set; }
        public float MaxExposureTime { get; set; }
        [XmlIgnore]
        public bool MaxExposureTimeSpecified { get; set; }
        public float MinGain { get; set; }
        [XmlIgnore]
        public bool MinGainSpecified { get; set; }
        public float MaxGain { get; set; }
        [XmlIgnore]
        public bool MaxGainSpecified { get; set; }
        public float MinIris { get; set; }
        [XmlIgnore]
        public bool MinIrisSpecified { get; set; }
        public float MaxIris { get; set; }
        [XmlIgnore]
        public bool MaxIrisSpecified { get; set; }
        public float ExposureTime { get; set; }
        [XmlIgnore]
        public bool ExposureTimeSpecified { get; set; }
        public float Gain { get; set; }
        [XmlIgnore]
        public bool GainSpecified { get; set; }
        public float Iris { get; set; }
        [XmlIgnore]
        public bool IrisSpecified { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum AutoFocusMode
    {
        AUTO,
        MANUAL
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class FocusConfiguration20
    {
        public AutoFocusMode AutoFocusMode { get; set; }
        public float DefaultSpeed { get; set; }
        [XmlIgnore]
        public bool DefaultSpeedSpecified { get; set; }
        public float NearLimit { get; set; }
        [XmlIgnore]
        public bool NearLimitSpecified { get; set; }
        public float FarLimit { get; set; }
        [XmlIgnore]
        public bool FarLimitSpecified { get; set; }
        /// <summary>
        /// Child elements and attributes other than the named ones are kept raw here rather than
        /// dropped; clearing these arrays before a write removes them from what is sent.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum IrCutFilterMode
    {
        ON,
        OFF,
        AUTO
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum WideDynamicMode
    {
        OFF,
        ON
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class WideDynamicRange20
    {
        public WideDynamicMode Mode { get; set; }
        public float Level { get; set; }
        [XmlIgnore]
        public bool LevelSpecified { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum WhiteBalanceMode
    {
        AUTO,
        MANUAL
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class WhiteBalance20
    {
        public WhiteBalanceMode Mode { get; set; }
        public float CrGain { get; set; }
        [XmlIgnore]
        public bool CrGainSpecified { get; set; }
        public float CbGain { get; set; }
        [XmlIgnore]
        public bool CbGainSpecified { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class ImagingSettings20
    {
        public BacklightCompensation20 BacklightCompensation { get; set; }
        public float Brightness { get; set; }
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
        /// <summary>
        /// IrCutFilter starts as ON, the first member, and is written only when
        /// IrCutFilterSpecified is true, so a value that was never read or set does not go out as
        /// ON.
        /// </summary>
        public IrCutFilterMode IrCutFilter { get; set; }
        [XmlIgnore]
        public bool IrCutFilterSpecified { get; set; }
        public float Sharpness { get; set; }
        [XmlIgnore]
        public bool SharpnessSpecified { get; set; }
        public WideDynamicRange20 WideDynamicRange { get; set; }
        public WhiteBalance20 WhiteBalance { get; set; }
        /// <summary>
        /// Only an element named Extension in the tt namespace is captured here, as one raw
        /// XmlElement; other unknown children of the settings have no member to land in and are not
        /// kept.
        /// </summary>
        [XmlAnyElement("Extension", Namespace = Namespaces.Schema)]
        public XmlElement Extension { get; set; }
    }

    /// <summary>
    /// The ranges and modes a device offers, kept as the elements it sent.
    /// </summary>
    [XmlType(Namespace = Namespaces.Schema)]
    public class ImagingOptions20
    {
        /// <summary>
        /// Every child of the options reply is kept as a raw XmlElement, so reading a range or mode
        /// means finding the element by name and parsing its text.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
