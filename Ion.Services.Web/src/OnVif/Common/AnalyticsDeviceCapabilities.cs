using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AnalyticsDeviceCapabilities
    {
        public string XAddr { get; set; }

        public bool RuleSupport { get; set; }

        /// <summary>
        /// RuleSupport is written only when this is true. Unknown child elements have no Any slot
        /// here, so they are dropped.
        /// </summary>
        [XmlIgnore]
        public bool RuleSupportSpecified { get; set; }

        public AnalyticsDeviceExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
