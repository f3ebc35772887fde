/*
 * Reads and writes a multicast setting by hand through IXmlSerializable instead of through
 * attributes. Address, Port, TTL and AutoStart are matched by element name, and any other child
 * element is collected into Any. Writing emits the same four elements in a fixed order in the
 * XmlMember.Schema namespace, then writes Any back out. XmlSerializer calls ReadXml and WriteXml
 * for this type, so the XmlAnyElement and XmlAnyAttribute markers on the members are not
 * consulted.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class MulticastConfiguration : IXmlSerializable
    {
        public IPAddress Address { get; set; }

        public int Port { get; set; }

        public int TTL { get; set; }

        public bool AutoStart { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        #region IXmlSerializable Members

        /// <summary>
        /// Returning null is the expected answer when an IXmlSerializable type supplies no schema
        /// of its own.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Skips whitespace and declarations so the reader sits on this element before its
            // children are visited.
            reader.MoveToContent();
            XmlMember.ReadContent(reader, child =>
            {
                // Children are matched on local name only, so an Address element in any namespace
                // binds to Address.
                switch (child.LocalName)
                {
                    case "Address":
                        Address = XmlMember.Read<IPAddress>(child);
                        break;
                    case "Port":
                        // ReadElementContentAsInt throws if the text is not an integer, so one bad
                        // Port aborts the whole read.
                        Port = child.ReadElementContentAsInt();
                        break;
                    case "TTL":
                        TTL = child.ReadElementContentAsInt();
                        break;
                    case "AutoStart":
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0 with surrounding
                        // whitespace; for example, "1" sets AutoStart to true, and any other text
                        // throws FormatException.
                        AutoStart = XmlConvert.ToBoolean(child.ReadElementContentAsString());
                        break;
                    default:
                        // The current Any and the unknown element go to XmlMember.Append, and the
                        // result replaces Any, so every unrecognized child is handed over rather
                        // than dropped.
                        Any = XmlMember.Append(Any, XmlMember.ReadElement(child));
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // Port and TTL are written even when 0, since they have no Specified flags.
            XmlMember.Write(writer, "Address", XmlMember.Schema, Address);
            writer.WriteElementString("Port", XmlMember.Schema, XmlConvert.ToString(Port));
            writer.WriteElementString("TTL", XmlMember.Schema, XmlConvert.ToString(TTL));
            // XmlConvert writes lowercase "true" or "false", the xs:boolean form, where
            // bool.ToString would give "True".
            writer.WriteElementString("AutoStart", XmlMember.Schema, XmlConvert.ToString(AutoStart));
            XmlMember.WriteAny(writer, Any);
        }

        #endregion
    }
}
