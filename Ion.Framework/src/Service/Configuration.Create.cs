using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Transactions;
using System.Xml;
using System.Xml.Linq;
using Ion.Framework.Helpers;

namespace Ion.Framework.Service
{
    /// <summary>
    /// What a configuration type's constructor receives: the data file's document and the
    /// &lt;configuration&gt; element of the entry. RootNode is a read-only view of that element as it
    /// stood when the configuration was built (for "RootNode.HasElements" tests); values are read
    /// and written through the configuration's indexer.
    /// </summary>
    public class ConfigurationCreateInfo
    {
        public TransactedXmlDocument Doc { get; set; }

        public XElement RootNode { get; set; }

        internal XmlNode Node { get; set; }

        internal static ConfigurationCreateInfo FromNode(XmlNode node)
        {
            return new ConfigurationCreateInfo
            {
                Doc = node.OwnerDocument as TransactedXmlDocument,
                RootNode = XElement.Parse(node.OuterXml),
                Node = node
            };
        }

        /// <summary>
        /// The element itself, or, for an info built from RootNode alone, a copy of RootNode in Doc.
        /// </summary>
        internal XmlNode GetNode()
        {
            if (Node == null && Doc != null && RootNode != null)
            {
                using (XmlReader reader = RootNode.CreateReader())
                {
                    Node = Doc.ReadNode(reader);
                }
            }
            return Node;
        }
    }

    /// <summary>
    /// Creation of configurations whose type takes a ConfigurationCreateInfo, typed retrieval, and
    /// the entry guards and flags the configuration types and services use.
    /// </summary>
    public partial class Configuration : IConfiguration
    {
        private const string c_EncryptedAttribute = "encrypted";

        public Configuration(ConfigurationCreateInfo info)
            : this(info.GetNode())
        {
        }

        #region Entry guards

        /// <summary>
        /// Writes the default value of an entry the stored configuration lacks; a present entry
        /// keeps its value.
        /// </summary>
        protected void GenericConfigurationGuard(string name, object defaultValue)
        {
            if (this[name] != null || defaultValue == null)
            {
                return;
            }

            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
            {
                Enlist(true);
                this[name] = defaultValue;
                ts.Complete();
            }
        }

        protected void GenericConfigurationGuard<T>(string name, T defaultValue)
        {
            GenericConfigurationGuard(name, (object)defaultValue);
        }

        /// <summary>
        /// Makes sure the entry exists (with the default value, empty when none is given) and is
        /// stored encrypted.
        /// </summary>
        protected void EncryptedConfigurationGuard(string name)
        {
            EncryptedConfigurationGuard(name, string.Empty);
        }

        protected void EncryptedConfigurationGuard(string name, string defaultValue)
        {
            if (this[name] != null && IsEncrypted(name))
            {
                return;
            }

            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
            {
                Enlist(true);
                if (this[name] == null)
                {
                    this[name] = defaultValue ?? string.Empty;
                }
                SetEncrypted(name);
                ts.Complete();
            }
        }

        #endregion

        #region Instance members

        /// <summary>
        /// Enlist with automatic save.
        /// </summary>
        public bool Enlist()
        {
            return Enlist(true);
        }

        /// <summary>
        /// The unique id as a number ("3" gives 3).
        /// </summary>
        public int GetUniqueIdInt()
        {
            return Convert.ToInt32(UniqueId);
        }

        /// <summary>
        /// Saves the configuration; force also marks the file for saving when nothing changed.
        /// </summary>
        public void Persist(bool force)
        {
            if (force)
            {
                MustSave();
            }
            Persist();
        }

        /// <summary>
        /// Removes this configuration from its data file.
        /// </summary>
        public bool Remove()
        {
            return Remove(UniqueId, ServiceType, GetType());
        }

        /// <summary>
        /// Whether the entry is stored encrypted (SetEncrypted).
        /// </summary>
        public bool IsEncrypted(string name)
        {
            XmlNode node = FindEntry(name);
            return node != null && node.Attributes[c_EncryptedAttribute] != null;
        }

        /// <summary>
        /// Stores the entry encrypted from now on: its current value is rewritten encrypted, and
        /// the indexer encrypts writes and decrypts reads of it. An absent entry is left alone.
        /// </summary>
        public void SetEncrypted(string name)
        {
            lock (m_LockObject)
            {
                XmlNode node = FindEntry(name);
                if (node == null || node.Attributes[c_EncryptedAttribute] != null)
                {
                    return;
                }
                string plain = node.InnerText;
                TransactedXmlDocument.CreateOrUpdateAttribute(node, c_EncryptedAttribute, "true");
                node.InnerText = Encrypt(plain);
            }
        }

        private static string Encrypt(string plain)
        {
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plain ?? string.Empty), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// The entry's value as text, decrypted when the entry is stored encrypted.
        /// </summary>
        private static string EntryText(XmlNode node)
        {
            return node.Attributes[c_EncryptedAttribute] != null ? Decrypt(node.InnerText) : node.InnerText;
        }

        private static string Decrypt(string stored)
        {
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }

        #endregion

        #region Static creation and retrieval

        /// <summary>
        /// Builds the configuration type over the node, through its ConfigurationCreateInfo
        /// constructor when it has one, else through its XmlNode constructor.
        /// </summary>
        internal static Configuration CreateInstance(Type configurationType, XmlNode node)
        {
            if (configurationType.GetConstructor(new Type[] { typeof(ConfigurationCreateInfo) }) != null)
            {
                try
                {
                    return (Configuration)Activator.CreateInstance(configurationType, ConfigurationCreateInfo.FromNode(node));
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
            return Reflection.CreateInstance(configurationType.FullName + "," + configurationType.Assembly.GetName(), new object[] { node }) as Configuration;
        }

        /// <summary>
        /// Stored (not temporary) configuration of the unique id, or null.
        /// </summary>
        public static Configuration Retrieve(string uniqueId, string serviceType, Type configurationType)
        {
            return Retrieve(uniqueId, serviceType, configurationType, false);
        }

        public static T Retrieve<T>(string uniqueId, string serviceType, bool temporary) where T : Configuration
        {
            return Retrieve(uniqueId, serviceType, typeof(T), temporary) as T;
        }

        public static List<T> RetrieveList<T>(string serviceType) where T : Configuration
        {
            return RetrieveList<T>(serviceType, false);
        }

        public static List<T> RetrieveList<T>(string serviceType, bool temporary) where T : Configuration
        {
            List<T> list = new List<T>();
            foreach (object config in RetrieveList(serviceType, typeof(T), temporary))
            {
                list.Add((T)config);
            }
            return list;
        }

        /// <summary>
        /// Copy of the template under the next free unique id: one above the highest numeric
        /// unique id of the service type (1 for the first).
        /// </summary>
        public static Configuration CreateNewFromTemplate(string uniqueIdTemplate, string serviceType, Type configurationType)
        {
            int next = 1;
            foreach (Configuration config in RetrieveList(serviceType, configurationType))
            {
                int id;
                if (int.TryParse(config.UniqueId, out id) && id >= next)
                {
                    next = id + 1;
                }
            }
            return CreateNewFromTemplate(next.ToString(), uniqueIdTemplate, serviceType, configurationType);
        }

        #endregion
    }
}
