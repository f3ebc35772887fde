/*
 * Wraps one configuration element of a transacted XML document and exposes its configurationentry
 * children as typed name/value pairs through an indexer that caches what it reads and writes.
 * Writes go into the XML under a lock and raise PropertyChanged, and an aborted transaction on the
 * owning document empties the cache. Reset, Refresh and the list form of Persist each load a
 * temporary copy of the same configuration through Retrieve and compare it with this instance name
 * by name. They copy values one way or the other and report a status for each name. Static methods
 * find, create, clone from a template, list and remove configuration elements under the document's
 * data root, and Persist and Remove wrap their document changes in a TransactionScope that the
 * document enlists in.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Reflection;
using System.Transactions;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;

namespace Ion.Framework.Service
{
    public partial class Configuration:IDisposable
    {
        #region Data Members

        /// <summary>
        /// Serializes writers: the attribute setters, the indexer setter, Export, Reset, Refresh
        /// and both Persist forms lock on it, while the indexer getter and ContainsKey read without
        /// it.
        /// </summary>
        private object m_LockObject = new object();
        private ILogger m_Logger = IonLogger.GetInstance();

        #region Event

        private PropertyChangedEventHandler m_PropertyChanged;
        private PropertyChangedEventHandler m_ReloadPropertyChanged;

        #endregion

        #region Configuration data attributes

        private XmlNode m_RootNode;
        /// <summary>
        /// Maps an entry name to the last value read or written through the indexer, so repeated
        /// reads skip the XPath query and conversion; only the TransactionAborted handler empties
        /// it.
        /// </summary>
        private Dictionary<string, object> m_NameValueCache = new Dictionary<string, object>();

        #endregion

        #region Transaction Aborted

        /// <summary>
        /// Kept in a field so Dispose can unsubscribe exactly the delegate the constructor added.
        /// </summary>
        private TransactionAbortedHandler m_TransactionAbortedHandler;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The node's OwnerDocument must be a TransactedXmlDocument or the cast throws
        /// InvalidCastException; the instance stays subscribed to that document's
        /// TransactionAborted event until Dispose.
        /// </summary>
        public Configuration(XmlNode node)
        {
            m_RootNode = node;
            m_TransactionAbortedHandler = new TransactionAbortedHandler(Configuration_TransactionAborted);
            ((TransactedXmlDocument)node.OwnerDocument).TransactionAborted += m_TransactionAbortedHandler;
        }

        private void Configuration_TransactionAborted()
        {
            lock (m_LockObject)
            {
                // Cached values may no longer match the document after an abort, so the cache is
                // dropped and later reads go back to the XML.
                m_NameValueCache.Clear();
            }
        }

        #endregion

        #region Properties

        public string UniqueId
        {
            get
            {
                // Throws NullReferenceException when the element has no uniqueId attribute; every
                // entry lookup in this class filters on this value.
                return (m_RootNode.Attributes["uniqueId"].Value);
            }
            set
            {
                lock (m_LockObject)
                {
                    // Written through the static CreateOrUpdateAttribute helper under the lock,
                    // the same path CreateNew uses on a freshly created element.
                    TransactedXmlDocument.CreateOrUpdateAttribute(m_RootNode, "uniqueId", value);
                }
            }
        }

        /* The value of the serviceType attribute. For ManagedService this is the fully
        * qualified name of the assembly that implements the
        * ManagedService class. 
        * For example: "Ion.Feeds.FeedService,IonFeeds"
        */
        public string ServiceType
        {
            // The getter throws NullReferenceException when the attribute is absent; the setter
            // stores value.ToString(), so a null value throws there.
            get
            {
                return (m_RootNode.Attributes["serviceType"].Value);
            }
            set
            {
                lock (m_LockObject)
                {
                    TransactedXmlDocument.CreateOrUpdateAttribute(m_RootNode, "serviceType", value.ToString());
                }

            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Forwards to the owning document; Persist(PropertyNameList) calls it on the temporary
        /// copy before writing a changed value into it.
        /// </summary>
        public void MustSave()
        {
            ((TransactedXmlDocument)m_RootNode.OwnerDocument).MustSave();
        }

        /* This method enlists this object to an ambient transaction. If there's no ambient
         * transaction returns false. Caller should take care of doing a save.
         */
        public bool Enlist(bool enlistXmlTransactionManager)
        {
            // The result depends only on whether m_RootNode is set, and the flag is passed
            // unchanged to the document's Enlist; Persist passes true, and
            // Persist(PropertyNameList) passes false for its temporary copy.
            if (m_RootNode != null)
            {
                ((TransactedXmlDocument)m_RootNode.OwnerDocument).Enlist(enlistXmlTransactionManager);
                return true;
            }
            return false;
        }

        public bool ContainsKey(string name)
        {
            // Entries are child elements matched by both this configuration's uniqueId and the
            // given name, placed inside a single-quoted XPath literal, so the name must not
            // contain an apostrophe. Unlike the indexer getter, this always queries the XML and
            // ignores the cache.
            XmlNode node = m_RootNode.SelectSingleNode(string.Format("configurationentry[@uniqueId='{0}' and @name='{1}']", m_RootNode.Attributes["uniqueId"].Value, name));
            if (node != null) return true;

            return false;
        }

        public object this[string name]
        {
            get
            {
                // A cache hit returns the stored object as it was set or last read, without
                // rereading the XML, so later changes to the document are not seen until the cache
                // is cleared.
                if (m_NameValueCache.ContainsKey(name))
                    return m_NameValueCache[name];
                XmlNode node = m_RootNode.SelectSingleNode(string.Format("configurationentry[@uniqueId='{0}' and @name='{1}']", m_RootNode.Attributes["uniqueId"].Value, name));
                // A type attribute equal to c_ListType marks a list entry, which
                // ReadConfigurationList handles before the TypeCode path below.
                if (node != null && node.Attributes["type"] != null && node.Attributes["type"].Value == c_ListType)
                {
                    // A list entry holds one item element per list element.
                    ConfigurationList<string> list = ReadConfigurationList(name, node);
                    m_NameValueCache[name] = list;
                    return list;
                }
                if (node != null)
                {
                    // The type attribute must name a TypeCode member, because it is parsed with
                    // Enum.Parse: type "Int32" with text "5" yields the boxed int 5. An entry
                    // without a type attribute throws here.
                    object val = Convert.ChangeType(EntryText(node), (TypeCode)Enum.Parse(typeof(TypeCode), node.Attributes["type"].Value));
                    m_NameValueCache[name] = val;
                    return val;
                }
                // A missing entry returns null and is not cached, so the next lookup queries the
                // XML again.
                return null;
            }
            set
            {
                lock (m_LockObject)
                {
                    XmlNode node = m_RootNode.SelectSingleNode(string.Format("configurationentry[@uniqueId='{0}' and @name='{1}']", m_RootNode.Attributes["uniqueId"].Value, name));
                    if (node == null)
                    {
                        // A new entry records its type once, from the first value stored. Later
                        // sets reuse the node and keep that type attribute even if the value's
                        // type differs. A null value throws at GetType when the entry does not
                        // exist yet.
                        node = m_RootNode.OwnerDocument.CreateNode(XmlNodeType.Element, "configurationentry", null);
                        TransactedXmlDocument.CreateOrUpdateAttribute(node, "uniqueId", UniqueId);
                        TransactedXmlDocument.CreateOrUpdateAttribute(node, "name", name);

                        string t = value.GetType().Name;
                        // Enum type names are not TypeCode members, so enums are recorded as
                        // String and stored as the text Convert.ToString gives; reading back after
                        // the cache is cleared returns that string, not the enum.
                        if (value.GetType().BaseType.Equals(typeof(Enum)))
                        {
                            t = "String";
                        }
                        // An int gives "Int32" and a bool gives "Boolean", names the getter can
                        // parse back as TypeCode.
                        TransactedXmlDocument.CreateOrUpdateAttribute(node, "type", t);

                        m_RootNode.AppendChild(node);
                    }

                    // Set the value.
                    bool changed = true;

                    // A case-sensitive compare of the stored text from EntryText against
                    // Convert.ToString(value). An empty node always counts as changed, so the
                    // first value written into a new entry always raises PropertyChanged.
                    if(node.InnerText != null && node.InnerText != string.Empty && string.Compare(EntryText(node),
                        Convert.ToString(value),false) == 0)
                    {
                        changed = false;
                    }

                    if (changed)
                    {
                        // When the entry carries the c_EncryptedAttribute attribute, the text goes
                        // through Encrypt, while the cache keeps the value as given.
                        node.InnerText = node.Attributes[c_EncryptedAttribute] != null ? Encrypt(Convert.ToString(value)) : Convert.ToString(value);
                        m_NameValueCache[name] = value;
                        // Raised only when the text changed, and still inside the lock, so
                        // handlers run while it is held.
                        OnPropertyChanged(new PropertyChangedEventArgs(name));
                    }
                }
            }
        }

        /// <summary>
        /// With memory true, the root element as it now stands in memory is written indented and
        /// without an XML declaration; otherwise the document's file on disk is copied as text.
        /// </summary>
        public void Export(StreamWriter writer, bool memory)
        {
            lock (m_LockObject)
            {
                if (memory)
                {
                    // write out the current in-memory configuration
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    settings.OmitXmlDeclaration = true;
                    settings.NewLineOnAttributes = false;
                    using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                    {
                        m_RootNode.WriteTo(xmlWriter);
                    }
                }
                else
                {
                    String configurationPath = ((TransactedXmlDocument)m_RootNode.OwnerDocument).Filename;
                    using (StreamReader sr = File.OpenText(configurationPath))
                    {
                        // This first ReadLine is discarded, so the copy starts at the file's
                        // second line.
                        String l = sr.ReadLine();
                        while ((l = sr.ReadLine()) != null)
                        {
                            writer.WriteLine(l);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The accessors add and remove on the private delegate field without locking.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                m_PropertyChanged += value;
            }
            remove
            {
                m_PropertyChanged -= value;
            }
        }

        /* This event means that there is at least one property value that has changed after a Refresh.
         * This makes sence only when an external process has updated the configuration file
         */
        public event PropertyChangedEventHandler ReloadPropertyChanged
        {
            add
            {
                m_ReloadPropertyChanged += value;
            }
            remove
            {
                m_ReloadPropertyChanged -= value;
            }
        }

        /// <summary>
        /// Called by the indexer setter and by Reset; handlers receive this instance as the sender.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (m_PropertyChanged != null)
                m_PropertyChanged(this, e);
        }

        /// <summary>
        /// Raised only by Refresh.
        /// </summary>
        protected void OnReloadPropertyChanged(PropertyChangedEventArgs e)
        {
            if (m_ReloadPropertyChanged != null)
                m_ReloadPropertyChanged(this, e);
        }

        /// <summary>
        /// Loads a temporary copy through Retrieve with temporary true. For each requested name
        /// whose copy value differs by Equals from this instance's value, it writes the copy's
        /// value here. The result holds one PropertyDescription per name, in list order.
        /// </summary>
        public List<PropertyDescription> Reset(PropertyNameList propertyNames)
        {
            List<PropertyDescription> propertyDescriptions = new List<PropertyDescription>(propertyNames.Count);
            List<PropertyName>.Enumerator enumerator = propertyNames.GetEnumerator();
            lock (m_LockObject)
            {
                Configuration newConfiguration = Retrieve(UniqueId, ServiceType, GetType(), true);
                while (enumerator.MoveNext())
                {
                    PropertyDescription propertyDescription = null;
                    try
                    {
                        propertyDescription = new PropertyDescription(enumerator.Current, newConfiguration[enumerator.Current.Name]);

                        // A null value from the copy makes Equals throw, which the catch below
                        // reports as noaccess.
                        if (!newConfiguration[enumerator.Current.Name].Equals(this[enumerator.Current.Name]))
                        {
                            this[enumerator.Current.Name] = newConfiguration[enumerator.Current.Name];
                            // The setter has already raised PropertyChanged if the stored text
                            // changed, so subscribers can see this name twice.
                            OnPropertyChanged(new PropertyChangedEventArgs(enumerator.Current.Name));
                            propertyDescription.Status = AttributeStatus.ok;
                        }
                        else
                        {
                            propertyDescription.Status = AttributeStatus.nochange;
                        }
                    }
                    catch
                    {
                        //In case there is an error, the value will be empty and the status will be noaccess
                        propertyDescription = new PropertyDescription(enumerator.Current, this[enumerator.Current.Name]);
                        // Builds the description from this instance's current value and discards
                        // the exception.
                        propertyDescription.Status = AttributeStatus.noaccess;
                    }
                    propertyDescriptions.Add(propertyDescription);
                }
                // Retrieve returns null while the configuration is not on disk yet, and every
                // property has then reported noaccess. The copy is not disposed when an exception
                // escapes the loop.
                if (newConfiguration != null)
                    newConfiguration.Dispose();
            }
            return propertyDescriptions;
        }

        /// <summary>
        /// Same comparison as Reset, but after copying a differing value it raises
        /// ReloadPropertyChanged in addition to any PropertyChanged from the setter.
        /// </summary>
        public List<PropertyDescription> Refresh(PropertyNameList propertyNames)
        {
            List<PropertyDescription> propertyDescriptions = new List<PropertyDescription>(propertyNames.Count);
            List<PropertyName>.Enumerator enumerator = propertyNames.GetEnumerator();
            lock (m_LockObject)
            {
                // Temporary true selects GetTemporaryDataSource, so values come from that source
                // and not from the document this instance wraps.
                Configuration newConfiguration = Retrieve(UniqueId, ServiceType, GetType(), true);
                while (enumerator.MoveNext())
                {
                    PropertyDescription propertyDescription = null;
                    try
                    {
                        propertyDescription = new PropertyDescription(enumerator.Current, newConfiguration[enumerator.Current.Name]);

                        if (!newConfiguration[enumerator.Current.Name].Equals(this[enumerator.Current.Name]))
                        {
                            // This send an on change event.
                            this[enumerator.Current.Name] = newConfiguration[enumerator.Current.Name];
                            propertyDescription.Status = AttributeStatus.ok;
                            OnReloadPropertyChanged(new PropertyChangedEventArgs(enumerator.Current.Name));
                        }
                        else
                        {
                            propertyDescription.Status = AttributeStatus.nochange;
                        }
                    }
                    catch
                    {
                        //In case there is an error, the value will be empty and the status will be noaccess
                        propertyDescription = new PropertyDescription(enumerator.Current, this[enumerator.Current.Name]);
                        propertyDescription.Status = AttributeStatus.noaccess;
                    }
                    propertyDescriptions.Add(propertyDescription);
                }
                if (newConfiguration != null)
                    newConfiguration.Dispose();
            }
            return propertyDescriptions;
        }

        /// <summary>
        /// Runs under TransactionScopeOption.Required, so it joins an ambient transaction if one
        /// exists. Enlist(true) enlists the owning document, and Complete votes to commit. Any
        /// exception is logged with the runtime type name and rethrown, and the scope is then
        /// disposed without Complete.
        /// </summary>
        public void Persist()
        {
            lock (m_LockObject)
            {
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        Enlist(true);
                        ts.Complete();
                    }
                    catch
                    {
                        m_Logger.Log(TraceModule.Framework, TraceLevel.Error, "Error persisting the configuration: " + GetType().ToString());
                        throw;
                    }
                }
            }
        }

        /* The properties that are already set to the (memory) configuration.
         * This method does not refresh the in-memory configuration
         */

        public List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            // It persists everything
            if (propertyNames == null)
            {
                // A null list persists the whole configuration and returns null instead of a list.
                Persist();
                return null;
            }
            // It persists what is in the list
            List<PropertyDescription> propertyDescriptions = new List<PropertyDescription>(propertyNames.Count);
            lock (m_LockObject)
            {
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    // The source is a temporary copy. Values flow from this instance into it, the
                    // opposite direction to Reset and Refresh, and this instance's own values are
                    // left unchanged.
                    Configuration sourceConfiguration = Retrieve(UniqueId, ServiceType, GetType(), true);
                    try
                    {
                        // Enlisted with false, inside the scope opened above, before any value is
                        // written.
                        sourceConfiguration.Enlist(false);

                        //Get all the nodes that are in the list
                        List<PropertyName>.Enumerator enumerator = propertyNames.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            PropertyDescription propertyDescription = null;
                            Boolean noChange = true;
                            // A name with no value in the copy is reported as nochange with a null
                            // value, and nothing is written, so this path never adds new entries
                            // to the copy.
                            if (sourceConfiguration[enumerator.Current.Name] != null)
                            {
                                // Persist the data
                                if (!sourceConfiguration[enumerator.Current.Name].Equals(this[enumerator.Current.Name]))
                                {
                                    // Marks the copy's document as needing a save before the
                                    // changed value is written into it.
                                    sourceConfiguration.MustSave();
                                    sourceConfiguration[enumerator.Current.Name] = this[enumerator.Current.Name];
                                    noChange = false;
                                }
                                propertyDescription = new PropertyDescription(enumerator.Current, sourceConfiguration[enumerator.Current.Name]);

                                if (noChange)
                                {
                                    propertyDescription.Status = AttributeStatus.nochange;
                                }
                                else
                                {
                                    propertyDescription.Status = AttributeStatus.ok;
                                }
                            }
                            else
                            {
                                //There is no value for this property, the value is null
                                propertyDescription = new PropertyDescription(enumerator.Current, null);
                                propertyDescription.Status = AttributeStatus.nochange;
                            }
                            propertyDescriptions.Add(propertyDescription);
                        }
                        // Reached only when every name was processed; an exception skips Complete,
                        // so the scope ends without committing.
                        ts.Complete();
                    }
                    catch
                    {
                        m_Logger.Log(TraceModule.Framework, TraceLevel.Error, "Error persisting the configuration: " + GetType().ToString());
                        throw;
                    }
                }
            }
            return propertyDescriptions;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns the existing configuration when Retrieve finds one for this id and service type,
        /// so repeated calls add no duplicates. It returns null when there is no data source.
        /// </summary>
        public static Configuration CreateNew(string uniqueId, string serviceType, System.Type configurationType)
        {
            Configuration config = Retrieve(uniqueId, serviceType, configurationType, false);
            if(config != null)
                return config;

            TransactedXmlDocument xmlDoc = TransactedXmlDocument.GetDataSource(configurationType);
            if (xmlDoc != null)
            {
                // The document is enlisted before the new element is created and filled.
                xmlDoc.Enlist(true);
                XmlNode newNode = xmlDoc.CreateNode(XmlNodeType.Element, "configuration", null);

                // The attributes are set on the new element before it is appended under the
                // document element, which happens last.
                config = CreateInstance(configurationType, newNode);
                config.UniqueId = uniqueId;
                config.ServiceType = serviceType;
                xmlDoc.DocumentElement.AppendChild(newNode);
            }
            return config;
        }

        /// <summary>
        /// Returns null when the template id is not found, and returns the template itself when
        /// there is no data source.
        /// </summary>
        public static Configuration CreateNewFromTemplate(string uniqueId, string uniqueIdTemplate, string serviceType, System.Type configurationType)
        {
            Configuration configTemplate = Retrieve(uniqueIdTemplate, serviceType, configurationType, false);
            if (configTemplate == null)
                return null;

            Configuration configClone;
            TransactedXmlDocument xmlDoc = TransactedXmlDocument.GetDataSource(configurationType);
            if (xmlDoc != null)
            {
                // Assume that all works OK.
                xmlDoc.Enlist(true);
                XmlNode cloneNode = xmlDoc.CreateNode(XmlNodeType.Element, "configuration", null);
                // Setting InnerXml copies only the template's child entries, not its attributes,
                // so the new element starts with none and the two checks below add uniqueId and
                // serviceType.
                cloneNode.InnerXml = configTemplate.m_RootNode.InnerXml;

                if (cloneNode.Attributes["uniqueId"] == null)
                {
                    XmlAttribute attrClone = xmlDoc.CreateAttribute("uniqueId");
                    attrClone.Value = uniqueId;
                    cloneNode.Attributes.Append(attrClone);
                }

                if (cloneNode.Attributes["serviceType"] == null)
                {
                    XmlAttribute attrClone = xmlDoc.CreateAttribute("serviceType");
                    attrClone.Value = serviceType;
                    cloneNode.Attributes.Append(attrClone);
                }

                //Change the children (createdNode) uniqueId to the new Id 
                foreach(XmlNode node in cloneNode.ChildNodes)
                {
                    // Each copied entry gets the new id, because the indexer only finds entries
                    // whose uniqueId matches the parent's. A child without attributes, such as a
                    // text node, would throw here.
                    node.Attributes["uniqueId"].Value = uniqueId;
                }

                configClone = CreateInstance(configurationType, cloneNode);
                // These go through CreateOrUpdateAttribute on attributes already added by the
                // lines above.
                configClone.UniqueId = uniqueId;
                configClone.ServiceType = serviceType;

                xmlDoc.DocumentElement.AppendChild(cloneNode);
            }
            else
                return configTemplate;

            return configClone;
        }

        /// <summary>
        /// Looks up the configuration element under the root named data that matches both
        /// attributes, and hands it with configurationType to CreateInstance. Returns null when
        /// there is no data source or no match.
        /// </summary>
        public static Configuration Retrieve(string uniqueId, string serviceType, System.Type configurationType, Boolean temporary)
        {
            Configuration config = null;
            TransactedXmlDocument xmlDoc = null;
            // GetTemporaryDataSource gives the copy that Reset, Refresh and
            // Persist(PropertyNameList) compare against.
            if (temporary)
            {
                xmlDoc = TransactedXmlDocument.GetTemporaryDataSource(configurationType);
            }
            else
            {
                xmlDoc = TransactedXmlDocument.GetDataSource(configurationType);
            }
            if (xmlDoc != null)
            {
                XmlNode node = xmlDoc.SelectSingleNode(
                    string.Format("/data/configuration[@uniqueId='{0}' and @serviceType='{1}']", uniqueId, serviceType)
                );
                if (node != null)
                {
                    config = CreateInstance(configurationType, node);
                }
            }
            return config;
        }

        /// <summary>
        /// Reads from the regular data source, not the temporary one.
        /// </summary>
        public static IList RetrieveList(string serviceType, System.Type configurationType)
        {
            return RetrieveList(serviceType, configurationType, false);
        }

        public static IList RetrieveList(string serviceType, System.Type configurationType, Boolean temporary)
        {
            ArrayList configs = new ArrayList();

            TransactedXmlDocument xmlDoc = null;
            if (temporary)
            {
                xmlDoc = TransactedXmlDocument.GetTemporaryDataSource(configurationType);
            }
            else
            {
                xmlDoc = TransactedXmlDocument.GetDataSource(configurationType);
            }
            if (xmlDoc != null)
            {
                // serviceType goes into a single-quoted XPath literal, so it must not contain an
                // apostrophe. A missing data source or no matches yields an empty list, never
                // null.
                XmlNodeList nodes = xmlDoc.SelectNodes("/data/configuration[@serviceType='" + serviceType + "']");
                if (nodes != null)
                {
                    foreach (XmlNode node in nodes)
                    {
                        Configuration c = CreateInstance(configurationType, node);
                        configs.Add(c);
                    }
                }
            }
            return configs;
        }

        /// <summary>
        /// Copies each named value from source to destination through the indexer, so destination
        /// raises PropertyChanged for changed text, then persists all of destination.
        /// </summary>
        public static void Merge(Configuration source, Configuration destination, StringCollection names)
        {
            foreach (string name in names)
            {
                destination[name] = source[name];
            }
            destination.Persist();
        }

        public static Boolean Remove(string uniqueId, string serviceType, System.Type configurationType)
        {
            // This lookup only decides the return value; a missing configuration returns false
            // without opening a transaction.
            Configuration config = Retrieve(uniqueId, serviceType, configurationType, false);
            if (config == null)
                return false;

            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
            {
                TransactedXmlDocument xmlDoc = TransactedXmlDocument.GetDataSource(configurationType);
                if (xmlDoc != null)
                {
                    xmlDoc.Enlist(true);

                    XmlNodeList nodes = xmlDoc.SelectNodes("/data/configuration");
                    XmlNode nodeToDelete = null;
                    // Walks every configuration element and stops at the first with both matching
                    // attributes; an element missing either attribute throws
                    // NullReferenceException.
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Attributes["serviceType"].Value == serviceType.ToString() && node.Attributes["uniqueId"].Value == uniqueId)
                        {
                            nodeToDelete = node;
                            break;
                        }
                    }
                    if (nodeToDelete != null)
                    {
                        nodeToDelete.ParentNode.RemoveChild(nodeToDelete);
                    }
                }
                // Complete runs even when no node was found to remove, and the method still
                // returns true.
                ts.Complete();
            }
            return true;
        }

        /// <summary>
        /// Clears the static cache in TransactedXmlDocument; the m_NameValueCache of existing
        /// instances is left untouched.
        /// </summary>
        public static void ClearCache()
        {
            TransactedXmlDocument.ClearCache();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the owning document first, then removes the abort handler the constructor
        /// subscribed, so later aborts no longer clear this instance's cache.
        /// </summary>
        public void Dispose()
        {
            ((TransactedXmlDocument)m_RootNode.OwnerDocument).Dispose();
            ((TransactedXmlDocument)m_RootNode.OwnerDocument).TransactionAborted -= m_TransactionAbortedHandler;
        }

        #endregion
    }
}
