/*
 * Serializes a stream request by hand through IXmlSerializable and defines its transport and enum
 * types. ReadXml maps the Stream text onto StreamType, reads Transport with XmlMember.Read, and
 * keeps unknown children in Any. WriteXml emits Stream, Transport and then Any, in that order.
 * Transport nests through Tunnel, and the enums carry XmlEnum names wherever their XML text
 * differs from the C# name.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    /// <summary>
    /// Stream type and transport a client asks for in GetStreamUri.
    /// </summary>
    [Serializable]
    public class StreamSetup : IXmlSerializable
    {
        /// <summary>
        /// The default value is RTPUnicast, so a new instance writes RTP-Unicast.
        /// </summary>
        public StreamType Stream { get; set; }

        public Transport Transport { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "Stream":
                        // Only the exact trimmed text RTP-Multicast gives RTPMulticast. For
                        // example, " RTP-Multicast " matches, while RTP-multicast, an empty string
                        // or any other text falls back to RTPUnicast, because the comparison is
                        // ordinal and case-sensitive.
                        Stream = child.ReadElementContentAsString().Trim() == "RTP-Multicast" ? StreamType.RTPMulticast : StreamType.RTPUnicast;
                        break;
                    case "Transport":
                        Transport = XmlMember.Read<Transport>(child);
                        break;
                    default:
                        // The array returned by XmlMember.Append from Any and the element just
                        // read replaces Any, so unknown children are held for writing back.
                        Any = XmlMember.Append(Any, XmlMember.ReadElement(child));
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // This mirrors ReadXml's mapping, so a value that was read writes back as the same
            // text.
            writer.WriteElementString("Stream", XmlMember.Schema, Stream == StreamType.RTPMulticast ? "RTP-Multicast" : "RTP-Unicast");
            XmlMember.Write(writer, "Transport", XmlMember.Schema, Transport);
            XmlMember.WriteAny(writer, Any);
        }

        #endregion
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Transport
    {
        public TransportProtocol Protocol { get; set; }

        /// <summary>
        /// Tunnel holds another Transport of the same shape, so transports can nest to any depth. A
        /// null Tunnel ends the chain.
        /// </summary>
        public Transport Tunnel { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum StreamType
    {
        /// <summary>
        /// XmlEnum supplies the hyphenated XML text that a C# enum member name cannot hold.
        /// </summary>
        [XmlEnum("RTP-Unicast")] RTPUnicast,
        [XmlEnum("RTP-Multicast")] RTPMulticast
    }

    /// <summary>
    /// Transport of a media stream. Unknown, the default, stands for a request that names none.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum TransportProtocol
    {
        Unknown,
        UDP,
        TCP,
        RTSP,
        HTTP
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum ReceiverMode
    {
        /// <summary>
        /// Unknown is declared last, so default(ReceiverMode) is AutoConnect, not Unknown.
        /// </summary>
        AutoConnect,
        AlwaysConnect,
        NeverConnect,
        Unknown
    }
}
