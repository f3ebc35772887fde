using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Reads XML from files the unit did not write itself (support packages), refusing DTDs and
    /// external entities.
    /// </summary>
    public static class SafeXmlReader
    {
        /// <summary>
        /// The XML text of the stream, for XmlDocument.LoadXml.
        /// </summary>
        public static string ReadXmlContent(Stream stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                return XDocument.Load(reader).ToString();
            }
        }
    }
}
