/*
 * Reads and writes a recording job's state by hand through IXmlSerializable, delegating nested
 * types and arrays to XmlMember helpers. ReadXml positions the reader and then dispatches each
 * child element by its local name. WriteXml emits the four known members in a fixed order under
 * XmlMember.Schema. The small extension class beside it uses ordinary attribute-driven
 * serialization.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class RecordingJobStateInformation : IXmlSerializable
    {
        public string RecordingToken { get; set; }

        public string State { get; set; }

        /// <summary>
        /// Because the class implements IXmlSerializable, XmlSerializer calls ReadXml and WriteXml
        /// and ignores member attributes such as this one. Element names therefore come only from
        /// the strings in those methods.
        /// </summary>
        [XmlElement("Sources")]
        public RecordingJobStateSource[] Sources { get; set; }

        public RecordingJobStateInformationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is the usual choice for IXmlSerializable, so no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // This moves past whitespace, comments or a declaration onto the element itself before
            // its children are read.
            reader.MoveToContent();
            XmlMember.ReadContent(reader, child =>
            {
                // Matching uses the local name only, so a child with the right name in any
                // namespace is accepted.
                switch (child.LocalName)
                {
                    case "RecordingToken":
                        RecordingToken = child.ReadElementContentAsString();
                        break;
                    case "State":
                        State = child.ReadElementContentAsString();
                        break;
                    case "Sources":
                        // The array returned by XmlMember.Append from the current Sources and the
                        // newly read item replaces Sources. This lets several Sources children be
                        // taken in one after another.
                        Sources = XmlMember.Append(Sources, XmlMember.Read<RecordingJobStateSource>(child));
                        break;
                    case "Extension":
                        Extension = XmlMember.Read<RecordingJobStateInformationExtension>(child);
                        break;
                    default:
                        // Unrecognised children are skipped and dropped, so they do not come back
                        // on write.
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // XmlWriter.WriteElementString still emits an empty element when the value is null.
            writer.WriteElementString("RecordingToken", XmlMember.Schema, RecordingToken);
            writer.WriteElementString("State", XmlMember.Schema, State);
            XmlMember.WriteArray(writer, "Sources", XmlMember.Schema, Sources);
            XmlMember.Write(writer, "Extension", XmlMember.Schema, Extension);
        }

        #endregion
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobStateInformationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
