/*
 * Writes a CreateRulesResponse as an XML document whose root is a CreateRulesResponse element in
 * the ONVIF analytics WSDL namespace, with no child content. Write3_CreateRulesResponse is the
 * entry point: it starts the document, writes a bare empty tag for a null input, and otherwise
 * casts the object and hands it to Write2_CreateRulesResponse.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.CreateRulesResponse {
    using System;
    using System.Xml.Serialization;
    
    public class XmlSerializationWriterCreateRulesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_CreateRulesResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("CreateRulesResponse", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write2_CreateRulesResponse("CreateRulesResponse", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.CreateRulesResponse)(o)), false, false);
        }
        
        private void Write2_CreateRulesResponse(string n, string ns, Ion.Services.Web.OnVif.Analytics.CreateRulesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                // With needType false, only the exact CreateRulesResponse type passes. An instance
                // of a derived type throws here instead of being written.
                if ((t != typeof(Ion.Services.Web.OnVif.Analytics.CreateRulesResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
