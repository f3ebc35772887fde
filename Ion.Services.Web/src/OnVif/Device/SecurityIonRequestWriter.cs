/*
 * Returns an XML string, with no declaration, of a security.ion element that contains a users
 * element; the caller's callback writes the users element's children through the shared writer.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace Ion.Services.Web.OnVif.Device
{
    internal static class SecurityIonRequestWriter
    {
        public static string WriteUsers(System.Action<XmlWriter> writeUsers)
        {
            var builder = new StringBuilder();

            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true
            };

            using (var sw = new StringWriter(builder))
            using (var writer = XmlWriter.Create(sw, settings))
            {
                writer.WriteStartElement("security.ion");
                writer.WriteStartElement("users");
                writeUsers(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            // Read only after both using blocks dispose, so that the XmlWriter has flushed its
            // buffered output into the builder.
            return builder.ToString();
        }
    }
}
