/*
 * Reads and writes a reference made of two child elements, Type and Token, by hand through
 * IXmlSerializable. WriteXml produces only the children; the enclosing element comes from whoever
 * calls it.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    /// <summary>
    /// Reference to one configuration (by type and token) in a Media2 profile request.
    /// </summary>
    [Serializable]
    public class ConfigurationRef : IXmlSerializable
    {
        public string Type { get; set; }

        public string Token { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            Ion.Services.Web.OnVif.Common.XmlMember.ReadContent(reader, child =>
            {
                // Matching uses the local name only; a duplicate Type or Token overwrites the
                // earlier value, and other elements are skipped.
                switch (child.LocalName)
                {
                    case "Type":
                        Type = child.ReadElementContentAsString();
                        break;
                    case "Token":
                        Token = child.ReadElementContentAsString();
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // Type is written even when null, giving an empty Type element; Token is omitted when
            // null, so Type "VideoEncoder" with no token writes just one element.
            writer.WriteElementString("Type", "http://www.onvif.org/ver20/media/wsdl", Type);
            if (Token != null)
            {
                writer.WriteElementString("Token", "http://www.onvif.org/ver20/media/wsdl", Token);
            }
        }

        #endregion
    }
}
