/*
 * Writes a ReferenceParametersType as a ReferenceParametersType element with no namespace, holding
 * its AnyAttr attributes and then its Any elements as they stand. Write3_ReferenceParametersType
 * is the entry point and Write2_ReferenceParametersType writes the element.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ReferenceParametersType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializationWriterReferenceParametersType - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public class XmlSerializationWriterReferenceParametersType : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_ReferenceParametersType(object o) {
            this.WriteStartDocument();
            // A null object becomes an element marked xsi:nil, which the reader turns back into
            // null.
            if ((o == null)) {
                this.WriteNullTagLiteral("ReferenceParametersType", "");
                return;
                
            }
            this.TopLevelElement();
            // isNullable true matches the nil handling above; needType false means no xsi:type is
            // written and a subclass of ReferenceParametersType throws.
            this.Write2_ReferenceParametersType("ReferenceParametersType", "", ((Ion.Framework.Data.ReferenceParametersType)(o)), true, false);
        }
        
        private void Write2_ReferenceParametersType(string n, string ns, Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
                
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Framework.Data.ReferenceParametersType)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            // Write3_ReferenceParametersType passes false, so this branch is not taken from there.
            if ((needType == true)) {
                this.WriteXsiType("ReferenceParametersType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] anyAttr = o.AnyAttr;
            if ((anyAttr != null)) {
                for (int i = 0; (i < anyAttr.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = anyAttr[i];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            System.Xml.XmlElement[] any = o.Any;
            if ((any != null)) {
                for (int i0 = 0; (i0 < any.Length); i0 = (i0 + 1)) {
                    if (((any[i0] != null) 
                                || (any[i0] == null))) {
                        // Each element is copied out with its own name and namespace, after all
                        // the attributes.
                        this.WriteElementLiteral(((System.Xml.XmlNode)(any[i0])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(any[i0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
