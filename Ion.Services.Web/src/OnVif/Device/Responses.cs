/*
 * Hand-written XML bodies for device responses. Each class implements IXmlSerializable: ReadXml
 * walks the element's children through XmlMember.ReadContent, and WriteXml emits the full element
 * in the ONVIF device namespace. Eight of the nine classes carry no data, so reading skips every
 * child and writing produces an empty element. GetWsdlUrlResponse alone carries a value, its
 * WsdlUrl.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Empty acknowledgement for CreateUsers; the classes after it up to GetWsdlUrlResponse repeat
    /// this read and write pattern with their own element names.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class CreateUsersResponse : IXmlSerializable
    {
        /// <summary>
        /// No schema is supplied; IXmlSerializable implementations return null here.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Every child is skipped, so extra content in a received body is tolerated and
            // discarded.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole CreateUsersResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Nothing is written between start and end, so XmlWriter closes the element with a
            // short empty tag.
            writer.WriteStartElement("CreateUsersResponse", "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty acknowledgement for DeleteUsers.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class DeleteUsersResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Skip moves the reader past each child's end tag, so nothing inside is kept.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole DeleteUsersResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("DeleteUsersResponse", "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty acknowledgement for SetUser.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetUserResponse : IXmlSerializable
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
        /// Writes the whole SetUserResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // The element name is written literally here, so it stays tied to this class rather
            // than to any XmlRoot naming.
            writer.WriteStartElement("SetUserResponse", "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty acknowledgement for SetDNS.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetDNSResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Any DNS data echoed inside the element is discarded on read.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetDNSResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetDNSResponse", "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty acknowledgement for SetHostname.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetHostnameResponse : IXmlSerializable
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
        /// Writes the whole SetHostnameResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetHostnameResponse", "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty acknowledgement for SetNTP.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetNTPResponse : IXmlSerializable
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
        /// Writes the whole SetNTPResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetNTPResponse", "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty acknowledgement for SetNetworkDefaultGateway.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetNetworkDefaultGatewayResponse : IXmlSerializable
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
        /// Writes the whole SetNetworkDefaultGatewayResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetNetworkDefaultGatewayResponse", "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty acknowledgement for SetZeroConfiguration.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetZeroConfigurationResponse : IXmlSerializable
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
        /// Writes the whole SetZeroConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetZeroConfigurationResponse", "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The only body here with data: a single WsdlUrl, read back and written out by hand.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class GetWsdlUrlResponse : IXmlSerializable
    {
        [XmlElement(DataType = "anyURI")]
        public string WsdlUrl { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Children are matched by local name only, so a WsdlUrl in any namespace is taken; if
            // several appear, the last one wins.
            XmlMember.ReadContent(reader, child =>
            {
                if (child.LocalName == "WsdlUrl")
                {
                    // ReadElementContentAsString moves past the element's end tag, as Skip does in
                    // the other branch, so both branches leave the reader after the child.
                    WsdlUrl = child.ReadElementContentAsString();
                }
                else
                {
                    child.Skip();
                }
            });
        }

        /// <summary>
        /// Writes the whole GetWsdlUrlResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("GetWsdlUrlResponse", "http://www.onvif.org/ver10/device/wsdl");
            // A null URL omits the element entirely, while an empty string writes an empty WsdlUrl
            // element.
            if (WsdlUrl != null)
            {
                writer.WriteElementString("WsdlUrl", "http://www.onvif.org/ver10/device/wsdl", WsdlUrl);
            }
            writer.WriteEndElement();
        }
    }
}
