/*
 * Writes a MessageExtension object as a MessageExtension element whose children are the XmlElement
 * nodes in its Any array, copied as they are. Write3_MessageExtension starts the document and
 * handles a null root, then passes the object to Write2_MessageExtension, which writes the
 * element, an optional xsi:type and the children before closing it.
 */
namespace Ion.Services.Web.OnVif.Serializers.MessageExtension {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterMessageExtension : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_MessageExtension(object o) {
            WriteStartDocument();
            // A null root becomes an element marked xsi:nil. Read3_MessageExtension reads with
            // isNullable true, so it turns that element back into null.
            if ((o == null)) {
                WriteNullTagLiteral(@"MessageExtension", @"");
                return;
            }
            TopLevelElement();
            Write2_MessageExtension(@"MessageExtension", @"", ((Ion.Services.Web.OnVif.Common.MessageExtension)(o)), false, false);
        }
        
        private void Write2_MessageExtension(string n, string ns, Ion.Services.Web.OnVif.Common.MessageExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // When no xsi:type is written, only the exact MessageExtension type is accepted, and
            // an instance of a subclass throws here.
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MessageExtension)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(@"MessageExtension", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    if (((a_0[ia] != null) 
                                || (a_0[ia] == null))) {
                        // With isNullable false, a null entry produces no output. Each other node
                        // is written out with its own name, namespace and content.
                        WriteElementLiteral(((System.Xml.XmlNode)(a_0[ia])), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_0[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
