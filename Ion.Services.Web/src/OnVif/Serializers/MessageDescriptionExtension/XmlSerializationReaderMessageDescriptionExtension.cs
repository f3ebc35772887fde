/*
 * Reads a MessageDescriptionExtension from XML. The public entry point checks that the current
 * element is MessageDescriptionExtension in the empty namespace, then a private reader builds the
 * object and collects every child element as-is into its Any array. Names are compared by
 * reference against strings atomized in the reader's name table by InitIDs, so InitIDs must run
 * before any read.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Serializers.MessageDescriptionExtension {
    /// <summary>
    ///   <para>Provides a concrete implementation of the <see cref="T:System.Xml.Serialization.XmlSerializationReader" /> class.</para>
    /// </summary>
    public class XmlSerializationReaderMessageDescriptionExtension : System.Xml.Serialization.XmlSerializationReader {
        private string id1_MessageDescriptionExtension;
        /// <summary>
        /// Atomized strings set by InitIDs: id2_Item holds the empty namespace and id3_Item the
        /// ONVIF schema namespace.
        /// </summary>
        private string id3_Item;
        private string id2_Item;

        /// <summary>Reads the XML document into a <see cref="T:System.Object" /> using the specified <see cref="T:System.Xml.Serialization.XmlSerializationReader" />.</summary>
        /// <returns>
        /// <para>An object of type MessageDescriptionExtension.</para>
        /// </returns>
        public object Read3_MessageDescriptionExtension() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality works only because the name table returns the same string
                // instances that InitIDs added.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_MessageDescriptionExtension))
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                {
                    o = this.Read2_MessageDescriptionExtension(true, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content at the top level is reported as unknown, and null is
                // returned.
                this.UnknownNode(null, ":MessageDescriptionExtension");
            }
            return ((object)(o));
        }
        
        private OnVif.Common.MessageDescriptionExtension Read2_MessageDescriptionExtension(bool isNullable, bool checkType) {
            // xsi:type is read while the reader is still on the element. Any type other than
            // MessageDescriptionExtension in the ONVIF namespace throws, while a missing xsi:type
            // is accepted.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                // An xsi:nil element yields null, but only after the type check.
                isNull = this.ReadNull();
            }
            if (checkType)
            {
                if (((xsiType != null)
                            && (((object)xsiType.Name != (object)id1_MessageDescriptionExtension) || ((object)xsiType.Namespace != (object)id3_Item))))
                {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            OnVif.Common.MessageDescriptionExtension o;
            o = new OnVif.Common.MessageDescriptionExtension();
            System.Xml.XmlElement[] a_1_0 = null;
            int ca_1 = 0;
            // Every attribute except namespace declarations is reported as unknown, since the type
            // defines no attributes.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement))
            {
                this.Reader.Skip();
                // With no child read, ShrinkArray gets a null array and, being nullable, returns
                // null, so Any is null rather than empty.
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1_0, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (((int)(this.Reader.NodeType)) != ((int)(System.Xml.XmlNodeType.None)))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // EnsureArrayIndex grows the buffer as needed; when a third child arrives with
                    // ca_1 at 2, the array is enlarged if shorter than 3.
                    a_1_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_1_0, ca_1, typeof(System.Xml.XmlElement))));
                    a_1_0[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text and other non-element content inside the element is reported as
                    // unknown, not stored.
                    this.UnknownNode(o, "");
                }
                this.Reader.MoveToContent();
                // Checks that the reader keeps advancing, so a loop that stops consuming input
                // fails when that check is enabled.
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims the buffer to exactly ca_1 entries, or null when there are none.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1_0, ca_1, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        protected override void InitCallbacks()
        {
        }
        
        protected override void InitIDs() {
            this.id1_MessageDescriptionExtension = this.Reader.NameTable.Add("MessageDescriptionExtension");
            this.id3_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id2_Item = this.Reader.NameTable.Add("");
        }
    }
}
