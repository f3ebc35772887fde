// Stand-in for the XTSSharp library (not served by any registry): XTS-AES-256.
using System;
using System.Security.Cryptography;

namespace XTSSharp
{
    /// <summary>
    /// XTS-AES with two 256-bit AES keys.
    /// </summary>
    public class XtsAes256 : Xts
    {
        private const int KEY_LENGTH = 32;

        protected XtsAes256(byte[] key1, byte[] key2)
            : base(Aes.Create, key1, key2)
        {
        }

        /// <summary>
        /// Takes the 64-byte XTS key: the data key, then the tweak key.
        /// </summary>
        public static Xts Create(byte[] key)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            if (key.Length != 2 * KEY_LENGTH)
                throw new ArgumentException("The XTS-AES-256 key must be 64 bytes.", "key");

            byte[] key1 = new byte[KEY_LENGTH];
            byte[] key2 = new byte[KEY_LENGTH];
            Buffer.BlockCopy(key, 0, key1, 0, KEY_LENGTH);
            Buffer.BlockCopy(key, KEY_LENGTH, key2, 0, KEY_LENGTH);
            return new XtsAes256(key1, key2);
        }

        public static Xts Create(byte[] key1, byte[] key2)
        {
            if (key1 == null || key1.Length != KEY_LENGTH)
                throw new ArgumentException("The data key must be 32 bytes.", "key1");
            if (key2 == null || key2.Length != KEY_LENGTH)
                throw new ArgumentException("The tweak key must be 32 bytes.", "key2");
            return new XtsAes256(key1, key2);
        }
    }
}
