/*
 * Serializes an AttributedAnyType object as a ProblemHeader element in the WS-Addressing
 * namespace, writing all output through the XmlSerializationWriter base. The public entry point
 * first writes the document start. It then writes an empty tag for a null object, or passes the
 * object to the private element writer. That writer emits the start tag, the object's extra
 * attributes, its element child and the end tag.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.AttributedAnyType {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterAttributedAnyType : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_ProblemHeader(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("ProblemHeader", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
            }
            TopLevelElement();
            Write2_AttributedAnyType("ProblemHeader", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.AttributedAnyType)(o)), false, false);
        }
        
        /// <summary>
        /// The entry point calls this with isNullable and needType both false. A null object
        /// therefore writes nothing, and a derived type is rejected instead of being tagged with
        /// xsi:type.
        /// </summary>
        void Write2_AttributedAnyType(string n, string ns, global::Ion.Framework.Data.AttributedAnyType o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Framework.Data.AttributedAnyType))) {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AttributedAnyType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            // Each stored XmlAttribute is copied onto the start tag in array order. A null array
            // adds no attributes.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            if ((((o.Any != null) 
                        || (o.Any == null)) 
                        || (o.Any.GetType() == typeof(global::System.Xml.XmlElement)))) {
                WriteElementLiteral(o.Any, "", null, false, true);
            }
            else {
                throw CreateInvalidAnyTypeException(o.Any);
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
