using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Analytics
{
    /// <summary>
    /// The C# name differs from the XML type name Capabilities, which Common.Capabilities also uses
    /// in another namespace.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    public class Capabilities1
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool RuleSupport { get; set; }

        /// <summary>
        /// XmlSerializer writes RuleSupport only when this is true, and sets it when the attribute
        /// is read. Each Specified flag below pairs with its attribute in the same way.
        /// </summary>
        [XmlIgnore]
        public bool RuleSupportSpecified { get; set; }

        [XmlAttribute]
        public bool AnalyticsModuleSupport { get; set; }

        [XmlIgnore]
        public bool AnalyticsModuleSupportSpecified { get; set; }

        [XmlAttribute]
        public bool CellBasedSceneDescriptionSupported { get; set; }

        [XmlIgnore]
        public bool CellBasedSceneDescriptionSupportedSpecified { get; set; }

        [XmlAttribute]
        public bool RuleOptionsSupported { get; set; }

        [XmlIgnore]
        public bool RuleOptionsSupportedSpecified { get; set; }

        [XmlAttribute]
        public bool AnalyticsModuleOptionsSupported { get; set; }

        [XmlIgnore]
        public bool AnalyticsModuleOptionsSupportedSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
