/*
 * Holds the AAC, G.711 and G.726 decoder options and an extension, and implements
 * IXmlSerializable, so XmlSerializer calls ReadXml and WriteXml instead of mapping the properties.
 * Reading sends each child element, by local name, to XmlMember.Read. Writing emits the four
 * members in a fixed order through XmlMember.Write.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class AudioDecoderConfigurationOptions : IXmlSerializable
    {
        public AACDecOptions AACDecOptions { get; set; }

        public G711DecOptions G711DecOptions { get; set; }

        public G726DecOptions G726DecOptions { get; set; }

        public AudioDecoderConfigurationOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null follows the IXmlSerializable convention: no inline schema is
            // supplied, and the XML shape is set only by ReadXml and WriteXml.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Children are matched on LocalName alone, so a known name in any namespace is
            // accepted, and a repeated element overwrites the earlier value.
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "AACDecOptions":
                        AACDecOptions = XmlMember.Read<AACDecOptions>(child);
                        break;
                    case "G711DecOptions":
                        G711DecOptions = XmlMember.Read<G711DecOptions>(child);
                        break;
                    case "G726DecOptions":
                        G726DecOptions = XmlMember.Read<G726DecOptions>(child);
                        break;
                    case "Extension":
                        Extension = XmlMember.Read<AudioDecoderConfigurationOptionsExtension>(child);
                        break;
                    default:
                        // Unrecognised children are skipped and discarded, so they do not survive
                        // a read followed by a write.
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // Output order is always AAC, G.711, G.726, then Extension, whatever order ReadXml met
            // them in.
            XmlMember.Write(writer, "AACDecOptions", XmlMember.Schema, AACDecOptions);
            XmlMember.Write(writer, "G711DecOptions", XmlMember.Schema, G711DecOptions);
            XmlMember.Write(writer, "G726DecOptions", XmlMember.Schema, G726DecOptions);
            XmlMember.Write(writer, "Extension", XmlMember.Schema, Extension);
        }

        #endregion
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioDecoderConfigurationOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
