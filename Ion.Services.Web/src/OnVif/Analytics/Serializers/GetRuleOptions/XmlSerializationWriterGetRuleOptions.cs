/*
 * Writes a GetRuleOptions request as a GetRuleOptions element in the analytics WSDL namespace with
 * RuleType and ConfigurationToken children. The children always come out in that order, and the
 * paired reader in the same namespace accepts them in either order.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetRuleOptions {
    
    public class XmlSerializationWriterGetRuleOptions : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Starts the document first, so a null argument still produces a complete document with
        /// one empty GetRuleOptions tag.
        /// </summary>
        public void Write3_GetRuleOptions(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetRuleOptions", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write2_GetRuleOptions("GetRuleOptions", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetRuleOptions)(o)), false, false);
        }
        
        /// <summary>
        /// Requires the exact GetRuleOptions type, because needType is false, and writes no
        /// xsi:type.
        /// </summary>
        private void Write2_GetRuleOptions(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetRuleOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetRuleOptions)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            // RuleType is written as prefix:name text inside its element, and ConfigurationToken
            // as plain element text.
            this.WriteElementQualifiedName("RuleType", "http://www.onvif.org/ver20/analytics/wsdl", o.RuleType);
            this.WriteElementString("ConfigurationToken", "http://www.onvif.org/ver20/analytics/wsdl", o.ConfigurationToken);
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
