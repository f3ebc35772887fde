using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ion.Services.Core
{
    /// <summary>
    /// Encrypts the secrets kept in the configuration files (Wi-Fi pass keys) with a key of the
    /// device (a part of the interface GUID). The current format is AES-256: "v2:" followed by the
    /// base 64 of a random IV and the cipher text, under the SHA-256 of the key. The older format,
    /// AES-128 under the 16 characters of the key themselves (also the IV), is still read and is
    /// rewritten in the current one (MigrateToLatest).
    /// </summary>
    public static class StringEncryptionUtility
    {
        private const string c_LatestPrefix = "v2:";

        public static string Encrypt(string value, string key)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = DeriveKey(key);
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var encryptor = aes.CreateEncryptor())
                    using (var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
                        crypto.Write(bytes, 0, bytes.Length);
                        crypto.FlushFinalBlock();
                        return c_LatestPrefix + Convert.ToBase64String(output.ToArray());
                    }
                }
            }
        }

        public static string Decrypt(string encryptedValue, string key)
        {
            if (string.IsNullOrEmpty(encryptedValue))
            {
                return string.Empty;
            }

            if (RequiresMigration(encryptedValue))
            {
                return DecryptLegacy(encryptedValue, key);
            }

            var data = Convert.FromBase64String(encryptedValue.Substring(c_LatestPrefix.Length));
            using (var aes = Aes.Create())
            {
                aes.Key = DeriveKey(key);
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        /// <summary>
        /// Whether the value is stored in an older format than the current one.
        /// </summary>
        public static bool RequiresMigration(string encryptedValue)
        {
            return !string.IsNullOrEmpty(encryptedValue) && !encryptedValue.StartsWith(c_LatestPrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Rewrites an older value in the current format; a current value is returned as it is.
        /// </summary>
        public static string MigrateToLatest(string encryptedValue, string key)
        {
            return RequiresMigration(encryptedValue) ? Encrypt(DecryptLegacy(encryptedValue, key), key) : encryptedValue;
        }

        private static byte[] DeriveKey(string key)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
            }
        }

        private static string DecryptLegacy(string encryptedValue, string key)
        {
            var keyBytes = new byte[16];
            var raw = Encoding.UTF8.GetBytes(key ?? string.Empty);
            Array.Copy(raw, keyBytes, Math.Min(raw.Length, keyBytes.Length));
            using (var aes = Aes.Create())
            {
                aes.Key = keyBytes;
                aes.IV = keyBytes;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var data = Convert.FromBase64String(encryptedValue);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }
    }
}
