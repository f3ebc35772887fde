/*
 * Reads the embedded product definitions XML as text on first access and keeps it in a static
 * field for later reads.
 */
using System.IO;
using System.Reflection;

namespace Ion.Framework.Properties
{
    /// <summary>
    /// The framework's embedded data files.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Manifest name: default namespace, folder path and file name joined by dots, so renaming
        /// or moving the file changes it.
        /// </summary>
        private const string c_ProductDefinitionsResource = "Ion.Framework.Properties.Product.Definitions.xml";
        private static string s_ProductDefinitions;

        /// <summary>
        /// The default product definitions (Properties/Product.Definitions.xml).
        /// </summary>
        internal static string Product_Definitions
        {
            get
            {
                if (s_ProductDefinitions == null)
                {
                    // A missing resource yields a null stream, which the StreamReader constructor
                    // rejects with ArgumentNullException.
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(c_ProductDefinitionsResource))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        s_ProductDefinitions = reader.ReadToEnd();
                    }
                }
                return s_ProductDefinitions;
            }
        }
    }
}
