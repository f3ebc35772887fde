/*
 * Serializes an ONVIF user account by hand through IXmlSerializable, using the shared XmlMember
 * helpers to walk the child elements and to handle the nested extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class User : IXmlSerializable
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public UserLevel UserLevel { get; set; }

        public UserExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        #region IXmlSerializable Members

        /// <summary>
        /// No schema is supplied; returning null is what IXmlSerializable expects here.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Positions the reader on the User start tag. ReadContent then walks the children and
            // leaves the reader past the end tag.
            reader.MoveToContent();
            XmlMember.ReadContent(reader, child =>
            {
                // Children are matched by local name only, so elements with these names are taken
                // whatever their namespace.
                switch (child.LocalName)
                {
                    case "Username":
                        Username = child.ReadElementContentAsString();
                        break;
                    case "Password":
                        Password = child.ReadElementContentAsString();
                        break;
                    case "UserLevel":
                        // Whitespace around the name is dropped first. Enum.Parse is
                        // case-sensitive here and throws on a name that UserLevel does not
                        // declare.
                        UserLevel = (UserLevel)Enum.Parse(typeof(UserLevel), child.ReadElementContentAsString().Trim());
                        break;
                    case "Extension":
                        // The extension is deserialized by a serializer cached for its own element
                        // name and namespace, which also consumes the element.
                        Extension = XmlMember.Read<UserExtension>(child);
                        break;
                    default:
                        // Unknown children must still be consumed, because ReadContent needs each
                        // callback to move past its element.
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // An element is written even when Username is null, whereas a null Password produces
            // no element at all.
            writer.WriteElementString("Username", XmlMember.Schema, Username);
            if (Password != null)
            {
                writer.WriteElementString("Password", XmlMember.Schema, Password);
            }
            // ToString writes the enum member name, the same text ReadXml parses back.
            writer.WriteElementString("UserLevel", XmlMember.Schema, UserLevel.ToString());
            // Nothing is written when Extension is null.
            XmlMember.Write(writer, "Extension", XmlMember.Schema, Extension);
        }

        #endregion
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class UserExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
