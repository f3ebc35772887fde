using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class AudioDecoderConfiguration : ConfigurationEntity, IXmlSerializable
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        // To update enabled value
        [XmlIgnore]
        public bool IsEnabled
        {
            // Each read looks up the property "token.enabled", for example "dec1.enabled". When
            // that property exists, its value overwrites the cached flag, so a value set here
            // lasts only until the next read finds it.
            get
            {
                Ion.Framework.Service.PropertyDescription property = Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(string.Format("{0}.enabled", token));
                if (property != null)
                {
                    // Throws if the property value is not text that Convert.ToBoolean accepts.
                    m_IsEnabled = Convert.ToBoolean(property.Value);
                }

                return m_IsEnabled;
            }
            set
            {
                m_IsEnabled = value;
            }
        }

        [XmlIgnore]
        private bool m_IsEnabled = true;

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // The token attribute must be read before ReadContent moves past the start element. It
            // is null when the attribute is absent.
            token = reader.GetAttribute("token");
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "Name":
                        Name = child.ReadElementContentAsString();
                        break;
                    case "UseCount":
                        UseCount = child.ReadElementContentAsInt();
                        break;
                    default:
                        // Unrecognized children are kept in Any, so WriteXml emits them again
                        // after UseCount.
                        Any = XmlMember.Append(Any, XmlMember.ReadElement(child));
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // The attribute has to be written before any child element. It is skipped for a null
            // token.
            if (token != null)
            {
                writer.WriteAttributeString("token", token);
            }
            writer.WriteElementString("Name", XmlMember.Schema, Name);
            writer.WriteElementString("UseCount", XmlMember.Schema, XmlConvert.ToString(UseCount));
            XmlMember.WriteAny(writer, Any);
        }

        #endregion
    }
}
