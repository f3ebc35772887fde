/*
 * Writes a GetServiceCapabilities request as an XML document. The public Write3 entry writes an
 * empty GetServiceCapabilities element in the ONVIF analytics namespace when given null, and
 * otherwise hands the object to Write2, which writes the element with no content.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetServiceCapabilities {
    using System.Xml.Serialization;

    public class XmlSerializationWriterGetServiceCapabilities : System.Xml.Serialization.XmlSerializationWriter {

        public void Write3_GetServiceCapabilities(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetServiceCapabilities", @"http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            TopLevelElement();
            Write2_GetServiceCapabilities(@"GetServiceCapabilities", @"http://www.onvif.org/ver20/analytics/wsdl", ((global::Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities)o), false, false);
        }

        void Write2_GetServiceCapabilities(string n, string ns, global::Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // needType is false when called from Write3, so an instance of a subclass throws here
            // instead of being written under the base element name.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/analytics/wsdl");
            WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }
}
