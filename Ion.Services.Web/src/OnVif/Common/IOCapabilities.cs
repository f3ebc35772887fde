/*
 * Describes a device's I/O capabilities in three nested levels, each hanging off the previous
 * level's Extension property. The two counts and Auxiliary are written only while their Specified
 * flags are true, so InputConnectors = 4 with InputConnectorsSpecified false emits nothing.
 * Auxiliary commands are written as repeated AuxiliaryCommands string elements with no wrapper.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IOCapabilities
    {
        public int InputConnectors { get; set; }

        [XmlIgnore]
        public bool InputConnectorsSpecified { get; set; }

        public int RelayOutputs { get; set; }

        [XmlIgnore]
        public bool RelayOutputsSpecified { get; set; }

        public IOCapabilitiesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IOCapabilitiesExtension
    {
        /// <summary>
        /// Any collects only the child elements that match none of the named members below.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public bool Auxiliary { get; set; }

        [XmlIgnore]
        public bool AuxiliarySpecified { get; set; }

        [XmlElement("AuxiliaryCommands")]
        public string[] AuxiliaryCommands { get; set; }

        public IOCapabilitiesExtension2 Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IOCapabilitiesExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
