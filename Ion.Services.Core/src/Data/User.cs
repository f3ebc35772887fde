/*
 * Represents one access-control account backed by a user element in a shared XML document, plus a
 * static cache of all accounts keyed by username. Instance properties read and write attributes on
 * that element. The password is stored AES-encrypted, with a key and IV derived from a fixed
 * secret and a random 16-byte salt per account, and is decrypted lazily into a field. Changes to
 * the document are made inside a TransactionScope after enlisting it. The static methods load,
 * refresh, look up, create and clear accounts through s_Users. A deserialized copy answers Id,
 * Username and Roles from its SerializationInfo instead of the XML.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Transactions;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Runtime.Serialization;
using Ion.Services.Core.Common;
using Ion.Common;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Represents an AccessControl User.
    /// </summary>
    [Serializable]
    [XmlDataProvider("AccessControl.xml", "AccessControlSchema.xsd")]
    public sealed class User : IUser, ISerializable
    {
        /// <summary>
        /// Holds the document and the user element. Every XML-backed property reads or writes
        /// through its RootNode.
        /// </summary>
        private ConfigurationCreateInfo m_CfgInfo;
        /// <summary>
        /// A per-instance lock around attribute writes; the static cache uses s_LockObject instead.
        /// </summary>
        private object m_LockObject = new object();

        /// <summary>
        /// Create a persistent User object via the config and xsd paths.
        /// </summary>
        /// <param name="info">config/xsd info</param>
        public User(ConfigurationCreateInfo info)
        {
            m_CfgInfo = info;

            // Migrates an account that has a password attribute but no salt. A new salt is
            // generated, then the existing attribute value is read and assigned through Password,
            // which encrypts it with that salt and overwrites the attribute. An element with no
            // attributes, as built in CreateNew, skips this.
            if (m_CfgInfo.RootNode.HasAttributes
                    && m_CfgInfo.RootNode.Attribute("password") != null
                    && m_CfgInfo.RootNode.Attribute("salt") == null)
            {
                var saltBytes = new byte[16];
                using (var rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(saltBytes);
                }

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    info.Doc.Enlist();

                    // Salt must be written before Password because the Password setter reads the
                    // salt attribute to derive the key. In the other order that attribute would
                    // still be null.
                    Salt = Convert.ToBase64String(saltBytes);
                    Password = m_CfgInfo.RootNode.Attribute("password").Value;

                    scope.Complete();
                }
            }
        }

        // Ctor for the deserializer.
        private User(SerializationInfo info, StreamingContext context)
        {
            // Only the SerializationInfo is kept and m_CfgInfo stays null. Only the Id, Username
            // and Roles getters read from m_si; every other member goes through m_CfgInfo.
            m_si = info;
        }

        /// <summary>
        /// Encapsulated access to the membership's id.
        /// </summary>
        public int Id
        {
            get
            {
                // A deserialized instance answers from the serialized value; otherwise the
                // uniqueId attribute text is parsed as an int.
                if (m_si != null)
                    return m_si.GetInt32("uniqueId");

                return Convert.ToInt32(m_CfgInfo.RootNode.Attribute("uniqueId").Value);
            }
            set
            {
                lock (m_LockObject)
                {
                    // The setter changes the element directly. CreateNew and the constructor
                    // enlist the document in a TransactionScope before calling such setters.
                    TransactedXmlDocument.CreateOrUpdateAttribute(m_CfgInfo.RootNode, "uniqueId", value.ToString());
                }
            }
        }

        /// <summary>
        /// Encapsulated access to the Membership's username.
        /// </summary>
        public string Username
        {
            get
            {
                if (m_si != null)
                    return m_si.GetString("name");

                return m_CfgInfo.RootNode.Attribute("name").Value;
            }
            set
            {
                lock (m_LockObject)
                {
                    TransactedXmlDocument.CreateOrUpdateAttribute(m_CfgInfo.RootNode, "name", value.ToString());
                }
            }
        }

        /// <summary>
        /// Encapsulated access to the Membership's password.
        /// </summary>
        public string Password
        {
            get
            {
                // The decrypted text is cached after the first read. The setter also fills the
                // cache, so after a write the getter returns the plain value without decrypting.
                if (m_Cache == null)
                {
                    // If decryption fails, DecryptPassword returns a random eight-character
                    // string, and that string is what gets cached for this instance.
                    m_Cache = DecryptPassword(Convert.FromBase64String(Salt), m_CfgInfo.RootNode.Attribute("password").Value);
                }
                return m_Cache;
            }
            set
            {
                lock (m_LockObject)
                {
                    m_Cache = value;

                    // The value is encrypted with the current salt, so a salt attribute must
                    // already exist on the element.
                    var result = EncryptPassword(Convert.FromBase64String(Salt), value);

                    TransactedXmlDocument.CreateOrUpdateAttribute(m_CfgInfo.RootNode, "password", result);
                }
            }
        }

        /// <summary>
        /// Holds the base64 form of 16 random bytes: 24 characters ending in "==".
        /// </summary>
        private string Salt
        {
            get { return m_CfgInfo.RootNode.Attribute("salt").Value; }
            set
            {
                lock (m_LockObject)
                {
                    TransactedXmlDocument.CreateOrUpdateAttribute(m_CfgInfo.RootNode, "salt", value.ToString());
                }
            }
        }

        /// <summary>
        /// Encapsulated access to the Membeship's roles.
        /// </summary>
        public IList Roles
        {
            get
            {
                // Serialized roles come back as a string array. From XML the comma-separated
                // attribute is split, so "1,3" gives "1" and "3", and an empty attribute gives one
                // empty string.
                if (m_si != null)
                    return (string[])m_si.GetValue("roles", typeof(string[]));

                return m_CfgInfo.RootNode.Attribute("roles").Value.Split(',');
            }
            set
            {
                StringBuilder sb = new StringBuilder();
                bool firstValue = true;

                // Every entry must be an IonRole member name, checked case-sensitively, or an
                // exception is thrown before anything is written. Names are stored as their
                // integer values, so members with values 1 and 3 become "1,3". The getter returns
                // those numbers as text, not the names.
                foreach (string val in value)
                {
                    // Validate role integrity
                    if (!Enum.IsDefined(typeof(IonRole), val))
                        throw new IonException("E_INVALID_ARGUMENT", 110);

                    sb.AppendFormat("{0}{1}", firstValue ? "" : ",", (int)Enum.Parse(typeof(IonRole), val));
                    firstValue = false;
                }

                lock (m_LockObject)
                {
                    TransactedXmlDocument.CreateOrUpdateAttribute(m_CfgInfo.RootNode, "roles", sb.ToString());
                }
            }
        }

        /// <summary>
        /// Change the password on the Membership.
        /// </summary>
        /// <param name="newPassword">new password</param>
        public void ChangePassword(string newPassword)
        {
            lock (m_LockObject)
            {
                var doc = m_CfgInfo.Doc;
                // The new salt and the re-encrypted password are written in one transaction and
                // commit together. The salt goes first because the Password setter encrypts with
                // it.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    doc.Enlist();

                    var saltBytes = new byte[16];
                    using (var rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(saltBytes);
                    }

                    Salt = Convert.ToBase64String(saltBytes);

                    Password = newPassword;

                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Removes the user membership from persistent storage.
        /// </summary>
        public void Remove()
        {
            lock (m_LockObject)
            {
                var doc = m_CfgInfo.Doc;
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        doc.Enlist();

                        // Any exception while enlisting or detaching is swallowed by the empty
                        // catch, and the scope is then disposed without Complete.
                        m_CfgInfo.RootNode.Remove();
                        scope.Complete();
                    }
                    catch
                    {
                    }
                }

                // The cache entry is dropped by username whether or not the XML removal succeeded.
                // CacheUsers relies on this when it removes duplicates.
                s_Users.Remove(Username);
            }
        }

        /// <summary>
        /// Factory to create a new user membership.
        /// </summary>
        /// <param name="firstUserId">first user's id</param>
        /// <param name="UsersInfo">named parameters of users</param>
        /// <returns></returns>
        public static List<User> CreateNew(int firstUserId, List<IAccessControlUser> UsersInfo)
        {
            // Returns null when no data source exists for User. Otherwise all new accounts are
            // added in one transaction, and an exception on any entry is rethrown before Complete.
            var doc = TransactedXmlDocument.GetDataSource(typeof(User));

            Dictionary<string, User> UserList = new Dictionary<string, User>();
            if (doc != null)
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        doc.Enlist();

                        for (int idx=0; idx < UsersInfo.Count; idx++)
                        {
                            IAccessControlUser param = UsersInfo[idx];

                            User User = null;
                            var saltBytes = new byte[16];
                            using (var rng = RandomNumberGenerator.Create())
                            {
                                rng.GetBytes(saltBytes);
                            }

                            // The element starts with no attributes, so the constructor's salt
                            // migration does not run. Attributes are then set in the order Id,
                            // Username, Salt, Password, Roles; Salt comes before Password because
                            // encryption reads it.
                            var el = new XElement("user");
                            User = new User(new ConfigurationCreateInfo { Doc = doc, RootNode = el });
                            // Ids are consecutive from firstUserId: 10 with three entries gives
                            // 10, 11 and 12.
                            User.Id = firstUserId + idx;
                            User.Username = param.Name;
                            User.Salt = Convert.ToBase64String(saltBytes);
                            User.Password = param.Password;
                            User.Roles = param.Roles;

                            doc.Root.Add(el);

                            // Dictionary.Add throws on a name repeated within UsersInfo, which
                            // leaves the scope before Complete.
                            UserList.Add(User.Username, User);
                        }
                        scope.Complete();
                    }
                    catch
                    {
                        throw;
                    }
                }

                lock (s_LockObject)
                {
                    // If the cache was never loaded, it is built from the document, which now
                    // holds the new elements. Otherwise only the new users are added, and Add
                    // throws if a name is already cached.
                    if (s_Users == null)
                        CacheUsers();
                    else
                        foreach (User User in UserList.Values)
                        {
                            s_Users.Add(User.Username, User);
                        }
                }

                return new List<User>(UserList.Values);
            }

            return null;
        }

        /// <summary>
        /// Obtains a sequence of user objects.
        /// </summary>
        public static IList ListAll()
        {
            // Fills the cache on first use and returns a snapshot array, so later cache changes do
            // not alter the returned list.
            if (s_Users == null)
                CacheUsers();

            User[] m = new User[s_Users.Count];
            s_Users.Values.CopyTo(m, 0);
            return m;
        }

        /// <summary>
        /// Refreshes the collection of users from data source.
        /// </summary>
        public static void RefreshAll()
        {
            lock (s_LockObject)
            {
                // Rebuilds the cache from the document, creating a new User object for every
                // element.
                CacheUsers();
            }
        }

        /// <summary>
        /// Retrieves a specific user identified via username.
        /// </summary>
        /// <param name="username">target username</param>
        public static User Retrieve(string username)
        {
            lock (s_LockObject)
            {
                if (s_Users == null)
                    CacheUsers();

                // Returns null for an unknown name. The lookup is case-sensitive because the
                // dictionary uses the default string comparer.
                if (!s_Users.ContainsKey(username))
                    return null;
            }

            return s_Users[username];
        }

        /// <summary>
        /// Removes all the users from the cache
        /// </summary>
        public static void ClearCache()
        {
            lock (s_LockObject)
            {
                if (s_Users != null)
                    s_Users.Clear();
            }
        }

        // load users from data source
        private static void CacheUsers()
        {
            var doc = TransactedXmlDocument.GetDataSource(typeof(User));
            // The absolute path selects user elements directly under the data root; other elements
            // are ignored.
            IEnumerable<XElement> UsersList = doc.Root.XPathSelectElements("/data/user");

            // The dictionary is reused rather than replaced when it already exists, so all holders
            // of s_Users see the refilled contents.
            if (s_Users != null)
            {
                s_Users.Clear();
            }
            else
            {
                // dictionary cache does not exist
                s_Users = new Dictionary<string, User>();
            }

            foreach (var userEl in UsersList)
            {
                var User = new User(new ConfigurationCreateInfo { Doc = doc, RootNode = userEl });

                // When a username is already cached, the later element is removed from the
                // document, and the first element seen keeps the cache entry.
                if (s_Users.ContainsKey(User.Username))
                {
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ALL, TraceLevel.ALWAYS, "ERROR: Cannot cache duplicate user account!!!");
                    // The first account is saved here because Remove on the duplicate also deletes
                    // the cache entry under that same username.
                    var original = s_Users[User.Username];
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        User.Remove();
                        scope.Complete();
                    }
                    IonLogger.GetInstance().Log(TraceModule.TRACE_ALL, TraceLevel.ALWAYS, "Duplicate user account removed.");
                    // Puts back the first account, whose entry Remove just took out of the
                    // dictionary.
                    s_Users[original.Username] = original;
                    continue;
                }

                s_Users.Add(User.Username, User);
            }
        }

        private static void SetupEncryption(Aes aes, byte[] salt)
        {
            // setup parameters
            aes.Padding = PaddingMode.PKCS7;
            // keyByteCount is the key size in bytes, so 256 bits gives 32. The IV is read from the
            // same derivation right after the key, so changing the key size also changes the IV
            // bytes.
            aes.KeySize = UserConstants.s_AesKeySizeInBits;
            int keyByteCount = aes.KeySize / 8;

            // The salt makes the derived key and IV differ between accounts, even though the
            // secret and iteration count are shared.
            var keyGen = new Rfc2898DeriveBytes(UserConstants.s_Guid, salt, UserConstants.s_Rfc2898KeygenIterations);
            aes.Key = keyGen.GetBytes(keyByteCount);
            aes.IV = keyGen.GetBytes(keyByteCount);
        }

        private static string EncryptPassword(byte[] salt, string password)
        {
            byte[] cipherBytes = null;

            try
            {
                // encode password to byte array
                byte[] inputBuffer = Encoding.Unicode.GetBytes(password);

                // encrypt
                using (Aes aes = new AesManaged())
                {
                    SetupEncryption(aes, salt);

                    using (MemoryStream outStream = new MemoryStream())
                    {
                        // The CryptoStream is disposed before ToArray so that its final padded
                        // block is flushed into outStream.
                        using (CryptoStream csEncrypt = new CryptoStream(outStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            csEncrypt.Write(inputBuffer, 0, inputBuffer.Length);
                        }

                        // convert encoded stream to byte array
                        cipherBytes = outStream.ToArray();
                    }
                }
            }
            catch { }

            return Convert.ToBase64String(cipherBytes);
        }

        /// <summary>
        /// Mirrors EncryptPassword with the same salt-derived key and IV. The PKCS7 padding is
        /// checked and removed when the stream is disposed.
        /// </summary>
        private static string DecryptPassword(byte[] salt, string b64CipherText)
        {
            string password = string.Empty;

            try
            {
                // decode base64 string to byte array
                byte[] inputBuffer = Convert.FromBase64String(b64CipherText);

                // decrypt to password string
                using (Aes aes = new AesManaged())
                {
                    SetupEncryption(aes, salt);

                    using (MemoryStream outStream = new MemoryStream())
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(outStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            csDecrypt.Write(inputBuffer, 0, inputBuffer.Length);
                        }

                        // convert decoded stream to string
                        password = Encoding.Unicode.GetString(outStream.ToArray());
                    }
                }
            }
            catch
            {
                // Failures such as invalid base64 or bad padding from a wrong salt produce a
                // random password instead of an exception.
                password = GenerateDummyPassword();
            }

            return password;
        }

        private static string GenerateDummyPassword()
        {
            string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            char[] stringChars = new char[8];
            byte[] randomBytes = new byte[stringChars.Length];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }

            for (int i = 0; i < stringChars.Length; i++)
            {
                // Each random byte is reduced modulo 62, the alphabet length. For example, byte
                // 200 gives index 14, the letter O.
                stringChars[i] = chars[randomBytes[i] % chars.Length];
            }

            return new String(stringChars);
        }

        /// <summary>
        /// Plain-text password cache, excluded from serialization.
        /// </summary>
        [NonSerialized]
        private string m_Cache;

        /// <summary>
        /// Set only by the deserializing constructor. When it is not null, the Id, Username and
        /// Roles getters read from it.
        /// </summary>
        [NonSerialized]
        System.Runtime.Serialization.SerializationInfo m_si;

        /// <summary>
        /// Only Id, Username and Roles are serialized. Password and Salt are never added, so a
        /// deserialized copy carries no credentials.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("uniqueId", Id);
            info.AddValue("name", Username);
            info.AddValue("roles", Roles);
        }

        /// <summary>
        /// Username-to-User cache, null until the first load.
        /// </summary>
        static Dictionary<string, User> s_Users = null;
        static object s_LockObject = new object();
    }
}
