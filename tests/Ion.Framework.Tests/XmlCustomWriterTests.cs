/*
 * Writes a small document through XmlCustomWriter with SuppressEmptyNode set and compares the
 * exact output. The CDATA text and the tab character entity must stay inside their own elements.
 * The element written with no content must be left out entirely.
 */
using System.IO;
using System.Text;
using System.Xml;
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    public class XmlCustomWriterTests
    {
        [Fact]
        public void CDataAndCharacterEntityStayInsideTheirElement()
        {
            MemoryStream stream = new MemoryStream();
            // With no declaration and no byte-order mark, the stream's bytes decode to exactly the
            // expected string.
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Encoding = new UTF8Encoding(false) };
            using (XmlCustomWriter writer = new XmlCustomWriter(stream, settings))
            {
                writer.SuppressEmptyNode = true;
                writer.WriteStartElement("Config");
                writer.WriteStartElement("Script");
                writer.WriteCData("a < b");
                writer.WriteEndElement();
                writer.WriteStartElement("Separator");
                writer.WriteCharEntity('\t');
                writer.WriteEndElement();
                writer.WriteStartElement("Empty");
                writer.WriteEndElement();
                writer.WriteEndElement();
                // Flushing pushes buffered output into the stream. ToArray is called after the
                // writer is disposed, which MemoryStream allows even once closed.
                writer.Flush();
            }

            Assert.Equal("<Config><Script><![CDATA[a < b]]></Script><Separator>&#x9;</Separator></Config>", Encoding.UTF8.GetString(stream.ToArray()));
        }
    }
}
