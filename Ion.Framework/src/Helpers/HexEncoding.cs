using System;
using System.Collections.Generic;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Text of hexadecimal digits ("0A 1b") to bytes and back.
    /// </summary>
    public static class HexEncoding
    {
        /// <summary>
        /// Whether the text holds hexadecimal digits only (at least one).
        /// </summary>
        public static bool InHexFormat(string hexString)
        {
            if (string.IsNullOrEmpty(hexString))
                return false;
            foreach (char c in hexString)
            {
                if (!Uri.IsHexDigit(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The bytes the hexadecimal digits of the text give, two digits a byte. Other characters
        /// are skipped; discarded counts them, and an odd last digit too.
        /// </summary>
        public static byte[] GetBytes(string hexString, out int discarded)
        {
            discarded = 0;
            List<char> digits = new List<char>();
            foreach (char c in hexString ?? string.Empty)
            {
                if (Uri.IsHexDigit(c))
                    digits.Add(c);
                else
                    discarded++;
            }
            if (digits.Count % 2 != 0)
            {
                discarded++;
                digits.RemoveAt(digits.Count - 1);
            }

            byte[] bytes = new byte[digits.Count / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)((Uri.FromHex(digits[2 * i]) << 4) | Uri.FromHex(digits[2 * i + 1]));
            }
            return bytes;
        }
    }
}
