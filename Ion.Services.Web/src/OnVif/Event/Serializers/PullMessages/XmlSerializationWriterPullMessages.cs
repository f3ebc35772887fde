/*
 * Writes a PullMessages object as the XML root in the ONVIF events namespace. A null object gives
 * an empty root tag. Otherwise Write2_PullMessages writes Timeout, then MessageLimit, then any
 * extra elements from Any, in that order.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessages {
    using System.Xml.Serialization;

    public class XmlSerializationWriterPullMessages : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_PullMessages(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"PullMessages", @"http://www.onvif.org/ver10/events/wsdl");
                return;
            }
            TopLevelElement();
            Write2_PullMessages(@"PullMessages", @"http://www.onvif.org/ver10/events/wsdl", ((Ion.Services.Web.OnVif.Event.PullMessages)(o)), false, false);
        }
        
        private void Write2_PullMessages(string n, string ns, Ion.Services.Web.OnVif.Event.PullMessages o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false, a subclass instance throws rather than being written without an
            // xsi:type.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.PullMessages)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/events/wsdl");
            }
            WriteElementString(@"Timeout", @"http://www.onvif.org/ver10/events/wsdl", ((string)(o.Timeout)));
            // MessageLimit has no Specified flag, so it is always written; the default 0 gives
            // <MessageLimit>0</MessageLimit>. The raw variant fits here because XmlConvert output
            // for an int needs no escaping.
            WriteElementStringRaw(@"MessageLimit", @"http://www.onvif.org/ver10/events/wsdl", System.Xml.XmlConvert.ToString(((int)(o.MessageLimit))));
            // Extra elements from Any follow the two known children, written verbatim in array
            // order.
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
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
