/*
 * Holds a system reboot reply with an optional Message text, and maps it to and from XML by hand.
 * ReadXml keeps a Message child and skips every other child. WriteXml writes the response element
 * in the device namespace and leaves Message out when it is null.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.FENRERO.Deadmanswitch
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetSystemRebootResponse : IXmlSerializable
    {
        public string Message { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child =>
            {
                if (child.LocalName == "Message")
                {
                    // A second Message child overwrites the first, and an empty Message element
                    // reads as an empty string.
                    Message = child.ReadElementContentAsString();
                }
                else
                {
                    child.Skip();
                }
            });
        }

        /// <summary>
        /// Writes the whole SetSystemRebootResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetSystemRebootResponse", "http://www.onvif.org/ver10/device/wsdl");
            if (Message != null)
            {
                writer.WriteElementString("Message", "http://www.onvif.org/ver10/device/wsdl", Message);
            }
            writer.WriteEndElement();
        }
    }
}
