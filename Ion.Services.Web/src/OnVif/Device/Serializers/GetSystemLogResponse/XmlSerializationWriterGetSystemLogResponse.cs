/*
 * Writes a GetSystemLogResponse object graph out as XML, mirroring the reader. Write6 emits the
 * document root, and each lower WriteN method writes one element and passes its child object to
 * the next, down to the Include with its href, extra attributes and raw child elements. Callers
 * pass isNullable false, so each method silently omits a null child instead of writing a nil
 * marker. A runtime type that does not exactly match throws unless an xsi:type is being written.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetSystemLogResponse {
    public class XmlSerializationWriterGetSystemLogResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Public entry point. A null root still produces a well-formed document holding one empty
        /// GetSystemLogResponse element.
        /// </summary>
        public void Write6_GetSystemLogResponse(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("GetSystemLogResponse", "http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write5_GetSystemLogResponse("GetSystemLogResponse", "http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetSystemLogResponse)o), false, false);
        }
        
        private void Write5_GetSystemLogResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetSystemLogResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The exact-type check means a subclass of GetSystemLogResponse is rejected rather
            // than written as its base type.
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Device.GetSystemLogResponse))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
            // A null SystemLog is skipped entirely, yielding an empty response element that the
            // reader accepts.
            Write4_SystemLog("SystemLog", "http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Common.SystemLog)o.SystemLog), false, false);
            WriteEndElement(o);
        }
        
        private void Write4_SystemLog(string n, string ns, Ion.Services.Web.OnVif.Common.SystemLog o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SystemLog))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("SystemLog", "http://www.onvif.org/ver10/schema");
            // Binary is written before String. A null Binary leaves no Binary element at all.
            Write3_AttachmentData("Binary", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AttachmentData)o.Binary), false, false);
            // A null String writes no element, so the reader sees String as absent.
            WriteElementString("String", "http://www.onvif.org/ver10/schema", ((string)o.String));
            WriteEndElement(o);
        }
        
        private void Write3_AttachmentData(string n, string ns, Ion.Services.Web.OnVif.Common.AttachmentData o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AttachmentData))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AttachmentData", "http://www.onvif.org/ver10/schema");
            // contentType goes out as an attribute qualified with the xmlmime namespace. A null
            // value writes no attribute.
            WriteAttribute("contentType", "http://www.w3.org/2005/05/xmlmime", ((string)o.contentType));
            Write2_Include("Include", "http://www.w3.org/2004/08/xop/include", ((Ion.Services.Web.OnVif.Common.Include)o.Include), false, false);
            WriteEndElement(o);
        }
        
        private void Write2_Include(string n, string ns, Ion.Services.Web.OnVif.Common.Include o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Include))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Include", "http://www.w3.org/2004/08/xop/include");
            WriteAttribute("href", @"", ((string)o.href));
            {
                // The extra attributes the reader collected are written back, before any child
                // elements, because attributes must precede element content.
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute xmlAttribute = ((System.Xml.XmlAttribute)a[ia]);
                        WriteXmlAttribute(xmlAttribute, o);
                    }
                }
            }
            {
                // Each captured element is written literally with its own name and namespace, so
                // unrecognized content round-trips unchanged.
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlElement elem = (System.Xml.XmlElement)a[ia];
                        if ((elem) is System.Xml.XmlNode || elem == null) {
                            WriteElementLiteral(elem, "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(elem);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        protected override void InitCallbacks() {
        }
    }
}
