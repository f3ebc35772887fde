/*
 * Reads and writes a PTZ speed by hand through IXmlSerializable, as optional PanTilt and Zoom
 * children in the namespace named by XmlMember.Schema.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class PTZSpeed : IXmlSerializable
    {
        public Vector2D PanTilt { get; set; }

        public Vector1D Zoom { get; set; }

        #region IXmlSerializable Members

        /// <summary>
        /// No schema is supplied, which IXmlSerializable allows.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Moves past whitespace and declarations to the element itself before its children are
            // visited.
            reader.MoveToContent();
            XmlMember.ReadContent(reader, child =>
            {
                // Children are matched by local name only, and any other child is skipped. A
                // repeated PanTilt or Zoom overwrites the one read before it.
                switch (child.LocalName)
                {
                    case "PanTilt":
                        PanTilt = XmlMember.Read<Vector2D>(child);
                        break;
                    case "Zoom":
                        Zoom = XmlMember.Read<Vector1D>(child);
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // PanTilt is written before Zoom, and this call order sets the element order.
            XmlMember.Write(writer, "PanTilt", XmlMember.Schema, PanTilt);
            XmlMember.Write(writer, "Zoom", XmlMember.Schema, Zoom);
        }

        #endregion
    }
}
