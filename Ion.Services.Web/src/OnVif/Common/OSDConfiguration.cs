/*
 * Holds one OSD configuration for XML exchange, keyed by its token attribute. IsEnabled is not
 * serialized. It reads a live value from the service manager, looking up the property named after
 * the token plus ".enabled", and falls back to a locally cached flag.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDConfiguration
    {
        public OSDReference VideoSourceConfigurationToken { get; set; }

        public OSDType Type { get; set; }

        public OSDPosConfiguration Position { get; set; }

        public OSDTextConfiguration TextString { get; set; }

        public OSDImgConfiguration Image { get; set; }

        public OSDConfigurationExtension Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        // To update enabled value
        [XmlIgnore]
        public bool IsEnabled
        {
            get
            {
                // The key is built from the token; for example, token "osd1" looks up
                // "osd1.enabled". A null token gives ".enabled".
                Ion.Framework.Service.PropertyDescription property = Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.enabled", token));
                if (property != null)
                {
                    // A found value is converted with Convert.ToBoolean and also cached. A string
                    // such as "False" gives false, and text that is not a boolean throws
                    // FormatException.
                    m_IsEnabled = Convert.ToBoolean(property.Value);
                }

                // When no property is found, the last cached or set value is returned, which
                // starts as true.
                return m_IsEnabled;
            }
            set
            {
                // The setter only updates the cache. A later get overwrites it whenever the
                // property exists, so a set value shows only while no property is registered.
                m_IsEnabled = value;
            }
        }

        [XmlIgnore]
        private bool m_IsEnabled = true;
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
