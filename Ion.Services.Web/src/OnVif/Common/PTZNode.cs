/*
 * Describes a PTZ node: its name, supported spaces, preset limit, home support and auxiliary
 * commands, with preset tour support inside its extension. The token and FixedHomePosition values
 * are attributes of the node element, and the rest are child elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZNode
    {
        public string Name { get; set; }

        public PTZSpaces SupportedPTZSpaces { get; set; }

        public int MaximumNumberOfPresets { get; set; }

        public bool HomeSupported { get; set; }

        /// <summary>
        /// Each auxiliary command is a separate repeated AuxiliaryCommands element, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("AuxiliaryCommands")]
        public string[] AuxiliaryCommands { get; set; }

        public PTZNodeExtension Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        /// <summary>
        /// This attribute is written only when FixedHomePositionSpecified is true, so a node
        /// without it is not reported as false.
        /// </summary>
        [XmlAttribute]
        public bool FixedHomePosition { get; set; }

        [XmlIgnore]
        public bool FixedHomePositionSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZNodeExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public PTZPresetTourSupported SupportedPresetTour { get; set; }

        public PTZNodeExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZNodeExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
