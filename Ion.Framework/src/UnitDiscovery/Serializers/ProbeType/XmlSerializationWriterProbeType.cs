/*
 * Writes a ProbeType out as a Probe element in the discovery namespace. Write4_Probe starts the
 * document and calls Write3_ProbeType, which writes AnyAttr, then Types, then Scopes through
 * Write2_ScopesType, then the Any elements, in the order the reader expects them.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ProbeType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializationWriterProbeType - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public class XmlSerializationWriterProbeType : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write4_Probe(object o) {
            this.WriteStartDocument();
            // A null object still produces an empty <Probe/>; reading that back yields a ProbeType
            // with no members set, not null.
            if ((o == null)) {
                this.WriteEmptyTag("Probe", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
                
            }
            this.TopLevelElement();
            this.Write3_ProbeType("Probe", "http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Framework.Data.ProbeType)(o)), false, false);
        }
        
        /// <summary>
        /// Writes o as element n in namespace ns. With isNullable false, a null o writes nothing at
        /// all. With needType false only exactly ProbeType is accepted, so a subclass throws before
        /// any output.
        /// </summary>
        private void Write3_ProbeType(string n, string ns, Ion.Framework.Data.ProbeType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
                
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Framework.Data.ProbeType)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ProbeType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            System.Xml.XmlAttribute[] anyAttr = o.AnyAttr;
            if ((anyAttr != null)) {
                for (int i = 0; (i < anyAttr.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = anyAttr[i];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // WriteElementString writes nothing when Types is null, so the element is simply
            // absent.
            this.WriteElementString("Types", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Types);
            this.Write2_ScopesType("Scopes", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Scopes, false, false);
            System.Xml.XmlElement[] any = o.Any;
            if ((any != null)) {
                for (int i0 = 0; (i0 < any.Length); i0 = (i0 + 1)) {
                    if (((any[i0] != null) 
                                || (any[i0] == null))) {
                        // Each extra element is written out as it stands, with its own name and
                        // namespace.
                        this.WriteElementLiteral(((System.Xml.XmlNode)(any[i0])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(any[i0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Scopes element with MatchBy, AnyAttr and the Text entries; Write3_ProbeType
        /// passes isNullable false, so a null Scopes leaves no element.
        /// </summary>
        private void Write2_ScopesType(string n, string ns, Ion.Framework.Data.ScopesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
                
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Framework.Data.ScopesType)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ScopesType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            // MatchBy is written without a namespace, the form Read2_ScopesType binds to the
            // property.
            this.WriteAttribute("MatchBy", "", o.MatchBy);
            System.Xml.XmlAttribute[] anyAttr = o.AnyAttr;
            if ((anyAttr != null)) {
                for (int i = 0; (i < anyAttr.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = anyAttr[i];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // Non-null Text entries are written back to back with no separator: ["urn:a", "urn:b"]
            // becomes "urn:aurn:b", which reads back as a single entry. Null entries are skipped.
            string[] text = o.Text;
            if ((text != null)) {
                for (int i0 = 0; (i0 < text.Length); i0 = (i0 + 1)) {
                    if ((text[i0] != null)) {
                        this.WriteValue(text[i0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
