using System;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The recorder's encryption header object: scheme (mode 2 is AES-XTS), the initial IV, the
    /// data key with its IV encrypted by the password key, and the validation block that tells
    /// whether a password decrypts the key.
    /// </summary>
    public class AsfEncryptionHeaderObject : AsfObject
    {
        public enum EncryptionScheme : uint
        {
            UNKNOWN = 0,
            AES_XTS = 2,
            // Other spelling used by other parts (same value).
            XtsAes256 = AES_XTS,
        }

        private const int IV_SIZE = 8;
        private const int KEY_AND_IV_SIZE = 64 + IV_SIZE;
        private const int VALIDATION_SIZE = 16;

        internal AsfEncryptionHeaderObject(Guid id, ulong size, long position, BinaryReader reader)
            : base(id, size, position)
        {
            uint mode = reader.ReadUInt32();
            Scheme = mode == (uint)EncryptionScheme.AES_XTS ? EncryptionScheme.AES_XTS : EncryptionScheme.UNKNOWN;
            if (Scheme == EncryptionScheme.AES_XTS)
            {
                IV0 = reader.ReadBytes(IV_SIZE);
                EncryptedKey = reader.ReadBytes(KEY_AND_IV_SIZE);
                Validation = reader.ReadBytes(VALIDATION_SIZE);
                if (IV0.Length != IV_SIZE || EncryptedKey.Length != KEY_AND_IV_SIZE || Validation.Length != VALIDATION_SIZE)
                    throw new EndOfStreamException("Truncated encryption header.");
            }
        }

        public EncryptionScheme Scheme { get; private set; }

        public byte[] IV0 { get; private set; }

        public byte[] EncryptedKey { get; private set; }

        public byte[] Validation { get; private set; }
    }
}
