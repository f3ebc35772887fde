/*
 * Checks two things about StringEncryptionUtility. A value written now hides its plaintext, needs
 * no migration and decrypts only with its own key. A value in the older format is recognised,
 * decrypted, and migrated into one that round-trips. The older value is built directly with Aes,
 * so the test does not rely on the utility to produce it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// The stored Wi-Fi pass keys: written in the current format, older values read and rewritten.
    /// </summary>
    public class StringEncryptionUtilityTests
    {
        private const string Key = "8D1E2B7C0A3F4E51";

        [Fact]
        public void PassKeyIsStoredEncryptedAndReadBackWithItsKeyOnly()
        {
            string stored = StringEncryptionUtility.Encrypt("wifi-secret", Key);
            Assert.DoesNotContain("wifi-secret", stored);
            Assert.False(StringEncryptionUtility.RequiresMigration(stored));
            Assert.Equal("wifi-secret", StringEncryptionUtility.Decrypt(stored, Key));
            // A different key of the same 16-character length must raise a cryptographic exception
            // rather than return wrong text.
            Assert.ThrowsAny<CryptographicException>(() => StringEncryptionUtility.Decrypt(stored, "0000000000000000"));
        }

        [Fact]
        public void OlderFormatIsReadAndMigrated()
        {
            // AES-128 under the 16 characters of the key, also used as the IV.
            byte[] key = Encoding.UTF8.GetBytes(Key);
            string legacy;
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = key;
                byte[] plain = Encoding.UTF8.GetBytes("old-secret");
                // The result is Base64 of the bare ciphertext, with nothing marking its format,
                // and RequiresMigration must still tell it apart from the current form.
                legacy = Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }

            Assert.True(StringEncryptionUtility.RequiresMigration(legacy));
            Assert.Equal("old-secret", StringEncryptionUtility.Decrypt(legacy, Key));
            string migrated = StringEncryptionUtility.MigrateToLatest(legacy, Key);
            Assert.False(StringEncryptionUtility.RequiresMigration(migrated));
            Assert.Equal("old-secret", StringEncryptionUtility.Decrypt(migrated, Key));
        }
    }
}
