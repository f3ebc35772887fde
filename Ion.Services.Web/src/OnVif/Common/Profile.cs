/*
 * Reads and writes a profile by hand through IXmlSerializable: first the token and fixed
 * attributes, then Name and each configuration as child elements in the namespace from
 * XmlMember.Schema. ProfileExtension, by contrast, uses attribute-driven XmlSerializer mapping.
 * ReadXml and WriteXml mirror each other, so a new configuration property needs both a case in the
 * reader's switch and a call in the writer.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    /// <summary>
    /// Media (ver10) profile: a named set of configurations of one video source.
    /// </summary>
    [Serializable]
    public class Profile : IXmlSerializable
    {
        public string Name { get; set; }

        public VideoSourceConfiguration VideoSourceConfiguration { get; set; }

        public AudioSourceConfiguration AudioSourceConfiguration { get; set; }

        public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }

        public AudioEncoderConfiguration AudioEncoderConfiguration { get; set; }

        public VideoAnalyticsConfiguration VideoAnalyticsConfiguration { get; set; }

        public PTZConfiguration PTZConfiguration { get; set; }

        public MetadataConfiguration MetadataConfiguration { get; set; }

        public ProfileExtension Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        /// <summary>
        /// The @ prefix lets the C# keyword fixed serve as the property name, and fixedSpecified
        /// records whether the attribute was present.
        /// </summary>
        [XmlAttribute]
        public bool @fixed { get; set; }

        [XmlIgnore]
        public bool fixedSpecified { get; set; }

        /// <summary>
        /// Board whose listener the profile belongs to (multi-board units).
        /// </summary>
        [XmlIgnore]
        public int BoardId { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Attributes are read first, while the reader still sits on the profile element, and only
        /// then are the children visited. BoardId is never touched here.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // GetAttribute returns null when the attribute is missing, so token then becomes null
            // and does not keep an earlier value.
            token = reader.GetAttribute("token");
            string isFixed = reader.GetAttribute("fixed");
            if (isFixed != null)
            {
                // XmlConvert.ToBoolean accepts true, false, 1 and 0 and throws FormatException on
                // anything else. A missing attribute leaves @fixed and fixedSpecified as they
                // were.
                @fixed = XmlConvert.ToBoolean(isFixed);
                fixedSpecified = true;
            }
            XmlMember.ReadContent(reader, child =>
            {
                // Children are matched by local name only. Unknown ones are skipped, and a
                // repeated element replaces the value read before it.
                switch (child.LocalName)
                {
                    case "Name":
                        Name = child.ReadElementContentAsString();
                        break;
                    case "VideoSourceConfiguration":
                        VideoSourceConfiguration = XmlMember.Read<VideoSourceConfiguration>(child);
                        break;
                    case "AudioSourceConfiguration":
                        AudioSourceConfiguration = XmlMember.Read<AudioSourceConfiguration>(child);
                        break;
                    case "VideoEncoderConfiguration":
                        VideoEncoderConfiguration = XmlMember.Read<VideoEncoderConfiguration>(child);
                        break;
                    case "AudioEncoderConfiguration":
                        AudioEncoderConfiguration = XmlMember.Read<AudioEncoderConfiguration>(child);
                        break;
                    case "VideoAnalyticsConfiguration":
                        VideoAnalyticsConfiguration = XmlMember.Read<VideoAnalyticsConfiguration>(child);
                        break;
                    case "PTZConfiguration":
                        PTZConfiguration = XmlMember.Read<PTZConfiguration>(child);
                        break;
                    case "MetadataConfiguration":
                        MetadataConfiguration = XmlMember.Read<MetadataConfiguration>(child);
                        break;
                    case "Extension":
                        Extension = XmlMember.Read<ProfileExtension>(child);
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// Attributes must come before any child element, because an XmlWriter cannot add
        /// attributes once an element's content has started.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (token != null)
            {
                writer.WriteAttributeString("token", token);
            }
            // The fixed attribute is written only when fixedSpecified is set. For example, a
            // profile read with token="a" alone writes token="a" back and no fixed.
            if (fixedSpecified)
            {
                writer.WriteAttributeString("fixed", XmlConvert.ToString(@fixed));
            }
            // Name is written as an element unconditionally, while the configurations below go
            // through XmlMember.Write.
            writer.WriteElementString("Name", XmlMember.Schema, Name);
            XmlMember.Write(writer, "VideoSourceConfiguration", XmlMember.Schema, VideoSourceConfiguration);
            XmlMember.Write(writer, "AudioSourceConfiguration", XmlMember.Schema, AudioSourceConfiguration);
            XmlMember.Write(writer, "VideoEncoderConfiguration", XmlMember.Schema, VideoEncoderConfiguration);
            XmlMember.Write(writer, "AudioEncoderConfiguration", XmlMember.Schema, AudioEncoderConfiguration);
            XmlMember.Write(writer, "VideoAnalyticsConfiguration", XmlMember.Schema, VideoAnalyticsConfiguration);
            XmlMember.Write(writer, "PTZConfiguration", XmlMember.Schema, PTZConfiguration);
            XmlMember.Write(writer, "MetadataConfiguration", XmlMember.Schema, MetadataConfiguration);
            XmlMember.Write(writer, "Extension", XmlMember.Schema, Extension);
        }

        #endregion
    }

    /// <summary>
    /// Adds audio output and decoder configurations and a further nested extension, with catch-all
    /// members for unmapped content. Profile.ReadXml reads it through XmlMember.Read.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ProfileExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public AudioOutputConfiguration AudioOutputConfiguration { get; set; }

        public AudioDecoderConfiguration AudioDecoderConfiguration { get; set; }

        public ProfileExtension2 Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
