using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mono.Security.Cryptography;
using Xunit;

namespace Ion.Common.Tests
{
    public class RenderUselessTests : IDisposable
    {
        private readonly string m_Directory = Path.Combine(Path.GetTempPath(), "ion-ru-" + Guid.NewGuid().ToString("N"));

        public void Dispose() => Directory.Delete(m_Directory, true);

        [Fact]
        public void Recovery_NeedsTheArmedPasswordOverTheKeyExchange()
        {
            string stateFile = Path.Combine(m_Directory, "renderuseless.xml");
            var unit = new RenderUseless(stateFile, Path.Combine(m_Directory, "cpu.p12"));
            Assert.Equal(RenderUseless.State.Disarmed, unit.CurrentState);
            Assert.True(unit.Arm("owner secret", out _));
            Assert.True(unit.Trigger(out _));

            // The state survives a restart.
            unit = new RenderUseless(stateFile, Path.Combine(m_Directory, "cpu.p12"));
            Assert.Equal(RenderUseless.State.Triggered, unit.CurrentState);
            Assert.False(unit.Arm("other", out _));

            Assert.True(unit.InitiateRecover(out string challenge, out string signature, out _));
            // No signing key here: the recovery tool refuses an empty signature.
            Assert.Equal(string.Empty, signature);
            Assert.False(unit.Recover(Answer(challenge, "guess", out string iv, out string password), iv, password, out string error));
            Assert.Contains("password", error);
            Assert.Equal(RenderUseless.State.Triggered, unit.CurrentState);

            // A challenge answers once; a new one with the armed password recovers the unit.
            Assert.True(unit.InitiateRecover(out challenge, out _, out _));
            Assert.True(unit.Recover(Answer(challenge, "owner secret", out iv, out password), iv, password, out _));
            Assert.Equal(RenderUseless.State.Disarmed, new RenderUseless(stateFile, null).CurrentState);
        }

        /// <summary>
        /// What the recovery tool sends (PerformRecovery.EncryptPassword): its Diffie-Hellman value,
        /// the IV, and the password under AES-256 keyed by the first 32 bytes of the shared secret.
        /// </summary>
        private static string Answer(string challenge, string recoveryPassword, out string iv, out string encryptedPassword)
        {
            var aes = new AesCryptoServiceProvider();
            var keyExchange = new DiffieHellmanManaged();
            byte[] localPublicKey = keyExchange.CreateKeyExchange();
            byte[] secret = keyExchange.DecryptKeyExchange(Convert.FromBase64String(challenge));
            byte[] key = new byte[aes.KeySize / 8];
            Array.Copy(secret, key, key.Length);
            aes.Key = key;
            iv = Convert.ToBase64String(aes.IV);
            byte[] plain = Encoding.UTF8.GetBytes(recoveryPassword);
            encryptedPassword = Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            return Convert.ToBase64String(localPublicKey);
        }
    }
}
