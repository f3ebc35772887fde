/*
 * Writes a RelatesToType as a RelatesTo element in the ws/2004/08/addressing namespace, with
 * RelationshipType, AnyAttr and Value. Write3_RelatesTo starts the document and calls
 * Write2_RelatesToType.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.RelatesToType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializationWriterRelatesToType - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public class XmlSerializationWriterRelatesToType : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_RelatesTo(object o) {
            this.WriteStartDocument();
            // A null object becomes an empty <RelatesTo/>, which the reader turns into a
            // RelatesToType, not null.
            if ((o == null)) {
                this.WriteEmptyTag("RelatesTo", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
                
            }
            this.TopLevelElement();
            this.Write2_RelatesToType("RelatesTo", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Framework.Data.RelatesToType)(o)), false, false);
        }
        
        private void Write2_RelatesToType(string n, string ns, Ion.Framework.Data.RelatesToType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
                
            }
            // With needType false only exactly RelatesToType is written; a subclass throws.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Framework.Data.RelatesToType)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("RelatesToType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            // The attribute is left out when it equals the reply URI, compared by string value;
            // any other value is written.
            if ((o.RelationshipType != "http://schemas.xmlsoap.org/ws/2004/08/addressing/reply")) {
                this.WriteAttribute("RelationshipType", "", o.RelationshipType);
            }
            System.Xml.XmlAttribute[] anyAttr = o.AnyAttr;
            if ((anyAttr != null)) {
                for (int i = 0; (i < anyAttr.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = anyAttr[i];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // Value is written as escaped text; a null Value leaves the element without content.
            if ((o.Value != null)) {
                this.WriteValue(o.Value);
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
