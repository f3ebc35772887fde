/*
 * Provides two empty edge storage replies, each mapped to XML by hand. ReadXml passes every child
 * to Skip through XmlMember.ReadContent, so any content in a received reply is discarded. WriteXml
 * writes the full element in the edge storage namespace with no children, and neither class holds
 * state.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage
{
    [Serializable]
    [XmlRoot(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage", IsNullable = false)]
    public class SetEdgeStorageRecordingConfigResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Every child is skipped because there are no fields to fill, but the reader still has
            // to pass over them.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetEdgeStorageRecordingConfigResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // The element is always written empty, whatever was read.
            writer.WriteStartElement("SetEdgeStorageRecordingConfigResponse", "http://fenrero.com/wsdl/ver10/edgestorage");
            writer.WriteEndElement();
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage", IsNullable = false)]
    public class StartEdgeStorageEventRecordingResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole StartEdgeStorageEventRecordingResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("StartEdgeStorageEventRecordingResponse", "http://fenrero.com/wsdl/ver10/edgestorage");
            writer.WriteEndElement();
        }
    }
}
