using System;
using System.Collections.Generic;
using System.IO;
using System.Transactions;
using System.Xml;
using System.Xml.Linq;
using Ion.Framework.Logging;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// An XML data file of iondata/database (named by the [XmlDataProvider] attribute of a
    /// configuration type) whose changes are saved by the ambient transaction: Enlist joins the
    /// current TransactionScope, the file is written when it commits (when enlisted with
    /// automatic save, or after MustSave) and reloaded from disk, with TransactionAborted raised,
    /// when it rolls back. Without an ambient transaction, an automatic-save enlistment writes the
    /// file on each change.
    /// </summary>
    /// <remarks>
    /// GetDataSource shares one document per file; GetTemporaryDataSource reads a private copy.
    /// A missing file starts as an empty &lt;data/&gt; document.
    /// </remarks>
    public class TransactedXmlDocument : XmlDocument, IEnlistmentNotification, IDisposable
    {
        #region Members
        private static readonly Dictionary<string, TransactedXmlDocument> s_Cache = new Dictionary<string, TransactedXmlDocument>(StringComparer.OrdinalIgnoreCase);
        private static readonly object s_CacheLock = new object();

        private readonly object m_LockObj = new object();
        private readonly string m_Filename;
        private readonly bool m_Temporary;
        private Transaction m_Transaction;
        private bool m_AutomaticSave;
        private bool m_MustSave;
        private bool m_SaveOnChange;
        private bool m_Loading;
        private XDocument m_Linq;
        private TransactionAbortedHandler m_TransactionAborted;
        #endregion

        private TransactedXmlDocument(string filename, bool temporary)
        {
            m_Filename = filename;
            m_Temporary = temporary;
            Load();
            NodeInserted += OnNodeChanged;
            NodeRemoved += OnNodeChanged;
            NodeChanged += OnNodeChanged;
        }

        #region Static methods
        /// <summary>
        /// The shared document of the data file of the configuration type; null when the type has
        /// no XmlDataProvider attribute.
        /// </summary>
        public static TransactedXmlDocument GetDataSource(Type configurationType)
        {
            string filename = GetFilename(configurationType);
            if (filename == null)
                return null;

            lock (s_CacheLock)
            {
                TransactedXmlDocument document;
                if (!s_Cache.TryGetValue(filename, out document))
                {
                    document = new TransactedXmlDocument(filename, false);
                    s_Cache[filename] = document;
                }
                return document;
            }
        }

        /// <summary>
        /// A private copy of the data file as it stands on disk; null when the type has no
        /// XmlDataProvider attribute.
        /// </summary>
        public static TransactedXmlDocument GetTemporaryDataSource(Type configurationType)
        {
            string filename = GetFilename(configurationType);
            return filename == null ? null : new TransactedXmlDocument(filename, true);
        }

        /// <summary>
        /// Forgets the shared documents; the next GetDataSource reads the files again.
        /// </summary>
        public static void ClearCache()
        {
            lock (s_CacheLock)
            {
                s_Cache.Clear();
            }
        }

        /// <summary>
        /// Sets the attribute of the element, adding it when missing.
        /// </summary>
        public static void CreateOrUpdateAttribute(XmlNode node, string name, string value)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            XmlAttribute attribute = node.Attributes[name];
            if (attribute == null)
            {
                attribute = node.OwnerDocument.CreateAttribute(name);
                node.Attributes.Append(attribute);
            }
            attribute.Value = value;
        }

        /// <summary>
        /// Sets the attribute of the element (of Root's tree), adding it when missing.
        /// </summary>
        public static void CreateOrUpdateAttribute(XElement node, string name, string value)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            node.SetAttributeValue(name, value);
        }

        private static string GetFilename(Type configurationType)
        {
            if (configurationType == null)
                throw new ArgumentNullException("configurationType");

            object[] providers = configurationType.GetCustomAttributes(typeof(XmlDataProvider), true);
            if (providers.Length == 0 || string.IsNullOrEmpty(((XmlDataProvider)providers[0]).XmlFilePath))
                return null;

            return Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, ((XmlDataProvider)providers[0]).XmlFilePath);
        }
        #endregion

        #region Properties and events
        /// <summary>
        /// Full path of the data file.
        /// </summary>
        public string Filename
        {
            get { return m_Filename; }
        }

        /// <summary>
        /// Raised after a rollback has reloaded the document from disk.
        /// </summary>
        public event TransactionAbortedHandler TransactionAborted
        {
            add { lock (m_LockObj) { m_TransactionAborted += value; } }
            remove { lock (m_LockObj) { m_TransactionAborted -= value; } }
        }
        #endregion

        /// <summary>
        /// The data element as LINQ to XML; what is changed through it is written back to this
        /// document (and saved as the document's enlistment decides).
        /// </summary>
        public XElement Root
        {
            get
            {
                lock (m_LockObj)
                {
                    if (m_Linq == null)
                    {
                        m_Linq = XDocument.Parse(DocumentElement.OuterXml);
                        m_Linq.Changed += (sender, e) => ReplaceChild(ReadNode(m_Linq.Root.CreateReader()), DocumentElement);
                    }
                    return m_Linq.Root;
                }
            }
        }

        #region Transactions
        /// <summary>
        /// Enlist with automatic save.
        /// </summary>
        public void Enlist()
        {
            Enlist(true);
        }

        /// <summary>
        /// Joins the ambient transaction: its commit saves the file when automaticSave is set or
        /// MustSave was called, its rollback restores the file's content. Without an ambient
        /// transaction, automaticSave saves the file on each change from now on.
        /// </summary>
        public void Enlist(bool automaticSave)
        {
            Transaction transaction = Transaction.Current;
            lock (m_LockObj)
            {
                if (transaction == null)
                {
                    if (automaticSave)
                        m_SaveOnChange = true;
                    return;
                }

                m_AutomaticSave |= automaticSave;
                if (m_Transaction == null)
                {
                    m_Transaction = transaction;
                    transaction.EnlistVolatile(this, EnlistmentOptions.None);
                }
            }
        }

        /// <summary>
        /// The enlisted transaction's commit must save the file.
        /// </summary>
        public void MustSave()
        {
            lock (m_LockObj)
            {
                m_MustSave = true;
            }
        }

        void IEnlistmentNotification.Prepare(PreparingEnlistment preparingEnlistment)
        {
            preparingEnlistment.Prepared();
        }

        void IEnlistmentNotification.Commit(Enlistment enlistment)
        {
            bool save;
            lock (m_LockObj)
            {
                save = m_AutomaticSave || m_MustSave;
                EndTransaction();
            }
            if (save)
            {
                try
                {
                    Save();
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.Framework, "TransactedXmlDocument: cannot save " + m_Filename, ex);
                }
            }
            enlistment.Done();
        }

        void IEnlistmentNotification.Rollback(Enlistment enlistment)
        {
            TransactionAbortedHandler handler;
            lock (m_LockObj)
            {
                EndTransaction();
                Load();
                handler = m_TransactionAborted;
            }
            if (handler != null)
                handler();
            enlistment.Done();
        }

        void IEnlistmentNotification.InDoubt(Enlistment enlistment)
        {
            lock (m_LockObj)
            {
                EndTransaction();
            }
            enlistment.Done();
        }

        private void EndTransaction()
        {
            m_Transaction = null;
            m_AutomaticSave = false;
            m_MustSave = false;
        }
        #endregion

        #region Load and save
        /// <summary>
        /// Writes the document to its file through a temporary file, so an interrupted write
        /// leaves the previous content.
        /// </summary>
        public void Save()
        {
            lock (m_LockObj)
            {
                string directory = Path.GetDirectoryName(m_Filename);
                if (!string.IsNullOrEmpty(directory))
                    Directory.CreateDirectory(directory);

                using (FileStream stream = TransactedFile.CreateFileStream(m_Filename, TransactedFile.CreationOption.CreateAlways))
                {
                    if (stream == null)
                        throw new IOException("Cannot write " + m_Filename);
                    XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
                    using (XmlWriter writer = XmlWriter.Create(stream, settings))
                    {
                        WriteTo(writer);
                    }
                }
            }
        }

        private void Load()
        {
            m_Loading = true;
            m_Linq = null;
            try
            {
                if (TransactedFile.Exists(m_Filename))
                {
                    base.Load(m_Filename);
                }
                else
                {
                    RemoveAll();
                    AppendChild(CreateXmlDeclaration("1.0", "utf-8", null));
                    AppendChild(CreateElement("data"));
                }
            }
            finally
            {
                m_Loading = false;
            }
        }

        private void OnNodeChanged(object sender, XmlNodeChangedEventArgs e)
        {
            bool save;
            lock (m_LockObj)
            {
                save = !m_Loading && m_SaveOnChange && m_Transaction == null;
            }
            if (save)
            {
                try
                {
                    Save();
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.Framework, "TransactedXmlDocument: cannot save " + m_Filename, ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// A shared document stays in the cache for the other configurations of the file; a
        /// temporary one is simply dropped.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
