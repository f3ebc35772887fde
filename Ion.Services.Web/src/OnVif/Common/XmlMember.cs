using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    /// <summary>
    /// Reads and writes the member elements of the ONVIF types that implement IXmlSerializable.
    /// A nested member goes through an XmlSerializer made once per type, element name and
    /// namespace, so it is written exactly as the XmlSerializer writes it anywhere else.
    /// </summary>
    internal static class XmlMember
    {
        internal const string Schema = "http://www.onvif.org/ver10/schema";

        private static readonly Dictionary<string, XmlSerializer> s_Serializers = new Dictionary<string, XmlSerializer>();
        private static readonly XmlSerializerNamespaces s_NoNamespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
        private static readonly XmlDocument s_Document = new XmlDocument();

        private static XmlSerializer GetSerializer(Type type, string name, string ns)
        {
            string key = type.FullName + "|" + name + "|" + ns;
            lock (s_Serializers)
            {
                XmlSerializer serializer;
                if (!s_Serializers.TryGetValue(key, out serializer))
                {
                    serializer = new XmlSerializer(type, new XmlRootAttribute(name) { Namespace = ns });
                    s_Serializers[key] = serializer;
                }
                return serializer;
            }
        }

        /// <summary>
        /// Writes value as the element name in ns; a null value writes nothing.
        /// </summary>
        internal static void Write(XmlWriter writer, string name, string ns, object value)
        {
            if (value == null)
            {
                return;
            }
            GetSerializer(value.GetType(), name, ns).Serialize(writer, value, s_NoNamespaces);
        }

        /// <summary>
        /// Writes one element per entry; a null array writes nothing.
        /// </summary>
        internal static void WriteArray<T>(XmlWriter writer, string name, string ns, T[] values)
        {
            if (values == null)
            {
                return;
            }
            foreach (T value in values)
            {
                Write(writer, name, ns, value);
            }
        }

        /// <summary>
        /// Writes the open content elements as they are.
        /// </summary>
        internal static void WriteAny(XmlWriter writer, XmlElement[] any)
        {
            if (any == null)
            {
                return;
            }
            foreach (XmlElement element in any)
            {
                if (element != null)
                {
                    element.WriteTo(writer);
                }
            }
        }

        /// <summary>
        /// Reads the element the reader stands on as T and moves past its end tag.
        /// </summary>
        internal static T Read<T>(XmlReader reader)
        {
            return (T)GetSerializer(typeof(T), reader.LocalName, reader.NamespaceURI).Deserialize(reader);
        }

        /// <summary>
        /// Reads the element the reader stands on as a detached XmlElement.
        /// </summary>
        internal static XmlElement ReadElement(XmlReader reader)
        {
            lock (s_Document)
            {
                return (XmlElement)s_Document.ReadNode(reader);
            }
        }

        /// <summary>
        /// Reads the children of the element the reader stands on (or of the first element of a
        /// subtree reader): readChild is called on each child element and must consume it.
        /// The reader ends after the end tag of the element.
        /// </summary>
        internal static void ReadContent(XmlReader reader, Action<XmlReader> readChild)
        {
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    readChild(reader);
                }
                else
                {
                    reader.Read();
                }
                reader.MoveToContent();
            }
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Returns array with value added at its end.
        /// </summary>
        internal static T[] Append<T>(T[] array, T value)
        {
            List<T> list = array == null ? new List<T>() : new List<T>(array);
            list.Add(value);
            return list.ToArray();
        }

        /// <summary>
        /// Writes a qualified name attribute, declaring a prefix for its namespace when none is
        /// in scope.
        /// </summary>
        internal static void WriteQualifiedNameAttribute(XmlWriter writer, string name, XmlQualifiedName value)
        {
            if (value == null || value.IsEmpty)
            {
                return;
            }
            string prefix = string.IsNullOrEmpty(value.Namespace) ? null : writer.LookupPrefix(value.Namespace);
            if (!string.IsNullOrEmpty(value.Namespace) && prefix == null)
            {
                prefix = "q1";
                writer.WriteAttributeString("xmlns", prefix, null, value.Namespace);
            }
            writer.WriteAttributeString(name, string.IsNullOrEmpty(prefix) ? value.Name : prefix + ":" + value.Name);
        }

        /// <summary>
        /// Resolves a prefix:name attribute value against the namespaces in scope.
        /// </summary>
        internal static XmlQualifiedName ReadQualifiedName(XmlReader reader, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            int colon = value.IndexOf(':');
            string prefix = colon < 0 ? string.Empty : value.Substring(0, colon);
            string local = colon < 0 ? value : value.Substring(colon + 1);
            return new XmlQualifiedName(local, reader.LookupNamespace(prefix) ?? string.Empty);
        }
    }
}
