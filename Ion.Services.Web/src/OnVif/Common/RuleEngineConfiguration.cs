/*
 * Holds a rule engine's configuration as a list of Config entries, written as repeated Rule
 * elements. There is also an extension holder for arbitrary elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RuleEngineConfiguration
    {
        /// <summary>
        /// The XmlElement name turns each Config into a Rule element, whatever Config's own type
        /// name is.
        /// </summary>
        [XmlElement("Rule")]
        public Config[] Rule { get; set; }

        public RuleEngineConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RuleEngineConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
