using System;
using System.Globalization;
using System.Security;
using System.Text;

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
        public static string ToXml(this string value)
        {
            return value == null ? null : SecurityElement.Escape(value);
        }

        /// <summary>
        /// Reverses ToXml.
        /// </summary>
        public static string FromXml(this string value)
        {
            if (value == null)
                return null;
            return value.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        private static readonly string[] s_SizeUnits = { "B", "KB", "MB", "GB", "TB", "PB" };

        /// <summary>
        /// A byte count in the largest unit (1024 based) it reaches, with one decimal:
        /// 1536 gives "1.5 KB".
        /// </summary>
        public static string BytesToReadable(long bytes)
        {
            return BytesToReadable(bytes, bytes);
        }

        /// <summary>
        /// A byte count in the unit the reference size would take, so that two sizes read side by
        /// side ("512.0 MB / 2048.0 MB").
        /// </summary>
        public static string BytesToReadable(long bytes, long reference)
        {
            int unit = 0;
            double scaled = Math.Abs((double)reference);
            while (scaled >= 1024 && unit < s_SizeUnits.Length - 1)
            {
                scaled /= 1024;
                unit++;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0:0.0} {1}", bytes / Math.Pow(1024, unit), s_SizeUnits[unit]);
        }

        /// <summary>
        /// The first length bytes as upper-case hex pairs ("01A2FF").
        /// </summary>
        public static string ToHexString(byte[] data, int length)
        {
            if (data == null)
                return string.Empty;
            length = Math.Min(length, data.Length);
            StringBuilder sb = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++)
            {
                sb.Append(data[i].ToString("X2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// False for a null value.
        /// </summary>
        public static bool StringStartsWithIgnoreCase(string value, string prefix)
        {
            return value != null && prefix != null && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Index of the last c in the builder; -1 when there is none.
        /// </summary>
        public static int LastIndexOf(char c, StringBuilder value)
        {
            for (int i = value.Length - 1; i >= 0; i--)
            {
                if (value[i] == c)
                    return i;
            }
            return -1;
        }
    }
}
