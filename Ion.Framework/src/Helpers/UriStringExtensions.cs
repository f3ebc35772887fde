using System;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// String helpers for building addresses.
    /// </summary>
    public static class UriStringExtensions
    {
        /// <summary>
        /// Escapes a value (a user name or password, for example) so that it can stand in one part
        /// of an address: reserved characters such as ':' '@' '/' become %XX. Null stays null.
        /// </summary>
        public static string ToUri(this string value)
        {
            return value == null ? null : Uri.EscapeDataString(value);
        }
    }
}
