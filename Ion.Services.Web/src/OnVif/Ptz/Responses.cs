/*
 * XML forms of the PTZ operation responses, each built by hand through IXmlSerializable. Most
 * carry no data: ReadXml hands reading to XmlMember.ReadContent with a callback that skips each
 * child it receives, and WriteXml writes an element named after the type, in the PTZ namespace,
 * with nothing inside. SetPresetResponse and SendAuxiliaryCommandResponse each carry one string.
 * It is read from the child with the matching local name, and written as a child element only when
 * it is not null.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Ptz
{
    /// <summary>
    /// Data-free response: reading discards any content, and writing gives an empty
    /// AbsoluteMoveResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class AbsoluteMoveResponse : IXmlSerializable
    {
        /// <summary>
        /// The IXmlSerializable contract expects null here; no schema is described for this type.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The callback skips each child it is given, so nothing from the element is kept.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole AbsoluteMoveResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // The start and end calls come back to back, so the element has no attributes or
            // children.
            writer.WriteStartElement("AbsoluteMoveResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same empty pattern as AbsoluteMoveResponse, writing a bare ContinuousMoveResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class ContinuousMoveResponse : IXmlSerializable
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
        /// Writes the whole ContinuousMoveResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("ContinuousMoveResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same empty pattern, writing a bare RelativeMoveResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class RelativeMoveResponse : IXmlSerializable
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
        /// Writes the whole RelativeMoveResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("RelativeMoveResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same empty pattern, writing a bare StopResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class StopResponse : IXmlSerializable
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
        /// Writes the whole StopResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("StopResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same empty pattern, writing a bare GotoHomePositionResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class GotoHomePositionResponse : IXmlSerializable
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
        /// Writes the whole GotoHomePositionResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("GotoHomePositionResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same empty pattern, writing a bare SetHomePositionResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class SetHomePositionResponse : IXmlSerializable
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
        /// Writes the whole SetHomePositionResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetHomePositionResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same empty pattern, writing a bare GotoPresetResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class GotoPresetResponse : IXmlSerializable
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
        /// Writes the whole GotoPresetResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("GotoPresetResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same empty pattern, writing a bare RemovePresetResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class RemovePresetResponse : IXmlSerializable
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
        /// Writes the whole RemovePresetResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("RemovePresetResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same empty pattern, writing a bare SetConfigurationResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class SetConfigurationResponse : IXmlSerializable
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
        /// Writes the whole SetConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetConfigurationResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            writer.WriteEndElement();
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class SetPresetResponse : IXmlSerializable
    {
        /// <summary>
        /// Token of the preset. It stays null when the element read has no PresetToken child, and a
        /// null value leaves the child out on write.
        /// </summary>
        public string PresetToken { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child =>
            {
                // Children are matched by local name only, so a PresetToken in any namespace is
                // taken. If it appears twice, the last one wins.
                if (child.LocalName == "PresetToken")
                {
                    // ReadElementContentAsString moves the reader past the element itself, so only
                    // the other children need Skip.
                    PresetToken = child.ReadElementContentAsString();
                }
                else
                {
                    child.Skip();
                }
            });
        }

        /// <summary>
        /// Writes the whole SetPresetResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetPresetResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            // A null token writes no child, while an empty string writes an empty PresetToken
            // element.
            if (PresetToken != null)
            {
                writer.WriteElementString("PresetToken", "http://www.onvif.org/ver20/ptz/wsdl", PresetToken);
            }
            writer.WriteEndElement();
        }
    }

    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class SendAuxiliaryCommandResponse : IXmlSerializable
    {
        /// <summary>
        /// Text of the auxiliary command's answer; it is null when absent.
        /// </summary>
        public string AuxiliaryResponse { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child =>
            {
                // Matched by local name like PresetToken above; any other child is skipped.
                if (child.LocalName == "AuxiliaryResponse")
                {
                    AuxiliaryResponse = child.ReadElementContentAsString();
                }
                else
                {
                    child.Skip();
                }
            });
        }

        /// <summary>
        /// Writes the whole SendAuxiliaryCommandResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SendAuxiliaryCommandResponse", "http://www.onvif.org/ver20/ptz/wsdl");
            // The AuxiliaryResponse child appears only for a non-null value, so a null answer
            // writes a bare SendAuxiliaryCommandResponse element.
            if (AuxiliaryResponse != null)
            {
                writer.WriteElementString("AuxiliaryResponse", "http://www.onvif.org/ver20/ptz/wsdl", AuxiliaryResponse);
            }
            writer.WriteEndElement();
        }
    }
}
