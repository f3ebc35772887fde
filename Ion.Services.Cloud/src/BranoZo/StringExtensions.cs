using System.Security;

namespace Ion.Services.Cloud.BranoZo
{
    internal static class StringExtensions
    {
        /// <summary>
        /// The text with the characters XML reserves (&lt; &gt; &amp; &quot; &apos;) escaped, so it
        /// can stand as element content.
        /// </summary>
        public static string ToXml(this string text)
        {
            return SecurityElement.Escape(text);
        }
    }
}
