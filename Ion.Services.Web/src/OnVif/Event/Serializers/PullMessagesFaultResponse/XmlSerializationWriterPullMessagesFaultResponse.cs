/*
 * Writes a PullMessagesFaultResponse object as the XML root in the ONVIF events namespace. A null
 * object becomes an empty root tag. Otherwise Write2 writes MaxTimeout, then MaxMessageLimit, then
 * the extra elements in Any, all inside the root element.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessagesFaultResponse {
    using System.Xml.Serialization;

    public class XmlSerializationWriterPullMessagesFaultResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_PullMessagesFaultResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"PullMessagesFaultResponse", @"http://www.onvif.org/ver10/events/wsdl");
                return;
            }
            TopLevelElement();
            Write2_PullMessagesFaultResponse(@"PullMessagesFaultResponse", @"http://www.onvif.org/ver10/events/wsdl", ((Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse)(o)), false, false);
        }
        
        private void Write2_PullMessagesFaultResponse(string n, string ns, Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // When needType is false, only the exact type is accepted; a subclass throws instead
            // of being written without an xsi:type.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/events/wsdl");
            }
            WriteElementString(@"MaxTimeout", @"http://www.onvif.org/ver10/events/wsdl", ((string)(o.MaxTimeout)));
            // MaxMessageLimit is an int with no Specified flag, so it is always present; a value
            // of 25 is written as <MaxMessageLimit>25</MaxMessageLimit>.
            WriteElementStringRaw(@"MaxMessageLimit", @"http://www.onvif.org/ver10/events/wsdl", System.Xml.XmlConvert.ToString(((int)(o.MaxMessageLimit))));
            // Extra elements in Any are written last, unchanged and in array order.
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            // Closes the root element opened by WriteStartElement above.
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
