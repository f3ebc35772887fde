/*
 * Serializes one source of a recording job's state by hand through IXmlSerializable. ReadXml
 * dispatches children by local name into the typed members. Any other child is read as an element
 * and added to Any, which WriteXml emits after the known elements. Nested values go through the
 * XmlMember helpers.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class RecordingJobStateSource : IXmlSerializable
    {
        public SourceReference SourceToken { get; set; }

        public string State { get; set; }

        public RecordingJobStateTracks Tracks { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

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
                    case "SourceToken":
                        SourceToken = XmlMember.Read<SourceReference>(child);
                        break;
                    case "State":
                        State = child.ReadElementContentAsString();
                        break;
                    case "Tracks":
                        Tracks = XmlMember.Read<RecordingJobStateTracks>(child);
                        break;
                    default:
                        // Unknown children are kept rather than skipped. The array that
                        // XmlMember.Append returns, built from Any and the element just read,
                        // replaces Any.
                        Any = XmlMember.Append(Any, XmlMember.ReadElement(child));
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // The write order is SourceToken, State, Tracks and then any extra elements. Extra
            // elements read from anywhere among the children therefore come back after the known
            // ones.
            XmlMember.Write(writer, "SourceToken", XmlMember.Schema, SourceToken);
            writer.WriteElementString("State", XmlMember.Schema, State);
            XmlMember.Write(writer, "Tracks", XmlMember.Schema, Tracks);
            XmlMember.WriteAny(writer, Any);
        }

        #endregion
    }
}
