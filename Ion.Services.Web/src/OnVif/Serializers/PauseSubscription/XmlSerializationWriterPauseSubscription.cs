/*
 * Writes a PauseSubscription object as a PauseSubscription element in the b-2 namespace whose
 * children are copied from its Any array. Write3_PauseSubscription starts the document and handles
 * a null root. Write2_PauseSubscription checks the exact type, opens the element, writes each
 * stored child and closes it.
 */
namespace Ion.Services.Web.OnVif.Serializers.PauseSubscription {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterPauseSubscription : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_PauseSubscription(object o) {
            WriteStartDocument();
            if ((o == null)) {
                // A null root is written as an empty PauseSubscription element, not a nil one.
                // Read3_PauseSubscription does not check xsi:nil, so it reads this back as an
                // instance whose Any is null rather than as null.
                WriteEmptyTag(@"PauseSubscription", @"http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            TopLevelElement();
            Write2_PauseSubscription(@"PauseSubscription", @"http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Event.PauseSubscription)(o)), false, false);
        }
        
        private void Write2_PauseSubscription(string n, string ns, Ion.Services.Web.OnVif.Event.PauseSubscription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // When no xsi:type is requested, only the exact PauseSubscription type may be written,
            // and a subclass instance throws.
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.PauseSubscription)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, @"http://docs.oasis-open.org/wsn/b-2");
            }
            System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia = 0; (ia < a_0.Length); ia++) {
                    if (((a_0[ia] != null) 
                                || (a_0[ia] == null))) {
                        // Because isNullable is false, a null entry writes nothing. Other entries
                        // are copied with their own name, namespace and content.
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
