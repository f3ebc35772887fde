/*
 * Writes an AttributedURIType object as a top-level MessageID element in the addressing namespace.
 * Write3_MessageID is the entry point: it starts the document, then hands a non-null object to
 * Write2_AttributedURIType, which writes the element, its extra attributes and its text value.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Data;

namespace Ion.Framework.UnitDiscovery.Serializers.AttributedURIType {
    public class XmlSerializationWriterAttributedURIType : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// A null argument still produces an empty MessageID element rather than no output, so the
        /// document always has a root element.
        /// </summary>
        public void Write3_MessageID(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"MessageID", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
            }
            TopLevelElement();
            Write2_AttributedURIType(@"MessageID", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Framework.Data.AttributedURIType)o), false, false);
        }

        void Write2_AttributedURIType(string n, string ns, Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType) {
            if (o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Because needType is false on the MessageID path, an instance of a subclass is
            // rejected here instead of being written with an xsi:type.
            if (!needType && o.GetType() != typeof(Ion.Framework.Data.AttributedURIType)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AttributedUriType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            // Entries in AnyAttr are written onto the element as they are, before the text,
            // because attributes must come before any content.
            System.Xml.XmlAttribute[] a_1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
                    System.Xml.XmlAttribute child = ((System.Xml.XmlAttribute)a_1[ia_1]);
                    WriteXmlAttribute(child, o);
                }
            }
            // A null Value leaves the element with attributes only and no text.
            if (((object) (o.Value) != null)) {
                WriteValue(((string)o.Value));
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }
}
