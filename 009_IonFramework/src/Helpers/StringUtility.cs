using System;
using System.Security;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Escaping of text for URIs and XML.
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// Decodes the %XX escapes of a URI part ("my%20camera" gives "my camera").
        /// </summary>
        public static string FromUri(string value)
        {
            return value == null ? null : Uri.UnescapeDataString(value);
        }

        /// <summary>
        /// Escapes the XML special characters (&amp;, &lt;, &gt;, quotes).
        /// </summary>
        public static string ToXml(string value)
        {
            return value == null ? null : SecurityElement.Escape(value);
        }

        /// <summary>
        /// Reverses ToXml.
        /// </summary>
        public static string FromXml(string value)
        {
            if (value == null)
                return null;
            return value.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }
    }
}
