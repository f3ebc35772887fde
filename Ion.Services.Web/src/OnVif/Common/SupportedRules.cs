/*
 * Serializes the supported rules by hand through IXmlSerializable. ReadXml dispatches each child
 * by local name, collects the repeated schema locations and rule descriptions into arrays, and
 * skips unknown children. WriteXml writes the locations, then the descriptions, then the
 * extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class SupportedRules : IXmlSerializable
    {
        /// <summary>
        /// XmlSerializer calls ReadXml and WriteXml for this class, so attributes like this one do
        /// not shape its XML.
        /// </summary>
        [XmlElement("RuleContentSchemaLocation")]
        public string[] RuleContentSchemaLocation { get; set; }

        [XmlElement("RuleDescription")]
        public ConfigDescription[] RuleDescription { get; set; }

        public SupportedRulesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Positions the reader on the element node before ReadContent walks its children.
            reader.MoveToContent();
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "RuleContentSchemaLocation":
                        // Every RuleContentSchemaLocation child adds one string, through the array
                        // that XmlMember.Append returns.
                        RuleContentSchemaLocation = XmlMember.Append(RuleContentSchemaLocation, child.ReadElementContentAsString());
                        break;
                    case "RuleDescription":
                        RuleDescription = XmlMember.Append(RuleDescription, XmlMember.Read<ConfigDescription>(child));
                        break;
                    case "Extension":
                        Extension = XmlMember.Read<SupportedRulesExtension>(child);
                        break;
                    default:
                        // Unrecognised children are dropped and are not written back.
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // A null array writes nothing. A null entry inside the array writes an empty element,
            // because WriteElementString emits one for a null value.
            if (RuleContentSchemaLocation != null)
            {
                foreach (string location in RuleContentSchemaLocation)
                {
                    writer.WriteElementString("RuleContentSchemaLocation", XmlMember.Schema, location);
                }
            }
            // Descriptions always follow the locations in the output, which fixes the element
            // order.
            XmlMember.WriteArray(writer, "RuleDescription", XmlMember.Schema, RuleDescription);
            XmlMember.Write(writer, "Extension", XmlMember.Schema, Extension);
        }

        #endregion
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SupportedRulesExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
