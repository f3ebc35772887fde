using System;
using System.Xml;
using Ion.Framework.Helpers;

namespace Ion.Framework.Service
{
    /// <summary>
    /// List entries of a configuration (ConfigurationList) and copying entries to another
    /// configuration.
    /// </summary>
    public partial class Configuration
    {
        /// <summary>
        /// Type attribute of an entry holding a list: &lt;configurationentry type="List"&gt; with one
        /// &lt;item&gt; per element.
        /// </summary>
        private const string c_ListType = "List";
        private const string c_ListItem = "item";

        /// <summary>
        /// Appends the element to the list entry name, creating the entry when missing.
        /// </summary>
        public void AddConfigurationListElement(string name, object element)
        {
            lock (m_LockObject)
            {
                XmlNode node = GetOrCreateListNode(name);
                XmlNode item = m_RootNode.OwnerDocument.CreateElement(c_ListItem);
                item.InnerText = Convert.ToString(element);
                node.AppendChild(item);
                m_NameValueCache.Remove(name);
            }
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Removes the first item equal to the element from the list entry name.
        /// </summary>
        public void RemoveConfigurationListElement(string name, object element)
        {
            bool removed = false;
            lock (m_LockObject)
            {
                XmlNode node = FindEntry(name);
                if (node == null)
                    return;
                string text = Convert.ToString(element);
                foreach (XmlNode item in node.SelectNodes(c_ListItem))
                {
                    if (item.InnerText == text)
                    {
                        node.RemoveChild(item);
                        removed = true;
                        break;
                    }
                }
                m_NameValueCache.Remove(name);
            }
            if (removed)
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Copies the value of every entry of this configuration to the target.
        /// </summary>
        public void CopyConfigurationAttributes(IConfiguration target)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            foreach (XmlNode entry in m_RootNode.SelectNodes("configurationentry"))
            {
                XmlAttribute name = entry.Attributes["name"];
                if (name != null)
                    target[name.Value] = this[name.Value];
            }
        }

        private ConfigurationList<string> ReadConfigurationList(string name, XmlNode node)
        {
            ConfigurationList<string> list = new ConfigurationList<string>(name, this);
            foreach (XmlNode item in node.SelectNodes(c_ListItem))
            {
                // The base list is filled directly, so reading does not write the items again.
                ((System.Collections.Generic.List<string>)list).Add(item.InnerText);
            }
            return list;
        }

        private XmlNode FindEntry(string name)
        {
            return m_RootNode.SelectSingleNode(string.Format("configurationentry[@uniqueId='{0}' and @name='{1}']", m_RootNode.Attributes["uniqueId"].Value, name));
        }

        private XmlNode GetOrCreateListNode(string name)
        {
            XmlNode node = FindEntry(name);
            if (node == null)
            {
                node = m_RootNode.OwnerDocument.CreateNode(XmlNodeType.Element, "configurationentry", null);
                TransactedXmlDocument.CreateOrUpdateAttribute(node, "uniqueId", UniqueId);
                TransactedXmlDocument.CreateOrUpdateAttribute(node, "name", name);
                TransactedXmlDocument.CreateOrUpdateAttribute(node, "type", c_ListType);
                m_RootNode.AppendChild(node);
            }
            return node;
        }
    }
}
