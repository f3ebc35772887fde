/*
 * Wraps an XmlWriter created over a MemoryStream and, when SuppressEmptyNode is on, drops elements
 * that get no content. Start elements are pushed onto a stack instead of being written. The first
 * text, attribute, raw data, CDATA, character or child element inside an element writes its held
 * start tag to the inner writer. End calls pop the stack and write an end tag only for elements
 * whose start tag went out. With suppression off, every call passes straight through and the stack
 * is unused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;


namespace Ion.Framework.Helpers
{
    public class XmlCustomWriter : System.Xml.XmlWriter, IDisposable
    {
        private bool m_SuppressEmptyNode;

        private System.Xml.XmlWriter m_XmlWriter;

        /// <summary>
        /// Holds open elements while suppression is on. Only the top entry can still have an
        /// unwritten start tag, because pushing a child writes its parent first.
        /// </summary>
        private Stack<ElementNode> m_ElementNodes = new Stack<ElementNode>();

        public XmlCustomWriter(System.IO.MemoryStream stream, System.Xml.XmlWriterSettings xmlWriterSettings)
        {
            m_XmlWriter = System.Xml.XmlWriter.Create(stream, xmlWriterSettings);
        }

        public bool SuppressEmptyNode
        {
            get { return m_SuppressEmptyNode; }
            set { m_SuppressEmptyNode = value; }
        }

        /// <summary>
        /// Routes to the three-argument override with an empty prefix, so these overloads also go
        /// through the hold-back logic.
        /// </summary>
        public void WriteStartElement(string localName, string ns)
        {
            this.WriteStartElement("", localName, ns);
        }

        public void WriteStartElement(string localName)
        {
            this.WriteStartElement(localName, "");
        }

        #region XmlWriter members

        public override void WriteEndElement()
        {
            if (!m_SuppressEmptyNode)
            {
                m_XmlWriter.WriteEndElement();
                return;
            }
            
            // Pop needs a matching push made by WriteStartElement while suppression was on; on an
            // empty stack Stack.Pop throws InvalidOperationException.
            ElementNode node = m_ElementNodes.Pop();
            if (!node.IsElementNodeEmpty)
                m_XmlWriter.WriteEndElement();
        }
        
        public override string LookupPrefix(string ns)
        {
            return m_XmlWriter.LookupPrefix(ns);
        }

        public override void Flush()
        {
            m_XmlWriter.Flush();
        }

        public override void Close()
        {
            m_XmlWriter.Close();
        }

        public override WriteState WriteState
        {
            get { return m_XmlWriter.WriteState; }
        }

        public override void WriteBase64(byte[] buffer, int index, int count)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteBase64(buffer, index, count);
        }

        public override void WriteRaw(char[] buffer, int index, int count)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteRaw(buffer, index, count);
        }

        public override void WriteRaw(string data)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteRaw(data);
        }

        /// <summary>
        /// Marks the current element non-empty, so its held start tag is written before the
        /// CDATA section.
        /// </summary>
        public override void WriteCData(string text)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteCData(text);
        }

        public override void WriteCharEntity(char ch)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteCharEntity(ch);
        }

        public override void WriteChars(char[] buffer, int index, int count)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteChars(buffer, index, count);
        }

        /// <summary>
        /// A comment does not count as content. Inside a held element it goes to the inner writer
        /// ahead of that element's start tag, or alone if the element is dropped.
        /// </summary>
        public override void WriteComment(string text)
        {
            m_XmlWriter.WriteComment(text);
        }

        public override void WriteDocType(string name, string pubid, string sysid, string subset)
        {
            m_XmlWriter.WriteDocType(name, pubid, sysid, subset);
        }

        public override void WriteEndAttribute()
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteEndAttribute();
        }

        public override void WriteEndDocument()
        {
            m_XmlWriter.WriteEndDocument();
        }

        public override void WriteEntityRef(string name)
        {
            m_XmlWriter.WriteEntityRef(name);
        }

        public override void WriteFullEndElement()
        {
            if (!m_SuppressEmptyNode)
            {
                m_XmlWriter.WriteFullEndElement();
                return;
            }
            
            ElementNode node = m_ElementNodes.Pop();
            if (!node.IsElementNodeEmpty)
                m_XmlWriter.WriteFullEndElement();
        }

        public override void WriteProcessingInstruction(string name, string text)
        {
            m_XmlWriter.WriteProcessingInstruction(name, text);
        }

        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteStartAttribute(prefix, localName, ns);
        }

        public override void WriteStartDocument(bool standalone)
        {
            m_XmlWriter.WriteStartDocument(standalone);
        }

        public override void WriteStartDocument()
        {
            m_XmlWriter.WriteStartDocument();
        }

        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            if (!m_SuppressEmptyNode)
            {
                m_XmlWriter.WriteStartElement(prefix, localName, ns);
                return;
            }
            // The new element counts as content for its parent, so the parent's held start tag is
            // written now and tag order is kept. Example: Start a, Start b, End, End writes <a>
            // when b is pushed, nothing for b, then ends a, giving <a />. Start a, Start b,
            // WriteString x, End, End gives <a><b>x</b></a>.
            ChangeNodeEmptyness(false);
            // The prefix is not kept, so a held element is later written with only its local name
            // and namespace.
            m_ElementNodes.Push(new ElementNode{ElementName = localName, ElementNamespace = ns, IsElementNodeEmpty = true});
        }

        public override void WriteString(string text)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteString(text);
        }

        public override void WriteSurrogateCharEntity(char lowChar, char highChar)
        {
            ChangeNodeEmptyness(false);
            m_XmlWriter.WriteSurrogateCharEntity(lowChar, highChar);
        }

        /// <summary>
        /// Whitespace does not count as content and is not held back with the
        /// element.
        /// </summary>
        public override void WriteWhitespace(string ws)
        {
            m_XmlWriter.WriteWhitespace(ws);
        }

        void IDisposable.Dispose()
        {
            this.Close();
        }

        /// <summary>
        /// One held element; IsElementNodeEmpty stays true until its start tag has been written to
        /// the inner writer.
        /// </summary>
        class ElementNode
        {
            public string ElementName;
            public string ElementNamespace;
            public bool IsElementNodeEmpty = true;
        }

        /// <summary>
        /// All callers pass false. It writes the top node's held start tag once, then marks the
        /// node non-empty so later content does not write the tag again.
        /// </summary>
        private void ChangeNodeEmptyness(bool isEmpty)
        {
            // Nothing is held when suppression is off or no element is open.
            if (m_ElementNodes.Count == 0)
                return;
            ElementNode node = m_ElementNodes.Peek();

            if (!isEmpty && node.IsElementNodeEmpty)
                m_XmlWriter.WriteStartElement(node.ElementName, node.ElementNamespace);
            node.IsElementNodeEmpty = false;
        }
        #endregion XmlWriter members
    }
}
