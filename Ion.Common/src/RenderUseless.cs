/*
 * Persists a small state machine and moves it on request: Arm goes from Disarmed to Armed, Trigger
 * from Armed to Triggered, Dearm from Armed back to Disarmed, and Recover from Triggered to
 * Disarmed. Recover succeeds only after InitiateRecover has left a pending key exchange. Every
 * public member takes m_SyncRoot, so state, salt, hash and the pending exchange change together.
 * Save writes the file before it updates the fields, so the in-memory state never runs ahead of
 * the stored one.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Mono.Security.Cryptography;

namespace Ion.Common
{
    /// <summary>
    /// Device side of the remote disable ("render useless") feature. The owner arms it with a
    /// password, a trigger disables the unit, and only that password recovers it. The recovery
    /// tool fetches a Diffie-Hellman value (Mono's default group) signed by the unit, answers with
    /// its own value, and sends the password encrypted with AES-256 keyed by the first 32 bytes of
    /// the shared secret.
    /// The state and a salted hash of the password are kept in ionprod/renderuseless.xml. The
    /// challenge is signed with the key of ionprod/cpu.p12 when one opens; otherwise the signature
    /// is empty and the tool, which checks it against the maker's public key, refuses it.
    /// </summary>
    public sealed class RenderUseless : IRenderUseless
    {
        /// <summary>
        /// Load sets Unknown when the stored file cannot be parsed. No operation accepts Unknown as
        /// its starting state, so the unit stays there until the file is replaced.
        /// </summary>
        public enum State
        {
            Unknown,
            Disarmed,
            Armed,
            Triggered
        }

        private const string STATE_FILENAME = "renderuseless.xml";
        private const int PASSWORD_HASH_ITERATIONS = 10000;
        private const int PASSWORD_HASH_SIZE = 32;

        private static readonly object s_SingletonSyncRoot = new object();
        private static RenderUseless s_Singleton;

        private readonly object m_SyncRoot = new object();
        private readonly string m_StateFilePath;
        private readonly string m_SigningKeyPath;
        private State m_State;
        private byte[] m_PasswordSalt;
        private byte[] m_PasswordHash;
        /// <summary>
        /// Set by InitiateRecover and null when no recovery is pending. Recover, Dispose and a new
        /// InitiateRecover each clear it.
        /// </summary>
        private DiffieHellmanManaged m_KeyExchange;

        /// <summary>
        /// The state file is read once, here. Later changes to the file on disk are not seen by
        /// this instance. The constructor is internal, and the assembly grants Ion.Common.Tests
        /// access, so tests can pass their own paths.
        /// </summary>
        internal RenderUseless(string stateFilePath, string signingKeyPath)
        {
            m_StateFilePath = stateFilePath;
            m_SigningKeyPath = signingKeyPath;
            Load();
        }

        /// <summary>
        /// Built on first use under its own lock, with both files placed in the licensing directory
        /// under the application base directory.
        /// </summary>
        public static IRenderUseless GetInstance()
        {
            lock (s_SingletonSyncRoot)
            {
                if (s_Singleton == null)
                {
                    string productionPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LicenseConstants.c_LicensingBasePath));
                    s_Singleton = new RenderUseless(Path.Combine(productionPath, STATE_FILENAME),
                        Path.Combine(productionPath, LicenseConstants.c_CpuP12FileName));
                }

                return s_Singleton;
            }
        }

        public State CurrentState
        {
            get
            {
                lock (m_SyncRoot) return m_State;
            }
        }

        /// <summary>
        /// A fresh random 16-byte salt is drawn on each arming, so the same password stores a
        /// different hash every time.
        /// </summary>
        public bool Arm(string passowrd, out string errMsg)
        {
            lock (m_SyncRoot)
            {
                if (m_State != State.Disarmed) return Fail($"Cannot arm in state {m_State}.", out errMsg);
                if (string.IsNullOrEmpty(passowrd)) return Fail("A password is required.", out errMsg);

                byte[] salt = new byte[16];
                using (var random = RandomNumberGenerator.Create())
                    random.GetBytes(salt);
                return Save(State.Armed, salt, HashPassword(passowrd, salt), out errMsg);
            }
        }

        public bool Trigger(out string errMsg)
        {
            lock (m_SyncRoot)
            {
                if (m_State != State.Armed) return Fail($"Cannot trigger in state {m_State}.", out errMsg);
                // Salt and hash are carried over so the password set by Arm still recovers the
                // unit.
                return Save(State.Triggered, m_PasswordSalt, m_PasswordHash, out errMsg);
            }
        }

        /// <summary>
        /// On failure both outputs stay empty. A new call clears any earlier exchange, so only the
        /// latest challenge can be answered. The signature may be empty, as Sign explains.
        /// </summary>
        public bool InitiateRecover(out string chalenge, out string signature, out string errMsg)
        {
            chalenge = string.Empty;
            signature = string.Empty;
            lock (m_SyncRoot)
            {
                if (m_State != State.Triggered) return Fail($"Cannot recover in state {m_State}.", out errMsg);

                m_KeyExchange?.Clear();
                m_KeyExchange = new DiffieHellmanManaged();
                byte[] challengeData = m_KeyExchange.CreateKeyExchange();
                chalenge = Convert.ToBase64String(challengeData);
                signature = Sign(challengeData);
                errMsg = null;
                return true;
            }
        }

        /// <summary>
        /// publicKey, iv and password are base64: the tool's key exchange value, the AES IV and the
        /// encrypted password. A challenge answers one attempt only.
        /// </summary>
        public bool Recover(string publicKey, string iv, string password, out string errMsg)
        {
            lock (m_SyncRoot)
            {
                if (m_State != State.Triggered) return Fail($"Cannot recover in state {m_State}.", out errMsg);
                if (m_KeyExchange == null) return Fail("Recovery was not initiated.", out errMsg);

                // The exchange is taken before any decoding, so even malformed input uses it up;
                // the tool must call InitiateRecover again.
                DiffieHellmanManaged keyExchange = m_KeyExchange;
                m_KeyExchange = null;
                string plainPassword;
                try
                {
                    byte[] sharedSecret = keyExchange.DecryptKeyExchange(Convert.FromBase64String(publicKey));
                    using (var aes = new AesCryptoServiceProvider())
                    {
                        // KeySize/8 bytes of the shared secret are used: 32 bytes for the
                        // provider's default 256-bit key.
                        byte[] key = new byte[aes.KeySize / 8];
                        Array.Copy(sharedSecret, key, key.Length);
                        aes.Key = key;
                        aes.IV = Convert.FromBase64String(iv);
                        byte[] encrypted = Convert.FromBase64String(password);
                        // A wrong key most often fails the padding check and lands in the catch.
                        // Otherwise the decoded text fails IsPassword below.
                        using (ICryptoTransform decryptor = aes.CreateDecryptor())
                            plainPassword = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length));
                    }
                }
                catch (Exception exception)
                {
                    return Fail($"Invalid recovery data: {exception.Message}", out errMsg);
                }
                finally
                {
                    keyExchange.Clear();
                }

                if (!IsPassword(plainPassword)) return Fail("Invalid recovery password.", out errMsg);
                // Recovery drops the salt and hash, so the unit must be armed again with a
                // password.
                return Save(State.Disarmed, null, null, out errMsg);
            }
        }

        /// <summary>
        /// Takes no password. Leaving Armed discards the stored salt and hash.
        /// </summary>
        public bool Dearm(out string errMsg)
        {
            lock (m_SyncRoot)
            {
                if (m_State != State.Armed) return Fail($"Cannot disarm in state {m_State}.", out errMsg);
                return Save(State.Disarmed, null, null, out errMsg);
            }
        }

        /// <summary>
        /// Only the pending exchange is released; the stored state is left as it is.
        /// </summary>
        public void Dispose()
        {
            lock (m_SyncRoot)
            {
                m_KeyExchange?.Clear();
                m_KeyExchange = null;
            }
        }

        /// <summary>
        /// A missing file means Disarmed. A bad state name, bad base64 or a missing attribute falls
        /// into the catch and gives Unknown.
        /// </summary>
        private void Load()
        {
            m_State = State.Disarmed;
            if (!File.Exists(m_StateFilePath)) return;

            try
            {
                XElement root = XDocument.Load(m_StateFilePath).Root;
                var state = (State)Enum.Parse(typeof(State), (string)root.Attribute("state"));
                string salt = (string)root.Attribute("salt");
                string hash = (string)root.Attribute("hash");
                m_PasswordSalt = string.IsNullOrEmpty(salt) ? null : Convert.FromBase64String(salt);
                m_PasswordHash = string.IsNullOrEmpty(hash) ? null : Convert.FromBase64String(hash);
                m_State = state;
            }
            catch (Exception)
            {
                m_State = State.Unknown;
            }
        }

        /// <summary>
        /// The fields change only after the write succeeds, so a failed save leaves memory as it
        /// was. Null salt or hash is written as an empty attribute, which Load reads back as null.
        /// </summary>
        private bool Save(State state, byte[] salt, byte[] hash, out string errMsg)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_StateFilePath));
                new XDocument(new XElement("renderuseless",
                    new XAttribute("state", state),
                    new XAttribute("salt", salt == null ? string.Empty : Convert.ToBase64String(salt)),
                    new XAttribute("hash", hash == null ? string.Empty : Convert.ToBase64String(hash)))).Save(m_StateFilePath);
            }
            catch (Exception exception)
            {
                return Fail($"Unable to store the state: {exception.Message}", out errMsg);
            }

            m_State = state;
            m_PasswordSalt = salt;
            m_PasswordHash = hash;
            errMsg = null;
            return true;
        }

        /// <summary>
        /// Without a stored salt and hash, for example when Disarmed, no password matches.
        /// </summary>
        private bool IsPassword(string password)
        {
            if (m_PasswordSalt == null || m_PasswordHash == null) return false;
            byte[] hash = HashPassword(password, m_PasswordSalt);
            // Every byte is compared, so the time taken does not tell how much matched.
            int difference = hash.Length ^ m_PasswordHash.Length;
            for (int i = 0; i < Math.Min(hash.Length, m_PasswordHash.Length); i++)
                difference |= hash[i] ^ m_PasswordHash[i];
            return difference == 0;
        }

        /// <summary>
        /// The same password, salt and iteration count always yield the same 32 bytes, so the hash
        /// stored by Arm can be recomputed here.
        /// </summary>
        private static byte[] HashPassword(string password, byte[] salt)
        {
            using (var derive = new Rfc2898DeriveBytes(password, salt, PASSWORD_HASH_ITERATIONS))
                return derive.GetBytes(PASSWORD_HASH_SIZE);
        }

        /// <summary>
        /// SHA-256 signature of the challenge bytes in little-endian order, as the recovery tool
        /// reads it.
        /// </summary>
        private string Sign(byte[] data)
        {
            // A missing file, a certificate without an RSA private key, or a
            // CryptographicException all give an empty signature. Other exceptions pass out to
            // InitiateRecover's caller.
            if (!File.Exists(m_SigningKeyPath)) return string.Empty;

            try
            {
                using (var certificate = new X509Certificate2(m_SigningKeyPath, CertificatePasswords.Default, X509KeyStorageFlags.Exportable))
                using (RSA key = certificate.GetRSAPrivateKey())
                {
                    if (key == null) return string.Empty;
                    byte[] signature = key.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    Array.Reverse(signature);
                    return Convert.ToBase64String(signature);
                }
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Lets each guard set the message and return false in a single expression.
        /// </summary>
        private static bool Fail(string message, out string errMsg)
        {
            errMsg = message;
            return false;
        }
    }
}
