/*
 * Defines ver20 media reply types that implement IXmlSerializable by hand. Most carry nothing:
 * reading skips each child node handed to the callback, and writing emits one empty element named
 * after the class. CreateOSDResponse is the exception and reads and writes one OSDToken child.
 * Each WriteXml literal must match its class name, which XmlRoot uses as the root name.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2
{
    /// <summary>
    /// Maps the empty DeleteProfileResponse element in the ver20 media namespace.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class DeleteProfileResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Each node handed to the callback is skipped, so the object keeps nothing from the
            // input.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole DeleteProfileResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("DeleteProfileResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty type with the same skip-and-empty pattern as DeleteProfileResponse.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class RemoveConfigurationResponse : IXmlSerializable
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
        /// Writes the whole RemoveConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Start and end written back to back give a self-closing element.
            writer.WriteStartElement("RemoveConfigurationResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Ver20 twin of the Media type of the same name; only the XML namespace differs.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class SetAudioSourceConfigurationResponse : IXmlSerializable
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
        /// Writes the whole SetAudioSourceConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // This ver20 namespace literal must agree with the XmlRoot attribute on the class.
            writer.WriteStartElement("SetAudioSourceConfigurationResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Shares its name with a Media class; the C# namespace and the XML namespace both keep them
    /// apart.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class SetAudioEncoderConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Children are skipped, not parsed.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetAudioEncoderConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetAudioEncoderConfigurationResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty SetAudioOutputConfigurationResponse mapping in the ver20 media namespace.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class SetAudioOutputConfigurationResponse : IXmlSerializable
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
        /// Writes the whole SetAudioOutputConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Writes no children and no attributes.
            writer.WriteStartElement("SetAudioOutputConfigurationResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty type for the audio decoder configuration, mapped like its siblings.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class SetAudioDecoderConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Any child content is skipped.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetAudioDecoderConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetAudioDecoderConfigurationResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Ver20 twin of the Media SetMetadataConfigurationResponse.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class SetMetadataConfigurationResponse : IXmlSerializable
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
        /// Writes the whole SetMetadataConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Identical output on every call, since the type has no state.
            writer.WriteStartElement("SetMetadataConfigurationResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty DeleteOSDResponse mapping; CreateOSDResponse below is the only type here with data.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class DeleteOSDResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Skips each child.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole DeleteOSDResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("DeleteOSDResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The one type here with content, a single optional OSDToken child.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class CreateOSDResponse : IXmlSerializable
    {
        /// <summary>
        /// Null until an OSDToken child is read, and stays null if the element has none.
        /// </summary>
        public string OSDToken { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child =>
            {
                // Matches by local name only, so an OSDToken in any namespace is accepted; with
                // two of them, the later one wins.
                if (child.LocalName == "OSDToken")
                {
                    OSDToken = child.ReadElementContentAsString();
                }
                else
                {
                    // Other children are skipped so reading can continue past them.
                    child.Skip();
                }
            });
        }

        /// <summary>
        /// Writes the whole CreateOSDResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("CreateOSDResponse", "http://www.onvif.org/ver20/media/wsdl");
            // A null token writes an empty CreateOSDResponse element; a token "osd1" writes it
            // with one OSDToken child holding that text.
            if (OSDToken != null)
            {
                writer.WriteElementString("OSDToken", "http://www.onvif.org/ver20/media/wsdl", OSDToken);
            }
            // Closes the root after the optional child; without a child the writer uses the short
            // self-closing form.
            writer.WriteEndElement();
        }
    }
}
