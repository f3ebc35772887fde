/*
 * Writes a PauseSubscriptionResponse object as a PauseSubscriptionResponse element in the b-2
 * namespace, with the nodes from its Any array as children. Write3_PauseSubscriptionResponse
 * starts the document and deals with a null root. Write2_PauseSubscriptionResponse checks the
 * type, opens the element, writes the children and closes it.
 */
namespace Ion.Services.Web.OnVif.Serializers.PauseSubscriptionResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterPauseSubscriptionResponse : System.Xml.Serialization.XmlSerializationWriter {

        public void Write3_PauseSubscriptionResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                // A null root becomes an empty element rather than a nil one. Read back, it gives
                // an instance with Any null, not null.
                WriteEmptyTag(@"PauseSubscriptionResponse", @"http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            TopLevelElement();
            Write2_PauseSubscriptionResponse(@"PauseSubscriptionResponse", @"http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse)(o)), false, false);
        }
        
        private void Write2_PauseSubscriptionResponse(string n, string ns, Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Only the exact PauseSubscriptionResponse type passes when no xsi:type is written. An
            // instance of a derived class throws.
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse)))) {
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
                        // With isNullable false, null entries produce no output. Other entries are
                        // written as they are, keeping their own name, namespace and content.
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
