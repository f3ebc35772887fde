/*
 * Two static helpers. One reads an XML file from start to finish to test whether it is well
 * formed; the other sets a node's attribute, adding the attribute first if the node lacks it.
 */
namespace Ion.Framework.Helpers
{
    using System.Xml;

    /// <summary>
    /// XML Helper methods
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// Determine if the XML is well formed
        /// </summary>
        /// <param name="path">xml</param>
        /// <returns>well formed</returns>
        public static bool IsXmlFileWellFormed(string path)
        {
            using (var reader = new XmlTextReader(path))
            {
                // With no resolver, external DTDs and entities are not fetched while reading.
                reader.XmlResolver = null;

                try
                {
                    while (reader.Read())
                    {
                        // Ignore
                    }
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        public static void CreateOrUpdateAttribute(XmlNode node, string name, object value)
        {
            var attribute = node.Attributes[name];

            // Create the process attribute
            if (attribute == null)
            {
                attribute = node.OwnerDocument.CreateAttribute(name);
                node.Attributes.Append(attribute);
            }

            // The value is stored as its ToString text; a null value throws here.
            attribute.Value = value.ToString();
        }        
    }
}
