/*
 * Extends ConfigurationEntity with a PTZ node token, the default coordinate spaces for absolute,
 * relative and continuous moves, a default speed and timeout, pan/tilt and zoom limits, and three
 * optional ramp numbers written as attributes. Extensions nest two deep: PTZConfigurationExtension
 * adds direction control and then holds PTZConfigurationExtension2, and each level has room for
 * unmapped elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZConfiguration : ConfigurationEntity
    {
        public string NodeToken { get; set; }

        public string DefaultAbsolutePantTiltPositionSpace { get; set; }

        public string DefaultAbsoluteZoomPositionSpace { get; set; }

        public string DefaultRelativePanTiltTranslationSpace { get; set; }

        public string DefaultRelativeZoomTranslationSpace { get; set; }

        public string DefaultContinuousPanTiltVelocitySpace { get; set; }

        public string DefaultContinuousZoomVelocitySpace { get; set; }

        public PTZSpeed DefaultPTZSpeed { get; set; }

        /// <summary>
        /// The timeout is kept as the raw string from the XML and is not parsed into a TimeSpan
        /// here.
        /// </summary>
        public string DefaultPTZTimeout { get; set; }

        public PanTiltLimits PanTiltLimits { get; set; }

        public ZoomLimits ZoomLimits { get; set; }

        public PTZConfigurationExtension Extension { get; set; }

        /// <summary>
        /// Each ramp attribute is written only when its matching Specified flag is true. It is
        /// placed in the namespace named on its XmlAttribute, not in the type's schema namespace.
        /// </summary>
        [XmlAttribute(Namespace = "id3_Item")]
        public int MoveRamp { get; set; }

        [XmlIgnore]
        public bool MoveRampSpecified { get; set; }

        [XmlAttribute(Namespace = "id3_Item")]
        public int PresetRamp { get; set; }

        [XmlIgnore]
        public bool PresetRampSpecified { get; set; }

        [XmlAttribute(Namespace = "id3_Item")]
        public int PresetTourRamp { get; set; }

        [XmlIgnore]
        public bool PresetTourRampSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public PTControlDirection PTControlDirection { get; set; }

        public PTZConfigurationExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZConfigurationExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
