/*
 * Writes a GetRuleOptionsResponse to XML as a root element in the analytics WSDL namespace with
 * one RuleOptions child per ConfigOptions. Each child carries its RuleType, Name and Type
 * attributes and any extra attributes, and holds one literal element as content. Its shape matches
 * what the paired reader parses.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetRuleOptionsResponse {
    
    public class XmlSerializationWriterGetRuleOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Starts the document before the null check, so a null argument writes an empty
        /// GetRuleOptionsResponse tag.
        /// </summary>
        public void Write4_GetRuleOptionsResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetRuleOptionsResponse", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write3_GetRuleOptionsResponse("GetRuleOptionsResponse", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Requires the exact GetRuleOptionsResponse type, because needType is false, and writes no
        /// xsi:type.
        /// </summary>
        private void Write3_GetRuleOptionsResponse(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            // Each entry becomes a RuleOptions element, in array order. A null array writes no
            // children, and null entries write nothing because isNullable is false.
            Ion.Services.Web.OnVif.Analytics.ConfigOptions[] a1 = ((Ion.Services.Web.OnVif.Analytics.ConfigOptions[])(o.RuleOptions));
            if ((a1 != null)) {
                for (int i2 = 0; (i2 < a1.Length); i2 = (i2 + 1)) {
                    this.Write2_ConfigOptions("RuleOptions", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.ConfigOptions)(a1[i2])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one ConfigOptions. The three mapped attributes come first and the extra AnyAttr
        /// attributes follow, all before the Any content, because attributes cannot be written
        /// after child content.
        /// </summary>
        private void Write2_ConfigOptions(string n, string ns, Ion.Services.Web.OnVif.Analytics.ConfigOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.ConfigOptions)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ConfigOptions", "http://www.onvif.org/ver20/analytics/wsdl");
            }
            // RuleType and Type are qualified names, so each is written as its prefix:name text.
            this.WriteAttribute("RuleType", "", this.FromXmlQualifiedName(o.RuleType));
            this.WriteAttribute("Name", "", o.Name);
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.Type));
            // Copies each stored XmlAttribute onto the element with its own name and namespace.
            System.Xml.XmlAttribute[] a2 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a2 != null)) {
                for (int i2 = 0; (i2 < a2.Length); i2 = (i2 + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a2[i2]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            if (((o.Any != null) 
                        || (o.Any == null))) {
                // Any is written literally under its own element name and namespace.
                this.WriteElementLiteral(o.Any, "", null, false, true);
            }
            else {
                throw this.CreateInvalidAnyTypeException(o.Any);
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
