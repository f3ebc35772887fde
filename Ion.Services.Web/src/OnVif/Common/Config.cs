/*
 * A named, typed parameter set serialized by hand. Name and the qualified Type are attributes, and
 * Parameters is the only child element that is read or written.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class Config : IXmlSerializable
    {
        public ItemList Parameters { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public XmlQualifiedName Type { get; set; }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            Name = reader.GetAttribute("Name");
            // Both attributes are read while the reader is still on the start element. The raw
            // Type text is passed to XmlMember.ReadQualifiedName along with the reader.
            Type = XmlMember.ReadQualifiedName(reader, reader.GetAttribute("Type"));
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "Parameters":
                        Parameters = XmlMember.Read<ItemList>(child);
                        break;
                    default:
                        // Any other child is skipped and lost.
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // Attributes must come before the Parameters element, and a null Name writes no Name
            // attribute.
            if (Name != null)
            {
                writer.WriteAttributeString("Name", Name);
            }
            XmlMember.WriteQualifiedNameAttribute(writer, "Type", Type);
            XmlMember.Write(writer, "Parameters", XmlMember.Schema, Parameters);
        }

        #endregion
    }
}
